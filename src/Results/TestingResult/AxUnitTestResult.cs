/*
 * Holds the per-test-function results of one run, copied into a new list on construction.
 */
using System.Collections.Generic;
using System.Linq;

namespace AxUnit.Runner.Core.Results.TestingResult 
{
    public class AxUnitTestResult
    {
        public List<TestResult> TestResults { get; }

        public AxUnitTestResult(IEnumerable<TestResult> testResults)
        {
            TestResults = testResults.ToList();
        }
    }
}
