/*
 * Compares the exact text of the three writers against small fixed results. These are the test
 * result XML, plus the coverage XML and lcov output for one function. That function has a covered
 * trace point with a location and an uncovered one with none.
 */
using System.Collections.Generic;
using AxUnit.Runner.Core.MetaData.CodeCoverage;
using AxUnit.Runner.Core.Results.Coverage;
using AxUnit.Runner.Core.Results.TestingResult;
using AxUnit.Runner.Core.Writer;
using Xunit;

namespace AxUnit.Runner.Core.Tests
{
   public class WriterTests
   {
      /// <summary>
      /// Both coverage writers use this, so their outputs describe the same two trace points.
      /// </summary>
      static AxUnitCoverageResult Coverage()
         => new AxUnitCoverageResult(new[]
         {
            new CoverageResult("F", "a.st", 1, new[]
            {
               new TracePointResult(new List<CodeLocation> { new CodeLocation("a.st", 3, 4) }) { Covered = true },
               new TracePointResult()
            })
         });

      [Fact]
      public void TestResultWriter_WritesTestCasesWithFailedAsserts()
      {
         var result = new AxUnitTestResult(new[]
         {
            new TestResult("Test_A", new List<TestCaseResult>
            {
               new TestCaseResult("1", "p", TestCaseStatus.Failed, new[] { (new CodeLocation("a.st", 5, 6, 2, 9), "msg", "l", "r") })
            })
         });

         var xml = Files.Written(write => new TestResultWriter(write).WriteTo("TestResult.xml", result));

         // Line endings are normalised on both sides, so the comparison holds on any platform.
         Assert.Equal(
@"<AxUnitTestResult>
  <TestResults>
    <TestResult TestName=""Test_A"">
      <TestCases>
        <TestCaseResult Id=""1"" Parameter=""p"" Result=""Failed"">
          <FailedAsserts>
            <TestDetailSummary Message=""msg"" />
            <Location source-name=""a.st"" start-line=""5"" end-line=""6"" start-column=""2"" end-column=""9"" />
          </FailedAsserts>
        </TestCaseResult>
      </TestCases>
    </TestResult>
  </TestResults>
</AxUnitTestResult>".Replace("\r\n", "\n"), xml.Replace("\r\n", "\n"));
      }

      [Fact]
      public void CoverageResultWriter_WritesBlocksWithTheirLocations()
      {
         var xml = Files.Written(write => new CoverageResultWriter(write).WriteTo("CoverageResult.xml", Coverage()));

         // The trace point without locations becomes an empty Block.
         Assert.Equal(
@"<CoverageResult>
  <FunctionResult function=""F"" StartLine=""1"" SourceName=""a.st"">
    <CoveredBlocks>
      <Block covered=""True"">
        <Location SourceName=""a.st"" StartLine=""3"" EndLine=""4"" />
      </Block>
      <Block covered=""False"" />
    </CoveredBlocks>
  </FunctionResult>
</CoverageResult>".Replace("\r\n", "\n"), xml.Replace("\r\n", "\n"));
      }

      [Fact]
      public void LcovWriter_LeavesTracePointWithoutLocationOutOfBranches()
      {
         var lcov = Files.Written(write => new LcovWriter(write).WriteTo("lcov.info", Coverage()));

         Assert.Equal(
            "TN:\nSF:a.st\nFN:1,(F)\nFNF:1\nFNH:1\nFNDA:1,(F)\nDA:3,1\nLF:1\nLH:1\nBRDA:3,0,0,1\nBRF:1\nBRH:1\nend_of_record\n",
            lcov.Replace("\r\n", "\n"));
      }
   }
}
