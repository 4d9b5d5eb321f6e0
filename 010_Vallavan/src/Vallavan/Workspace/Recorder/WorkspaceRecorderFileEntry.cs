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

/// <summary>Recorded file content, stored once per SHA-256 (contentSha256) with its bytes (contentBytes).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceRecorderFileContent
{
    internal readonly string contentSha256;
    internal readonly ReadOnlyMemory<byte> contentBytes;

    public WorkspaceRecorderFileContent(string sha256, ReadOnlyMemory<byte> data)
    {
        contentSha256 = sha256;
        contentBytes = data;
    }

    public string Sha256 => contentSha256;
    public ReadOnlyMemory<byte> Data => contentBytes;
}
