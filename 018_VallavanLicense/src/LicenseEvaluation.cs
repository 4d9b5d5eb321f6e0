using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>The result of <see cref="LicenseDomainLogic.evaluate"/>: the status and the diagnostics, in the order they were noted.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class LicenseEvaluation
{
    internal readonly PrismLicenseStatus status;
    internal readonly FSharpList<LicenseDiagnostics> diagnostics;

    public LicenseEvaluation(PrismLicenseStatus status, FSharpList<LicenseDiagnostics> diagnostics)
    {
        this.status = status;
        this.diagnostics = diagnostics;
    }

    public PrismLicenseStatus Status => status;

    public FSharpList<LicenseDiagnostics> Diagnostics => diagnostics;
}
