/*
 * Fixed file names for the test-case and coverage metadata XML files.
 */
namespace AxUnit.Runner.Core.Runner
{
  public static class FileSettings
  {
    public const string TestCasesMetaFileName = "TestCasesMeta.xml";
    public const string CoverageFileName = "CoverageMeta.xml";
  }
}
