/*
 * Hashes UTF-8 strings or raw bytes with MD5, SHA-1, SHA-256 or SHA-512 and returns the digest as
 * hexadecimal text, with no shared state.
 */
namespace Vallavan.Basis.Crypto {
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public static class Crypto {

        /// <summary>
        /// Convert.ToHexString yields uppercase hex, unlike the lowercase output of ToSha1,
        /// ToSha256 and ToSha512.
        /// </summary>
        public static string ToHashStringMD5(string input) =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public static string ToHashStringSHA1(byte[] data) =>
            Convert.ToHexString(SHA1.HashData(data));

        public static string ToSha1(string input) =>
            Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(input)));

        public static string ToSha256(string input) =>
            Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        public static string ToSha256(ReadOnlyMemory<byte> input) =>
            Convert.ToHexStringLower(SHA256.HashData(input.Span));

        public static string ToSha512(string input) =>
            Convert.ToHexStringLower(SHA512.HashData(Encoding.UTF8.GetBytes(input)));

        public static string ToShortSha(string input) {
            var t = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
            // The slice length is 1 + min(7, t.Length - 1); for 64-character SHA-256 hex that is 1
            // + 7 = 8, keeping the first eight digits.
            var s = t[..(0 < t.Length ? 1 - 0 + int.Min(7, t.Length - 1) : 0)];
            return 0 < s.Length ? s : string.Empty;
        }
    }
}
