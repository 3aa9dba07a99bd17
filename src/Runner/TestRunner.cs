/*
 * Drives one test run against an IExecutingEngine and turns it into result files and output
 * callbacks. Run sets up the engine, writes 0 to the result variable of every selected test, and
 * polls until a ResultReader reports all tests executed or the timeout passes. It then reads the
 * test and coverage results. Each phase goes through Step, which raises OnStatusChanged so the
 * handler can time it and report it to ITestRunnerOutput; RunTests then writes the XML and lcov
 * files and reports results and the failed-case count.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using AxUnit.Runner.Core.MetaData;
using AxUnit.Runner.Core.Results;
using AxUnit.Runner.Core.Results.Coverage;
using AxUnit.Runner.Core.Results.TestingResult;
using AxUnit.Runner.Core.Writer;

namespace AxUnit.Runner.Core.Runner
{
    
    public class TestRunner :IDisposable
    {
        public event OnStatusUpdateHandler OnStatusChanged;
        private readonly ITestRunnerOutput _output;
        private Stopwatch runnerStopwatch;
        /// <summary>
        /// Created on first use and shared by RunTests and the step handler, which restarts it for
        /// each step.
        /// </summary>
        private Stopwatch RunnerStopwatch => runnerStopwatch ?? (runnerStopwatch = new Stopwatch());

        public TestMetaData TestMetaData { get; }
        private IExecutingEngine Runner { get; }

        /// <summary>
        /// Timeout of the execution step in seconds; WaitUntil gets it in milliseconds, so 20
        /// becomes 20000.
        /// </summary>
        internal int TimeOutInSeconds = 20;
        private readonly WriteContent writeFile;

      
        public TestRunner(TestMetaData testMetaData, IExecutingEngine runner, WriteContent writeFile, ITestRunnerOutput output)
        {
            TestMetaData = testMetaData;
            Runner = runner;
            this.writeFile = writeFile;
            _output = output;
        }

        public AxUnitResult RunTests()
        {
	        RunnerStopwatch.Start();
	        // The handler is attached before Run so the setup, execution and reading steps are
	        // timed and reported too.
	        OnStatusChanged += MyRunner_OnStatusChanged;
            var result = Run();
            var testResults = result.TestCaseResults.TestResults.ToList();
            Step("Generate Testresult xml-file", () =>
            {
	            WriteTestResultXml(result.TestCaseResults, "TestResult.xml");
			});
			// Coverage files are written only when the metadata defines function coverage;
			// otherwise the coverage result is an empty list.
			if (TestMetaData.FunctionCoverage != null)
            {
				Step("Generate Coverage xml-file", () =>
                {
                    WriteCoverageXml(result.FunctionCoverageResults, "CoverageResult.xml");
                });
				Step("Generate lcov report", () =>
                {
                    WriteCoverageLcov(result.FunctionCoverageResults, "lcov.info");
                });
            }

            RunnerStopwatch.Stop();
            RunnerStopwatch.Reset();

            _output.CoverageResultsAvailable(result.FunctionCoverageResults);
            _output.TestResultsAvailable(result.TestCaseResults);
            var failedTestCases = testResults.SelectMany(r => r.TestCases).Count(tc => tc.TestStatus == TestCaseStatus.Failed);
            _output.RunFinished(failedTestCases);
            
            return result;
        }

        void WriteTestResultXml(AxUnitTestResult testCaseResults, string fileName)
        {
	        new TestResultWriter(writeFile)
		        .WriteTo(fileName, testCaseResults);
        }
		
        void WriteCoverageXml(AxUnitCoverageResult coverageResult, string fileName)
		{
			new CoverageResultWriter(writeFile)
				.WriteTo(fileName, coverageResult);
        }

        void WriteCoverageLcov(AxUnitCoverageResult coverageResult, string fileName)
        {
	        new LcovWriter(writeFile)
		        .WriteTo(fileName, coverageResult);
        }
        

        private void MyRunner_OnStatusChanged(string step, StepState state)
		{
			// Restarting here makes each reported time cover only one step, from its started event
			// to its finished event.
			if (state == StepState.started)
			{
				RunnerStopwatch.Restart();
				_output.StepStarting(step);
			}

			if (state == StepState.finshed)
			{
				var elapsed = TimeSpan.FromMilliseconds(RunnerStopwatch.ElapsedMilliseconds);
			    _output.StepFinished(step, elapsed);
			}
		}

		private static bool WaitUntil(Func<bool> successPredicate, long timeoutMillis)
		{
			var stopwatch = Stopwatch.StartNew();
			while (true)
			{
				// The predicate is checked before the timeout, so it runs at least once even with
				// a zero timeout; the loop sleeps 50 ms between checks.
				if (successPredicate()) 
					return true;

				if (timeoutMillis < stopwatch.ElapsedMilliseconds) 
					return false;
				
				Thread.Sleep(50);
			}
		}

		
		private AxUnitResult Run()
		{
			// InitRunner returns the value access that is used both for writing the result
			// variables and for reading the results back.
			var access = Step("Test setup", () => Runner.InitRunner());
			Runner.BeforeTestExecution();
			var resultReader = new ResultReader(TestMetaData, access);
			SetTestsToRun(TestMetaData, access);
			try
			{

				Step("Execute Test Program", () =>
				{
					var isDone = WaitUntil(() =>
					{
						// Each poll lets the engine run a cycle before the executed-test counter
						// is read.
						Runner.AfterEachCycle();
						return resultReader.AreTestsFinished();
					}, TimeOutInSeconds * 1000);

					if (!isDone)
						throw new ExpectedException(new TimeoutException($"The test did not finish within {TimeOutInSeconds}s"), ErrorCodes.PlcTimeOut);
				});

				var (testResults, coverageResult) = Step("Reading results", () =>
				{
					var testResult = resultReader.GetTestResults();

					if (TestMetaData.FunctionCoverage != null)
					{
						var covResult = resultReader.GetCoverageResults();
						return (testResult, covResult);
					}
					return (testResult, new List<CoverageResult>());
				});

				Runner.AfterTestExcecution();

				return GenerateResult(TestMetaData, testResults, coverageResult);
			}
			catch
			{
				// A failure during execution or result reading disposes the engine before the
				// exception is rethrown to the caller.
				Runner.Dispose();
				throw;
			}
		}

		private static AxUnitResult GenerateResult(TestMetaData testMetaData, IEnumerable<TestResult> testResult, IEnumerable<CoverageResult> coverageResult)
		{
			// For a playlist that is not all-running, test functions whose names it does not
			// contain are filtered out here, after the results are read.
			var testResults = testMetaData.Playlist.IsAllRunningPlaylist 
				? testResult 
				: testResult.Where(test => testMetaData.Playlist.ContainsTest(test.TestName));
			return new AxUnitResult(new AxUnitTestResult(testResults), new AxUnitCoverageResult(coverageResult));
		}

		private static void SetTestsToRun(TestMetaData testMetaData, IValueAccess access)
		{
			var resultVariable = new List<string>();
			if (testMetaData.Playlist.IsAllRunningPlaylist)
			{
				resultVariable = testMetaData.TestCasesMetaData.TestsMetaInformation.Select(t => t.ResultVariable).ToList();
			}
			else
			{
				var testsToRun = testMetaData.TestCasesMetaData.TestsMetaInformation
					.Where(tmi => testMetaData.Playlist.ContainsTestcase(tmi.Name, tmi.Parameter));
				resultVariable.AddRange(testsToRun.Select(t => t.ResultVariable));
			}
			// Writing 0 to each selected test's result variable overwrites any earlier value
			// before the execution starts.
			resultVariable.ForEach(name => access.Writer.WriteUInt8(name, 0));
		}

		void Step(string name, Action stepFn)
		{
			Step(name, () =>
			{
				stepFn();
				return true;
			});
		}

		T Step<T>(string name, Func<T> stepFn)
		{
			// If stepFn throws, the finished event is never raised and the exception reaches the
			// caller.
			OnStatusChanged?.Invoke(name, StepState.started);
			var result = stepFn();
			OnStatusChanged?.Invoke(name, StepState.finshed);
			return result;
		}

		public void Dispose()
        {
            Runner.Dispose();
        }
    }
}
