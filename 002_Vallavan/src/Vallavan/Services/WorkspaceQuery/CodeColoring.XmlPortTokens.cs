/*
 * Builds CodeToken sequences for XML port, property, enum value, assembly and .NET type
 * declaration nodes by combining token sequences that child nodes have already produced, each read
 * from a Folded value's Result. Most classes are stateless F# multi-argument function objects
 * shared through a static Instance; their Invoke concatenates the child sequences in argument
 * order with Seq.append, or passes one through unchanged. ReferenceTokenBuilder and
 * PositionTokenFactory work in two stages: they capture their arguments in a
 * ReferenceTokenSequence or PositionTokenSequence and return it as a function that still waits for
 * a position argument. The Stored* classes return a fixed sequence whatever NodePath they get.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
  /// <summary>
  /// Takes a node path, identifier, object reference and the folded query-element and property
  /// results, and returns a function over a position array instead of a token sequence. That
  /// one-argument function is a ReferenceTokenSequence, which must be invoked with the positions
  /// before any tokens come out.
  /// </summary>
  [Serializable]
  internal sealed class ReferenceTokenBuilder : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReferenceTokenBuilder()
    {
    }

    /// <summary>
    /// Because this overrides the five-argument Invoke of the optimized closure base, callers that
    /// supply all five arguments at once avoid building intermediate partial applications.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public override FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<CodeToken>> Invoke(NodePath ctx, Identifier id, ObjectReference tref, global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeToken>> qeacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pracc)
    {
      // Captures every argument, including this builder as owner, in a new object per call, so two
      // calls never share captured state.
      return new ReferenceTokenSequence(this, ctx, id, tref, qeacc, pracc);
    }

    /// <summary>
    /// Holds no per-call state, so one shared instance serves every caller.
    /// </summary>
    internal static readonly ReferenceTokenBuilder Instance = new ReferenceTokenBuilder();
  }

  /// <summary>
  /// Second stage of ReferenceTokenBuilder: holds the captured arguments until a position array
  /// arrives.
  /// </summary>
  [Serializable]
  internal sealed class ReferenceTokenSequence : FSharpFunc<global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    /// <summary>
    /// Hidden from debugger variable windows; it only links back to the creating builder and no
    /// method here reads it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public ReferenceTokenBuilder Owner;
    /// <summary>
    /// The path, identifier and reference are stored but do not affect the result; only qeacc and
    /// pacc feed Invoke.
    /// </summary>
    public NodePath ctx;
    public Identifier id;
    public ObjectReference tref;
    public global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeToken>> qeacc;
    public global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pracc;

    /// <summary>
    /// Copies the arguments into public fields as given, with no validation.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReferenceTokenSequence(ReferenceTokenBuilder owner, NodePath ctx, Identifier id, ObjectReference tref, global::Vallavan.Folder.Folded<QueryElement, global::System.Collections.Generic.IEnumerable<CodeToken>> qeacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pracc)
    {
      Owner = owner;
      this.ctx = ctx;
      this.id = id;
      this.tref = tref;
      this.qeacc = qeacc;
      this.pracc = pracc;
    }

    /// <summary>
    /// The positions argument does not change the output; the same captured results are returned
    /// for any array.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::System.Collections.Immutable.ImmutableArray<Position> positions)
    {
      // Query-element tokens come first, then property tokens; for example, qeacc yielding a, b
      // and pracc yielding c gives a, b, c. Result is read now, but elements are produced only
      // when the returned sequence is enumerated.
      return SeqModule.Append<CodeToken>(qeacc.Result, pracc.Result);
    }
  }

  /// <summary>
  /// Combines the folded optional-identifier result with the folded property result in one
  /// five-argument call, with no second stage.
  /// </summary>
  [Serializable]
  internal sealed class FieldTokenJoiner : OptimizedClosures.FSharpFunc<NodePath, Identifier, global::Vallavan.Folder.Folded<FSharpOption<Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal FieldTokenJoiner()
    {
    }

    /// <summary>
    /// The path, identifier and positions have no effect on the output.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier id, global::Vallavan.Folder.Folded<FSharpOption<Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>> fieldacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pracc, global::System.Collections.Immutable.ImmutableArray<Position> positions)
    {
      // Field tokens precede property tokens; if fieldacc is empty the result is just pracc's
      // tokens.
      return SeqModule.Append<CodeToken>(fieldacc.Result, pracc.Result);
    }

    /// <summary>
    /// Stateless, so a single shared instance is enough.
    /// </summary>
    internal static readonly FieldTokenJoiner Instance = new FieldTokenJoiner();
  }

  /// <summary>
  /// Same shape as FieldTokenJoiner except that the first folded value is keyed on an Identifier
  /// rather than an optional one.
  /// </summary>
  [Serializable]
  internal sealed class NameTokenJoiner : OptimizedClosures.FSharpFunc<NodePath, Identifier, global::Vallavan.Folder.Folded<Identifier, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal NameTokenJoiner()
    {
    }

    /// <summary>
    /// The output depends only on the two folded results, in the order fieldacc then pracc.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier name, global::Vallavan.Folder.Folded<Identifier, global::System.Collections.Generic.IEnumerable<CodeToken>> fieldacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pracc, global::System.Collections.Immutable.ImmutableArray<Position> positions)
    {
      return SeqModule.Append<CodeToken>(fieldacc.Result, pracc.Result);
    }

    internal static readonly NameTokenJoiner Instance = new NameTokenJoiner();
  }

  /// <summary>
  /// Returns the folded XML port node result as is, which lets the enclosing combination reuse a
  /// child's tokens with no extra tokens of its own.
  /// </summary>
  [Serializable]
  internal sealed class XmlPortPassThrough : OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal XmlPortPassThrough()
    {
    }

    /// <summary>
    /// Neither the path nor the position array is consulted.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>> nacc, global::System.Collections.Immutable.ImmutableArray<Position> p)
    {
      // Returns the same sequence object held in Result, not a copy, so anything that enumerates
      // it sees exactly the child's tokens.
      return nacc.Result;
    }

    internal static readonly XmlPortPassThrough Instance = new XmlPortPassThrough();
  }

  /// <summary>
  /// Wraps one token sequence given at construction and hands it back for any path.
  /// </summary>
  [Serializable]
  internal sealed class StoredTokenSource : FSharpFunc<NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    /// <summary>
    /// Set once by the constructor; different instances can hold different sequences.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal StoredTokenSource(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// The path argument is ignored; two different paths yield the identical sequence object.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx)
    {
      return initial;
    }
  }

  /// <summary>
  /// Joins the results of two XML port nodes, for example two sibling elements, into one sequence.
  /// </summary>
  [Serializable]
  internal sealed class XmlPortTokenConcat : OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal XmlPortTokenConcat()
    {
    }

    /// <summary>
    /// The order of the two arguments fixes the token order: e1acc's tokens always precede e2acc's.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>> e1acc, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>> e2acc)
    {
      // Enumerating the returned sequence twice enumerates both sources twice, so any lazy work
      // behind them runs again.
      return SeqModule.Append<CodeToken>(e1acc.Result, e2acc.Result);
    }

    internal static readonly XmlPortTokenConcat Instance = new XmlPortTokenConcat();
  }

  /// <summary>
  /// Counterpart of XmlPortPassThrough for AbstractXmlPortNode results, returning the child's
  /// tokens untouched.
  /// </summary>
  [Serializable]
  internal sealed class AbstractXmlPortPassThrough : OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<AbstractXmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AbstractXmlPortPassThrough()
    {
    }

    /// <summary>
    /// The path and positions are unused; the result is exactly nacc.Result.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<AbstractXmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>> nacc, global::System.Collections.Immutable.ImmutableArray<Position> p)
    {
      return nacc.Result;
    }

    internal static readonly AbstractXmlPortPassThrough Instance = new AbstractXmlPortPassThrough();
  }

  /// <summary>
  /// Combines a node that carries a name and an object reference with its property list, ignoring
  /// both the name and the reference.
  /// </summary>
  [Serializable]
  internal sealed class XmlPortPropertyJoiner : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal XmlPortPropertyJoiner()
    {
    }

    /// <summary>
    /// Node tokens come before property tokens; with nacc yielding x and pacc yielding y and z, the
    /// output is x, y, z.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier name, ObjectReference table, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>> nacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
    {
      return SeqModule.Append<CodeToken>(nacc.Result, pacc.Result);
    }

    internal static readonly XmlPortPropertyJoiner Instance = new XmlPortPropertyJoiner();
  }

  /// <summary>
  /// Like XmlPortPropertyJoiner but without the object reference argument.
  /// </summary>
  [Serializable]
  internal sealed class XmlPortPropertyAppender : OptimizedClosures.FSharpFunc<NodePath, Identifier, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal XmlPortPropertyAppender()
    {
    }

    /// <summary>
    /// The name argument does not appear in the output; only the two folded results are
    /// concatenated.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier name, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>> nacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
    {
      return SeqModule.Append<CodeToken>(nacc.Result, pacc.Result);
    }

    internal static readonly XmlPortPropertyAppender Instance = new XmlPortPropertyAppender();
  }

  /// <summary>
  /// First stage of a two-stage combiner for a node with an expression, a nested XML port node and
  /// properties; it returns a PositionTokenSequence that waits for a single Position.
  /// </summary>
  [Serializable]
  internal sealed class PositionTokenFactory : OptimizedClosures.FSharpFunc<NodePath, Identifier, global::Vallavan.Folder.Folded<Expression, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, FSharpFunc<Position, global::System.Collections.Generic.IEnumerable<CodeToken>>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal PositionTokenFactory()
    {
    }

    /// <summary>
    /// Called with all five arguments at once; the tokens are produced only when the returned
    /// function is invoked with a position.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public override FSharpFunc<Position, global::System.Collections.Generic.IEnumerable<CodeToken>> Invoke(NodePath ctx, Identifier name, global::Vallavan.Folder.Folded<Expression, global::System.Collections.Generic.IEnumerable<CodeToken>> eacc, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>> nacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
    {
      // A new capture object is made per call, so each result keeps its own folded values.
      return new PositionTokenSequence(this, ctx, name, eacc, nacc, pacc);
    }

    internal static readonly PositionTokenFactory Instance = new PositionTokenFactory();
  }

  /// <summary>
  /// Holds the arguments captured by PositionTokenFactory until a position arrives.
  /// </summary>
  [Serializable]
  internal sealed class PositionTokenSequence : FSharpFunc<Position, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    /// <summary>
    /// Back-reference to the creating factory; Invoke does not read it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public PositionTokenFactory Owner;
    /// <summary>
    /// The path and name are captured but play no part in the output.
    /// </summary>
    public NodePath ctx;
    public Identifier name;
    public global::Vallavan.Folder.Folded<Expression, global::System.Collections.Generic.IEnumerable<CodeToken>> eacc;
    public global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>> nacc;
    public global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal PositionTokenSequence(PositionTokenFactory owner, NodePath ctx, Identifier name, global::Vallavan.Folder.Folded<Expression, global::System.Collections.Generic.IEnumerable<CodeToken>> eacc, global::Vallavan.Folder.Folded<XmlPortNode, global::System.Collections.Generic.IEnumerable<CodeToken>> nacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
    {
      Owner = owner;
      this.ctx = ctx;
      this.name = name;
      this.eacc = eacc;
      this.nacc = nacc;
      this.pacc = pacc;
    }

    /// <summary>
    /// The position does not change the output; the same three captured results are joined for any
    /// value of epos.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(Position epos)
    {
      // Joins three sequences in a fixed order: expression, then node, then properties. For
      // example eacc yielding a, nacc yielding b and c, and pacc empty gives a, b, c.
      return SeqModule.Append<CodeToken>(SeqModule.Append<CodeToken>(eacc.Result, nacc.Result), pacc.Result);
    }
  }

  /// <summary>
  /// Returns a property list's tokens for a named node without adding any of its own.
  /// </summary>
  [Serializable]
  internal sealed class PropertyPassThrough : OptimizedClosures.FSharpFunc<NodePath, Identifier, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal PropertyPassThrough()
    {
    }

    /// <summary>
    /// The path and name are ignored; the output is pacc.Result itself.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier name, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
    {
      return pacc.Result;
    }

    internal static readonly PropertyPassThrough Instance = new PropertyPassThrough();
  }

  /// <summary>
  /// Joins an expression's tokens with a property list's tokens for a named node that also carries
  /// a Position.
  /// </summary>
  [Serializable]
  internal sealed class ExpressionPropertyJoiner : OptimizedClosures.FSharpFunc<NodePath, Identifier, global::Vallavan.Folder.Folded<Expression, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, Position, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ExpressionPropertyJoiner()
    {
    }

    /// <summary>
    /// The path, name and position do not affect the result.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier name, global::Vallavan.Folder.Folded<Expression, global::System.Collections.Generic.IEnumerable<CodeToken>> eacc, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc, Position epos)
    {
      // Expression tokens come first, then property tokens.
      return SeqModule.Append<CodeToken>(eacc.Result, pacc.Result);
    }

    internal static readonly ExpressionPropertyJoiner Instance = new ExpressionPropertyJoiner();
  }

  /// <summary>
  /// Holds one token sequence and returns it for any path, like StoredTokenSource.
  /// </summary>
  [Serializable]
  internal sealed class StoredNodeTokens : FSharpFunc<NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    /// <summary>
    /// Assigned once in the constructor and not changed by any member here.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal StoredNodeTokens(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// The path argument is not consulted.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx)
    {
      return initial;
    }
  }

  /// <summary>
  /// Joins the results of two enum values, one after the other.
  /// </summary>
  [Serializable]
  internal sealed class EnumValueTokenJoiner : OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<EnumValue, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<EnumValue, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal EnumValueTokenJoiner()
    {
    }

    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<EnumValue, global::System.Collections.Generic.IEnumerable<CodeToken>> ev1acc, global::Vallavan.Folder.Folded<EnumValue, global::System.Collections.Generic.IEnumerable<CodeToken>> ev2acc)
    {
      // ev1acc's tokens come first; if both inputs are empty the result is an empty sequence.
      return SeqModule.Append<CodeToken>(ev1acc.Result, ev2acc.Result);
    }

    internal static readonly EnumValueTokenJoiner Instance = new EnumValueTokenJoiner();
  }

  /// <summary>
  /// Takes an integer id, a name and a property list's folded result, and returns only that
  /// property result.
  /// </summary>
  [Serializable]
  internal sealed class PropertyIdPassThrough : OptimizedClosures.FSharpFunc<NodePath, int, Identifier, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal PropertyIdPassThrough()
    {
    }

    /// <summary>
    /// The path, integer id, name and positions are all ignored.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, int id, Identifier name, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc, global::System.Collections.Immutable.ImmutableArray<Position> p)
    {
      return pacc.Result;
    }

    internal static readonly PropertyIdPassThrough Instance = new PropertyIdPassThrough();
  }

  /// <summary>
  /// Another holder that returns one fixed sequence for any path.
  /// </summary>
  [Serializable]
  internal sealed class StoredPathTokens : FSharpFunc<NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal StoredPathTokens(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Returns the stored sequence object as is, so callers share it.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx)
    {
      return initial;
    }
  }

  /// <summary>
  /// Joins the results of two .NET assembly nodes in argument order.
  /// </summary>
  [Serializable]
  internal sealed class AssemblyTokenJoiner : OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<DotNetAssembly, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<DotNetAssembly, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AssemblyTokenJoiner()
    {
    }

    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<DotNetAssembly, global::System.Collections.Generic.IEnumerable<CodeToken>> a1acc, global::Vallavan.Folder.Folded<DotNetAssembly, global::System.Collections.Generic.IEnumerable<CodeToken>> a2acc)
    {
      // a1acc's tokens precede a2acc's; enumeration is deferred until the result is iterated.
      return SeqModule.Append<CodeToken>(a1acc.Result, a2acc.Result);
    }

    internal static readonly AssemblyTokenJoiner Instance = new AssemblyTokenJoiner();
  }

  /// <summary>
  /// Joins a property list's tokens with a .NET type declaration's tokens for a node with an
  /// identifier and positions.
  /// </summary>
  [Serializable]
  internal sealed class PropertyTypeTokenJoiner : OptimizedClosures.FSharpFunc<NodePath, Identifier, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<DotNetTypeDeclaration, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Immutable.ImmutableArray<Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal PropertyTypeTokenJoiner()
    {
    }

    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx, Identifier id, global::Vallavan.Folder.Folded<Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc, global::Vallavan.Folder.Folded<DotNetTypeDeclaration, global::System.Collections.Generic.IEnumerable<CodeToken>> tacc, global::System.Collections.Immutable.ImmutableArray<Position> p)
    {
      // Property tokens come first, then declaration tokens; the identifier and positions are not
      // used.
      return SeqModule.Append<CodeToken>(pacc.Result, tacc.Result);
    }

    internal static readonly PropertyTypeTokenJoiner Instance = new PropertyTypeTokenJoiner();
  }

  /// <summary>
  /// Holds one token sequence for declaration-level use and returns it for any path.
  /// </summary>
  [Serializable]
  internal sealed class StoredDeclarationTokens : FSharpFunc<NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal StoredDeclarationTokens(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// The path argument is ignored and the stored sequence is returned unchanged.
    /// </summary>
    public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(NodePath ctx)
    {
      return initial;
    }
  }

  [Serializable]
  internal sealed partial class DeclarationTokenMerger : OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<DotNetTypeDeclaration, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<DotNetTypeDeclaration, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
  {
    /// <summary>
    /// The class holds no fields, so construction does no work.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal DeclarationTokenMerger()
    {
    }
  }
}
