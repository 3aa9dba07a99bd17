/*
 * Serves resources out of a zip app package on disk. Each call opens the package again and
 * disposes it before returning, so no package handle is kept between calls. ReadResource hands the
 * open stream to the caller's function, which must finish reading before the package is closed.
 */
using System;
using System.Collections.Generic;
using AX.App;
using AX.Integrity;

namespace AxUnit.Runner.Core.FileReader
{
    public class PackageResourceProvider : IResourceProvider
    {
        public PackageResourceProvider(string packagePath)
        {
            PackagePath = packagePath;
        }

        public string PackagePath { get; }

        public IEnumerable<string> EnumerateResources()
        {
            using ( var package = new ZipAppPackage(PackagePath, IntegrityCheck.CalculateChecksumAsByteArray) )
            {
                return package.EnumerateResources();
            }
        }

        public RType ReadResource<RType>(string name, Func<System.IO.Stream, RType> readFn)
        {
            using ( var package = new ZipAppPackage(PackagePath, IntegrityCheck.CalculateChecksumAsByteArray) )
            using ( var metaInfoStream = package.TryOpenResource(name) )
            {
                // Any missing resource becomes an ExpectedException that wraps a
                // FileNotFoundException and carries the MetaDataFileNotFound code.
                if ( metaInfoStream == null )
                    throw new ExpectedException(new System.IO.FileNotFoundException($"Could not find: {name}"), ErrorCodes.MetaDataFileNotFound);
                    
                return readFn(metaInfoStream);
            }
        }

        /// <summary>
        /// Existence is tested by actually trying to open the resource; the stream is disposed at
        /// once.
        /// </summary>
        public bool ContainsResource(string name)
        {
            using ( var package = new ZipAppPackage(PackagePath, IntegrityCheck.CalculateChecksumAsByteArray) )
            using ( var metaInfoStream = package.TryOpenResource(name) )
            {
                if(metaInfoStream == null)
                    return false;

                return true;
            }
        }
    }}
