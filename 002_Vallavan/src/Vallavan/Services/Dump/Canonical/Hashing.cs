/*
 * Computes lower-case hex SHA-256 digests, either of a byte span in memory or of a file read
 * through a stream.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical;

/// <summary>SHA-256 digests as lower-case hex, as the dump records carry them.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Hashing
{
    public static string sha256HexBytes(ReadOnlySpan<byte> bytes) => Convert.ToHexStringLower(SHA256.HashData(bytes));

    public static string sha256HexFile(string path)
    {
        using FileStream stream = File.OpenRead(path);
        // Hashing the stream avoids loading the whole file into memory.
        return Convert.ToHexStringLower(SHA256.HashData(stream));
    }
}
