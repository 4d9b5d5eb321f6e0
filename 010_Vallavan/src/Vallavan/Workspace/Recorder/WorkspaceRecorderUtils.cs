/*
 * Classifies file names into recorder file kinds, checks that JSON-bearing kinds parse, hashes
 * file content with SHA-256 and scans directories for classified files. scanFiles runs
 * detectFileKind on each enumerated file and passes recognised kinds through the caller's filter.
 * validateFileEntryData sends only JSON kinds to TryValidateJson, which wraps ValidateJson.
 * sha256FileAsync opens the file and hands the stream to sha256StreamAsync, and both run through
 * backgroundTask. CreateInvalidEntry builds an entry with no content that carries an issue.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Unit = Microsoft.FSharp.Core.Unit;

namespace Vallavan.Workspace.Recorder;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class WorkspaceRecorderUtils
{
	[CompilationMapping(SourceConstructFlags.Value)]
	internal static ATrace trace => PackageCacheAsync.RecorderAsyncClosures.Tracer;

	/// Resolve `packageCachePath` relative to the directory containing an open `app.json` file.
	/// `ValueNone` means the cache path is empty.
	public static FSharpValueOption<string> resolvePathRelativeToAppJsonDirectory(string appJsonDirectory, string packageCachePath)
	{
		// Whitespace-only input also yields ValueNone, not just an empty string.
		if (string.IsNullOrWhiteSpace(packageCachePath))
			return FSharpValueOption<string>.ValueNone;

		// A rooted path ignores appJsonDirectory and is normalised by DirectoryInfo, so
		// "/cache/../pkgs" becomes "/pkgs".
		if (Path.IsPathRooted(packageCachePath))
			return FSharpValueOption<string>.NewValueSome(new System.IO.DirectoryInfo(packageCachePath).FullName);

		return FSharpValueOption<string>.NewValueSome(pathCombine(appJsonDirectory, packageCachePath));
	}

	/// Detect recorder-relevant file kinds.
	public static FSharpValueOption<WorkspaceRecorderFileKind> detectFileKind(string fileName)
	{
		// Checks run in order and the first match wins; all of them ignore case, so "APP.JSON" is
		// AppJson and "x.app" is App.
		var comparison = PathComparison.CaseInsensitive;
		var path = FilePath.New(fileName);

		if (path.HasExtension(".app".AsSpan(), comparison))
			return FSharpValueOption<WorkspaceRecorderFileKind>.NewValueSome(WorkspaceRecorderFileKind.App);

		if (path.HasLastName("app.json".AsSpan(), comparison))
			return FSharpValueOption<WorkspaceRecorderFileKind>.NewValueSome(WorkspaceRecorderFileKind.AppJson);

		if (path.HasLastName("NavxManifest.xml".AsSpan(), comparison))
			return FSharpValueOption<WorkspaceRecorderFileKind>.NewValueSome(WorkspaceRecorderFileKind.NavxManifest);

		// ".prism-commit" is compared as the whole last name, not as an extension.
		if (path.HasLastName(".prism-commit".AsSpan(), comparison))
			return FSharpValueOption<WorkspaceRecorderFileKind>.NewValueSome(WorkspaceRecorderFileKind.PrismPackageCacheCommit);

		if (path.HasExtension(".al".AsSpan(), comparison))
			return FSharpValueOption<WorkspaceRecorderFileKind>.NewValueSome(WorkspaceRecorderFileKind.Al);

		if (path.HasExtension(".code-workspace".AsSpan(), comparison))
			return FSharpValueOption<WorkspaceRecorderFileKind>.NewValueSome(WorkspaceRecorderFileKind.VsCodeWorkspace);

		// The parent's last name separates VS Code's settings.json from a settings.json anywhere
		// else, which falls through to ValueNone.
		var parent = path.Parent;

		if (parent.HasLastName(".vscode".AsSpan(), comparison) && path.HasLastName("settings.json".AsSpan(), comparison))
			return FSharpValueOption<WorkspaceRecorderFileKind>.NewValueSome(WorkspaceRecorderFileKind.VsCodeSettings);

		// launch.json under .vscode holds launch configurations, the file kind the recorder redacts.
		if (parent.HasLastName(".vscode".AsSpan(), comparison) && path.HasLastName("launch.json".AsSpan(), comparison))
			return FSharpValueOption<WorkspaceRecorderFileKind>.NewValueSome(WorkspaceRecorderFileKind.LaunchJson);

		return FSharpValueOption<WorkspaceRecorderFileKind>.ValueNone;
	}

	/// Validate captured entry data. `Some issue` means the payload is captured as-is but derived
	/// workspace/app views should not rely on it.
	public static FSharpValueOption<WorkspaceFileEntryIssue> validateFileEntryData(WorkspaceRecorderFileKind kind, byte[] content)
	{
		// Only these three kinds are parse-checked; LaunchJson, NavxManifest, Al and the others
		// get ValueNone whatever their bytes hold.
		switch (kind.Tag)
		{
			case WorkspaceRecorderFileKind.Tags.VsCodeWorkspace:
			case WorkspaceRecorderFileKind.Tags.VsCodeSettings:
			case WorkspaceRecorderFileKind.Tags.AppJson:
				return TryValidateJson(content, null);

			default:
				return FSharpValueOption<WorkspaceFileEntryIssue>.ValueNone;
		}
	}

	internal static void ValidateJson(byte[] content, Unit unit)
	{
		// Skipping comments and allowing trailing commas lets JSON with "//" notes or a trailing
		// "," pass.
		var options = new JsonDocumentOptions
		{
			CommentHandling = JsonCommentHandling.Skip,
			AllowTrailingCommas = true
		};

		// The parsed document is discarded; only whether Parse throws matters to TryValidateJson.
		_ = JsonDocument.Parse(content.AsMemory(), options);
	}

	internal static FSharpValueOption<WorkspaceFileEntryIssue> TryValidateJson(byte[] content, Unit unit)
	{
		try
		{
			ValidateJson(content, null);
			return FSharpValueOption<WorkspaceFileEntryIssue>.ValueNone;
		}

		catch (Exception ex)
		{
			// Any exception becomes an InvalidJson issue carrying it, so validation never throws
			// to the caller.
			return FSharpValueOption<WorkspaceFileEntryIssue>.NewValueSome(new WorkspaceFileEntryIssue.InvalidJson(ex));
		}
	}

	/// <summary>
	/// With no synchronization context and the default scheduler, start runs inline; otherwise
	/// Task.Run moves it to the thread pool so its awaits do not resume on the caller's context.
	/// </summary>
	private static Task<T> backgroundTask<T>(Func<Task<T>> start) =>
		SynchronizationContext.Current == null && TaskScheduler.Current == TaskScheduler.Default
			? start()
			: Task.Run(start);

	/// Compute SHA-256 as lowercase hexadecimal text from a stream.
	public static Task<string> sha256StreamAsync(Stream stream) =>
		backgroundTask(async () => Convert.ToHexStringLower(await SHA256.HashDataAsync(stream)));

	/// Compute SHA-256 as lowercase hexadecimal text from a file path.
	public static Task<string> sha256FileAsync(FilePath path) => backgroundTask(async () =>
	{
		// The file stream stays open until hashing completes and is then disposed asynchronously.
		await using var resource = File.OpenRead(path.Name);
		return await sha256StreamAsync(resource);
	});

	internal static WorkspaceRecorderFileEntry CreateInvalidEntry(FilePath path, WorkspaceRecorderFileKind kind, WorkspaceFileEntryIssue error)
	{
		// The entry holds an empty payload, and its hash is computed over those zero bytes so hash
		// and data still agree.
		var emptyData = new ReadOnlyMemory<byte>(System.Array.Empty<byte>());

		return new WorkspaceRecorderFileEntry(
			kind,
			path,
			Convert.ToHexStringLower(SHA256.HashData(emptyData.Span)),
			emptyData,
			FSharpValueOption<WorkspaceFileEntryIssue>.NewValueSome(error));
	}

	/// <summary>
	/// Returns one shared function per T that ignores its argument and gives an async that
	/// completes at once with unit.
	/// </summary>
	[CompilationMapping(SourceConstructFlags.Value)]
	internal static FSharpFunc<T, FSharpAsync<Unit>> GetAsyncDelay<T>() => AsyncDelayFunc<T>.Instance;

	private static class AsyncDelayFunc<T>
	{
		internal static readonly FSharpFunc<T, FSharpAsync<Unit>> Instance =
			FSharpFunc<T, FSharpAsync<Unit>>.FromConverter(value =>
				ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
					FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unit =>
						ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Unit>(null))));
	}

	/// Enumerate recorder-relevant files in a directory.
	public static IEnumerable<Tuple<WorkspaceRecorderFileKind, FilePath>>
	scanFiles(FilePath directoryPath, EnumerationOptions options, FSharpFunc<WorkspaceRecorderFileKind, bool> filter)
	{
		// The iterator is lazy, so this span opens on the first MoveNext and closes when
		// enumeration ends or the enumerator is disposed.
		using var matchValue = trace.Info("ScanFiles");

		// A missing directory yields an empty sequence instead of throwing.
		if (Directory.Exists(directoryPath.Name))
		{
			using var enumerator = Directory.EnumerateFiles(directoryPath.Name, "*.*", options).GetEnumerator();

			while (enumerator.MoveNext())
			{
				var fileName = enumerator.Current;
				var candidate = detectFileKind(fileName);

				// The filter is invoked only for files that detectFileKind recognised.
				if (candidate.IsValueSome && filter.Invoke(candidate.Value))
				{
					var kind = candidate.Value;

					// This span is disposed when iteration resumes after the yield, so it stays
					// open while the consumer handles the item.
					using var resultSpan = trace.Verbose("ScanFiles.Result");
					Typex_OTel.SetTag(resultSpan, "file.name", (object)fileName);
					Typex_OTel.SetTag(resultSpan, "file.kind", (object)kind);

					yield return new Tuple<WorkspaceRecorderFileKind, FilePath>(kind, FilePath.New(fileName));
				}
			}
		}
	}
}
