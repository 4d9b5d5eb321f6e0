using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>The licence in force, for the code that reports it to the licence service.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class LicenseRegistry
{
    /// <summary>The evaluated licence of <see cref="LicenseManager.Instance"/>; throws when no key is installed.</summary>
    public static PrismLicense CurrentLicense =>
        LicenseManager.Instance.CurrentLicenseStatus is PrismLicenseStatus.Licensed licensed
            ? licensed.Item
            : throw new InvalidOperationException("No license key is installed.");
}
