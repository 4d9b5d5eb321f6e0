/*
 * Turns the package cache agent's progress and startup work into F# async closures. Each closure
 * captures the agent as @this and reads or writes its fields directly. A progress notification
 * first updates the agent's extraction and symbol-partition progress fields at once, then returns
 * an async that publishes a ProcessingPackage work state. Directory processing builds the path of
 * the package commit file and starts loading it inside a try-with, which turns any exception into
 * a Failed(Unknown) work state. The completion handlers run a compensation async, such as
 * disposing a stream, and hand the main result and the compensation outcome to
 * CompensationDispatch with the onNext, onError and onCancel callbacks. Small stateless singletons
 * supply a unit async that succeeds at once, used to end bind chains.
 */
using System;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace PackageCacheAsync {
  static partial class AsyncClosures {
    internal sealed partial class ProgressUpdateClosure : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// The progress fields change while Invoke runs, before the returned async starts. Publishing
      /// the work state is delayed until the async runs. An async that is built but never started
      /// still leaves the fields updated.
      /// </summary>
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
        {
          // Picks the branch from the union case tag of the processing status. Every branch
          // returns the same Zero-then-ProcessingPackageStateUpdate async, so branches differ only
          // in which agent fields they change first.
          switch (status.Tag) {
            // Tag 0 leaves both progress fields untouched and only publishes the status.
            case 0: {
              // Delay wraps the state update, so updateWorkStateAsync is called only when the
              // sequenced workflow reaches it. It is not called while this switch runs.
              return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new SequenceThenWorkflow(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(), new ConstantComputationFunc(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new ProcessingPackageStateUpdate(this.@this, status)))));
            }
            // Tag 1, like tag 0, changes no progress field.
            case 1: {
              var zero = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new SequenceThenWorkflow(zero, new ConstantComputationFunc(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new ProcessingPackageStateUpdate(this.@this, status)))));
            }
            // The tag 2 branch handles ExtractingPackageFiles, whose item carries the total file
            // count.
            case 2:
            default: {
              // Extraction progress restarts at zero done with a known total. For example, a
              // status with item 12 gives ProgressIndex(0, ValueSome 12). The count is cast to
              // uint before it is wrapped.
              this.@this.packageExtractionProgress = new Vallavan.Basis.ProgressIndex(0u, Microsoft.FSharp.Core.FSharpValueOption<uint>.NewValueSome((uint)((Vallavan.Workspace.PackageCacheProcessingStatus.ExtractingPackageFiles)status).item));
              var zero = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new SequenceThenWorkflow(zero, new ConstantComputationFunc(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new ProcessingPackageStateUpdate(this.@this, status)))));
            }
            // Tag 3, ExtractingPackageFile, carries a ready-made ProgressIndex in item2.
            case 3: {
              // The index from the status replaces the stored extraction progress as it is;
              // nothing is added to the old value.
              this.@this.packageExtractionProgress = ((Vallavan.Workspace.PackageCacheProcessingStatus.ExtractingPackageFile)status).item2;
              var zero = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new SequenceThenWorkflow(zero, new ConstantComputationFunc(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new ProcessingPackageStateUpdate(this.@this, status)))));
            }
            // Tag 4, PartitioningSymbolFile, is the only case that sets symbol partition progress
            // from None to Some.
            case 4: {
              // Symbol progress stays ValueNone until the first partitioning status arrives. After
              // that it holds the latest item2 index.
              this.@this.symbolPartitionProgress = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.ProgressIndex>.NewValueSome(((Vallavan.Workspace.PackageCacheProcessingStatus.PartitioningSymbolFile)status).item2);
              var zero = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new SequenceThenWorkflow(zero, new ConstantComputationFunc(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new ProcessingPackageStateUpdate(this.@this, status)))));
            }
            // Tag 5 closes out both progress values, whatever state they reached.
            case 5: {
              // Extraction progress is always marked Completed, even if no extraction status was
              // seen before.
              this.@this.packageExtractionProgress = this.@this.packageExtractionProgress.Completed;
              // Symbol progress is completed only if it was ever started. A package with no
              // partitioning status keeps ValueNone, so no completed value is made up for it.
              this.@this.symbolPartitionProgress = this.@this.symbolPartitionProgress.IsSome ? Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.ProgressIndex>.NewValueSome(this.@this.symbolPartitionProgress.Value.Completed) : Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.ProgressIndex>.ValueNone;
              var zero = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new SequenceThenWorkflow(zero, new ConstantComputationFunc(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new ProcessingPackageStateUpdate(this.@this, status)))));
            }
          }
        }
      }
    }
    /// <summary>
    /// Continuation that ends an async at once with unit and takes no other step.
    /// </summary>
    internal sealed class SuccessContinuation2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SuccessContinuation2() {
      }
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
        // A null result is the unit value here, so the activation succeeds with no payload.
        return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }
      /// <summary>
      /// The class holds no state, so one shared instance serves every use.
      /// </summary>
      internal static readonly AsyncClosures.SuccessContinuation2 Instance = new AsyncClosures.SuccessContinuation2();
    }
    /// <summary>
    /// Factory for an async that succeeds immediately. It serves as the second half of a bind whose
    /// first result is ignored.
    /// </summary>
    internal sealed class ZeroAsyncFactory2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ZeroAsyncFactory2() {
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
        // Wraps the shared success continuation, so each call yields a new async that does nothing
        // but succeed.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(AsyncClosures.SuccessContinuation2.Instance);
      }
      internal static readonly AsyncClosures.ZeroAsyncFactory2 Instance = new AsyncClosures.ZeroAsyncFactory2();
    }
    /// <summary>
    /// Runs one unit computation and then finishes with unit. Its success value is dropped, while
    /// its exceptions and cancellation still go to the caller's activation.
    /// </summary>
    internal sealed class BindComputation2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal BindComputation2(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation) {
        this.computation = computation;
      }
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
        // Bind runs the computation and, once it succeeds, starts the zero async. A failure skips
        // the zero async and goes to the error path of ctxt.
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, AsyncClosures.ZeroAsyncFactory2.Instance);
      }
    }
    internal sealed partial class ProcessingPackageStateUpdate : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// The agent whose updateWorkStateAsync receives the new state.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Vallavan.Workspace.PackageCacheModuleAgent @this;
      /// <summary>
      /// The status that is wrapped into the ProcessingPackage work state. It is the same value the
      /// switch above branched on.
      /// </summary>
      public Vallavan.Workspace.PackageCacheProcessingStatus status;
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
        // Publishes ProcessingPackage(status) through the agent and binds the result to a unit
        // completion. The caller sees only completion or failure of the update.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindComputation2(this.@this.updateWorkStateAsync(Vallavan.Workspace.PackageCacheModuleAgentState.NewProcessingPackage(status))));
      }
    }
    internal sealed partial class UnknownFailureHandler : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>> {
      /// <summary>
      /// The agent whose work state is set to Failed when the guarded work throws.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Vallavan.Workspace.PackageCacheModuleAgent @this;
      /// <summary>
      /// Returns Some for every exception, so the try-with treats all failures as handled instead
      /// of rethrowing them.
      /// </summary>
      public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(System.Exception ex) {
        // The handler async records Failed(Unknown ex), keeping the original exception.
        // AwaitThenReturnCompleted then wraps the update, so the failure ends in this state change
        // instead of escaping.
        return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AsyncClosures.AwaitThenReturnCompleted(@this.updateWorkStateAsync(Vallavan.Workspace.PackageCacheModuleAgentState.NewFailed(Vallavan.Workspace.PackageCacheModuleAgentFailure.NewUnknown(ex))))));
      }
    }
    internal sealed partial class TryWithComputation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// The agent passed on to the failure handler.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Vallavan.Workspace.PackageCacheModuleAgent @this;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// Runs the guarded computation in the caller's activation. An exception from it, including
      /// one thrown while the delayed body is being built, goes to UnknownFailureHandler.
      /// </summary>
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
        // A new handler is made on each run, so it always refers to this closure's agent.
        return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new UnknownFailureHandler(this.@this));
      }
    }
    internal sealed partial class DirectoryProcessingStart : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// The agent whose options and descriptor the directory step reads.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Vallavan.Workspace.PackageCacheModuleAgent @this;
      /// <summary>
      /// Entry point of directory processing. The whole commit-loading chain runs inside the
      /// try-with.
      /// </summary>
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
        // Delay keeps the logging, path building and accessor creation of LoadCommitFileStep from
        // running until the async starts. This places any exception they throw under the try-with,
        // not in the caller of Invoke.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new TryWithComputation(this.@this, Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new LoadCommitFileStep(this.@this))));
      }
    }
    internal sealed partial class LoadCommitFileStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// The agent supplying the logger, local path, file provider and descriptor.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Vallavan.Workspace.PackageCacheModuleAgent @this;
      /// <summary>
      /// Runs on the first step of the async. It only builds the delayed load and hands it to
      /// ContinueWithLoadedCommit; no file is read here.
      /// </summary>
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
        // The descriptor is logged with the :l format, so Serilog writes it as a raw literal
        // without quotes.
        this.@this.options.Logger.Debug("{agent:l} processing directory", this.@this.agentDescriptor);
        // The commit file always sits directly under the configured local path, under a fixed file
        // name.
        FilePath filePath = this.@this.options.LocalPath.Combine(".prism-commit");
        // The accessor is bound to the configured file provider, so reading goes through that
        // provider and not straight to disk.
        IFileAccessor commitFile = new FileProviderFileAccessor(this.@this.options.FileProvider, filePath);
        this.@this.options.Logger.Debug("{agent:l} loading package commit file", this.@this.agentDescriptor);
        // The load is delayed and produces a Result, so a failed read can come back as Error
        // instead of throwing. LoadCommitFromFile runs only when the continuation starts it.
        var load = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception>>(new LoadCommitFromFile(this.@this, commitFile));
        // ContinueWithLoadedCommit receives the delayed load and runs whatever comes after loading
        // the commit.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new ContinueWithLoadedCommit(this.@this, load));
      }
    }
    /// <summary>
    /// Same behaviour as SuccessContinuation2: it completes the activation with unit.
    /// </summary>
    internal sealed class UnitSuccessContinuation3 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal UnitSuccessContinuation3() {
      }
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
        return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }
      /// <summary>
      /// Stateless, so a single shared instance is used.
      /// </summary>
      internal static readonly AsyncClosures.UnitSuccessContinuation3 Instance = new AsyncClosures.UnitSuccessContinuation3();
    }
    /// <summary>
    /// Compensation that disposes one stream and then completes with unit.
    /// </summary>
    internal sealed class StreamResourceClosure : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// The stream to release. It may be null, in which case nothing is disposed.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.IO.Stream resource;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StreamResourceClosure(System.IO.Stream resource) {
        this.resource = resource;
      }
      /// <summary>
      /// The stream is disposed as soon as Invoke runs, not when the returned Zero async runs.
      /// After that the Zero async only signals completion.
      /// </summary>
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) { resource?.Dispose(); return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
    }
    /// <summary>
    /// Runs when the compensation succeeds. It passes the main computation's result together with a
    /// successful compensation outcome to the three callbacks.
    /// </summary>
    internal sealed class ChoiceSuccessHandler<TOk, TError, TCancel> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
      where TError : System.Exception {
      /// <summary>
      /// Outcome of the main computation: a value, an error, or a cancellation.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpChoice<TOk, TError, TCancel> compResult;
      /// <summary>
      /// Callback for a successful value; tupledArg1 and tupledArg2 are the error and cancellation
      /// callbacks.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<TOk, Microsoft.FSharp.Core.Unit> tupledArg0;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ChoiceSuccessHandler(Microsoft.FSharp.Core.FSharpChoice<TOk, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TOk, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2) {
        this.compResult = compResult;
        this.tupledArg0 = tupledArg0;
        this.tupledArg1 = tupledArg1;
        this.tupledArg2 = tupledArg2;
      }
      /// <summary>
      /// Reports the compensation outcome as Choice1Of3 with unit. DispatchCompensatedResult then
      /// decides which callback fires from the two outcomes together.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
        App.PackageCacheMessages.CompensationDispatch.DispatchCompensatedResult<TOk, TError, TCancel, System.Exception, System.Exception>(this.compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.Exception>.NewChoice1Of3(null), this.tupledArg0, this.tupledArg1, this.tupledArg2);
        // Returns unit as null, since the handler has no result of its own.
        return null;
      }
    }
    /// <summary>
    /// Runs when the compensation itself throws. It carries the same main result and callbacks, so
    /// the compensation failure and the main outcome are dispatched together.
    /// </summary>
    internal sealed class ChoiceExceptionHandler<TOk, TError, TCancel> : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>
      where TError : System.Exception {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpChoice<TOk, TError, TCancel> compResult;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<TOk, Microsoft.FSharp.Core.Unit> tupledArg0;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ChoiceExceptionHandler(Microsoft.FSharp.Core.FSharpChoice<TOk, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TOk, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2) {
        this.compResult = compResult;
        this.tupledArg0 = tupledArg0;
        this.tupledArg1 = tupledArg1;
        this.tupledArg2 = tupledArg2;
      }
      /// <summary>
      /// Receives the exception raised by the compensation.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(System.Exception exn) {
        // The compensation failure is passed as Choice2Of3 next to the unchanged main result. The
        // main result is kept even though cleanup failed.
        App.PackageCacheMessages.CompensationDispatch.DispatchCompensatedResult<TOk, TError, TCancel, System.Exception, System.Exception>(this.compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.Exception>.NewChoice2Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
        return null;
      }
    }
    /// <summary>
    /// Runs when the compensation is cancelled. It forwards the cancellation next to the main
    /// computation's outcome.
    /// </summary>
    internal sealed class ChoiceCancellationHandler<TOk, TError, TCancel> : Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>
      where TError : System.Exception {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpChoice<TOk, TError, TCancel> compResult;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<TOk, Microsoft.FSharp.Core.Unit> tupledArg0;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ChoiceCancellationHandler(Microsoft.FSharp.Core.FSharpChoice<TOk, TError, TCancel> compResult, Microsoft.FSharp.Core.FSharpFunc<TOk, Microsoft.FSharp.Core.Unit> tupledArg0, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> tupledArg1, Microsoft.FSharp.Core.FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> tupledArg2) {
        this.compResult = compResult;
        this.tupledArg0 = tupledArg0;
        this.tupledArg1 = tupledArg1;
        this.tupledArg2 = tupledArg2;
      }
      /// <summary>
      /// Receives the cancellation exception of the compensation.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(System.OperationCanceledException exn) {
        // The cancellation is passed as Choice3Of3. Its type parameter is
        // OperationCanceledException here, where the other two handlers use Exception.
        App.PackageCacheMessages.CompensationDispatch.DispatchCompensatedResult<TOk, TError, TCancel, System.Exception, System.OperationCanceledException>(this.compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.OperationCanceledException>.NewChoice3Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
        return null;
      }
    }
    /// <summary>
    /// Runs when the main computation yields a loaded commit Result. It then starts the
    /// compensation with that value as the main outcome.
    /// </summary>
    internal sealed class ResultCompletionHandler : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception>, Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// Cleanup async run after the main work, for example disposing a stream.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception>, Microsoft.FSharp.Core.Unit> onNext;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ResultCompletionHandler(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception>, Microsoft.FSharp.Core.Unit> onNext, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel) {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }
      /// <summary>
      /// The Result may itself be Error; either way it counts as a normal value of the main
      /// computation, not as an exception.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception> x) {
        // Wraps the result as Choice1Of3 and hands the compensation and the three callbacks to
        // StartCompensatedAsync. The callbacks fire only after the compensation has run.
        App.PackageCacheMessages.CompensationDispatch.StartCompensatedAsync<Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception>, System.Exception, System.OperationCanceledException>(this.compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception>, System.Exception, System.OperationCanceledException>.NewChoice1Of3(x), this.onNext, this.onError, this.onCancel);
        // Returns unit as null; the outcome reaches callers only through the callbacks.
        return null;
      }
    }
    internal sealed partial class ErrorCompletionHandler : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// Cleanup async that is to run when the main computation fails.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception>, Microsoft.FSharp.Core.Unit> onNext;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;
      /// <summary>
      /// Stores the compensation and the same three callbacks as ResultCompletionHandler, so both
      /// handlers finish the loaded commit in the same way.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ErrorCompletionHandler(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpResult<Vallavan.Workspace.PackageCommit, System.Exception>, Microsoft.FSharp.Core.Unit> onNext, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel) {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }
    }
    
  }
}
