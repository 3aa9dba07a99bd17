/*
 * Kinds of value comparison, numbered 1 to 4, so the default zero matches no member.
 */
namespace AxUnit.Runner.Core.Results.TestingResult
{
	public enum ComparerType
	{
		Equal = 1,
		NotEqual = 2,
		GreaterThan = 3,
		LessThan = 4
	}
}
