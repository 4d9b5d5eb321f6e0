/*
 * Builds the asynchronous handling of one get-or-add package request, along with small
 * unit-returning and stop steps. LoadPackageFromActivity wraps a delayed GetOrAddPackageStep in
 * TryLoadPackageAsync, whose try-with sends failures to PackageLoadFailureHandler.
 * AddPackageDirectoryAsync then either answers from packageAgentsByFilePath or chains an optional
 * manifest read, with a compensation step that disposes the stream, ahead of the delayed
 * NewPackageAgentStep. The module ref is the only state shared between those steps. Stateless
 * closures keep one static instance each.
 */
namespace PackageCacheAsync {
  internal static partial class PackageCacheAgentClosures  {
    [global::System.Serializable]
    internal sealed partial class StopAgentBinding : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Passed, together with agentKey and agent, to AwaitAgentCompletion; Invoke reads none of
      /// the three itself.
      /// </summary>
      public global::Vallavan.Workspace.PackageCacheAgent @this;

      public global::Vallavan.FileSystem.FilePath agentKey;

      public global::Vallavan.Workspace.IPackageCacheModuleAgent agent;

      /// <summary>
      /// The step that is bound first; if it throws, Bind sends the error to ctxt and
      /// AwaitAgentCompletion is never invoked.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

      /// <summary>
      /// Runs the given computation first, and only afterwards waits for the stopped agent to
      /// complete.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        // The continuation object is created here, before computation runs, but it is invoked only
        // with computation's unit result.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new PackageCacheAgentClosures.AwaitAgentCompletion(@this, agentKey, agent));
      }
    }

    [global::System.Serializable]
    internal sealed partial class StopAgentAndReply : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;

      /// <summary>
      /// Answered with Ok and unit once state has been written.
      /// </summary>
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;

      /// <summary>
      /// The cache is marked Stopped before the reply is sent, so a caller that resumes on the
      /// reply already sees the stopped state.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        @this.state = global::Vallavan.Workspace.PackageCacheAgentState.Stopped;
        reply.Ok((global::Microsoft.FSharp.Core.Unit)null);
        // Zero is an already complete unit async, so this step does no more work.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    /// <summary>
    /// Completes immediately with unit; one shared instance serves every use because it holds no
    /// state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedAsyncUnit : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// A single shared instance; the class has no fields, so there is no per-use data to keep
      /// apart.
      /// </summary>
      internal static readonly PackageCacheAgentClosures.CompletedAsyncUnit CompletedUnitInstance = new PackageCacheAgentClosures.CompletedAsyncUnit();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal CompletedAsyncUnit() { }

      /// <summary>
      /// Passes unit straight to ctxt's success continuation without doing any work.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (global::Microsoft.FSharp.Core.Unit)null);
      }
    }

    /// <summary>
    /// Ignores its unit argument and wraps the shared CompletedAsyncUnit body with MakeAsync, so
    /// every call yields an async that completes with unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedAsyncUnitFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      internal static readonly PackageCacheAgentClosures.CompletedAsyncUnitFactory CompletedUnitFactoryInstance = new PackageCacheAgentClosures.CompletedAsyncUnitFactory();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal CompletedAsyncUnitFactory() { }

      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitArg) {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)PackageCacheAgentClosures.CompletedAsyncUnit.CompletedUnitInstance);
      }
    }

    /// <summary>
    /// Runs the computation and then completes with unit, discarding nothing since both are unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ThenCompleteAsyncUnit : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Runs before the trailing completed unit step.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ThenCompleteAsyncUnit(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
        this.computation = computation;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        // The computation's unit result is discarded and a completed async follows, so the net
        // effect is computation plus one more bind; a failure in computation skips the factory.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)PackageCacheAgentClosures.CompletedAsyncUnitFactory.CompletedUnitFactoryInstance);
      }
    }

    /// <summary>
    /// Has the same body as CompletedAsyncUnit, under its own static instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnUnitAsync2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      internal static readonly PackageCacheAgentClosures.ReturnUnitAsync2 ReturnUnitInstance = new PackageCacheAgentClosures.ReturnUnitAsync2();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReturnUnitAsync2() { }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (global::Microsoft.FSharp.Core.Unit)null);
      }
    }

    /// <summary>
    /// Has the same shape as CompletedAsyncUnitFactory, wrapping ReturnUnitInstance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnUnitAsyncFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      internal static readonly PackageCacheAgentClosures.ReturnUnitAsyncFactory ReturnUnitFactoryInstance = new PackageCacheAgentClosures.ReturnUnitAsyncFactory();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReturnUnitAsyncFactory() { }

      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitArg) {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)PackageCacheAgentClosures.ReturnUnitAsync2.ReturnUnitInstance);
      }
    }

    /// <summary>
    /// Has the same shape as ThenCompleteAsyncUnit, continuing through ReturnUnitAsyncFactory.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ThenReturnUnitAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ThenReturnUnitAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
        this.computation = computation;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)PackageCacheAgentClosures.ReturnUnitAsyncFactory.ReturnUnitFactoryInstance);
      }
    }

    [global::System.Serializable]
    internal sealed partial class PackageLoadFailureHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;

      public global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent> reply;

      public global::Vallavan.FileSystem.IFileAccessor packageAccessor;

      /// <summary>
      /// The span that SetError marks; this handler records on it and does not end it.
      /// </summary>
      public global::System.Diagnostics.Activity handleSpan;

      /// <summary>
      /// Records the exception on the span, logs it with the agent descriptor and the package
      /// path's name, then fails the reply so the caller is not left waiting. Returning Some marks
      /// the exception as handled, so the agent continues with a completed unit computation.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception ex) {
        Vallavan.Basis.Typex_OTel.SetError(handleSpan, ex);
        global::Serilog.ILogger logger = @this.options.agentLogger;
        global::System.Exception ex2 = ex;
        // {agent:l} is filled from agentDescriptor and written as literal text, and {path} gets
        // packageAccessor.Path.Name, in the array order below.
        string text = "{agent:l} failed to get or add package from {path}.";
        // The array is filled in placeholder order, so swapping the two entries would swap the
        // values in the log.
        object[] array = new object[2];
        array[0] = @this.agentDescriptor;
        object[] array2 = array;
        int num = 1;
        string name = packageAccessor.Path.Name;
        array2[num] = name;
        Vallavan.Basis.Typex_ILogger.LogErrorSafely(logger, ex2, text, array);
        // The reply is failed only after logging, so the log entry exists by the time the caller
        // observes the failure.
        reply.Fail(ex);
        // Returning None instead would let ex propagate past this try-with.
        return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
      }
    }

    [global::System.Serializable]
    internal sealed partial class TryLoadPackageAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;

      public global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent> reply;

      public global::Vallavan.FileSystem.IFileAccessor packageAccessor;

      public global::System.Diagnostics.Activity handleSpan;

      /// <summary>
      /// The delayed GetOrAddPackageStep from LoadPackageFromActivity; because it is delayed,
      /// exceptions from AddPackageDirectoryAsync's eager setup also reach the handler.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

      /// <summary>
      /// A new handler is built from this closure's current fields on every invocation.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        // Any exception thrown by the get-or-add computation is routed to
        // PackageLoadFailureHandler instead of escaping the agent loop.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)new PackageCacheAgentClosures.PackageLoadFailureHandler(@this, reply, packageAccessor, handleSpan));
      }
    }

    [global::System.Serializable]
    internal sealed partial class LoadPackageFromActivity : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;

      /// <summary>
      /// null means None, and then GetOrAddPackageStep appends no signature to the folder name.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature> signatureOpt;

      public global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent> reply;

      public global::Vallavan.FileSystem.IFileAccessor packageAccessor;

      /// <summary>
      /// When Some, AddPackageDirectoryAsync neither opens the package nor reads its manifest.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module> moduleDefinitionOpt;

      /// <summary>
      /// Builds the handling for one get-or-add request under the given span. The body is delayed
      /// so its work, and any exception from it, happens inside the try-with and not while the
      /// chain is being built.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Diagnostics.Activity handleSpan) {
        // Nothing from the request is read yet: GetOrAddPackageStep computes the folder path only
        // when this delayed async starts.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new PackageCacheAgentClosures.GetOrAddPackageStep(@this, signatureOpt, reply, packageAccessor, moduleDefinitionOpt));
        // The same reply, accessor and span go to the try-with, so the handler fails the very
        // reply that the body would have answered.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new PackageCacheAgentClosures.TryLoadPackageAsync(@this, reply, packageAccessor, handleSpan, computation));
      }
    }

    /// <summary>
    /// Returns a computation captured earlier, so a bind continuation resumes into work that was
    /// already built.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnComputation3 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReturnComputation3(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2) {
        this.computation2 = computation2;
      }

      /// <summary>
      /// Ignores the unit and returns the stored async object itself; since F# asyncs are cold,
      /// each run of it repeats its work.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
        return computation2;
      }
    }

    /// <summary>
    /// Runs computation1 to completion, then continues with part2.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SequenceAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;

      /// <summary>
      /// Invoked with unit only after computation1 succeeds; an exception from computation1 skips
      /// it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SequenceAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
      }
    }

    /// <summary>
    /// Has the same body as CompletedAsyncUnit, under its own static instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SucceedAsyncUnit : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      internal static readonly PackageCacheAgentClosures.SucceedAsyncUnit SucceedUnitInstance = new PackageCacheAgentClosures.SucceedAsyncUnit();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SucceedAsyncUnit() { }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (global::Microsoft.FSharp.Core.Unit)null);
      }
    }

    /// <summary>
    /// Has the same shape as CompletedAsyncUnitFactory, wrapping SucceedUnitInstance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SucceedAsyncUnitFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      internal static readonly PackageCacheAgentClosures.SucceedAsyncUnitFactory SucceedUnitFactoryInstance = new PackageCacheAgentClosures.SucceedAsyncUnitFactory();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SucceedAsyncUnitFactory() { }

      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitArg) {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)PackageCacheAgentClosures.SucceedAsyncUnit.SucceedUnitInstance);
      }
    }

    /// <summary>
    /// Has the same shape as ThenCompleteAsyncUnit, continuing through SucceedAsyncUnitFactory.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ThenSucceedAsyncUnit : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ThenSucceedAsyncUnit(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
        this.computation = computation;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)PackageCacheAgentClosures.SucceedAsyncUnitFactory.SucceedUnitFactoryInstance);
      }
    }

    /// <summary>
    /// Finds or adds the agent for one package directory and answers the reply with it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddPackageDirectoryAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;

      public global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent> reply;

      public global::Vallavan.FileSystem.IFileAccessor packageAccessor;

      public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module> moduleDefinitionOpt;

      /// <summary>
      /// Holds the same option as GetOrAddPackageStep's signatureOpt; it goes to
      /// NewPackageAgentStep, while pathToPackageDirectory already has it appended.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature> signature;

      /// <summary>
      /// packages/&lt;last name&gt;, with any signature appended, as computed by
      /// GetOrAddPackageStep.
      /// </summary>
      public global::Vallavan.FileSystem.FilePath pathToPackageDirectory;

      /// <summary>
      /// Everything before the returned async runs synchronously during Invoke: the registry
      /// lookup, the temp directory, the restricted provider and, when needed, opening the stream.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        // A package already registered under the directory's last name is reused: the reply gets
        // the existing agent and nothing is created, scratch-prepared or read. The lookup key is
        // LastNameAsPath, not the full path, so two directories sharing a last name resolve to the
        // same entry.
        if (@this.packageAgentsByFilePath.ContainsKey(pathToPackageDirectory.LastNameAsPath)) {
          // Answered with Ok and the existing agent, and this path touches the reply no further.
          reply.Ok(@this.packageAgentsByFilePath[pathToPackageDirectory.LastNameAsPath]);
          // Zero ends this request with no further step.
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        // Only the directory's Name is logged, not a full path.
        @this.options.agentLogger.Debug<string>("Path to package directory to add: {path}.", pathToPackageDirectory.Name);
        // A "temp" folder under the package directory is prepared before any manifest work.
        global::Vallavan.FileSystem.FilePath path = pathToPackageDirectory.Combine(new global::System.String[]{"temp"});
        // Because this runs while the chain is being built, the temp folder exists even if the
        // later manifest read fails.
        global::Vallavan.FileSystem.Typex_IFileProvider.EnsureDirectory(@this.options.cacheFiles, path, ".");
        global::Vallavan.FileSystem.IFileProvider fileLoadingProvider;
        global::Vallavan.FileSystem.IFileProvider dbr = @this.options.cacheFiles;
        // Files for the new agent are served through a provider restricted to the package
        // directory.
        fileLoadingProvider = (global::Vallavan.FileSystem.IFileProvider)new global::Vallavan.FileSystem.PathRestrictedFileProvider(dbr, pathToPackageDirectory);
        // The module definition is held in a mutable ref so the manifest-reading step can fill it
        // in and the agent-creation step, built before that read runs, can see the result.
        global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module>> fSharpRef = new global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module>>(moduleDefinitionOpt);
        // Holds either the guarded manifest read or an empty step; both complete with unit.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> obj;
        // Only when no module definition was supplied is the package stream opened and its
        // manifest read. A supplied definition skips the read entirely and the chain goes straight
        // to creating the agent.
        if (fSharpRef.contents == null) {
          // The stream is opened here, eagerly, while the async chain is still being built, so it
          // is already open before any step of that chain runs.
          global::System.IO.Stream stream = packageAccessor.OpenRead();
          // Progress reports from manifest extraction go to a handler that discards them; only the
          // returned module or exception matters here.
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::System.String>, global::System.Exception>> computation = global::Vallavan.Workspace.Package.extractPackageManifestFromStreamAsync(stream, global::App.PackageCacheMessages.PackageCacheMessageOps.GetDiscardAsyncHandler<global::Vallavan.Workspace.PackageProcessingStatus>());
          // The extraction yields either a module paired with a string or an exception;
          // BindModuleDefinition is given that computation and the ref.
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2 = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new PackageCacheAgentClosures.BindModuleDefinition(fSharpRef, computation));
          // Delay means the stream is disposed only when this compensation runs, not here where it
          // is built.
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation3 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new PackageCacheAgentClosures.OpenPackageStream(stream));
          // The manifest read is paired with a compensation step that holds the opened stream, so
          // that step is reached whether the read finishes or throws.
          obj = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new PackageCacheAgentClosures.WithCompensation(computation2, computation3));
        }
        else {
          // With a supplied definition the first half is empty, and the ref already holds the
          // supplied module when agent creation reads it.
          obj = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation4 = obj;
        // Creating the agent is delayed, so it reads the ref only after the manifest step has
        // finished and sees the module that step stored, or the value supplied up front.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation5 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new PackageCacheAgentClosures.NewPackageAgentStep(@this, reply, packageAccessor, signature, pathToPackageDirectory, fileLoadingProvider, fSharpRef));
        // The thunk returns computation5 itself, so the delayed agent creation becomes the second
        // half of the sequence.
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part = new PackageCacheAgentClosures.ReturnComputationThunk(computation5);
        // Order matters: the optional manifest read must complete before the agent-creation step
        // is started, otherwise the ref would still hold the value it was created with.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new PackageCacheAgentClosures.SequenceAsyncSecond(computation4, part));
      }
    }

    /// <summary>
    /// Behaves the same as ReturnComputation3: it ignores the unit and returns its stored async.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnComputationThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReturnComputationThunk(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2) {
        this.computation2 = computation2;
      }

      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
        return computation2;
      }
    }

    /// <summary>
    /// Same shape as SequenceAsync: computation1 finishes before part2 is invoked.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SequenceAsyncSecond : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;

      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SequenceAsyncSecond(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
      }
    }

    /// <summary>
    /// Has the same body as CompletedAsyncUnit, under its own static instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SucceedWithUnit : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      internal static readonly PackageCacheAgentClosures.SucceedWithUnit SucceedWithUnitInstance = new PackageCacheAgentClosures.SucceedWithUnit();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SucceedWithUnit() { }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (global::Microsoft.FSharp.Core.Unit)null);
      }
    }

    /// <summary>
    /// Invoking it disposes the captured stream rather than opening one; it is the compensation
    /// step paired with the manifest read.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OpenPackageStream : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::System.IO.Stream stream;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal OpenPackageStream(global::System.IO.Stream stream) {
        this.stream = stream;
      }
      /// <summary>
      /// A null stream is skipped, and Zero makes this a completed unit step.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) { stream?.Dispose(); return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
    }

    [global::System.Serializable]
    internal sealed partial class ChoiceResultHandler<TResult, TError, TCancel> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
      where TError : global::System.Exception {
      /// <summary>
      /// A three-way choice holding a TResult, a TError or a TCancel.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;

      /// <summary>
      /// Accepts a TResult, the first case of compResult.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<TResult, global::Microsoft.FSharp.Core.Unit> tupledArg0;

      /// <summary>
      /// Accepts any Exception, so it also accepts TError, which is constrained to Exception.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1;

      /// <summary>
      /// Accepts a TCancel, the third case of compResult.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit> tupledArg2;
    }
  }
}
