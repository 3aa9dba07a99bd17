using System.Collections.Generic;

namespace AxUnit.Runner.Core.MetaData.CodeCoverage
{
    /// <summary>
    /// Class describes a trace point. It has symbol information and a location.
    /// </summary>
    public class TracePoint
    {
        /// <summary>
        /// The trace point's symbol name as read from the metadata.
        /// </summary>
        public string SymbolName { get; }

        public TracePoint(string symbolName, IEnumerable<CodeLocation> locations)
        {
            SymbolName = symbolName;
            Locations = locations;
        }

        /// <summary>
        /// The source ranges this trace point covers.
        /// </summary>
        public IEnumerable<CodeLocation> Locations { get; }
    }
}
