/*
 * Supplies the per-node combining functions used when a syntax tree is folded into a sequence of
 * CodeToken for coloring. Each type is an F# function value whose Invoke receives a NodePath
 * context and the parts of one node, with child nodes arriving already folded, and returns that
 * node's tokens. A selector passes one child's Result through unchanged; an appender joins several
 * children's Results in source order with Seq.append. Except in PageGroupBuilder, which stores its
 * arguments, the contexts, operator strings, kinds, directions, options, identifiers and positions
 * handed in are never read, so those types emit only folded child tokens or a captured initial
 * sequence. Stateless types expose one shared Instance; CalcConditionsAppender and
 * InitialTokensProvider are built per use around an initial token sequence.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Vallavan;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;

    public static partial class CodeColoring
    {
        internal sealed partial class ExpressionColoring
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Passes an expression's folded tokens through as the node's tokens. This step adds no
            /// tokens of its own and does not read ctx, so the surrounding NodePath has no effect
            /// on the output here.
            /// </summary>
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.Expression,
                    IEnumerable<CodeColoring.CodeToken>
                > eacc
            )
            {
                return eacc.Result;
            }

            /// <summary>
            /// The type has no fields, so this one shared object can serve every fold without
            /// allocating a new function value per node.
            /// </summary>
            internal static readonly ExpressionColoring Instance = new ExpressionColoring();
        }

        /// <summary>
        /// Same pass-through as ExpressionColoring, but for filter expressions: the folded filter's
        /// Result becomes the node's tokens, and nothing is added.
        /// </summary>
        [Serializable]
        internal sealed class FilterExpressionResultSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.FilterExpression, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Marked DebuggerNonUserCode so the debugger steps over it; being internal, the
            /// constructor is reached only from this assembly, here through the static Instance
            /// field.
            /// </summary>
            [DebuggerNonUserCode()]
            internal FilterExpressionResultSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.FilterExpression,
                    IEnumerable<CodeColoring.CodeToken>
                > feacc
            )
            {
                return feacc.Result;
            }

            internal static readonly FilterExpressionResultSelector Instance = new FilterExpressionResultSelector();
        }

        /// <summary>
        /// Behaves exactly like ExpressionColoring: the inner expression's folded tokens are
        /// returned as they are, and _ctx is never read.
        /// </summary>
        [Serializable]
        internal sealed class ContextlessExpressionSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal ContextlessExpressionSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath _ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.Expression,
                    IEnumerable<CodeColoring.CodeToken>
                > eacc
            )
            {
                return eacc.Result;
            }

            internal static readonly ContextlessExpressionSelector Instance = new ContextlessExpressionSelector();
        }

        /// <summary>
        /// Three-argument form for a node built from an operator string and one operand expression.
        /// Only the operand's tokens are returned, so the operator text adds no token at this step.
        /// For example, an operand folded to [x] yields [x] whatever _op holds, even an empty
        /// string.
        /// </summary>
        [Serializable]
        internal sealed class OperatorlessExpressionSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, string, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal OperatorlessExpressionSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath _ctx,
                string _op,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.Expression,
                    IEnumerable<CodeColoring.CodeToken>
                > eacc
            )
            {
                return eacc.Result;
            }

            internal static readonly OperatorlessExpressionSelector Instance = new OperatorlessExpressionSelector();
        }

        /// <summary>
        /// Another plain pass-through over a folded expression; its output is identical to
        /// ExpressionColoring and ContextlessExpressionSelector for the same input.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionTokenSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal ExpressionTokenSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath _ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.Expression,
                    IEnumerable<CodeColoring.CodeToken>
                > eacc
            )
            {
                return eacc.Result;
            }

            internal static readonly ExpressionTokenSelector Instance = new ExpressionTokenSelector();
        }

        /// <summary>
        /// Combines two operand expressions around an operator string. The result is the first
        /// operand's tokens followed by the second's, and _op itself contributes nothing.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionPairAppender
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, string, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal ExpressionPairAppender()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath _ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.Expression,
                    IEnumerable<CodeColoring.CodeToken>
                > fe1acc,
                string _op,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.Expression,
                    IEnumerable<CodeColoring.CodeToken>
                > fe2acc
            )
            {
                // Seq.append is lazy, so no token is produced when Invoke runs; enumerating the
                // result walks fe1acc's tokens to the end before starting fe2acc's. With a left
                // side of [a, b] and a right side of [c], the node yields a, b, c. If either side
                // is empty, the other side's tokens come back alone.
                return Microsoft.FSharp.Collections.SeqModule.Append(fe1acc.Result, fe2acc.Result);
            }

            internal static readonly ExpressionPairAppender Instance = new ExpressionPairAppender();
        }

        /// <summary>
        /// Filter-expression version of ExpressionPairAppender: the left filter's tokens come
        /// first, then the right's, and the operator string is dropped.
        /// </summary>
        [Serializable]
        internal sealed class FilterExpressionPairAppender
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.FilterExpression, IEnumerable<CodeColoring.CodeToken>>, string, Vallavan.Folder.Folded<Vallavan.Syntax.FilterExpression, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal FilterExpressionPairAppender()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath _ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.FilterExpression,
                    IEnumerable<CodeColoring.CodeToken>
                > fe1acc,
                string _op,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.FilterExpression,
                    IEnumerable<CodeColoring.CodeToken>
                > fe2acc
            )
            {
                // Order matters for coloring, because tokens are expected in source order;
                // swapping the two arguments would list the right operand before the left.
                return Microsoft.FSharp.Collections.SeqModule.Append(fe1acc.Result, fe2acc.Result);
            }

            internal static readonly FilterExpressionPairAppender Instance = new FilterExpressionPairAppender();
        }

        /// <summary>
        /// A field filter's tokens come only from its folded field identifier. extraOpt is never
        /// read, so Some and None give the same result.
        /// </summary>
        [Serializable]
        internal sealed class FieldFilterExtraSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>>, FSharpOption<Vallavan.Syntax.FieldFilterExpressionExtra>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal FieldFilterExtraSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.Identifier,
                    IEnumerable<CodeColoring.CodeToken>
                > fieldacc,
                FSharpOption<Vallavan.Syntax.FieldFilterExpressionExtra> extraOpt
            )
            {
                return fieldacc.Result;
            }

            internal static readonly FieldFilterExtraSelector Instance = new FieldFilterExtraSelector();
        }

        /// <summary>
        /// Joins a dotted name's prefix with its final field, placing diacc's tokens before
        /// fieldacc's to keep left-to-right order.
        /// </summary>
        [Serializable]
        internal sealed class DottedIdentifierAppender
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal DottedIdentifierAppender()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.Identifier,
                    IEnumerable<CodeColoring.CodeToken>
                > diacc,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.Identifier,
                    IEnumerable<CodeColoring.CodeToken>
                > fieldacc
            )
            {
                // For a prefix folded to [a, b] and a field folded to [c], this yields a, b, c.
                // The dot separator gets no token here.
                return Microsoft.FSharp.Collections.SeqModule.Append(diacc.Result, fieldacc.Result);
            }

            internal static readonly DottedIdentifierAppender Instance = new DottedIdentifierAppender();
        }

        /// <summary>
        /// Unlike the stateless types, each instance is built with its own initial token sequence,
        /// which is placed ahead of the destination name's tokens and the condition list's tokens.
        /// cm and neg are not read, so they add nothing at this step.
        /// </summary>
        [Serializable]
        internal sealed class CalcConditionsAppender
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.CalcMethod, bool, Vallavan.Folder.Folded<Vallavan.Syntax.QualifiedName, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Condition>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Tokens emitted before everything else for this node. The constructor sets this field
            /// once and every Invoke reads it; it is hidden from debugger variable views.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<CodeColoring.CodeToken> initial;

            [DebuggerNonUserCode()]
            internal CalcConditionsAppender(IEnumerable<CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Syntax.CalcMethod cm,
                bool neg,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.QualifiedName,
                    IEnumerable<CodeColoring.CodeToken>
                > destinationacc,
                Vallavan.Folder.Folded<
                    FSharpList<Vallavan.Syntax.Condition>,
                    IEnumerable<CodeColoring.CodeToken>
                > conditionsacc
            )
            {
                // The nested appends yield initial, then destination, then conditions. With
                // initial [k], destination [t] and an empty condition list, the result is k, t.
                // Because Append is lazy, initial is enumerated again each time the result is
                // enumerated.
                return Microsoft.FSharp.Collections.SeqModule.Append(Microsoft.FSharp.Collections.SeqModule.Append(initial, destinationacc.Result), conditionsacc.Result);
            }
        }

        /// <summary>
        /// cacc holds the folded tokens of one order-by item and csacc those of a list of items.
        /// The single item's tokens are placed first, then the list's.
        /// </summary>
        [Serializable]
        internal sealed class OrderByListAppender
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.OrderByExpression, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.OrderByExpression>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal OrderByListAppender()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.OrderByExpression,
                    IEnumerable<CodeColoring.CodeToken>
                > cacc,
                Vallavan.Folder.Folded<
                    FSharpList<Vallavan.Syntax.OrderByExpression>,
                    IEnumerable<CodeColoring.CodeToken>
                > csacc
            )
            {
                // For an item folded to [x] and a list folded to [y, z], enumeration gives x, y,
                // z. An empty list leaves just x.
                return Microsoft.FSharp.Collections.SeqModule.Append(cacc.Result, csacc.Result);
            }

            internal static readonly OrderByListAppender Instance = new OrderByListAppender();
        }

        /// <summary>
        /// A sort clause's tokens are just its folded field list. The SortDirection sd is never
        /// read, so it adds no token at this step.
        /// </summary>
        [Serializable]
        internal sealed class SortFieldsSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.SortDirection, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal SortFieldsSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Syntax.SortDirection sd,
                Vallavan.Folder.Folded<
                    FSharpList<Vallavan.Syntax.Identifier>,
                    IEnumerable<CodeColoring.CodeToken>
                > fieldsacc
            )
            {
                return fieldsacc.Result;
            }

            internal static readonly SortFieldsSelector Instance = new SortFieldsSelector();
        }

        /// <summary>
        /// Puts the field list's tokens first, then the condition list's. The optional sort
        /// direction is not read, so None and Some produce the same output.
        /// </summary>
        [Serializable]
        internal sealed class SortedFieldsConditionsAppender
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Identifier>, IEnumerable<CodeColoring.CodeToken>>, FSharpOption<Vallavan.Syntax.SortDirection>, Vallavan.Folder.Folded<FSharpList<Vallavan.Syntax.Condition>, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal SortedFieldsConditionsAppender()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<
                    FSharpList<Vallavan.Syntax.Identifier>,
                    IEnumerable<CodeColoring.CodeToken>
                > fieldsacc,
                FSharpOption<Vallavan.Syntax.SortDirection> sd,
                Vallavan.Folder.Folded<
                    FSharpList<Vallavan.Syntax.Condition>,
                    IEnumerable<CodeColoring.CodeToken>
                > conditionsacc
            )
            {
                return Microsoft.FSharp.Collections.SeqModule.Append(fieldsacc.Result, conditionsacc.Result);
            }

            internal static readonly SortedFieldsConditionsAppender Instance = new SortedFieldsConditionsAppender();
        }

        /// <summary>
        /// A one-argument function, so it derives from plain FSharpFunc. It returns the captured
        /// initial sequence for any NodePath, ignoring ctx.
        /// </summary>
        [Serializable]
        internal sealed class InitialTokensProvider
        : FSharpFunc<Vallavan.Semantics.NodePath, IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Handed back as-is by every Invoke call, so all callers receive this same sequence
            /// object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<CodeColoring.CodeToken> initial;

            [DebuggerNonUserCode()]
            internal InitialTokensProvider(IEnumerable<CodeColoring.CodeToken> initial)
            {
                this.initial = initial;
            }
            public override IEnumerable<CodeColoring.CodeToken> Invoke(
                Vallavan.Semantics.NodePath ctx
            )
            {
                return initial;
            }
        }

        /// <summary>
        /// Concatenates two folded page controls, first then second, the same way the other
        /// appenders join their children.
        /// </summary>
        [Serializable]
        internal sealed class PageControlPairAppender
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal PageControlPairAppender()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.PageControl,
                    IEnumerable<CodeColoring.CodeToken>
                > pc1acc,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.PageControl,
                    IEnumerable<CodeColoring.CodeToken>
                > pc2acc
            )
            {
                return Microsoft.FSharp.Collections.SeqModule.Append(pc1acc.Result, pc2acc.Result);
            }

            internal static readonly PageControlPairAppender Instance = new PageControlPairAppender();
        }

        /// <summary>
        /// Returns the concrete page control's folded tokens. The Position array p is not read, so
        /// positions play no part in the result here.
        /// </summary>
        [Serializable]
        internal sealed class ConcretePageControlSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ConcretePageControl, IEnumerable<CodeColoring.CodeToken>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal ConcretePageControlSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.ConcretePageControl,
                    IEnumerable<CodeColoring.CodeToken>
                > cpcacc,
                ImmutableArray<Vallavan.Syntax.Position> p
            )
            {
                return cpcacc.Result;
            }

            internal static readonly ConcretePageControlSelector Instance = new ConcretePageControlSelector();
        }

        /// <summary>
        /// Same behaviour as ConcretePageControlSelector, applied to a PageControl accumulator:
        /// pcacc's Result is returned and p is ignored.
        /// </summary>
        [Serializable]
        internal sealed class PageControlSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, IEnumerable<CodeColoring.CodeToken>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal PageControlSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Folder.Folded<
                    Vallavan.Syntax.PageControl,
                    IEnumerable<CodeColoring.CodeToken>
                > pcacc,
                ImmutableArray<Vallavan.Syntax.Position> p
            )
            {
                return pcacc.Result;
            }

            internal static readonly PageControlSelector Instance = new PageControlSelector();
        }

        /// <summary>
        /// A property's tokens come from its folded value alone; the identifier lid is not turned
        /// into a token at this step.
        /// </summary>
        [Serializable]
        internal sealed class PropertySelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal PropertySelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Syntax.Identifier lid,
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc
            )
            {
                return pacc.Result;
            }

            internal static readonly PropertySelector Instance = new PropertySelector();
        }

        /// <summary>
        /// Returns the expression's tokens first, then the property's. fid and epos are not read,
        /// so the identifier and the position add nothing here.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionPropertyAppender
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Syntax.Position, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal ExpressionPropertyAppender()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Syntax.Identifier fid,
                Vallavan.Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> eacc,
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc,
                Vallavan.Syntax.Position epos
            )
            {
                return Microsoft.FSharp.Collections.SeqModule.Append(eacc.Result, pacc.Result);
            }

            internal static readonly ExpressionPropertyAppender Instance = new ExpressionPropertyAppender();
        }

        /// <summary>
        /// Returns only the property's folded tokens. pid and typ are not read, so neither
        /// identifier produces a token at this step.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal PropertyTypeSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Syntax.Identifier pid,
                Vallavan.Syntax.Identifier typ,
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc
            )
            {
                return pacc.Result;
            }

            internal static readonly PropertyTypeSelector Instance = new PropertyTypeSelector();
        }

        /// <summary>
        /// Same signature and body as PropertyTypeSelector: only pacc's Result is returned, and
        /// both identifiers are ignored.
        /// </summary>
        [Serializable]
        internal sealed class TypedPropertySelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal TypedPropertySelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Syntax.Identifier pid,
                Vallavan.Syntax.Identifier typ,
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc
            )
            {
                return pacc.Result;
            }

            internal static readonly TypedPropertySelector Instance = new TypedPropertySelector();
        }

        /// <summary>
        /// Returns the folded property tokens. The identifier pid and the ObjectReference poref are
        /// both ignored.
        /// </summary>
        [Serializable]
        internal sealed class PropertyReferenceSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal PropertyReferenceSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Syntax.Identifier pid,
                Vallavan.Syntax.ObjectReference poref,
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc
            )
            {
                return pacc.Result;
            }

            internal static readonly PropertyReferenceSelector Instance = new PropertyReferenceSelector();
        }

        /// <summary>
        /// Same shape as PropertyReferenceSelector: uid and cid are ignored and pacc's tokens are
        /// returned.
        /// </summary>
        [Serializable]
        internal sealed class PropertyUidSelector
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode()]
            internal PropertyUidSelector()
            {
            }
            public override IEnumerable<CodeColoring.CodeToken>
            Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Syntax.Identifier uid,
                Vallavan.Syntax.ObjectReference cid,
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc
            )
            {
                return pacc.Result;
            }

            internal static readonly PropertyUidSelector Instance = new PropertyUidSelector();
        }

        /// <summary>
        /// Takes the first five arguments for a page group and returns a function that still waits
        /// for the folded page action, so the group is handled in two calls. Unlike the other types
        /// here, it reads its context and identifier arguments, passing them on rather than
        /// dropping them.
        /// </summary>
        [Serializable]
        internal sealed class PageGroupBuilder
        : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.PageGroupKind, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, IEnumerable<CodeColoring.CodeToken>>, FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>>
        {
            [DebuggerNonUserCode()]
            internal PageGroupBuilder()
            {
            }
            [DebuggerNonUserCode()]
            public override FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>> Invoke(
                Vallavan.Semantics.NodePath ctx,
                Vallavan.Syntax.PageGroupKind kind,
                Vallavan.Syntax.Identifier id,
                Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc,
                Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, IEnumerable<CodeColoring.CodeToken>> pcacc
            )
            {
                // Creates a new PageGroupActionBuilder on each call, because each one holds that
                // call's arguments. Passing this gives the result a link back to the builder that
                // made it.
                return new PageGroupActionBuilder(this, ctx, kind, id, pacc, pcacc);
            }

            /// <summary>
            /// PageGroupBuilder has no fields of its own, so one shared instance serves every page
            /// group; per-call state lives in the PageGroupActionBuilder it returns.
            /// </summary>
            internal static readonly PageGroupBuilder Instance = new PageGroupBuilder();
        }

        [Serializable]
        internal sealed partial class PageGroupActionBuilder
        : FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, IEnumerable<CodeColoring.CodeToken>>, IEnumerable<CodeColoring.CodeToken>>
        {
            /// <summary>
            /// Back-reference to the PageGroupBuilder that created this object; it is hidden from
            /// debugger variable views.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CodeColoring.PageGroupBuilder Group;
            /// <summary>
            /// The context, kind and identifier captured from PageGroupBuilder.Invoke. These fields
            /// are public and writable; in the code shown, only the constructor assigns them.
            /// </summary>
            public Vallavan.Semantics.NodePath ctx;
            public Vallavan.Syntax.PageGroupKind kind;
            public Vallavan.Syntax.Identifier id;
            /// <summary>
            /// The folded property and page control accumulators from the first call, kept until
            /// the page action's accumulator is supplied.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc;
            public Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, IEnumerable<CodeColoring.CodeToken>> pcacc;

            [DebuggerNonUserCode()]
            internal PageGroupActionBuilder(CodeColoring.PageGroupBuilder group, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.PageGroupKind kind, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<CodeColoring.CodeToken>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, IEnumerable<CodeColoring.CodeToken>> pcacc)
            {
                // Each argument is stored as received, one field per parameter, so a later
                // invocation sees exactly the values passed to PageGroupBuilder.Invoke.
                this.Group = group;
                this.ctx = ctx;
                this.kind = kind;
                this.id = id;
                this.pacc = pacc;
                this.pcacc = pcacc;
            }
        }
    }
}
