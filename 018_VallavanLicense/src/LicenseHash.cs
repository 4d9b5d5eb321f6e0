using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>The hash that names a licence key towards the licence service and the site, so the key itself is never sent.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class LicenseHash
{
    /// <summary>Lower-case hex SHA-256 of the key's UTF-8 bytes.</summary>
    public static string compute(string licenseKey) =>
        Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(licenseKey)));
}
