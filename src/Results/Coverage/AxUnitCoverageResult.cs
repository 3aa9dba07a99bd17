/*
 * Holds the coverage results per function in a list copied from the given sequence, so a lazy
 * input is evaluated only once, at construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace AxUnit.Runner.Core.Results.Coverage
{
    public class AxUnitCoverageResult
    {
        public List<CoverageResult> CoverageResults { get; }

        public AxUnitCoverageResult() : this(Enumerable.Empty<CoverageResult>())
        {
        }

        public AxUnitCoverageResult(IEnumerable<CoverageResult> coverage)
        {
            CoverageResults = coverage.ToList();
        }
    }
}
