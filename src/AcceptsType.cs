namespace AxUnit.Runner.Core
{
	/// <summary>
	/// Selects which validation is applied to a setting's value.
	/// </summary>
	public enum AcceptsType
	{
		/// <summary>Nothing to check on this variable.</summary>
		NoCheck,
		/// <summary>Check if the specific path exists.</summary>
		ExistingDir,
		/// <summary>Check if the value is a valid IP address.</summary>
		IpAddress,
		/// <summary>Check if the value is a valid path (exists or not).</summary>
		ValidPath
	}
}
