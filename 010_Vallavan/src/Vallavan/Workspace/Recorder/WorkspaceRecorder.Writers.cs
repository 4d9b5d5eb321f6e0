using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.FSharp.Core;
using PackageCacheAsync;

namespace Vallavan.Workspace.Recorder;

public sealed partial class WorkspaceRecorder
{
    /// <summary>Set to 1 by the closures' static setup once the trace source exists.</summary>
    internal static int DebugDepthHint;

    /// <summary>
    /// The recording is written as indented XML into a memory stream first and copied to the
    /// options' output stream only when it is complete.
    /// </summary>
    public WorkspaceRecorder(WorkspaceRecorderOptions options)
    {
        this.options = options;
        tempOutputStream = new MemoryStream();
        writer = XmlWriter.Create(tempOutputStream, new XmlWriterSettings { Indent = true, Async = false });
        fileContentBySha256 = new Dictionary<string, WorkspaceRecorderFileContent>(StringComparer.Ordinal);
        redactionResults = new List<WorkspaceRecorderRedaction.FileRedactionResult>();
        // Runs the closures' static setup, which sets trace and DebugDepthHint.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RecorderAsyncClosures).TypeHandle);
    }

    internal void writeAttr(string name, string value)
    {
        writer.WriteAttributeString(name, value);
    }

    /// <summary>Writes an element whose attributes and children the action writes synchronously.</summary>
    internal void writeElement(string name, FSharpFunc<Unit, Unit> action)
    {
        writer.WriteStartElement(name);
        action.Invoke(null);
        writer.WriteEndElement();
    }

    /// <summary>
    /// Writes a FileRef element for the entry (kind, name, sha256 and the issue, if any) and keeps
    /// its bytes once per SHA-256 for the FileContents element. The bytes of every entry are kept,
    /// whatever writeContents says (the recorder's option for scanned files, false for the user
    /// settings and the .code-workspace file): playback writes back each file that is referenced.
    /// </summary>
    internal void writeFileEntry(WorkspaceRecorderFileEntry entry, bool writeContents)
    {
        writeElement("FileRef", FuncConvert.FromAction(() =>
        {
            writeAttr("kind", entry.Kind.ToString());
            writeAttr("name", entry.File.Name);
            writeAttr("sha256", entry.Sha256);
            if (entry.Issue.IsSome && entry.Issue.Value.Note.IsSome)
                writeAttr("issue", entry.Issue.Value.Note.Value);
        }));
        fileContentBySha256.TryAdd(entry.Sha256, new WorkspaceRecorderFileContent(entry.Sha256, entry.Bytes));
    }

    /// <summary>
    /// Reads a persisted recording back: the recorded root (the folder, or the .code-workspace
    /// file and its folder), the package cache folder, the stored contents and every file
    /// reference, each named by where playback writes it: package cache files under
    /// "prism-PackageCache", the user settings as "settings.json", the rest under "workspace".
    /// </summary>
    public static WorkspaceRecording readPersistedRecording(XDocument xdoc)
    {
        XElement root = xdoc.Root;
        string rootPath = CodeWorkspaceParser.getAttributeValueOrNull("path", root) ?? "";
        bool isCodeWorkspace = root.Name.LocalName == "CodeWorkspace";
        string workspaceRoot = isCodeWorkspace ? Path.GetDirectoryName(rootPath) ?? rootPath : rootPath;
        FSharpOption<string> workspaceFile = isCodeWorkspace ? FSharpOption<string>.Some(rootPath) : null;
        XElement packageCache = root.Descendants("PackageCache").FirstOrDefault();
        string packageCacheDir = packageCache == null ? "" : CodeWorkspaceParser.getAttributeValueOrNull("name", packageCache) ?? "";

        var files = root.Descendants("FileContent")
            .Select(c => new FileData(CodeWorkspaceParser.getAttributeValueOrNull("sha256", c), Convert.FromBase64String(c.Value)))
            .ToList();

        var fileRefs = new List<DataTypes.FileRef>();
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (XElement element in root.Descendants("FileRef"))
        {
            DataTypes.FileRef recorded = CodeWorkspaceParser.parseFileRef(element);
            string outputPath =
                element.Ancestors("PackageCache").Any() ? "prism-PackageCache/" + PathTools.asVirtualPath(recorded.Name)
                : element.Parent?.Name.LocalName == "UserSettings" ? "settings.json"
                : "workspace/" + PathTools.asVirtualPath(recorded.Name);
            if (names.Add(outputPath))
                fileRefs.Add(new DataTypes.FileRef(outputPath, recorded.FileKind, recorded.Sha256));
        }

        return new WorkspaceRecording(CodeWorkspaceParser.parseWorkspaceOptions(root), workspaceRoot, workspaceFile, packageCacheDir, files, fileRefs);
    }
}
