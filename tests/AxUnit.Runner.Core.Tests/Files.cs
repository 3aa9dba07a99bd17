/*
 * Builds inputs for the tests: paths of sample files beside the test binary, a zip of given files
 * in a fresh temporary directory, UTF-8 text streams, and the text a writer produces through
 * WriteContent.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using AxUnit.Runner.Core.Writer;

namespace AxUnit.Runner.Core.Tests
{
   internal static class Files
   {
      public static string Sample(string name) => Path.Combine(AppContext.BaseDirectory, "sample", name);

      public static string Package(params string[] files)
      {
         var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "package.zip");
         using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
         {
            foreach (var file in files)
               zip.CreateEntryFromFile(file, Path.GetFileName(file));
         }
         return path;
      }

      public static Stream Text(string content) => new MemoryStream(Encoding.UTF8.GetBytes(content));

      /// <summary>
      /// Gives the text that the write call writes through its WriteContent.
      /// </summary>
      public static string Written(Action<WriteContent> write)
      {
         string text = null;
         // The file name is ignored and each write replaces the captured text, so only the last
         // write is returned, and null if nothing was written.
         write((name, callback) =>
         {
            var stream = new MemoryStream();
            callback(stream);
            text = Encoding.UTF8.GetString(stream.ToArray());
         });
         return text;
      }
   }
}
