/*
 * Records a directory or a code workspace as XML through an XmlWriter over an in-memory stream.
 * The public entry points and the internal scan, settings and write steps each hand a closure from
 * RecorderAsyncClosures to the F# async builder, so no work happens until the returned async is
 * run. All steps share this instance's options, writer, content dictionary and redaction list.
 * applyRedactionIfNeeded rewrites launch JSON/YAML entries and records what it removed, and
 * RedactionResults later exposes that record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Xml;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using IcedTasks;
using PackageCacheAsync;
using Vallavan.Basis;
using Vallavan.FileSystem;
using DotNetExpand = Vallavan.FileSystem.DotNetExpand;

namespace Vallavan.Workspace.Recorder;

public sealed partial class WorkspaceRecorder
{
    internal WorkspaceRecorderOptions options;
    internal MemoryStream tempOutputStream;
    internal XmlWriter writer;
    internal Dictionary<string, WorkspaceRecorderFileContent> fileContentBySha256;
    /// <summary>
    /// Gets one entry per file that had at least one redaction. RedactionResults returns this same
    /// list, not a copy.
    /// </summary>
    internal List<WorkspaceRecorderRedaction.FileRedactionResult> redactionResults;

    internal static Trace<WorkspaceRecorder> trace;

    public FSharpAsync<Unit> RecordDirectoryAsync(FilePath directoryPath)
    {
        // Delay only wraps the closure. Starting the returned async runs it, and each start runs
        // it again from the beginning.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new RecorderAsyncClosures.RecordDirectoryWorkflow(this, directoryPath));
    }

    public FSharpAsync<Unit> RecordWorkspaceAsync(FilePath codeWorkspacePath)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new RecorderAsyncClosures.RecordWorkspaceBody(this, codeWorkspacePath));
    }

    /// <summary>
    /// Gets the redaction results from the recorded files.
    /// </summary>
    public IEnumerable<WorkspaceRecorderRedaction.FileRedactionResult> RedactionResults => redactionResults;

    /// <summary>
    /// Applies redaction to the content of a JSON/YAML file entry that was read without issue.
    /// </summary>
    internal WorkspaceRecorderFileEntry applyRedactionIfNeeded(WorkspaceRecorderFileEntry entry)
    {
        // Skip if file read failed (has issue)
        if (entry.Issue.IsSome)
            return entry;

        // Only attempt redaction on JSON/YAML files
        bool isJsonOrYaml = entry.Kind.IsLaunchJson || entry.Kind.IsLaunchYaml;

        // Every other kind is returned as the same instance, with no hashing and no change to
        // redactionResults.
        if (isJsonOrYaml == false)
            return entry;

        // ToArray copies the bytes, so the entry's own memory is left as it was.
        var bytes = entry.Bytes.ToArray();
        var (redactedBytes, redactions) = WorkspaceRecorderRedaction.redactJsonBytes(bytes);

        // If no redactions found, return original entry
        if (Microsoft.FSharp.Collections.ListModule.IsEmpty(redactions))
            return entry;

        // Collect redaction metadata
        redactionResults.Add(new WorkspaceRecorderRedaction.FileRedactionResult(entry.File.Name, redactions));

        // The hash is taken over the redacted bytes so that the new entry's hash matches the bytes
        // it carries. Lowercase hex of a 32-byte digest gives 64 characters.
        var newSha = Convert.ToHexStringLower(
            SHA256.HashData(new ReadOnlyMemory<byte>(redactedBytes).Span));

        // Kind, File and Issue carry over. Issue is always None here because entries with an issue
        // returned earlier.
        return new WorkspaceRecorderFileEntry(
            entry.Kind,
            entry.File,
            newSha,
            new ReadOnlyMemory<byte>(redactedBytes),
            entry.Issue);
    }

    internal FSharpAsync<FSharpOption<VsCodeSettings>> getUserSettings()
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<VsCodeSettings>>(
            new RecorderAsyncClosures.SettingsLoader(this));
    }

    internal FSharpAsync<Unit> writeElementAsync(string name, FSharpAsync<Unit> action)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new RecorderAsyncClosures.WriteElementStep(this, name, action));
    }

    internal void writeContent(WorkspaceRecorderFileContent content)
    {
        // This runs synchronously, unlike writeElementAsync, and puts the content inside a
        // "FileContent" element.
        writeElement("FileContent", new RecorderAsyncClosures.WriteFileContentStep(this, content));
    }

    internal bool isWithinAnyWorkspaceFolder(FilePath path, WorkspaceDefinition codeWorkspace)
    {
        // The query is lazy, so each folder path is expanded only as Any reaches it.
        var names = from f in codeWorkspace.Folders select DotNetExpand.expand(f.Path);

        // Any stops at the first folder that contains path. A workspace with no folders gives
        // false.
        return names.Any(n => WorkspacePath.isUnderPath(n, path));
    }

    internal FSharpAsync<Unit> scanDirectoryContentsAsync(FilePath directoryPath, DirectoryContext context)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new RecorderAsyncClosures.ScanDirectoryStep(this, directoryPath, context));
    }

    internal FSharpAsync<Unit> scanDirectoryAsync(FilePath directoryPath, DirectoryContext context)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new RecorderAsyncClosures.ScanDirectoryTraced2(this, directoryPath, context));
    }

    internal void writeRedactionReport()
    {
        // The element holds whatever redactionResults has gathered so far, so it should be written
        // after the files have passed through applyRedactionIfNeeded.
        writeElement("RedactionReport", new RecorderAsyncClosures.WriteRedactionReportBody(this));
    }

    internal FSharpAsync<Unit> writeUserSettingsAsync(VsCodeSettings settings)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new RecorderAsyncClosures.WriteUserSettingsWorkflow(this, settings));
    }
}
