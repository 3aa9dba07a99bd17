/*
 * Checks the two metadata readers on inline XML. TestMetaDataReader supplies the test cases, the
 * executed-count variable and the assert locations. CoverageMetaReader supplies the trace point
 * array, the functions and their trace points.
 */
using System.Linq;
using System.Xml.Schema;
using AxUnit.Runner.Core.FileReader;
using Xunit;

namespace AxUnit.Runner.Core.Tests
{
   public class MetaDataReaderTests
   {
      [Fact]
      public void TestMetaDataReader_ReadsTestCasesAndAssertLocations()
      {
         var meta = TestMetaDataReader.Read(Files.Text(
@"<test-cases-meta>
  <test-cases name=""Executed"">
    <test-case id=""1"" name=""Test_A"" parameter=""1"" result-variable=""R1""><source-location file=""a.st"" line=""4"" /></test-case>
    <test-case id=""2"" name=""Test_A"" parameter=""2"" result-variable=""R2"" />
  </test-cases>
  <assert-locations variable-name=""Asserts"" array-size=""64"">
    <location id=""3"" source-name=""a.st"" start-line=""5"" end-line=""6"" start-column=""7"" end-column=""8"" />
  </assert-locations>
</test-cases-meta>"));

         Assert.Equal("Executed", meta.TestCasesExecutedVariable);
         // SourceLocation prints as "(a.st, 4)". A test case without source-location prints
         // nothing there, so the second line ends in a space.
         Assert.Equal(new[] { "1 Test_A(1) R1 (a.st, 4)", "2 Test_A(2) R2 " },
            meta.TestsMetaInformation.Select(t => $"{t.ID} {t.Name}({t.Parameter}) {t.ResultVariable} {t.SourceLocation}"));
         Assert.Equal("Asserts", meta.FailedAssertsVariableName);
         Assert.Equal(64, meta.FailedAssertsArraySize);
         var location = Assert.Single(meta.AssertLocationData);
         Assert.Equal(3, location.ID);
         // Assert.Equal with a fresh instance relies on CodeLocation comparing by its values.
         Assert.Equal(new MetaData.CodeCoverage.CodeLocation("a.st", 5, 6, 7, 8), location.Location);
      }

      [Fact]
      public void TestMetaDataReader_NotWellFormedIsCantRead_SchemaBreakThrows()
      {
         // XML that is not well formed surfaces as ExpectedException with
         // TestCaseMetaInfoFileCantRead.
         var e = Assert.Throws<ExpectedException>(() => TestMetaDataReader.Read(Files.Text("<test-cases-meta>")));
         Assert.Equal(ErrorCodes.TestCaseMetaInfoFileCantRead, e.ErrorCode);

         // A test-case lacking the id and parameter attributes of the valid sample breaks the
         // schema, and that exception comes out unwrapped, not as ExpectedException.
         Assert.Throws<XmlSchemaValidationException>(() => TestMetaDataReader.Read(Files.Text(
            "<test-cases-meta><test-cases name=\"E\"><test-case name=\"T\" result-variable=\"R\" /></test-cases><assert-locations variable-name=\"A\" array-size=\"1\" /></test-cases-meta>")));
      }

      [Fact]
      public void CoverageMetaReader_ReadsFunctionsWithoutAsserts()
      {
         var coverage = CoverageMetaReader.Read(Files.Text(
@"<CoverageMeta>
  <MetaData Version=""2"" TracePointArray=""Points"" />
  <Function Name=""F"" StartLine=""1"" SourceName=""a.st"">
    <TracePoint Name=""0""><Location SourceName=""a.st"" StartLine=""2"" EndLine=""3"" /></TracePoint>
    <TracePoint Name=""1"" />
  </Function>
  <Function Name=""ASSERT_Equal"" StartLine=""1"" SourceName=""assert.st""><TracePoint Name=""2"" /></Function>
  <Function Name=""G"" StartLine=""9"" SourceName=""b.st"" />
</CoverageMeta>"));

         Assert.Equal(2, coverage.MetaInfo.Version);
         Assert.Equal("Points", coverage.MetaInfo.ArrayName);
         // The ASSERT_Equal function from assert.st is left out, while G, which has no trace
         // points, is kept.
         Assert.Equal(new[] { "F a.st:1", "G b.st:9" }, coverage.FunctionCoverages.Select(f => $"{f.Name} {f.SourceName}:{f.StartLine}"));
         var tracePoints = coverage.FunctionCoverages.First().TracePoints.ToList();
         Assert.Equal(new[] { "0", "1" }, tracePoints.Select(t => t.SymbolName));
         // The two-line CodeLocation is used where the XML gives no columns. A TracePoint without
         // Location gets an empty list, not null.
         Assert.Equal(new[] { new MetaData.CodeCoverage.CodeLocation("a.st", 2, 3) }, tracePoints[0].Locations);
         Assert.Empty(tracePoints[1].Locations);
      }
   }
}
