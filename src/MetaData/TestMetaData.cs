/*
 * Bundles the three meta data parts of a test run, namely test case data, function coverage and
 * the playlist, into one read-only holder. The constructor stores the given references as they
 * are, with no checks.
 */
using AxUnit.Runner.Core.MetaData.TestCaseData;
using AxUnit.Runner.Core.MetaData.CodeCoverage;
using AxUnit.Runner.Core.MetaData.Playlist;
using AxUnit.Runner.Core.MetaData;

namespace AxUnit.Runner.Core.MetaData
{
    public class TestMetaData
    {
        public TestCasesMetaData TestCasesMetaData { get; }

        public FunctionCoverageData FunctionCoverage { get; }

        public AxUnitPlaylist Playlist { get; }

        public TestMetaData(
            TestCasesMetaData testCases, 
            FunctionCoverageData functionCoverage, 
            AxUnitPlaylist playlist)
        {
            TestCasesMetaData = testCases;
            FunctionCoverage = functionCoverage;

            Playlist = playlist;
        }
    }
}
