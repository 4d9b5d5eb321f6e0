/*
 * Rebuilds a directory from a saved workspace recording: the recording XML is parsed, each
 * referenced file is written out under the output directory, and a readme describing the recorded
 * settings is added. playAsync drives the process and passes one shared hash-to-content map and
 * one set of already-written paths to WriteFileRefAsync for every file reference in turn. Manifest
 * files have their absolute package cache paths rewritten onto the new workspace directory, and
 * the untouched original is kept next to each one. Package entries are rebuilt as single-entry zip
 * archives. The caller receives the recorded options and paths, not the rewritten ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using static Vallavan.Workspace.Recorder.DataTypes;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace.Recorder;

/// Inverse of WorkspaceRecorder: writes a recording back out as a runnable directory.
///
/// Two halves that are not symmetrical. The readme says what a human needs, and the settings file is
/// what the code needs - they agree on the paths, but they are two different encodings of the same
/// fact rather than one being a rendering of the other.
public static partial class WorkspacePlayer
{
    /// Everything a recording needs in order to come back as something openable: the original options,
    /// and where those options pointed BEFORE every path was rewritten onto this machine.
    ///
    /// The rewritten paths are the point of the exercise, so the caller is handed back the originals.
    /// Having recreated a directory, the rest is that caller's business - opening a workspace, loading
    /// it, or going home.
    public sealed record PlaybackResult : IComparable<PlaybackResult>, IComparable
    {
        /// <summary>
        /// Stores the recorded values as given; WorkspaceFile is None when no standalone workspace
        /// file was captured.
        /// </summary>
        public PlaybackResult(WorkspaceOptions options, string workspaceRoot, FSharpOption<string> workspaceFile, string packageCacheRoot)
        {
            Options = options;
            WorkspaceRoot = workspaceRoot;
            WorkspaceFile = workspaceFile;
            PackageCacheRoot = packageCacheRoot;
        }

        /// The original options, shaped per the recording's format version.
        public WorkspaceOptions Options { get; }

        /// The workspace root as recorded, relative as-is.
        public string WorkspaceRoot { get; }

        /// Present only when the recording captured a standalone file.
        public FSharpOption<string> WorkspaceFile { get; }

        /// The package cache root as recorded. Settings files under it were already pointed at the directory.
        public string PackageCacheRoot { get; }

        /// <summary>
        /// Orders results by Options, then WorkspaceRoot, then WorkspaceFile, then
        /// PackageCacheRoot, and stops at the first field that differs.
        /// </summary>
        public int CompareTo(PlaybackResult other)
        {
            // A null other sorts before any instance, so this instance compares as greater.
            if (other is null)
                return 1;
            // GenericComparison applies F# structural comparison to the options value and to the
            // option wrapper used for WorkspaceFile below.
            var result = LanguagePrimitives.GenericComparison(Options, other.Options);
            if (result != 0)
                return result;
            // Ordinal comparison makes the order depend on character codes alone, not on culture
            // or casing rules.
            result = string.CompareOrdinal(WorkspaceRoot, other.WorkspaceRoot);
            if (result != 0)
                return result;
            result = LanguagePrimitives.GenericComparison(WorkspaceFile, other.WorkspaceFile);
            if (result != 0)
                return result;
            return string.CompareOrdinal(PackageCacheRoot, other.PackageCacheRoot);
        }

        /// <summary>
        /// A null obj casts to a null PlaybackResult and returns 1; an object of another type
        /// throws InvalidCastException from the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((PlaybackResult)obj);
    }

    /// <summary>
    /// Files are written in the order of recording.FilesRisc, one at a time, and the readme is
    /// written after all of them.
    /// </summary>
    public static async Task<PlaybackResult> playAsync(string recordingPath, string outputDirectory, CancellationToken cancellationToken)
    {
        // The using declaration keeps the recording file open until the method returns, although
        // it is only read by the load on the next line.
        using var resource = File.OpenRead(recordingPath);
        var xdoc = await XDocument.LoadAsync(resource, LoadOptions.None, cancellationToken);

        var recording = WorkspaceRecorder.readPersistedRecording(xdoc);

        // Used only as the base that absolute paths inside manifests are rewritten onto; the files
        // themselves are placed by their own virtual paths under outputDirectory.
        var workspaceDir = Path.Combine(outputDirectory, "workspace");

        // The package cache is split one level down. Each package keeps its own full path, so the
        // entries are not flat in the recorded directory but nested under themselves. The cache
        // root is therefore the full recorded subdirectory and not the folder above it - pointing
        // at the folder above finds nothing, and the whole recording quietly becomes a
        // workspace with no packages.
        // Keep the recorded directory whole. Truncating to the first separator yields only the
        // first segment - e.g. a filesystem root - as the cache root, which then finds nothing again.
        var packageCacheDir = recording.PackageCacheDir;

        // Maps a content hash to its file data so each file reference can find its bytes; when two
        // entries share a hash, the later one replaces the earlier.
        var fileDataBySha256 = new Dictionary<string, FileData>();

        // Shared by every WriteFileRefAsync call so that a virtual path is written at most once
        // during one playback.
        var savedFiles = new HashSet<FilePath>();

        foreach (var file in recording.Files)
            fileDataBySha256[file.Sha256] = file;

        foreach (var fileRef in recording.FilesRisc)
            await WriteFileRefAsync(cancellationToken, workspaceDir, fileDataBySha256, savedFiles, outputDirectory, fileRef);

        Serilog.Log.Information("Writing {FileName} to disk...", recordingPath);

        await WriteReadmeAsync(outputDirectory, recording);

        // Returns the values as recorded; only the manifests written to disk carry the rewritten
        // paths.
        return new PlaybackResult(recording.Options, recording.WorkspaceRoot, recording.WorkspaceFile, packageCacheDir);
    }

    /// <summary>
    /// Writes the bytes for one file reference, choosing how by FileKind: app manifests in XML or
    /// JSON form are rewritten and backed up, package cache entries are zipped, and anything else
    /// is copied verbatim.
    /// </summary>
    internal static async Task WriteFileRefAsync(CancellationToken cancellationToken, string workspaceDir, Dictionary<string, FileData> fileDataBySha256, HashSet<FilePath> savedFiles, string outputDirectory, FileRef fileRef)
    {
        var outputFileName = CombinePath(outputDirectory, fileRef.OutputVirtualPath);
        // The backup name is the full output name with ".backup" appended, so "app.json" gets a
        // sibling "app.json.backup".
        var outputBackupFileName = $"{outputFileName}.backup";
        var outputDir = Path.GetDirectoryName(outputFileName);
        // The duplicate check comes before any disk work, so when a virtual path appears twice
        // only the first reference is written and the later one is skipped without a log entry.
        if (!savedFiles.Add(FilePath.New(new[] { fileRef.OutputVirtualPath })))
            return;

        Serilog.Log.Information("Writing {FileName} to disk...", outputFileName);
        // Creates every missing parent level and does nothing when the directory already exists.
        System.IO.Directory.CreateDirectory(outputDir);
        // A reference whose hash has no entry in the recording's file list makes this indexer
        // throw KeyNotFoundException.
        var data = fileDataBySha256[fileRef.Sha256].Data;

        // The XML manifest goes through the same transformer as the JSON one, with no root element
        // name; the JSON branch below passes "settings".
        if (fileRef.FileKind.IsAlPackageAppManifestXml)
        {
            using var inputStream = new MemoryStream(data.ToArray());
            using var outputStream = new MemoryStream();
            // The transform is started immediately on the current thread and awaited; its second
            // argument, the cancellation token option, is null.
            await FSharpAsync.StartImmediateAsTask(
                AlPackageCachePathJsonTransformer.TransformAsync(
                    input: inputStream,
                    output: outputStream,
                    packageCachePathSubstitute: FuncConvert.FromFunc<string, string>(path =>
                        Path.IsPathFullyQualified(path)
                            ? CombinePath(workspaceDir, path)
                            : path),
                    rootElementName: null),
                null);
            // The rewritten manifest takes the real name, and the recorded bytes are kept
            // unchanged beside it for comparison.
            await File.WriteAllBytesAsync(outputFileName, outputStream.ToArray(), cancellationToken);
            await File.WriteAllBytesAsync(outputBackupFileName, data.ToArray(), cancellationToken);
        }
        else if (fileRef.FileKind.IsAlPackageAppManifestJson)
        {
            using var inputStream = new MemoryStream(data.ToArray());
            using var outputStream = new MemoryStream();
            await FSharpAsync.StartImmediateAsTask(
                AlPackageCachePathJsonTransformer.TransformAsync(
                    input: inputStream,
                    output: outputStream,
                    packageCachePathSubstitute: FuncConvert.FromFunc<string, string>(path =>
                        Path.IsPathFullyQualified(path)
                            ? CombinePath(workspaceDir, path)
                            : path),
                    rootElementName: FSharpOption<string>.Some("settings")),
                null);
            // Same pairing as the XML branch: the rewritten settings under the original name, and
            // the recorded bytes in the .backup file.
            await File.WriteAllBytesAsync(outputFileName, outputStream.ToArray(), cancellationToken);
            await File.WriteAllBytesAsync(outputBackupFileName, data.ToArray(), cancellationToken);
        }
        else if (fileRef.FileKind.IsPackageCacheAlpkgXml)
        {
            // Back to a real package is just ZIPPING: NavxManifest.xml is the entry name expected
            // inside it, so this carries the manifest straight across without touching it.
            using var output = ZipFile.Open(outputFileName, ZipArchiveMode.Create);
            // The archive gets exactly one entry, which holds the recorded manifest bytes.
            var entry = output.CreateEntry("NavxManifest.xml");
            // The using declarations are disposed in reverse order, so the entry stream closes
            // before the archive does and the entry is complete when the zip is finalized.
            using var entryStream = entry.Open();
            using var memoryStream = new MemoryStream(data.ToArray());
            memoryStream.CopyTo(entryStream);
        }
        else
        {
            // Every other file kind is restored byte for byte, with no path rewriting and no
            // backup.
            await File.WriteAllBytesAsync(outputFileName, data.ToArray(), cancellationToken);
        }
    }

    /// <summary>
    /// bool.ToString yields "True" or "False"; false is marked as the default, so the readme shows
    /// "False - the default setting" but plain "True".
    /// </summary>
    internal static string DescribeBoolSetting(bool value)
    {
        if (!value)
            return value.ToString() + " - the default setting";
        return value.ToString();
    }

    /// <summary>
    /// Renders the recorded package cache path and both recorded options into a fixed text,
    /// substituting a stated assumption for any option the recording left unset.
    /// </summary>
    internal static Task WriteReadmeAsync(string outputDirectory, WorkspaceRecording recording)
    {
        var recordedPackageCacheDir = recording.PackageCacheDir;
        // An empty or missing cache directory is shown as "..."; otherwise it is converted to a
        // virtual path and placed after the prism-PackageCache folder in the readme.
        var packageCachePath =
            string.IsNullOrEmpty(recordedPackageCacheDir)
                ? "..."
                : PathTools.asVirtualPath(recordedPackageCacheDir);

        // An unset depth is reported as undefined, together with the description of
        // WorkspaceToPackageAndPropagated as the value to assume.
        var packageResolutionDepth =
            recording.Options.PackageResolutionDepth.IsSome
                ? DescribePackageResolutionDepth(recording.Options.PackageResolutionDepth.Value)
                : "Undefined, so assume " + DescribePackageResolutionDepth(PackageResolutionDepth.WorkspaceToPackageAndPropagated);

        // An unset flag is reported as undefined and assumed false, which DescribeBoolSetting
        // labels as the default.
        var isResolvingModulesUsingPackageCache =
            recording.Options.IsResolvingModulesUsingPackageCache.IsSome
                ? DescribeBoolSetting(recording.Options.IsResolvingModulesUsingPackageCache.Value)
                : "Undefined, so assume " + DescribeBoolSetting(false);

        // The verbatim interpolated string uses doubled quotes for literal quotes; Dedent removes
        // the shared source indentation and Trim drops the blank first and last lines.
        return File.WriteAllTextAsync(
            Path.Combine(outputDirectory, "readme.txt"),
            Vallavan.Basis.Typex_String.Dedent($@"
                    Vallavan Prism for AL reproducible workspace

                    To end-users
                    ============

                        The workspace recording file (*.wrec) and the ""unpacked"" workspace (the directory with this
                        readme file) is intended to be used by Vallavan staff to reproduce a situation when Prism for
                        AL has an issue opening a workpace. This should be a rare occurrence but in this situation
                        Vallavan benefits from having a reproducible workspace where all relevant module files and
                        settings are available. This tool ensures that. By including all modules files, we can test
                        how Prism resolves module version constraints and picks the right versions to load in case
                        of ambiguity (like when multiple versions of the same module is exists), or other potential
                        issues.

                        Note that *.al files are NOT included. So actual AL code is not shared with Vallavan via the
                        .wrec file. Even though the folder includes packages (*.app files), these are just zip files
                        that only host a NavxManifest.xml file (the module file in XML format). You can verify this
                        by unzipping the app files (you may have to rename the files to .zip first before doing so).

                        If you have an issue opening a workspace, then we may ask you to supply us a .wrec file, such
                        as the one used to generate this directory.

                        If we asked you to generate the .wrec file, then please send it to us at:

                            feedback@vendor.example

                    To Vallavan staff
                    =================

                        Run the recording rather than assembling it by hand. Both forms below set the
                        package cache, the user settings and the workspace options for you, scoped to
                        this directory and to that process only:

                            prism-al play <recording>.wrec              opens it in Prism for AL
                            prism-al play <recording>.wrec --headless   loads it in the console

                        Use --headless to get the module, object and compilation-unit-error counts, and
                        the full exception chain when the load fails. It needs no display and works from
                        a script. A recording carries manifests but no package payloads, so an object
                        count of zero is expected.

                        This directory is disposable, and deleting it after you are done is worthwhile:
                        loading adds any package not already cached, so the cache here does not stay as
                        the recording captured it.

                        The settings this directory reproduces, should you ever need to apply them by
                        hand:

                            Package cache                        .\prism-PackageCache\{packageCachePath}
                            User settings                        .\settings.json
                            PackageResolutionDepth               {packageResolutionDepth}
                            IsResolvingModulesUsingPackageCache  {isResolvingModulesUsingPackageCache}
                            Workspace                            .\workspace\...

                        The package cache path matters: entries sit under their own original absolute
                        path, so the cache root is that full subdirectory and not the prism-PackageCache
                        folder above it. Pointing at the folder above finds no entries, and the recording's
                        cache is then quietly replaced by whatever the packages re-extract to.
                    ").Trim());
    }
}
