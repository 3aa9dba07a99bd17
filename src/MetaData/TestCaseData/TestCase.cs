/*
 * Carries one test case's meta data, keyed by its ID. Every string starts empty and SourceLocation
 * starts null, so an unknown source position reads as null rather than as a default tuple.
 */
namespace AxUnit.Runner.Core.MetaData.TestCaseData
{
    /// <summary>
    /// Describes the methodname, file and line of a TestCase
    /// </summary>
    public class TestCase
    {
        public TestCase(string id)
        {
            ID                 = id;
            Name               = string.Empty;
            ResultVariable     = string.Empty;
            Parameter          = string.Empty;
            SourceLocation = null;
        }

        public string Name { get; set; }
        public string ResultVariable { get; set; }
        public string ID { get; set; }
        public string Parameter { get; set; }
        public (string, int)? SourceLocation { get; set; }
        public object AssertLocations { get; set; }
    }
}
