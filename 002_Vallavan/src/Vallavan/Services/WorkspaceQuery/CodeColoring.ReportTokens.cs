/*
 * Supplies the function objects that a fold over report syntax uses to turn each node into a
 * sequence of CodeToken values. Each class is an F# function value. The appenders take the Folded
 * results already built for two children and join them in argument order with Seq.append. The
 * selectors pass one child's Result through, and the constant functions return a sequence fixed at
 * construction. In the Invoke overrides below, the NodePath, and any identifiers, strings, options
 * or Position arrays passed alongside, do not change the output, so argument order alone fixes
 * token order. Stateless classes expose one static readonly instance for reuse, while classes
 * holding a sequence are built once per initial value.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        internal sealed partial class ConstantTokenFunc2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Stores the sequence that Invoke hands back on every call. The reference is kept as
            /// given, so whatever produces it is only evaluated when a caller enumerates the
            /// result.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ConstantTokenFunc2(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns the stored sequence for any node path, including null, because ctx is not
            /// dereferenced. Every call returns the same reference, so all callers share one
            /// sequence.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins the token sequences folded from two ReportColumns children. It is a three-argument
        /// OptimizedClosures function, so the fold can pass all arguments in one call instead of
        /// applying them one at a time.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TokenSequenceAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportColumns, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportColumns, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// The class has no fields, so this single shared instance behaves exactly like any new
            /// one and can be reused by every fold.
            /// </summary>
            internal static readonly TokenSequenceAppender AppendInstance = new TokenSequenceAppender();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TokenSequenceAppender()
            {
            }

            /// <summary>
            /// The tokens of dsi1acc come first, then those of dsi2acc. For example, if
            /// dsi1acc.Result yields a, b and dsi2acc.Result yields c, the result enumerates a, b,
            /// c. Swapping the two arguments reverses that order.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportColumns, global::System.Collections.Generic.IEnumerable<CodeToken>> dsi1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportColumns, global::System.Collections.Generic.IEnumerable<CodeToken>> dsi2acc)
            {
                // Seq.append is lazy, so neither Result is enumerated here. An exception thrown
                // while producing either child's tokens surfaces only when the caller iterates the
                // combined sequence.
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(dsi1acc.Result, dsi2acc.Result);
            }
        }

        /// <summary>
        /// Works in two stages. The first five arguments (node path, identifier, folded expression
        /// tokens, folded property tokens, position) are fixed by Invoke, which returns a function
        /// that still waits for an ImmutableArray of Position before yielding tokens.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PositionedTokenFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Syntax.Position, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>>
        {
            /// <summary>
            /// Holds no state of its own, so one shared instance serves every call, and each Invoke
            /// builds a fresh ExpressionPropertyTokenFunc to hold the per-call values.
            /// </summary>
            internal static readonly PositionedTokenFactory PositionedFactoryInstance = new PositionedTokenFactory();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PositionedTokenFactory()
            {
            }

            /// <summary>
            /// Captures all five arguments, plus a reference to this factory, in a new
            /// ExpressionPropertyTokenFunc. No tokens are combined at this point; that happens only
            /// when the returned function receives its position array.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<CodeToken>> eacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc, global::Vallavan.Syntax.Position epos)
            {
                return new ExpressionPropertyTokenFunc(this, ctx, id, eacc, pacc, epos);
            }
        }

        /// <summary>
        /// Holds the values captured by PositionedTokenFactory.Invoke until the final
        /// position-array argument arrives. Its output is built from eacc and pacc alone.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExpressionPropertyTokenFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Refers back to the factory that built this object. DebuggerBrowsable Never hides the
            /// field from debugger views.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public PositionedTokenFactory Factory;

            /// <summary>
            /// Node path captured at the first stage; Invoke does not consult it when producing
            /// tokens.
            /// </summary>
            public global::Vallavan.Semantics.NodePath ctx;

            public global::Vallavan.Syntax.Identifier id;

            /// <summary>
            /// Folded result for the expression child. Its tokens lead the output.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<CodeToken>> eacc;

            /// <summary>
            /// Folded result for the property child. Its tokens follow the expression's tokens.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc;

            /// <summary>
            /// Position captured at the first stage. The final token sequence does not depend on
            /// it.
            /// </summary>
            public global::Vallavan.Syntax.Position epos;

            /// <summary>
            /// The fields are public and mutable, so code holding this object can reassign eacc or
            /// pacc before Invoke runs and change what it returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExpressionPropertyTokenFunc(PositionedTokenFactory factory, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<CodeToken>> eacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc, global::Vallavan.Syntax.Position epos)
            {
                this.Factory = factory;
                this.ctx = ctx;
                this.id = id;
                this.eacc = eacc;
                this.pacc = pacc;
                this.epos = epos;
            }

            /// <summary>
            /// The position array p does not affect the output, so a default ImmutableArray, whose
            /// members would otherwise throw, can be passed without error. For example, eacc
            /// yielding x and pacc yielding y, z gives x, y, z.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(eacc.Result, pacc.Result);
            }
        }

        /// <summary>
        /// Returns one preset token sequence for any node path. It is used where a node's tokens do
        /// not depend on its children.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportTokenConstantFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Public and mutable, so reassigning it after construction changes what later Invoke
            /// calls return.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReportTokenConstantFunc(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns the stored reference unchanged for every ctx. Two calls give the same
            /// sequence object, not copies.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins the token sequences folded from two ReportDataItemElement children, keeping the
        /// first argument's tokens ahead of the second's.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportDataItemAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// The class has no fields, so this one instance can be shared by every fold that
            /// combines data item elements.
            /// </summary>
            internal static readonly ReportDataItemAppender ReportDataItemAppendInstance = new ReportDataItemAppender();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReportDataItemAppender()
            {
            }

            /// <summary>
            /// For example, di1acc yielding t1 and di2acc yielding an empty sequence gives just t1.
            /// If both are empty, the result is empty.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, global::System.Collections.Generic.IEnumerable<CodeToken>> di1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, global::System.Collections.Generic.IEnumerable<CodeToken>> di2acc)
            {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(di1acc.Result, di2acc.Result);
            }
        }

        /// <summary>
        /// Turns a ReportElement node into exactly the tokens already folded for its single child,
        /// adding and dropping nothing.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportElementResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportElement, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// The class is stateless, so this shared instance is the only one any caller needs.
            /// </summary>
            internal static readonly ReportElementResultSelector ReportElementSelectorInstance = new ReportElementResultSelector();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReportElementResultSelector()
            {
            }

            /// <summary>
            /// Passes reacc.Result through as the same reference, so the caller gets the child's
            /// sequence itself rather than a wrapper around it.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportElement, global::System.Collections.Generic.IEnumerable<CodeToken>> reacc)
            {
                return reacc.Result;
            }
        }

        /// <summary>
        /// Gives a node the tokens folded for its one ReportLayout child, unchanged.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportLayoutResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Shared, stateless instance, reused across every call.
            /// </summary>
            internal static readonly ReportLayoutResultSelector ReportLayoutSelectorInstance = new ReportLayoutResultSelector();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReportLayoutResultSelector()
            {
            }

            /// <summary>
            /// Returns the child's sequence object itself, without enumerating or copying it.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::System.Collections.Generic.IEnumerable<CodeToken>> rlacc)
            {
                return rlacc.Result;
            }
        }

        /// <summary>
        /// Returns a preset token sequence for any node path, with the same behaviour as the other
        /// constant functions in this class.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LayoutConstantTokenFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Public, so it can be replaced after construction, which affects every later Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LayoutConstantTokenFunc(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// The same stored reference comes back on each call, whatever ctx holds.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Concatenates the tokens folded for two ReportLayout children in argument order.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportLayoutAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Has no fields, so this single instance is enough for all callers.
            /// </summary>
            internal static readonly ReportLayoutAppender ReportLayoutAppendInstance = new ReportLayoutAppender();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReportLayoutAppender()
            {
            }

            /// <summary>
            /// For example, rl1acc yielding p, q and rl2acc yielding r gives p, q, r. Enumeration
            /// of either child waits until the caller iterates.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::System.Collections.Generic.IEnumerable<CodeToken>> rl1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLayout, global::System.Collections.Generic.IEnumerable<CodeToken>> rl2acc)
            {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(rl1acc.Result, rl2acc.Result);
            }
        }

        /// <summary>
        /// Takes a node path, an identifier and folded property tokens, and yields only the
        /// property tokens. The identifier adds no tokens through this function.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Stateless, so this one shared instance can be used everywhere.
            /// </summary>
            internal static readonly PropertyResultSelector PropertySelectorInstance = new PropertyResultSelector();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyResultSelector()
            {
            }

            /// <summary>
            /// Returns pacc.Result as the same reference. lid is not inspected, so its value has no
            /// effect on the output.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier lid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
            {
                return pacc.Result;
            }
        }

        /// <summary>
        /// Yields the tokens folded for a ReportLabel child. It also takes a Position array, which
        /// plays no part in the result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportLabelResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// One shared instance, since the class carries no data.
            /// </summary>
            internal static readonly ReportLabelResultSelector ReportLabelSelectorInstance = new ReportLabelResultSelector();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReportLabelResultSelector()
            {
            }

            /// <summary>
            /// Because p is never touched, a default ImmutableArray argument causes no exception
            /// here. The output is exactly rlacc.Result.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::System.Collections.Generic.IEnumerable<CodeToken>> rlacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return rlacc.Result;
            }
        }

        /// <summary>
        /// Returns one preset token sequence for any node path.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LabelConstantTokenFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Public, so it can be replaced after construction, which affects every later Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LabelConstantTokenFunc(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Every call returns the same stored reference, regardless of ctx.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Concatenates the tokens folded for two ReportLabel children, first argument first.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportLabelAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// No fields, so one shared instance serves all folds over labels.
            /// </summary>
            internal static readonly ReportLabelAppender ReportLabelAppendInstance = new ReportLabelAppender();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReportLabelAppender()
            {
            }

            /// <summary>
            /// For example, rl1acc yielding an empty sequence and rl2acc yielding m, n gives m, n.
            /// An empty side simply contributes nothing.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::System.Collections.Generic.IEnumerable<CodeToken>> rl1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportLabel, global::System.Collections.Generic.IEnumerable<CodeToken>> rl2acc)
            {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(rl1acc.Result, rl2acc.Result);
            }
        }

        /// <summary>
        /// A five-argument function (node path, identifier, string, optional label attributes,
        /// positions) that ignores every argument for its result and always returns the sequence it
        /// was built with.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LabelTokenFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, string, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Public and mutable, so reassigning it changes what every later Invoke returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LabelTokenFunc(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns initial whatever lid, str, attributesOpt or p hold. That includes a null
            /// string and None for the option, which is represented as null, because none of them
            /// is read.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier lid, string str, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes> attributesOpt, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Takes an identifier, an F# list of IdentifierEqualsString entries and a position array,
        /// and returns a preset sequence whatever those hold.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierListConstantFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Public and mutable, so a later assignment changes all following results.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IdentifierListConstantFunc(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// The list idss is not walked, so an empty list and a long one give the same output,
            /// the stored initial sequence.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier lid, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString> idss, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins an Identifier child's tokens with a ReportColumns child's tokens, with the
        /// identifier first.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierColumnsAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportColumns, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Stateless, so this single instance can be reused by every call.
            /// </summary>
            internal static readonly IdentifierColumnsAppender IdentifierColumnsAppendInstance = new IdentifierColumnsAppender();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IdentifierColumnsAppender()
            {
            }

            /// <summary>
            /// For example, idacc yielding i and rcacc yielding c1, c2 gives i, c1, c2.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<CodeToken>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportColumns, global::System.Collections.Generic.IEnumerable<CodeToken>> rcacc)
            {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(idacc.Result, rcacc.Result);
            }
        }

        /// <summary>
        /// Combines an identifier's tokens with those of its ReportDataItems child. The Positioning
        /// argument is accepted but does not change the output.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PositionedDataItemsAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Positioning, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Holds no data, so one instance is shared.
            /// </summary>
            internal static readonly PositionedDataItemsAppender PositionedDataItemsAppendInstance = new PositionedDataItemsAppender();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PositionedDataItemsAppender()
            {
            }

            /// <summary>
            /// Identifier tokens come before data item tokens. For example, idacc yielding i and
            /// rdiacc yielding d1, d2 gives i, d1, d2.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Positioning pos, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<CodeToken>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItems, global::System.Collections.Generic.IEnumerable<CodeToken>> rdiacc)
            {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(idacc.Result, rdiacc.Result);
            }
        }

        /// <summary>
        /// Joins an Identifier child's tokens with a Property child's tokens, identifier first.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdentifierPropertyAppender2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// The class carries no state, so this single shared instance is enough.
            /// </summary>
            internal static readonly IdentifierPropertyAppender2 IdentifierPropertyAppendInstance = new IdentifierPropertyAppender2();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IdentifierPropertyAppender2()
            {
            }

            /// <summary>
            /// For example, idacc yielding i and pacc yielding v gives i, v. Reordering the
            /// arguments would put the property tokens first.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<CodeToken>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>> pacc)
            {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(idacc.Result, pacc.Result);
            }
        }

        /// <summary>
        /// Returns whatever sequence it was constructed with, for any node path. Its output is
        /// exactly that stored sequence, whatever its contents.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EmptyTokenFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Public and mutable, so replacing it after construction changes all later results.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EmptyTokenFunc(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns the stored reference unchanged, with no enumeration and no copy.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Concatenates the tokens folded for two DataSetChange children in argument order.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DataSetChangeAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DataSetChange, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DataSetChange, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// No fields, so this one instance serves every caller.
            /// </summary>
            internal static readonly DataSetChangeAppender DataSetChangeAppendInstance = new DataSetChangeAppender();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DataSetChangeAppender()
            {
            }

            /// <summary>
            /// For example, dsc1acc yielding a and dsc2acc yielding b, c gives a, b, c. The append
            /// is lazy, so neither side is produced until iteration.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DataSetChange, global::System.Collections.Generic.IEnumerable<CodeToken>> dsc1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.DataSetChange, global::System.Collections.Generic.IEnumerable<CodeToken>> dsc2acc)
            {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(dsc1acc.Result, dsc2acc.Result);
            }
        }

        /// <summary>
        /// Gives a node the tokens folded for its ConcreteDataSetChange child. The extra Position
        /// array does not affect the result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConcreteDataSetChangeSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcreteDataSetChange, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Stateless, so this single instance is shared.
            /// </summary>
            internal static readonly ConcreteDataSetChangeSelector ConcreteDataSetChangeSelectorInstance = new ConcreteDataSetChangeSelector();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ConcreteDataSetChangeSelector()
            {
            }

            /// <summary>
            /// Returns cdscacc.Result as the same reference. pos is not read, so even a default
            /// ImmutableArray passes without error.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcreteDataSetChange, global::System.Collections.Generic.IEnumerable<CodeToken>> cdscacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> pos)
            {
                return cdscacc.Result;
            }
        }

        /// <summary>
        /// Returns one preset token sequence for any node path, in the same way as the other
        /// constant functions here.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FallbackTokenFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Public, so it can be reassigned after construction, changing what every later Invoke
            /// returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<CodeToken> initial;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FallbackTokenFunc(global::System.Collections.Generic.IEnumerable<CodeToken> initial)
            {
                this.initial = initial;
            }

            /// <summary>
            /// Returns the same stored reference on every call, for any ctx value, including null.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Concatenates the tokens folded for two Key children, first argument's tokens first.
        /// </summary>
        [global::System.Serializable]
        internal sealed class KeyAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::System.Collections.Generic.IEnumerable<CodeToken>>
        {
            /// <summary>
            /// Has no fields, so one shared instance is sufficient.
            /// </summary>
            internal static readonly KeyAppender KeyAppendInstance = new KeyAppender();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal KeyAppender()
            {
            }

            /// <summary>
            /// For example, k1acc yielding k and k2acc yielding an empty sequence gives just k.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<CodeToken>> k1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Key, global::System.Collections.Generic.IEnumerable<CodeToken>> k2acc)
            {
                return global::Microsoft.FSharp.Collections.SeqModule.Append<CodeToken>(k1acc.Result, k2acc.Result);
            }
        }

        [global::System.Serializable]
        internal sealed partial class BindingTokenFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, bool, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<CodeToken>>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<CodeToken>>>
        {
            /// <summary>
            /// Takes no arguments and sets no state. By its base type, the class is a five-argument
            /// function (node path, a bool, an identifier, folded identifier-list tokens, folded
            /// property tokens) that returns a further function from a Position array to tokens,
            /// the same two-stage shape as PositionedTokenFactory.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BindingTokenFactory()
            {
            }
        }
    }

}
