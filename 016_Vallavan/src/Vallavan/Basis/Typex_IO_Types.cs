namespace Vallavan.Basis;

using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

// Data intended primarily for use with file IO.


// This module is a replacement for the generic F#
// file IO, and uses .NET Core IO instead.

/// Replacements for and extensions to F# system.io forwarding functions.
public static partial class Typex_IO_Types
{
    /// Truncates a stream to zero length.
    public static void TruncateStream(Stream s) => s.SetLength(0L);

    /// Makes an atomic save of changes to a file by writing changes to a temporary
    /// file first. Will write the entire file using the specified save function, and then move the file into its
    /// final destination path.
    public static Task<Unit> WriteFileAtomicallyAsync(
        string targetFileName,
        FSharpFunc<Stream, Task<Unit>> saveToStream)
    {
        // With no synchronization context and the default scheduler, the work can start on the
        // calling thread; otherwise it is moved to the thread pool so awaits inside do not resume
        // on a captured context.
        if (SynchronizationContext.Current is null && TaskScheduler.Current == TaskScheduler.Default)
            return WriteFileAtomicallyCoreAsync(targetFileName, saveToStream);

        return Task.Run(() => WriteFileAtomicallyCoreAsync(targetFileName, saveToStream));
    }

    private static async Task<Unit> WriteFileAtomicallyCoreAsync(
        string targetFileName,
        FSharpFunc<Stream, Task<Unit>> saveToStream)
    {
        // The temporary file is created empty by this call, and it is deleted again on any failure
        // in the catch below.
        var tempFileName = Path.GetTempFileName();

        try
        {
            // OpenWrite does not truncate, but the file from GetTempFileName starts empty, so no
            // stale bytes remain after the written content.
            var resource = File.OpenWrite(tempFileName);

            try
            {
                var tempFileStream = resource;

                // saveToStream must not capture or store the stream beyond
                // its usage 
                await saveToStream.Invoke(tempFileStream);

                // The stream is closed before the move because an open handle can block the
                // rename; the later dispose in finally is then a repeat on an already closed
                // stream.
                await tempFileStream.DisposeAsync();

                // unless everything worked, we should have disposed before
                // moving, which is critical for Windows based systems
                File.Move(tempFileName, targetFileName, overwrite: true);
            }
            finally
            {
                // Runs on every path, so the handle is released even when saveToStream throws
                // before the move.
                await DisposeResourceAsync(resource, null);
            }
        }
        catch (Exception ex)
        {
            DeleteFileIfExists(tempFileName);

            // Rethrows with the original stack trace after the temporary file has been removed.
            ExceptionDispatchInfo.Capture(ex).Throw();
        }

        // The result is Unit, which is represented as null for F# callers.
        return null!;
    }

    /// Opens a file for writing and truncates it to zero length.
    public static Stream OpenWriteTruncated(string path)
    {
        var stream = File.OpenWrite(path);

        try
        {
            // OpenWrite keeps existing bytes, so the length is cut to zero to avoid leftover data
            // past the new content; if that fails, the stream is closed before the exception is
            // rethrown.
            stream.SetLength(0L);
            return stream;
        }
        catch
        {
            stream.Dispose();
            throw;
        }
    }

    /// Deletes a file if it exists.
    public static void DeleteFileIfExists(string path)
    {
        if (File.Exists(path))
            File.Delete(path);
    }

    /// <summary>Determines whether the files at path1 and path2 have identical contents.</summary>
    public static FSharpAsync<bool> FilesEqualAsync(string path1, string path2) 
        => FromTaskFactory<bool>(cancellationToken => FilesEqualCoreAsync(path1, path2, cancellationToken));

    private static async Task<bool> FilesEqualCoreAsync(string path1, string path2, CancellationToken cancellationToken)
    {
        var BYTES_TO_READ = sizeof(long);

        // Compare the sizes of the two files
        var fi1 = new FileInfo(path1);
        var fi2 = new FileInfo(path2);

        // Differing lengths settle the result without opening either file.
        if (fi1.Length != fi2.Length) return false;
        // Same full path means the same file, so the content read is skipped; this check comes
        // after the length check so that both FileInfo lengths are read first.
        if (string.Equals(fi1.FullName, fi2.FullName, 
            StringComparison.Ordinal)) return true; // optimization

        // Rounded up so a trailing partial block is still compared, e.g. a 20-byte file with
        // 8-byte blocks takes 3 reads.
        var iterations = (int)Math.Ceiling((double)fi1.Length / BYTES_TO_READ);

        // Open file for reading
        var fs1 = fi1.OpenRead();
        var fs2 = fi2.OpenRead();

        async Task<bool> CompareContentsAsync()
        {
            var one = new byte[BYTES_TO_READ];
            var two = new byte[BYTES_TO_READ];
            var identical = true;
            var i = 0;

            while (identical && i < iterations)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // The count returned is ignored; the files are the same length, so both reads end
                // at the same position and a short read leaves the same stale bytes from the
                // previous block in both buffers.
                _ = await fs1.ReadAsync(one, 0, BYTES_TO_READ);
                _ = await fs2.ReadAsync(two, 0, BYTES_TO_READ);

                // Each 8-byte block is compared as one long, so the comparison is per block rather
                // than per byte.
                if (BitConverter.ToInt64(one, 0) != BitConverter.ToInt64(two, 0))
                {
                    identical = false;
                    break;
                }

                i++;
            }

            return identical;
        }

        // fs2 is disposed inside and fs1 outside, so both streams are always released, and in
        // reverse order of opening, whether the comparison succeeds, fails or is cancelled.
        return await WithCompensationAsync(
            () => WithCompensationAsync(
                CompareContentsAsync,
                async () => await fs2.DisposeAsync()),
            async () => await fs1.DisposeAsync());
    }

    /// Starts a task when the asynchronous computation runs, handing it the computation's cancellation token.
    private static FSharpAsync<T> FromTaskFactory<T>(Func<CancellationToken, Task<T>> start) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
            FSharpAsync.CancellationToken,
            FSharpFunc<CancellationToken, FSharpAsync<T>>.FromConverter(
                cancellationToken => FSharpAsync.AwaitTask(start(cancellationToken))));

    /// Runs the computation and then always the compensation. A failing compensation
    /// is reported together with a failure of the computation; a cancelled compensation
    /// is reported as an unexpected cancellation.
    private static async Task<T> WithCompensationAsync<T>(Func<Task<T>> computation, Func<Task> compensation)
    {
        T result = default!;
        Exception? error = null;
        OperationCanceledException? cancelled = null;

        try
        {
            result = await computation();
        }
        catch (OperationCanceledException oce)
        {
            // Cancellation is held back until the compensation has run, and is then rethrown ahead
            // of any other error.
            cancelled = oce;
        }
        catch (Exception ex)
        {
            error = ex;
        }

        try
        {
            await compensation();
        }
        catch (OperationCanceledException oce)
        {
            // A cancelled compensation is wrapped, so it is not taken for a cancellation of the
            // whole operation.
            throw new Exception("Unexpected cancellation.", oce);
        }
        catch (Exception compensationError)
        {
            // When both parts fail, both exceptions are kept; when only the compensation fails,
            // its exception is rethrown unchanged.
            if (error is not null)
                throw new AggregateException(error, compensationError);

            throw;
        }

        if (cancelled is not null) ExceptionDispatchInfo.Capture(cancelled).Throw();
        if (error is not null) ExceptionDispatchInfo.Capture(error).Throw();

        return result;
    }

    /// Creates all directories and subdirectories in the specified path unless they already exist.
    public static void EnsureDirectoryExists(string path)
    {
        var directoryInfo = Directory.CreateDirectory(path);
    }

    /// Creates all directories and subdirectories in the specified path unless they already exist.
    /// If the directory already exists and is not empty, raises an exception.
    public static void CreateEmptyDirectory(string path)
    {
        if (!Directory.Exists(path))
        {
            var directoryInfo = Directory.CreateDirectory(path);
            return;
        }

        // An existing empty directory is accepted as it is; only content makes the call fail.
        if (Directory.EnumerateFileSystemEntries(path).Any()) 
            throw new Exception(
                $"Could not create directory '{path}'. The directory exists but is not empty");
    }

    /// <summary>Deletes an empty directory from a specified path.</summary>
    public static void DeleteDirectoryIfExists(string path)
    {
        // Without the deep flag, Directory.Delete throws for a directory that is not empty.
        if (Directory.Exists(path)) 
            Directory.Delete(path);
    }

    /// <summary>Deletes the specified directory and, if indicated, any subdirectories 
    /// and files in the directory.</summary>
    public static void DeleteDirectoryIfExists(string path, bool deep)
    {
        if (Directory.Exists(path)) 
            Directory.Delete(path, deep);
    }

    internal static bool TryDeleteDirectory(string path, bool deep, IProgress<string> progress, Unit unitVar0)
    {
        try
        {
            progress.Report($"Trying to delete {path}");

            DeleteDirectoryIfExists(path, deep);

            progress.Report($"Deleted {path}");

            return true;
        }
        catch (Exception ex)
        {
            progress.Report($"Could not delete {path}: {ex.Message}");
            // Any failure is reported and turned into false, so the caller decides whether to try
            // again.
            return false; // retry
        }
    }

    /// <summary>Forcibly deletes the directory with repeated attempts and the
    /// specified timespan wait between attempt.</summary>
    public static FSharpAsync<Unit> DeleteDirectoryWithRetryAsync(string path, bool deep, uint attempts,
        [OptionalArgument]FSharpOption<TimeSpan>? sleep,
        [OptionalArgument]FSharpOption<IProgress<string>>? progress)
    {
        // With no progress given, a fresh Progress instance is used, so reports are dropped.
        var _progress = (IProgress<string>)(progress is var progressx &&
            progressx is not null ? progressx.Value :
                new Progress<string>());

        // Default wait between attempts is half a second.
        var _default = TimeSpan.FromSeconds(0.5);
        var _sleep = (TimeSpan)(sleep is var sleepx && sleepx is not null ?
            sleepx.Value : _default);

        return DeleteDirectoryWithProgressAsync(path, deep, _progress, new ProgressIndex(0,
            FSharpValueOption<uint>.NewValueSome(attempts)), _sleep);
    }

    internal static FSharpAsync<Unit> DeleteDirectoryWithProgressAsync(string path, bool deep, IProgress<string> progress, ProgressIndex progress0, TimeSpan sleep)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                // Stops once the attempt limit recorded in the progress index is reached; in that
                // case the method ends without an error even if the directory still exists.
                if (progress0.HasCompleted) return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

                if (!TryDeleteDirectory(path, deep, progress, null!)) // return false for a retry
                {
                    // After a failed attempt it sleeps, then recurses with the incremented index;
                    // the delay keeps each attempt lazy until the workflow runs.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
                        FSharpAsync.Sleep(sleep),
                        FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
                            DeleteDirectoryWithProgressAsync(path, deep, progress, progress0.Increment, sleep)));
                }

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
    }

    /// Determines if a directory is empty.
    public static bool IsDirectoryEmpty(string path) 
        => !Directory.EnumerateFileSystemEntries(path).Any();

    /// <summary>
    /// Recursively copies all files and subdirectories
    /// from a given directory to another.
    /// </summary>
    public static void CopyDirectory(string sourceDirName, 
        string destDirName, bool recursive)
    {
        var dir = new DirectoryInfo(sourceDirName);

        if (!dir.Exists)
            throw new DirectoryNotFoundException(
                "Source directory does not exist or could not be found: "
                + sourceDirName);

        // Subdirectories are listed before the destination is created, so a destination nested
        // inside the source is not copied into itself at this level.
        var dirs = dir.GetDirectories();

        // if the destination directory doesn't exist, create it.     
        if (!Directory.Exists(destDirName))
        {
            var createEmptyDirectory = Directory.CreateDirectory(destDirName);
        }

        // get the files in the directory and copy them to the new location.
        var files = dir.GetFiles();

        foreach (var file in files)
        {
            var temppath = Path.Combine(destDirName, file.Name);
            // An existing file at the destination makes the copy throw rather than being
            // overwritten.
            var fi = file.CopyTo(temppath, overwrite: false);
        }

        // if recursive and copying subdirectories, recursively call this method
        if (recursive)
        {
            foreach (var subdir in dirs)
            {
                var temppath = Path.Combine(destDirName, subdir.Name);
                CopyDirectory(subdir.FullName, temppath, recursive);
            }
        }
    }
}
