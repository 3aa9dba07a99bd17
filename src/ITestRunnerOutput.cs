/*
 * Receives run progress: the start and finish of the run and of named steps with elapsed time,
 * plus test cases, test results and coverage results as each becomes available.
 */
using AxUnit.Runner.Core.MetaData;
using AxUnit.Runner.Core.Results.Coverage;
using AxUnit.Runner.Core.Results.TestingResult;

using System;

namespace AxUnit.Runner.Core
{
	public interface ITestRunnerOutput
	{
    void RunStarting(string usedEngine, string binaryDir, string outputDir);
		void RunFinished(int failedTests);

    void TestResultsAvailable(AxUnitTestResult result);
    void CoverageResultsAvailable(AxUnitCoverageResult result);

    void StepStarting(string step);
    void StepFinished(string step, TimeSpan elapsedTime);

    void TestCasesAvailable(TestMetaData meta);
	}
}
