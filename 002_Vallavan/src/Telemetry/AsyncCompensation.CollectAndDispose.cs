/*
 * Closures that drive a telemetry collector agent (the mailbox processor in collector.agent)
 * through collecting, saving, shutdown and disposal. Each request factory turns a reply channel
 * into a FeatureTelemetryCollectorMessage, which is posted to the agent while the caller waits for
 * the reply. Shutdown fires an Exit telemetry event, then posts a flushing Collect with a timeout,
 * and any exception in that workflow is swallowed. Both disposal paths, blocking and task-based,
 * wait for the agent's reply to Dispose before disposing onErrorSubscription. The small Bind,
 * TryWith and completion steps chain these parts into F# async workflows.
 */
using System;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using FSharp.Control;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Serilog;
using Vallavan.Basis;
using Vallavan.Services.FeatureTelemetry;

namespace Telemetry;
internal static partial class AsyncCompensation {
  /// <summary>
  /// Runs computation1 and, once it yields unit, continues with the workflow that part2 returns,
  /// all on the activation context passed to Invoke.
  /// </summary>
  [Serializable]
  internal sealed class BindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal BindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Continuation that answers a waiting PostAndReply or PostAndAsyncReply caller with unit and
  /// then finishes as an empty async, so the sender resumes without a payload.
  /// </summary>
  [Serializable]
  internal sealed class ReplyAndComplete : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsyncReplyChannel<Unit> ReplyChannel;

    [DebuggerNonUserCode]
    internal ReplyAndComplete(FSharpAsyncReplyChannel<Unit> ch) {
      this.ReplyChannel = ch;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      ReplyChannel.Reply((Unit)null);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Add half of the agent's Error event: attaches the given handler and returns unit.
  /// ErrorUnsubscriber is the matching remove half.
  /// </summary>
  [Serializable]
  internal sealed class ErrorSubscriber : FSharpFunc<FSharpHandler<Exception>, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpMailboxProcessor<FeatureTelemetryCollectorMessage> eventTarget;

    [DebuggerNonUserCode]
    internal ErrorSubscriber(FSharpMailboxProcessor<FeatureTelemetryCollectorMessage> eventTarget) {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(FSharpHandler<Exception> eventDelegate) {
      eventTarget.Error += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Remove half of the agent's Error event. Delegate removal matches on target and method, so it
  /// must receive the same handler instance that ErrorSubscriber attached.
  /// </summary>
  [Serializable]
  internal sealed class ErrorUnsubscriber : FSharpFunc<FSharpHandler<Exception>, Unit> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpMailboxProcessor<FeatureTelemetryCollectorMessage> eventTarget;

    [DebuggerNonUserCode]
    internal ErrorUnsubscriber(FSharpMailboxProcessor<FeatureTelemetryCollectorMessage> eventTarget) {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(FSharpHandler<Exception> eventDelegate) {
      eventTarget.Error -= eventDelegate;
      return null;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilerGenerated]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ErrorHandlerAdapter {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<Exception, Unit>> callback;

    public ErrorHandlerAdapter(FSharpFunc<object, FSharpFunc<Exception, Unit>> callback) {
      this.callback = callback;
    }

    internal void Invoke(object sender, Exception args) {
      FSharpFunc<object, Exception>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  [Serializable]
  internal sealed class ErrorHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<Exception, Unit>>, FSharpHandler<Exception>> {
    [DebuggerNonUserCode]
    internal ErrorHandlerFactory2() {
    }

    public override FSharpHandler<Exception> Invoke(FSharpFunc<object, FSharpFunc<Exception, Unit>> callback) {
      return new FSharpHandler<Exception>(new ErrorHandlerAdapter(callback).Invoke);
    }

    /// <summary>
    /// Stateless, so one shared instance serves every call.
    /// </summary>
    internal static readonly ErrorHandlerFactory2 Instance = new ErrorHandlerFactory2();
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilerGenerated]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ErrorLogger2 {
    public ILogger logger;

    public ErrorLogger2(ILogger logger) {
      this.logger = logger;
    }

    internal void Invoke(Exception ex) {
      Typex_ILogger.LogError(logger, ex, "{Descriptor:l} experienced internal error", new object[1] { "FeatureTelemetryCollector" });
    }
  }

  [Serializable]
  internal sealed class CollectWithTimeout : FSharpFunc<Unit, FSharpAsync<FSharpOption<TimeSpan>>> {
    public FeatureTelemetryCollector collector;
    public TimeSpan    timeout;

    [DebuggerNonUserCode]
    internal CollectWithTimeout(FeatureTelemetryCollector collector, TimeSpan timeout) {
      this.collector = collector;
      this.timeout = timeout;
    }

    public override FSharpAsync<FSharpOption<TimeSpan>> Invoke(Unit unitVar) {
      // The (int) cast drops fractions. For example, a timeout of 250.9 ms waits 250 ms.
      return collector.agent.PostAndAsyncReply((FSharpFunc<FSharpAsyncReplyChannel<FSharpOption<TimeSpan>>, FeatureTelemetryCollectorMessage>)CollectRequestFactory.Instance, FSharpOption<int>.Some((int)timeout.TotalMilliseconds));
    }
  }

  [Serializable]
  internal sealed class CollectRequestFactory : FSharpFunc<FSharpAsyncReplyChannel<FSharpOption<TimeSpan>>, FeatureTelemetryCollectorMessage> {
    [DebuggerNonUserCode]
    internal CollectRequestFactory() {
    }

    public override FeatureTelemetryCollectorMessage Invoke(FSharpAsyncReplyChannel<FSharpOption<TimeSpan>> ch) {
      return FeatureTelemetryCollectorMessage.NewCollect(false, ch);
    }

    internal static readonly CollectRequestFactory Instance = new CollectRequestFactory();
  }

  [Serializable]
  internal sealed class SaveRequestFactory : FSharpFunc<FSharpAsyncReplyChannel<Unit>, FeatureTelemetryCollectorMessage> {
    public ProcessEndMark   ending;

    [DebuggerNonUserCode]
    internal SaveRequestFactory(ProcessEndMark ending) {
      this.ending = ending;
    }

    public override FeatureTelemetryCollectorMessage Invoke(FSharpAsyncReplyChannel<Unit> ch) {
      return FeatureTelemetryCollectorMessage.NewSave(ending, ch);
    }
  }

  [Serializable]
  internal sealed class CollectFlushRequestFactory : FSharpFunc<FSharpAsyncReplyChannel<FSharpOption<TimeSpan>>, FeatureTelemetryCollectorMessage> {
    [DebuggerNonUserCode]
    internal CollectFlushRequestFactory() {
    }

    public override FeatureTelemetryCollectorMessage Invoke(FSharpAsyncReplyChannel<FSharpOption<TimeSpan>> ch) {
      return FeatureTelemetryCollectorMessage.NewCollect(true, ch);
    }

    internal static readonly CollectFlushRequestFactory Instance = new CollectFlushRequestFactory();
  }

  [Serializable]
  internal sealed class ShutdownAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FeatureTelemetryCollector collector;
    public TimeSpan    timeout;

    [DebuggerNonUserCode]
    internal ShutdownAsync(FeatureTelemetryCollector collector, TimeSpan timeout) {
      this.collector = collector;
      this.timeout = timeout;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      collector.usage.Guard(null);
      // Delay keeps the Exit event and the post from happening until the workflow actually starts.
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ExitAndCollect(collector, timeout));
      // Wrapping in TryWithAsync means a failure such as a reply timeout ends shutdown with unit
      // instead of an exception.
      return AsyncPrimitives.MakeAsync(new TryWithAsync(computation));
    }
  }

  [Serializable]
  internal sealed class IgnoreErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
    [DebuggerNonUserCode]
    internal IgnoreErrorHandler() {
    }

    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
      return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
    }

    internal static readonly IgnoreErrorHandler Instance = new IgnoreErrorHandler();
  }

  [Serializable]
  internal sealed class TryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal TryWithAsync(FSharpAsync<Unit> computation) {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.TryWith(ctxt, computation, IgnoreErrorHandler.Instance);
    }
  }

  [Serializable]
  internal sealed class ExitAndCollect : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FeatureTelemetryCollector collector;
    public TimeSpan    timeout;

    [DebuggerNonUserCode]
    internal ExitAndCollect(FeatureTelemetryCollector collector, TimeSpan timeout) {
      this.collector = collector;
      this.timeout = timeout;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Trigger runs before the Collect is posted, so the Exit event is raised before the final
      // flush is requested.
      FeatureTelemetry.Trigger(TelemetryEventKind.Exit, null, null, null);
      // Ignore drops the optional TimeSpan reply, because shutdown only needs to know that the
      // flush finished.
      FSharpAsync<Unit> computation = FSharpAsync.Ignore(collector.agent.PostAndAsyncReply((FSharpFunc<FSharpAsyncReplyChannel<FSharpOption<TimeSpan>>, FeatureTelemetryCollectorMessage>)FlushCollectFactory.Instance, FSharpOption<int>.Some((int)timeout.TotalMilliseconds)));
      return AsyncPrimitives.MakeAsync(new BindUnitAsync(computation));
    }
  }

  [Serializable]
  internal sealed class CompletedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerNonUserCode]
    internal CompletedAsync() {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
    }

    internal static readonly CompletedAsync Instance = new CompletedAsync();
  }

  [Serializable]
  internal sealed class UnitAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [DebuggerNonUserCode]
    internal UnitAsyncFunc() {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg20) {
      return AsyncPrimitives.MakeAsync(CompletedAsync.Instance);
    }

    internal static readonly UnitAsyncFunc Instance = new UnitAsyncFunc();
  }

  [Serializable]
  internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal BindUnitAsync(FSharpAsync<Unit> computation) {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, UnitAsyncFunc.Instance);
    }
  }

  [Serializable]
  internal sealed class FlushCollectFactory : FSharpFunc<FSharpAsyncReplyChannel<FSharpOption<TimeSpan>>, FeatureTelemetryCollectorMessage> {
    [DebuggerNonUserCode]
    internal FlushCollectFactory() {
    }

    public override FeatureTelemetryCollectorMessage Invoke(FSharpAsyncReplyChannel<FSharpOption<TimeSpan>> ch) {
      return FeatureTelemetryCollectorMessage.NewCollect(true, ch);
    }

    internal static readonly FlushCollectFactory Instance = new FlushCollectFactory();
  }

  [Serializable]
  internal sealed class DisposeCollector : FSharpFunc<Unit, Unit> {
    public FeatureTelemetryCollector collector;

    [DebuggerNonUserCode]
    internal DisposeCollector(FeatureTelemetryCollector collector) {
      this.collector = collector;
    }

    public override Unit Invoke(Unit unitVar0) {
      collector.agent.PostAndReply((FSharpFunc<FSharpAsyncReplyChannel<Unit>, FeatureTelemetryCollectorMessage>)DisposeRequestFactory.Instance, null);
      // The subscription is released only after the agent has replied, so errors the agent raises
      // while handling Dispose still reach the Error handler.
      collector.onErrorSubscription.Dispose();
      return null;
    }
  }

  [Serializable]
  internal sealed class DisposeRequestFactory : FSharpFunc<FSharpAsyncReplyChannel<Unit>, FeatureTelemetryCollectorMessage> {
    [DebuggerNonUserCode]
    internal DisposeRequestFactory() {
    }

    public override FeatureTelemetryCollectorMessage Invoke(FSharpAsyncReplyChannel<Unit> Item) {
      return FeatureTelemetryCollectorMessage.NewDispose(Item);
    }

    internal static readonly DisposeRequestFactory Instance = new DisposeRequestFactory();
  }

  [Serializable]
  internal sealed class RunAsyncTask : FSharpFunc<Unit, Task<Unit>> {
    public FeatureTelemetryCollector collector;

    [DebuggerNonUserCode]
    internal RunAsyncTask(FeatureTelemetryCollector collector) {
      this.collector = collector;
    }

    public override async Task<Unit> Invoke(Unit unitVar0) {
      FSharpAsync<Unit> computation = collector.agent.PostAndAsyncReply((FSharpFunc<FSharpAsyncReplyChannel<Unit>, FeatureTelemetryCollectorMessage>)DisposeMessageFunc.Instance, null);
      // StartImmediateAsTask begins the workflow on the calling thread. A null cancellation token
      // makes it use the default token.
      await FSharpAsync.StartImmediateAsTask(computation, null);
      collector.onErrorSubscription.Dispose();
      return null;
    }
  }

  [Serializable]
  internal sealed partial class DisposeMessageFunc : FSharpFunc<FSharpAsyncReplyChannel<Unit>, FeatureTelemetryCollectorMessage> {
    /// <summary>
    /// Stateless constructor. RunAsyncTask uses the shared DisposeMessageFunc.Instance to build its
    /// Dispose request.
    /// </summary>
    [DebuggerNonUserCode]
    internal DisposeMessageFunc() {
    }
  }
}
