using AxUnit.Runner.Core.MetaData.CodeCoverage;

namespace AxUnit.Runner.Core.MetaData.TestCaseData
{
    /// <summary>
    /// SourceLocation of an ASSERT function inside the test case method.
    /// </summary>
    public class AssertLocation
    {
        /// <summary>
        /// The ID matches the index stored in each failed-assert record.
        /// </summary>
        public ushort ID { get; }
        public CodeLocation Location { get; set; }
        public AssertLocation(ushort id, CodeLocation location)
        {
            ID = id;
            Location = location;
        }
    }
}
