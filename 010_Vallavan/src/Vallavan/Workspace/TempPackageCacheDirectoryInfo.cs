using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A temporary package cache folder, as its name tells: the folder, the process that made it
/// and the id it was made with.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TempPackageCacheDirectoryInfo
{
    internal readonly string directoryPath;
    internal readonly int processId;
    internal readonly Ulid ulid;

    public TempPackageCacheDirectoryInfo(string directoryPath, int processId, Ulid ulid)
    {
        this.directoryPath = directoryPath;
        this.processId = processId;
        this.ulid = ulid;
    }

    public string DirectoryPath => directoryPath;

    public int ProcessId => processId;

    public Ulid Ulid => ulid;

    /// <summary>The process id, under the short name the abandoned-folder search reads it by.</summary>
    internal int ownerProcessId => processId;
}
