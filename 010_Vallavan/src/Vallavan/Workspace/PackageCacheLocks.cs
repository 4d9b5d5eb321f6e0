using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Cross-process coordination of the package cache: who holds a package (pins) and how this
/// process describes itself to other processes.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class PackageCacheLocks
{
    /// <summary>How this process describes itself in the pins it writes: its mode (e.g. "cli"), command, workspace and port.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed record PinHostDescription(string Mode, FSharpOption<string> Command, FSharpOption<string> Workspace, FSharpOption<int> Port);

    /// <summary>A process that holds a pin, as far as its pin file tells.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed record PinOwner(
        string Summary,
        FSharpOption<string> Host,
        FSharpOption<string> ProcessName,
        FSharpOption<int> ProcessId,
        FSharpOption<int> Port,
        FSharpOption<string> Workspace,
        FSharpOption<string> Mode,
        FSharpOption<DateTimeOffset> StartedUtc);

    /// <summary>One named field of a pin file.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed record PinField(string Name, string Value);

    /// <summary>The package cache lives somewhere that cannot be locked across processes (no physical directory).</summary>
    [Serializable]
    public sealed class UnsupportedCacheLocationException : Exception
    {
        public UnsupportedCacheLocationException(string message) : base(message) { }
    }

    /// <summary>Sets how this process describes itself in the pins it writes from now on.</summary>
    public static void describeHost(FSharpOption<PinHostDescription> host)
    {
        PackageCacheAsync.PinState.PinHost = host;
    }
}
