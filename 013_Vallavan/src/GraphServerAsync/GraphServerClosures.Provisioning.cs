/*
 * Runs the start sequence of a graph server service as a chain of F# async steps, each holding the
 * service, the agent reply and the caller's progress sink. StatusCheckStep requires the status to
 * be Inactive and registers a cancel handler for the rest of the run. The chain then moves through
 * Provisioning (activation data, then configuration) and Activating (server process). It then
 * stores the process token and HTTP clients, marks the service Active and answers the reply.
 * FailureHandler and FailureReplyState are try-with handlers: both fail the reply, and for errors
 * other than a status assertion the first marks the service Failed while the second runs
 * StartAsync with the exception.
 */
using System;
using Microsoft.FSharp.Core;

namespace GraphServerAsync;

internal static partial class GraphServerClosures {
  internal sealed partial class FailureReplyState : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>> {
    /// <summary>
    /// Handles an exception raised by the wrapped computation and returns the async to run in its
    /// place. A status assertion only fails the reply; any other exception fails the reply and then
    /// runs StartAsync with the exception.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(System.Exception x) {
      // A type test rather than a catch filter: a null result means the exception is some other
      // kind and takes the else branch.
      var a = (object) x as Vallavan.Graph.CodeGraphServiceStatusAssertionException;
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> e;
      if (a != null) {
        var b = a;
        // The assertion exception goes back to the caller unchanged, and nothing else is started,
        // so the rejected start makes no further calls.
        reply.Fail((System.Exception) b);
        e = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
      else {
        var c = x;
        reply.Fail(c);
        // The exception is passed as Some, unlike the cancel path in CancelHandler, which passes
        // None; StartAsync runs only after the reply has already been failed.
        var d = App.Comparison.GraphServerMessageOps.StartAsync(@this, progress, Microsoft.FSharp.Core.FSharpOption<System.Exception>.Some(c));
        // ZeroBindStep runs StartAsync to completion and then yields unit, so the handler finishes
        // only when StartAsync does.
        e = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
          new ZeroBindStep(d)); }
      // Some is returned on both branches, so every exception that reaches this handler counts as
      // handled and is not rethrown.
      return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(e); }
  }
  
  [Serializable]
  internal sealed partial class StartTryWrapper : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
      /// <summary>
      /// Captures the service, reply and progress sink that FailureReplyState needs, together with
      /// the computation to guard.
      /// </summary>
      internal StartTryWrapper(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
      {
          this.computation = computation;
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
      }
    /// <summary>
    /// Hidden from the debugger's variable view; it is the async body that Invoke runs under the
    /// try-with.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(
   System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
    /// <summary>
    /// Runs the computation in the given activation, and routes any exception it throws to a fresh
    /// FailureReplyState built from the captured state.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) =>
      Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt,
        computation,
        new FailureReplyState(@this, reply, progress)); }
  
  [Serializable]
  internal sealed partial class StatusCheckStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public Vallavan.Graph.CodeGraphDetail detail;
      internal StatusCheckStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, Vallavan.Graph.CodeGraphDetail detail)
      {
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
          this.detail = detail;
      }
    /// <summary>
    /// Checks the precondition, then registers a cancel handler and continues into the guarded part
    /// of the chain.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(
        Microsoft.FSharp.Core.Unit unitVar) {
      // Reads the status before anything changes it, so the check sees the state left by earlier
      // calls.
      var a = @this.status;
      var b = Vallavan.Graph.CodeGraphStatus.Inactive;
      // Throws the status assertion exception unless the current status is Inactive. That
      // exception is the one both failure handlers treat specially: they fail the reply but leave
      // the status alone.
      Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(
        b, a.status);
      // OnCancel yields an IDisposable registration, so CancelHandler runs only if this run is
      // cancelled while the registration is live.
      var c = Microsoft.FSharp.Control.FSharpAsync.OnCancel(new CancelHandler(@this, progress));
      // The registration async is bound next, and the remaining steps run inside a Using on its
      // result.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
        new BindDisposableStep(@this, reply, progress, detail, c)); }
  }
  
  [Serializable]
  internal sealed partial class CancellationSetupStep : Microsoft.FSharp.Core.FSharpFunc<System.IDisposable, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public Vallavan.Graph.CodeGraphDetail detail;
      internal CancellationSetupStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, Vallavan.Graph.CodeGraphDetail detail)
      {
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
          this.detail = detail;
      }
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(
        System.IDisposable _arg16) {
      // Reads the cancellation token of the current async run so the next step receives it.
      var a = Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
        new BindCancellationStep(@this, reply, progress, detail, a)); }
  }
  
  [Serializable]
  internal sealed partial class UsingDisposableStep : Microsoft.FSharp.Core.FSharpFunc<System.IDisposable, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public Vallavan.Graph.CodeGraphDetail detail;
      internal UsingDisposableStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, Vallavan.Graph.CodeGraphDetail detail)
      {
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
          this.detail = detail;
      }
    /// <summary>
    /// Using disposes the cancel registration when the rest of the chain finishes, fails or is
    /// cancelled. After that, cancellation no longer triggers CancelHandler.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(
        System.IDisposable a) => Microsoft.FSharp.Core.ExtraTopLevelOperators.
      DefaultAsyncBuilder.Using(a, new CancellationSetupStep(@this, reply, progress, detail)); }
  
  [Serializable]
  internal sealed partial class BindDisposableStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public Vallavan.Graph.CodeGraphDetail detail;
      internal BindDisposableStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, Vallavan.Graph.CodeGraphDetail detail, Microsoft.FSharp.Control.FSharpAsync<System.IDisposable> computation)
      {
          this.computation = computation;
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
          this.detail = detail;
      }
    [System.Diagnostics.DebuggerBrowsable(
   System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<System.IDisposable> computation;
    /// <summary>
    /// Waits for the OnCancel registration and hands it to UsingDisposableStep.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) =>
      Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt,
        computation,
        new UsingDisposableStep(@this, reply, progress, detail)); }
  
  [Serializable]
  internal sealed partial class CancelHandler : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
      internal CancelHandler(Vallavan.Graph.Server.GraphServerService @this, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress)
      {
          this.@this = @this;
          this.progress = progress;
      }
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
      // Passing null for the option means None: no exception is supplied, in contrast to
      // FailureReplyState.
      var a = App.Comparison.GraphServerMessageOps.StartAsync(@this, progress, null);
      // Started separately with the default token, because a cancelled run cannot continue itself;
      // this call does not wait for StartAsync.
      Microsoft.FSharp.Control.FSharpAsync.Start(a, null);
      return null; }
  }
  
  [Serializable]
  internal sealed partial class ProvisioningStep : Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public Vallavan.Graph.CodeGraphDetail detail;
      internal ProvisioningStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, Vallavan.Graph.CodeGraphDetail detail)
      {
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
          this.detail = detail;
      }
    /// <summary>
    /// Moves the service into Provisioning and begins building the activation data, the first of
    /// three awaited phases.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(
        System.Threading.CancellationToken _arg17) {
      // Set before any slow work, so observers see Provisioning for the whole of activation data
      // and configuration; the status changes to Activating only in ConfigurationStep.
      @this.status.Set(Vallavan.Graph.CodeGraphStatus.Provisioning, null, null);
      // Adapts translator progress to the caller's sink; System.Progress posts each report through
      // the synchronization context captured here, or the thread pool if there is none.
      var a =
        new System.Progress<
            Vallavan.Graph.WorkspaceCodeGraphTranslatorProgress>(
          
          new ProvisioningProgressReporter(progress).Invoke);
      // Built now but used by createConfigurationAsync in ActivationDataStep, so configuration
      // reports are tagged as a provisioning case.
      var b = new System.Progress<Vallavan.Basis.ProgressInfo>(new ProvisioningInfoReporter(progress).
       Invoke);
      // Uses the service's id, options, counter and logger together with the requested detail, and
      // reports through the translator adapter.
      var c = Vallavan.Graph.Server.GraphServerUtils.createActivationDataAsync(
        @this.serviceId, detail, @this.options, @this.counter, a, @this.logger);
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
        new BindActivationDataStep(@this, reply, progress, b, c)); }
  }
  
  [Serializable]
  internal sealed partial class BindCancellationStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public Vallavan.Graph.CodeGraphDetail detail;
      internal BindCancellationStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, Vallavan.Graph.CodeGraphDetail detail, Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> computation)
      {
          this.computation = computation;
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
          this.detail = detail;
      }
    [System.Diagnostics.DebuggerBrowsable(
   System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> computation;
    /// <summary>
    /// Waits for the cancellation token, then continues with ProvisioningStep.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) =>
      Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt,
        computation,
        new ProvisioningStep(@this, reply, progress, detail)); }
  
  /// <summary>
  /// Wraps each translator progress value as the NewProvisioning1 case before it reaches the
  /// caller's sink.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]internal sealed class ProvisioningProgressReporter {
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public ProvisioningProgressReporter(System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo>
        progress) { this.progress = progress; }
    
    internal void Invoke(Vallavan.Graph.WorkspaceCodeGraphTranslatorProgress x)
        =>
      progress.Report(
        Vallavan.Graph.CodeGraphStartProgressInfo.NewProvisioning1(x)); }
  
  /// <summary>
  /// Wraps general progress info as the NewProvisioning2 case; used during the configuration phase.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]internal sealed class ProvisioningInfoReporter {
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public ProvisioningInfoReporter(System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo>
        progress) { this.progress = progress; }
    
    internal void Invoke(Vallavan.Basis.ProgressInfo x) =>
      progress.Report(
        Vallavan.Graph.CodeGraphStartProgressInfo.NewProvisioning2(x)); }
  
  [Serializable]
  internal sealed partial class ActivationDataStep : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Graph.Server.GraphServerServiceActivationData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public System.Progress<Vallavan.Basis.ProgressInfo> configProgress;
      internal ActivationDataStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, System.Progress<Vallavan.Basis.ProgressInfo> configProgress)
      {
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
          this.configProgress = configProgress;
      }
    /// <summary>
    /// Receives the activation data, records it on the service and starts building the
    /// configuration from it.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(
        Vallavan.Graph.Server.GraphServerServiceActivationData
          newActivationData) {
      // Stored before configuration starts, so the service holds the activation data even if the
      // configuration phase then fails.
      @this.activationData = Microsoft.FSharp.Core.FSharpOption<
          Vallavan.Graph.Server.GraphServerServiceActivationData>.Some(
        newActivationData);
      // Configuration depends on the backing startup data from this activation and on the loader's
      // Java runtime settings from the options.
      var a = Vallavan.Graph.Server.GraphServerUtils.createConfigurationAsync(
        @this.serviceId, newActivationData.BackingStartupData, @this.options.LoaderJavaRuntimeSettings,
        configProgress, @this.logger);
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
        new BindConfigurationStep(@this, reply, progress, a)); }
  }
  
  [Serializable]
  internal sealed partial class BindActivationDataStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public System.Progress<Vallavan.Basis.ProgressInfo> configProgress;
      internal BindActivationDataStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, System.Progress<Vallavan.Basis.ProgressInfo> configProgress, Microsoft.FSharp.Control.FSharpAsync<Vallavan.Graph.Server.GraphServerServiceActivationData> computation)
      {
          this.computation = computation;
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
          this.configProgress = configProgress;
      }
    [System.Diagnostics.DebuggerBrowsable(
   System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<
      Vallavan.Graph.Server.GraphServerServiceActivationData> computation;
    /// <summary>
    /// Waits for the activation data and passes it, with the configuration progress adapter, to
    /// ActivationDataStep.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      =>
      Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt,
        computation,
        new ActivationDataStep(@this, reply, progress, configProgress)); }
  
  [Serializable]
  internal sealed partial class ConfigurationStep : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Graph.Server.GraphServerConfiguration, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
      internal ConfigurationStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress)
      {
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
      }
    /// <summary>
    /// Records the configuration, switches the status to Activating and starts the server process.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(
        Vallavan.Graph.Server.GraphServerConfiguration newConfiguration) {
      // ProcessTokenStep later reads configuration.Value, so this assignment must come first in
      // the chain.
      @this.configuration = Microsoft.FSharp.Core.FSharpOption<
          Vallavan.Graph.Server.GraphServerConfiguration>.Some(
        newConfiguration);
      @this.status.Set(Vallavan.Graph.CodeGraphStatus.Activating, null, null);
      // Progress during activation is tagged as the NewActivating case.
      var a =
        new System.Progress<Vallavan.Basis.ProgressInfo>(
          
          new ActivatingProgressReporter(progress).Invoke);
      // Activation uses the server's Java runtime settings, which are separate from the loader
      // settings used for configuration.
      var b = Vallavan.Graph.Server.GraphServerUtils.activateAsync(
        newConfiguration, @this.options.ServerJavaRuntimeSettings, a, @this.logger);
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(
        new BindProcessTokenStep(@this, reply, b)); }
  }
  
  [Serializable]
  internal sealed partial class BindConfigurationStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
      internal BindConfigurationStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress, Microsoft.FSharp.Control.FSharpAsync<Vallavan.Graph.Server.GraphServerConfiguration> computation)
      {
          this.computation = computation;
          this.@this = @this;
          this.reply = reply;
          this.progress = progress;
      }
    [System.Diagnostics.DebuggerBrowsable(
   System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<
      Vallavan.Graph.Server.GraphServerConfiguration> computation;
    /// <summary>
    /// Waits for the configuration, then continues with ConfigurationStep.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      =>
      Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt,
        computation,
        new ConfigurationStep(@this, reply, progress)); }
  
  /// <summary>
  /// Wraps progress info as the NewActivating case before it is reported to the caller.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]internal sealed class ActivatingProgressReporter {
    public System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo> progress;
    public ActivatingProgressReporter(System.IProgress<Vallavan.Graph.CodeGraphStartProgressInfo>
        progress) { this.progress = progress; }
    
    internal void Invoke(Vallavan.Basis.ProgressInfo x) =>
      progress.Report(
        Vallavan.Graph.CodeGraphStartProgressInfo.NewActivating(x)); }
  
  [Serializable]
  internal sealed partial class ProcessTokenStep : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.ProcessToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
      internal ProcessTokenStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply)
      {
          this.@this = @this;
          this.reply = reply;
      }
    /// <summary>
    /// Last step of a successful start: stores the server process token, builds both HTTP clients
    /// from the stored configuration, marks the service Active and answers the reply.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(
        Vallavan.Basis.ProcessToken newProcessToken) {
      @this.serverProcessToken = Microsoft.FSharp.Core.FSharpOption<
          Vallavan.Basis.ProcessToken>.Some(
        newProcessToken);
      // The query endpoint is resolved with standard relative URI rules against ServerUri. With a
      // base path ending in a slash, the dataset name plus /query is appended; without the slash,
      // the last segment of the base path is replaced.
      var a =
        new Vallavan.Graph.Server.SparqlHttpClient(
          new System.Uri(@this.configuration.Value.ServerUri,
            @this.configuration.Value.datasetName + "/query"), @this.logger);
      @this.sparqlClient =
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Graph.Server.SparqlHttpClient
          >.Some(a);
      // A dedicated HttpClient with a 10 minute (600 second) timeout, passed to GraphHttpClient
      // along with the server URI and dataset name.
      var b = new System.Net.Http.HttpClient(){Timeout = System.TimeSpan.FromMinutes(10.0)}; var
         c =
        new Vallavan.Graph.Server.GraphServerInfo(
          @this.configuration.Value.ServerUri,
          @this.configuration.Value.datasetName); var
       d =
        new Vallavan.Graph.Server.GraphHttpClient(b, c, @this.logger);
      @this.graphClient =
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Graph.Server.GraphHttpClient
          >.Some(d);
      // Active is set only after both clients are stored, so code that sees Active finds them
      // present.
      @this.status.Set(Vallavan.Graph.CodeGraphStatus.Active, null, null);
      // The reply succeeds only here; every earlier failure goes to one of the failure handlers
      // instead.
      reply.Ok(null);
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.
        Zero(); }
  }
  
  [Serializable]
  internal sealed partial class BindProcessTokenStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
      internal BindProcessTokenStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, Microsoft.FSharp.Control.FSharpAsync<Vallavan.Basis.ProcessToken> computation)
      {
          this.computation = computation;
          this.@this = @this;
          this.reply = reply;
      }
    [System.Diagnostics.DebuggerBrowsable(
   System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Vallavan.Basis.ProcessToken>
        computation;
    /// <summary>
    /// Waits for the process token from activation, then continues with ProcessTokenStep.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) =>
      Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt,
        computation,
        new ProcessTokenStep(@this, reply)); }
  
  /// <summary>
  /// Completes an activation at once with unit; one shared instance serves every use because it
  /// holds no state.
  /// </summary>
  [Serializable]
  internal sealed class CompletedStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompletedStep() {  }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) =>
      Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.
       Success(ctxt, null); 
    
    internal static readonly CompletedStep Instance = new CompletedStep(); }
  
  [Serializable]
  internal sealed class UnitToAsyncStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal UnitToAsyncStep() {  }
    
    /// <summary>
    /// Ignores its unit input and returns an async that finishes at once with unit.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(
        Microsoft.FSharp.Core.Unit _arg22) =>
      Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(CompletedStep.Instance); 
    
    internal static readonly UnitToAsyncStep Instance = new UnitToAsyncStep(); }
  
  /// <summary>
  /// Runs a unit async and then continues with UnitToAsyncStep, so the whole finishes with unit
  /// after the computation does.
  /// </summary>
  [Serializable]
  internal sealed class ZeroBindStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(
   System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
        computation;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ZeroBindStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.
      Unit> computation) { this.computation = computation; }
    
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) =>
      Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt,
        computation,
        UnitToAsyncStep.Instance); }
  
  [Serializable]
  internal sealed partial class FailureHandler : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
      internal FailureHandler(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply)
      {
          this.@this = @this;
          this.reply = reply;
      }
    /// <summary>
    /// Turns a failure of the guarded computation into a failed reply and, unless the status
    /// precondition was what failed, a Failed status.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(
        System.Exception x) {
      var a = (object) x as Vallavan.Graph.CodeGraphServiceStatusAssertionException;
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> d;
      if (a != null) {
        var b = a;
        // A status assertion leaves the status as it is, because the start was refused on the
        // basis of that status.
        reply.Fail((System.Exception) b);
        d = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.
          Zero(); }
      else {
        var c = x;
        reply.Fail(c);
        // Records the exception with the Failed status, so the cause is kept with the state
        // change.
        @this.status.Set(Vallavan.Graph.CodeGraphStatus.Failed,
          Microsoft.FSharp.Core.FSharpOption<System.Exception>.Some(c), null);
        d = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.
          Zero(); }
      // Both branches return Some, so no caught exception is rethrown past this handler.
      return
        Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<
          Microsoft.FSharp.Core.Unit>>.Some(d); }
  }
  
  [Serializable]
  internal sealed partial class TryWithFailureStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
    public Vallavan.Graph.Server.GraphServerService @this;
    public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
      internal TryWithFailureStep(Vallavan.Graph.Server.GraphServerService @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
      {
          this.computation = computation;
          this.@this = @this;
          this.reply = reply;
      }
    [System.Diagnostics.DebuggerBrowsable(
   System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
        computation;
    /// <summary>
    /// Runs the computation and sends any exception it throws to a FailureHandler holding the same
    /// service and reply.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) =>
      Microsoft.FSharp.Control.AsyncPrimitives.TryWith(ctxt,
        computation,
        new FailureHandler(@this, reply)); }
}
