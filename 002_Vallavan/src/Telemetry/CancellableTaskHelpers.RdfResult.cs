/*
 * Defines the steps of a cancellable task whose value is an RDF output wrapped in a Result. These
 * steps are resumable code that runs against one state machine passed by reference. Each step's
 * Invoke works on that same state machine and returns true when it finished without suspending.
 * SequencedCodeStep chains two steps, and DelayedCodeStep produces its step only when it is run.
 * BuildRdfResultStep calls the JSON-LD builder and hands the success value to AssignResultStep,
 * which writes it into the state machine's Data.Result. EmptyStep, NoOpStep and
 * AlwaysCompleteStep2 report completion with no effect, and ContextAwareRdfClosure captures three
 * values at construction.
 */
using System;
using System.Collections.Immutable;
using Vallavan;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using static IcedTasks.CancellableTaskBase;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

namespace Telemetry
{
internal static partial class CancellableTaskHelpers
{
  #nullable disable annotations
  #pragma warning disable
  internal sealed partial class DelayedCodeStep
  {
    /// <summary>
    /// Passing null as the Unit argument asks the stored generator for a fresh step each time this
    /// runs, so that step is built only when the state machine reaches it. The step then runs on
    /// the same state machine by reference, and its completion flag is returned unchanged.
    /// </summary>
    internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) => generator.Invoke(null).Invoke(ref sm);
  }

  [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName]
  internal sealed class SequencedCodeStep
  {
    /// <summary>
    /// First step of the pair; its Unit result carries nothing and is dropped.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] public ResumableCode<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Unit> task1;
    /// <summary>
    /// Second step of the pair; it starts only after task1 has completed, so its outcome decides
    /// the outcome of the whole pair.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] public ResumableCode<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Unit> task2;

    public SequencedCodeStep(ResumableCode<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Unit> task1, ResumableCode<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Unit> task2) : base()
    {
      this.task1 = task1;
      this.task2 = task2;
    }
    /// <summary>
    /// CombineDynamic runs task1 and, if that returns true, runs task2 at once. If task1 suspends,
    /// the combination resumes task1 later and moves on to task2 once it finishes. Swapping the two
    /// fields would reverse the order of their side effects.
    /// </summary>
    internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) => ResumableCode.CombineDynamic(ref sm, this.task1, this.task2);
  }

  [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName]
  internal static class EmptyStep
  {
    /// <summary>
    /// Returning true reports that the step completed without suspending and without touching the
    /// state machine, which is why the parameter is ignored.
    /// </summary>
    internal static bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> _) => true;
  }

  [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName]
  internal static class NoOpStep
  {
    /// <summary>
    /// Behaves the same as EmptyStep: a finished step with no effect, usable where a step is
    /// required but nothing has to happen.
    /// </summary>
    internal static bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> _) => true;
  }

  [Serializable]
  internal sealed partial class ContextAwareRdfClosure : FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Unit>>
  {
    /// <summary>
    /// Captured at construction together with the builder and paths below, so the closure body can
    /// read all three when it is invoked later.
    /// </summary>
    public bool includeContext;
    public Vallavan.Services.ModelContextProtocol.Data.CodeGraphJsonLdBuilder builder;
    /// <summary>
    /// ImmutableArray is a struct over an immutable array, so capturing it copies only the wrapper
    /// and the paths cannot change afterwards. A default, uninitialized instance would throw on
    /// most member access.
    /// </summary>
    public ImmutableArray<Vallavan.Graph.GraphNodePath> contextPaths;

    [DebuggerNonUserCode]
    internal ContextAwareRdfClosure(bool includeContext, Vallavan.Services.ModelContextProtocol.Data.CodeGraphJsonLdBuilder builder, ImmutableArray<Vallavan.Graph.GraphNodePath> contextPaths)
    {
      this.includeContext = includeContext;
      this.builder = builder;
      this.contextPaths = contextPaths;
    }
  }

  [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName]
  internal static class AlwaysCompleteStep2
  {
    /// <summary>
    /// Another no-effect step that always reports completion; the state machine argument is
    /// ignored.
    /// </summary>
    internal static bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> _) => true;
  }

  [Serializable]
  internal sealed class BuildRdfResultStep : FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>
  {
    /// <summary>
    /// Builder captured when the step is created; it is read only when Invoke runs, so anything
    /// added to it before then is included in the output.
    /// </summary>
    public Vallavan.Services.ModelContextProtocol.Data.CodeGraphJsonLdBuilder builder;

    [DebuggerNonUserCode]
    internal BuildRdfResultStep(Vallavan.Services.ModelContextProtocol.Data.CodeGraphJsonLdBuilder builder)
    {
      this.builder = builder;
    }
    public override ResumableCode<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> Invoke(Unit unitVar)
    {
      // builder.Build() runs here, when the step is requested, not when the returned code
      // executes. Its output is wrapped first as the JsonLd case and then as Success. If Build
      // throws, the exception leaves Invoke before any result is written.
      Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>.NewSuccess(Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.NewJsonLd(builder.Build()));
      // The returned step only stores the already built value, so running it, even more than once,
      // does no further building.
      return new ResumableCode<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new CancellableTaskHelpers.AssignResultStep(value).Invoke);
    }
  }

  [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName] internal sealed class AssignResultStep
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value;
    public AssignResultStep(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value) : base()
    {
      this.value = value;
    }
    /// <summary>
    /// Stores the captured value as the state machine's result and reports completion; it never
    /// suspends.
    /// </summary>
    internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
    {
      // Because sm is passed by ref, this write changes the caller's state machine itself, and a
      // second run overwrites the earlier value.
      sm.Data.Result = value;
      return true;
    }
  }

  /// <summary>
  /// Same effect as AssignResultStep: stores its captured value into Data.Result and reports
  /// completion.
  /// </summary>
  [Serializable][CompilationMapping(SourceConstructFlags.Closure)][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)][SpecialName]
  internal sealed class SetResultStep2
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value;
    public SetResultStep2(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value) : base()
    {
      this.value = value;
    }
    internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
    {
      sm.Data.Result = value;
      return true;
    }
  }
  #nullable restore annotations
  #pragma warning restore
}
}
