/*
 * Builds the pieces of one cancellable asynchronous workflow whose result is a Result of
 * RdfOutput. Every step exposes an Invoke that takes the shared resumable state machine by
 * reference and returns a bool: true means the step finished, false means it suspended and will be
 * resumed later. BuildResultStep calls the JSON-LD builder, wraps the output as a Success of the
 * JsonLd case, and hands back code that SetResultStep runs to store it in sm.Data.Result.
 * CombinedStep runs a unit-returning step before a result-returning one. GeneratedStep creates its
 * code only when it is run.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IcedTasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
namespace Telemetry
{
internal static partial class FindFlowsWorkflow
{
/// <summary>
/// Step that does no work and reports completion at once, so any step sequenced after it runs
/// without a suspension point.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
[global::System.Runtime.CompilerServices.SpecialName]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal static class AlwaysCompleteStep
{
/// <summary>
/// Leaves the state machine untouched; returning true tells the caller that nothing is pending.
/// </summary>
internal static bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
return true;
}
}
/// <summary>
/// Wraps a factory for resumable code, so the code is built only when this step runs, and rebuilt
/// on each run.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
[global::System.Runtime.CompilerServices.SpecialName]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class GeneratedStep
{
/// <summary>
/// Factory taking Unit and returning the code to run; it is called again on every Invoke.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public FSharpFunc<Unit, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator;
public GeneratedStep(FSharpFunc<Unit, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator) {
this.generator = generator;
}
/// <summary>
/// Null is the runtime value of F# unit, so the factory is called with null. The produced code then
/// runs against the same machine passed by reference, so its writes to sm.Data reach the caller,
/// and its bool result is returned unchanged.
/// </summary>
internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
return this.generator.Invoke(null).Invoke(ref sm);
}
}
/// <summary>
/// Sequences two pieces of resumable code: a first step that yields Unit, then a second that yields
/// the workflow's result.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
[global::System.Runtime.CompilerServices.SpecialName]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class CombinedStep
{
  /// <summary>
  /// Runs first; it produces no value and must complete before task2 starts.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Unit> task1;
  /// <summary>
  /// Runs second, and only after task1 has completed; its outcome is the outcome of the whole
  /// combination.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2;
  internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
// FSharp.Core's dynamic combine runs task1 and moves on to task2 only when task1 returns true. If
// task1 suspends, false goes up to the caller, and the remaining work continues when the machine
// resumes instead of task2 running early.
return ResumableCode.CombineDynamic<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(ref sm, this.task1, this.task2);
}
/// <summary>
/// Argument order is execution order; swapping the two would also break the types, because only
/// task2 yields the result.
/// </summary>
public CombinedStep(ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Unit> task1, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2) {
this.task1 = task1;
this.task2 = task2;
}
}
[Serializable]
internal sealed partial class BuildWithContextStep : FSharpFunc<Unit, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>
{
	/// <summary>
	/// Captured flag choosing whether context nodes go into the build; it is stored as given.
	/// </summary>
	public bool includeContext;
	/// <summary>
	/// Captured paths of the graph nodes used as context. A default ImmutableArray differs from an
	/// empty one, and reading a default one throws, so callers should pass an initialized array.
	/// </summary>
	public ImmutableArray<Vallavan.Graph.GraphNodePath> contextNodePaths;
	/// <summary>
	/// Builder captured by reference, so anything done to it here is seen by whatever later calls
	/// Build on the same instance.
	/// </summary>
	public Vallavan.Services.ModelContextProtocol.Data.CodeGraphJsonLdBuilder builder;
	[DebuggerNonUserCode]
	internal BuildWithContextStep(bool includeContext, ImmutableArray<Vallavan.Graph.GraphNodePath> contextNodePaths, Vallavan.Services.ModelContextProtocol.Data.CodeGraphJsonLdBuilder builder) {
		// The constructor only stores its arguments and does no validation.
		this.includeContext = includeContext;
		this.contextNodePaths = contextNodePaths;
		this.builder = builder;
	}
}
/// <summary>
/// Second no-op step that reports completion without touching the state machine.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
[global::System.Runtime.CompilerServices.SpecialName]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal static class CompletedStepGuard
{
/// <summary>
/// Always true, so the step never suspends.
/// </summary>
internal static bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
return true;
}
}
/// <summary>
/// Function from Unit to resumable code. Its Invoke runs the builder at the moment the code is
/// produced, not when the state machine later runs that code.
/// </summary>
[Serializable]
internal sealed class BuildResultStep : FSharpFunc<Unit, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>
{
	/// <summary>
	/// Builder whose Build output becomes the workflow's result.
	/// </summary>
	public Vallavan.Services.ModelContextProtocol.Data.CodeGraphJsonLdBuilder builder;
	[DebuggerNonUserCode]
	internal BuildResultStep(Vallavan.Services.ModelContextProtocol.Data.CodeGraphJsonLdBuilder builder) {
		this.builder = builder;
	}
	/// <summary>
	/// Build is called right here, so an exception from it escapes this Invoke before any resumable
	/// code exists, and a later change to the builder does not affect the value already produced.
	/// The output x becomes JsonLd(x), then Success(JsonLd(x)).
	/// </summary>
	public override ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> Invoke(Unit unitVar) {
// The Success case is chosen unconditionally; this step never produces a failure result.
var value = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>.NewSuccess(Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput.NewJsonLd(this.builder.Build()));
// The returned code is SetResultStep's Invoke bound to the value just built, so running it only
// stores that value.
return new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>,Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new SetResultStep(value).Invoke);
}
}
/// <summary>
/// Holds an already-computed result and writes it into the state machine when run.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
[global::System.Runtime.CompilerServices.SpecialName]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class SetResultStep
{
/// <summary>
/// Result fixed at construction; each run writes this same value.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value;
public SetResultStep(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value) {
this.value = value;
}
internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
// Because sm arrives by reference, this assignment lands in the caller's machine. A later step
// that assigns Result again overwrites this value.
sm.Data.Result = this.value;
// Completes immediately; storing the result needs no awaiting.
return true;
}
}
/// <summary>
/// Behaves the same as SetResultStep: it holds a ready result and stores it in the state machine
/// when invoked.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
[global::System.Runtime.CompilerServices.SpecialName]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class AssignResultStep
{
/// <summary>
/// Result captured at construction and written unchanged.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value;
public AssignResultStep(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value) {
this.value = value;
}
internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
// The write goes through the by-reference machine to the shared data, replacing any earlier
// result.
sm.Data.Result = this.value;
// Returning true marks the step finished, so the workflow can complete with the stored value.
return true;
}
}
}
}
