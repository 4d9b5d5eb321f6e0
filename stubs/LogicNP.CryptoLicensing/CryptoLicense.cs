// Stand-in for LogicNP.CryptoLicensing (a licence library that no registry serves), written from
// the calls in 018's LicenseManager. It verifies no signature: every licence code it is given is
// refused as having an invalid signature, so no key unlocks the product through it, and none of a
// key's signed fields (trial, expiry, user data) is ever read out of a code.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LogicNP.CryptoLicensing;

/// <summary>Outcome of validating a licence code.</summary>
public enum LicenseStatus
{
    Valid,
    SignatureInvalid,
    UsageDaysExceeded,
    UniqueUsageDaysExceeded,
    ExecutionsExceeded,
    CumulativeRunTimeExceeded,
    RunTimeExceeded,
    EvaluationExpired,
    Expired,
    MachineCodeInvalid
}

/// <summary>A licence code and what validating it found.</summary>
public class CryptoLicense
{
    public CryptoLicense(string licenseCode)
    {
        LicenseCode = licenseCode ?? "";
    }

    public string LicenseCode { get; }

    /// <summary>Always <see cref="LicenseStatus.SignatureInvalid"/>: the stand-in refuses every code.</summary>
    public LicenseStatus Status => LicenseStatus.SignatureInvalid;

    /// <summary>Signed fields: only a code with a valid signature has them, so here they stay empty.</summary>
    public bool IsEvaluationLicense => false;

    public bool HasExpiryDate => false;

    public DateTime ExpiryDate => DateTime.MinValue;

    public int EvaluationDays => 0;

    public string UserData => "";

    /// <summary>
    /// The code that identifies this machine to the licence issuer: the first 20 hex digits of the
    /// SHA-256 of the host name and the OS machine id (where the OS has one), in groups of four.
    /// </summary>
    public string GetLocalMachineCode()
    {
        var machineId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
        var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + machineId)));
        var code = new StringBuilder();
        for (var i = 0; i < 20; i += 4)
            code.Append(i == 0 ? "" : "-").Append(hash, i, 4);
        return code.ToString();
    }
}
