/*
 * Defines stateless FSharp.Core function objects that the code-coloring fold uses to combine or
 * pass through accumulated results. Each result is a sequence of tuples pairing a NodePath with an
 * optional VariableDeclarations, a Statement and a position array. The appenders join child
 * results in a fixed order with Seq.append, so property entries come first. The selectors hand
 * back one folded Result unchanged and ignore their other arguments. The factories take a node's
 * leading arguments and return a closure that receives the positions in a later call. Every
 * stateless class exposes one static Instance, and each closure class keeps its captured arguments
 * in fields set once by its constructor.
 */
namespace Vallavan.Services.WorkspaceQuery
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Immutable;
  using System.Linq;
  using Vallavan.Folder;
  using Vallavan.Semantics;
  using Vallavan.Syntax;

  /// <summary>Module for code coloring.</summary>
  public static partial class CodeColoring
  {
    /// <summary>
    /// Three-way appender for a node whose children fold into property, procedure declaration and
    /// event declaration results. It derives from OptimizedClosures.FSharpFunc, so callers holding
    /// the optimized form can pass all four arguments in one Invoke call instead of applying them
    /// one at a time.
    /// </summary>
    [Serializable]
    internal sealed class PropertyProcedureEventAppender2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, Folded<ProcedureDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, Folded<EventDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// No fields to set; the only instance normally used is the shared Instance below.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal PropertyProcedureEventAppender2(){}
      /// <summary>
      /// The NodePath argument is accepted to match the fold's expected shape but plays no part in
      /// the result; only the three Result sequences are read.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> pacc, Folded<ProcedureDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> pdacc, Folded<EventDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> edacc)
      {
        // The inner Append joins properties with procedures, and the outer one adds events, so
        // enumeration order is properties, procedures, events. Seq.append is lazy: nothing is
        // copied here, and each enumeration of the returned sequence walks the three inputs again.
        // Example: pacc yields [a], pdacc yields [b, c] and edacc is empty, so the result yields
        // a, b, c; an empty input simply contributes nothing.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>(global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>(pacc.Result, pdacc.Result), edacc.Result);
      }
      /// <summary>
      /// Holds no state, so one shared instance serves every call and avoids allocating a closure
      /// per node.
      /// </summary>
      internal static readonly PropertyProcedureEventAppender2 Instance = new PropertyProcedureEventAppender2();
    }

    /// <summary>
    /// Pass-through for a node folded over a (Property, ProcedureDeclaration, EventDeclaration)
    /// triple. The combined body result is already complete, so this selector forwards it without
    /// adding anything for the node itself.
    /// </summary>
    [Serializable]
    internal sealed class FoldedResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, string, Folded<global::System.Tuple<Property, ProcedureDeclaration, EventDeclaration>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// Parameterless; the static Instance is the value callers use.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal FoldedResultSelector(){}
      /// <summary>
      /// Arguments follow the fold's shape: node path, a name, the folded body and the node's
      /// positions. Only bacc affects the output.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>> Invoke(NodePath ctx, string name, Folded<global::System.Tuple<Property, ProcedureDeclaration, EventDeclaration>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> bacc, global::System.Collections.Immutable.ImmutableArray<Position> p)
      {
        // The sequence is returned as is, not wrapped or copied. The node's own name and positions
        // therefore add no entries, and an empty body result yields an empty sequence.
        return bacc.Result;
      }
      /// <summary>
      /// Stateless and shared, like the other Instance fields.
      /// </summary>
      internal static readonly FoldedResultSelector Instance = new FoldedResultSelector();
    }

    /// <summary>
    /// Two-way appender for nodes whose children fold into a property result and an enum-value
    /// result. It has the same optimized multi-argument form as the three-way appender above.
    /// </summary>
    [Serializable]
    internal sealed class PropertyEnumAppender2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, Folded<EnumValue, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// Parameterless constructor; use Instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal PropertyEnumAppender2(){}
      /// <summary>
      /// ctx is accepted for shape only; the output is built from the two Result sequences alone.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> pacc, Folded<EnumValue, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> vacc)
      {
        // Properties come before enum values in enumeration order. As with the three-way case,
        // Seq.append defers all work until the sequence is enumerated. Example: pacc yields [p1]
        // and vacc yields [v1, v2], so the result yields p1, v1, v2.
        return global::Microsoft.FSharp.Collections.SeqModule.Append<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>(pacc.Result, vacc.Result);
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PropertyEnumAppender2 Instance = new PropertyEnumAppender2();
    }

    /// <summary>
    /// Curried factory for a node carrying an id, a name, a list of ObjectReference values and a
    /// folded (Property, EnumValue) body. The first five arguments are applied together, and the
    /// positions arrive later through the returned one-argument function. This split lets the fold
    /// fix the structural arguments before positions are known.
    /// </summary>
    [Serializable]
    internal sealed class EnumBodyClosureFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, int, string, global::Microsoft.FSharp.Collections.FSharpList<ObjectReference>, Folded<global::System.Tuple<Property, EnumValue>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>>
    {
      /// <summary>
      /// Parameterless; the factory itself holds no state.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal EnumBodyClosureFactory(){}
      /// <summary>
      /// Returns a function, not a result: nothing is computed until the returned closure is
      /// invoked with a position array.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> Invoke(NodePath ctx, int id, string name, global::Microsoft.FSharp.Collections.FSharpList<ObjectReference> interfaces, Folded<global::System.Tuple<Property, EnumValue>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> bacc)
      {
        // Passing this stores a back-reference to the factory in the closure alongside the
        // captured arguments. A new closure is allocated on every call because the captured values
        // differ per node.
        return new EnumBodyClosure(this, ctx, id, name, interfaces, bacc);
      }
      /// <summary>
      /// Single shared factory, since each call's state lives in the closure it creates.
      /// </summary>
      internal static readonly EnumBodyClosureFactory Instance = new EnumBodyClosureFactory();
    }

    /// <summary>
    /// Closure produced by EnumBodyClosureFactory; it is the one-argument function that still
    /// awaits the positions. All captured values are public fields assigned once in the
    /// constructor, and Invoke reads them without changing them.
    /// </summary>
    [Serializable]
    internal sealed class EnumBodyClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// Reference to the factory that created this closure; DebuggerBrowsable Never hides it from
      /// debugger views.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)] public CodeColoring.EnumBodyClosureFactory Factory;
      /// <summary>
      /// Node path captured at creation.
      /// </summary>
      public NodePath ctx;
      /// <summary>
      /// Integer id captured at creation.
      /// </summary>
      public int id;
      /// <summary>
      /// Name captured at creation.
      /// </summary>
      public string name;
      /// <summary>
      /// ObjectReference list captured at creation; an empty FSharpList is a valid value here.
      /// </summary>
      public global::Microsoft.FSharp.Collections.FSharpList<ObjectReference> interfaces;
      /// <summary>
      /// Folded body whose Result is what Invoke returns.
      /// </summary>
      public Folded<global::System.Tuple<Property, EnumValue>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> bacc;
      /// <summary>
      /// Copies every argument into the matching field with no validation, so null or empty values
      /// are stored as given.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal EnumBodyClosure(CodeColoring.EnumBodyClosureFactory factory, NodePath ctx, int id, string name, global::Microsoft.FSharp.Collections.FSharpList<ObjectReference> interfaces, Folded<global::System.Tuple<Property, EnumValue>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> bacc)
      {
        this.Factory = factory;
        this.ctx = ctx;
        this.id = id;
        this.name = name;
        this.interfaces = interfaces;
        this.bacc = bacc;
      }
      /// <summary>
      /// Completes the curried call; p supplies the node's positions but does not affect the
      /// returned sequence.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>> Invoke(global::System.Collections.Immutable.ImmutableArray<Position> p)
      {
        // Returns the captured body result directly. Invoking the closure several times returns
        // the same sequence object each time.
        return this.bacc.Result;
      }
    }

    /// <summary>
    /// Factory of the same curried shape as EnumBodyClosureFactory, but the fourth argument is a
    /// single ObjectReference instead of a list. The body is also a folded (Property, EnumValue)
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class ObjectRefBodyClosureFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<global::System.Tuple<Property, EnumValue>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>>
    {
      /// <summary>
      /// Parameterless; state is kept only in the closures it builds.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal ObjectRefBodyClosureFactory(){}
      /// <summary>
      /// Applies node path, id, name, reference and body at once, and returns the function still
      /// waiting for positions.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> Invoke(NodePath ctx, int id, string name, ObjectReference oref, Folded<global::System.Tuple<Property, EnumValue>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> bacc)
      {
        // One closure is allocated per call, capturing this factory and all five arguments.
        return new ObjectRefBodyClosure(this, ctx, id, name, oref, bacc);
      }
      /// <summary>
      /// Shared stateless factory instance.
      /// </summary>
      internal static readonly ObjectRefBodyClosureFactory Instance = new ObjectRefBodyClosureFactory();
    }

    /// <summary>
    /// Closure created by ObjectRefBodyClosureFactory that completes the call once positions are
    /// supplied. Its fields are public and assigned once by the constructor.
    /// </summary>
    [Serializable]
    internal sealed class ObjectRefBodyClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// Back-reference to the creating factory, hidden from the debugger.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)] public CodeColoring.ObjectRefBodyClosureFactory Factory;
      /// <summary>
      /// Captured node path.
      /// </summary>
      public NodePath ctx;
      /// <summary>
      /// Captured id.
      /// </summary>
      public int id;
      /// <summary>
      /// Captured name.
      /// </summary>
      public string name;
      /// <summary>
      /// Captured single ObjectReference.
      /// </summary>
      public ObjectReference oref;
      /// <summary>
      /// Folded body whose Result becomes the closure's output.
      /// </summary>
      public Folded<global::System.Tuple<Property, EnumValue>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> bacc;
      /// <summary>
      /// Stores the arguments unchanged; no argument is checked.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal ObjectRefBodyClosure(CodeColoring.ObjectRefBodyClosureFactory factory, NodePath ctx, int id, string name, ObjectReference oref, Folded<global::System.Tuple<Property, EnumValue>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> bacc)
      {
        this.Factory = factory;
        this.ctx = ctx;
        this.id = id;
        this.name = name;
        this.oref = oref;
        this.bacc = bacc;
      }
      /// <summary>
      /// The positions argument p completes the application but has no effect on the output.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>> Invoke(global::System.Collections.Immutable.ImmutableArray<Position> p)
      {
        // Forwards the captured body result without copying, so repeated calls return the same
        // sequence.
        return this.bacc.Result;
      }
    }

    /// <summary>
    /// Pass-through selector for a node with a name and a folded Property body. Like
    /// FoldedResultSelector, it adds nothing for the node itself.
    /// </summary>
    [Serializable]
    internal sealed class PropertyNameResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, string, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// Parameterless; use Instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal PropertyNameResultSelector(){}
      /// <summary>
      /// Receives node path, name, folded properties and positions in one call; only pracc is read.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>> Invoke(NodePath ctx, string name, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> pracc, global::System.Collections.Immutable.ImmutableArray<Position> p)
      {
        // An empty property result makes the whole output empty.
        return pracc.Result;
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PropertyNameResultSelector Instance = new PropertyNameResultSelector();
    }

    /// <summary>
    /// Pass-through selector for a node that also carries an ObjectReference before its folded
    /// Property body. It returns the same value as PropertyNameResultSelector, with one extra
    /// ignored argument.
    /// </summary>
    [Serializable]
    internal sealed class PropertyObjectRefResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, string, ObjectReference, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// Parameterless; use Instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal PropertyObjectRefResultSelector(){}
      /// <summary>
      /// Takes five arguments at once through the optimized closure base; none but pracc influences
      /// the result.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>> Invoke(NodePath ctx, string name, ObjectReference oref, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> pracc, global::System.Collections.Immutable.ImmutableArray<Position> p)
      {
        // The property result is forwarded unchanged; ctx, name, oref and p are not consulted.
        return pracc.Result;
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PropertyObjectRefResultSelector Instance = new PropertyObjectRefResultSelector();
    }

    /// <summary>
    /// Pass-through selector for a node identified by an int id and a name with a folded Property
    /// body.
    /// </summary>
    [Serializable]
    internal sealed class PropertyIdResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, int, string, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// Parameterless; use Instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal PropertyIdResultSelector(){}
      /// <summary>
      /// Argument order is node path, id, name, folded properties, positions. This differs from
      /// PropertyObjectRefResultSelector, so a selector must be matched to the node shape it is
      /// passed for.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>> Invoke(NodePath ctx, int id, string name, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> pracc, global::System.Collections.Immutable.ImmutableArray<Position> p)
      {
        // Returns the property result as is, whatever id and name hold.
        return pracc.Result;
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PropertyIdResultSelector Instance = new PropertyIdResultSelector();
    }

    /// <summary>
    /// Curried factory for a node with an id, a name, an ObjectReference and a folded Property
    /// body. It returns a one-argument function that receives the positions later.
    /// </summary>
    [Serializable]
    internal sealed class PropertyRefBodyClosureFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>>>
    {
      /// <summary>
      /// Parameterless; state goes into the closure it constructs.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] internal PropertyRefBodyClosureFactory(){}
      /// <summary>
      /// Applies the five structural arguments together; the returned function is invoked
      /// separately once the position array is available.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute] public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> Invoke(NodePath ctx, int id, string name, ObjectReference oref, Folded<Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Position>>>>> pracc)
      {
        // Packages the factory and all five arguments into a new PropertyRefBodyClosure for each
        // call. What happens when positions are supplied is decided by that class's Invoke.
        return new PropertyRefBodyClosure(this, ctx, id, name, oref, pracc);
      }
      /// <summary>
      /// Single shared factory instance.
      /// </summary>
      internal static readonly PropertyRefBodyClosureFactory Instance = new PropertyRefBodyClosureFactory();
    }
  }
}
