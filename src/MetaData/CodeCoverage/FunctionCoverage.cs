/*
 * Describes one function's coverage layout. TracePoints stores the sequence it is given, so a lazy
 * query passed in is evaluated again on each enumeration.
 */
using System.Collections.Generic;

namespace AxUnit.Runner.Core.MetaData.CodeCoverage
{
    public class FunctionCoverage
    {
        public string Name { get;           }
        public string SourceName { get; internal set; }
        public int StartLine { get; set;         }

        public IEnumerable<TracePoint> TracePoints { get; }

        public FunctionCoverage(string name, int startLine, IEnumerable<TracePoint> tracePoints)
        {
            Name        = name;
            StartLine   = startLine;
            TracePoints = tracePoints;
        }
    }
}
