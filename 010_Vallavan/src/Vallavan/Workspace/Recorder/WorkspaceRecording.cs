using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace.Recorder;

/// <summary>One stored file content of a recording, keyed by its SHA-256.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class FileData
{
    public FileData(string sha256, ReadOnlyMemory<byte> data)
    {
        Sha256 = sha256;
        Data = data;
    }

    public string Sha256 { get; }

    public ReadOnlyMemory<byte> Data { get; }
}

/// <summary>
/// A persisted recording as read back: the options, the recorded workspace root (and workspace
/// file, when a .code-workspace was recorded), the package cache folder, the stored contents and
/// the file references that point at them.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceRecording
{
    public WorkspaceRecording(DataTypes.WorkspaceOptions options, string workspaceRoot, FSharpOption<string> workspaceFile, string packageCacheDir, IReadOnlyList<FileData> files, IReadOnlyList<DataTypes.FileRef> filesRisc)
    {
        Options = options;
        WorkspaceRoot = workspaceRoot;
        WorkspaceFile = workspaceFile;
        PackageCacheDir = packageCacheDir;
        Files = files;
        FilesRisc = filesRisc;
    }

    public DataTypes.WorkspaceOptions Options { get; }

    public string WorkspaceRoot { get; }

    public FSharpOption<string> WorkspaceFile { get; }

    public string PackageCacheDir { get; }

    public IReadOnlyList<FileData> Files { get; }

    /// <summary>Every file reference of the recording, each once by name.</summary>
    public IReadOnlyList<DataTypes.FileRef> FilesRisc { get; }
}
