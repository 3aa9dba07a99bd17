/*
 * Reads test and coverage outcomes back from the controller through IValueAccess and joins them
 * with the test metadata. TestRunner polls AreTestsFinished, then calls GetTestResults, which
 * merges each selected case's status variable with the parsed failed-asserts array. When coverage
 * is configured it also calls GetCoverageResults, which maps a boolean trace-point array onto each
 * function's trace points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AxUnit.Runner.Core.MetaData;
using AxUnit.Runner.Core.MetaData.CodeCoverage;
using AxUnit.Runner.Core.Results.Coverage;
using AxUnit.Runner.Core.Results.TestingResult;

namespace AxUnit.Runner.Core.Runner
{
	public class ResultReader
	{
		public TestMetaData TestMeta { get; }
		public IValueAccess ValueAccess { get; }

		public ResultReader(TestMetaData testMetaData, IValueAccess valueAccess)
		{
			TestMeta = testMetaData;
			ValueAccess = valueAccess;
		}

		public bool AreTestsFinished()
		{
			var testsFinished = ValueAccess.Reader.ReadInt16(TestMeta.TestCasesMetaData.TestCasesExecutedVariable);
			// Tests count as finished once the controller's executed counter reaches the number of
			// test-case entries in the metadata.
			return testsFinished >= TestMeta.TestCasesMetaData.TestsMetaInformation.Count;
		}

		public IEnumerable<FailedTest> GetFailedTests()
		{
			var length = TestMeta.TestCasesMetaData.FailedAssertsArraySize;
			var array = ValueAccess.Reader.ReadArray<byte>(TestMeta.TestCasesMetaData.FailedAssertsVariableName, length);
			return new ArrayReader().Read(array);
		}

		public IEnumerable<TestResult> GetTestResults()
		{
			// The keys are test ids as strings, so they can be matched against case IDs;
			// ToDictionary throws if two entries share an id.
			var failedTestCases = GetFailedTests().ToDictionary(key => key.TestId.ToString());
			return GetCalledTestFunctions().Select(testFunction =>
			{
				var vars = testFunction.Select(f => f.ResultVariable);
				// All result variables of one test function are read in a single batch, and then
				// each case picks its own value by variable name; First throws if a name is
				// missing from the batch.
				var results = ValueAccess.Reader.ReadBunch<byte>(vars);
				return new TestResult(
					testFunction.Key,
					testFunction.Select(testCase =>
					{
						var status = results.First(r => r.name == testCase.ResultVariable).value;
						if (failedTestCases.TryGetValue(testCase.ID, out var failedTest))
						{
							var assertLocations = Match_FailedAssertLocations_To_CodeLocations(failedTest);
							return new TestCaseResult(testCase.ID, testCase.Parameter, status.ToTestCaseStatus(), assertLocations);
						}
						// Cases with no failed-test entry get null instead of an assert location
						// list.
						return new TestCaseResult(testCase.ID, testCase.Parameter, status.ToTestCaseStatus(), null);
					}).ToList()
				);
			}).ToArray();
		}

		List<(CodeLocation location,string message, string leftValue, string rightValue)> Match_FailedAssertLocations_To_CodeLocations(FailedTest failedTest)
		{
			var assertLocations = new List<(CodeLocation location, string message, string leftValue, string rightValue)>();
			foreach (var failedAssert in failedTest.FailedAsserts.ToList())
			{
				// A failed assert whose id has no entry in the assert location metadata is dropped
				// from the list.
				var assertLocation = TestMeta.TestCasesMetaData.AssertLocationData.FirstOrDefault(locations => locations.ID == failedAssert.AssertId);
				if (assertLocation != null) assertLocations.Add((assertLocation.Location, failedAssert.GetAssertMessage(), failedAssert.LeftSideValue, failedAssert.RightSideValue));
			}
			return assertLocations;
		}

		public IEnumerable<CoverageResult> GetCoverageResults()
		{
			var tracePoints = TestMeta.FunctionCoverage.FunctionCoverages.SelectMany(fc => fc.TracePoints);
			// The array is sized to the total trace-point count over all functions, and each trace
			// point's SymbolName is parsed as its index into the array, so a non-numeric name or
			// an index past the end throws.
			var tracePointResults = ValueAccess.Reader.ReadArray<bool>(TestMeta.FunctionCoverage.MetaInfo.ArrayName, tracePoints.Count());
			return TestMeta.FunctionCoverage.FunctionCoverages
				.Select(cov => new CoverageResult(cov.Name, cov.SourceName, cov.StartLine, cov.TracePoints.Select(tp => GetResultForTracepoint(tp, tracePointResults[int.Parse(tp.SymbolName)]))))
				.ToArray();
		}

		private static TracePointResult GetResultForTracepoint(MetaData.CodeCoverage.TracePoint tp, bool covered)
		{
			var tracepointResult = new TracePointResult
			{
				Covered = covered
			};
			tracepointResult.CoveredLocations.AddRange(tp.Locations.ToList());
			return tracepointResult;
		}

		private IEnumerable<IGrouping<string, MetaData.TestCaseData.TestCase>> GetCalledTestFunctions()
		{
			if (TestMeta.Playlist.IsAllRunningPlaylist)
			{
				// Grouping by name makes each group one test function with all its parameterised
				// cases; a playlist that is not all-running keeps only its listed name and
				// parameter pairs.
				return TestMeta.TestCasesMetaData.TestsMetaInformation.GroupBy(tc => tc.Name);
			}
			
			return TestMeta.TestCasesMetaData.TestsMetaInformation
				.Where(tmi => TestMeta.Playlist.ContainsTestcase(tmi.Name, tmi.Parameter))
				.GroupBy(tc => tc.Name);
		}
	}
}
