/*
 * Holds the version and trace point array name read from coverage meta data. The defaults, 0 and
 * an empty string, make IsValid false until both are set.
 */
using System;

namespace AxUnit.Runner.Core.MetaData.CodeCoverage
{
    public class CoverageMetaInfo
    {
        public string ArrayName { get; internal set; }

        public int Version { get; internal set; }

        public CoverageMetaInfo()
        {
            ArrayName = string.Empty;
            Version = 0;
        }

        internal bool IsValid()
        {
            if( Version == 0)
                return false;

            if( string.IsNullOrEmpty(ArrayName))
                return false;

            return true;
        }
    }
}
