/*
 * Builds the callback objects that a fold over the syntax tree uses to collect coloring entries.
 * Each entry is a NodePath paired with an optional VariableDeclarations, a Statement and a
 * position array. Every class derives from FSharpFunc or one of its OptimizedClosures variants, so
 * a caller can pass all arguments to Invoke in one call. Some callbacks return a sequence fixed at
 * construction; others join the Result of two Folded accumulators with SeqModule.Append, or pass
 * one Result through. ScopedClosureFactory works in two steps: it captures its arguments in an
 * AppendAnnotationsClosure, and the join happens only when that closure is later applied to a
 * position array.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
  /// <summary>
  /// Three-input callback over a NodePath, a string and a position array whose answer is fixed when
  /// the object is built. Because it derives from the three-input OptimizedClosures FSharpFunc, a
  /// caller holding all three values makes one Invoke call rather than applying them one at a time
  /// through intermediate function objects.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantStringPositionFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<
  global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    /// <summary>
    /// The sequence handed back by every call. It is kept by reference, so whatever work the
    /// sequence does when enumerated is repeated each time a consumer walks the result.
    /// DebuggerBrowsable Never hides the field from debugger variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;

    /// <summary>
    /// Records the supplied sequence and performs no check. A null argument is stored as is and
    /// later returned unchanged from Invoke. DebuggerNonUserCode lets the debugger step over this
    /// constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConstantStringPositionFunction(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial)
    {
      // Assignment is the whole construction; the sequence is neither copied nor enumerated here.
      this.initial = initial;
    }

    /// <summary>
    /// The node path, string and positions passed by the fold do not take part in the result. Any
    /// node routed to this callback contributes exactly the captured sequence. For example, if
    /// initial yields two entries, every call yields those same two entries.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, string s, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // Returns the stored reference itself, so all callers share one sequence object.
      return initial;
    }
  }

  /// <summary>
  /// Three-input callback over a NodePath, a string and a position array, shaped and behaving like
  /// ConstantStringPositionFunction. Whatever arguments arrive, its result is the sequence passed
  /// to its constructor.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantStringPositionResult : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    /// <summary>
    /// Sequence returned by every Invoke. It is stored by reference and is hidden from debugger
    /// variable windows by DebuggerBrowsable Never.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;

    /// <summary>
    /// Stores the given sequence unchanged. A null argument is kept and returned later without
    /// complaint.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConstantStringPositionResult(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial)
    {
      // No copy or enumeration takes place; the field simply points at the caller's sequence.
      this.initial = initial;
    }

    /// <summary>
    /// Result does not vary with ctx, s or p. The fold gets the same captured entries back for
    /// every node it routes here.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, string s, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // The stored reference is handed out as is, so repeated calls return the identical object.
      return initial;
    }
  }

  /// <summary>
  /// Two-input callback over a NodePath and a position array that yields a sequence chosen at
  /// construction. The two-input OptimizedClosures base lets a caller pass both values in a single
  /// Invoke.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantPositionsFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<
  global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    /// <summary>
    /// The sequence every call returns. It is held by reference and hidden from debugger windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;

    /// <summary>
    /// Only records the sequence. A null argument is kept and later returned as the result.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConstantPositionsFunction(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial)
    {
      // Plain assignment with no defensive copy; later changes visible through the caller's
      // sequence are visible through this field too.
      this.initial = initial;
    }

    /// <summary>
    /// Neither the node path nor the positions change the answer: each call yields the captured
    /// entries.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // Same reference on every call; nothing is allocated per invocation.
      return initial;
    }
  }

  /// <summary>
  /// One-input callback from a NodePath to a fixed sequence. With a single argument, the plain
  /// FSharpFunc base already allows a direct Invoke, so no OptimizedClosures variant is needed.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantPathFunction : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<
  global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    /// <summary>
    /// The sequence returned for every path. It is stored by reference and hidden from debugger
    /// variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;

    /// <summary>
    /// Stores the sequence without checking it, so null is accepted and passed through.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConstantPathFunction(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial)
    {
      // Keeps the caller's reference; enumeration is left entirely to whoever consumes Invoke's
      // result.
      this.initial = initial;
    }

    /// <summary>
    /// The path argument is not consulted. Every node that reaches this callback contributes the
    /// same entries.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx)
    {
      // Returns the shared stored reference unchanged.
      return initial;
    }
  }

  /// <summary>
  /// Combiner for two Folded accumulators whose first type argument is a (VariableDeclaration,
  /// VariableScope) pair. It yields the entries collected by the first, then those collected by the
  /// second, so the order of the two arguments fixes the order in the output.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendSequencesFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.VariableDeclaration, global::Vallavan.Syntax.VariableScope>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
  global::Vallavan.Syntax.Statement,
  global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>,
  global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.VariableDeclaration, global::Vallavan.Syntax.VariableScope>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
  global::Vallavan.Syntax.Statement,
  global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>,
  global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
  global::Vallavan.Syntax.Statement,
  global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    /// <summary>
    /// The class holds no fields, so one shared instance serves every caller and no object is built
    /// per use.
    /// </summary>
    internal static readonly AppendSequencesFunction AppendInstance = new AppendSequencesFunction();

    /// <summary>
    /// Parameterless constructor with nothing to initialise. DebuggerNonUserCode lets the debugger
    /// step past it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AppendSequencesFunction()
    {
    }

    /// <summary>
    /// Output is d1acc.Result followed by d2acc.Result; ctx does not enter into it. Example: if
    /// d1acc.Result yields a, b and d2acc.Result yields c, the returned sequence yields a, b, c.
    /// Swapping the arguments would give c, a, b.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::System.Tuple<global::Vallavan.Syntax.VariableDeclaration, global::Vallavan.Syntax.VariableScope>,
    global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    d1acc, global::Vallavan.Folder.Folded<
    global::System.Tuple<global::Vallavan.Syntax.VariableDeclaration, global::Vallavan.Syntax.VariableScope>,
    global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    d2acc)
    {
      // Both Result properties are read at this point, but SeqModule.Append is lazy: no element of
      // either sequence is pulled until the returned sequence is enumerated.
      return SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath,
      global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(d1acc.Result, d2acc.Result);
    }
  }

  /// <summary>
  /// Five-input callback taking a NodePath, a Folded over an annotation list, an Identifier, a
  /// Folded over a TypeDefinition and a VariableScope. Its result is not a sequence but another
  /// function, which still awaits a position array. The entries are therefore produced in a second
  /// step, when that function is applied.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ScopedClosureFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<
  global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>,
  global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
  global::Vallavan.Syntax.Statement,
  global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>,
  global::Vallavan.Syntax.Identifier,
  global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>,
  global::Vallavan.Syntax.VariableScope,
  global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<
  global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>>
  {
    // Stateless apart from its type, so a single shared instance is kept here and reused by every
    // caller.
    internal static readonly ScopedClosureFactory ScopedFactoryInstance = new ScopedClosureFactory();

    // Nothing to set up; each instance is interchangeable with the shared one.
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ScopedClosureFactory()
    {
    }

    // Each call allocates a new AppendAnnotationsClosure holding this factory and all five
    // arguments. Neither accumulator's Result is read yet; that happens only when the returned
    // function receives positions.
    [global::System.Diagnostics.DebuggerNonUserCode]
    public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<
    global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<
    global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>,
    global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    annosacc, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> tacc, global::Vallavan.Syntax.VariableScope scope)
    {
      // Passing this as the factory ties each closure back to the instance that produced it. The
      // remaining arguments are copied into the closure's fields in the same order as they arrive.
      return new CodeColoring.AppendAnnotationsClosure(this, ctx, annosacc, id, tacc, scope);
    }
  }

  /// <summary>
  /// One-input function from a position array to coloring entries. It carries the values captured
  /// by ScopedClosureFactory.Invoke, and is built only there.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendAnnotationsClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CodeColoring.ScopedClosureFactory Factory;

    public global::Vallavan.Semantics.NodePath ctx;

    /// <summary>
    /// Accumulator over the node's annotation list; its Result supplies the first part of the
    /// closure's output.
    /// </summary>
    public global::Vallavan.Folder.Folded<
      global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>,
      global::System.Collections.Generic.IEnumerable<
        global::System.Tuple<global::Vallavan.Semantics.NodePath,
        global::System.Tuple<
          global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
          global::Vallavan.Syntax.Statement,
          global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    annosacc;

    public global::Vallavan.Syntax.Identifier id;

    /// <summary>
    /// Accumulator over the node's TypeDefinition; its Result is appended after the annotation
    /// entries.
    /// </summary>
    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> tacc;

    public global::Vallavan.Syntax.VariableScope scope;

    /// <summary>
    /// Copies each argument into the matching public field with no validation. Because the fields
    /// are public, code holding the closure can replace them before it is invoked.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AppendAnnotationsClosure(CodeColoring.ScopedClosureFactory factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<
    global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>,
    global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    annosacc, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> tacc, global::Vallavan.Syntax.VariableScope scope)
    {
      // Back reference to the creating factory, set before the captured values.
      this.Factory = factory;
      this.ctx = ctx;
      this.annosacc = annosacc;
      this.id = id;
      this.tacc = tacc;
      this.scope = scope;
    }

    /// <summary>
    /// Output is the annotation entries followed by the type entries, built from annosacc and tacc
    /// alone. Example: annotation entries x and type entries y, z give x, y, z. Each call creates a
    /// fresh appended sequence from whatever the two fields hold at that moment.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // Result properties are read now, but elements are pulled lazily by SeqModule.Append only
      // when the caller enumerates.
      return SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath,
      global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(annosacc.Result, tacc.Result);
    }
  }

  /// <summary>
  /// Four-input callback over a NodePath, an optional VariableAccessModifier, a Folded over a
  /// single VariableDeclaration and a position array. Its result is taken entirely from the
  /// declaration accumulator.
  /// </summary>
  [global::System.Serializable]
  internal sealed class UnwrapDeclarationsFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableAccessModifier>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.VariableDeclaration, global::System.Collections.Generic.IEnumerable<
  global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<
  global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
  global::Vallavan.Syntax.Statement,
  global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    /// <summary>
    /// Shared instance. The class has no fields, so one object is enough for all uses.
    /// </summary>
    internal static readonly UnwrapDeclarationsFunction UnwrapInstance = new UnwrapDeclarationsFunction();

    /// <summary>
    /// Empty constructor; the debugger steps over it because of DebuggerNonUserCode.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal UnwrapDeclarationsFunction()
    {
    }

    /// <summary>
    /// Passes the declaration's collected entries straight through. The result is the same whether
    /// vam is Some or None and whatever positions or path are given.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx,
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableAccessModifier> vam, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.VariableDeclaration,
    global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    vacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // Hands back vacc.Result itself, not a copy. If it is lazy, evaluation happens when the
      // caller enumerates it.
      return vacc.Result;
    }
  }

  /// <summary>
  /// Two-input combiner over a Folded for one VariableDeclarations and a Folded for a list of
  /// VariableDeclarations. It yields the single group's entries first, followed by the list's
  /// entries.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendDeclarationListsFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<
  global::Vallavan.Syntax.VariableDeclarations,
  global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
  global::Vallavan.Syntax.Statement,
  global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    /// <summary>
    /// Single shared instance of this field-free combiner.
    /// </summary>
    internal static readonly AppendDeclarationListsFunction AppendListsInstance = new AppendDeclarationListsFunction();

    /// <summary>
    /// Parameterless constructor with no work to do.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AppendDeclarationListsFunction()
    {
    }

    /// <summary>
    /// Output is vdsacc.Result then vdssacc.Result; ctx is not read. Example: one group
    /// contributing p and a list contributing q, r gives p, q, r.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx,
    global::Vallavan.Folder.Folded<global::Vallavan.Syntax.VariableDeclarations,
    global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    vdsacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    vdssacc)
    {
      // The concatenation is lazy. Only the two Result references are taken here; their elements
      // are produced as the returned sequence is walked.
      return SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath,
      global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(vdsacc.Result, vdssacc.Result);
    }
  }

  /// <summary>
  /// One-input callback from a NodePath to a sequence fixed at construction. It behaves like
  /// ConstantPathFunction, and the plain FSharpFunc base suffices for a single argument.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConstantPathSequenceFunction : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<
  global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    /// <summary>
    /// The entries returned for every path. They are stored by reference and hidden from debugger
    /// windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<
      global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
      global::Vallavan.Syntax.Statement,
      global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;

    /// <summary>
    /// Records the sequence as given. A null argument is stored and later returned.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConstantPathSequenceFunction(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<
      global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
      global::Vallavan.Syntax.Statement,
      global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial)
    {
      // No copy is made, so the field aliases the caller's sequence.
      this.initial = initial;
    }

    /// <summary>
    /// Every path yields the same captured entries; ctx plays no part in the result.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx)
    {
      // Returns the stored reference, shared across all calls.
      return initial;
    }
  }

  /// <summary>
  /// Three-input combiner over two Folded accumulators for ParameterDeclaration and a position
  /// array. It yields the first accumulator's entries, then the second's.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AppendParameterSequencesFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<
  global::Vallavan.Syntax.ParameterDeclaration,
  global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<
  global::Vallavan.Syntax.ParameterDeclaration,
  global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<
    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<
  global::System.Tuple<global::Vallavan.Semantics.NodePath,
  global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
  global::Vallavan.Syntax.Statement,
  global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
  {
    // Shared instance; the class carries no state, so reuse is all that is needed.
    internal static readonly AppendParameterSequencesFunction AppendParametersInstance = new AppendParameterSequencesFunction();

    // Nothing to initialise in this parameterless constructor.
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AppendParameterSequencesFunction()
    {
    }

    // Output is d1acc.Result followed by d2acc.Result, while ctx and p leave it unchanged.
    // Example: first parameter entries m and second entries n, o give m, n, o; reversing the
    // arguments gives n, o, m.
    public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx,
    global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration,
    global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath,
    global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
    global::Vallavan.Syntax.Statement,
    global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    d1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
    d2acc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // SeqModule.Append defers work: neither sequence is enumerated until the caller walks the
      // returned one, and then they are walked in argument order.
      return SeqModule.Append<global::System.Tuple<global::Vallavan.Semantics.NodePath,
      global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>(d1acc.Result, d2acc.Result);
    }
  }
}
