using System;
using System.Collections.Generic;

using AxUnit.Runner.Core.MetaData.CodeCoverage;

namespace AxUnit.Runner.Core.Results.TestingResult
{
    /// <summary>
    /// Contains the result of a single test case
    /// </summary>
    public class TestCaseResult
    {
        /// <summary>
        /// Uniquely identifies the Testcase
        /// </summary>
        /// <remarks>
        /// There can be a whole bunch of Testcases with the same method name but different parameters.
        /// The ID allows uniquely identifying a testcase.
        /// </remarks>
        public string Id { get; }
        
        /// <summary>
        /// The parameter of the Testcase
        /// </summary>
        /// <example>
        /// A testcase Test_MyMethod with Test.Method("param") could have the following result
        /// TestName:  Test_MyMethod
        /// TestCaseParameter: param
        /// Status: Passed
        /// </example>
        public string TestCaseParameter { get; }
        
        /// <summary>
        /// The status of the Testcase
        /// </summary>
        public TestCaseStatus TestStatus { get; }
        
        /// <summary>
        /// Holds one entry per failed assertion, giving its source location, the value name, and
        /// the actual and expected values as text.
        /// </summary>
        public IEnumerable<(CodeLocation location, string valueName, string actual, string expected)> FailedAsserts { get; }

        public TestCaseResult(
            string id, 
            string testCaseParameter, 
            TestCaseStatus testStatus,
            IEnumerable<(CodeLocation, string, string, string)> codeLocations = null)
        {
            Id                 = id;
            TestCaseParameter  = testCaseParameter;
            TestStatus         = testStatus;
            // A null argument is stored as an empty sequence, so callers can enumerate this
            // without a null check.
            FailedAsserts      = codeLocations ?? Array.Empty<(CodeLocation, string, string, string)>();
        }
    }
}
