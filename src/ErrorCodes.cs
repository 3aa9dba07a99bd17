namespace AxUnit.Runner.Core
{
	/// <summary>
	/// Negative values grouped by hundreds per category, with the -x99 value as the catch-all of
	/// each group.
	/// </summary>
	public enum ErrorCodes
	{
		/// <summary>
		/// Zero is the only non-negative code.
		/// </summary>
		ErrorButGraceful = 0,

		// Argument check errors (-100s)
		MetaDataFileNotFound = -100,
		TestResultFileNotFound = -102,
		DebugSymbolsFileNotFound = -103,
		TestFileNotFound = -104,
		LoadableJsonNotFound = -105,
		PluginNotFound = -106,
		DirectoryNotFound = -199,

		// File handling errors (-200s)
		CoverageMetaFileCantRead = -200,
		TestCaseMetaInfoFileCantRead = -201,
		TestResultFileCantRead = -202,
		DebugSymbolsFileCantRead = -203,
		TestFileCantRead = -204,
		LoadableJsonCantRead = -205,
		WrongFileFormat = -206,
		TestCaseMetaInfoInvalid = -207,
		FileReadingError = -299,

		// Test case errors (-300s)
		NoTestsFound = -301,
		NoTestEnvironmentFound = -302,
		/// <summary>Old default error... nobody knows!</summary>
		OopsieWhoopsie = -399,

		// Test Runner Engine errors (-400s)
		PlcNotReachable = -400,
		PlcDownloadFailed = -401,
		/// <summary>Indicates a timeout for function calls to the PLC during the test execution.</summary>
		PlcTimeOut = -402,
		PlcNotFound = -404,
		/// <summary>Thrown if a function call requiring the PLC runtime in state Run was made, but the runtime was in Config.</summary>
		PlcNotInRun = -405,

		// Test execution errors (-500s)
		TestExecutionFailed = -500,
		InvalidVariableAccess = -501
	}
}
