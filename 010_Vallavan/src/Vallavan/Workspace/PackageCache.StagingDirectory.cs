/*
 * Publishes a staged package directory into the cache and supports the async steps around that
 * commit. TryPublishStagedPackage renames the staging directory onto the final path, retrying
 * IOExceptions with exponential backoff and stepping aside when a peer has already committed.
 * DeleteWithRetry removes a directory, retrying and finally rethrowing, while
 * TryDeleteStagingDirectory only logs failures. The generic Route* methods merge a computation's
 * three-way outcome with its compensation's outcome into exactly one success, error or cancel
 * callback, and the StartWith* methods start a compensation async whose continuation objects carry
 * the earlier result and callbacks.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    /// <summary>
    /// Merges the main result (Choice1 value, Choice2 exception, Choice3 cancellation) with the
    /// compensation's result and invokes exactly one of f, g or tupledArg2.
    /// </summary>
    internal static void RouteChoiceOutcome<a, b, c, d, e>(FSharpChoice<a, b, c> tupledArg0, FSharpChoice<Unit, d, e> tupledArg1, FSharpFunc<a, Unit> f, FSharpFunc<Exception, Unit> g, FSharpFunc<c, Unit> tupledArg2)
        where b : Exception
        where d : Exception
        where e : Exception
    {
        // A cancelled compensation overrides every main outcome and is reported through the error
        // callback rather than the cancel callback.
        if (tupledArg1 is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
        {
            g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            return;
        }
        FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed = tupledArg1 as FSharpChoice<Unit, d, e>.Choice2Of3;
        // When the main step failed, its exception is kept; if the compensation also failed, both
        // travel together in one AggregateException.
        if (tupledArg0 is FSharpChoice<a, b, c>.Choice2Of3 choice2Of)
        {
            if (compensationFailed != null)
            {
                g.Invoke(new AggregateException(choice2Of.Item, compensationFailed.Item));
            }
            else
            {
                g.Invoke(choice2Of.Item);
            }
            return;
        }
        // Here the main step succeeded or was cancelled, so a compensation failure turns that
        // outcome into an error.
        if (compensationFailed != null)
        {
            g.Invoke(compensationFailed.Item);
            return;
        }
        // Cancellation is passed on only once the compensation has completed successfully.
        if (tupledArg0 is FSharpChoice<a, b, c>.Choice3Of3 choice3Of)
        {
            tupledArg2.Invoke(choice3Of.Item);
            return;
        }
        // Every other case has returned, so only Choice1Of3 can remain and the cast cannot fail.
        FSharpChoice<a, b, c>.Choice1Of3 choice1Of = (FSharpChoice<a, b, c>.Choice1Of3)tupledArg0;
        f.Invoke(choice1Of.Item);
    }

    /// <summary>
    /// Runs the compensation and hands the main result plus the three callbacks to each
    /// continuation object, so the outcome can be resolved once the compensation finishes.
    /// </summary>
    internal static void StartWithCompensation<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2)
        where b : Exception
    {
        // The null final argument is F# None for the cancellation token, so the async runs under
        // the default cancellation token.
        FSharpAsync.StartWithContinuations<Unit>(compensation, new ContinuationOnSuccessStep<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new ContinuationOnErrorStep<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new ContinuationOnCancelStep<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), null);
    }

    /// <summary>
    /// Returns a function that takes the (success, error, cancel) continuation tuple, built from
    /// the computation, its compensation and the token.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> BuildContinuationTuple(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
    {
        return new ContinuationSet(computation, compensation, ct);
    }

    /// <summary>
    /// Applies the same routing rules as RouteChoiceOutcome: compensation cancellation first, then
    /// main failure (aggregated with any compensation failure), then compensation failure, then
    /// cancel, then success.
    /// </summary>
    internal static void RouteCompensatedOutcome<a, b, c, d, e>(FSharpChoice<a, b, c> tupledArg0, FSharpChoice<Unit, d, e> tupledArg1, FSharpFunc<a, Unit> f, FSharpFunc<Exception, Unit> g, FSharpFunc<c, Unit> tupledArg2)
        where b : Exception
        where d : Exception
        where e : Exception
    {
        if (tupledArg1 is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
        {
            g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            return;
        }
        FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed = tupledArg1 as FSharpChoice<Unit, d, e>.Choice2Of3;
        if (tupledArg0 is FSharpChoice<a, b, c>.Choice2Of3 choice2Of)
        {
            if (compensationFailed != null)
            {
                g.Invoke(new AggregateException(choice2Of.Item, compensationFailed.Item));
            }
            else
            {
                g.Invoke(choice2Of.Item);
            }
            return;
        }
        if (compensationFailed != null)
        {
            g.Invoke(compensationFailed.Item);
            return;
        }
        if (tupledArg0 is FSharpChoice<a, b, c>.Choice3Of3 choice3Of)
        {
            tupledArg2.Invoke(choice3Of.Item);
            return;
        }
        FSharpChoice<a, b, c>.Choice1Of3 choice1Of = (FSharpChoice<a, b, c>.Choice1Of3)tupledArg0;
        f.Invoke(choice1Of.Item);
    }

    /// <summary>
    /// Starts the compensation with the ChoiceOne/Two/Three continuation objects, each holding the
    /// main result and the three callbacks.
    /// </summary>
    internal static void StartWithCompensationAlt<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2)
        where b : Exception
    {
        FSharpAsync.StartWithContinuations<Unit>(compensation, new ChoiceOneContinuation<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new ChoiceTwoContinuation<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new ChoiceThreeContinuation<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), null);
    }

    /// <summary>
    /// Packages computation, compensation and token into a function that accepts the continuation
    /// tuple.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCancellableContinuations(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
    {
        return new CancellableComputation3(computation, compensation, ct);
    }

    /// <summary>
    /// Best-effort cleanup: any exception is logged as a warning and swallowed, so callers never
    /// see a failure from here.
    /// </summary>
    internal static void TryDeleteStagingDirectory(StagedCommitOptions options, string stagingAbs, Unit unitVar0)
    {
        try
        {
            // The existence check skips the delete when the staging directory is already gone.
            if (Directory.Exists(stagingAbs))
                Directory.Delete(stagingAbs, recursive: true);
        }
        catch (Exception exception)
        {
            options.logger2.Warning(exception, "Could not clean up staging directory {dir}.", stagingAbs);
        }
    }

    /// <summary>
    /// Deletes recursively, retrying only IOExceptions; attempt starts at 0 and five attempts are
    /// made at most.
    /// </summary>
    internal static void DeleteWithRetry(StagedCommitOptions options, string finalAbs, int attempt)
    {
        try
        {
            Directory.Delete(finalAbs, recursive: true);
        }
        catch (Exception exception)
        {
            if (exception is IOException && attempt < 4)
            {
                // Backoff doubles per attempt: attempt 0 waits 50ms, 1 waits 100ms, 2 waits 200ms,
                // 3 waits 400ms; attempt 4 falls to the rethrow.
                int millisecondsTimeout = 50 * (1 << attempt);
                options.logger2.Debug("Retrying delete of {dir} after {delay}ms (attempt {attempt}/5).", finalAbs, millisecondsTimeout, attempt + 1);
                Thread.Sleep(millisecondsTimeout);
                DeleteWithRetry(options, finalAbs, attempt + 1);
            }
            else
            {
                // Any non-IO exception, or an IOException on the fifth attempt, propagates with
                // its original stack.
                throw;
            }
        }
    }

    /// <summary>
    /// Returns Some(true) when our rename published the package and None when a peer's committed
    /// copy is already in place; other failures throw.
    /// </summary>
    internal static FSharpOption<bool> TryPublishStagedPackage(StagedCommitOptions options, string finalAbs, string stagingAbs, string finalCommitMarker, int attempt)
    {
        FSharpOption<bool> result;

        try
        {
            // The staging directory is moved as a whole onto the final path, so the final path is
            // populated in one rename rather than file by file.
            Directory.Move(stagingAbs, finalAbs);
            options.logger2.Debug("Atomically published package to {dir}.", finalAbs);
            result = FSharpOption<bool>.Some(true);
        }
        catch (Exception exception)
        {
            if (exception is IOException ioException)
            {
                if (attempt < 4)
                {
                    // A peer counts as finished only if both the final directory and its commit
                    // marker exist; a directory without the marker is treated as incomplete and
                    // retried.
                    if (Directory.Exists(finalAbs) && File.Exists(finalCommitMarker))
                    {
                        options.logger2.Information("Final package dir {dir} was published by a racing peer during rename; discarding our staging copy.", finalAbs);
                        // null is F# None here, telling the caller to discard its staging copy.
                        result = null;
                    }
                    else
                    {
                        // Same schedule as DeleteWithRetry: 50, 100, 200 and 400ms before attempts
                        // two to five.
                        int millisecondsTimeout = 50 * (1 << attempt);
                        options.logger2.Debug("Retrying move of staging dir {staging} to {final} after {delay}ms (attempt {attempt}/5).", new object[]
                        {
                            stagingAbs,
                            finalAbs,
                            millisecondsTimeout,
                            attempt + 1
                        });
                        Thread.Sleep(millisecondsTimeout);
                        result = TryPublishStagedPackage(options, finalAbs, stagingAbs, finalCommitMarker, attempt + 1);
                    }
                }
                else
                {
                    // On the fifth attempt the IOException is rethrown without checking for a
                    // peer's commit.
                    throw;
                }
            }
            else
            {
                throw;
            }
        }

        return result;
    }

    internal static void RouteOutcomeWithCleanup<a, b, c, d, e>(FSharpChoice<a, b, c> tupledArg0, FSharpChoice<Unit, d, e> tupledArg1, FSharpFunc<a, Unit> f, FSharpFunc<Exception, Unit> g, FSharpFunc<c, Unit> tupledArg2)
        where b : Exception
        where d : Exception
        where e : Exception
    {
        if (tupledArg1 is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
        {
            g.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            return;
        }
        FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed = tupledArg1 as FSharpChoice<Unit, d, e>.Choice2Of3;
        if (tupledArg0 is FSharpChoice<a, b, c>.Choice2Of3 choice2Of)
        {
            if (compensationFailed != null)
            {
                g.Invoke(new AggregateException(choice2Of.Item, compensationFailed.Item));
            }
            else
            {
                g.Invoke(choice2Of.Item);
            }
            return;
        }
        if (compensationFailed != null)
        {
            g.Invoke(compensationFailed.Item);
            return;
        }
        if (tupledArg0 is FSharpChoice<a, b, c>.Choice3Of3 choice3Of)
        {
            tupledArg2.Invoke(choice3Of.Item);
            return;
        }
        FSharpChoice<a, b, c>.Choice1Of3 choice1Of = (FSharpChoice<a, b, c>.Choice1Of3)tupledArg0;
        f.Invoke(choice1Of.Item);
    }

    internal static void StartWithCompensationThird<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2)
        where b : Exception
    {
        FSharpAsync.StartWithContinuations<Unit>(compensation, new ResumeOnSuccessCompensated<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new ExceptionContinuation<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new CancellationContinuation<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), null);
    }

    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedContinuations(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
    {
        return new CompensatedContinuationSet(computation, compensation, ct);
    }

    /// <summary>
    /// Lists every file under searchPath that matches searchPattern, descending through all
    /// subdirectory levels, and logs the search with the caller's agent descriptor.
    /// </summary>
    internal static FSharpList<FilePath> FindPackageFiles(FilePath searchPath, IFileProvider packageCacheFileProvider, ILogger logger, string agentDescriptor, FilePathPattern searchPattern)
    {
        logger.Debug("{agent:l} searching {searchPath} recursively using {searchPattern}.", new object[3]
        {
            agentDescriptor,
            searchPath.Name,
            searchPattern
        });
        // ToList materialises the enumeration now, so the file system is read during this call
        // rather than lazily by the caller.
        return SeqModule.ToList(Typex_IFileProvider.EnumerateFilePaths(packageCacheFileProvider, searchPath, PathRecursionDepth.Bottom, searchPattern));
    }
}
