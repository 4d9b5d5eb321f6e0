using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace.Recorder;

/// <summary>
/// One file as recorded: its kind, path, the SHA-256 of its bytes, the bytes, and a problem found
/// in them (the bytes are still recorded).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceRecorderFileEntry
{
    public WorkspaceRecorderFileEntry(WorkspaceRecorderFileKind kind, FilePath file, string sha256, ReadOnlyMemory<byte> bytes, FSharpValueOption<WorkspaceFileEntryIssue> issue)
    {
        Kind = kind;
        File = file;
        Sha256 = sha256;
        Bytes = bytes;
        Issue = issue;
    }

    public WorkspaceRecorderFileKind Kind { get; }
    public FilePath File { get; }
    public string Sha256 { get; }
    public ReadOnlyMemory<byte> Bytes { get; }
    public FSharpValueOption<WorkspaceFileEntryIssue> Issue { get; }
}

/// <summary>Recorded file content, stored once per SHA-256 (dcy) with its bytes (dcz).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceRecorderFileContent
{
    internal readonly string dcy;
    internal readonly ReadOnlyMemory<byte> dcz;

    public WorkspaceRecorderFileContent(string sha256, ReadOnlyMemory<byte> data)
    {
        dcy = sha256;
        dcz = data;
    }

    public string Sha256 => dcy;
    public ReadOnlyMemory<byte> Data => dcz;
}
