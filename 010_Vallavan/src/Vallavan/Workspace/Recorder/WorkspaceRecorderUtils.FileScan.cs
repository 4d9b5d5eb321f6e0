using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace.Recorder;

public static partial class WorkspaceRecorderUtils
{
	/// The full path of `relativePath` taken from `directory`.
	internal static string pathCombine(string directory, string relativePath) =>
		Path.GetFullPath(Path.Combine(directory, relativePath));

	private static EnumerationOptions enumerationOptions(bool recurse) =>
		new EnumerationOptions { RecurseSubdirectories = recurse, IgnoreInaccessible = true, MatchCasing = MatchCasing.CaseInsensitive };

	/// Recorder-relevant files directly in the directory, not in its subdirectories.
	public static IEnumerable<Tuple<WorkspaceRecorderFileKind, FilePath>> scanFilesTop(FilePath directoryPath, FSharpFunc<WorkspaceRecorderFileKind, bool> filter) =>
		scanFiles(directoryPath, enumerationOptions(false), filter);

	/// True when the directory itself holds a file of a kind the filter takes.
	public static bool containsFileKindsTop(FilePath directoryPath, FSharpFunc<WorkspaceRecorderFileKind, bool> filter) =>
		scanFilesTop(directoryPath, filter).Any();

	/// True when the directory or any folder below it holds a file of a kind the filter takes.
	public static bool containsFileKindsRecurse(FilePath directoryPath, FSharpFunc<WorkspaceRecorderFileKind, bool> filter) =>
		scanFiles(directoryPath, enumerationOptions(true), filter).Any();

	/// Read one file as a recorder entry: its bytes, their SHA-256 and the issue found in them. A
	/// file that cannot be read gives an entry with no bytes and the error as its issue.
	public static async Task<WorkspaceRecorderFileEntry> readFileEntryAsync(FilePath path, WorkspaceRecorderFileKind kind)
	{
		byte[] content;
		try
		{
			content = await File.ReadAllBytesAsync(path.Name);
		}
		catch (Exception ex)
		{
			return CreateInvalidEntry(path, kind, new WorkspaceFileEntryIssue.UnknownError(ex));
		}
		return new WorkspaceRecorderFileEntry(
			kind,
			path,
			Convert.ToHexStringLower(SHA256.HashData(content)),
			new ReadOnlyMemory<byte>(content),
			validateFileEntryData(kind, content));
	}
}
