/*
 * Holds a file open as a lock: exclusive opens share nothing, shared opens allow other readers,
 * and both delete the file once the returned stream is disposed. A sharing-violation error from
 * the open is turned into FileLockedException. The async variant retries the exclusive open every
 * 50 ms until it succeeds or the timeout passes, and yields None on timeout.
 */
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[RequireQualifiedAccess]
public static class LockFile
{
    public static IDisposable aquire(string path)
    {
        // Share None makes any second opener fail with a sharing violation, and DeleteOnClose
        // removes the file when the holder disposes the stream.
        var fso = new FileStreamOptions
        {
            Mode = FileMode.OpenOrCreate,
            Access = FileAccess.ReadWrite,
            Share = FileShare.None,
            Options = FileOptions.DeleteOnClose
        };

        try
        {
            return new FileStream(path, fso);
        }

        // ErrorSharingViolation = 0x80070020
        catch (IOException ex) when (ex.HResult == unchecked((int)0x80070020))
        {
            throw new FileLockedException(ex.Message, ex);
        }
    }

    public static IDisposable acquireShared(string path)
    {
        // Sharing Read and Delete lets several shared holders coexist, while an exclusive aquire
        // still fails because these handles do not share Write.
        var fso = new FileStreamOptions
        {
            Mode = FileMode.OpenOrCreate,
            Access = FileAccess.Read,
            Share = FileShare.Delete | FileShare.Read,
            Options = FileOptions.DeleteOnClose
        };

        try
        {
            return new FileStream(path, fso);
        }

        // ErrorSharingViolation = 0x80070020
        catch (IOException ex) when (ex.HResult == unchecked((int)0x80070020))
        {
            throw new FileLockedException(ex.Message, ex);
        }
    }

    public static FSharpAsync<FSharpOption<IDisposable>> tryAcquireAsync(string path, TimeSpan timeout)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpOption<IDisposable>>>.FromConverter(unitVar =>
        {
            // The deadline is computed inside Delay, so each run of the returned async starts its
            // own timer.
            var deadline = DateTime.UtcNow + timeout;
            FSharpOption<IDisposable> result = null;
            var keepTrying = true;

            var attempt = builder.TryWith(
                builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar0 =>
                {
                    result = FSharpOption<IDisposable>.Some(aquire(path));
                    keepTrying = false;
                    return builder.Zero();
                })),
                FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(x =>
                {
                    // Lock contention and access denial are retried. With a 200 ms timeout and
                    // instant failures, attempts come about 50 ms apart, so there are roughly five
                    // before giving up.
                    if (x is FileLockedException || x is UnauthorizedAccessException)
                    {
                        var now = DateTime.UtcNow;
                        if (DateTime.Compare(now, deadline) >= 0)
                        {
                            keepTrying = false;
                            return builder.Zero();
                        }

                        return FSharpAsync.Sleep(50);
                    }

                    // Rethrows any other exception with its original stack trace; Throw never
                    // returns, so the null is never handed back.
                    ExceptionDispatchInfo.Capture(x).Throw();
                    return null;
                }));

            var loop = builder.While(
                FSharpFunc<Unit, bool>.FromConverter(unitVar1 => keepTrying),
                attempt);

            // If the loop ended by timeout, result is still null, which F# reads as None.
            return builder.Combine(
                loop,
                builder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpOption<IDisposable>>>.FromConverter(unitVar2 =>
                    builder.Return(result))));
        }));
    }
}
