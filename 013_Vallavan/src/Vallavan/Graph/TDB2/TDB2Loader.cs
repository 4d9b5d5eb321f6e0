/*
 * Imports triple data files as an F# async pipeline built from a chain of closure classes, each
 * holding the Options and the trace span it needs. Nothing runs until the computation from
 * loadAsync is started. It then opens a "LoadAsync" span, tags it with the configured paths, and
 * registers a handler that marks the span canceled. Next it checks that the import directory
 * exists and is not empty, logs, and reads the ambient cancellation token. RunImportCommand
 * consumes a command's event stream, and its handler and final completion check share an output
 * buffer, a progress cell and a success flag. Options is an immutable record with structural
 * equality and hashing.
 */
using CliWrap;

using CliWrap.EventStream;

using Microsoft.FSharp.Control;

using Microsoft.FSharp.Core;

using Vallavan.Basis;

using Vallavan.Graph;

using Vallavan.Graph.Server;

using System;

using System.Collections;

using System.Collections.Concurrent;

using System.Collections.Immutable;

using System.Diagnostics;

using System.Diagnostics.CodeAnalysis;

using System.Text;

using System.Threading;

namespace Vallavan.Graph.TDB2;

[RequireQualifiedAccess]
public static partial class TDB2Loader
{
    /// <summary>
    /// Passed as the Descriptor property of the debug log message in LogAndFetchCancellationToken,
    /// where the ":l" format makes Serilog render it without quotes.
    /// </summary>
    [Literal]
    internal const string Descriptor = "TDB2Loader";

    /// <summary>Asynchronously imports triple data files.</summary>
    /// <param name="options">The options.</param>
    /// <returns>The asynchronous operation.</returns>
    public static FSharpAsync<Unit> loadAsync(TDB2Loader.Options options)
    {
        // Delay defers the whole body, so every start of the returned async runs it again and
        // opens a fresh span and cancellation registration.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TDB2Loader.LoadAsyncBody(options));
    }

    /// <summary>The options.</summary>
    [Serializable]
    public sealed class Options : IEquatable<TDB2Loader.Options>, IStructuralEquatable
    {
        /// <summary>
        /// The closure classes below read these internal backing fields directly rather than
        /// through the public properties; the fields are assigned only in the constructor.
        /// </summary>
        internal string triplesDataRoot;

        internal string javaExecutable;

        internal FSharpOption<JavaRuntimeSettings> javaRuntimeOverride;

        internal string graphServerExecutable;

        internal string appDataRoot;

        /// <summary>
        /// LogAndFetchCancellationToken calls Debug on this logger with no null check, so a null
        /// logger fails there with a NullReferenceException after both directory checks have
        /// passed.
        /// </summary>
        internal Serilog.ILogger loggerInstance;

        internal IProgress<Tuple<TDB2LoaderStatus, ProgressIndex>> progressSink;

        /// <summary>The path for triple database files.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [DebuggerNonUserCode]
        public string TriplesDataPath => this.triplesDataRoot;

        /// <summary>The path of the Java executable.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [DebuggerNonUserCode]
        public string JavaExe => this.javaExecutable;

        /// <summary>An optional Java runtime configuration.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        [DebuggerNonUserCode]
        public FSharpOption<JavaRuntimeSettings> JavaRuntimeSettings => this.javaRuntimeOverride;

        /// <summary>The path of Graph Server.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        [DebuggerNonUserCode]
        public string GraphServerPath => this.graphServerExecutable;

        /// <summary>The path of application data.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        [DebuggerNonUserCode]
        public string AppDataPath => this.appDataRoot;

        /// <summary>A diagnostic logger.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        [DebuggerNonUserCode]
        public Serilog.ILogger Logger => this.loggerInstance;

        /// <summary>A progress reporter to optionally update with progress notifications.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        [DebuggerNonUserCode]
        public IProgress<Tuple<TDB2LoaderStatus, ProgressIndex>> Progress => this.progressSink;

        /// <summary>
        /// Tells the trimmer to keep every public and non-public field and property of Options
        /// whenever this constructor is kept.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TDB2Loader.Options))]
        public Options(string triplesDataPath, string javaExe, FSharpOption<JavaRuntimeSettings> javaRuntimeSettings, string graphServerPath, string appDataPath, Serilog.ILogger logger, IProgress<Tuple<TDB2LoaderStatus, ProgressIndex>> progress)
        {
            this.triplesDataRoot = triplesDataPath;
            this.javaExecutable = javaExe;
            this.javaRuntimeOverride = javaRuntimeSettings;
            this.graphServerExecutable = graphServerPath;
            this.appDataRoot = appDataPath;
            this.loggerInstance = logger;
            this.progressSink = progress;
        }

        public override string ToString()
        {
            return $"Options {{ TriplesDataPath = {this.TriplesDataPath}, JavaExe = {this.JavaExe}, JavaRuntimeSettings = {this.JavaRuntimeSettings}, GraphServerPath = {this.GraphServerPath}, AppDataPath = {this.AppDataPath}, Logger = {this.Logger}, Progress = {this.Progress} }}";
        }

        /// <summary>
        /// Takes the comparer for the option, logger and progress fields; the four string fields
        /// always hash with string.GetHashCode, whatever comparer is passed.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => TDB2Loader.ComputeHash(comp, this, null);

        public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// The fields are compared in declaration order and the check stops at the first mismatch;
        /// the three non-string fields go through the supplied comparer.
        /// </summary>
        public bool Equals(TDB2Loader.Options obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            // string.Equals is ordinal and treats two nulls as equal. Because the logger and
            // progress instances take part, two Options with identical paths but different logger
            // objects can compare unequal.
            return string.Equals(this.triplesDataRoot, obj.triplesDataRoot)
                && string.Equals(this.javaExecutable, obj.javaExecutable)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<JavaRuntimeSettings>>(comp, this.javaRuntimeOverride, obj.javaRuntimeOverride)
                && string.Equals(this.graphServerExecutable, obj.graphServerExecutable)
                && string.Equals(this.appDataRoot, obj.appDataRoot)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Serilog.ILogger>(comp, this.loggerInstance, obj.loggerInstance)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IProgress<Tuple<TDB2LoaderStatus, ProgressIndex>>>(comp, this.progressSink, obj.progressSink);
        }

        /// <summary>
        /// A null or non-Options argument fails the type pattern and yields false without reaching
        /// the typed overload.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => obj is TDB2Loader.Options other && this.Equals(other, comp);

        public bool Equals(TDB2Loader.Options obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Same field order as the comparer overload, but the non-string fields use F# generic
            // ER equality instead of a supplied comparer.
            return string.Equals(this.triplesDataRoot, obj.triplesDataRoot)
                && string.Equals(this.javaExecutable, obj.javaExecutable)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<JavaRuntimeSettings>>(this.javaRuntimeOverride, obj.javaRuntimeOverride)
                && string.Equals(this.graphServerExecutable, obj.graphServerExecutable)
                && string.Equals(this.appDataRoot, obj.appDataRoot)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Serilog.ILogger>(this.loggerInstance, obj.loggerInstance)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IProgress<Tuple<TDB2LoaderStatus, ProgressIndex>>>(this.progressSink, obj.progressSink);
        }

        public override bool Equals(object obj) => obj is TDB2Loader.Options other && this.Equals(other);
    }

    /// <summary>
    /// Looked up on every access rather than cached, so it always returns the loader tracer that
    /// GraphServerAsync currently exposes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ATrace trace => GraphServerAsync.LoaderTracing.Tracer;

    /// <summary>
    /// Folds the fields in reverse declaration order, from progress first to triples path last,
    /// starting from 0. Each step adds the field hash, the running hash shifted left by 6 and right
    /// by 2, and the constant, with unchecked wraparound on overflow. For example, the first step
    /// gives -1640531527 plus the progress hash, since both shifts of 0 are 0. A null string
    /// contributes 0.
    /// </summary>
    internal static int ComputeHash(IEqualityComparer comp, TDB2Loader.Options @this, Unit unitVar)
    {
        int hash = 0;
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IProgress<Tuple<TDB2LoaderStatus, ProgressIndex>>>(comp, @this.progressSink) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Serilog.ILogger>(comp, @this.loggerInstance) + ((hash << 6) + (hash >> 2)));
        string text = @this.appDataRoot;
        int textHash = text == null ? 0 : text.GetHashCode();
        hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
        text = @this.graphServerExecutable;
        textHash = text == null ? 0 : text.GetHashCode();
        hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<JavaRuntimeSettings>>(comp, @this.javaRuntimeOverride) + ((hash << 6) + (hash >> 2)));
        text = @this.javaExecutable;
        textHash = text == null ? 0 : text.GetHashCode();
        hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
        text = @this.triplesDataRoot;
        textHash = text == null ? 0 : text.GetHashCode();
        hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Stateless string-to-string function, so the single shared Instance can be reused.
    /// </summary>
    [Serializable]
    internal sealed class PathSeparatorNormalizer : FSharpFunc<string, string>
    {
        internal static readonly TDB2Loader.PathSeparatorNormalizer Instance = new TDB2Loader.PathSeparatorNormalizer();

        [DebuggerNonUserCode]
        internal PathSeparatorNormalizer()
        {
        }

        /// <summary>
        /// Converts backslashes to slashes, then runs one non-overlapping pass that collapses "//"
        /// to "/". For example, `a\\b` becomes "a//b" and then "a/b", but "a///b" only becomes
        /// "a//b". A null path throws here.
        /// </summary>
        public override string Invoke(string path) => path.Replace("\\", "/").Replace("//", "/");
    }

    /// <summary>
    /// Body of the delayed computation returned by loadAsync; it captures the options only.
    /// </summary>
    [Serializable]
    internal sealed class LoadAsyncBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TDB2Loader.Options options;

        [DebuggerNonUserCode]
        internal LoadAsyncBody(TDB2Loader.Options options)
        {
            this.options = options;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The span starts when the async actually runs, not when loadAsync is called. Using
            // disposes it when the rest of the pipeline finishes, fails or is canceled.
            Activity span = TDB2Loader.trace.Info("LoadAsync");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(span, new TDB2Loader.TagSpanAndRun(options));
        }
    }

    [Serializable]
    internal sealed class TagSpanAndRun : FSharpFunc<Activity, FSharpAsync<Unit>>
    {
        public TDB2Loader.Options options;

        [DebuggerNonUserCode]
        internal TagSpanAndRun(TDB2Loader.Options options)
        {
            this.options = options;
        }

        public override FSharpAsync<Unit> Invoke(Activity span)
        {
            // Only the four path settings are recorded as span tags; the logger, progress sink and
            // runtime override are not.
            Typex_OTel.AddTagSafe(span, "java.exe", (object) options.javaExecutable);
            Typex_OTel.AddTagSafe(span, "app_data.path", (object) options.appDataRoot);
            Typex_OTel.AddTagSafe(span, "graph_server.path", (object) options.graphServerExecutable);
            Typex_OTel.AddTagSafe(span, "triples_data.path", (object) options.triplesDataRoot);
            // OnCancel yields a registration that keeps the handler armed until it is disposed.
            // SpanDisposalScope disposes it after the nested steps finish, so a cancellation
            // arriving after that no longer marks the span.
            FSharpAsync<IDisposable> computation = FSharpAsync.OnCancel(new TDB2Loader.CancelSpanHandler(span));
            // Binds the registration first and then continues into SpanDisposalScope with the same
            // options and span.
            return AsyncPrimitives.MakeAsync<Unit>(new TDB2Loader.BindDisposableScope(options, span, computation));
        }
    }

    [Serializable]
    internal sealed class ImportDirectoryCheck : FSharpFunc<IDisposable, FSharpAsync<Unit>>
    {
        public TDB2Loader.Options options;

        public Activity span;

        [DebuggerNonUserCode]
        internal ImportDirectoryCheck(TDB2Loader.Options options, Activity span)
        {
            this.options = options;
            this.span = span;
        }

        /// <summary>
        /// The exception is thrown inside the running async, so it surfaces as a failure of the
        /// loadAsync computation. The enclosing Using scopes still dispose the cancellation
        /// registration and the span.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(IDisposable cancellationScope)
        {
            if (!System.IO.Directory.Exists(options.triplesDataRoot))
            {
                // Recorded on the span before it is thrown, so the trace carries the error even
                // though the span is then disposed by the outer Using.
                Tbd2LoaderException exn = new Tbd2LoaderException("Database import directory not found");
                Typex_OTel.RecordException(this.span, (Exception) exn);
                throw exn;
            }

            // Binds an empty Zero to a delayed next step, so the emptiness check is not built or
            // run until the existence check above has passed.
            FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TDB2Loader.TriplesDirectoryCheck(options, span));
            return AsyncPrimitives.MakeAsync<Unit>(new TDB2Loader.BindComputations(computation1, new TDB2Loader.ReturnComputation(computation2)));
        }
    }

    [Serializable]
    internal sealed class SpanDisposalScope : FSharpFunc<IDisposable, FSharpAsync<Unit>>
    {
        public TDB2Loader.Options options;

        public Activity span;

        [DebuggerNonUserCode]
        internal SpanDisposalScope(TDB2Loader.Options options, Activity span)
        {
            this.options = options;
            this.span = span;
        }

        /// <summary>
        /// Holds the cancellation registration in a Using, so it is released once
        /// ImportDirectoryCheck and everything chained after it complete.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(IDisposable cancellationRegistration)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<IDisposable, Unit>(cancellationRegistration, new TDB2Loader.ImportDirectoryCheck(options, span));
        }
    }

    [Serializable]
    internal sealed class BindDisposableScope : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public TDB2Loader.Options options;

        public Activity span;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<IDisposable> computation;

        [DebuggerNonUserCode]
        internal BindDisposableScope(TDB2Loader.Options options, Activity span, FSharpAsync<IDisposable> computation)
        {
            this.options = options;
            this.span = span;
            this.computation = computation;
        }

        /// <summary>
        /// Runs the OnCancel computation to obtain the registration and hands it to
        /// SpanDisposalScope.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, IDisposable>(ctxt, this.computation, (FSharpFunc<IDisposable, FSharpAsync<Unit>>) new TDB2Loader.SpanDisposalScope(this.options, this.span));
    }

    [Serializable]
    internal sealed class CancelSpanHandler : FSharpFunc<Unit, Unit>
    {
        public Activity span;

        [DebuggerNonUserCode]
        internal CancelSpanHandler(Activity span)
        {
            this.span = span;
        }

        /// <summary>
        /// Runs only if the computation is canceled while the registration is live, and marks the
        /// span as an error with the description "Canceled".
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            // The null-conditional call makes the handler a no-op when the tracer returned no
            // span.
            span?.SetStatus(ActivityStatusCode.Error, "Canceled");
            // Unit's value is represented by null, so this is the normal unit result.
            return null;
        }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns the computation it was given, which
    /// lets a Zero be bound to a prepared next step.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
    }

    /// <summary>
    /// Sequences two unit computations: computation1 runs first, then part2 supplies the next one.
    /// </summary>
    [Serializable]
    internal sealed class BindComputations : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindComputations(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }

    [Serializable]
    internal sealed class ReturnSecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnSecondComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
    }

    /// <summary>
    /// Same sequencing as BindComputations; TriplesDirectoryCheck uses it to chain into the logging
    /// step.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationPair : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindComputationPair(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }

    [Serializable]
    internal sealed class TriplesDirectoryCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TDB2Loader.Options options;

        public Activity span;

        [DebuggerNonUserCode]
        internal TriplesDirectoryCheck(TDB2Loader.Options options, Activity span)
        {
            this.options = options;
            this.span = span;
        }

        /// <summary>
        /// Runs only after ImportDirectoryCheck has confirmed the directory exists, so here an
        /// empty but existing directory is the only case being rejected.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (Typex_IO_Types.IsDirectoryEmpty(options.triplesDataRoot))
            {
                Tbd2LoaderException exn = new Tbd2LoaderException("Database import triples directory is empty");
                Typex_OTel.RecordException(this.span, (Exception) exn);
                throw exn;
            }

            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // As in ImportDirectoryCheck, the next step stays deferred until this check has
            // passed.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TDB2Loader.LogAndFetchCancellationToken(options, span));
            return AsyncPrimitives.MakeAsync<Unit>(new TDB2Loader.BindComputationPair(computation, new TDB2Loader.ReturnSecondComputation(computation2)));
        }
    }

    [Serializable]
    internal sealed class LogAndFetchCancellationToken : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TDB2Loader.Options options;

        public Activity span;

        [DebuggerNonUserCode]
        internal LogAndFetchCancellationToken(TDB2Loader.Options options, Activity span)
        {
            this.options = options;
            this.span = span;
        }

        /// <summary>
        /// Logging happens before the token is read, so the message appears even if the run is then
        /// canceled.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            options.loggerInstance.Debug<string>("{Descriptor:l} loading triple files", TDB2Loader.Descriptor);
            // Yields the cancellation token of the computation as it is actually started, which
            // ties later work to the caller's cancellation.
            FSharpAsync<CancellationToken> computation = FSharpAsync.CancellationToken;
            return AsyncPrimitives.MakeAsync<Unit>(new TDB2Loader.BindCancellationToken(options, span, computation));
        }
    }

    [Serializable]
    internal sealed partial class CancellationTokenContinuation : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Receives the token from BindCancellationToken together with the options and span
        /// captured along the chain.
        /// </summary>
        public TDB2Loader.Options options;

        public Activity span;

        [DebuggerNonUserCode]
        internal CancellationTokenContinuation(TDB2Loader.Options options, Activity span)
        {
            this.options = options;
            this.span = span;
        }
    }

    [Serializable]
    internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public TDB2Loader.Options options;

        public Activity span;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<CancellationToken> computation;

        [DebuggerNonUserCode]
        internal BindCancellationToken(TDB2Loader.Options options, Activity span, FSharpAsync<CancellationToken> computation)
        {
            this.options = options;
            this.span = span;
            this.computation = computation;
        }

        /// <summary>
        /// Passes the token obtained from the async context into CancellationTokenContinuation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, System.Threading.CancellationToken>(ctxt, this.computation, (FSharpFunc<System.Threading.CancellationToken, FSharpAsync<Unit>>) new TDB2Loader.CancellationTokenContinuation(this.options, this.span));
    }

    /// <summary>
    /// Same ignore-input-and-return continuation as ReturnComputation, paired with
    /// BindDeferredComputations below.
    /// </summary>
    [Serializable]
    internal sealed class ReturnDeferredComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnDeferredComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
    }

    /// <summary>
    /// Runs computation1 and then the computation produced by part2, in that order.
    /// </summary>
    [Serializable]
    internal sealed class BindDeferredComputations : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindDeferredComputations(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
    }

    [Serializable]
    internal sealed class RunImportCommand : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TDB2Loader.Options options;

        public Activity span;

        public CancellationToken cancellationToken;

        public Command cmd;

        /// <summary>
        /// Shared with CommandEventHandler and CompletionCheck, so text the handler appends is what
        /// the check later reads.
        /// </summary>
        public StringBuilder processOutputBuffer;

        [DebuggerNonUserCode]
        internal RunImportCommand(TDB2Loader.Options options, Activity span, CancellationToken cancellationToken, Command cmd, StringBuilder processOutputBuffer)
        {
            this.options = options;
            this.span = span;
            this.cancellationToken = cancellationToken;
            this.cmd = cmd;
            this.processOutputBuffer = processOutputBuffer;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Progress state lives in a ref cell so the event handler can replace it across
            // events; it starts at 0 with 3 as its optional second value.
            FSharpRef<ProgressIndex> progressIndex = new FSharpRef<ProgressIndex>(new ProgressIndex(0u, FSharpValueOption<uint>.NewValueSome(3u)));
            // Starts false; only the event handler can set it, and CompletionCheck reads it after
            // the event stream ends.
            FSharpRef<bool> hasCompletedSuccessfully = new FSharpRef<bool>(false);
            // ListenAsync runs the command and exposes its events as an async sequence that iter
            // handles one at a time in arrival order. The same token cancels the listening, so
            // canceling the caller also stops the command.
            FSharpAsync<Unit> computation1 = FSharp.Control.AsyncSeq.iter<CommandEvent>((FSharpFunc<CommandEvent, Unit>) new TDB2Loader.CommandEventHandler(this.options, this.span, this.processOutputBuffer, progressIndex, hasCompletedSuccessfully), EventStreamCommandExtensions.ListenAsync(this.cmd, this.cancellationToken));
            // The completion check is bound after the whole event stream has been consumed, so it
            // sees the final buffer and flag.
            return AsyncPrimitives.MakeAsync<Unit>(new TDB2Loader.BindCompletionCheck(this.processOutputBuffer, hasCompletedSuccessfully, computation1));
        }
    }

    [Serializable]
    internal sealed partial class CommandEventHandler : FSharpFunc<CommandEvent, Unit>
    {
        public TDB2Loader.Options options;

        public Activity span;

        public StringBuilder processOutputBuffer;

        /// <summary>
        /// The same ref cell created in RunImportCommand, so any update made here persists from one
        /// event to the next.
        /// </summary>
        public FSharpRef<ProgressIndex> progressIndex;

        public FSharpRef<bool> hasCompletedSuccessfully;

        [DebuggerNonUserCode]
        internal CommandEventHandler(TDB2Loader.Options options, Activity span, StringBuilder processOutputBuffer, FSharpRef<ProgressIndex> progressIndex, FSharpRef<bool> hasCompletedSuccessfully)
        {
            this.options = options;
            this.span = span;
            this.processOutputBuffer = processOutputBuffer;
            this.progressIndex = progressIndex;
            this.hasCompletedSuccessfully = hasCompletedSuccessfully;
        }
    }

    [Serializable]
    internal sealed partial class CompletionCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Both fields reference the objects created in RunImportCommand and already filled by
        /// CommandEventHandler when this runs.
        /// </summary>
        public StringBuilder processOutputBuffer;

        public FSharpRef<bool> hasCompletedSuccessfully;

        [DebuggerNonUserCode]
        internal CompletionCheck(StringBuilder processOutputBuffer, FSharpRef<bool> hasCompletedSuccessfully)
        {
            this.processOutputBuffer = processOutputBuffer;
            this.hasCompletedSuccessfully = hasCompletedSuccessfully;
        }
    }

    [Serializable]
    internal sealed class BindCompletionCheck : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public StringBuilder processOutputBuffer;

        public FSharpRef<bool> hasCompletedSuccessfully;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal BindCompletionCheck(StringBuilder processOutputBuffer, FSharpRef<bool> hasCompletedSuccessfully, FSharpAsync<Unit> computation)
        {
            this.processOutputBuffer = processOutputBuffer;
            this.hasCompletedSuccessfully = hasCompletedSuccessfully;
            this.computation = computation;
        }

        /// <summary>
        /// Sequences the event-stream iteration before CompletionCheck, so the check only starts
        /// after the last command event has been handled.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, (FSharpFunc<Unit, FSharpAsync<Unit>>) new TDB2Loader.CompletionCheck(this.processOutputBuffer, this.hasCompletedSuccessfully));
    }
}
