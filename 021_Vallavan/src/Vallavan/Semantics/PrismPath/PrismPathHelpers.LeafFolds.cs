/*
 * Combines the partial results of a fold over the syntax tree that searches for a NodePath, one
 * small function object per kind of node. A leaf object ignores its node's data and returns the
 * initial value captured at construction. A combining object reads the Result of each folded child
 * in source order and returns the first that is ValueSome, or the last one tried when none is. Two
 * objects, lf and lo, take their arguments in stages: they capture the earlier arguments in lg or
 * lp, which finish the work once the remaining arguments arrive.
 */
namespace Vallavan.Semantics.PrismPath;

using System;
using System.Diagnostics;
using Ast = global::Vallavan.Syntax;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.OptimizedClosures;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;

public static partial class PrismPathHelpers
{
  internal sealed partial class la : FSharpFunc<NodePath, string, ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    /// <summary>
    /// Ignores the context, the string and the positions and returns initial as it is, so a node of
    /// this shape adds nothing to the search beyond the fold's starting value.
    /// </summary>
    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, string s, ImmutableArray<Ast.Position> p) => initial;
  }

  /// <summary>
  /// Leaf for a node carrying a string and positions; every call yields the value given to the
  /// constructor.
  /// </summary>
  [Serializable]
  internal sealed class lb : FSharpFunc<NodePath, string, ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    /// <summary>
    /// Fixed at construction and returned unchanged by every Invoke; it is never reassigned here.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpValueOption<NodePath> initial;

    [DebuggerNonUserCode]
    internal lb(FSharpValueOption<NodePath> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// The context and node data play no part; the result depends only on initial.
    /// </summary>
    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, string s, ImmutableArray<Ast.Position> p) => initial;
  }

  /// <summary>
  /// Leaf for a node carrying only positions; like lb, it returns the value it was built with.
  /// </summary>
  [Serializable]
  internal sealed class lc : FSharpFunc<NodePath, ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpValueOption<NodePath> initial;

    [DebuggerNonUserCode]
    internal lc(FSharpValueOption<NodePath> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Gives the same answer for every context and position array, including an empty one.
    /// </summary>
    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, ImmutableArray<Ast.Position> p) => initial;
  }

  /// <summary>
  /// Leaf taking only the context; its result is fixed when the object is built.
  /// </summary>
  [Serializable]
  internal sealed class InitialResultLeaf : FSharpFunc<NodePath, FSharpValueOption<NodePath>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpValueOption<NodePath> initial;

    [DebuggerNonUserCode]
    internal InitialResultLeaf(FSharpValueOption<NodePath> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// No node data exists to inspect, so the captured value is the whole answer.
    /// </summary>
    public override FSharpValueOption<NodePath> Invoke(NodePath ctx) => initial;
  }

  /// <summary>
  /// Combines two folded declaration-and-scope pairs, preferring the first.
  /// </summary>
  [Serializable]
  internal sealed class le : FSharpFunc<NodePath, Folder.Folded<Tuple<Ast.VariableDeclaration, Ast.VariableScope>, FSharpValueOption<NodePath>>, Folder.Folded<Tuple<Ast.VariableDeclaration, Ast.VariableScope>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
  {
    [DebuggerNonUserCode]
    internal le() {}

    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folder.Folded<Tuple<Ast.VariableDeclaration, Ast.VariableScope>, FSharpValueOption<NodePath>> d1acc, Folder.Folded<Tuple<Ast.VariableDeclaration, Ast.VariableScope>, FSharpValueOption<NodePath>> d2acc)
    {
      // Tag 1 marks ValueSome. The first child wins when it holds a path; otherwise the second is
      // returned, whether or not it holds one.
      FSharpValueOption<NodePath> first;
      FSharpValueOption<NodePath> second;
      first = d1acc.Result;
      second = d2acc.Result;
      // Example: first ValueNone and second ValueSome(q) gives q; first ValueSome(p) gives p and
      // ignores second; both ValueNone gives ValueNone.
      if (first.Tag != 1)
      {
        return second;
      }
      return first;
    }

    /// <summary>
    /// Invoke reads no fields, so one shared instance serves every call.
    /// </summary>
    internal static readonly PrismPathHelpers.le cpp =
      new PrismPathHelpers.le();
  }

  /// <summary>
  /// Takes five arguments and returns a function still waiting for the positions; the captured
  /// values are applied only when that function is invoked.
  /// </summary>
  [Serializable]
  internal sealed class lf : FSharpFunc<NodePath, Folder.Folded<FSharpList<Ast.Annotation>, FSharpValueOption<NodePath>>, Ast.Identifier, Folder.Folded<Ast.TypeDefinition, FSharpValueOption<NodePath>>, Ast.VariableScope, FSharpFunc<ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>>
  {
    [DebuggerNonUserCode]
    internal lf() {}

    [DebuggerNonUserCode]
    public override FSharpFunc<ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, Folder.Folded<FSharpList<Ast.Annotation>, FSharpValueOption<NodePath>> annosacc, Ast.Identifier id, Folder.Folded<Ast.TypeDefinition, FSharpValueOption<NodePath>> tacc, Ast.VariableScope scope)
    {
      // Captures every argument in lg, including this object as owner, so the later call can
      // combine annosacc and tacc.
      return new PrismPathHelpers.lg(this, ctx, annosacc, id, tacc, scope);
    }

    internal static readonly PrismPathHelpers.lf cpq =
      new PrismPathHelpers.lf();
  }

  /// <summary>
  /// Holds the arguments of an lf call until the positions arrive; Invoke then uses only the two
  /// accumulated results.
  /// </summary>
  [Serializable]
  internal sealed class lg : FSharpFunc<ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public PrismPathHelpers.lf owner;

    /// <summary>
    /// Kept from the first stage; Invoke does not read it.
    /// </summary>
    public NodePath ctx;

    public Folder.Folded<FSharpList<Ast.Annotation>, FSharpValueOption<NodePath>> annosacc;

    public Ast.Identifier id;

    public Folder.Folded<Ast.TypeDefinition, FSharpValueOption<NodePath>> tacc;

    public Ast.VariableScope scope;

    [DebuggerNonUserCode]
    internal lg(PrismPathHelpers.lf owner, NodePath ctx, Folder.Folded<FSharpList<Ast.Annotation>, FSharpValueOption<NodePath>> annosacc, Ast.Identifier id, Folder.Folded<Ast.TypeDefinition, FSharpValueOption<NodePath>> tacc, Ast.VariableScope scope)
    {
      this.owner = owner;
      this.ctx = ctx;
      this.annosacc = annosacc;
      this.id = id;
      this.tacc = tacc;
      this.scope = scope;
    }

    /// <summary>
    /// The positions argument is not consulted; the answer comes from the captured accumulators
    /// alone.
    /// </summary>
    public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Ast.Position> p)
    {
      FSharpValueOption<NodePath> first;
      FSharpValueOption<NodePath> second;
      first = this.annosacc.Result;
      second = this.tacc.Result;
      // Annotations come before the type: a path found in the annotations is returned even if the
      // type also produced one.
      if (first.Tag != 1)
      {
        return second;
      }
      return first;
    }
  }

  /// <summary>
  /// Combines a variable declaration with its optional access modifier; only the declaration's
  /// folded result matters.
  /// </summary>
  [Serializable]
  internal sealed class lh : FSharpFunc<NodePath, FSharpOption<Ast.VariableAccessModifier>, Folder.Folded<Ast.VariableDeclaration, FSharpValueOption<NodePath>>, ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    [DebuggerNonUserCode]
    internal lh() {}

    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, FSharpOption<Ast.VariableAccessModifier> vam, Folder.Folded<Ast.VariableDeclaration, FSharpValueOption<NodePath>> vacc, ImmutableArray<Ast.Position> p)
    {
      // The modifier may be None and the positions may be empty; neither changes the result.
      return vacc.Result;
    }

    internal static readonly PrismPathHelpers.lh cps =
      new PrismPathHelpers.lh();
  }

  /// <summary>
  /// Joins one folded group of declarations with the folded remainder of the list.
  /// </summary>
  [Serializable]
  internal sealed class li : FSharpFunc<NodePath, Folder.Folded<Ast.VariableDeclarations, FSharpValueOption<NodePath>>, Folder.Folded<FSharpList<Ast.VariableDeclarations>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
  {
    [DebuggerNonUserCode]
    internal li() {}

    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folder.Folded<Ast.VariableDeclarations, FSharpValueOption<NodePath>> vdsacc, Folder.Folded<FSharpList<Ast.VariableDeclarations>, FSharpValueOption<NodePath>> vdssacc)
    {
      FSharpValueOption<NodePath> first;
      FSharpValueOption<NodePath> second;
      first = vdsacc.Result;
      second = vdssacc.Result;
      // The head group takes priority; the rest of the list is returned only when the head found
      // nothing.
      if (first.Tag != 1)
      {
        return second;
      }
      return first;
    }

    internal static readonly PrismPathHelpers.li cpt =
      new PrismPathHelpers.li();
  }

  /// <summary>
  /// Context-only leaf with the same behaviour as InitialResultLeaf and lq: it returns initial for
  /// any context.
  /// </summary>
  [Serializable]
  internal sealed class lj : FSharpFunc<NodePath, FSharpValueOption<NodePath>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpValueOption<NodePath> initial;

    [DebuggerNonUserCode]
    internal lj(FSharpValueOption<NodePath> initial)
    {
      this.initial = initial;
    }

    public override FSharpValueOption<NodePath> Invoke(NodePath ctx) => initial;
  }

  /// <summary>
  /// Combines two folded parameter declarations in order, ignoring the positions.
  /// </summary>
  [Serializable]
  internal sealed class FirstOfParameterPair : FSharpFunc<NodePath, Folder.Folded<Ast.ParameterDeclaration, FSharpValueOption<NodePath>>, Folder.Folded<Ast.ParameterDeclaration, FSharpValueOption<NodePath>>, ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    [DebuggerNonUserCode]
    internal FirstOfParameterPair() {}

    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folder.Folded<Ast.ParameterDeclaration, FSharpValueOption<NodePath>> d1acc, Folder.Folded<Ast.ParameterDeclaration, FSharpValueOption<NodePath>> d2acc, ImmutableArray<Ast.Position> p)
    {
      FSharpValueOption<NodePath> first;
      FSharpValueOption<NodePath> second;
      first = d1acc.Result;
      second = d2acc.Result;
      // Example: d1acc ValueNone and d2acc ValueSome(p) returns p; if both are ValueNone the
      // result is ValueNone from d2acc.
      if (first.Tag != 1)
      {
        return second;
      }
      return first;
    }

    /// <summary>
    /// The object holds no state, so this single instance can be reused for every pair.
    /// </summary>
    internal static readonly PrismPathHelpers.FirstOfParameterPair Instance =
      new PrismPathHelpers.FirstOfParameterPair();
  }

  /// <summary>
  /// Parameter leaf whose only searchable part is its type; the evaluation mode, identifier and
  /// positions are ignored.
  /// </summary>
  [Serializable]
  internal sealed class ll : FSharpFunc<NodePath, Ast.ParameterEvaluation, Ast.Identifier, Folder.Folded<Ast.TypeDefinition, FSharpValueOption<NodePath>>, ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    [DebuggerNonUserCode]
    internal ll() {}

    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Ast.ParameterEvaluation pe, Ast.Identifier id, Folder.Folded<Ast.TypeDefinition, FSharpValueOption<NodePath>> tacc, ImmutableArray<Ast.Position> p)
    {
      // Returns the folded type result directly, so a parameter yields a path exactly when its
      // type did.
      return tacc.Result;
    }

    internal static readonly PrismPathHelpers.ll cpv =
      new PrismPathHelpers.ll();
  }

  /// <summary>
  /// Combines an optional declarations section with a statement, checking initial before either of
  /// them.
  /// </summary>
  [Serializable]
  internal sealed class lm : FSharpFunc<NodePath, FSharpOption<Folder.Folded<Ast.VariableDeclarations, FSharpValueOption<NodePath>>>, Folder.Folded<Ast.Statement, FSharpValueOption<NodePath>>, ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpValueOption<NodePath> initial;

    [DebuggerNonUserCode]
    internal lm(FSharpValueOption<NodePath> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Search order: initial, then the declarations if present, then the statement.
    /// </summary>
    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, FSharpOption<Folder.Folded<Ast.VariableDeclarations, FSharpValueOption<NodePath>>> vacc, Folder.Folded<Ast.Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Ast.Position> p)
    {
      FSharpValueOption<NodePath> first;
      FSharpValueOption<NodePath> second;
      // An F# option that is None is represented by null, so this branch runs only when a
      // declarations section exists.
      if (!(vacc is null))
      {
        FSharpValueOption<NodePath> declared = vacc.Value.Result;
        // initial takes priority here: the declarations' result is used only when initial holds no
        // path.
        first = initial.Tag != 1 ? declared : initial;
      }
      else
      {
        // Without declarations, initial is the only candidate before the statement.
        first = initial;
      }
      second = sacc.Result;
      // Example: initial ValueNone, declarations ValueNone and statement ValueSome(s) returns s;
      // initial ValueSome(i) returns i regardless of the others.
      if (first.Tag != 1)
      {
        return second;
      }
      return first;
    }
  }

  /// <summary>
  /// Type-definition node with an optional identifier; the identifier, even when present, plays no
  /// part.
  /// </summary>
  [Serializable]
  internal sealed class ln : FSharpFunc<NodePath, FSharpOption<Ast.Identifier>, Folder.Folded<Ast.TypeDefinition, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
  {
    [DebuggerNonUserCode]
    internal ln() {}

    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, FSharpOption<Ast.Identifier> idOpt, Folder.Folded<Ast.TypeDefinition, FSharpValueOption<NodePath>> tdacc)
    {
      // Returns the folded type-definition result directly.
      return tdacc.Result;
    }

    internal static readonly PrismPathHelpers.ln cpw =
      new PrismPathHelpers.ln();
  }

  /// <summary>
  /// First stage of a procedure-header combiner; it takes five arguments and returns a function
  /// awaiting the return type and the positions.
  /// </summary>
  [Serializable]
  internal sealed class lo : FSharpFunc<NodePath, Folder.Folded<FSharpList<Ast.Annotation>, FSharpValueOption<NodePath>>, Ast.ProcedureScope, Ast.Identifier, Folder.Folded<Ast.ParameterDeclaration, FSharpValueOption<NodePath>>, Microsoft.FSharp.Core.FSharpFunc<Folder.Folded<FSharpOption<Ast.ReturnType>, FSharpValueOption<NodePath>>, Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>>>
  {
    [DebuggerNonUserCode]
    internal lo() {}

    [DebuggerNonUserCode]
    public override Microsoft.FSharp.Core.FSharpFunc<Folder.Folded<FSharpOption<Ast.ReturnType>, FSharpValueOption<NodePath>>, Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>> Invoke(NodePath ctx, Folder.Folded<FSharpList<Ast.Annotation>, FSharpValueOption<NodePath>> annoacc, Ast.ProcedureScope ps, Ast.Identifier id, Folder.Folded<Ast.ParameterDeclaration, FSharpValueOption<NodePath>> pdacc)
    {
      // The returned lp keeps these arguments; annoacc and pdacc are combined with the return type
      // only when lp is invoked.
      return new PrismPathHelpers.lp(this, ctx, annoacc, ps, id, pdacc);
    }

    internal static readonly PrismPathHelpers.lo cpx =
      new PrismPathHelpers.lo();
  }

  /// <summary>
  /// Second stage of lo: it holds the header arguments until the folded return type and the
  /// positions are supplied.
  /// </summary>
  [Serializable]
  internal sealed class lp : FSharpFunc<Folder.Folded<FSharpOption<Ast.ReturnType>, FSharpValueOption<NodePath>>, ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    /// <summary>
    /// Reference back to the lo that created this object; Invoke does not read it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public PrismPathHelpers.lo owner;

    public NodePath ctx;

    public Folder.Folded<FSharpList<Ast.Annotation>, FSharpValueOption<NodePath>> annoacc;

    public Ast.ProcedureScope ps;

    public Ast.Identifier id;

    public Folder.Folded<Ast.ParameterDeclaration, FSharpValueOption<NodePath>> pdacc;

    [DebuggerNonUserCode]
    internal lp(PrismPathHelpers.lo owner, NodePath ctx, Folder.Folded<FSharpList<Ast.Annotation>, FSharpValueOption<NodePath>> annoacc, Ast.ProcedureScope ps, Ast.Identifier id, Folder.Folded<Ast.ParameterDeclaration, FSharpValueOption<NodePath>> pdacc)
    {
      this.owner = owner;
      this.ctx = ctx;
      this.annoacc = annoacc;
      this.ps = ps;
      this.id = id;
      this.pdacc = pdacc;
    }

    /// <summary>
    /// Precedence is annotations, then parameters, then return type; the first ValueSome wins.
    /// </summary>
    public override FSharpValueOption<NodePath> Invoke(Folder.Folded<FSharpOption<Ast.ReturnType>, FSharpValueOption<NodePath>> rtoacc, ImmutableArray<Ast.Position> p)
    {
      FSharpValueOption<NodePath> first;
      FSharpValueOption<NodePath> annotations;
      FSharpValueOption<NodePath> parameters;
      FSharpValueOption<NodePath> returnType;
      annotations = this.annoacc.Result;
      parameters = this.pdacc.Result;
      // Example: annotations ValueNone and parameters ValueSome(p) makes first p, so the return
      // type is never returned.
      if (annotations.Tag != 1)
      {
        first = parameters;
      }
      else
      {
        first = annotations;
      }
      // The return type is consulted only as the fallback when annotations and parameters both
      // found nothing.
      returnType = rtoacc.Result;
      if (first.Tag != 1)
      {
        return returnType;
      }
      return first;
    }
  }

  /// <summary>
  /// Context-only leaf that returns the value given at construction, like InitialResultLeaf and lj.
  /// </summary>
  [Serializable]
  internal sealed class lq : Microsoft.FSharp.Core.FSharpFunc<NodePath, FSharpValueOption<NodePath>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpValueOption<NodePath> initial;

    [DebuggerNonUserCode]
    internal lq(FSharpValueOption<NodePath> initial)
    {
      this.initial = initial;
    }

    public override FSharpValueOption<NodePath> Invoke(NodePath ctx) => initial;
  }

  /// <summary>
  /// Combines the folded results of two procedure declarations, preferring the first.
  /// </summary>
  [Serializable]
  internal sealed class lr : FSharpFunc<NodePath, Folder.Folded<Ast.ProcedureDeclaration, FSharpValueOption<NodePath>>, Folder.Folded<Ast.ProcedureDeclaration, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
  {
    [DebuggerNonUserCode]
    internal lr() {}

    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folder.Folded<Ast.ProcedureDeclaration, FSharpValueOption<NodePath>> pd1acc, Folder.Folded<Ast.ProcedureDeclaration, FSharpValueOption<NodePath>> pd2acc)
    {
      FSharpValueOption<NodePath> first;
      FSharpValueOption<NodePath> second;
      first = pd1acc.Result;
      second = pd2acc.Result;
      // The second procedure's result is returned only when the first produced no path, even if it
      // too is ValueNone.
      if (first.Tag != 1)
      {
        return second;
      }
      return first;
    }

    /// <summary>
    /// No fields are read, so the same instance is shared.
    /// </summary>
    internal static readonly PrismPathHelpers.lr cpz =
      new PrismPathHelpers.lr();
  }

  [Serializable]
  internal sealed partial class ls : FSharpFunc<NodePath, Ast.ProcedureDeclaration, Folder.Folded<Tuple<FSharpList<Ast.Annotation>, Ast.ProcedureScope, Ast.Identifier, Ast.ParameterDeclaration, FSharpOption<Ast.ReturnType>, ImmutableArray<Ast.Position>>, FSharpValueOption<NodePath>>, FSharpOption<Folder.Folded<Tuple<FSharpOption<Ast.VariableDeclarations>, Ast.Statement, ImmutableArray<Ast.Position>>, FSharpValueOption<NodePath>>>, ImmutableArray<Ast.Position>, FSharpValueOption<NodePath>>
  {
    /// <summary>
    /// Stateless; Invoke relies only on its arguments.
    /// </summary>
    [DebuggerNonUserCode]
    internal ls() {}

    /// <summary>The path found in the procedure's header, else in its body (when it has one).</summary>
    public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Ast.ProcedureDeclaration proc, Folder.Folded<Tuple<FSharpList<Ast.Annotation>, Ast.ProcedureScope, Ast.Identifier, Ast.ParameterDeclaration, FSharpOption<Ast.ReturnType>, ImmutableArray<Ast.Position>>, FSharpValueOption<NodePath>> hacc, FSharpOption<Folder.Folded<Tuple<FSharpOption<Ast.VariableDeclarations>, Ast.Statement, ImmutableArray<Ast.Position>>, FSharpValueOption<NodePath>>> bodyOpt, ImmutableArray<Ast.Position> p)
    {
      var header = hacc.Result;
      // IsSome is the same test as Tag 1. A null bodyOpt is None, meaning the procedure has no
      // body, so the header's result, even ValueNone, is final. Example: header ValueNone with a
      // body holding ValueSome(b) gives b.
      if (header.IsSome || bodyOpt == null) return header;
      return bodyOpt.Value.Result;
    }
  }
}
