/*
 * Supplies the combining closures for a fold whose children arrive already folded as Folder.Folded
 * values, each holding a sequence of NameResolutionResult. Each Invoke takes the Result of the
 * children it uses and joins them with SeqModule.Append, so results come out in argument order and
 * nothing is produced until the final sequence is enumerated. Arguments that hold no results, such
 * as node paths, position arrays, operator strings, sort directions, flags and option values, are
 * there only to match the fold's signature and are ignored. Many of the closures have no fields
 * and share one static Instance, while CalcMethodResolver and PageListResolver each capture an
 * initial sequence when they are built.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
    internal sealed partial class PropertyPartsCombiner : OptimizedClosures.FSharpFunc<Folder.Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>>, Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Ignores the folded return-type option retOpt and the positions p, and yields annotation
        /// results, then parameter results, then the results folded from the declarations,
        /// statement and positions tuple in pbacc.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(Folder.Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>> retOpt, Folder.Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>> pbacc, ImmutableArray<Position> p)
        {
            // The annotation and parameter results are read from this instance's annosacc and
            // paramacc fields rather than from Invoke's arguments, so the instance has to hold
            // them before it is invoked.
            Folder.Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> _arg3 = this.annosacc;
            Folder.Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>> _arg4 = this.paramacc;
            // The inner Append comes first, which fixes the order annotations, parameters, pbacc:
            // with results [a1], [p1, p2] and [b1], enumeration gives a1, p1, p2, b1. Because
            // Append is lazy, none of the three Result sequences is read until the caller
            // enumerates.
            return SeqModule.Append<NameResolutionResult>(SeqModule.Append<NameResolutionResult>(_arg3.Result, _arg4.Result), pbacc.Result);
        }
    }

    /// <summary>
    /// Passes a property's folded results through unchanged; the node path and position array are
    /// accepted only to fit the fold's signature.
    /// </summary>
    [Serializable]
    internal sealed class PropertyOnlyResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal PropertyOnlyResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<Property, IEnumerable<NameResolutionResult>> pacc, ImmutableArray<Position> p) => pacc.Result;

        /// <summary>
        /// The class has no fields, so one shared, serializable instance is enough for every fold
        /// that needs this step.
        /// </summary>
        internal static readonly NameResolutionReport.PropertyOnlyResolver Instance = new NameResolutionReport.PropertyOnlyResolver();
    }

    /// <summary>
    /// Puts the single relation's results ahead of the relation-list results; if tracc yields [r1]
    /// and trsacc yields [r2, r3], the output is r1, r2, r3.
    /// </summary>
    [Serializable]
    internal sealed class TableRelationResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<TableRelation, IEnumerable<NameResolutionResult>>, Folder.Folded<FSharpList<TableRelation>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal TableRelationResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<TableRelation, IEnumerable<NameResolutionResult>> tracc, Folder.Folded<FSharpList<TableRelation>, IEnumerable<NameResolutionResult>> trsacc) => SeqModule.Append<NameResolutionResult>(tracc.Result, trsacc.Result);

        internal static readonly NameResolutionReport.TableRelationResolver Instance = new NameResolutionReport.TableRelationResolver();
    }

    /// <summary>
    /// Orders results as the first condition list, then the table-field qualified name, then the
    /// second condition list; a child whose Result is empty adds nothing and does not shift the
    /// others.
    /// </summary>
    [Serializable]
    internal sealed class ConditionListResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>>, Folder.Folded<QualifiedName, IEnumerable<NameResolutionResult>>, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal ConditionListResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>> cacc, Folder.Folded<QualifiedName, IEnumerable<NameResolutionResult>> tablefieldacc, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>> facc) => SeqModule.Append<NameResolutionResult>(SeqModule.Append<NameResolutionResult>(cacc.Result, tablefieldacc.Result), facc.Result);

        internal static readonly NameResolutionReport.ConditionListResolver Instance = new NameResolutionReport.ConditionListResolver();
    }

    /// <summary>
    /// One condition's results come before those of the condition list passed with it, the same
    /// head-then-rest pattern as TableRelationResolver.
    /// </summary>
    [Serializable]
    internal sealed class ConditionResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Condition, IEnumerable<NameResolutionResult>>, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal ConditionResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<Condition, IEnumerable<NameResolutionResult>> cacc, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>> csacc) => SeqModule.Append<NameResolutionResult>(cacc.Result, csacc.Result);

        internal static readonly NameResolutionReport.ConditionResolver Instance = new NameResolutionReport.ConditionResolver();
    }

    /// <summary>
    /// The field identifier's results precede those of the condition expression in vacc; neither is
    /// filtered or deduplicated, so a name found in both appears twice.
    /// </summary>
    [Serializable]
    internal sealed class ConditionExpressionResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Identifier, IEnumerable<NameResolutionResult>>, Folder.Folded<ConditionExpression, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal ConditionExpressionResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<Identifier, IEnumerable<NameResolutionResult>> facc, Folder.Folded<ConditionExpression, IEnumerable<NameResolutionResult>> vacc) => SeqModule.Append<NameResolutionResult>(facc.Result, vacc.Result);

        internal static readonly NameResolutionReport.ConditionExpressionResolver Instance = new NameResolutionReport.ConditionExpressionResolver();
    }

    /// <summary>
    /// Passes the folded expression results through; the node path is not consulted.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionOnlyResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal ExpressionOnlyResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<Expression, IEnumerable<NameResolutionResult>> eacc) => eacc.Result;

        internal static readonly NameResolutionReport.ExpressionOnlyResolver Instance = new NameResolutionReport.ExpressionOnlyResolver();
    }

    /// <summary>
    /// Same passthrough as ExpressionOnlyResolver, but for a folded filter expression.
    /// </summary>
    [Serializable]
    internal sealed class FilterResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<FilterExpression, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal FilterResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<FilterExpression, IEnumerable<NameResolutionResult>> feacc) => feacc.Result;

        internal static readonly NameResolutionReport.FilterResolver Instance = new NameResolutionReport.FilterResolver();
    }

    /// <summary>
    /// Same signature and behaviour as ExpressionOnlyResolver; it returns eacc.Result and ignores
    /// the path.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionResolverAlt : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal ExpressionResolverAlt()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath _ctx, Folder.Folded<Expression, IEnumerable<NameResolutionResult>> eacc) => eacc.Result;

        internal static readonly NameResolutionReport.ExpressionResolverAlt Instance = new NameResolutionReport.ExpressionResolverAlt();
    }

    /// <summary>
    /// The string argument is discarded, so two nodes that differ only in that string produce the
    /// same results; only the expression's results are returned.
    /// </summary>
    [Serializable]
    internal sealed class StringExpressionResolver : OptimizedClosures.FSharpFunc<NodePath, string, Folder.Folded<Expression, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal StringExpressionResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath _ctx, string _op, Folder.Folded<Expression, IEnumerable<NameResolutionResult>> eacc) => eacc.Result;

        internal static readonly NameResolutionReport.StringExpressionResolver Instance = new NameResolutionReport.StringExpressionResolver();
    }

    /// <summary>
    /// Another single-expression passthrough with the same shape as ExpressionOnlyResolver.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionListResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal ExpressionListResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath _ctx, Folder.Folded<Expression, IEnumerable<NameResolutionResult>> eacc) => eacc.Result;

        internal static readonly NameResolutionReport.ExpressionListResolver Instance = new NameResolutionReport.ExpressionListResolver();
    }

    /// <summary>
    /// For a two-operand expression, the left operand's results come before the right's and the
    /// operator string is ignored: [x] and [y, z] give x, y, z.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionStringResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, IEnumerable<NameResolutionResult>>, string, Folder.Folded<Expression, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal ExpressionStringResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath _ctx, Folder.Folded<Expression, IEnumerable<NameResolutionResult>> fe1acc, string _op, Folder.Folded<Expression, IEnumerable<NameResolutionResult>> fe2acc) => SeqModule.Append<NameResolutionResult>(fe1acc.Result, fe2acc.Result);

        internal static readonly NameResolutionReport.ExpressionStringResolver Instance = new NameResolutionReport.ExpressionStringResolver();
    }

    /// <summary>
    /// Mirrors ExpressionStringResolver for filter expressions: left filter results, then right,
    /// with the operator string unused.
    /// </summary>
    [Serializable]
    internal sealed class FilterStringResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<FilterExpression, IEnumerable<NameResolutionResult>>, string, Folder.Folded<FilterExpression, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal FilterStringResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath _ctx, Folder.Folded<FilterExpression, IEnumerable<NameResolutionResult>> fe1acc, string _op, Folder.Folded<FilterExpression, IEnumerable<NameResolutionResult>> fe2acc) => SeqModule.Append<NameResolutionResult>(fe1acc.Result, fe2acc.Result);

        internal static readonly NameResolutionReport.FilterStringResolver Instance = new NameResolutionReport.FilterStringResolver();
    }

    /// <summary>
    /// Returns only the field identifier's results; extraOpt is not inspected, so Some and None
    /// give the same output.
    /// </summary>
    [Serializable]
    internal sealed class FieldFilterResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Identifier, IEnumerable<NameResolutionResult>>, FSharpOption<FieldFilterExpressionExtra>, IEnumerable<NameResolutionResult>>
    {
        internal FieldFilterResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<Identifier, IEnumerable<NameResolutionResult>> fieldacc, FSharpOption<FieldFilterExpressionExtra> extraOpt) => fieldacc.Result;

        internal static readonly NameResolutionReport.FieldFilterResolver Instance = new NameResolutionReport.FieldFilterResolver();
    }

    /// <summary>
    /// Concatenates two identifier results in argument order, diacc first and fieldacc second.
    /// </summary>
    [Serializable]
    internal sealed class IdentifierPairResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Identifier, IEnumerable<NameResolutionResult>>, Folder.Folded<Identifier, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal IdentifierPairResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<Identifier, IEnumerable<NameResolutionResult>> diacc, Folder.Folded<Identifier, IEnumerable<NameResolutionResult>> fieldacc) => SeqModule.Append<NameResolutionResult>(diacc.Result, fieldacc.Result);

        internal static readonly NameResolutionReport.IdentifierPairResolver Instance = new NameResolutionReport.IdentifierPairResolver();
    }

    /// <summary>
    /// Built per use with a captured initial sequence rather than through a shared Instance,
    /// because that sequence is state.
    /// </summary>
    [Serializable]
    internal sealed class CalcMethodResolver : OptimizedClosures.FSharpFunc<NodePath, CalcMethod, bool, Folder.Folded<QualifiedName, IEnumerable<NameResolutionResult>>, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Sequence placed ahead of every result this closure returns; Append keeps a reference to
        /// it, so it is enumerated again each time a combined result is enumerated.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal CalcMethodResolver(IEnumerable<NameResolutionResult> initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// Ignores the CalcMethod value and the bool flag, and yields initial, then destination
        /// results, then condition results: [i1], [d1] and [c1, c2] give i1, d1, c1, c2.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, CalcMethod cm, bool neg, Folder.Folded<QualifiedName, IEnumerable<NameResolutionResult>> destinationacc, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>> conditionsacc) => SeqModule.Append<NameResolutionResult>(SeqModule.Append<NameResolutionResult>(this.initial, destinationacc.Result), conditionsacc.Result);
    }

    /// <summary>
    /// Head-then-rest combination for order-by expressions: one expression's results, then those of
    /// the list that follows.
    /// </summary>
    [Serializable]
    internal sealed class OrderByResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<OrderByExpression, IEnumerable<NameResolutionResult>>, Folder.Folded<FSharpList<OrderByExpression>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal OrderByResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<OrderByExpression, IEnumerable<NameResolutionResult>> cacc, Folder.Folded<FSharpList<OrderByExpression>, IEnumerable<NameResolutionResult>> csacc) => SeqModule.Append<NameResolutionResult>(cacc.Result, csacc.Result);

        internal static readonly NameResolutionReport.OrderByResolver Instance = new NameResolutionReport.OrderByResolver();
    }

    /// <summary>
    /// The sort direction is ignored; only the results folded from the field identifier list are
    /// returned.
    /// </summary>
    [Serializable]
    internal sealed class SortDirectionResolver : OptimizedClosures.FSharpFunc<NodePath, SortDirection, Folder.Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal SortDirectionResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, SortDirection sd, Folder.Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>> fieldsacc) => fieldsacc.Result;

        internal static readonly NameResolutionReport.SortDirectionResolver Instance = new NameResolutionReport.SortDirectionResolver();
    }

    /// <summary>
    /// Fields' results come first, then the conditions' results; the optional sort direction
    /// contributes nothing, whether it is present or not.
    /// </summary>
    [Serializable]
    internal sealed class SortConditionResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>>, FSharpOption<SortDirection>, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal SortConditionResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>> fieldsacc, FSharpOption<SortDirection> sd, Folder.Folded<FSharpList<Condition>, IEnumerable<NameResolutionResult>> conditionsacc) => SeqModule.Append<NameResolutionResult>(fieldsacc.Result, conditionsacc.Result);

        internal static readonly NameResolutionReport.SortConditionResolver Instance = new NameResolutionReport.SortConditionResolver();
    }

    /// <summary>
    /// Derives from the one-argument FSharpFunc and not from an OptimizedClosures type, because it
    /// takes only the node path.
    /// </summary>
    [Serializable]
    internal sealed class PageListResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
    {
        /// <summary>
        /// Sequence handed back by Invoke; it is supplied through the constructor.
        /// </summary>
        public IEnumerable<NameResolutionResult> initial;

        internal PageListResolver(IEnumerable<NameResolutionResult> initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// Returns the captured sequence object itself whatever path is passed, so every call
        /// yields the same results.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => this.initial;
    }

    /// <summary>
    /// Concatenates the results of two page controls, first argument before second.
    /// </summary>
    [Serializable]
    internal sealed class PageControlListResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<PageControl, IEnumerable<NameResolutionResult>>, Folder.Folded<PageControl, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal PageControlListResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<PageControl, IEnumerable<NameResolutionResult>> pc1acc, Folder.Folded<PageControl, IEnumerable<NameResolutionResult>> pc2acc) => SeqModule.Append<NameResolutionResult>(pc1acc.Result, pc2acc.Result);

        internal static readonly NameResolutionReport.PageControlListResolver Instance = new NameResolutionReport.PageControlListResolver();
    }

    /// <summary>
    /// Passes a concrete page control's results through; the position array is unused.
    /// </summary>
    [Serializable]
    internal sealed class ConcretePageControlResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<ConcretePageControl, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal ConcretePageControlResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<ConcretePageControl, IEnumerable<NameResolutionResult>> cpcacc, ImmutableArray<Position> p) => cpcacc.Result;

        internal static readonly NameResolutionReport.ConcretePageControlResolver Instance = new NameResolutionReport.ConcretePageControlResolver();
    }

    /// <summary>
    /// Same passthrough as ConcretePageControlResolver, for a folded PageControl.
    /// </summary>
    [Serializable]
    internal sealed class PageControlResolver : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<PageControl, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
    {
        internal PageControlResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folder.Folded<PageControl, IEnumerable<NameResolutionResult>> pcacc, ImmutableArray<Position> p) => pcacc.Result;

        internal static readonly NameResolutionReport.PageControlResolver Instance = new NameResolutionReport.PageControlResolver();
    }

    /// <summary>
    /// The identifier lid adds no result of its own here; only the folded property results are
    /// returned.
    /// </summary>
    [Serializable]
    internal sealed class PageControlPropertyResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<Property, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
    {
        internal PageControlPropertyResolver()
        {
        }

        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier lid, Folder.Folded<Property, IEnumerable<NameResolutionResult>> pacc) => pacc.Result;

        internal static readonly NameResolutionReport.PageControlPropertyResolver Instance = new NameResolutionReport.PageControlPropertyResolver();
    }

    [Serializable]
    internal sealed partial class PageControlExpressionResolver : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<Expression, IEnumerable<NameResolutionResult>>, Folder.Folded<Property, IEnumerable<NameResolutionResult>>, Position, IEnumerable<NameResolutionResult>>
    {
        internal PageControlExpressionResolver()
        {
        }

        /// <summary>
        /// Expression results come before property results; the identifier fid and the position
        /// epos are ignored, so they add nothing to the output.
        /// </summary>
        public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier fid, Folder.Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folder.Folded<Property, IEnumerable<NameResolutionResult>> pacc, Position epos) => SeqModule.Append<NameResolutionResult>(eacc.Result, pacc.Result);
    }
}
