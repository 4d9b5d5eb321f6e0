/*
 * Runs a unit-returning computation followed by a compensation async, and writes a package object
 * after a prior computation. CompensatedWorkflow builds an async that, when run, reads the ambient
 * cancellation token and binds it into CompensatedAsync. CompensatedAsync turns the result of
 * PrepareCancellableComputationChecked into an async via FromContinuations.
 * AsyncRunWithContinuations starts the computation with three step objects, one per outcome, each
 * holding the compensation and the caller's continuations. The CompleteOn* classes tag an outcome
 * as a three-case Choice and pass it with the compensation to RunCompensation, while the
 * On*Continuation classes pair a stored outcome with a second one in ResolveOutcomes.
 * WritePackageObject binds a prior computation to an ObjectFileWriter that receives all of its
 * captured write state.
 */
using System.Diagnostics;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    /// <summary>
    /// Function from the (success, error, cancel) continuation triple to unit, the shape
    /// Async.FromContinuations expects. Calling it starts the wrapped computation so that, however
    /// it ends, control goes to a step object built from the compensation and the caller's three
    /// continuations.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AsyncRunWithContinuations : Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// The work run first; its result is routed by StartWithContinuations to
        /// TryFinallySuccessStep on success.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        /// <summary>
        /// Given unchanged to all three step objects, so the same compensation async is available
        /// on the success, error and cancel paths.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        /// <summary>
        /// A CancellationToken is a struct, so this is a copy fixed at construction; the start uses
        /// it and not whatever token a later caller has.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::System.Threading.CancellationToken ct;

        /// <summary>
        /// Only stores the three values; nothing runs until Invoke is called.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AsyncRunWithContinuations(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, global::System.Threading.CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        /// <summary>
        /// Unpacks the triple and starts the computation at once on the calling thread.
        /// StartWithContinuations can return before the computation finishes, so the outcome
        /// reaches the caller only through the continuations, never through this return value.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(global::System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit>> tupledArg)
        {
            // Item1 takes unit on success, Item2 any Exception, Item3 an
            // OperationCanceledException. None is called here; each is handed on to the step
            // objects.
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> continuation = tupledArg.Item1;
            Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> exceptionContinuation = tupledArg.Item2;
            Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> cancellationContinuation = tupledArg.Item3;
            // Every step object gets the same four values, so the three paths differ only in which
            // step type runs. The token is wrapped in Some so the start uses this.ct and not the
            // default cancellation token that None would select.
            Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(this.computation, new PackageCache.TryFinallySuccessStep(this.compensation, continuation, exceptionContinuation, cancellationContinuation), new PackageCache.TryFinallyExceptionStep(this.compensation, continuation, exceptionContinuation, cancellationContinuation), new PackageCache.TryFinallyCancelStep(this.compensation, continuation, exceptionContinuation, cancellationContinuation), (global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>?)Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>.Some(this.ct));
            // F# represents unit as null, so this null is the unit result the function type
            // requires.
            return (Microsoft.FSharp.Core.Unit?)null;
        }
    }

    /// <summary>
    /// Function from a cancellation token to an async. Given the token, it builds an async via
    /// FromContinuations from whatever PrepareCancellableComputationChecked returns for the stored
    /// computation, the compensation and that token.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompensatedAsync : Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Forwarded unchanged to PrepareCancellableComputationChecked on each Invoke.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        /// <summary>
        /// Also forwarded unchanged; this class never runs it itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        /// <summary>
        /// The token is not captured here; it arrives per call to Invoke, so one instance can serve
        /// runs under different tokens.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompensatedAsync(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// Each call builds a new async. FromContinuations only calls its function when the
        /// resulting async runs, so building it starts nothing.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(global::System.Threading.CancellationToken ct)
        {
            return Microsoft.FSharp.Control.FSharpAsync.FromContinuations<Microsoft.FSharp.Core.Unit>(PackageCache.PrepareCancellableComputationChecked(this.computation, this.compensation, ct));
        }
    }

    /// <summary>
    /// Async body that first runs computation, which yields a CancellationToken, then passes that
    /// token to binder and continues with the async binder returns, all inside the caller's
    /// activation context ctxt.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindCancellationToken2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// In CompensatedWorkflow this is Async.CancellationToken, which yields the token of the
        /// workflow that is running it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation;

        /// <summary>
        /// Maps the token to the next step; CompensatedWorkflow supplies a CompensatedAsync here.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindCancellationToken2(Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation, Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind runs computation under ctxt and hands its token to binder only on success; the
        /// async binder returns then completes ctxt.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, global::System.Threading.CancellationToken>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Delayed workflow: invoking it with unit builds, but does not run, an async that reads the
    /// current cancellation token and continues with CompensatedAsync for that token. Because the
    /// token is read when the async runs, the token passed on is that of whichever workflow
    /// executes it, not one fixed when this object was built.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompensatedWorkflow : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Passed unchanged into each CompensatedAsync this object creates.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        /// <summary>
        /// Also passed into each CompensatedAsync; nothing here runs it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompensatedWorkflow(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// Each call yields a fresh async over the same two stored asyncs, so running the result
        /// twice runs the computation and compensation twice.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Only references the token-reading async; the token itself is read when the bind step
            // runs.
            Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> getCancellationToken = Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
            Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new PackageCache.CompensatedAsync(this.computation, this.compensation);
            // MakeAsync wraps the bind step as an FSharpAsync, so callers can compose it like any
            // other async.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new PackageCache.BindCancellationToken2(getCancellationToken, binder));
        }
    }

    /// <summary>
    /// Async body that first runs computation and then continues with an ObjectFileWriter built
    /// from the captured file provider, progress callback, writer options, progress index, symbol
    /// reference object and object path.
    /// </summary>
    [global::System.Serializable]
    internal sealed class WritePackageObject : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Forwarded to ObjectFileWriter; not used directly here.
        /// </summary>
        public global::Vallavan.FileSystem.IFileProvider localFileProvider;

        /// <summary>
        /// Maps a PackageCacheProcessingStatus to an async; forwarded to ObjectFileWriter and not
        /// called here.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<PackageCacheProcessingStatus, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// JsonWriterOptions is a struct, so this field, and the value later given to
        /// ObjectFileWriter, are copies; changing one does not change the other.
        /// </summary>
        public global::System.Text.Json.JsonWriterOptions jsonWriterOptions;

        /// <summary>
        /// FSharpRef is a mutable reference cell. The same cell object is handed on, so an update
        /// made through it is seen by every holder of that cell.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpRef<global::Vallavan.Basis.ProgressIndex> progressIndex;

        /// <summary>
        /// Forwarded to ObjectFileWriter together with objectPath.
        /// </summary>
        public global::Vallavan.SymbolReference.Parser.SymbolReferenceObject symObj;

        /// <summary>
        /// Nothing here reads or checks the path; it is only passed on.
        /// </summary>
        public global::Vallavan.FileSystem.FilePath objectPath;

        /// <summary>
        /// Must succeed before the writer step runs; its unit result is the value handed to
        /// ObjectFileWriter.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        /// <summary>
        /// Stores all seven values; no file work happens until Invoke runs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal WritePackageObject(global::Vallavan.FileSystem.IFileProvider localFileProvider, Microsoft.FSharp.Core.FSharpFunc<PackageCacheProcessingStatus, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> progress, global::System.Text.Json.JsonWriterOptions jsonWriterOptions, Microsoft.FSharp.Core.FSharpRef<global::Vallavan.Basis.ProgressIndex> progressIndex, global::Vallavan.SymbolReference.Parser.SymbolReferenceObject symObj, global::Vallavan.FileSystem.FilePath objectPath, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
        {
            this.localFileProvider = localFileProvider;
            this.progress = progress;
            this.jsonWriterOptions = jsonWriterOptions;
            this.progressIndex = progressIndex;
            this.symObj = symObj;
            this.objectPath = objectPath;
            this.computation = computation;
        }

        /// <summary>
        /// A new ObjectFileWriter is made on every Invoke, from the current field values. If
        /// computation fails or is cancelled, Bind does not call the writer, so no object is
        /// written.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new PackageCache.ObjectFileWriter(this.localFileProvider, this.progress, this.jsonWriterOptions, this.progressIndex, this.symObj, this.objectPath));
        }
    }

    /// <summary>
    /// Async body that completes at once with unit and does nothing else.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedUnit2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// The class holds no state, so this one shared instance can stand for every use.
        /// </summary>
        internal static readonly PackageCache.CompletedUnit2 Instance = new PackageCache.CompletedUnit2();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompletedUnit2()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            // Passes unit (null) straight to ctxt's success continuation.
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit?)null);
        }
    }

    [global::System.Serializable]
    internal sealed partial class JsonWriterStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Utf8JsonWriter is a class, so this field holds a reference: writes made through it reach
        /// the same output as writes through any other holder of that writer.
        /// </summary>
        public global::System.Text.Json.Utf8JsonWriter writer;

        /// <summary>
        /// Only stores the writer.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal JsonWriterStep(global::System.Text.Json.Utf8JsonWriter writer)
        {
            this.writer = writer;
        }
    }

    /// <summary>
    /// Unit-taking continuation. When called, it pairs the stored outcome compResult with a success
    /// (Choice1Of3 of unit) and passes both, with the three stored continuations, to
    /// ResolveOutcomes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OnSuccessContinuation<TResult, TError, TCancel> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> where TError : global::System.Exception
    {
        /// <summary>
        /// Three-case outcome recorded earlier: a TResult value, a TError exception, or a TCancel
        /// value.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;

        /// <summary>
        /// Success continuation for a TResult; passed to ResolveOutcomes first of the three.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> tupledArg0;

        /// <summary>
        /// Error continuation; it takes any Exception, not only TError, and is passed second.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1;

        /// <summary>
        /// Cancel continuation for a TCancel value, passed third.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2;

        /// <summary>
        /// Stores the outcome and continuations; nothing is called until Invoke.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal OnSuccessContinuation(Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // The fourth and fifth type arguments are Exception here, so the second outcome's
            // error and cancel cases are both plain Exception.
            PackageCache.ResolveOutcomes<TResult, TError, TCancel, global::System.Exception, global::System.Exception>(this.compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice1Of3((Microsoft.FSharp.Core.Unit?)null), this.tupledArg0, this.tupledArg1, this.tupledArg2);
            return (Microsoft.FSharp.Core.Unit?)null;
        }
    }

    /// <summary>
    /// Exception-taking continuation. It pairs compResult with the received exception as Choice2Of3
    /// and passes both, with the same three continuations, to ResolveOutcomes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OnErrorContinuation<TResult, TError, TCancel> : Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> where TError : global::System.Exception
    {
        /// <summary>
        /// Outcome recorded earlier, compared in ResolveOutcomes with the exception this
        /// continuation receives.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;

        /// <summary>
        /// Same three continuations as in OnSuccessContinuation, passed in the same order.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> tupledArg0;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal OnErrorContinuation(Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
        {
            // The exception goes on unchanged; nothing here checks it for null or unwraps it.
            PackageCache.ResolveOutcomes<TResult, TError, TCancel, global::System.Exception, global::System.Exception>(this.compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice2Of3((global::System.Exception?)exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
            return (Microsoft.FSharp.Core.Unit?)null;
        }
    }

    /// <summary>
    /// Cancellation continuation. It pairs compResult with the received OperationCanceledException
    /// as Choice3Of3 and passes both to ResolveOutcomes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OnCancelContinuation<TResult, TError, TCancel> : Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> where TError : global::System.Exception
    {
        /// <summary>
        /// Outcome recorded earlier, paired here with a cancellation.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;

        /// <summary>
        /// Same three continuations, same order as the other two On*Continuation classes.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> tupledArg0;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal OnCancelContinuation(Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
        {
            // The fifth type argument is OperationCanceledException, so the second outcome's
            // cancel case keeps that specific type while its error case stays Exception.
            PackageCache.ResolveOutcomes<TResult, TError, TCancel, global::System.Exception, global::System.OperationCanceledException>(this.compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
            return (Microsoft.FSharp.Core.Unit?)null;
        }
    }

    /// <summary>
    /// Unit-taking continuation. It tags the unit result as Choice1Of3 and passes it, with the
    /// compensation and the three continuations, to RunCompensation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompleteOnNext : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Async handed to RunCompensation on every call of this continuation.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        /// <summary>
        /// onNext, onError and onCancel are passed to RunCompensation in this order; none is called
        /// directly here.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;

        /// <summary>
        /// Field set and argument order match CompleteOnError and CompleteOnCancel, so a change to
        /// RunCompensation's parameters affects all three classes alike.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompleteOnNext(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit x)
        {
            // Choice1Of3 carries the unit value x, keeping the success case separate from the two
            // exception cases in the same Choice type.
            PackageCache.RunCompensation<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(this.compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice1Of3((Microsoft.FSharp.Core.Unit?)x), this.onNext, this.onError, this.onCancel);
            return (Microsoft.FSharp.Core.Unit?)null;
        }
    }

    /// <summary>
    /// Exception-taking continuation. It tags the exception as Choice2Of3 and passes it, with the
    /// compensation and the three continuations, to RunCompensation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompleteOnError : Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Same compensation async as in CompleteOnNext, handed to RunCompensation.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        /// <summary>
        /// Passed through to RunCompensation unchanged, in the same order as CompleteOnNext.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompleteOnError(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
        {
            // The exception is wrapped as it arrives; nothing here filters or rethrows it.
            PackageCache.RunCompensation<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(this.compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice2Of3((global::System.Exception?)exn), this.onNext, this.onError, this.onCancel);
            return (Microsoft.FSharp.Core.Unit?)null;
        }
    }

    /// <summary>
    /// Cancellation continuation. It tags the OperationCanceledException as Choice3Of3 and passes
    /// it, with the compensation and the three continuations, to RunCompensation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompleteOnCancel : Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Same compensation async as in the other two CompleteOn* classes.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        /// <summary>
        /// Passed through to RunCompensation unchanged, same order as the other two.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError;

        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompleteOnCancel(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
        {
            // Choice3Of3 keeps the cancellation apart from ordinary errors, so it can reach
            // onCancel and not onError.
            PackageCache.RunCompensation<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(this.compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), this.onNext, this.onError, this.onCancel);
            return (Microsoft.FSharp.Core.Unit?)null;
        }
    }

    [global::System.Serializable]
    internal sealed partial class CompensationArgs : Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Same three values and the same function shape as AsyncRunWithContinuations: a
        /// computation, a compensation and a token.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        /// <summary>
        /// Compensation async stored beside the computation.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        /// <summary>
        /// A CancellationToken is a struct, so this is a copy taken when the field is set.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::System.Threading.CancellationToken ct;
    }
}
