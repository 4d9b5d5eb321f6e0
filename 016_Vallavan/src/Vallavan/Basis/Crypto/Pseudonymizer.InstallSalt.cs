using System;
using System.IO;
using System.Security.Cryptography;

namespace Vallavan.Basis.Crypto;

public static partial class Pseudonymizer
{
    /// <summary>
    /// The installation's salt, kept in the file: read when the file holds one, otherwise a new
    /// random 32-byte salt (as hex) written there first.
    /// </summary>
    private static string loadOrCreateInstallSalt(string path)
    {
        if (File.Exists(path))
        {
            string existing = File.ReadAllText(path).Trim();
            if (existing.Length > 0)
            {
                return existing;
            }
        }
        string salt = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, salt);
        return salt;
    }
}
