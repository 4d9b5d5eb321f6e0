/*
 * Supplies the property-value callbacks that PrismPath sink delegates are built from, as F#
 * closures over an integer localKey. Each closure takes a NodePath context, the Property, its
 * Identifier, a kind-specific value and positions, and gets its answer from resolvePath(localKey,
 * id, ctx). Where the value argument is a Folded accumulator, a ValueNone from resolvePath falls
 * back to the accumulator's Result, so a match on the property's own identifier outranks whatever
 * its children produced. The two six-argument shapes are split into a five-argument closure that
 * returns an Applied closure, which takes the final positions array.
 */
using System.Collections.Immutable;
using Serilog;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath
{
    /// <summary>
    /// Helper functions for PrismPath sink delegate implementations.
    /// </summary>
    public static partial class PrismPathHelpers
    {
        /// <summary>
        /// Deriving from OptimizedClosures.FSharpFunc with five inputs lets F# callers that pass
        /// all five arguments together reach Invoke directly, while partial application is still
        /// handled by the base class. The result depends only on localKey, id and ctx; the string
        /// list and positions do not change it.
        /// </summary>
        private sealed class StringsFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, FSharpList<string>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            /// <summary>
            /// Set by the constructor and read on every Invoke; nothing in these classes writes it
            /// afterwards, so one instance resolves against one key for its whole life.
            /// </summary>
            public int localKey;
            internal StringsFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, FSharpList<string> v, ImmutableArray<Position> p
            ) {
                return PrismPathHelpers.resolvePath(localKey, id, ctx);
            }
        }

        /// <summary>
        /// Six-argument callback: the five-argument base consumes context, node, identifier, string
        /// value and optional label attributes, and the sixth argument, the positions array, is
        /// taken by the closure that Invoke returns.
        /// </summary>
        private sealed class ViewBindingFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, string, FSharpOption<LabelAttributes>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>
        {
            public int localKey;
            internal ViewBindingFunc(int localKey) { this.localKey = localKey; }
            /// <summary>
            /// Each call allocates a fresh Applied that captures all five arguments. No resolution
            /// happens here; it is deferred until the positions are supplied.
            /// </summary>
            public override FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(
                NodePath ctx, Property node, Identifier id, string v, FSharpOption<LabelAttributes> attributes)
                => new Applied(localKey, ctx, node, id, v, attributes);

            /// <summary>
            /// Second stage of ViewBindingFunc. It holds copies of the first five arguments in
            /// fields so the final application can run without the outer closure.
            /// </summary>
            private sealed class Applied : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>
            {
                public int localKey; public NodePath ctx; public Property node; public Identifier id;
                public string v; public FSharpOption<LabelAttributes> attributes;
                public Applied(int lk, NodePath c, Property n, Identifier i, string val, FSharpOption<LabelAttributes> a)
                { localKey = lk; ctx = c; node = n; id = i; v = val; attributes = a; }
                /// <summary>
                /// Only localKey, id and ctx feed the result, so the positions array and the
                /// captured node, value and attributes do not affect which path is returned.
                /// </summary>
                public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> pos)
                    => PrismPathHelpers.resolvePath(localKey, id, ctx);
            }
        }

        /// <summary>
        /// The fourth argument is a Folded accumulator over a list of optional identifiers, whose
        /// Result carries the NodePath found while folding that value.
        /// </summary>
        private sealed class ValuesFolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<FSharpList<FSharpOption<Identifier>>, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal ValuesFolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<FSharpList<FSharpOption<Identifier>>, FSharpValueOption<NodePath>> valuesacc, ImmutableArray<Position> p
            ) {
                // Resolution of the property's own identifier runs first and is what the caller
                // gets whenever it finds something.
                var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                var v = valuesacc.Result;
                // Fallback order: with match = ValueSome(a), a is returned whatever the
                // accumulator holds; with match = ValueNone and Result = ValueSome(b), b is
                // returned; with both empty, ValueNone results.
                if (match.IsNone) return v;
                return match;
            }
        }

        /// <summary>
        /// Enum-valued properties: the list of identifier-equals-string pairs is accepted for the
        /// signature only, and the answer comes from resolvePath alone, with no accumulator to fall
        /// back on.
        /// </summary>
        private sealed class EnumFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal EnumFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, FSharpList<IdentifierEqualsString> iess, ImmutableArray<Position> p
            ) {
                return PrismPathHelpers.resolvePath(localKey, id, ctx);
            }
        }

        /// <summary>
        /// Same as EnumFunc but for lists of qualified-name pairs; there is no Folded argument
        /// here, so a ValueNone from resolvePath is returned as it is.
        /// </summary>
        private sealed class QualEnumFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, FSharpList<QualifiedNameEqualsQualifiedName>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal QualEnumFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, FSharpList<QualifiedNameEqualsQualifiedName> iess, ImmutableArray<Position> p
            ) {
                return PrismPathHelpers.resolvePath(localKey, id, ctx);
            }
        }

        /// <summary>
        /// Permission properties arrive as a Folded accumulator, so the same own-match-first,
        /// accumulator-second rule as ValuesFolderFunc applies.
        /// </summary>
        private sealed class PermissionfolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<Permission, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal PermissionfolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<Permission, FSharpValueOption<NodePath>> permacc, ImmutableArray<Position> p
            ) {
                // Result is read after resolvePath on every call, so any work needed to produce it
                // happens even when the own match wins.
                var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                var v = permacc.Result;
                if (match.IsNone) return v;
                return match;
            }
        }

        /// <summary>
        /// The integer value is not consulted; the identifier alone drives the lookup.
        /// </summary>
        private sealed class FlagsethelperFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, int, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal FlagsethelperFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, int valuesacc, ImmutableArray<Position> p
            ) {
                return PrismPathHelpers.resolvePath(localKey, id, ctx);
            }
        }

        /// <summary>
        /// Boolean-valued properties: the flag does not change the outcome, which comes straight
        /// from resolvePath.
        /// </summary>
        private sealed class BfacultyselectorFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, bool, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal BfacultyselectorFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, bool access, ImmutableArray<Position> p
            ) {
                return PrismPathHelpers.resolvePath(localKey, id, ctx);
            }
        }

        /// <summary>
        /// Single object reference: the reference itself is not resolved here; only the property
        /// identifier is matched against ctx.
        /// </summary>
        private sealed class RefFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, ObjectReference, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal RefFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, ObjectReference access, ImmutableArray<Position> p
            ) {
                return PrismPathHelpers.resolvePath(localKey, id, ctx);
            }
        }

        /// <summary>
        /// List of object references passed as a plain F# list, not a Folded accumulator, so there
        /// is no fallback value and ValueNone passes straight through.
        /// </summary>
        private sealed class RefFolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, FSharpList<ObjectReference>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal RefFolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, FSharpList<ObjectReference> p, ImmutableArray<Position> pos
            ) {
                return PrismPathHelpers.resolvePath(localKey, id, ctx);
            }
        }

        /// <summary>
        /// Six-argument shape like ViewBindingFunc, but the fifth argument is a single Position for
        /// the expression and the fourth is a Folded expression accumulator.
        /// </summary>
        private sealed class ExpressionFolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<Expression, FSharpValueOption<NodePath>>, Position, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>
        {
            public int localKey;
            internal ExpressionFolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<Expression, FSharpValueOption<NodePath>> eacc, Position epos
            ) => new Applied(localKey, ctx, node, id, eacc, epos);

            /// <summary>
            /// Holds the expression accumulator and its position until the positions array arrives;
            /// epos is stored but does not affect the returned path.
            /// </summary>
            private sealed class Applied : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>
            {
                public int localKey; public NodePath ctx; public Property node; public Identifier id;
                public Folded<Expression, FSharpValueOption<NodePath>> eacc; public Position epos;
                public Applied(int lk, NodePath c, Property n, Identifier i, Folded<Expression, FSharpValueOption<NodePath>> ea, Position ep)
                { localKey = lk; ctx = c; node = n; id = i; eacc = ea; epos = ep; }
                public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> pos)
                {
                    // Resolution and fallback happen only at this final application, so a caller
                    // that applies five arguments and never the sixth gets no result at all.
                    var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                    var v = eacc.Result;
                    // Conditional form of the fallback rule: a non-empty own match wins, otherwise
                    // the expression accumulator's Result is returned, which may itself be
                    // ValueNone.
                    return match.IsNone ? v : match;
                }
            }
        }

        /// <summary>
        /// Structurally identical to ExpressionFolderFunc, including its two-stage application and
        /// fallback; it is a separate class so each sink slot has its own type.
        /// </summary>
        private sealed class ViewExpressionFolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<Expression, FSharpValueOption<NodePath>>, Position, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>
        {
            public int localKey;
            internal ViewExpressionFolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<Expression, FSharpValueOption<NodePath>> eacc, Position epos
            ) => new Applied(localKey, ctx, node, id, eacc, epos);

            private sealed class Applied : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>
            {
                public int localKey; public NodePath ctx; public Property node; public Identifier id;
                public Folded<Expression, FSharpValueOption<NodePath>> eacc; public Position epos;
                public Applied(int lk, NodePath c, Property n, Identifier i, Folded<Expression, FSharpValueOption<NodePath>> ea, Position ep)
                { localKey = lk; ctx = c; node = n; id = i; eacc = ea; epos = ep; }
                public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> pos)
                {
                    var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                    var v = eacc.Result;
                    return match.IsNone ? v : match;
                }
            }
        }

        /// <summary>
        /// Table-relation lists come as a Folded accumulator; the accumulated Result is used only
        /// when the property identifier yields no path.
        /// </summary>
        private sealed class TrsFolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<FSharpList<TableRelation>, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal TrsFolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<FSharpList<TableRelation>, FSharpValueOption<NodePath>> trsacc, ImmutableArray<Position> p
            ) {
                var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                var v = trsacc.Result;
                if (match.IsNone) return v;
                return match;
            }
        }

        /// <summary>
        /// Single ViewExpression accumulator, with the same precedence: own identifier match, then
        /// the accumulator's Result.
        /// </summary>
        private sealed class ViewExpressionsFolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<ViewExpression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal ViewExpressionsFolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<ViewExpression, FSharpValueOption<NodePath>> veacc, ImmutableArray<Position> p
            ) {
                var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                var v = veacc.Result;
                if (match.IsNone) return v;
                return match;
            }
        }

        /// <summary>
        /// Order-by expression lists follow the same own-match-then-accumulator rule as the other
        /// Folded callbacks.
        /// </summary>
        private sealed class ObesfolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<FSharpList<OrderByExpression>, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal ObesfolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<FSharpList<OrderByExpression>, FSharpValueOption<NodePath>> obesacc, ImmutableArray<Position> p
            ) {
                var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                var v = obesacc.Result;
                if (match.IsNone) return v;
                return match;
            }
        }

        /// <summary>
        /// Condition lists are named through the global alias so that Vallavan.Syntax.Condition is
        /// used regardless of other Condition types in scope.
        /// </summary>
        private sealed class LeconditionFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<FSharpList<global::Vallavan.Syntax.Condition>, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal LeconditionFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<FSharpList<global::Vallavan.Syntax.Condition>, FSharpValueOption<NodePath>> leacc, ImmutableArray<Position> p
            ) {
                var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                var v = leacc.Result;
                if (match.IsNone) return v;
                return match;
            }
        }

        /// <summary>
        /// CalcFormula values are folded into a NodePath accumulator, and that result is returned
        /// only when resolvePath finds nothing for the identifier itself.
        /// </summary>
        private sealed class CalcformulafolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<CalcFormula, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal CalcformulafolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<CalcFormula, FSharpValueOption<NodePath>> cfacc, ImmutableArray<Position> p
            ) {
                var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                var v = cfacc.Result;
                if (match.IsNone) return v;
                return match;
            }
        }

        /// <summary>
        /// Lists of identifiers as a Folded accumulator. For example, an empty own match with the
        /// accumulator holding ValueSome(p) yields p.
        /// </summary>
        private sealed class FieldsFolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal FieldsFolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> fieldsacc, ImmutableArray<Position> p
            ) {
                var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                var v = fieldsacc.Result;
                if (match.IsNone) return v;
                return match;
            }
        }

        /// <summary>
        /// The accumulator here wraps a single Identifier rather than a list; the fallback rule is
        /// unchanged, with the own identifier's path taking precedence over idacc.Result.
        /// </summary>
        private sealed class sidefolderFunc : OptimizedClosures.FSharpFunc<NodePath, Property, Identifier, Folded<Identifier, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
        {
            public int localKey;
            internal sidefolderFunc(int localKey) { this.localKey = localKey; }
            public override FSharpValueOption<NodePath> Invoke(
                NodePath ctx, Property node, Identifier id, Folded<Identifier, FSharpValueOption<NodePath>> idacc, ImmutableArray<Position> p
            ) {
                var match = PrismPathHelpers.resolvePath(localKey, id, ctx);
                var v = idacc.Result;
                if (match.IsNone) return v;
                return match;
            }
        }
    }
}
