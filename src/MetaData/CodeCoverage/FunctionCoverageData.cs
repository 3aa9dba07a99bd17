/*
 * Pairs the function coverage entries with their meta info. The parameterless constructor gives an
 * empty entry list and a default meta info, whose IsValid returns false.
 */
using System.Collections.Generic;
using System.Linq;

namespace AxUnit.Runner.Core.MetaData.CodeCoverage
{
    public class FunctionCoverageData
    {
        public CoverageMetaInfo MetaInfo { get; }

        public IEnumerable<FunctionCoverage> FunctionCoverages { get; }

        public FunctionCoverageData() : this(Enumerable.Empty<FunctionCoverage>(), new CoverageMetaInfo()) { }

        public FunctionCoverageData(IEnumerable<FunctionCoverage> data, CoverageMetaInfo metaInfo)
        {
            MetaInfo = metaInfo;
            FunctionCoverages = data;
        }
    }
}
