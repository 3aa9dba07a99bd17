/*
 * Extension helpers on TestCaseStatus. WasExecuted is true only for Passed or Failed.
 * TestCaseStatusFromString parses a name with case ignored, and any string that fails to parse
 * returns the enum's zero value.
 */
using System;

namespace AxUnit.Runner.Core.Results.TestingResult
{
    public static class TestCaseStatusMethods
    {
        public static bool IsPassed(this TestCaseStatus s1) => TestCaseStatus.Passed == s1;
        public static bool IsFailed(this TestCaseStatus s1) => TestCaseStatus.Failed == s1;
        public static bool IsIgnored(this TestCaseStatus s1) => TestCaseStatus.Ignored == s1;
        public static bool IsSkipped(this TestCaseStatus s1) => TestCaseStatus.Skipped == s1;

        public static bool WasExecuted(this TestCaseStatus s1) => s1 == TestCaseStatus.Passed || s1 == TestCaseStatus.Failed;
        
        public static TestCaseStatus TestCaseStatusFromString(this string tcs)
        {
            _ = Enum.TryParse<TestCaseStatus>(tcs, ignoreCase: true, out var result);
            return result;
        }
    }
}
