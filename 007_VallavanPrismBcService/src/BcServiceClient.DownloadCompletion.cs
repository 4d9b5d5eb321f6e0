/*
 * Holds the closure objects behind two asynchronous pipelines of the client. The first runs a
 * computation and routes its success, failure or cancellation through StartWithCompensation.
 * CompensatedStep reads the ambient cancellation token, CompensatedComputation turns that token
 * into an async built with FromContinuations, and CompensatedRun starts the computation with three
 * continuation objects that each tag the outcome as one case of a three-way choice. SaveAndMove
 * and MoveDownloadedFile run a computation, then close a stream and move a temporary file to its
 * destination. The second pipeline takes a company id, fetches that company's extensions, then
 * walks two fixed system entries before the fetched list, with a counter and a downloaded list
 * shared between the steps.
 */
namespace Vallavan.Prism.BcService;

public static partial class BcServiceClient
{
    internal sealed partial class SuccessContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Success path of the computation started by CompensatedRun: the unit result is wrapped as
        /// the first choice case and passed, with the stored compensation and the caller's three
        /// continuations, to StartWithCompensation. Returning null gives the unit value, as in
        /// every other Invoke here that returns Unit.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit x)
        {
            BcServiceClient.StartWithCompensation(this.compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.OperationCanceledException>.NewChoice1Of3(x), this.onNext, this.onError, this.onCancel);
            return null;
        }
    }

    /// <summary>
    /// Failure path of the same run. It holds the same four values as the success and cancel
    /// continuations, so StartWithCompensation receives one set of arguments whatever the outcome,
    /// and only the choice case differs.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ErrorContinuation : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Async handed to StartWithCompensation on every outcome; this class never starts it
        /// itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        /// <summary>
        /// The three continuations are the ones the awaiting caller supplied through
        /// FromContinuations, forwarded unchanged so StartWithCompensation can finish the outer
        /// async.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ErrorContinuation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Wraps the exception as the second choice case; this method neither inspects nor rethrows
        /// it.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(System.Exception exn)
        {
            BcServiceClient.StartWithCompensation(this.compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.OperationCanceledException>.NewChoice2Of3(exn), this.onNext, this.onError, this.onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation path: the OperationCanceledException becomes the third choice case. Because
    /// cancellation arrives here rather than at ErrorContinuation, a cancelled run stays distinct
    /// from a failed one when it reaches StartWithCompensation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CancelContinuation2 : Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CancelContinuation2(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(System.OperationCanceledException exn)
        {
            BcServiceClient.StartWithCompensation(this.compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.OperationCanceledException>.NewChoice3Of3(exn), this.onNext, this.onError, this.onCancel);
            return null;
        }
    }

    /// <summary>
    /// Function given to FromContinuations: it receives the caller's three continuations as one
    /// tuple and starts the computation with wrappers that route each outcome through
    /// StartWithCompensation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompensatedRun : Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        /// <summary>
        /// Token captured by CompensatedStep from the surrounding async; passing it to
        /// StartWithContinuations makes a cancellation of the caller also cancel the computation.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Threading.CancellationToken ct;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompensatedRun(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, global::System.Threading.CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        /// <summary>
        /// Item1, Item2 and Item3 are the success, error and cancel continuations, in that order;
        /// swapping them would deliver an outcome to the wrong handler.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(global::System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>> tupledArg)
        {
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext = tupledArg.Item1;
            Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError = tupledArg.Item2;
            Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel = tupledArg.Item3;
            // The same three continuations go to all three wrappers, so whichever outcome fires,
            // StartWithCompensation still has every continuation available. StartWithContinuations
            // begins the computation on the current thread.
            Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations(this.computation, new BcServiceClient.SuccessContinuation(this.compensation, onNext, onError, onCancel), new BcServiceClient.ErrorContinuation(this.compensation, onNext, onError, onCancel), new BcServiceClient.CancelContinuation2(this.compensation, onNext, onError, onCancel), Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>.Some(this.ct));
            return null;
        }
    }

    /// <summary>
    /// Binder that turns a cancellation token into the compensated async, so each run uses the
    /// token in force when it executes rather than one fixed at construction.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompensatedComputation : Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompensatedComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// FromContinuations gives an async that, once started, calls the function from
        /// CreateCompensatedRun with the continuations of whoever awaits it.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(global::System.Threading.CancellationToken ct)
        {
            return Microsoft.FSharp.Control.FSharpAsync.FromContinuations<Microsoft.FSharp.Core.Unit>(BcServiceClient.CreateCompensatedRun(this.computation, this.compensation, ct));
        }
    }

    /// <summary>
    /// Async body that first runs the token-reading computation and then feeds the token to the
    /// binder; Bind hands the binder's async the same activation, so its result and continuations
    /// flow to ctxt.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindToken : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindToken(Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation, Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Delayed body: each call builds a fresh async that reads Async.CancellationToken and then
    /// runs the computation under compensation with that token.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompensatedStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompensatedStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Reading the token inside the async means it comes from whoever runs the result, not
            // from the code that created it.
            Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> cancellationToken = Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
            Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new BcServiceClient.CompensatedComputation(this.computation, this.compensation);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BcServiceClient.BindToken(cancellationToken, binder));
        }
    }

    /// <summary>
    /// Step run after the main computation succeeds: it closes the output stream, then moves the
    /// temporary file to its final path, and returns Zero so the surrounding async completes with
    /// unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MoveDownloadedFile : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public Vallavan.FileSystem.IFileProvider fileProvider;

        public Vallavan.FileSystem.FilePath destinationFile;

        public Vallavan.FileSystem.FileName tmpFile;

        public global::System.IO.Stream outStream;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal MoveDownloadedFile(Vallavan.FileSystem.IFileProvider fileProvider, Vallavan.FileSystem.FilePath destinationFile, Vallavan.FileSystem.FileName tmpFile, global::System.IO.Stream outStream)
        {
            this.fileProvider = fileProvider;
            this.destinationFile = destinationFile;
            this.tmpFile = tmpFile;
            this.outStream = outStream;
        }

        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The stream is closed before the move so its writes finish and its handle is released
            // first; reversing the two lines would attempt the move while the stream is still
            // open.
            this.outStream.Close();
            // An exception from Move leaves Invoke and reaches the surrounding async as a failure,
            // with the stream already closed.
            this.fileProvider.Move(this.tmpFile, this.destinationFile);
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async body that runs the computation and continues into MoveDownloadedFile only if it
    /// succeeds. On failure or cancellation Bind skips the binder, so neither the close nor the
    /// move happens on that path.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SaveAndMove : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        public Vallavan.FileSystem.IFileProvider fileProvider;

        public Vallavan.FileSystem.FilePath destinationFile;

        public Vallavan.FileSystem.FileName tmpFile;

        /// <summary>
        /// Passed through to MoveDownloadedFile, which closes it; this class never touches the
        /// stream itself.
        /// </summary>
        public global::System.IO.Stream outStream;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SaveAndMove(Vallavan.FileSystem.IFileProvider fileProvider, Vallavan.FileSystem.FilePath destinationFile, Vallavan.FileSystem.FileName tmpFile, global::System.IO.Stream outStream, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
        {
            this.fileProvider = fileProvider;
            this.destinationFile = destinationFile;
            this.tmpFile = tmpFile;
            this.outStream = outStream;
            this.computation = computation;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, new BcServiceClient.MoveDownloadedFile(this.fileProvider, this.destinationFile, this.tmpFile, this.outStream));
        }
    }

    /// <summary>
    /// Async body that completes at once through ctxt with unit, passed as null. The class holds no
    /// state, so the shared Instance is reused instead of allocating per use.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitSuccessStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitSuccessStep()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly BcServiceClient.UnitSuccessStep Instance = new BcServiceClient.UnitSuccessStep();
    }

    /// <summary>
    /// Same behaviour as UnitSuccessStep: immediate unit completion through a shared stateless
    /// instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitSuccessStepTwo : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitSuccessStepTwo()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly BcServiceClient.UnitSuccessStepTwo Instance = new BcServiceClient.UnitSuccessStepTwo();
    }

    /// <summary>
    /// Another stateless body that completes with unit through ctxt; its Invoke is identical to
    /// UnitSuccessStep's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitSuccessStepThree : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitSuccessStepThree()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly BcServiceClient.UnitSuccessStepThree Instance = new BcServiceClient.UnitSuccessStepThree();
    }

    /// <summary>
    /// Fourth identical unit-completion body, also reused through its static Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitSuccessStepFour : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UnitSuccessStepFour()
        {
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly BcServiceClient.UnitSuccessStepFour Instance = new BcServiceClient.UnitSuccessStepFour();
    }

    [global::System.Serializable]
    internal sealed partial class FetchExtensionsForCompany : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>>>
    {
        /// <summary>
        /// Context, service info, file provider, progress and client pass unchanged through every
        /// closure of the extension chain, so all of its steps share one HttpClient and one file
        /// provider.
        /// </summary>
        public BcServiceClient.Context @this;

        public BcServiceInfo.ServiceInfo serviceInfo;

        public Vallavan.FileSystem.IFileProvider fileProvider;

        /// <summary>
        /// Kept as an option and passed as is to ReportProgress, which receives None when no
        /// reporter was given.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpOption<global::System.IProgress<BcServiceClient.DownloadProgress>> progress;

        public global::System.Net.Http.HttpClient client;

        /// <summary>
        /// Given the company id from DownloadSymbolFiles2, builds the fetch of that company's
        /// extension list and wraps it in ThenPrepareExtensions, which binds the fetched list into
        /// PrepareExtensionList.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>> Invoke(string companyId)
        {
            // The URL depends on companyId, so each company id yields a different fetch.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>> computation = BcServiceClient.FetchExtensionsAsync(this.@this, this.client, this.serviceInfo.ExtensionsUrl(companyId));
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>>(new BcServiceClient.ThenPrepareExtensions(this.@this, this.serviceInfo, this.fileProvider, this.progress, this.client, computation));
        }
    }

    [global::System.Serializable]
    internal sealed partial class PrepareExtensionList : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>>>
    {
        public BcServiceClient.Context @this;

        public BcServiceInfo.ServiceInfo serviceInfo;

        public Vallavan.FileSystem.IFileProvider fileProvider;

        public Microsoft.FSharp.Core.FSharpOption<global::System.IProgress<BcServiceClient.DownloadProgress>> progress;

        public global::System.Net.Http.HttpClient client;

        /// <summary>
        /// Builds a two-stage async: a loop over two fixed system entries, then a delayed step over
        /// the fetched extensions. Both stages receive the same counter and downloaded cells, so
        /// the second sees any changes the first made to them.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>> Invoke(Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension> extensions)
        {
            // systemAppId is also passed to ExtensionDownloadStep on its own, apart from serving
            // as the first entry's id.
            global::System.Guid systemAppId = new global::System.Guid("8874ed3a-0643-4247-9ced-7a7002f7135d");
            Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension> systemApps = Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>.Cons(new BcServiceClient.ALExtension(systemAppId, "System", "Microsoft", new global::System.Version(0, 0, 0, 0)), Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>.Cons(new BcServiceClient.ALExtension(new global::System.Guid("10cb69d9-bc8a-4d27-970a-9e110e9db2a5"), "_Exclude_APIV2_", "Microsoft", new global::System.Version(0, 0, 0, 0)), Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>.Empty));
            // Mutable reference cells: the same cells go to ExtensionDownloadStep and
            // DownloadAllExtensionsStep, so a count or list held here spans both stages, starting
            // from 0 and an empty list.
            Microsoft.FSharp.Core.FSharpRef<int> counter = new Microsoft.FSharp.Core.FSharpRef<int>(0);
            // This report happens while the async is being built, when Invoke runs, not when the
            // system-app loop later executes.
            BcServiceClient.ReportProgress(this.progress, 0, -1, "System apps");
            Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>> downloaded = new Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>>(Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>.Empty);
            // For runs the step once for each entry of systemApps in order, waiting for each step
            // to finish before the next.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> first = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<BcServiceClient.ALExtension>(systemApps, new BcServiceClient.ExtensionDownloadStep(this.@this, this.serviceInfo, this.fileProvider, this.client, systemAppId, counter, downloaded));
            // The DownloadAllExtensionsStep object is created now, but Delay defers its body until
            // the delayed async is started.
            Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new BcServiceClient.DownloadAllExtensionsStep(this.@this, this.serviceInfo, this.fileProvider, this.progress, this.client, extensions, counter, downloaded));
            Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>>> binder = new BcServiceClient.ReturnExtensionListStep(computation);
            // Both stages go to SequenceExtensionListStep, with first ahead of the binder that
            // holds the delayed extension stage.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>>(new BcServiceClient.SequenceExtensionListStep(first, binder));
        }
    }

    [global::System.Serializable]
    internal sealed partial class ThenPrepareExtensions : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        public BcServiceClient.Context @this;

        public BcServiceInfo.ServiceInfo serviceInfo;

        public Vallavan.FileSystem.IFileProvider fileProvider;

        public Microsoft.FSharp.Core.FSharpOption<global::System.IProgress<BcServiceClient.DownloadProgress>> progress;

        public global::System.Net.Http.HttpClient client;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>> computation;

        /// <summary>
        /// Runs the fetch and, only on success, passes the fetched list to a new
        /// PrepareExtensionList carrying the same context values; a failed fetch skips preparation
        /// and reaches ctxt as a failure.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, new BcServiceClient.PrepareExtensionList(this.@this, this.serviceInfo, this.fileProvider, this.progress, this.client));
        }
    }

    [global::System.Serializable]
    internal sealed partial class DownloadSymbolFiles2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        public BcServiceClient.Context @this;

        public BcServiceInfo.ServiceInfo serviceInfo;

        public Vallavan.FileSystem.IFileProvider fileProvider;

        public Microsoft.FSharp.Core.FSharpOption<global::System.IProgress<BcServiceClient.DownloadProgress>> progress;

        public global::System.Net.Http.HttpClient client;

        /// <summary>
        /// Async yielding a company id as a string; its result becomes the companyId argument of
        /// FetchExtensionsForCompany.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<string> computation;

        /// <summary>
        /// ctxt expects an extension list, the type the bound chain of FetchExtensionsForCompany
        /// produces, so that chain's result completes this async.
        /// </summary>
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>> ctxt)
        {
            // The company lookup yields the company id; the extensions of that company are then
            // fetched and downloaded.
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, new BcServiceClient.FetchExtensionsForCompany(this.@this, this.serviceInfo, this.fileProvider, this.progress, this.client));
        }
    }
}
