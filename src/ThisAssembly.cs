using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.4.255.64262")]
[ExcludeFromCodeCoverage]
static class ThisAssembly
{
	internal const string AssemblyConfiguration = "Release";
	internal const string AssemblyFileVersion = "1.5.4647.36012";
	internal const string AssemblyInformationalVersion = "1.5.4647+ac8c06c92a";
	internal const string AssemblyName = "AxUnit.Runner.Core";
	internal const string AssemblyTitle = "AxUnit.Runner.Core";
	internal const string AssemblyVersion = "1.5.0.0";
	internal const string GitCommitId = "ac8c06c92a2754350ba350107823b60d28d6390e";
	internal const bool IsPrerelease = false;
	internal const bool IsPublicRelease = true;
	internal const string RootNamespace = "AxUnit.Runner.Core";
	internal static readonly DateTime GitCommitDate = new DateTime(637837313780000000, DateTimeKind.Utc);
}
