/*
 * Builds a pooled memory-stream manager and opens translation files asynchronously under a trace
 * span. ManagerFactory creates a RecyclableMemoryStreamManager and, when
 * PrismEnv.IsPotentialEndUserEnvironment is false, routes its UsageReport event through an
 * observable to UsageStatisticsLogger. Opening runs as a chain. OpenReadStreamComputation starts a
 * span and disposes it through Using; OpenTranslationStreamTraced tags it; BindCancellationToken
 * fetches the current token. OpenTranslationStreamOrFallback then opens .xlf files directly and
 * hands every other path to OpenTranslationStream. SaveKind compares and hashes only by _tag, and
 * the Choice continuations forward each outcome of a three-way result to
 * DispatchTripleOutcomeChecked.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.IO;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Serilog;
using Unit = Microsoft.FSharp.Core.Unit;
using int32 = System.Int32;

namespace Vallavan.Workspace;

public static partial class WorkspaceTranslationScanner
{
    public sealed partial class SaveKind : IEquatable<SaveKind>, IStructuralEquatable, IComparable<SaveKind>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Orders instances by _tag alone, so for tags 0 and 2 the result is negative. A null
        /// argument yields 1, which places null before any instance.
        /// </summary>
        public int32 CompareTo(SaveKind obj)
        {
            return this != null ? obj != null ? this._tag.CompareTo(obj._tag) : 1 : obj != null ? -1 : 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-SaveKind argument. A null argument casts
        /// to null and yields 1 through the typed overload.
        /// </summary>
        public int32 CompareTo(object obj)
        {
            return CompareTo((SaveKind)obj);
        }

        /// <summary>
        /// The comparer argument is not consulted, so the ordering matches the typed overload. The
        /// cast still throws for objects that are not SaveKind.
        /// </summary>
        public int32 CompareTo(object obj, IComparer comp)
        {
            SaveKind obj2 = (SaveKind)obj;
            return this != null ? (SaveKind)obj != null ? this._tag.CompareTo(obj2._tag) : 1 : (SaveKind)obj != null ? -1 : 0;
        }

        /// <summary>
        /// The hash is the tag value itself, so two instances that are equal by tag always hash
        /// alike, which keeps hashing consistent with Equals.
        /// </summary>
        public int32 GetHashCode(IEqualityComparer comp)
        {
            return this != null ? this._tag : 0;
        }

        /// <summary>
        /// The structural overload ignores the comparer it is given, so this returns _tag directly.
        /// </summary>
        public sealed override int32 GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A null or non-SaveKind argument gives false instead of throwing, because the as-cast
        /// yields null.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            SaveKind saveKind = this;
            SaveKind saveKind2 = obj as SaveKind;
            return saveKind2 != null && saveKind.Equals(saveKind2, comp);
        }

        public bool Equals(SaveKind obj, IEqualityComparer comp)
        {
            // Equality depends only on _tag, and a null argument gives false.
            return this != null ? obj != null && this._tag == obj._tag : obj == null;
        }

        public bool Equals(SaveKind obj)
        {
            return this != null ? obj != null && this._tag == obj._tag : obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            SaveKind saveKind = obj as SaveKind;
            return saveKind != null && Equals(saveKind);
        }
    }

    /// <summary>
    /// Adapts a curried callback that takes the sender and then the event args, so that it can
    /// serve as a standard two-argument EventHandler through Invoke.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UsageReportHandler
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RecyclableMemoryStreamManager.UsageReportEventArgs, Unit>> callback;

        public UsageReportHandler(FSharpFunc<object, FSharpFunc<RecyclableMemoryStreamManager.UsageReportEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RecyclableMemoryStreamManager.UsageReportEventArgs e)
        {
            // InvokeFast supplies both arguments in one call rather than applying the curried
            // function twice.
            FSharpFunc<object, RecyclableMemoryStreamManager.UsageReportEventArgs>.InvokeFast(callback, sender, e);
        }
    }

    /// <summary>
    /// A unit-to-manager function whose shared Instance builds a new manager on every Invoke, so
    /// callers control how many managers exist.
    /// </summary>
    [Serializable]
    internal sealed class ManagerFactory : FSharpFunc<Unit, RecyclableMemoryStreamManager>
    {
        internal static readonly ManagerFactory Instance = new ManagerFactory();

        [DebuggerNonUserCode]
        internal ManagerFactory()
        {
        }

        public override RecyclableMemoryStreamManager Invoke(Unit unitVar)
        {
            RecyclableMemoryStreamManager recyclableMemoryStreamManager = new RecyclableMemoryStreamManager();
            // With this setting, ToArray on streams from this manager throws, so callers must read
            // pooled buffers by other means.
            recyclableMemoryStreamManager.Settings.ThrowExceptionOnToArray = true;
            // Usage reporting is wired only when the environment flag is false, so in the other
            // case no statistics are logged.
            if (!PrismEnv.IsPotentialEndUserEnvironment)
            {
                // CreateEvent takes an add-handler function, a remove-handler function and a
                // converter from callback to EventHandler. It returns an observable whose
                // subscription attaches a handler to this manager's UsageReport event.
                IObservable<RecyclableMemoryStreamManager.UsageReportEventArgs> usageReports = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler<RecyclableMemoryStreamManager.UsageReportEventArgs>, RecyclableMemoryStreamManager.UsageReportEventArgs>(
                    new UsageReportSubscriber(recyclableMemoryStreamManager),
                    new UsageReportUnsubscriber(recyclableMemoryStreamManager),
                    UsageReportHandlerFactory.Instance);
                // Delivers each usage report raised by this manager to the shared logger.
                CommonExtensions.SubscribeToObservable(usageReports, UsageStatisticsLogger.Instance);
            }

            return recyclableMemoryStreamManager;
        }
    }

    [Serializable]
    internal sealed class UsageReportSubscriber : FSharpFunc<EventHandler<RecyclableMemoryStreamManager.UsageReportEventArgs>, Unit>
    {
        /// <summary>
        /// The manager whose UsageReport event receives the handler.
        /// </summary>
        public RecyclableMemoryStreamManager manager;

        [DebuggerNonUserCode]
        internal UsageReportSubscriber(RecyclableMemoryStreamManager manager)
        {
            this.manager = manager;
        }

        public override Unit Invoke(EventHandler<RecyclableMemoryStreamManager.UsageReportEventArgs> eventDelegate)
        {
            // Returning null gives the Unit result the function signature requires.
            manager.UsageReport += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class UsageReportUnsubscriber : FSharpFunc<EventHandler<RecyclableMemoryStreamManager.UsageReportEventArgs>, Unit>
    {
        public RecyclableMemoryStreamManager manager;

        [DebuggerNonUserCode]
        internal UsageReportUnsubscriber(RecyclableMemoryStreamManager manager)
        {
            this.manager = manager;
        }

        public override Unit Invoke(EventHandler<RecyclableMemoryStreamManager.UsageReportEventArgs> eventDelegate)
        {
            // Removes the exact delegate that was added earlier, since event removal matches by
            // delegate.
            manager.UsageReport -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class UsageReportHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RecyclableMemoryStreamManager.UsageReportEventArgs, Unit>>, EventHandler<RecyclableMemoryStreamManager.UsageReportEventArgs>>
    {
        internal static readonly UsageReportHandlerFactory Instance = new UsageReportHandlerFactory();

        [DebuggerNonUserCode]
        internal UsageReportHandlerFactory()
        {
        }

        /// <summary>
        /// Each call wraps the callback in a new UsageReportHandler and exposes its Invoke method
        /// as the event delegate.
        /// </summary>
        public override EventHandler<RecyclableMemoryStreamManager.UsageReportEventArgs> Invoke(FSharpFunc<object, FSharpFunc<RecyclableMemoryStreamManager.UsageReportEventArgs, Unit>> callback)
        {
            return new UsageReportHandler(callback).Invoke;
        }
    }

    [Serializable]
    internal sealed class UsageStatisticsLogger : FSharpFunc<RecyclableMemoryStreamManager.UsageReportEventArgs, Unit>
    {
        internal static readonly UsageStatisticsLogger Instance = new UsageStatisticsLogger();

        [DebuggerNonUserCode]
        internal UsageStatisticsLogger()
        {
        }

        public override Unit Invoke(RecyclableMemoryStreamManager.UsageReportEventArgs r)
        {
            // This check skips reading the pool counters and building the anonymous object when
            // Debug logging is off.
            if (Log.IsEnabled(Serilog.Events.LogEventLevel.Debug))
            {
                long smallPoolInUseBytes = r.SmallPoolInUseBytes;
                long smallPoolFreeBytes = r.SmallPoolFreeBytes;
                long largePoolInUseBytes = r.LargePoolInUseBytes;
                // Logs the four pool byte counts, free and in use for both the small and large
                // pools, as one Statistics property.
                Log.Debug("Translations.RecyclableMemoryStreamManager statistics:\n{Statistics}", new
                {
                    LargePoolFreeBytes = r.LargePoolFreeBytes,
                    LargePoolInUseBytes = largePoolInUseBytes,
                    SmallPoolFreeBytes = smallPoolFreeBytes,
                    SmallPoolInUseBytes = smallPoolInUseBytes
                });
            }

            return null;
        }
    }

    /// <summary>
    /// Defers all work until Invoke, so no span is started when this object is built.
    /// </summary>
    [Serializable]
    internal sealed class OpenReadStreamComputation : FSharpFunc<Unit, FSharpAsync<Stream>>
    {
        public IFileProvider fileProvider;

        public FilePath xlfPath;

        [DebuggerNonUserCode]
        internal OpenReadStreamComputation(IFileProvider fileProvider, FilePath xlfPath)
        {
            this.fileProvider = fileProvider;
            this.xlfPath = xlfPath;
        }

        public override FSharpAsync<Stream> Invoke(Unit unitVar)
        {
            Activity span;
            // The span begins only when the computation is requested.
            span = trace.Verbose("OpenReadTranslationStreamAsync");

            // Using disposes the span once the inner computation succeeds, fails or is cancelled,
            // so the span covers the whole open.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Stream>(span, new OpenTranslationStreamTraced(fileProvider, xlfPath));
        }
    }

    [Serializable]
    internal sealed class OpenTranslationStreamTraced : FSharpFunc<Activity, FSharpAsync<Stream>>
    {
        public IFileProvider fileProvider;

        public FilePath xlfPath;

        [DebuggerNonUserCode]
        internal OpenTranslationStreamTraced(IFileProvider fileProvider, FilePath xlfPath)
        {
            this.fileProvider = fileProvider;
            this.xlfPath = xlfPath;
        }

        public override FSharpAsync<Stream> Invoke(Activity span)
        {
            // Records the file name on the span before any file access happens.
            Typex_OTel.AddTagSafe(span, "xlf_file.name", xlfPath.Name);
            // FSharpAsync.CancellationToken is a computation that yields the token of the running
            // async. It is passed along to be bound rather than read here.
            return AsyncPrimitives.MakeAsync<Stream>(new BindCancellationToken(fileProvider, xlfPath, span, FSharpAsync.CancellationToken));
        }
    }

    [Serializable]
    internal sealed class OpenTranslationStreamOrFallback : FSharpFunc<CancellationToken, FSharpAsync<Stream>>
    {
        /// <summary>
        /// The provider supplies both the extension comparison rule and the file open.
        /// </summary>
        public IFileProvider fileProvider;

        public FilePath xlfPath;

        public Activity span;

        [DebuggerNonUserCode]
        internal OpenTranslationStreamOrFallback(IFileProvider fileProvider, FilePath xlfPath, Activity span)
        {
            this.fileProvider = fileProvider;
            this.xlfPath = xlfPath;
            this.span = span;
        }

        /// <summary>
        /// Receives the cancellation token of the running async once BindCancellationToken has
        /// resolved it.
        /// </summary>
        public override FSharpAsync<Stream> Invoke(CancellationToken cancellationToken)
        {
            // The extension test uses the provider's comparison, so case sensitivity follows the
            // file system. Under a case-insensitive comparison, a name such as "a.XLF" takes this
            // branch.
            if (xlfPath.HasExtension(".xlf", fileProvider.Comparison))
            {
                // The file is opened synchronously here, and the resulting stream is wrapped in an
                // async that completes at once.
                Stream value = fileProvider.OpenRead(FileName.NewFile(xlfPath));
                return AsyncPrimitives.MakeAsync<Stream>(new SucceedWithStream(value));
            }

            // Paths without the .xlf extension go to OpenTranslationStream with the same span and
            // token, and null as the last argument.
            return OpenTranslationStream(xlfPath, fileProvider, span, cancellationToken, null);
        }
    }

    [Serializable]
    internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
    {
        public IFileProvider fileProvider;

        public FilePath xlfPath;

        public Activity span;

        /// <summary>
        /// The token-producing computation that runs before the open.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<CancellationToken> computation;

        [DebuggerNonUserCode]
        internal BindCancellationToken(IFileProvider fileProvider, FilePath xlfPath, Activity span, FSharpAsync<CancellationToken> computation)
        {
            this.fileProvider = fileProvider;
            this.xlfPath = xlfPath;
            this.span = span;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
        {
            // Bind runs the token computation and then passes the token to
            // OpenTranslationStreamOrFallback, continuing in the same activation context.
            return AsyncPrimitives.Bind<Stream, CancellationToken>(ctxt, computation, new OpenTranslationStreamOrFallback(fileProvider, xlfPath, span));
        }
    }

    [Serializable]
    internal sealed class SucceedWithStream : FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Stream value;

        [DebuggerNonUserCode]
        internal SucceedWithStream(Stream value)
        {
            this.value = value;
        }

        /// <summary>
        /// Completes the activation at once with the stream captured at construction.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
        {
            return AsyncActivation<Stream>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class StreamResultAsync : FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Stream value;

        [DebuggerNonUserCode]
        internal StreamResultAsync(Stream value)
        {
            this.value = value;
        }

        /// <summary>
        /// Also completes immediately with its captured stream, with the same behaviour as
        /// SucceedWithStream.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
        {
            return AsyncActivation<Stream>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class SucceedWithUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly SucceedWithUnit Instance = new SucceedWithUnit();

        [DebuggerNonUserCode]
        internal SucceedWithUnit()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes with null, which stands for the Unit value.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed class BufferedStreamResultAsync : FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Stream value;

        [DebuggerNonUserCode]
        internal BufferedStreamResultAsync(Stream value)
        {
            this.value = value;
        }

        /// <summary>
        /// Returns its captured stream as an already-finished result.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
        {
            return AsyncActivation<Stream>.Success(ctxt, value);
        }

    }

    [Serializable]
    internal sealed partial class DisposeComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Stream stream;

        [DebuggerNonUserCode]
        internal DisposeComputation(Stream stream)
        {
            this.stream = stream;
        }
        /// <summary>
        /// The null-conditional makes a null stream a no-op. Zero returns an async that completes
        /// with no work.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) { stream?.Dispose(); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
    }

    /// <summary>
    /// Holds a three-way result and one handler per case, to be invoked once the value path
    /// finishes.
    /// </summary>
    [Serializable]
    internal sealed class ChoiceValueContinuation<a, b, c> : FSharpFunc<Unit, Unit>
        where b : System.Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<a, b, c> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<a, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<c, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal ChoiceValueContinuation(FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<System.Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Marks the outcome as the value case (Choice1Of3 carrying Unit) before dispatching
            // the stored result to its handlers.
            DispatchTripleOutcomeChecked<a, b, c, System.Exception, System.Exception>(compResult, FSharpChoice<Unit, System.Exception, System.Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }
    /// <summary>
    /// Continuation for the error path, capturing the same result and handlers as the value
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class ChoiceErrorContinuation<a, b, c> : FSharpFunc<System.Exception, Unit>
        where b : System.Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<a, b, c> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<a, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<c, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal ChoiceErrorContinuation(FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<System.Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(System.Exception exn)
        {
            // Wraps the caught exception as Choice2Of3 so the dispatcher knows a failure occurred.
            DispatchTripleOutcomeChecked<a, b, c, System.Exception, System.Exception>(compResult, FSharpChoice<Unit, System.Exception, System.Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }
    /// <summary>
    /// Continuation for the cancellation path, typed to receive an OperationCanceledException.
    /// </summary>
    [Serializable]
    internal sealed class ChoiceCancelContinuation<a, b, c> : FSharpFunc<System.OperationCanceledException, Unit>
        where b : System.Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<a, b, c> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<a, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<c, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal ChoiceCancelContinuation(FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<System.Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(System.OperationCanceledException exn)
        {
            // Passes the cancellation as Choice3Of3, and the cancellation type is part of the
            // dispatcher's type arguments.
            DispatchTripleOutcomeChecked<a, b, c, System.Exception, System.OperationCanceledException>(compResult, FSharpChoice<Unit, System.Exception, System.OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }
}
