/*
 * Pairs the test-case results with the function coverage results of one run, so both travel
 * together from the runner to the file writers and the output.
 */
using AxUnit.Runner.Core.Results.Coverage;
using AxUnit.Runner.Core.Results.TestingResult;

namespace AxUnit.Runner.Core.Results
{
    public class AxUnitResult
    {
        public AxUnitTestResult TestCaseResults { get; }
        public AxUnitCoverageResult FunctionCoverageResults { get; }

        public AxUnitResult(AxUnitTestResult testCaseResults, AxUnitCoverageResult functionCoverageResults)
        {
            TestCaseResults = testCaseResults;
            FunctionCoverageResults = functionCoverageResults;
        }
    }
}
