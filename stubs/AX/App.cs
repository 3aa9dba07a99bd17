// Stand-in for the app-package library's AX.App namespace, which no registry serves: a plain zip reader.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace AX.App
{
    public class ZipAppPackage : IDisposable
    {
        private readonly ZipArchive archive;

        /// <summary>
        /// The packages this stand-in reads carry no checksums, so calculateChecksum is taken but not used.
        /// </summary>
        public ZipAppPackage(string packagePath, Func<Stream, byte[]> calculateChecksum)
        {
            archive = ZipFile.OpenRead(packagePath);
        }

        public IEnumerable<string> EnumerateResources()
        {
            return archive.Entries.Select(e => e.FullName).ToList();
        }

        /// <summary>
        /// Gives the entry's content, or null where the package has no entry of that name.
        /// </summary>
        public Stream TryOpenResource(string name)
        {
            var entry = archive.GetEntry(name);
            if (entry == null)
                return null;

            var content = new MemoryStream();
            using (var entryStream = entry.Open())
            {
                entryStream.CopyTo(content);
            }
            content.Position = 0;
            return content;
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}
