/*
 * Reads an app package's test-case metadata and, when the package has it, its coverage metadata,
 * then runs the tests through TestRunner on a SimulatedController loaded from the values file. The
 * playlist comes from the optional XML file, or else runs all tests. Result files go to the output
 * directory through a WriteContent delegate that replaces files of the same name. ConsoleOutput
 * prints progress, statuses and coverage. An ExpectedException ends the process with its numeric
 * error code; too few arguments give 1 and a finished run gives 0.
 */
using System;
using System.IO;
using AxUnit.Runner.Core;
using AxUnit.Runner.Core.FileReader;
using AxUnit.Runner.Core.MetaData;
using AxUnit.Runner.Core.MetaData.Playlist;
using AxUnit.Runner.Core.Results.Coverage;
using AxUnit.Runner.Core.Results.TestingResult;
using AxUnit.Runner.Core.Runner;
using AxUnit.Runner.Core.Writer;
using Controller;

namespace Example
{
   /// <summary>
   /// Runs the tests of an app package on the controller stand-in and writes the result files.
   /// Usage: Example &lt;package.zip&gt; &lt;controller-values.txt&gt; &lt;output-dir&gt; [playlist.xml]
   /// </summary>
   public static class Program
   {
      public static int Main(string[] args)
      {
         // The playlist argument is optional, so three arguments are enough; with fewer, usage is
         // printed and the exit code is 1 before anything is opened.
         if (args.Length < 3)
         {
            Console.Error.WriteLine("Usage: Example <package.zip> <controller-values.txt> <output-dir> [playlist.xml]");
            return 1;
         }

         try
         {
            var package = new PackageResourceProvider(args[0]);
            // A package without the test-case metadata entry throws ExpectedException with
            // MetaDataFileNotFound here, and the catch below turns that into the exit code.
            var testCases = package.ReadResource(FileSettings.TestCasesMetaFileName, TestMetaDataReader.Read);
            // Coverage metadata is optional: testing ContainsResource first avoids that exception,
            // and null is passed on instead.
            var coverage = package.ContainsResource(FileSettings.CoverageFileName)
               ? package.ReadResource(FileSettings.CoverageFileName, CoverageMetaReader.Read)
               : null;
            AxUnitPlaylist playlist;
            if (args.Length > 3)
            {
               using (var playlistStream = File.OpenRead(args[3]))
               {
                  playlist = AxUnitPlaylistFactory.ReadPlaylist(playlistStream);
               }
            }
            else
            {
               playlist = AxUnitPlaylistFactory.GetAllRunningPlaylist();
            }

            var outputDir = Directory.CreateDirectory(args[2]);
            WriteContent writeFile = (name, write) =>
            {
               // The stream is disposed as soon as the writer's callback returns, so the callback
               // has to write everything before returning.
               using (var stream = outputDir.GetFileInfo(name).RemoveIfExists().Create())
               {
                  write(stream);
               }
            };

            // The runner is disposed even when RunTests throws.
            using (var runner = new TestRunner(new TestMetaData(testCases, coverage, playlist), new SimulatedController(args[1]), writeFile, new ConsoleOutput()))
            {
               runner.RunTests();
            }
            return 0;
         }
         catch (ExpectedException e)
         {
            // Only ExpectedException is caught; any other exception leaves Main unhandled. The
            // inner exception's message, if there is one, is appended directly after the outer
            // one.
            Console.Error.WriteLine($"Error {e.ErrorCode} ({e.ErrorCode.ToInt()}): {e.Message}{e.InnerException?.Message}");
            return e.ErrorCode.ToInt();
         }
      }
   }

   /// <summary>
   /// Prints a line as each runner step starts and finishes, then each test case's status, the
   /// source position of each of its failed asserts, each function's coverage percentage and the
   /// failed count; the run-start and metadata notices print nothing.
   /// </summary>
   internal class ConsoleOutput : ITestRunnerOutput
   {
      public void RunStarting(string usedEngine, string binaryDir, string outputDir) { }

      public void TestCasesAvailable(TestMetaData meta) { }

      public void StepStarting(string step) => Console.WriteLine($"{step} ...");

      public void StepFinished(string step, TimeSpan elapsedTime) => Console.WriteLine($"{step} done in {elapsedTime.TotalMilliseconds} ms");

      public void TestResultsAvailable(AxUnitTestResult result)
      {
         foreach (var test in result.TestResults)
         {
            foreach (var testCase in test.TestCases)
            {
               Console.WriteLine($"{test.TestName}({testCase.TestCaseParameter}): {testCase.TestStatus}");
               foreach (var failedAssert in testCase.FailedAsserts)
               {
                  Console.WriteLine($"   {failedAssert.valueName} at {failedAssert.location.SourceName}:{failedAssert.location.StartLine}:{failedAssert.location.StartColumn}");
               }
            }
         }
      }

      public void CoverageResultsAvailable(AxUnitCoverageResult result)
      {
         foreach (var function in result.CoverageResults)
         {
            Console.WriteLine($"{function.Name}: {function.CalculateCoveragePercentage()}% covered");
         }
      }

      public void RunFinished(int failedTests) => Console.WriteLine($"{failedTests} test case(s) failed");
   }
}
