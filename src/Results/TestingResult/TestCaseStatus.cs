/*
 * Test case states; the default value zero means the test is still to be executed.
 */
namespace AxUnit.Runner.Core.Results.TestingResult
{
	public enum TestCaseStatus
	{
		ToBeExecuted = 0,
		Passed = 1,
		Failed = 2,
		Skipped = 3,
		Ignored = 4,
		InternalError = 128
	}
}
