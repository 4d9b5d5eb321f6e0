/*
 * Supplies combining callbacks for a fold over the syntax tree that searches for a NodePath. Each
 * public method takes an initial value and returns a lambda that the fold calls with a context
 * path, the node's own pieces and the Folded accumulators of its already-folded children.
 * Combinators read each child's Result in a fixed order and return the first one that is Some, so
 * children listed earlier take precedence. Leaf callbacks, which have no child accumulators,
 * return the captured initial value unchanged. No state is shared between calls beyond that
 * captured value.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Syntax;
using Vallavan.Folder;

namespace Vallavan.Semantics.PrismPath
{
    public static partial class PrismPathHelpers
    {
        // ============================================================
        // LIST COMBINE OPS
        // ============================================================
        // These handle multiple Folded<NodePath option> from list items.
        // Each returns the first non-None result.

        public static Func<NodePath, ProcedureDeclaration,
                           Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier,
                               ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, FSharpValueOption<NodePath>>,
                           FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement,
                               ImmutableArray<Position>>, FSharpValueOption<NodePath>>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            procedureDeclarationOp(FSharpValueOption<NodePath> initial) =>
            (ctx, node, phacc, pbacc, p) =>
            {
                // The header accumulator is read first, so a match in the header wins over one in
                // the body; with header Some(a) and body Some(b) the result is a.
                var r1 = phacc.Result;
                // An F# None option is represented as null, so a procedure without a body yields
                // the header's result, which may itself be None.
                if (pbacc == null) return r1;
                // The body is present here, so its folded Result is taken only as a fallback for a
                // None header result.
                var r2 = pbacc.Value.Result;
                return r1.IsSome ? r1 : r2;
            };

        public static Func<NodePath, Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>>,
                           Identifier,
                           Folded<ParameterDeclaration, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            procAnnosOp(FSharpValueOption<NodePath> initial) =>
            (ctx, annosacc, id, pdacc, p) =>
            {
                // Annotations are preferred over the parameter declaration; the identifier has no
                // accumulator and never contributes to the result.
                var r1 = annosacc.Result;
                var r2 = pdacc.Result;
                return r1.IsSome ? r1 : r2;
            };

        /// <summary>
        /// An empty event list has no children to search, so the captured initial value is returned
        /// and ctx is not consulted.
        /// </summary>
        public static Func<NodePath, FSharpValueOption<NodePath>>
            emptyEventsOp(FSharpValueOption<NodePath> initial) =>
            ctx => initial;

        public static Func<NodePath, Folded<FSharpList<VariableDeclarations>, FSharpValueOption<NodePath>>,
                           Folded<ProcedureDeclaration, FSharpValueOption<NodePath>>,
                           Folded<EventDeclaration, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            globalVarDeclsOp(FSharpValueOption<NodePath> initial) =>
            (ctx, vdsacc, pdacc, edacc, p) =>
            {
                // Unlike the other combinators, initial is checked before any child, so a Some
                // initial hides every child result. Precedence is initial, variable declarations,
                // procedures, then events; with initial None, vdsacc None and pdacc Some(x), r0
                // becomes x.
                var r0 = initial.IsSome ? initial : vdsacc.Result;
                var r1 = pdacc.Result;
                r0 = r0.IsSome ? r0 : r1;
                // Events are the last fallback and are read only after the first three sources are
                // None.
                var r2 = edacc.Result;
                return r0.IsSome ? r0 : r2;
            };

        /// <summary>
        /// The result comes only from the folded list of optional identifiers; the type definition
        /// itself adds nothing.
        /// </summary>
        public static Func<NodePath, TypeDefinition,
                           Folded<FSharpList<FSharpOption<Identifier>>, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            listTypeDefinitionValuesOp(FSharpValueOption<NodePath> initial) =>
            (ctx, td, valuesacc, p) => valuesacc.Result;

        /// <summary>
        /// Forwards the nested type definition's folded result unchanged.
        /// </summary>
        public static Func<NodePath, TypeDefinition,
                           Folded<TypeDefinition, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            listTypeDefinitionTypeDefsOp(FSharpValueOption<NodePath> initial) =>
            (ctx, td, tdacc, p) => tdacc.Result;

        /// <summary>
        /// Two adjacent event declarations: the first one's result wins whenever it is Some.
        /// </summary>
        public static Func<NodePath, Folded<EventDeclaration, FSharpValueOption<NodePath>>,
                           Folded<EventDeclaration, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
            listEventsOp(FSharpValueOption<NodePath> initial) =>
            (ctx, ed1acc, ed2acc) =>
            {
                var r1 = ed1acc.Result;
                var r2 = ed2acc.Result;
                return r1.IsSome ? r1 : r2;
            };

        /// <summary>
        /// A single folded handler tuple, so its Result is passed through as is.
        /// </summary>
        public static Func<NodePath,
                           Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration,
                               ImmutableArray<Position>>, FSharpValueOption<NodePath>>,
                           FSharpValueOption<NodePath>>
            listHttpsGetRules(FSharpValueOption<NodePath> initial) =>
            (ctx, ehacc) => ehacc.Result;

        /// <summary>
        /// An option value is treated as a leaf and yields the captured initial value.
        /// </summary>
        public static Func<NodePath, OptionValue, FSharpValueOption<NodePath>>
            optionValueOp(FSharpValueOption<NodePath> initial) =>
            (ctx, ov) => initial;

        /// <summary>
        /// The single identifier's result is preferred over the remaining list's, so the earliest
        /// match in order is returned.
        /// </summary>
        public static Func<NodePath, Folded<FSharpOption<Identifier>, FSharpValueOption<NodePath>>,
                           Folded<FSharpList<FSharpOption<Identifier>>, FSharpValueOption<NodePath>>,
                           FSharpValueOption<NodePath>>
            identifiersOp(FSharpValueOption<NodePath> initial) =>
            (ctx, idacc, idsacc) =>
            {
                var r1 = idacc.Result;
                var r2 = idsacc.Result;
                return r1.IsSome ? r1 : r2;
            };

        /// <summary>
        /// A type definition reached here has no child accumulators and yields initial.
        /// </summary>
        public static Func<NodePath, TypeDefinition, FSharpValueOption<NodePath>>
            typeDefinitionOp(FSharpValueOption<NodePath> initial) =>
            (ctx, td) => initial;

        /// <summary>
        /// The result depends only on the folded expression; the identifier is not searched.
        /// </summary>
        public static Func<NodePath, Identifier,
                           Folded<Expression, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            identifierExpressionOp(FSharpValueOption<NodePath> initial) =>
            (ctx, id, eacc, p) => eacc.Result;

        /// <summary>
        /// The single annotation's result takes precedence over the rest of the annotation list.
        /// </summary>
        public static Func<NodePath, Folded<Annotation, FSharpValueOption<NodePath>>,
                           Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>>,
                           FSharpValueOption<NodePath>>
            annotationsOp(FSharpValueOption<NodePath> initial) =>
            (ctx, aacc, asacc) =>
            {
                var r1 = aacc.Result;
                var r2 = asacc.Result;
                return r1.IsSome ? r1 : r2;
            };

        /// <summary>
        /// An empty annotation list contributes nothing beyond the captured initial value.
        /// </summary>
        public static Func<NodePath, FSharpValueOption<NodePath>>
            emptyAnnotationsOp(FSharpValueOption<NodePath> initial) =>
            ctx => initial;

        // ============================================================
        // PAIR ACCUMULATOR OPS
        // ============================================================
        public static Func<NodePath, TypeDefinition,
                           Folded<QualifiedName, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            tdpOrOp(FSharpValueOption<NodePath> initial) =>
            (ctx, td, qnacc, p) => qnacc.Result;

        /// <summary>
        /// The first permission's result wins; the second is used only when the first is None.
        /// </summary>
        public static Func<NodePath, Folded<Permission, FSharpValueOption<NodePath>>,
                           Folded<Permission, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            PermissionsOp(FSharpValueOption<NodePath> initial) =>
            (ctx, p1acc, p2acc, p) =>
            {
                var r1 = p1acc.Result;
                var r2 = p2acc.Result;
                return r1.IsSome ? r1 : r2;
            };

        /// <summary>
        /// Permission info carries no child accumulator, so the result is always initial.
        /// </summary>
        public static Func<NodePath, Property, PermissionInfo,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            permissionInfoOp(FSharpValueOption<NodePath> initial) =>
            (ctx, node, pi, p) => initial;

        /// <summary>
        /// An empty property list has nothing to search and returns initial.
        /// </summary>
        public static Func<NodePath, FSharpValueOption<NodePath>>
            emptyPropertiesOp(FSharpValueOption<NodePath> initial) =>
            ctx => initial;

        /// <summary>
        /// Same first-Some rule as PermissionsOp, applied to two folded properties.
        /// </summary>
        public static Func<NodePath, Folded<Property, FSharpValueOption<NodePath>>,
                           Folded<Property, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            PropertiesOp(FSharpValueOption<NodePath> initial) =>
            (ctx, p1acc, p2acc, p) =>
            {
                var r1 = p1acc.Result;
                var r2 = p2acc.Result;
                return r1.IsSome ? r1 : r2;
            };

        /// <summary>
        /// The dimension list is not consulted; only the element type's folded result is returned.
        /// </summary>
        public static Func<NodePath, TypeDefinition, FSharpList<int>,
                           Folded<TypeDefinition, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            ArraySpecOp(FSharpValueOption<NodePath> initial) =>
            (ctx, td, dimensions, tdacc, p) => tdacc.Result;

        /// <summary>
        /// The key type's result is preferred over the value type's.
        /// </summary>
        public static Func<NodePath, TypeDefinition,
                           Folded<TypeDefinition, FSharpValueOption<NodePath>>,
                           Folded<TypeDefinition, FSharpValueOption<NodePath>>,
                           ImmutableArray<Position>, FSharpValueOption<NodePath>>
            spanOfOp(FSharpValueOption<NodePath> initial) =>
            (ctx, td, keyacc, valueacc, p) =>
            {
                // With keyacc None and valueacc Some(v), r1 is None, so v is returned.
                var r1 = keyacc.Result;
                var r2 = valueacc.Result;
                return r1.IsSome ? r1 : r2;
            };
    }
}
