/*
 * Holds the F# function objects behind a telemetry collector's async workflows. It has predicates
 * and a key selector over telemetry events, the mailbox agent start-up that subscribes an error
 * logger to the inbox's Error event for the agent's lifetime, and the send step that serializes
 * one telemetry collection, optionally logs it, sends it and then disposes the serialized stream.
 * Most classes derive from FSharpFunc and capture their inputs as public fields, so the async
 * builder can call them later. CollectorLoop delays CollectorSubscription, which wraps
 * CollectorAgentBody in Using so the Error subscription is removed when that body ends. The
 * completion classes forward the success, exception and cancellation outcomes into AsyncWorkflows
 * helpers.
 */
namespace Telemetry;

internal static partial class AsyncCompensation {
  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  internal static int ActivityCounter;
  /// <summary>
  /// Runs once, before the first access to ActivityCounter, the only static member of the outer
  /// class; it builds a Trace typed on FeatureTelemetryCollector over the shared
  /// PrismActivitySources activity source.
  /// </summary>
  static AsyncCompensation() {
    Vallavan.Basis.Trace<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector> trace = new (Vallavan.Basis.PrismActivitySources.activitySource);
  }
  [Serializable]
  internal static class NonPingFilter {
    /// <summary>
    /// Plain static predicate that is true for every event PendingTelemetry.IsPing rejects, so
    /// pings drop out when it is used as a filter.
    /// </summary>
    internal static bool Invoke(Vallavan.Services.FeatureTelemetry.TelemetryEvent e) {
      return !Vallavan.Services.FeatureTelemetry.PendingTelemetry.IsPing(e);
    }
  }
  [Serializable]
  internal static class NonPingCheck {
    /// <summary>
    /// Same test as NonPingFilter, exposed under a second name; both negate IsPing and keep state
    /// nowhere.
    /// </summary>
    internal static bool Invoke(Vallavan.Services.FeatureTelemetry.TelemetryEvent e) {
      return !Vallavan.Services.FeatureTelemetry.PendingTelemetry.IsPing(e);
    }
  }
  [Serializable]
  internal sealed class PingPredicate : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.FeatureTelemetry.TelemetryEvent, bool> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal PingPredicate() {
    }
    public override bool Invoke(Vallavan.Services.FeatureTelemetry.TelemetryEvent ev) {
      return Vallavan.Services.FeatureTelemetry.PendingTelemetry.IsPing(ev);
    }
    /// <summary>
    /// The class holds no state, so this single shared instance serves every caller.
    /// </summary>
    internal static readonly AsyncCompensation.PingPredicate Instance = new AsyncCompensation.PingPredicate();
  }
  [Serializable]
  internal sealed class NonPingPredicate : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.FeatureTelemetry.TelemetryEvent, bool> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal NonPingPredicate() {
    }
    public override bool Invoke(Vallavan.Services.FeatureTelemetry.TelemetryEvent x) {
      // Negates IsPing, so an event counts here exactly when PingPredicate would reject it.
      return !Vallavan.Services.FeatureTelemetry.PendingTelemetry.IsPing(x);
    }
    internal static readonly AsyncCompensation.NonPingPredicate Instance = new AsyncCompensation.NonPingPredicate();
  }
  [Serializable]
  internal sealed class EventIdSelector : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.FeatureTelemetry.TelemetryEvent, System.Ulid> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EventIdSelector() {
    }
    public override System.Ulid Invoke(Vallavan.Services.FeatureTelemetry.TelemetryEvent _arg1) {
      return _arg1.evk;
    }
    internal static readonly AsyncCompensation.EventIdSelector Instance = new AsyncCompensation.EventIdSelector();
  }
  [Serializable]
  internal sealed class AllowedEventFilter {
    /// <summary>
    /// The set is stored by reference, so later changes made through the caller's reference change
    /// what Invoke accepts.
    /// </summary>
    public System.Collections.Generic.HashSet<System.Ulid> ids;
    public AllowedEventFilter(System.Collections.Generic.HashSet<System.Ulid> ids) {
      this.ids = ids;
    }
    internal bool Invoke(Vallavan.Services.FeatureTelemetry.TelemetryEvent e) {
      // Hash lookup on evk: an empty set rejects every event, and a null set makes Invoke throw
      // NullReferenceException.
      return ids.Contains(e.evk);
    }
  }
  [Serializable]
  internal sealed class PseudonymizeStep : Microsoft.FSharp.Core.FSharpFunc<string, string> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal PseudonymizeStep() {
    }
    public override string Invoke(string input) {
      return Vallavan.Basis.Crypto.Pseudonymizer.transform(input);
    }
    internal static readonly AsyncCompensation.PseudonymizeStep Instance = new AsyncCompensation.PseudonymizeStep();
  }
  [Serializable]
  internal sealed class CollectorLoop : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;
    public Serilog.ILogger logger;
    internal CollectorLoop(Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, Serilog.ILogger logger)
    {
      this.@this = @this;
      this.logger = logger;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> inbox) {
      // Delay makes each start build its work afresh through CollectorSubscription, which receives
      // the collector, the logger and the inbox.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new AsyncCompensation.CollectorSubscription(this.@this, logger, inbox));
    }
  }
  [Serializable]
  internal sealed class CollectorSubscription : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;
    public Serilog.ILogger logger;
    public Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> inbox;
    internal CollectorSubscription(Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, Serilog.ILogger logger, Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> inbox)
    {
      this.@this = @this;
      this.logger = logger;
      this.inbox = inbox;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // CreateEvent turns the inbox's Error add and remove pair into an F# event, and Subscribe
      // attaches ErrorLogger.Invoke through a handler built by ErrorHandlerFactory; the returned
      // IDisposable detaches that handler when disposed.
      System.IDisposable value_2 = System.ObservableExtensions.Subscribe<System.Exception>(Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<Microsoft.FSharp.Control.FSharpHandler<System.Exception>, System.Exception>(new AsyncCompensation.AddErrorHandler(inbox), new AsyncCompensation.RemoveErrorHandler(inbox), AsyncCompensation.ErrorHandlerFactory.Instance), new AsyncCompensation.ErrorLogger(logger).Invoke);
      // Using disposes the subscription when CollectorAgentBody finishes, whether it succeeds,
      // throws or is cancelled, so the inbox stops calling this logger once the agent body is
      // over.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<System.IDisposable, Microsoft.FSharp.Core.Unit>(value_2, new AsyncCompensation.CollectorAgentBody(this.@this, logger, inbox));
    }
  }
  [Serializable]
  internal sealed class AddErrorHandler : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.FSharpHandler<System.Exception>, Microsoft.FSharp.Core.Unit> {
    public Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> inbox;
    [System.Diagnostics.DebuggerNonUserCode]
    internal AddErrorHandler(Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> inbox) {
      this.inbox = inbox;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Control.FSharpHandler<System.Exception> eventDelegate) {
      // F# unit is represented as null at runtime, which is why these Invoke methods return null.
      inbox.Error += eventDelegate;
      return null;
    }
  }
  [Serializable]
  internal sealed class RemoveErrorHandler : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.FSharpHandler<System.Exception>, Microsoft.FSharp.Core.Unit> {
    public Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> inbox;
    [System.Diagnostics.DebuggerNonUserCode]
    internal RemoveErrorHandler(Microsoft.FSharp.Control.FSharpMailboxProcessor<Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage> inbox) {
      this.inbox = inbox;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Control.FSharpHandler<System.Exception> eventDelegate) {
      // Removal only takes effect when the very delegate instance passed to AddErrorHandler comes
      // back, which holds because the event wrapper hands the same handler to both.
      inbox.Error -= eventDelegate;
      return null;
    }
  }
  [Serializable]
  internal sealed class ErrorHandlerForwarder {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>> callback;
    public ErrorHandlerForwarder(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>> callback) {
      this.callback = callback;
    }
    internal void Invoke(object sender, System.Exception args) {
      // InvokeFast applies both arguments in one call instead of building the intermediate
      // partially applied function.
      Microsoft.FSharp.Core.FSharpFunc<object, System.Exception>.InvokeFast<Microsoft.FSharp.Core.Unit>(this.callback, sender, args);
    }
  }
  [Serializable]
  internal sealed class ErrorHandlerFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Control.FSharpHandler<System.Exception>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ErrorHandlerFactory() {
    }
    public override Microsoft.FSharp.Control.FSharpHandler<System.Exception> Invoke(Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>> callback) {
      return new Microsoft.FSharp.Control.FSharpHandler<System.Exception>(new AsyncCompensation.ErrorHandlerForwarder(callback).Invoke);
    }
    internal static readonly AsyncCompensation.ErrorHandlerFactory Instance = new AsyncCompensation.ErrorHandlerFactory();
  }
  [Serializable]
  internal sealed class ErrorLogger {
    public Serilog.ILogger logger;
    public ErrorLogger(Serilog.ILogger logger) {
      this.logger = logger;
    }
    internal void Invoke(System.Exception ex) {
      // Logs at Error level with the exception attached; the :l format prints the descriptor
      // without the quotes Serilog would otherwise put around a string value.
      this.logger.Error<string>(ex, "{Descriptor:l} internal error", "FeatureTelemetryCollector");
    }
  }
  [Serializable]
  internal sealed class PendingSendLoop : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public Serilog.ILogger logger;
    public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;
    public Vallavan.Services.FeatureTelemetry.UsageCounts counts;
    /// <summary>
    /// The FSharpRef cells are shared by reference, so every closure holding the same cell sees and
    /// changes the same contents.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpRef<int> sendCount;
    public Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount;
    public Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId;
    public Vallavan.Services.FeatureTelemetry.TelemetryCollection telemetry;
    public bool logging;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;
    internal PendingSendLoop(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, Microsoft.FSharp.Core.FSharpRef<int> sendCount, Microsoft.FSharp.Core.FSharpRef<int> sendAttemptCount, Microsoft.FSharp.Core.FSharpRef<System.Ulid> collectionId, Vallavan.Services.FeatureTelemetry.TelemetryCollection telemetry, bool logging, Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this)
    {
      this.logger = logger;
      this.pending = pending;
      this.counts = counts;
      this.sendCount = sendCount;
      this.sendAttemptCount = sendAttemptCount;
      this.collectionId = collectionId;
      this.telemetry = telemetry;
      this.logging = logging;
      this.@this = @this;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // The event array is read once up front; its Length feeds the short log message and the same
      // array is handed to TelemetrySender.
      System.Collections.Immutable.ImmutableArray<Vallavan.Services.FeatureTelemetry.TelemetryEvent> events = telemetry.eventsValue;
      // The whole collection is serialized once, at construction time, into a MemoryStream whose
      // bytes serve both the verbose log and the send step.
      System.IO.MemoryStream telemetryStream = new System.IO.MemoryStream(Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector.Serialize(telemetry));
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> logStep;
      // Three cases: logging off logs nothing; in a potential end-user environment only the event
      // count and collection id are logged, never the payload; otherwise the full serialized
      // payload is logged as text.
      if (!logging) {
        logStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      } else if (Vallavan.Basis.PrismEnv.IsPotentialEndUserEnvironment) {
        // For example, a collection of 3 events logs "FeatureTelemetryCollector is about to send 3
        // telemetry events in collection" followed by the current collectionId contents.
        this.logger.Debug<string, int, System.Ulid>("{Descriptor:l} is about to send {Count} telemetry events in collection {CollectionId}", "FeatureTelemetryCollector", events.Length, this.collectionId.contents);
        logStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      } else {
        // MemoryStream.ToArray copies the full contents no matter where Position stands, so
        // reading for the log leaves the stream as it was for the sender.
        this.logger.Debug<string, string>("{Descriptor:l} is about to send telemetry:\n{Telemetry}", "FeatureTelemetryCollector", System.Text.Encoding.UTF8.GetString(telemetryStream.ToArray()));
        // In every branch any logging has already happened, synchronously while this method builds
        // the workflow, so logStep is an empty async each time.
        logStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Delay keeps the send from starting until the workflow reaches it; the sender gets the same
      // stream and event array that were used for logging.
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> sendStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new AsyncCompensation.TelemetrySender(this.logger, this.pending, this.counts, this.sendCount, this.sendAttemptCount, this.collectionId, this.@this, events, telemetryStream));
      Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> continuation = new AsyncCompensation.ReturnComputation(sendStep);
      // The body runs logStep first, then the continuation that returns sendStep, so the ordering
      // between the two is fixed here.
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> body = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncCompensation.ChainFirstStep(logStep, continuation));
      // The compensation async disposes the serialized stream, and it is built separately from the
      // body so CompensatedComputation can pair the two.
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new AsyncCompensation.TelemetryStreamHolder(telemetryStream));
      // The outer Delay wraps the body together with its stream-disposing compensation, so both
      // are bound to a single run of this send.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new AsyncCompensation.CompensatedComputation(body, compensation));
    }
  }
  [Serializable]
  internal sealed class AsyncSuccessContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal AsyncSuccessContinuation() {
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
      return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
    }
    internal static readonly AsyncCompensation.AsyncSuccessContinuation Instance = new AsyncCompensation.AsyncSuccessContinuation();
  }
  [Serializable]
  internal sealed class TelemetryStreamHolder : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public System.IO.MemoryStream telemetryStream;
    [System.Diagnostics.DebuggerNonUserCode]
    internal TelemetryStreamHolder(System.IO.MemoryStream telemetryStream) {
      this.telemetryStream = telemetryStream;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // Disposing a MemoryStream more than once has no further effect, so this step is harmless if
      // the stream was already disposed.
      telemetryStream.Dispose();
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  [Serializable]
  internal sealed class ChoiceResultCompletion<a, b, c> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> where b :  System.Exception {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<a, Microsoft.FSharp.Core.Unit> tupledArg0;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<c, Microsoft.FSharp.Core.Unit> tupledArg2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ChoiceResultCompletion(Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult, Microsoft.FSharp.Core.FSharpFunc<a, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<c, Microsoft.FSharp.Core.Unit> tupledArg2) {
      this.compResult = compResult;
      this.tupledArg0 = tupledArg0;
      this.tupledArg1 = tupledArg1;
      this.tupledArg2 = tupledArg2;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
      // Unit is null at runtime, so NewChoice1Of3(null) is the success case carrying unit.
      Analysis.AsyncWorkflows.CombineChoiceOutcomes<a, b, c, System.Exception, System.Exception>(this.compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.Exception>.NewChoice1Of3(null), this.tupledArg0, this.tupledArg1, this.tupledArg2);
      return null;
    }
  }
  [Serializable]
  internal sealed class ExceptionCompletion<a, b, c> : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> where b :  System.Exception {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<a, Microsoft.FSharp.Core.Unit> tupledArg0;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<c, Microsoft.FSharp.Core.Unit> tupledArg2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ExceptionCompletion(Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult, Microsoft.FSharp.Core.FSharpFunc<a, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<c, Microsoft.FSharp.Core.Unit> tupledArg2) {
      this.compResult = compResult;
      this.tupledArg0 = tupledArg0;
      this.tupledArg1 = tupledArg1;
      this.tupledArg2 = tupledArg2;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(System.Exception exn) {
      Analysis.AsyncWorkflows.CombineChoiceOutcomes<a, b, c, System.Exception, System.Exception>(this.compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.Exception>.NewChoice2Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
      return null;
    }
  }
  [Serializable]
  internal sealed class CancellationCompletion<a, b, c> : Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> where b :  System.Exception {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<a, Microsoft.FSharp.Core.Unit> tupledArg0;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<c, Microsoft.FSharp.Core.Unit> tupledArg2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal CancellationCompletion(Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult, Microsoft.FSharp.Core.FSharpFunc<a, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<c, Microsoft.FSharp.Core.Unit> tupledArg2) {
      this.compResult = compResult;
      this.tupledArg0 = tupledArg0;
      this.tupledArg1 = tupledArg1;
      this.tupledArg2 = tupledArg2;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(System.OperationCanceledException exn) {
      Analysis.AsyncWorkflows.CombineChoiceOutcomes<a, b, c, System.Exception, System.OperationCanceledException>(this.compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.OperationCanceledException>.NewChoice3Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
      return null;
    }
  }
  [Serializable]
  internal sealed class CompensatedContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompensatedContinuation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel) {
      this.compensation = compensation;
      this.onNext = onNext;
      this.onError = onError;
      this.onCancel = onCancel;
    }
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit x) {
      // Choice1Of3(x) carries the success value, and onNext, onError and onCancel go along so
      // StartCompensated can route the final outcome to the matching one.
      Analysis.AsyncWorkflows.StartCompensated<Microsoft.FSharp.Core.Unit, System.Exception, System.OperationCanceledException>(this.compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.OperationCanceledException>.NewChoice1Of3(x), this.onNext, this.onError, this.onCancel);
      return null;
    }
  }
  [Serializable]
  internal sealed partial class CompensatingErrorHandler : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> {
    /// <summary>
    /// Carries the same compensation and three continuations as CompensatedContinuation, for the
    /// path where the work fails with an Exception instead of producing a value.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;
  }
}
