/*
 * Groups a test's case results under its name. The one-argument constructor starts an empty list,
 * while the other keeps the caller's list itself, so both sides see later additions.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace AxUnit.Runner.Core.Results.TestingResult
{
    public class TestResult
    {
        public string TestName { get; }

        public List<TestCaseResult> TestCases { get; }

        public TestResult(string testName) 
        {
            TestName  = testName;
            TestCases = new List<TestCaseResult>();
        }

        public TestResult(string testName, List<TestCaseResult> testCaseResults)
        {
           TestName   = testName;
           TestCases  = testCaseResults;
        }
    }
}
