/*
 * Builds an IcedTasks cancellable task, in the form of F# resumable code, that walks an array of
 * Guid/DependsOn triples and then produces a JSON-LD RDF result. BuildRdfCode.Invoke assembles the
 * chain of steps. The first step pairs a per-item loop over one array enumerator with a
 * compensation step over that same enumerator. A sequential combinator then runs a delayed step,
 * which calls the shared builder's Build and writes a Success result into the state machine's
 * data. Each step is a small holder object whose Invoke takes the state machine by ref and returns
 * true when it finished without suspending. The builder is shared by the loop's handler and the
 * final step, and Build runs only once the delayed step is reached.
 */
namespace Telemetry {
  internal static partial class ResumableTaskHelpers {
    internal sealed partial class ResourceScope {
      /// <summary>
      /// Pairs one enumerator with a function that turns it into a resumable step. The step is not
      /// built here but each time Invoke runs. BuildRdfCode passes the enumerator it created over
      /// the dependencies array together with the loop function. The same enumerator object also
      /// goes to EnumeratorHolderCode, so the loop and the compensation step act on one shared
      /// cursor.
      /// </summary>
      public ResourceScope(global::System.Collections.Generic.IEnumerator<global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>> resource, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerator<global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>>, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>> body) {
        this.resource = resource;
        this.body = body;
      }
      /// <summary>
      /// Applies body to the stored enumerator and runs the resulting step at once against the
      /// caller's state machine. sm is passed by ref, so whatever the step changes lands in the
      /// caller's struct rather than a copy. The returned bool is the step's own: true means it
      /// finished, false means it suspended and will be resumed through the state machine. Because
      /// body is applied anew on every call, a second Invoke builds a fresh step over the same
      /// enumerator instance, which keeps whatever position earlier steps left it at.
      /// </summary>
      internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
        return body.Invoke(@resource).Invoke(ref sm);
      }
    }
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class EnumeratorHolderCode {
      /// <summary>
      /// Holds the enumerator that BuildRdfCode also gives to ResourceScope. An instance's Invoke
      /// is what BuildRdfCode wraps as the compensation step handed to TryFinallyCode2.
      /// DebuggerBrowsable Never keeps this field, like the other holder fields below, out of
      /// debugger variable views.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>> @resource;
      public EnumeratorHolderCode(global::System.Collections.Generic.IEnumerator<global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>> resource) {
        this.resource = resource;
      }
    }
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class TryFinallyCode2 {
      /// <summary>
      /// The main step of the pair. In BuildRdfCode it is the loop step built from ResourceScope,
      /// and it produces Unit, not a value.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> @body;
      /// <summary>
      /// The step paired with body. In BuildRdfCode it is built from EnumeratorHolderCode over the
      /// same enumerator. Both fields return Unit, so this pair yields no value of its own, and the
      /// RDF result has to come from the step that follows it in SequentialCode.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> @compensation;
      public TryFinallyCode2(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> body, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> compensation) {
        this.body = body;
        this.compensation = compensation;
      }
    }
    /// <summary>
    /// Defers building a result-producing step until the state machine reaches it. The generator is
    /// only stored by the constructor and is first called in Invoke.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DelayedCode {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> @generator;
      public DelayedCode(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator) {
        this.generator = generator;
      }
      /// <summary>
      /// F# represents the unit value as null, so generator.Invoke(null) is how a Unit-taking F#
      /// function is called from C#. The step the generator returns is run at once against the same
      /// state machine, and its completion flag is passed back unchanged. In BuildRdfCode the
      /// generator is BuildResultCode, so builder.Build() runs here, when this step is reached, not
      /// when BuildRdfCode.Invoke assembled the steps. Calling it at assembly time would read the
      /// builder before the loop step in task1 had run.
      /// </summary>
      internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
        return generator.Invoke(null).Invoke(ref sm);
      }
    }
    /// <summary>
    /// Chains a step that yields Unit with a step that yields the RDF Result into one
    /// result-producing step.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SequentialCode {
      /// <summary>
      /// Runs first, and has to report completion before task2 starts.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> @task1;
      /// <summary>
      /// Runs second. Its outcome becomes the outcome of the combined step.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> @task2;
      public SequentialCode(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> task1, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2) {
        this.task1 = task1;
        this.task2 = task2;
      }
      /// <summary>
      /// Delegates to FSharp.Core's ResumableCode.CombineDynamic. It runs task1 and starts task2
      /// only once task1 returns true. If task1 suspends, the combine records how to continue, so
      /// resuming first finishes task1 and then runs task2. The flag returned is true only when
      /// both finished within this call; for example, a task1 that suspends once makes this call
      /// return false, and the later resumption returns task2's flag.
      /// </summary>
      internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
        return global::Microsoft.FSharp.Core.CompilerServices.ResumableCode.CombineDynamic<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(ref sm, this.task1, this.task2);
      }
    }
    /// <summary>
    /// Top-level generator for the RDF build. Given unit, it assembles the whole chain of steps
    /// over the dependency array and the shared builder, and returns that chain without running any
    /// part of it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BuildRdfCode : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> {
      /// <summary>
      /// The triples to walk. A fresh enumerator is taken from this array on each Invoke. A null
      /// array makes Invoke throw NullReferenceException at the GetEnumerator call, before any step
      /// exists.
      /// </summary>
      public global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>[] dependencies;
      /// <summary>
      /// Given both to the loop's per-item handler and to BuildResultCode, so the final Build call
      /// sees this builder as the loop step left it.
      /// </summary>
      public global::Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder builder;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BuildRdfCode(global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>[] dependencies, global::Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder builder) {
        this.dependencies = dependencies;
        this.builder = builder;
      }
      /// <summary>
      /// Wires the chain as SequentialCode(TryFinallyCode2(loop over enumerator, compensation over
      /// enumerator), DelayedCode(BuildResultCode)). Each call creates new holder objects and a new
      /// enumerator, so two invocations produce separate chains over the same array and the same
      /// builder.
      /// </summary>
      public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        // Only the per-item handler, carrying the builder, is bound here. The loop function
        // receives the enumerator later, through ResourceScope.
        global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerator<global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>>, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>> loop = new ForEachLoop3(new TripleHandler(builder));
        // The cast to IEnumerable<T> is needed because an array's own GetEnumerator returns the
        // non-generic IEnumerator, while ResourceScope and EnumeratorHolderCode take
        // IEnumerator<Triple<Guid, DependsOn>>. For an empty array this enumerator reports no
        // items; for three triples it yields them in index order 0, 1, 2.
        global::System.Collections.Generic.IEnumerator<global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>> enumerator = ((global::System.Collections.Generic.IEnumerable<global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>>)dependencies).GetEnumerator();
        // Method-group conversion: the ResumableCode delegate calls ResourceScope.Invoke, which
        // applies loop to this enumerator only when the step actually runs.
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> loopCode = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>(new ResourceScope(enumerator, loop).Invoke);
        // Built over the same enumerator instance as loopCode, not a second GetEnumerator call, so
        // both steps refer to one cursor.
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> disposeCode = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>(new EnumeratorHolderCode(enumerator).Invoke);
        // Joins the loop step and the compensation step into the first step of the sequence. It
        // produces Unit, so it adds no result value.
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> task1 = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>(new TryFinallyCode2(loopCode, disposeCode).Invoke);
        // Wrapped in DelayedCode so that BuildResultCode, and with it builder.Build(), is invoked
        // only when the sequence reaches task2.
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2 = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new DelayedCode(new BuildResultCode(builder)).Invoke);
        // task1 has to come first. task2 calls Build on the builder the loop handler holds, so
        // swapping the order would build the output before the loop step had run.
        return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new SequentialCode(task1, task2).Invoke);
      }
    }
    /// <summary>
    /// A step that does nothing and reports completion at once; returning true tells the state
    /// machine it need not suspend. It leaves sm.Data.Result untouched, so it adds no value to a
    /// chain. It captures nothing, which is why it can be a static class with a static Invoke.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class CompletedCode {
      internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
        return true;
      }
    }
    /// <summary>
    /// Produces the final step. Its Invoke calls builder.Build(), wraps the returned value as
    /// RdfOutput.JsonLd inside Result.Success, and returns a SetResultCode step that stores that
    /// value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BuildResultCode : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> {
      /// <summary>
      /// The same builder instance that BuildRdfCode gives to the loop's handler.
      /// </summary>
      public global::Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder builder;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BuildResultCode(global::Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder builder) {
        this.builder = builder;
      }
      public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        // Build runs here, synchronously, when this function is invoked; in this file that happens
        // inside DelayedCode.Invoke. If Build throws, the exception leaves Invoke, no
        // SetResultCode step is created, and no Success value is stored. Only the Success case of
        // Result is produced on this path.
        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value = global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>.NewSuccess(global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.NewJsonLd(builder.Build()));
        // The computed value is captured in SetResultCode, so working out the output and writing
        // it into the state machine are two separate actions, and the write happens when the
        // returned step runs.
        return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new SetResultCode(value).Invoke);
      }
    }
    /// <summary>
    /// Stores a precomputed Result into the state machine and finishes. The value is fixed at
    /// construction, so running the step twice writes the same object both times.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SetResultCode {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> @value;
      public SetResultCode(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value) {
        this.value = value;
      }
      internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
        // Writes through the ref parameter, so the caller's state machine, not a copy, receives
        // the value. A later write to this slot replaces this one.
        sm.Data.Result = @value;
        // True means the step completed without suspending, so a combining step such as
        // SequentialCode may go on at once.
        return true;
      }
    }
    /// <summary>
    /// Behaves like SetResultCode: it holds a fixed Result, writes it into sm.Data.Result when
    /// invoked and reports completion in the same call.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ReturnResultCode {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> @value;
      public ReturnResultCode(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value) {
        this.value = value;
      }
      internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
        // Overwrites any Result an earlier step stored in the state machine's data. As with
        // SetResultCode, the value was captured at construction and does not change between runs.
        sm.Data.Result = @value;
        // Returning true marks this step as finished, so the state machine does not suspend here.
        return true;
      }
    }
  }
}
