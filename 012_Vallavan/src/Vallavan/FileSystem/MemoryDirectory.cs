using System;
using System.Collections.Generic;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// A directory held in memory: its name, when it was made, and its entries, looked up by name
/// under the directory's path comparison, listed in the order they were added.
/// </summary>
public sealed class MemoryDirectory
{
    internal FSharpOption<MemoryDirectory> parent;
    internal readonly string name;
    internal readonly DateTimeOffset created;
    internal readonly PathComparison comparison;
    internal readonly List<MemoryEntry> entries = new();
    internal readonly Dictionary<string, int> index;
    internal string path;

    public MemoryDirectory(string name, DateTimeOffset created, PathComparison comparison)
    {
        this.name = name;
        this.created = created;
        this.comparison = comparison;
        this.index = new Dictionary<string, int>(comparison.StringComparer);
    }

    /// <summary>Loads a provider's whole tree into memory, when the async runs.</summary>
    public static FSharpAsync<MemoryDirectory> FromProviderAsync(IFileProvider provider) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FileQueries.AsyncClosureHost.LoadRootDirectoryAsyncFunc(provider));

    public string Name => name;
    public DateTimeOffset Created => created;
    public IReadOnlyList<MemoryEntry> Entries => entries;

    /// <summary>The path from the top directory down to this one, worked out once and kept.</summary>
    public string Path => path ??= new FileQueries.AsyncClosureHost.MemoryDirectoryPathThunk { @this = this }.Invoke(null);

    /// <summary>Forgets the kept paths here and below, after the directory has been moved under another.</summary>
    public void InvalidatePath()
    {
        path = null;
        foreach (var entry in entries)
            if (entry is MemoryEntry.Directory d) d._dir.InvalidatePath();
    }

    public void Add(MemoryFile file, bool overwrite)
    {
        file.parent = FSharpOption<MemoryDirectory>.Some(this);
        Put(file.name, MemoryEntry.NewFile(file), overwrite);
    }

    public void Add(MemoryDirectory directory, bool overwrite)
    {
        directory.parent = FSharpOption<MemoryDirectory>.Some(this);
        directory.InvalidatePath();
        Put(directory.name, MemoryEntry.NewDirectory(directory), overwrite);
    }

    private void Put(string entryName, MemoryEntry entry, bool overwrite)
    {
        if (index.TryGetValue(entryName, out var at))
        {
            if (!overwrite) throw new InvalidOperationException($"'{entryName}' already exists in '{Path}'.");
            entries[at] = entry;
        }
        else
        {
            index[entryName] = entries.Count;
            entries.Add(entry);
        }
    }

    internal FSharpOption<MemoryEntry> TryFind(string entryName) =>
        index.TryGetValue(entryName, out var at) ? FSharpOption<MemoryEntry>.Some(entries[at]) : null;

    /// <summary>The entry at the name's path, when it is of the name's kind.</summary>
    public FSharpOption<MemoryEntry> Resolve(FileName fileName)
    {
        var found = MemoryEntry.NewDirectory(this).Resolve(fileName.Path);
        return found is not null && found.Value.HasFile == fileName.IsFile ? found : null;
    }
}
