/*
 * Runs TestRunner end to end on a zip of the sample metadata, a SimulatedController loaded from a
 * values file and an in-memory file sink. It then checks statuses, failed-assert details,
 * coverage, reported steps, written files, playlist filtering and the time-out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AxUnit.Runner.Core.FileReader;
using AxUnit.Runner.Core.MetaData;
using AxUnit.Runner.Core.MetaData.Playlist;
using AxUnit.Runner.Core.Results;
using AxUnit.Runner.Core.Results.Coverage;
using AxUnit.Runner.Core.Results.TestingResult;
using AxUnit.Runner.Core.Runner;
using Controller;
using Xunit;

namespace AxUnit.Runner.Core.Tests
{
   public class TestRunnerTests
   {
      /// <summary>
      /// Keeps only the step names, with " finished" appended when a step ends, and the count
      /// passed to RunFinished.
      /// </summary>
      class RecordingOutput : ITestRunnerOutput
      {
         public List<string> Steps { get; } = new List<string>();
         public int? FailedTests { get; private set; }

         public void RunStarting(string usedEngine, string binaryDir, string outputDir) { }
         public void TestCasesAvailable(TestMetaData meta) { }
         public void TestResultsAvailable(AxUnitTestResult result) { }
         public void CoverageResultsAvailable(AxUnitCoverageResult result) { }
         public void StepStarting(string step) => Steps.Add(step);
         public void StepFinished(string step, TimeSpan elapsedTime) => Steps.Add(step + " finished");
         public void RunFinished(int failedTests) => FailedTests = failedTests;
      }

      readonly Dictionary<string, string> files = new Dictionary<string, string>();
      readonly RecordingOutput output = new RecordingOutput();

      /// <summary>
      /// Each call builds a fresh package from the samples. The writer stores each file's text
      /// under its name, so a file written twice keeps the last text.
      /// </summary>
      AxUnitResult Run(AxUnitPlaylist playlist, string controllerValues, int timeOutInSeconds = 20)
      {
         var package = new PackageResourceProvider(Files.Package(Files.Sample("TestCasesMeta.xml"), Files.Sample("CoverageMeta.xml")));
         var meta = new TestMetaData(package.ReadResource(FileSettings.TestCasesMetaFileName, TestMetaDataReader.Read),
                                     package.ReadResource(FileSettings.CoverageFileName, CoverageMetaReader.Read),
                                     playlist);
         using (var runner = new TestRunner(meta, new SimulatedController(controllerValues),
                                            (name, write) => files[name] = Files.Written(w => w(name, write)), output))
         {
            runner.TimeOutInSeconds = timeOutInSeconds;
            return runner.RunTests();
         }
      }

      static string[] Statuses(AxUnitResult result)
         => result.TestCaseResults.TestResults.SelectMany(t => t.TestCases.Select(tc => $"{t.TestName}({tc.TestCaseParameter}): {tc.TestStatus}")).ToArray();

      [Fact]
      public void RunTests_ReportsResultsAndWritesFiles()
      {
         var result = Run(AxUnitPlaylistFactory.GetAllRunningPlaylist(), Files.Sample("controller-values.txt"));

         // Test_Limit has two test cases, 100 and -5, listed under one test in that order.
         Assert.Equal(new[] { "Test_Add(): Passed", "Test_Limit(100): Passed", "Test_Limit(-5): Failed" }, Statuses(result));
         // Index [1][1] picks Test_Limit(-5), the only failed case.
         var failedAssert = Assert.Single(result.TestCaseResults.TestResults[1].TestCases[1].FailedAsserts);
         // valueName holds the whole assert message, not a variable name.
         Assert.Equal("Expected -5 to be equal to 0", failedAssert.valueName);
         Assert.Equal(new MetaData.CodeCoverage.CodeLocation("CalcTests.st", 12, 12, 4, 30), failedAssert.location);
         Assert.Equal(new[] { 100f, 50f }, result.FunctionCoverageResults.CoverageResults.Select(c => c.CalculateCoveragePercentage()));
         Assert.Equal(1, output.FailedTests);
         // Setup comes before executing the test program, and each step reports its start and then
         // its finish.
         Assert.Equal(new[] { "Test setup", "Test setup finished", "Execute Test Program", "Execute Test Program finished" }, output.Steps.Take(4));
         Assert.Equal(new[] { "TestResult.xml", "CoverageResult.xml", "lcov.info" }, files.Keys);
         Assert.Contains("Result=\"Failed\"", files["TestResult.xml"]);
         Assert.Contains("<Block covered=\"False\">", files["CoverageResult.xml"]);
         Assert.Contains("BRDA:13,0,0,0", files["lcov.info"]);
      }

      [Fact]
      public void RunTests_Version2Playlist_ReportsOnlyItsTestCases()
      {
         AxUnitPlaylist playlist;
         using (var stream = File.OpenRead(Files.Sample("playlist.xml")))
         {
            playlist = AxUnitPlaylistFactory.ReadPlaylist(stream);
         }

         // The sample playlist names Test_Add and Test_Limit(-5), so Test_Limit(100) is not
         // reported, though the same values file is used.
         Assert.Equal(new[] { "Test_Add(): Passed", "Test_Limit(-5): Failed" }, Statuses(Run(playlist, Files.Sample("controller-values.txt"))));
      }

      [Fact]
      public void RunTests_ExecutedCountNeverReached_IsPlcTimeOut()
      {
         var values = Path.Combine(Directory.CreateTempSubdirectory().FullName, "values.txt");
         // With the executed count at 2 instead of 3, the count the runner waits for never
         // appears; the zero time-out keeps the test short.
         File.WriteAllText(values, File.ReadAllText(Files.Sample("controller-values.txt")).Replace("AxUnit.TestCasesExecuted=3", "AxUnit.TestCasesExecuted=2"));

         var e = Assert.Throws<ExpectedException>(() => Run(AxUnitPlaylistFactory.GetAllRunningPlaylist(), values, timeOutInSeconds: 0));
         Assert.Equal(ErrorCodes.PlcTimeOut, e.ErrorCode);
      }
   }
}
