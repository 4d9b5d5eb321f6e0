/*
 * Turns input strings into short, repeatable pseudonyms: it prefixes a salt, hashes with SHA-256
 * and keeps a prefix of the lowercase hex digest. The transform family uses a compiled-in constant
 * salt. The transformLocal family uses a per-installation salt, built once per process through a
 * Lazy. The same input and salt always give the same output, so pseudonyms can be compared without
 * the original value.
 */
using Microsoft.FSharp.Core;
using System;
using System.IO;
using System.Security.Cryptography;

namespace Vallavan.Basis.Crypto;

[RequireQualifiedAccess]
public static partial class Pseudonymizer
{
    /// <summary>
    /// Shared prefix for the transform family; changing it changes every pseudonym those methods
    /// produce.
    /// </summary>
    [Literal]
    internal const string salt = "PSEUDONYM_SALT_PLACEHOLDER";

    /// <summary>
    /// Returns the first maxDigits + 1 characters of the 64-character digest, capped at all 64:
    /// maxDigits 7 gives 8 characters, 100 gives 64, and a negative value gives an empty string.
    /// </summary>
    public static string transformN(string input, int maxDigits)
    {
        string input2 = salt + input;
        string lowerInvariant = Convert.ToHexStringLower(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(input2)));
        int length = lowerInvariant.Length;
        int num;
        if (length == 0)
        {
            num = 0;
        }
        else
        {
            // Last valid index into the digest, 63, which caps count so Substring never runs past
            // the end.
            int num2 = 0 + (length - 1);
            int num3;
            if (maxDigits < num2)
            {
                num3 = maxDigits;
            }
            else
            {
                num3 = num2;
            }

            int count = num3;
            if (count < 0)
            {
                num = 0;
            }
            else
            {
                num = count - 0 + 1;
            }
        }

        int length2 = num;
        string result;
        if (length2 > 0)
        {
            result = lowerInvariant.Substring(0, length2);
        }
        else
        {
            result = string.Empty;
        }

        return result;
    }

    /// <summary>
    /// 63 is the last digest index, so this returns the whole 64-character hash.
    /// </summary>
    public static string transformFull(string input) => transformN(input, 63);


    /// <summary>
    /// maxDigits 7 yields an 8-character prefix.
    /// </summary>
    public static string transform(string input) => transformN(input, 7);

    /// <summary>
    /// Built on first access and cached for the process, so each transformLocal call in a run uses
    /// the same salt.
    /// </summary>
    internal static Lazy<string> installSalt { get; } = new Lazy<string>(createInstallSalt);

    /// <summary>
    /// Returns the trimmed file text, or an empty string when the file does not exist.
    /// </summary>
    internal static string LoadSaltFile(string path, Unit unitVar0)
    {
        return File.Exists(path) ? File.ReadAllText(path).Trim() : "";
    }

    /// <summary>
    /// Same prefix rule as transformN, but salted with installSalt instead of the constant.
    /// </summary>
    public static string transformLocalN(string input, int maxDigits)
    {
        string input2 = installSalt.Value + input;
        string lowerInvariant = Convert.ToHexStringLower(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(input2)));
        int length = lowerInvariant.Length;
        int num;
        if (length == 0)
        {
            num = 0;
        }
        else
        {
            int num2 = 0 + (length - 1);
            int num3;
            if (maxDigits < num2)
            {
                num3 = maxDigits;
            }
            else
            {
                num3 = num2;
            }

            int count = num3;
            if (count < 0)
            {
                num = 0;
            }
            else
            {
                num = count - 0 + 1;
            }
        }

        int length2 = num;
        string result;
        if (length2 > 0)
        {
            result = lowerInvariant.Substring(0, length2);
        }
        else
        {
            result = string.Empty;
        }

        return result;
    }

    public static string transformLocal(string input) => transformLocalN(input, 7);

    private static string createInstallSalt()
    {
        string result;
        try
        {
            result = loadOrCreateInstallSalt(Path.Combine(PrismEnv.LocalApplicationDataPath, "pseudonym-salt"));
        }
        catch (Exception)
        {
            // If loading or creating the stored salt throws, 32 random bytes as uppercase hex are
            // used, held only in memory, so local pseudonyms from such a run won't match those of
            // other runs.
            result = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        }
        return result;
    }
}
