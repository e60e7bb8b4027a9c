using System;
using System.Reflection;

/// <summary>
/// Provides quick and easy access to compile-time AppEngine.Validations assembly metadata.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.10.94.57001")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
static class ThisAssembly {
    /// <summary>The full four-part version of the assembly.</summary>
    internal const string AssemblyFileVersion = @"1.0.17.13010";

    /// <summary>The AssemblyInformationalVersionAttribute string content (SemVer 2.0) of the assembly.</summary>
    internal const string AssemblyInformationalVersion = @"1.0.17+32d26ff77c";

    /// <summary>The full name of the assembly.</summary>
    internal const string AssemblyName = @"AppEngine.Validations";

    /// <summary>The friendly title of the assembly.</summary>
    internal const string AssemblyTitle = @"AppEngine.Validations";

    /// <summary>The configuration of the assembly.</summary>
    internal const string AssemblyConfiguration = @"Release";

    /// <summary>The version of the assembly, not including the git commit ID.</summary>
    internal const string AssemblyVersion = @"1.0.0.0";

    /// <summary>The commit ID of the source from which this assembly was built.</summary>
    internal const string GitCommitId = @"32d26ff77c048d9bb5a08bb0ac4cae7f5c13d307";

    /// <summary>The commit date of the source from which this assembly was built.</summary>
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(639286538320000000, System.DateTimeKind.Utc);

    /// <summary>The commit date of the source from which this assembly was built.</summary>
    internal static readonly System.DateTime GitCommitAuthorDate = new System.DateTime(639286538320000000, System.DateTimeKind.Utc);

    /// <summary>The root namespace of all public APIs in this project.</summary>
    internal const string RootNamespace = @"AppEngine.Validations";

    /// <summary>Indicates whether the assembly is a prerelease version.</summary>
    internal const bool IsPrerelease = false;

    /// <summary>Indicates whether the assembly is a public release version.</summary>
    internal const bool IsPublicRelease = true;
}
