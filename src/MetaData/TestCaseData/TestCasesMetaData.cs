using System.Collections.Generic;

namespace AxUnit.Runner.Core.MetaData.TestCaseData
{
    /// <summary>
    /// Meta data object contains all information from related addon-meta-file
    /// like testcase-meta-data and failed-assert-information.
    /// </summary>
    public class TestCasesMetaData
    {
        /// <summary>
        /// The test cases are copied into a new list, while the assert locations are kept as the
        /// sequence that was passed in.
        /// </summary>
        public TestCasesMetaData(
            string testCasesExecutedVariable, 
            IEnumerable<TestCase> testCases,
            string variableName,
            int arraySize,
            IEnumerable<AssertLocation> locationData)
        {
            TestCasesExecutedVariable = testCasesExecutedVariable;
            FailedAssertsArraySize    = arraySize;
            FailedAssertsVariableName = variableName;

            TestsMetaInformation      = new List<TestCase>(testCases);
            AssertLocationData        = locationData;
        }

        /// <summary>
        /// Name of the variable where the executed testcases are written into
        /// </summary>
        public string TestCasesExecutedVariable { get; }

        /// <summary>
        /// A collection of testcases defined in meta file.
        /// </summary>
        public IReadOnlyList<TestCase> TestsMetaInformation { get; }

        /// <summary>
        /// Name of the variable containing the failed ASSERT-functions
        /// </summary>
        public string FailedAssertsVariableName { get; }

        /// <summary>
        /// Size of the failed asserts array variable.
        /// </summary>
        public int FailedAssertsArraySize { get; }

        /// <summary>
        /// These are looked up by ID to place failed asserts in the source.
        /// </summary>
        public IEnumerable<AssertLocation> AssertLocationData { get; }
    }
}
