using System;
using System.IO;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace.Recorder;

/// <summary>
/// What a recording captures and where it goes: the file kinds to take, the stream the finished
/// recording is copied to, the package cache folder and the user settings file.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceRecorderOptions
{
    public WorkspaceRecorderOptions(FSharpFunc<WorkspaceRecorderFileKind, bool> fileKinds, FSharpFunc<Unit, Stream> outputStreamFactory, FilePath packageCachePath, FilePath userSettingsPath, bool writeContents, bool shortDirectoryNames)
    {
        FileKinds = fileKinds;
        OutputStreamFactory = outputStreamFactory;
        this.packageCachePath = packageCachePath;
        UserSettingsPath = userSettingsPath;
        WriteContents = writeContents;
        ShortDirectoryNames = shortDirectoryNames;
    }

    /// <summary>Which recognised file kinds are recorded.</summary>
    public FSharpFunc<WorkspaceRecorderFileKind, bool> FileKinds { get; }

    internal FSharpFunc<WorkspaceRecorderFileKind, bool> fileKindFilter => FileKinds;

    /// <summary>Opens the stream the finished recording is copied to; called once, at the end.</summary>
    public FSharpFunc<Unit, Stream> OutputStreamFactory { get; }

    internal FSharpFunc<Unit, Stream> writeFileHandler => OutputStreamFactory;

    internal readonly FilePath packageCachePath;

    public FilePath PackageCachePath => packageCachePath;

    public FilePath UserSettingsPath { get; }

    /// <summary>
    /// Passed with each scanned file to writeFileEntry, which keeps the bytes of every entry for
    /// the FileContents element (playback needs them all).
    /// </summary>
    public bool WriteContents { get; }

    /// <summary>Whether Directory elements are named by their last segment only.</summary>
    public bool ShortDirectoryNames { get; }
}
