/*
 * Records whether a trace point was hit and which locations were hit; it starts as not covered.
 * The list constructor keeps the caller's list itself, so later changes to that list show here.
 */
using System.Collections.Generic;
using AxUnit.Runner.Core.MetaData.CodeCoverage;

namespace AxUnit.Runner.Core.Results.Coverage
{
    public class TracePointResult
    {
        public bool Covered { get; set; }
        public List<CodeLocation> CoveredLocations { get; }

        public TracePointResult()
        {
            Covered = false;
            CoveredLocations = new List<CodeLocation>();
        }

        public TracePointResult(List<CodeLocation> locationList)
        {
            Covered = false;
            CoveredLocations = locationList;
        }
    }
}
