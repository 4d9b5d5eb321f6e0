using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>A file held in memory: its name, its bytes and when it was made.</summary>
public sealed class MemoryFile
{
    internal FSharpOption<MemoryDirectory> parent;
    internal readonly string name;
    internal readonly byte[] data;
    internal readonly DateTimeOffset created;

    public MemoryFile(string name, byte[] data, DateTimeOffset created)
    {
        this.name = name;
        this.data = data;
        this.created = created;
    }

    public string Name => name;
    public byte[] Data => data;
    public DateTimeOffset Created => created;

    /// <summary>The path from the top directory down to this file.</summary>
    public string Path => new FileQueries.AsyncClosureHost.MemoryFilePathThunk { @this = this }.Invoke(null);
}
