/*
 * Builds resumable steps for a cancellable task whose result is Result<RdfOutput>, all running
 * against one shared state machine passed by reference. DependencyStep walks the unresolved Guid
 * set inside a protected block bound to that set's enumerator, then runs a deferred step built
 * from the dependency triples and the JSON-LD builder; CombinedStep puts the two in sequence.
 * ForEachLoop3, WhileLoop2, MoveNextFunc3 and ForEachBody make a loop over an enumerator of
 * dependency triples. Each step's Invoke returns true when it has finished and false when it has
 * suspended and must be resumed.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Vallavan.Basis.Graph;
using Vallavan.Index;
using Vallavan.Services.ModelContextProtocol.Data;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;
using static IcedTasks.CancellableTaskBase;

namespace Telemetry
{
  internal static partial class ResumableTaskHelpers
  {
    /// <summary>
    /// Pairs a first step that yields Unit with a second step that yields the final
    /// Result&lt;RdfOutput&gt;, so the two run as one step.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CombinedStep
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit> task1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Result<RdfOutput>> task2;

      public CombinedStep(
        ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit> task1,
        ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Result<RdfOutput>> task2)
      {
        this.task1 = task1;
        this.task2 = task2;
      }

      internal bool Invoke(
        ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>> sm)
      {
        // CombineDynamic runs task1 and starts task2 only after task1 reports completion; if task1
        // suspends, this returns false and resumption carries on through task1 and then task2, so
        // task2's value becomes the combined result.
        return ResumableCode.CombineDynamic<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Result<RdfOutput>>(ref sm, this.task1, this.task2);
      }
    }

    /// <summary>
    /// Called with unit, it assembles, without running them, the steps that first visit every
    /// unresolved Guid and then produce the RDF output.
    /// </summary>
    [Serializable]
    internal sealed class DependencyStep :
      FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Result<RdfOutput>>>
    {
      public Triple<Guid, DependsOn>[] dependencies;
      /// <summary>
      /// An F# set enumerates in ascending order of its elements, so the Guids are visited in
      /// sorted order and never twice.
      /// </summary>
      public FSharpSet<Guid> unresolved;
      public ModuleGraphJsonLdBuilder builder;

      [DebuggerNonUserCode]
      internal DependencyStep(Triple<Guid, DependsOn>[] dependencies, FSharpSet<Guid> unresolved, ModuleGraphJsonLdBuilder builder)
      {
        this.dependencies = dependencies;
        this.unresolved = unresolved;
        this.builder = builder;
      }

      public override ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Result<RdfOutput>> Invoke(
        Unit unitVar)
      {
        // The enumerator is created as soon as Invoke runs, not when the returned code executes,
        // and the same instance is shared by the loop body and the compensation built below.
        IEnumerator<Guid> enumerator = ((IEnumerable<Guid>) this.unresolved).GetEnumerator();
        // Maps an enumerator to loop code whose per-element work comes from a closure over the
        // shared builder.
        FSharpFunc<IEnumerator<Guid>, ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>> forEach = new ResumableTaskHelpers.ForEachCodeFactory(new ResumableTaskHelpers.JsonLdBuilderClosure2(this.builder));
        ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit> body = new ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>(new ResumableTaskHelpers.UsingResourceCode(enumerator, forEach).Invoke);
        ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit> compensation = new ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>(new ResumableTaskHelpers.DisposableResourceHolder2(enumerator).Invoke);
        // Wraps the loop together with the compensation built around the same enumerator, so both
        // act on one sequence of Guids.
        ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit> code = new ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>(new ResumableTaskHelpers.TryWithCompensation2(body, compensation).Invoke);
        // The second step gets the dependency triples and the same builder instance, so whatever
        // the first step did to the builder is visible to it.
        ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Result<RdfOutput>> task2 = new ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Result<RdfOutput>>(new ResumableTaskHelpers.DeferredGeneratorRunner(new ResumableTaskHelpers.BuildRdfCode(this.dependencies, this.builder)).Invoke);
        // The unresolved-Guid loop must finish before the dependency step begins, and only the
        // dependency step's Result<RdfOutput> is returned.
        return new ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Result<RdfOutput>>(new ResumableTaskHelpers.CombinedStep(code, task2).Invoke);
      }
    }

    /// <summary>
    /// A step that does no work and never suspends.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class CompletedStep4
    {
      internal static bool Invoke(
        ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>> sm)
      {
        // True tells the state machine this step is complete, so control moves on at once.
        return true;
      }
    }

    [Serializable]
    internal sealed partial class TripleHandler : FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>>
    {
      /// <summary>
      /// Builder shared with whatever per-triple code this handler produces.
      /// </summary>
      public ModuleGraphJsonLdBuilder builder;

      [DebuggerNonUserCode]
      internal TripleHandler(ModuleGraphJsonLdBuilder builder)
      {
        this.builder = builder;
      }
    }

    /// <summary>
    /// Runs one loop iteration by applying the per-triple function to the enumerator's current
    /// element.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ForEachBody
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>> body;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<Triple<Guid, DependsOn>> Elements;

      public ForEachBody(
        FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>> body,
        IEnumerator<Triple<Guid, DependsOn>> elements)
      {
        this.body = body;
        this.Elements = elements;
      }

      internal bool Invoke(
        ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>> sm)
      {
        // Reads Current, so it is valid only after MoveNext has returned true, which WhileLoop2
        // ensures by testing MoveNextFunc3 before each body run; the function is called anew for
        // each element, producing fresh code each time.
        return body.Invoke(Elements.Current).Invoke(ref sm);
      }
    }

    /// <summary>
    /// The loop condition: advances the enumerator and reports whether another element exists.
    /// </summary>
    [Serializable]
    internal sealed class MoveNextFunc3 : FSharpFunc<Unit, bool>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<Triple<Guid, DependsOn>> Elements;

      [DebuggerNonUserCode]
      internal MoveNextFunc3(IEnumerator<Triple<Guid, DependsOn>> elements)
      {
        this.Elements = elements;
      }

      /// <summary>
      /// False ends the loop; an exception thrown by MoveNext reaches the caller of the loop.
      /// </summary>
      public override bool Invoke(Unit unitVar0) => this.Elements.MoveNext();
    }

    /// <summary>
    /// Repeats a body step while the enumerator still has elements.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class WhileLoop2
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<Triple<Guid, DependsOn>> Elements;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit> body;

      public WhileLoop2(
        IEnumerator<Triple<Guid, DependsOn>> elements,
        ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit> body)
      {
        this.Elements = elements;
        this.body = body;
      }

      internal bool Invoke(
        ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>> sm)
      {
        // WhileDynamic tests the condition, runs the body, and repeats; if the body suspends it
        // returns false and later resumes inside that body. With two triples: MoveNext true runs
        // the body on the first, true runs it on the second, then false makes this return true.
        return ResumableCode.WhileDynamic<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>>(ref sm, new ResumableTaskHelpers.MoveNextFunc3(this.Elements), this.body);
      }
    }

    /// <summary>
    /// Turns an enumerator of dependency triples into loop code that applies the stored per-triple
    /// function to each element in turn.
    /// </summary>
    [Serializable]
    internal sealed class ForEachLoop3 :
      FSharpFunc<IEnumerator<Triple<Guid, DependsOn>>, ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>> body;

      [DebuggerNonUserCode]
      internal ForEachLoop3(
        FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>> body)
      {
        this.body = body;
      }

      public override ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit> Invoke(
        IEnumerator<Triple<Guid, DependsOn>> elements)
      {
        // ForEachBody and WhileLoop2 hold the same enumerator instance, so each MoveNext done by
        // the loop condition is what the body sees through Current.
        ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit> code = new ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>(new ResumableTaskHelpers.ForEachBody(body, elements).Invoke);
        return new ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>(new ResumableTaskHelpers.WhileLoop2(elements, code).Invoke);
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class ResourceScope
    {
      /// <summary>
      /// Holds a triple enumerator together with the function that turns it into loop code; this
      /// part of the class has no methods of its own.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<Triple<Guid, DependsOn>> resource;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerator<Triple<Guid, DependsOn>>, ResumableCode<CancellableTaskBaseStateMachineData<Result<RdfOutput>, AsyncTaskMethodBuilder<Result<RdfOutput>>>, Unit>> body;
    }
  }
}
