/*
 * Combiner functions for a fold over the syntax tree that searches for an optional NodePath. Each
 * node-case function receives the current NodePath context and the already-folded results of the
 * node's children. A single child's result is passed straight through. With several children, the
 * first result that is ValueSome, in a fixed order, is returned, or ValueNone when there is none.
 * Leaf and empty cases are covered by the Initial* functions, which return the value they were
 * constructed with, and no function here reads the ctx argument. PageGroupPath takes its arguments
 * in two stages, returning a PageGroupActionsPath that finishes once the actions result is
 * supplied.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath {
    public static partial class PrismPathHelpers {
        internal sealed partial class OrderByListPath : OptimizedClosures.FSharpFunc<NodePath, Folded<OrderByExpression, FSharpValueOption<NodePath>>, Folded<FSharpList<OrderByExpression>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            /// <summary>
            /// Combines a list's head result (cacc) with the result already folded from its tail
            /// (csacc), so applied along the list the earliest element yielding a path wins. For
            /// example, with elements [a; b; c] where only b and c produce paths, a gives
            /// ValueNone, so b's path is returned and c's is never used.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<OrderByExpression, FSharpValueOption<NodePath>> cacc, Folded<FSharpList<OrderByExpression>, FSharpValueOption<NodePath>> csacc) {
                var first = cacc.Result;
                var rest = csacc.Result;
                // The head is preferred only when it has a value; if both are ValueNone the result
                // is ValueNone, which is how an order-by list with no match reports nothing.
                return first.IsSome ? first : rest;
            }

            /// <summary>
            /// The class holds no fields, so this one shared instance can serve every call of the
            /// fold.
            /// </summary>
            internal static readonly OrderByListPath Instance = new OrderByListPath();
        }

        [Serializable]
        internal sealed class SortFieldsPath : OptimizedClosures.FSharpFunc<NodePath, SortDirection, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal SortFieldsPath() {
            }

            /// <summary>
            /// The sort direction is plain data with no folded result, so only the folded
            /// identifier list can supply a path.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, SortDirection sd, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> fieldsacc) {
                return fieldsacc.Result;
            }

            internal static readonly SortFieldsPath Instance = new SortFieldsPath();
        }

        [Serializable]
        internal sealed class OrderByPath : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>>, FSharpOption<SortDirection>, Folded<FSharpList<Condition>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal OrderByPath() {
            }

            /// <summary>
            /// Field identifiers take priority over conditions: a ValueSome from fieldsacc is
            /// returned even when conditionsacc also has one. The optional SortDirection
            /// contributes nothing.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> fieldsacc, FSharpOption<SortDirection> sd, Folded<FSharpList<Condition>, FSharpValueOption<NodePath>> conditionsacc) {
                var first = fieldsacc.Result;
                var rest = conditionsacc.Result;
                return first.IsSome ? first : rest;
            }

            internal static readonly OrderByPath Instance = new OrderByPath();
        }

        [Serializable]
        internal sealed class InitialOrderByPath : FSharpFunc<NodePath, FSharpValueOption<NodePath>> {
            /// <summary>
            /// Result handed back for every context; it is fixed when the function is built and
            /// never changes afterwards.
            /// </summary>
            public FSharpValueOption<NodePath> initial;

            internal InitialOrderByPath(FSharpValueOption<NodePath> initial) {
                this.initial = initial;
            }

            /// <summary>
            /// The context is ignored, so this serves as the fold's starting value regardless of
            /// where in the tree it is used.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx) {
                return initial;
            }
        }

        [Serializable]
        internal sealed class PageControlPairPath : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControl, FSharpValueOption<NodePath>>, Folded<PageControl, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal PageControlPairPath() {
            }

            /// <summary>
            /// The first page control of the pair wins; the second's result is used only when the
            /// first yields ValueNone.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<PageControl, FSharpValueOption<NodePath>> pc1acc, Folded<PageControl, FSharpValueOption<NodePath>> pc2acc) {
                var first = pc1acc.Result;
                var rest = pc2acc.Result;
                return first.IsSome ? first : rest;
            }

            internal static readonly PageControlPairPath Instance = new PageControlPairPath();
        }

        [Serializable]
        internal sealed class ConcretePageControlPath : OptimizedClosures.FSharpFunc<NodePath, Folded<ConcretePageControl, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>> {
            internal ConcretePageControlPath() {
            }

            /// <summary>
            /// The position array carries no path of its own, so the wrapped concrete control's
            /// result is returned unchanged.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<ConcretePageControl, FSharpValueOption<NodePath>> cpcacc, ImmutableArray<Position> p) {
                return cpcacc.Result;
            }

            internal static readonly ConcretePageControlPath Instance = new ConcretePageControlPath();
        }

        [Serializable]
        internal sealed class PositionedPageControlPath : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControl, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>> {
            internal PositionedPageControlPath() {
            }

            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<PageControl, FSharpValueOption<NodePath>> pcacc, ImmutableArray<Position> p) {
                // Same pass-through as for concrete controls: the positions are ignored and the
                // inner page control decides the result.
                return pcacc.Result;
            }

            internal static readonly PositionedPageControlPath Instance = new PositionedPageControlPath();
        }

        [Serializable]
        internal sealed class IdentifiedPropertyPath : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal IdentifiedPropertyPath() {
            }

            /// <summary>
            /// The identifier is not a folded value, so only the wrapped property's result can
            /// yield a path.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier lid, Folded<Property, FSharpValueOption<NodePath>> pacc) {
                return pacc.Result;
            }

            internal static readonly IdentifiedPropertyPath Instance = new IdentifiedPropertyPath();
        }

        [Serializable]
        internal sealed class FieldPath : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, Position, FSharpValueOption<NodePath>> {
            internal FieldPath() {
            }

            /// <summary>
            /// The expression is searched before the property: if eacc holds a path it is returned,
            /// otherwise pacc's result, ValueSome or ValueNone, is returned. The field identifier
            /// and the expression position are not consulted.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier fid, Folded<Expression, FSharpValueOption<NodePath>> eacc, Folded<Property, FSharpValueOption<NodePath>> pacc, Position epos) {
                var first = eacc.Result;
                var rest = pacc.Result;
                return first.IsSome ? first : rest;
            }

            internal static readonly FieldPath Instance = new FieldPath();
        }

        [Serializable]
        internal sealed class TypedPropertyPath : OptimizedClosures.FSharpFunc<NodePath, Identifier, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal TypedPropertyPath() {
            }

            /// <summary>
            /// Both identifiers are ignored; only the nested property result counts.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier pid, Identifier typ, Folded<Property, FSharpValueOption<NodePath>> pacc) {
                return pacc.Result;
            }

            internal static readonly TypedPropertyPath Instance = new TypedPropertyPath();
        }

        [Serializable]
        internal sealed class TypedVariablePath : OptimizedClosures.FSharpFunc<NodePath, Identifier, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal TypedVariablePath() {
            }

            /// <summary>
            /// Same shape and behaviour as TypedPropertyPath: the nested property result is passed
            /// through and the identifiers are dropped.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier pid, Identifier typ, Folded<Property, FSharpValueOption<NodePath>> pacc) {
                return pacc.Result;
            }

            internal static readonly TypedVariablePath Instance = new TypedVariablePath();
        }

        [Serializable]
        internal sealed class ObjectReferencePropertyPath : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal ObjectReferencePropertyPath() {
            }

            /// <summary>
            /// The object reference is not folded, so it never supplies a path; only the nested
            /// property result is returned.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier pid, ObjectReference poref, Folded<Property, FSharpValueOption<NodePath>> pacc) {
                return pacc.Result;
            }

            internal static readonly ObjectReferencePropertyPath Instance = new ObjectReferencePropertyPath();
        }

        [Serializable]
        internal sealed class UsageReferencePath : OptimizedClosures.FSharpFunc<NodePath, Identifier, ObjectReference, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal UsageReferencePath() {
            }

            /// <summary>
            /// Neither the usage identifier nor the object reference is searched; the nested
            /// property result is returned as is.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier uid, ObjectReference cid, Folded<Property, FSharpValueOption<NodePath>> pacc) {
                return pacc.Result;
            }

            internal static readonly UsageReferencePath Instance = new UsageReferencePath();
        }

        [Serializable]
        internal sealed class PageGroupPath : OptimizedClosures.FSharpFunc<NodePath, PageGroupKind, Identifier, Folded<Property, FSharpValueOption<NodePath>>, Folded<PageControl, FSharpValueOption<NodePath>>, FSharpFunc<Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>> {
            internal PageGroupPath() {
            }

            /// <summary>
            /// Takes the first five arguments and returns a function still waiting for the actions
            /// result. No child result is read here; choosing happens in
            /// PageGroupActionsPath.Invoke once that last argument arrives.
            /// </summary>
            public override FSharpFunc<Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, PageGroupKind kind, Identifier id, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<PageControl, FSharpValueOption<NodePath>> pcacc) {
                return new PageGroupActionsPath(this, ctx, kind, id, pacc, pcacc);
            }

            internal static readonly PageGroupPath Instance = new PageGroupPath();
        }

        [Serializable]
        internal sealed class PageGroupActionsPath : FSharpFunc<Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            /// <summary>
            /// Captured arguments from PageGroupPath.Invoke, held until the actions result is
            /// supplied. kind and id are stored but do not affect the chosen path.
            /// </summary>
            public PageGroupPath owner;
            public NodePath ctx;
            public PageGroupKind kind;
            public Identifier id;
            public Folded<Property, FSharpValueOption<NodePath>> pacc;
            public Folded<PageControl, FSharpValueOption<NodePath>> pcacc;

            internal PageGroupActionsPath(PageGroupPath owner, NodePath ctx, PageGroupKind kind, Identifier id, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<PageControl, FSharpValueOption<NodePath>> pcacc) {
                this.owner = owner;
                this.ctx = ctx;
                this.kind = kind;
                this.id = id;
                this.pacc = pacc;
                this.pcacc = pcacc;
            }

            /// <summary>
            /// Picks in the order properties, then controls, then actions. For example, with
            /// properties ValueNone, controls ValueSome(c) and actions ValueSome(a), the result is
            /// c. If all three are ValueNone, the result is ValueNone.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(Folded<PageAction, FSharpValueOption<NodePath>> paacc) {
                var properties = pacc.Result;
                var controls = pcacc.Result;
                // Properties and controls are merged first, so actions are consulted only when
                // neither earlier group produced a path.
                var first = properties.IsSome ? properties : controls;
                var actions = paacc.Result;
                return first.IsSome ? first : actions;
            }
        }

        [Serializable]
        internal sealed class InitialPageControlAreaPath : FSharpFunc<NodePath, FSharpValueOption<NodePath>> {
            /// <summary>
            /// Fixed result for the empty or leaf control-area case, set at construction.
            /// </summary>
            public FSharpValueOption<NodePath> initial;

            internal InitialPageControlAreaPath(FSharpValueOption<NodePath> initial) {
                this.initial = initial;
            }

            /// <summary>
            /// Returns the stored value without inspecting the context.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx) {
                return initial;
            }
        }

        [Serializable]
        internal sealed class PageControlAreaPairPath : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControlArea, FSharpValueOption<NodePath>>, Folded<PageControlArea, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal PageControlAreaPairPath() {
            }

            /// <summary>
            /// The first control area of the pair wins; the second is the fallback.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<PageControlArea, FSharpValueOption<NodePath>> pca1acc, Folded<PageControlArea, FSharpValueOption<NodePath>> pca2acc) {
                var first = pca1acc.Result;
                var rest = pca2acc.Result;
                return first.IsSome ? first : rest;
            }

            internal static readonly PageControlAreaPairPath Instance = new PageControlAreaPairPath();
        }

        [Serializable]
        internal sealed class PageControlAreaPath : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<PageControl, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>> {
            internal PageControlAreaPath() {
            }

            /// <summary>
            /// Here controls are checked before properties, the reverse of the property-first order
            /// in PageGroupActionsPath. The area identifier and positions are not consulted.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<PageControl, FSharpValueOption<NodePath>> pcacc, Folded<Property, FSharpValueOption<NodePath>> pacc, ImmutableArray<Position> _p) {
                var first = pcacc.Result;
                var rest = pacc.Result;
                // A ValueSome from the controls hides any path found in the properties.
                return first.IsSome ? first : rest;
            }

            internal static readonly PageControlAreaPath Instance = new PageControlAreaPath();
        }

        [Serializable]
        internal sealed class InitialPageActionPath : FSharpFunc<NodePath, FSharpValueOption<NodePath>> {
            /// <summary>
            /// Fixed result for the empty or leaf page-action case, set at construction.
            /// </summary>
            public FSharpValueOption<NodePath> initial;

            internal InitialPageActionPath(FSharpValueOption<NodePath> initial) {
                this.initial = initial;
            }

            /// <summary>
            /// Context is ignored; the stored value is returned as is.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx) {
                return initial;
            }
        }

        [Serializable]
        internal sealed class PageActionPairPath : OptimizedClosures.FSharpFunc<NodePath, Folded<PageAction, FSharpValueOption<NodePath>>, Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal PageActionPairPath() {
            }

            /// <summary>
            /// The first action of the pair wins; the second is used only when the first yields
            /// ValueNone.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<PageAction, FSharpValueOption<NodePath>> pa1cc, Folded<PageAction, FSharpValueOption<NodePath>> pa2cc) {
                var first = pa1cc.Result;
                var rest = pa2cc.Result;
                return first.IsSome ? first : rest;
            }

            internal static readonly PageActionPairPath Instance = new PageActionPairPath();
        }

        [Serializable]
        internal sealed class PageActionPropertyPath : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal PageActionPropertyPath() {
            }

            /// <summary>
            /// The action identifier is not searched; only the action's properties can yield a
            /// path.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc) {
                return pacc.Result;
            }

            internal static readonly PageActionPropertyPath Instance = new PageActionPropertyPath();
        }

        [Serializable]
        internal sealed class InitialActionIdPath : OptimizedClosures.FSharpFunc<NodePath, Identifier, FSharpValueOption<NodePath>> {
            /// <summary>
            /// Result returned for an action given only by identifier, fixed at construction.
            /// </summary>
            public FSharpValueOption<NodePath> initial;

            internal InitialActionIdPath(FSharpValueOption<NodePath> initial) {
                this.initial = initial;
            }

            /// <summary>
            /// Both the context and the identifier are ignored, so every such action produces the
            /// same stored value.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid) {
                return initial;
            }
        }

        [Serializable]
        internal sealed class NestedPageActionPath : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal NestedPageActionPath() {
            }

            /// <summary>
            /// An action's own properties take priority over its nested actions. For example,
            /// properties ValueNone and nested ValueSome(n) gives n.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<PageAction, FSharpValueOption<NodePath>> paacc) {
                var first = pacc.Result;
                var rest = paacc.Result;
                return first.IsSome ? first : rest;
            }

            internal static readonly NestedPageActionPath Instance = new NestedPageActionPath();
        }

        [Serializable]
        internal sealed class ActionReferencePath : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Identifier, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
            internal ActionReferencePath() {
            }

            /// <summary>
            /// The folded referenced identifier comes before the properties. So a path found in the
            /// reference hides one found in the properties, while the plain action identifier is
            /// not searched.
            /// </summary>
            public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier aid, Folded<Identifier, FSharpValueOption<NodePath>> ridacc, Folded<Property, FSharpValueOption<NodePath>> pacc) {
                var first = ridacc.Result;
                var rest = pacc.Result;
                return first.IsSome ? first : rest;
            }

            internal static readonly ActionReferencePath Instance = new ActionReferencePath();
        }
    }
}
