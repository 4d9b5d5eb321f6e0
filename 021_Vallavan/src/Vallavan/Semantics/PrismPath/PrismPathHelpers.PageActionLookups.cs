/*
 * These closures resolve an Identifier to an optional NodePath by trying several sources in a
 * fixed order and keeping the first one that is not None. Each Invoke first asks coi with a local
 * key, the identifier and the context NodePath, then falls back to the Result of one or more
 * Folded accumulators. These accumulators carry lookup results already computed for child
 * properties, controls, actions, layouts or code. PageLookupBuilder splits this into two steps: it
 * captures the context and the page's accumulators, then returns a PageLookup that waits for the
 * identifier and positions. GroupActionsLookup and PageLookup read the key from their owner rather
 * than from their own localKey field.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
    /// <summary>
    /// Takes only the actions accumulator in Invoke; everything else, including the properties and
    /// controls accumulators, is captured at construction. This lets a caller supply the actions
    /// result last.
    /// </summary>
    internal sealed class GroupActionsLookup : Microsoft.FSharp.Core.FSharpFunc<Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        /// <summary>
        /// Stored but not read by Invoke, which passes owner.localKey to coi instead.
        /// </summary>
        public int localKey;

        /// <summary>
        /// Supplies the localKey that Invoke passes to coi.
        /// </summary>
        public PrismPathHelpers.ya owner;

        public NodePath ctx;

        public PageGroupKind kind;

        public Identifier id;

        /// <summary>
        /// Captured properties accumulator; its Result is the second source tried, after coi.
        /// </summary>
        public Folded<Property, FSharpValueOption<NodePath>> pacc;

        /// <summary>
        /// Captured controls accumulator; its Result is tried only when both coi and the properties
        /// Result are None.
        /// </summary>
        public Folded<PageControl, FSharpValueOption<NodePath>> pcacc;

        internal GroupActionsLookup(int localKey, PrismPathHelpers.ya owner, NodePath ctx, PageGroupKind kind, Identifier id, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<PageControl, FSharpValueOption<NodePath>> pcacc)
        {
            this.localKey = localKey;
            this.owner = owner;
            this.ctx = ctx;
            this.kind = kind;
            this.id = id;
            this.pacc = pacc;
            this.pcacc = pcacc;
        }

        /// <summary>
        /// Order of precedence is coi, then properties, then controls, then actions. For example,
        /// if coi is None and pacc.Result is Some x, x is returned even when the controls and
        /// actions Results also hold values.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(Folded<PageAction, FSharpValueOption<NodePath>> paacc)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(owner.localKey, id, ctx);
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            // Each of these ternaries keeps the earlier value when it is present, so a source
            // earlier in the chain always wins over a later one.
            FSharpValueOption<NodePath> withProperties = fromId.IsNone ? fromProperties : fromId;
            FSharpValueOption<NodePath> fromControls = pcacc.Result;
            FSharpValueOption<NodePath> withControls = withProperties.IsNone ? fromControls : withProperties;
            FSharpValueOption<NodePath> fromActions = paacc.Result;
            // If every source is None, the actions Result is returned, so the outcome is None only
            // when all four are None.
            return withControls.IsNone ? fromActions : withControls;
        }
    }

    /// <summary>
    /// A five-argument curried closure with the same key-first pattern as the others: coi, then
    /// controls, then properties.
    /// </summary>
    internal sealed class ControlPropertiesLookup : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageControl, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal ControlPropertiesLookup(int localKey)
        {
            this.localKey = localKey;
        }

        /// <summary>
        /// The position array is accepted only so the signature fits the fold's callback shape; it
        /// plays no part in choosing the result.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier id, Folded<PageControl, FSharpValueOption<NodePath>> pcacc, Folded<Property, FSharpValueOption<NodePath>> pacc, ImmutableArray<Position> _p)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, id, ctx);
            FSharpValueOption<NodePath> fromControls = pcacc.Result;
            // The controls Result is used only when coi finds nothing for this identifier in ctx.
            FSharpValueOption<NodePath> withControls = fromId.IsNone ? fromControls : fromId;
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            // Note the order: controls come before properties here, whereas GroupActionsLookup
            // checks properties before controls.
            return withControls.IsNone ? fromProperties : withControls;
        }
    }

    /// <summary>
    /// Two-stage lookup over properties only: coi first, then pacc.Result. PropertiesLookupB, C and
    /// D have the same Invoke body.
    /// </summary>
    internal sealed class PropertiesLookupA : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal PropertiesLookupA(int localKey)
        {
            this.localKey = localKey;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, aid, ctx);
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            // Returns fromId whenever it is Some, even if pacc.Result is also Some.
            return fromId.IsNone ? fromProperties : fromId;
        }
    }

    /// <summary>
    /// The base case with no child accumulators: the result is exactly what coi yields for the
    /// identifier in ctx.
    /// </summary>
    internal sealed class IdentifierLookup : OptimizedClosures.FSharpFunc<NodePath, Identifier, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal IdentifierLookup(int localKey)
        {
            this.localKey = localKey;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid)
        {
            return PrismPathHelpers.coi(localKey, aid, ctx);
        }
    }

    /// <summary>
    /// Three-stage lookup: coi, then properties, then actions.
    /// </summary>
    internal sealed class PropertiesActionsLookup : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal PropertiesActionsLookup(int localKey)
        {
            this.localKey = localKey;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<PageAction, FSharpValueOption<NodePath>> paacc)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, aid, ctx);
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            FSharpValueOption<NodePath> withProperties = fromId.IsNone ? fromProperties : fromId;
            FSharpValueOption<NodePath> fromActions = paacc.Result;
            // Returns None only when coi, the properties Result and the actions Result are all
            // None.
            return withProperties.IsNone ? fromActions : withProperties;
        }
    }

    /// <summary>
    /// Combines a fold over nested Identifier nodes with a fold over properties.
    /// </summary>
    internal sealed class IdentifiersPropertiesLookup : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Identifier, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal IdentifiersPropertiesLookup(int localKey)
        {
            this.localKey = localKey;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Identifier, FSharpValueOption<NodePath>> ridacc, Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, aid, ctx);
            FSharpValueOption<NodePath> fromIdentifiers = ridacc.Result;
            FSharpValueOption<NodePath> withIdentifiers = fromId.IsNone ? fromIdentifiers : fromId;
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            // The identifiers Result is checked before the properties Result, so a match among the
            // nested identifiers takes precedence over one among the properties.
            return withIdentifiers.IsNone ? fromProperties : withIdentifiers;
        }
    }

    /// <summary>
    /// Body matches PropertiesLookupA: coi first, then the properties Result.
    /// </summary>
    internal sealed class PropertiesLookupB : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal PropertiesLookupB(int localKey)
        {
            this.localKey = localKey;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, aid, ctx);
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            return fromId.IsNone ? fromProperties : fromId;
        }
    }

    /// <summary>
    /// Body matches PropertiesLookupA: coi first, then the properties Result.
    /// </summary>
    internal sealed class PropertiesLookupC : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal PropertiesLookupC(int localKey)
        {
            this.localKey = localKey;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, aid, ctx);
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            return fromId.IsNone ? fromProperties : fromId;
        }
    }

    /// <summary>
    /// Body matches PropertiesLookupA: coi first, then the properties Result.
    /// </summary>
    internal sealed class PropertiesLookupD : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal PropertiesLookupD(int localKey)
        {
            this.localKey = localKey;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, aid, ctx);
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            return fromId.IsNone ? fromProperties : fromId;
        }
    }

    /// <summary>
    /// Same shape as ControlPropertiesLookup but with actions in place of controls: coi, then
    /// actions, then properties.
    /// </summary>
    internal sealed class ActionPropertiesLookup : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageAction, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal ActionPropertiesLookup(int localKey)
        {
            this.localKey = localKey;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier id, Folded<PageAction, FSharpValueOption<NodePath>> paacc, Folded<Property, FSharpValueOption<NodePath>> pacc, ImmutableArray<Position> _p)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, id, ctx);
            FSharpValueOption<NodePath> fromActions = paacc.Result;
            FSharpValueOption<NodePath> withActions = fromId.IsNone ? fromActions : fromId;
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            // Actions are checked before properties, so with both Some the actions value is
            // returned.
            return withActions.IsNone ? fromProperties : withActions;
        }
    }

    /// <summary>
    /// Handles a node whose layout part is optional and wrapped in FSharpOption, unlike the
    /// properties accumulator, which is always present.
    /// </summary>
    internal sealed class ExtensionLayoutLookup : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal ExtensionLayoutLookup(int localKey)
        {
            this.localKey = localKey;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier id, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> laccOpt, ImmutableArray<Position> p)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, id, ctx);
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            FSharpValueOption<NodePath> withProperties = fromId.IsNone ? fromProperties : fromId;
            FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> layoutOption = laccOpt;
            // A null FSharpOption is F#'s representation of None. With no layout present, the
            // coi-or-properties value is returned unchanged, and the layout stage neither adds nor
            // removes a match.
            if (layoutOption == null)
            {
                return withProperties;
            }
            FSharpValueOption<NodePath> fromLayout = layoutOption.Value.Result;
            // The layout Result is reached only when both coi and properties gave None.
            FSharpValueOption<NodePath> withLayout = (withProperties.IsNone ? fromLayout : withProperties);
            return withLayout;
        }
    }

    /// <summary>
    /// Two-stage lookup keyed by the variable's identifier: coi, then the properties Result.
    /// </summary>
    internal sealed class VariablePropertiesLookup : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        internal VariablePropertiesLookup(int localKey)
        {
            this.localKey = localKey;
        }

        /// <summary>
        /// Example: when coi finds vid in ctx, that path is returned and pacc.Result does not
        /// affect the outcome.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier vid, Folded<Property, FSharpValueOption<NodePath>> pacc, ImmutableArray<Position> p)
        {
            FSharpValueOption<NodePath> fromId = PrismPathHelpers.coi(localKey, vid, ctx);
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            return fromId.IsNone ? fromProperties : fromId;
        }
    }

    /// <summary>
    /// First stage of a two-step lookup: it receives the context and all the page-level
    /// accumulators, and returns a function of identifier and positions.
    /// </summary>
    internal sealed class PageLookupBuilder : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, FSharpValueOption<NodePath>>, FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>>, FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>>
    {
        public int localKey;

        internal PageLookupBuilder(int localKey)
        {
            this.localKey = localKey;
        }

        /// <summary>
        /// The properties and code accumulators are always present, while the layout and actions
        /// ones are FSharpOption and may be None (null).
        /// </summary>
        public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>> Invoke(NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> placc, FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> paacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
        {
            // Passing this as owner lets the new PageLookup call coi with this builder's localKey.
            return new PrismPathHelpers.PageLookup(localKey, this, ctx, pacc, placc, paacc, cacc);
        }
    }

    /// <summary>
    /// Second stage created by PageLookupBuilder. It holds the captured accumulators until the
    /// identifier and positions arrive.
    /// </summary>
    internal sealed class PageLookup : OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        public int localKey;

        /// <summary>
        /// Source of the key used in Invoke; the local localKey field is set too but not read
        /// there.
        /// </summary>
        public PrismPathHelpers.PageLookupBuilder owner;

        public NodePath ctx;

        public Folded<Property, FSharpValueOption<NodePath>> pacc;

        public FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> placc;

        public FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> paacc;

        /// <summary>
        /// Accumulator over the code section: variable declarations, a procedure, an event and
        /// positions. Its Result is the last fallback.
        /// </summary>
        public Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc;

        internal PageLookup(int localKey, PrismPathHelpers.PageLookupBuilder owner, NodePath ctx, Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> placc, FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> paacc, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
        {
            this.localKey = localKey;
            this.owner = owner;
            this.ctx = ctx;
            this.pacc = pacc;
            this.placc = placc;
            this.paacc = paacc;
            this.cacc = cacc;
        }

        /// <summary>
        /// Order of precedence: coi, properties, layout if present, actions if present, then code.
        /// For example, with coi None, properties None, no layout, and actions Some a, the result
        /// is a, whatever the code Result holds.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(Identifier keywordId, ImmutableArray<Position> p)
        {
            FSharpValueOption<NodePath> withLayout;
            FSharpValueOption<NodePath> withActions;
            // The keyword identifier is resolved against the captured ctx first, so a direct hit
            // on it overrides every child accumulator.
            FSharpValueOption<NodePath> fromKeyword = PrismPathHelpers.coi(owner.localKey, keywordId, ctx);
            FSharpValueOption<NodePath> fromProperties = pacc.Result;
            FSharpValueOption<NodePath> withProperties = fromKeyword.IsNone ? fromProperties : fromKeyword;
            FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> layoutOption = placc;
            // No layout (null option): carry the previous value forward, so the chain continues
            // with actions.
            if (layoutOption == null)
            {
                withLayout = withProperties;
            }
            else
            {
                FSharpValueOption<NodePath> fromLayout = layoutOption.Value.Result;
                withLayout = (withProperties.IsNone ? fromLayout : withProperties);
            }
            FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> actionsOption = paacc;
            // No actions (null option): the layout-stage value passes straight to the code
            // fallback.
            if (actionsOption == null)
            {
                withActions = withLayout;
            }
            else
            {
                FSharpValueOption<NodePath> fromActions = actionsOption.Value.Result;
                withActions = (withLayout.IsNone ? fromActions : withLayout);
            }
            FSharpValueOption<NodePath> fromCode = cacc.Result;
            // The code Result is always present, so it closes the chain; None comes back only when
            // every stage before it was None.
            return (withActions.IsNone ? fromCode : withActions);
        }
    }

    internal sealed partial class yp : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, FSharpValueOption<NodePath>>, FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>>, FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>>
    {
        /// <summary>
        /// Key passed in at construction, in the same way as the other closures in this file.
        /// </summary>
        public int localKey;

        internal yp(int localKey)
        {
            this.localKey = localKey;
        }
    }
}
