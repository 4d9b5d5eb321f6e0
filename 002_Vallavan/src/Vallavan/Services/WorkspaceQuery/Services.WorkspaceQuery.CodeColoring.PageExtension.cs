/*
 * Supplies the per-node callbacks that a Folder fold uses to turn a syntax tree into CodeToken
 * sequences for coloring. Each class is an F# function object whose Invoke receives the node path
 * and the already-folded results of that node's children. Most classes have no state, are shared
 * through a static Instance, and either pass one child's Result up unchanged or concatenate
 * children's results in order with SeqModule.Append. The page and page-extension factories capture
 * their folded children in a builder, and applying that builder to an identifier and positions
 * yields the page's tokens.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
  /// <summary>
  /// Fold callback for an analysis-view list: returns the tokens already accumulated for the list
  /// and ignores the path, so the list contributes nothing beyond its children.
  /// </summary>
  [Serializable]
  internal sealed class ViewResultSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<AnalysisView>, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ViewResultSelector()
      : base()
    {
    }

    public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folder.Folded<FSharpList<AnalysisView>, IEnumerable<CodeToken>> avlacc)
    {
      return avlacc.Result;
    }

    /// <summary>
    /// A single shared instance is enough because the class holds no fields.
    /// </summary>
    internal static readonly ViewResultSelector Instance = new ViewResultSelector();
  }

  /// <summary>
  /// Page callback taking five arguments: the path, folded properties, optional folded layout,
  /// optional folded actions, and the folded declarations tuple. It computes no tokens itself. It
  /// returns a curried function of an identifier and then positions, and that function assembles
  /// the tokens only when it is applied.
  /// </summary>
  [Serializable]
  internal sealed class PropertyTokenFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>>, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageLayout, IEnumerable<CodeToken>>>, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageActions, IEnumerable<CodeToken>>>, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, IEnumerable<CodeToken>>, Microsoft.FSharp.Core.FSharpFunc<Identifier, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<CodeToken>>>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal PropertyTokenFactory()
      : base()
    {
    }

    [System.Diagnostics.DebuggerNonUserCode]
    public override Microsoft.FSharp.Core.FSharpFunc<Identifier, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<CodeToken>>> Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>> pacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageLayout, IEnumerable<CodeToken>>> placc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageActions, IEnumerable<CodeToken>>> paacc, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, System.Collections.Immutable.ImmutableArray<Position>>, IEnumerable<CodeToken>> cacc)
    {
      // PageTokenBuilder derives from the two-argument optimized closure, so it can be returned
      // where the nested Identifier-to-positions function type is expected.
      return new PageTokenBuilder(this, ctx, pacc, placc, paacc, cacc);
    }

    internal static readonly PropertyTokenFactory Instance = new PropertyTokenFactory();
  }

  /// <summary>
  /// Holds the folded children of one page node, captured by PropertyTokenFactory, until the
  /// identifier and positions are supplied.
  /// </summary>
  [Serializable]
  internal sealed class PageTokenBuilder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public PropertyTokenFactory Factory;

    public NodePath ctx;

    public Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>> pacc;

    public Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageLayout, IEnumerable<CodeToken>>> placc;

    public Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageActions, IEnumerable<CodeToken>>> paacc;

    public Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>> cacc;

    [System.Diagnostics.DebuggerNonUserCode]
    internal PageTokenBuilder(PropertyTokenFactory factory, NodePath ctx, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>> pacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageLayout, IEnumerable<CodeToken>>> placc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageActions, IEnumerable<CodeToken>>> paacc, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>> cacc)
      : base()
    {
      Factory = factory;
      this.ctx = ctx;
      this.pacc = pacc;
      this.placc = placc;
      this.paacc = paacc;
      this.cacc = cacc;
    }

    /// <summary>
    /// The output depends only on the captured children, because keywordId and p are not read. The
    /// order is fixed: properties, then layout, then actions, then declarations. For example, with
    /// no layout and with actions present, the sequence is pacc tokens, paacc tokens, cacc tokens.
    /// </summary>
    public override IEnumerable<CodeToken> Invoke(Identifier keywordId, ImmutableArray<Position> p)
    {
      IEnumerable<CodeToken> result = pacc.Result;
      IEnumerable<CodeToken> withLayout;
      // At runtime an F# None option is null, so this check tests for Some. Value is read only
      // when the option is present. A missing layout adds no tokens.
      if (placc != null)
        withLayout = SeqModule.Append(result, placc.Value.Result);
      else
        withLayout = result;
      IEnumerable<CodeToken> withActions;
      // The actions option gets the same None check, so a page without actions skips this step and
      // keeps the order of the other parts.
      if (paacc != null)
        withActions = SeqModule.Append(withLayout, paacc.Value.Result);
      else
        withActions = withLayout;
      // The declarations part is not optional and always comes last. Append is lazy, so no child
      // Result is enumerated until the caller iterates the final sequence.
      return SeqModule.Append(withActions, cacc.Result);
    }
  }

  /// <summary>
  /// Mirrors PropertyTokenFactory for page extensions. It takes extension layout and extension
  /// actions in place of page layout and actions, and returns a PageExtensionTokenBuilder.
  /// </summary>
  [Serializable]
  internal sealed class PageExtensionTokenFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>>, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageExtensionLayout, IEnumerable<CodeToken>>>, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageExtensionActions, IEnumerable<CodeToken>>>, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>>, Microsoft.FSharp.Core.FSharpFunc<Identifier, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<CodeToken>>>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal PageExtensionTokenFactory()
      : base()
    {
    }

    [System.Diagnostics.DebuggerNonUserCode]
    public override Microsoft.FSharp.Core.FSharpFunc<Identifier, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<CodeToken>>> Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>> pacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageExtensionLayout, IEnumerable<CodeToken>>> pelacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageExtensionActions, IEnumerable<CodeToken>>> peaacc, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>> cacc)
    {
      return new PageExtensionTokenBuilder(this, ctx, pacc, pelacc, peaacc, cacc);
    }

    internal static readonly PageExtensionTokenFactory Instance = new PageExtensionTokenFactory();
  }

  /// <summary>
  /// Holds the folded children of one page-extension node until the identifier and positions are
  /// supplied.
  /// </summary>
  [Serializable]
  internal sealed class PageExtensionTokenBuilder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public PageExtensionTokenFactory Factory;

    public NodePath ctx;

    public Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>> pacc;

    public Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageExtensionLayout, IEnumerable<CodeToken>>> pelacc;

    public Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageExtensionActions, IEnumerable<CodeToken>>> peaacc;

    public Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>> cacc;

    [System.Diagnostics.DebuggerNonUserCode]
    internal PageExtensionTokenBuilder(PageExtensionTokenFactory factory, NodePath ctx, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>> pacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageExtensionLayout, IEnumerable<CodeToken>>> pelacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<PageExtensionActions, IEnumerable<CodeToken>>> peaacc, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>> cacc)
      : base()
    {
      Factory = factory;
      this.ctx = ctx;
      this.pacc = pacc;
      this.pelacc = pelacc;
      this.peaacc = peaacc;
      this.cacc = cacc;
    }

    /// <summary>
    /// Builds the same ordering as PageTokenBuilder: properties, then the optional extension
    /// layout, then the optional extension actions, then declarations. keywordId and p are ignored.
    /// </summary>
    public override IEnumerable<CodeToken> Invoke(Identifier keywordId, ImmutableArray<Position> p)
    {
      IEnumerable<CodeToken> result = pacc.Result;
      IEnumerable<CodeToken> withLayout;
      // A null option here is None, so an extension with no layout contributes nothing at this
      // step.
      if (pelacc != null)
        withLayout = SeqModule.Append(result, pelacc.Value.Result);
      else
        withLayout = result;
      IEnumerable<CodeToken> withActions;
      if (peaacc != null)
        withActions = SeqModule.Append(withLayout, peaacc.Value.Result);
      else
        withActions = withLayout;
      // Declarations are appended last without a check. A null cacc.Result would surface only when
      // the combined sequence is enumerated.
      return SeqModule.Append(withActions, cacc.Result);
    }
  }

  /// <summary>
  /// Fold callback for a concrete control change: passes up the child's tokens and ignores the path
  /// and the positions argument.
  /// </summary>
  [Serializable]
  internal sealed class ConcreteControlChangeSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.ConcreteControlChange, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ConcreteControlChangeSelector()
      : base()
    {
    }

    public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.ConcreteControlChange, IEnumerable<CodeToken>> cccacc, ImmutableArray<Position> p)
    {
      return cccacc.Result;
    }

    internal static readonly ConcreteControlChangeSelector Instance = new ConcreteControlChangeSelector();
  }

  /// <summary>
  /// Joins an identifier and a page control. The identifier's tokens come first, then the
  /// control's, and the Positioning argument is not used. For example, identifier tokens [a] and
  /// control tokens [b, c] enumerate as a, b, c.
  /// </summary>
  [Serializable]
  internal sealed class IdentifierPageControlJoiner : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Positioning, Folder.Folded<Identifier, IEnumerable<CodeToken>>, Folder.Folded<PageControl, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal IdentifierPageControlJoiner()
      : base()
    {
    }

    public override IEnumerable<CodeToken> Invoke(NodePath ctx, Positioning p, Folder.Folded<Identifier, IEnumerable<CodeToken>> aidacc, Folder.Folded<PageControl, IEnumerable<CodeToken>> pcacc)
    {
      return SeqModule.Append(aidacc.Result, pcacc.Result);
    }

    internal static readonly IdentifierPageControlJoiner Instance = new IdentifierPageControlJoiner();
  }

  /// <summary>
  /// Joins an identifier with a property, in that order, by appending the property's tokens after
  /// the identifier's.
  /// </summary>
  [Serializable]
  internal sealed class IdentifierPropertyJoiner : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Identifier, IEnumerable<CodeToken>>, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal IdentifierPropertyJoiner()
      : base()
    {
    }

    public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folder.Folded<Identifier, IEnumerable<CodeToken>> aidacc, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeToken>> pacc)
    {
      return SeqModule.Append(aidacc.Result, pacc.Result);
    }

    internal static readonly IdentifierPropertyJoiner Instance = new IdentifierPropertyJoiner();
  }

  /// <summary>
  /// Joins one identifier with a list of identifiers. The single identifier's tokens precede the
  /// list's tokens, and the Positioning argument is ignored.
  /// </summary>
  [Serializable]
  internal sealed class IdentifierListJoiner : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Positioning, Folder.Folded<Identifier, IEnumerable<CodeToken>>, Folder.Folded<FSharpList<Identifier>, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal IdentifierListJoiner()
      : base()
    {
    }

    public override IEnumerable<CodeToken> Invoke(NodePath ctx, Positioning psng, Folder.Folded<Identifier, IEnumerable<CodeToken>> aidacc, Folder.Folded<FSharpList<Identifier>, IEnumerable<CodeToken>> cidsacc)
    {
      return SeqModule.Append(aidacc.Result, cidsacc.Result);
    }

    internal static readonly IdentifierListJoiner Instance = new IdentifierListJoiner();
  }

  /// <summary>
  /// Returns the same captured sequence for every path. Unlike the other classes it holds state, so
  /// each distinct initial sequence needs its own instance and there is no shared Instance.
  /// </summary>
  [Serializable]
  internal sealed class ConstantTokens2 : Microsoft.FSharp.Core.FSharpFunc<NodePath, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<CodeToken> initial;

    [System.Diagnostics.DebuggerNonUserCode]
    internal ConstantTokens2(IEnumerable<CodeToken> initial)
      : base()
    {
      this.initial = initial;
    }

    /// <summary>
    /// The stored reference is returned as is. If initial is a lazy sequence, each consumer that
    /// iterates it runs it again.
    /// </summary>
    public override IEnumerable<CodeToken> Invoke(NodePath ctx)
    {
      return initial;
    }
  }

  /// <summary>
  /// Combines two folded control changes by enumerating the first one's tokens, then the second
  /// one's. Swapping the arguments would reverse the token order.
  /// </summary>
  [Serializable]
  internal sealed class ControlChangeConcatenator : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<ControlChange, IEnumerable<CodeToken>>, Folder.Folded<ControlChange, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ControlChangeConcatenator()
      : base()
    {
    }

    public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folder.Folded<ControlChange, IEnumerable<CodeToken>> cc1acc, Folder.Folded<ControlChange, IEnumerable<CodeToken>> cc2acc)
    {
      return SeqModule.Append(cc1acc.Result, cc2acc.Result);
    }

    internal static readonly ControlChangeConcatenator Instance = new ControlChangeConcatenator();
  }

  /// <summary>
  /// Fold callback for a single control change: returns its accumulated tokens unchanged and
  /// ignores the path.
  /// </summary>
  [Serializable]
  internal sealed class ControlChangeResultSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<ControlChange, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ControlChangeResultSelector()
      : base()
    {
    }

    public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folder.Folded<ControlChange, IEnumerable<CodeToken>> ccacc)
    {
      return ccacc.Result;
    }

    internal static readonly ControlChangeResultSelector Instance = new ControlChangeResultSelector();
  }

  /// <summary>
  /// Fold callback for a concrete action change: returns the child's tokens. The path and the
  /// positions argument have no effect on the result.
  /// </summary>
  [Serializable]
  internal sealed class ActionChangeResultSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<ConcreteActionChange, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal ActionChangeResultSelector()
      : base()
    {
    }

    public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folder.Folded<ConcreteActionChange, IEnumerable<CodeToken>> cacacc, ImmutableArray<Position> p)
    {
      return cacacc.Result;
    }

    internal static readonly ActionChangeResultSelector Instance = new ActionChangeResultSelector();
  }

  /// <summary>
  /// Joins an identifier and a page action. The identifier's tokens come before the action's, and
  /// the Positioning argument is not used.
  /// </summary>
  [Serializable]
  internal sealed class IdentifierPageActionJoiner : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Positioning, Folder.Folded<Identifier, IEnumerable<CodeToken>>, Folder.Folded<PageAction, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal IdentifierPageActionJoiner()
      : base()
    {
    }

    public override IEnumerable<CodeToken> Invoke(NodePath ctx, Positioning p, Folder.Folded<Identifier, IEnumerable<CodeToken>> aidacc, Folder.Folded<PageAction, IEnumerable<CodeToken>> paacc)
    {
      return SeqModule.Append(aidacc.Result, paacc.Result);
    }

    internal static readonly IdentifierPageActionJoiner Instance = new IdentifierPageActionJoiner();
  }
}
