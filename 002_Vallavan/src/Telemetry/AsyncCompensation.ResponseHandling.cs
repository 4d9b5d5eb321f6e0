/*
 * Handles the asynchronous result of a telemetry HTTP send as chained F# async steps.
 * SendTelemetryContinuation binds the pending HTTP computation to a response handler.
 * ResponseProcessor first reads the service's requested collection interval from an
 * "x-telemetry-interval" header through TelemetryIntervalSequence, then runs
 * HandleTelemetryResponse. That step reacts to the status code: on 410 it disables collection and
 * drops queued data, and for other failures it logs or reads the body. LogSentEvents is chained
 * last. The state that is passed along (logger, pending, counts, the two reference cells, the
 * collector and the event batch) is copied into every step.
 */
namespace Telemetry;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Channels;
using IcedTasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.Services;
using FeatureTelemetryCollector = Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector;
using PendingTelemetry = Vallavan.Services.FeatureTelemetry.PendingTelemetry;
using TelemetryEvent = Vallavan.Services.FeatureTelemetry.TelemetryEvent;

internal static partial class AsyncCompensation {
    /// <summary>
    /// Async body that starts the send: when run, it waits for the HTTP computation and passes its
    /// response to TelemetryResponseHandler along with the collector state it carries.
    /// </summary>
    [System.Serializable]
    internal sealed class SendTelemetryContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, AsyncReturn> {
        public Serilog.ILogger logger;
        public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;
        public Vallavan.Services.FeatureTelemetry.UsageCounts counts;
        /// <summary>
        /// Reference cell, so each step holding it reads and writes the same attempt counter
        /// instead of a private copy.
        /// </summary>
        public FSharpRef<int> sendAttemptCount;
        /// <summary>
        /// Reference cell shared by reference in the same way as sendAttemptCount, so every holder
        /// sees the same current collection id.
        /// </summary>
        public FSharpRef<System.Ulid> collectionId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FeatureTelemetryCollector @this;
        /// <summary>
        /// Batch of events this send covers; later steps use its Length for logging and pass it on
        /// to LogSentEvents.
        /// </summary>
        public ImmutableArray<TelemetryEvent> eventsToCollect;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<HttpResponseMessage> computation;
        internal SendTelemetryContinuation(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, FSharpRef<int> sendAttemptCount, FSharpRef<System.Ulid> collectionId, FeatureTelemetryCollector @this, ImmutableArray<TelemetryEvent> eventsToCollect, FSharpAsync<HttpResponseMessage> computation)
        {
          this.logger = logger;
          this.pending = pending;
          this.counts = counts;
          this.sendAttemptCount = sendAttemptCount;
          this.collectionId = collectionId;
          this.@this = @this;
          this.eventsToCollect = eventsToCollect;
          this.computation = computation;
        }

        /// <summary>
        /// Bind runs computation in the caller's activation context (cancellation and
        /// continuations) and feeds its result to the handler; if computation faults, the handler
        /// is not invoked.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation, new TelemetryResponseHandler(this.logger, this.pending, this.counts, this.sendAttemptCount, this.collectionId, this.@this, this.eventsToCollect));
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the same stored async every time it
    /// is called.
    /// </summary>
    [System.Serializable]
    internal sealed class ConstantAsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ConstantAsyncThunk(FSharpAsync<Unit> computation2) =>
            this.computation2 = computation2;

        /// <summary>
        /// Returns the stored instance as is; no new work is created per call.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0) =>
            this.computation2;
    }

    /// <summary>
    /// Async body that runs computation1 and, once it completes, the async returned by part2.
    /// </summary>
    [System.Serializable]
    internal sealed class BindDeferredStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindDeferredStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// If computation1 raises or is cancelled, part2 is never called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
    }

    /// <summary>
    /// Predicate object that delegates each event to PendingTelemetry.IsPing.
    /// </summary>
    [Serializable]
    internal sealed class IsPingEventFilter : FSharpFunc<TelemetryEvent, bool> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal IsPingEventFilter() { }

        public override bool Invoke(TelemetryEvent ev) =>
            PendingTelemetry.IsPing(ev);

        /// <summary>
        /// Shared single instance, since the filter holds no state.
        /// </summary>
        internal static readonly IsPingEventFilter Instance = new IsPingEventFilter();
    }

    /// <summary>
    /// Same constant-continuation pattern as ConstantAsyncThunk: the unit argument is ignored and
    /// the stored async is handed back.
    /// </summary>
    [System.Serializable]
    internal sealed class ConstantAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ConstantAsyncStep(FSharpAsync<Unit> computation2) =>
            this.computation2 = computation2;

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) =>
            this.computation2;
    }

    /// <summary>
    /// Sequencing step used by ResponseProcessor: interval handling first, then status handling.
    /// </summary>
    [System.Serializable]
    internal sealed class SequencedAsyncBind : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SequencedAsyncBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// A fault in computation1 stops the chain before part2 runs.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
    }

    /// <summary>
    /// Continuation run once the HTTP response is available; it updates the requested interval and
    /// then chains status handling.
    /// </summary>
    [System.Serializable]
    internal sealed class ResponseProcessor : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public Serilog.ILogger logger;
        public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;
        public Vallavan.Services.FeatureTelemetry.UsageCounts counts;
        public FSharpRef<int> sendAttemptCount;
        public FSharpRef<System.Ulid> collectionId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FeatureTelemetryCollector @this;
        public ImmutableArray<TelemetryEvent> eventsToCollect;
        /// <summary>
        /// Response whose headers and status code are inspected here and in
        /// HandleTelemetryResponse.
        /// </summary>
        public HttpResponseMessage response;
        internal ResponseProcessor(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, FSharpRef<int> sendAttemptCount, FSharpRef<System.Ulid> collectionId, FeatureTelemetryCollector @this, ImmutableArray<TelemetryEvent> eventsToCollect, HttpResponseMessage response)
        {
          this.logger = logger;
          this.pending = pending;
          this.counts = counts;
          this.sendAttemptCount = sendAttemptCount;
          this.collectionId = collectionId;
          this.@this = @this;
          this.eventsToCollect = eventsToCollect;
          this.response = response;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // Cell read lazily by TelemetryIntervalSequence; it has to be filled before the
            // sequence is enumerated, which TryExactlyOne does at once.
            FSharpRef<System.Collections.Generic.IEnumerable<string>> values = new FSharpRef<System.Collections.Generic.IEnumerable<string>>(null);
            FSharpAsync<Unit> bind;
            // When the header is absent, serviceRequestedCollectionInterval keeps its previous
            // value; it is only overwritten when the header is present.
            if (this.response.Headers.TryGetValues("x-telemetry-interval", out IEnumerable<string> headerValues))
            {
                values.contents = headerValues;
                int startState = 0;
                var current = default(TimeSpan);
                // TryExactlyOne gives Some only when exactly one header value qualifies. With the
                // single value "00:05:00" the field becomes Some(5 minutes). With "00:00:05" (not
                // over 10 s), an unparsable value, or two qualifying values such as "00:01:00" and
                // "00:02:00", it becomes None, which clears any earlier request.
                this.@this.serviceRequestedCollectionInterval = Microsoft.FSharp.Collections.SeqModule.TryExactlyOne<TimeSpan>(new TelemetryIntervalSequence(values, null, startState, current));
                bind = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
                bind = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> deferappend_async_plus = bind;
            // Delay defers building HandleTelemetryResponse's work until the chain reaches it, so
            // the interval update above is always done first.
            FSharpAsync<Unit> await = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new HandleTelemetryResponse(this.logger, this.pending, this.counts, this.sendAttemptCount, this.collectionId, this.@this, this.eventsToCollect, this.response));
            FSharpFunc<Unit, FSharpAsync<Unit>> action = new ConstantAsyncStep(await);
            // Wraps the bind into an async. Both branches above yield Zero, so the status handling
            // always follows the header handling.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new SequencedAsyncBind(deferappend_async_plus, action));
        }
    }

    /// <summary>
    /// Lazy sequence over the header values that yields each value parsing as a TimeSpan strictly
    /// greater than 10 seconds. StateCode 0 means not started, 1 means enumerator opened, 2 means
    /// suspended after a yield, and 3 means finished and disposed.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TelemetryIntervalSequence : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<TimeSpan> {
        /// <summary>
        /// Shared cell holding the header values; a fresh enumerator is taken from it on first
        /// GenerateNext.
        /// </summary>
        public FSharpRef<System.Collections.Generic.IEnumerable<string>> values;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public IEnumerator<string> @enum;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int StateCode;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public TimeSpan current;

        public TelemetryIntervalSequence(FSharpRef<System.Collections.Generic.IEnumerable<string>> values, IEnumerator<string> @enum, int stateCode, TimeSpan current) {
            this.values = values;
            this.@enum = @enum;
            this.StateCode = stateCode;
            this.current = current;
        }

        /// <summary>
        /// Returns 1 after storing a qualifying value in current, or 0 when the values are
        /// exhausted. Each call resumes the scan where the previous yield left off.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<TimeSpan> next) {
            bool resume;
            switch (this.StateCode)
            {
                // State 1 is not resumed; it goes directly to the finishing path, which disposes
                // the enumerator.
                case 1:
                    resume = false;
                    break;
                // Resuming after a yield continues the same while loop, so values already checked
                // are not seen again.
                case 2:
                    resume = true;
                    break;
                // Once finished, further calls keep returning 0 without touching the disposed
                // enumerator.
                case 3:
                    this.current = default(TimeSpan);
                    return 0;
                // First call: opens the enumerator from the shared cell and starts scanning.
                default:
                    this.@enum = this.values.contents.GetEnumerator();
                    this.StateCode = 1;
                    resume = true;
                    break;
            }
            if (resume)
            {
                while (this.@enum.MoveNext())
                {
                    string unparsed = this.@enum.Current;
                    TimeSpan val = default(TimeSpan);
                    // Both conditions must hold: "00:00:10" parses but equals 10 s exactly, so it
                    // is skipped, while "00:00:11" is yielded.
                    if (System.TimeSpan.TryParse(unparsed, out val) && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericGreaterThanIntrinsic<TimeSpan>(val, TimeSpan.FromSeconds(10.0)))
                    {
                        this.StateCode = 2;
                        this.current = val;
                        return 1;
                    }
                }
            }
            // End of input: mark finished before disposing, so a second call cannot dispose twice.
            this.StateCode = 3;
            Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<string>>(this.@enum);
            this.@enum = null;
            this.current = default(TimeSpan);
            return 0;
        }

        /// <summary>
        /// Early-termination cleanup: disposes a live enumerator and forces state 3. Any exception
        /// from disposal is rethrown after the loop.
        /// </summary>
        public override void Close() {
            Exception topLevelException = null;
            // The loop ends because state 3 is set before Dispose is called, so even a throwing
            // Dispose cannot make it spin.
            while (this.StateCode != 3)
            {
                try
                {
                    if (this.StateCode != 0)
                    {
                        this.StateCode = 3;
                        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<string>>(this.@enum);
                    }
                    this.StateCode = 3;
                    this.current = default(TimeSpan);
                }
                catch (Exception ex)
                {
                    // Non-Exception throws arrive wrapped in RuntimeWrappedException; the inner
                    // object is unwrapped so callers see the original error.
                    topLevelException = ex is System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : ex;
                }
            }
            if (topLevelException != null)
                throw topLevelException;
        }

        /// <summary>
        /// Cleanup is needed only in states 1 and 2, where an enumerator may still be open.
        /// </summary>
        public override bool CheckClose {
            get {
                switch (this.StateCode)
                {
                    case 0:
                    case 3:
                        return false;
                    default:
                        return true;
                }
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override TimeSpan LastGenerated =>
            this.current;

        /// <summary>
        /// Each new enumeration starts at state 0 over the same values cell and does not share this
        /// instance's enumerator.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public override IEnumerator<TimeSpan> GetFreshEnumerator() =>
            new TelemetryIntervalSequence(this.values, null, 0, default(TimeSpan));
    }

    /// <summary>
    /// Constant continuation used to chain LogSentEvents after status handling.
    /// </summary>
    [System.Serializable]
    internal sealed class ConstantAsyncStepTwo : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ConstantAsyncStepTwo(FSharpAsync<Unit> computation2) =>
            this.computation2 = computation2;

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) =>
            this.computation2;
    }

    /// <summary>
    /// Sequencing step that runs status handling and then LogSentEvents.
    /// </summary>
    [System.Serializable]
    internal sealed class SequencedAsyncBindTwo : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SequencedAsyncBindTwo(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
    }

    /// <summary>
    /// Reacts to the response status code and then logs the sent events. Its work is built only
    /// when the Delay in ResponseProcessor runs it.
    /// </summary>
    [System.Serializable]
    internal sealed class HandleTelemetryResponse : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public Serilog.ILogger logger;
        public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;
        public Vallavan.Services.FeatureTelemetry.UsageCounts counts;
        public FSharpRef<int> sendAttemptCount;
        public FSharpRef<System.Ulid> collectionId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FeatureTelemetryCollector @this;
        public ImmutableArray<TelemetryEvent> eventsToCollect;
        public HttpResponseMessage response;
        internal HandleTelemetryResponse(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, FSharpRef<int> sendAttemptCount, FSharpRef<System.Ulid> collectionId, FeatureTelemetryCollector @this, ImmutableArray<TelemetryEvent> eventsToCollect, HttpResponseMessage response)
        {
          this.logger = logger;
          this.pending = pending;
          this.counts = counts;
          this.sendAttemptCount = sendAttemptCount;
          this.collectionId = collectionId;
          this.@this = @this;
          this.eventsToCollect = eventsToCollect;
          this.response = response;
        }

        /// <summary>
        /// Picks one async per status; each branch except the default is a completed no-op apart
        /// from its side effects. That choice is then sequenced before LogSentEvents.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            FSharpAsync<Unit> await;
            // Any 2xx status needs no extra handling and goes directly to LogSentEvents.
            if (this.response.IsSuccessStatusCode)
            {
                await = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                switch (this.response.StatusCode)
                {
                    // Debug messages in every branch are written only when
                    // PrismEnv.IsPotentialEndUserEnvironment is false. The batch is not re-queued,
                    // as the message's "telemetry lost" states.
                    case HttpStatusCode.BadRequest:
                        if (!PrismEnv.IsPotentialEndUserEnvironment)
                            this.logger.Debug<int>("Telemetry service: bad request - too many events? ({Count}) (telemetry lost)", this.eventsToCollect.Length);
                        await = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        break;
                    // Gone is the only status that changes collector state: it marks the collector
                    // disabled and empties the queued events and usage counts.
                    case HttpStatusCode.Gone:
                        this.@this.isDisabledByServer = true;
                        this.pending.events.Clear();
                        this.counts.counts.Clear();
                        if (!PrismEnv.IsPotentialEndUserEnvironment)
                            this.logger.Debug("Telemetry service: disabling telemetry for now due to server response");
                        await = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        break;
                    // 429 and 503 are only logged; nothing is retried or kept here.
                    case HttpStatusCode.TooManyRequests:
                        if (!PrismEnv.IsPotentialEndUserEnvironment)
                            this.logger.Debug("Telemetry service: too many requests - probable cause is rate limiting (telemetry lost).");
                        await = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        break;
                    case HttpStatusCode.ServiceUnavailable:
                        if (!PrismEnv.IsPotentialEndUserEnvironment)
                            this.logger.Debug("Telemetry service: unavailable - probable cause is telemetry queue at or beyond capacity (telemetry lost).");
                        await = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        break;
                    // Any other failure status: outside end-user environments, ReadResponseContent
                    // is run under ComputationWithErrorHandler first, then EnsureSuccessResponse
                    // is chained after it.
                    default:
                        FSharpAsync<Unit> snd;
                        if (!PrismEnv.IsPotentialEndUserEnvironment)
                        {
                            // Delayed so that the response content is read only when this branch
                            // is actually run.
                            FSharpAsync<Unit> dumpContent_async_plus = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ReadResponseContent(this.logger, this.response));
                            FSharpAsync<Unit> await1 = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new ComputationWithErrorHandler(dumpContent_async_plus));
                            snd = await1;
                        }
                        else
                            snd = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        // EnsureSuccessResponse runs after the optional content dump, regardless
                        // of environment.
                        FSharpAsync<Unit> await2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new EnsureSuccessResponse(this.response));
                        FSharpFunc<Unit, FSharpAsync<Unit>> ensureSuccess = new ResumeHandlerAsync(await2);
                        await = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new SequencedAsyncBindThree(snd, ensureSuccess));
                        break;
                }
            }
            FSharpAsync<Unit> computation1 = await;
            // LogSentEvents gets the shared attempt counter, collection id and batch; since Bind
            // stops on a fault, it runs only when the chosen branch completes without an
            // exception.
            FSharpAsync<Unit> await3 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LogSentEvents(this.logger, this.sendAttemptCount, this.collectionId, this.eventsToCollect));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ConstantAsyncStepTwo(await3);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new SequencedAsyncBindTwo(computation1, part2));
        }
    }

    /// <summary>
    /// Constant continuation that chains EnsureSuccessResponse after the optional content read.
    /// </summary>
    [System.Serializable]
    internal sealed class ResumeHandlerAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ResumeHandlerAsync(FSharpAsync<Unit> computation2) =>
            this.computation2 = computation2;

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) =>
            this.computation2;
    }

    /// <summary>
    /// Sequencing step for the default branch: content read or no-op, then EnsureSuccessResponse.
    /// </summary>
    [System.Serializable]
    internal sealed class SequencedAsyncBindThree : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal SequencedAsyncBindThree(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
    }

    /// <summary>
    /// Error handler mapping an exception to an async replacement result.
    /// </summary>
    [System.Serializable]
    internal sealed class ErrorHandlers : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ErrorHandlers() { }

        /// <summary>
        /// Every exception is mapped to Some(Zero), so a failing computation under this handler
        /// completes as a no-op instead of propagating.
        /// </summary>
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) =>
            FSharpOption<FSharpAsync<Unit>>.Some(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());

        /// <summary>
        /// Shared single instance, since the handler holds no state.
        /// </summary>
        internal static readonly ErrorHandlers Instance = new ErrorHandlers();
    }
}
