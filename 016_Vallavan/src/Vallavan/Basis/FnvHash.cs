using System;
using System.Runtime.InteropServices;

namespace Vallavan.Basis;

public static partial class FnvHash
{
    /// <summary>The 32-bit FNV-1a hash of the characters' UTF-16 bytes.</summary>
    public static int ofCharSpan(ReadOnlySpan<char> chars)
    {
        uint hash = 2166136261;
        foreach (byte b in MemoryMarshal.AsBytes(chars))
        {
            hash ^= b;
            hash *= 16777619;
        }
        return unchecked((int)hash);
    }
}
