/*
 * Supplies closures that serve as combining steps in folds over page, view, report data item and
 * column syntax, each step yielding an FSharpValueOption<NodePath>. Every value-returning Invoke
 * first calls PrismPathHelpers.coi with the instance's localKey, a name identifier and the context
 * path. It then falls back, in a fixed order, to the Result of each child fold and returns the
 * first value that is not None, or None if all are None. yp, ReportDataItemMatch and zc take the
 * node's parts in a first stage and return a second-stage closure (yq,
 * ReportDataItemPositionsMatch, zd) that stores them and does the search once the remaining
 * arguments arrive.
 */
using System;
using System.Collections.Immutable;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
    internal sealed partial class yp : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, FSharpValueOption<NodePath>>, FSharpOption<Folder.Folded<PageExtensionLayout, FSharpValueOption<NodePath>>>, FSharpOption<Folder.Folded<PageExtensionActions, FSharpValueOption<NodePath>>>, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>>
    {
        /// <summary>
        /// Does no searching itself: it captures its localKey, itself and the five fold arguments
        /// in a yq. Any match is found only when that yq is later applied to a keyword identifier
        /// and a position array.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>> Invoke(NodePath ctx, Folder.Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folder.Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelacc, FSharpOption<Folder.Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaacc, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
        {
            return new yq(localKey, this, ctx, pacc, pelacc, peaacc, cacc);
        }
    }

    /// <summary>
    /// Second stage of yp; the fallback order is keyword, properties, optional layout, optional
    /// actions, then code section.
    /// </summary>
    [Serializable]
    internal sealed class yq : OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        /// <summary>
        /// Receives the same value as the creating yp's localKey and is what this class hands to
        /// coi.
        /// </summary>
        public int localKey;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public yp parent;
        public NodePath ctx;
        public Folder.Folded<Property, FSharpValueOption<NodePath>> pacc;
        public FSharpOption<Folder.Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelacc;
        public FSharpOption<Folder.Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaacc;
        public Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal yq(int localKey, yp a, NodePath ctx, Folder.Folded<Property, FSharpValueOption<NodePath>> pacc, FSharpOption<Folder.Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelacc, FSharpOption<Folder.Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaacc, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>> cacc)
        {
            this.localKey = localKey;
            this.parent = a;
            this.ctx = ctx;
            this.pacc = pacc;
            this.pelacc = pelacc;
            this.peaacc = peaacc;
            this.cacc = cacc;
        }
        public override FSharpValueOption<NodePath> Invoke(Identifier keywordId, ImmutableArray<Position> p)
        {
            // The keyword identifier arrives only at this stage, so the node's own match is tried
            // before any child fold is consulted.
            var keywordPath = PrismPathHelpers.coi(this.localKey, keywordId, this.ctx);
            var propertyPath = this.pacc.Result;
            // pacc.Result has already been read at this point, whether or not the keyword matched.
            var afterProperties = !keywordPath.IsNone ? keywordPath : propertyPath;
            var layout = this.pelacc;
            // A missing layout section (None option) is skipped rather than treated as a failed
            // search, so afterProperties passes through unchanged; the layout fold's Result is
            // read only when the section exists and nothing earlier matched.
            var afterLayout = !FSharpOption<Folder.Folded<PageExtensionLayout, FSharpValueOption<NodePath>>>.get_IsSome(layout) ? afterProperties : (!afterProperties.IsNone ? afterProperties : layout.Value.Result);
            var actions = this.peaacc;
            // Same rule as the layout step. Example: keyword None, properties None, layout Some
            // with Result Some L, then afterLayout is L and afterActions stays L without reading
            // the actions fold.
            var afterActions = !FSharpOption<Folder.Folded<PageExtensionActions, FSharpValueOption<NodePath>>>.get_IsSome(actions) ? afterLayout : (!afterLayout.IsNone ? afterLayout : actions.Value.Result);
            // The code section fold is the last fallback and is read unconditionally; when it is
            // None too, the whole search yields None.
            var codePath = this.cacc.Result;
            return !afterActions.IsNone ? afterActions : codePath;
        }
    }

    /// <summary>
    /// Combiner for a node with a name identifier and a page control fold, with the name's coi
    /// result preferred over the controls' Result.
    /// </summary>
    [Serializable]
    internal sealed class yr : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folder.Folded<Identifier, FSharpValueOption<NodePath>>, Folder.Folded<PageControl, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal yr(int localKey)
        {
            this.localKey = localKey;
        }
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Positioning p, Folder.Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folder.Folded<PageControl, FSharpValueOption<NodePath>> pcacc)
        {
            // Passes aidacc.Source, the identifier itself, to coi; the identifier fold's own
            // Result is not read here.
            var pa = PrismPathHelpers.coi(this.localKey, aidacc.Source, ctx);
            var pb = pcacc.Result;
            // Example: pa None and pb Some C returns Some C; pa Some N returns Some N even if pb
            // also holds a path.
            return !pa.IsNone ? pa : pb;
        }
    }

    /// <summary>
    /// Combiner for a named node that carries only properties, ranking the name's match above the
    /// properties fold.
    /// </summary>
    [Serializable]
    internal sealed class NameThenPropertiesMatch : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Identifier, FSharpValueOption<NodePath>>, Folder.Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal NameThenPropertiesMatch(int localKey)
        {
            this.localKey = localKey;
        }
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folder.Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folder.Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            // Both pb and pc are computed before the choice, so pacc.Result is read even when the
            // name matched.
            var pb = PrismPathHelpers.coi(this.localKey, aidacc.Source, ctx);
            var pc = pacc.Result;
            return !pb.IsNone ? pb : pc;
        }
    }

    /// <summary>
    /// Combiner for a named node with an identifier list fold; the name's coi result wins over the
    /// list fold's Result.
    /// </summary>
    [Serializable]
    internal sealed class NameThenIdentifierListMatch : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folder.Folded<Identifier, FSharpValueOption<NodePath>>, Folder.Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal NameThenIdentifierListMatch(int localKey)
        {
            this.localKey = localKey;
        }
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Positioning psng, Folder.Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folder.Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> cidsacc)
        {
            // The name is taken from aidacc.Source; the list is consulted only through its folded
            // Result.
            var pb = PrismPathHelpers.coi(this.localKey, aidacc.Source, ctx);
            var pc = cidsacc.Result;
            return !pb.IsNone ? pb : pc;
        }
    }

    /// <summary>
    /// Combiner for a named node with a page action fold; same precedence as yr with a different
    /// child type.
    /// </summary>
    [Serializable]
    internal sealed class yu : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folder.Folded<Identifier, FSharpValueOption<NodePath>>, Folder.Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal yu(int localKey)
        {
            this.localKey = localKey;
        }
        /// <summary>
        /// The action fold's Result is read before the test, so any work behind it happens even
        /// when the name matches.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Positioning p, Folder.Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folder.Folded<PageAction, FSharpValueOption<NodePath>> paacc)
        {
            var pa = PrismPathHelpers.coi(this.localKey, aidacc.Source, ctx);
            var pb = paacc.Result;
            return !pa.IsNone ? pa : pb;
        }
    }

    /// <summary>
    /// Identical selection and parameter types to NameThenPropertiesMatch: name via coi first, then
    /// the properties fold.
    /// </summary>
    [Serializable]
    internal sealed class yv : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Identifier, FSharpValueOption<NodePath>>, Folder.Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal yv(int localKey)
        {
            this.localKey = localKey;
        }
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folder.Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folder.Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            var pb = PrismPathHelpers.coi(this.localKey, aidacc.Source, ctx);
            var pc = pacc.Result;
            return !pb.IsNone ? pb : pc;
        }
    }

    /// <summary>
    /// Identical selection and parameter types to NameThenIdentifierListMatch.
    /// </summary>
    [Serializable]
    internal sealed class yw : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folder.Folded<Identifier, FSharpValueOption<NodePath>>, Folder.Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal yw(int localKey)
        {
            this.localKey = localKey;
        }
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Positioning psng, Folder.Folded<Identifier, FSharpValueOption<NodePath>> aidacc, Folder.Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> idsacc)
        {
            var pb = PrismPathHelpers.coi(this.localKey, aidacc.Source, ctx);
            var pc = idsacc.Result;
            return !pb.IsNone ? pb : pc;
        }
    }

    /// <summary>
    /// Combiner for a node whose name is optional; when the name is absent, the keyword identifier
    /// given last stands in for it in the coi lookup.
    /// </summary>
    [Serializable]
    internal sealed class yx : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folder.Folded<FSharpOption<Identifier>, FSharpValueOption<NodePath>>, Folder.Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, FSharpValueOption<NodePath>>, Identifier, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal yx(int localKey)
        {
            this.localKey = localKey;
        }
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Positioning p, Folder.Folded<FSharpOption<Identifier>, FSharpValueOption<NodePath>> idOptacc, Folder.Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, FSharpValueOption<NodePath>> viewacc, Identifier keywordId)
        {
            // Example: idOptacc.Source Some X looks up X; None looks up keywordId. Either way
            // exactly one coi call is made before viewacc.Result is tried.
            var pa = PrismPathHelpers.coi(this.localKey, FSharpOption<Identifier>.get_IsSome(idOptacc.Source) ? idOptacc.Source.Value : keywordId, ctx);
            var pb = viewacc.Result;
            // The view fold's Result holds matches from the nested tuples of identifier, property,
            // optional layout and positions, and is used only when the name lookup gives None.
            return !pa.IsNone ? pa : pb;
        }
    }

    /// <summary>
    /// Same selection as yv, except the identifier fold parameter is named idacc.
    /// </summary>
    [Serializable]
    internal sealed class yy : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Identifier, FSharpValueOption<NodePath>>, Folder.Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal yy(int localKey)
        {
            this.localKey = localKey;
        }
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folder.Folded<Identifier, FSharpValueOption<NodePath>> idacc, Folder.Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            var pb = PrismPathHelpers.coi(this.localKey, idacc.Source, ctx);
            var pc = pacc.Result;
            return !pb.IsNone ? pb : pc;
        }
    }

    /// <summary>
    /// Same optional-name rule as yx, but the fallback fold is over a plain identifier list.
    /// </summary>
    [Serializable]
    internal sealed class ViewChangeNameMatch : OptimizedClosures.FSharpFunc<NodePath, Positioning, Folder.Folded<FSharpOption<Identifier>, FSharpValueOption<NodePath>>, Folder.Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>>, Identifier, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ViewChangeNameMatch(int localKey)
        {
            this.localKey = localKey;
        }
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Positioning p, Folder.Folded<FSharpOption<Identifier>, FSharpValueOption<NodePath>> idOptacc, Folder.Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> viewacc, Identifier keywordId)
        {
            // The keyword substitution affects only the coi argument; the returned path comes from
            // coi or the view fold, never from idOptacc.Result.
            var pa = PrismPathHelpers.coi(this.localKey, FSharpOption<Identifier>.get_IsSome(idOptacc.Source) ? idOptacc.Source.Value : keywordId, ctx);
            var pb = viewacc.Result;
            return !pa.IsNone ? pa : pb;
        }
    }

    /// <summary>
    /// First stage for a report data item: it stores the name, the object reference, the element
    /// fold and the properties fold, and defers the search until the position array is supplied.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItemMatch : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folder.Folded<ReportDataItemElement, FSharpValueOption<NodePath>>, Folder.Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReportDataItemMatch(int localKey)
        {
            this.localKey = localKey;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, Identifier id, ObjectReference tref, Folder.Folded<ReportDataItemElement, FSharpValueOption<NodePath>> eltacc, Folder.Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            // The object reference tref is captured too but plays no part in the later search.
            return new ReportDataItemPositionsMatch(localKey, this, ctx, id, tref, eltacc, pacc);
        }
    }

    /// <summary>
    /// Second stage of ReportDataItemMatch; the fallback order is name, data item elements, then
    /// properties.
    /// </summary>
    [Serializable]
    internal sealed class ReportDataItemPositionsMatch : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public ReportDataItemMatch parent;
        public NodePath ctx;
        public Identifier id;
        public ObjectReference tref;
        public Folder.Folded<ReportDataItemElement, FSharpValueOption<NodePath>> eltacc;
        public Folder.Folded<Property, FSharpValueOption<NodePath>> pacc;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReportDataItemPositionsMatch(int localKey, ReportDataItemMatch a, NodePath ctx, Identifier id, ObjectReference tref, Folder.Folded<ReportDataItemElement, FSharpValueOption<NodePath>> eltacc, Folder.Folded<Property, FSharpValueOption<NodePath>> pacc)
        {
            this.localKey = localKey;
            this.parent = a;
            this.ctx = ctx;
            this.id = id;
            this.tref = tref;
            this.eltacc = eltacc;
            this.pacc = pacc;
        }
        public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> p)
        {
            // owner.localKey is what reaches coi below. It starts equal to this object's localKey
            // because the parent passes its own field to the constructor, so the two must be kept
            // in step if either is reassigned.
            var owner = this.parent;
            var context = this.ctx;
            var name = this.id;
            var elements = this.eltacc;
            var properties = this.pacc;
            // The name is checked before the elements, so a data item whose name matches wins over
            // any column or nested item inside it.
            var pb = PrismPathHelpers.coi(owner.localKey, name, context);
            var pc = elements.Result;
            // Example: pb None, pc Some E gives pa Some E, and the properties fold is not chosen
            // even though pd is still computed.
            var pa = !pb.IsNone ? pb : pc;
            var pd = properties.Result;
            // pd is read unconditionally, so properties.Result is evaluated whether or not the
            // earlier steps matched.
            return !pa.IsNone ? pa : pd;
        }
    }

    /// <summary>
    /// First stage for a column-like node with a name, a source expression fold, a properties fold
    /// and the expression's position; the search runs once the position array arrives.
    /// </summary>
    [Serializable]
    internal sealed class zc : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<Expression, FSharpValueOption<NodePath>>, Folder.Folded<Property, FSharpValueOption<NodePath>>, Position, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>
    {
        public int localKey;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal zc(int localKey)
        {
            this.localKey = localKey;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, Identifier id, Folder.Folded<Expression, FSharpValueOption<NodePath>> eacc, Folder.Folded<Property, FSharpValueOption<NodePath>> pacc, Position epos)
        {
            // epos is captured and stored in zd, but the lookup in zd does not read it.
            return new zd(localKey, this, ctx, id, eacc, pacc, epos);
        }
    }

    [Serializable]
    internal sealed partial class zd : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        /// <summary>
        /// Holds the same value passed to zc's constructor; Invoke reads the key through cyq
        /// instead.
        /// </summary>
        public int localKey;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public zc cyq;
        public NodePath ctx;
        public Identifier id;
        public Folder.Folded<Expression, FSharpValueOption<NodePath>> eacc;
        public Folder.Folded<Property, FSharpValueOption<NodePath>> pacc;
        public Position epos;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal zd(int localKey, zc parent, NodePath ctx, Identifier id, Folder.Folded<Expression, FSharpValueOption<NodePath>> eacc, Folder.Folded<Property, FSharpValueOption<NodePath>> pacc, Position epos)
        {
            this.localKey = localKey;
            this.cyq = parent;
            this.ctx = ctx;
            this.id = id;
            this.eacc = eacc;
            this.pacc = pacc;
            this.epos = epos;
        }

        /// <summary>
        /// Like a data item: the column's own name first, then its source expression, then its
        /// properties; the first match wins.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> p)
        {
            // Unlike the other combiners here, each of which reads at least one child Result
            // before testing the name, eacc.Result and pacc.Result are read only when every
            // earlier step gave None, because the conditionals short-circuit.
            var pb = PrismPathHelpers.coi(cyq.localKey, id, ctx);
            var pa = !pb.IsNone ? pb : eacc.Result;
            return !pa.IsNone ? pa : pacc.Result;
        }
    }
}
