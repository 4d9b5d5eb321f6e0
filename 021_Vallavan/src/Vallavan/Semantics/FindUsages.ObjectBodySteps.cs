/*
 * Supplies the per-object steps of a fold over syntax trees for FindUsages, and every step yields
 * F# unit. Body steps take the folded children and return null, the .NET form of F# unit. Object
 * steps return the Result of their folded body. Some object steps return an FSharpFunc over
 * positions, so the caller supplies the position list as a later argument; that function ignores
 * the list and yields the body's Result.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics
{
    using C = Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>;
    using D = Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>;
    using P = Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>;
    using R = Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>;
    using S = Tuple<Property, ProcedureDeclaration, EventDeclaration>;
    using F = Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>;

    // ReSharper disable once InconsistentNaming
    public static partial class FindUsages
    {
        /// <summary>
        /// FromConverter lets the position list be applied after the other five arguments; p is
        /// never read, and invoking the function yields tbacc.Result.
        /// </summary>
        internal static FSharpFunc<ImmutableArray<Position>, Unit> reportTableExtension(
            NodePath ctx, int id, string name, ObjectReference bid, Folded<F, Unit> tbacc) =>
            FSharpFunc<ImmutableArray<Position>, Unit>.FromConverter(p => tbacc.Result);

        /// <summary>
        /// Produces unit directly as null rather than taking it from pacc, eacc or cacc.
        /// </summary>
        internal static Unit reportQueryBody(
            NodePath ctx, Folded<Property, Unit> pacc, Folded<QueryElements, Unit> eacc, Folded<C, Unit> cacc) => null;

        /// <summary>
        /// The query's result is its body's folded Result; id, name and p do not affect it.
        /// </summary>
        internal static Unit reportQuery(
            NodePath ctx, int id, string name, Folded<D, Unit> qbacc, ImmutableArray<Position> p) => qbacc.Result;

        internal static Unit reportXmlPortBody(
            NodePath ctx,
            Folded<Property, Unit> pacc,
            FSharpOption<Folded<XmlPortSchema, Unit>> sacc,
            FSharpOption<Folded<P, Unit>> rpacc,
            Folded<C, Unit> cacc) => null;

        /// <summary>
        /// Same shape as reportQuery, with an R-shaped body that nests an optional P tuple.
        /// </summary>
        internal static Unit reportXmlPort(
            NodePath ctx, int id, string name, Folded<R, Unit> xbacc, ImmutableArray<Position> p) => xbacc.Result;

        internal static Unit reportControlAddInBody(
            NodePath ctx,
            Folded<Property, Unit> pacc,
            Folded<ProcedureDeclaration, Unit> pdacc,
            Folded<EventDeclaration, Unit> edacc) => null;

        /// <summary>
        /// Unlike the query and xmlport steps this takes no id, and it returns the S-shaped body's
        /// Result.
        /// </summary>
        internal static Unit reportControlAddIn(
            NodePath ctx, string name, Folded<S, Unit> bacc, ImmutableArray<Position> p) => bacc.Result;

        internal static Unit reportEnumBody(
            NodePath ctx, Folded<Property, Unit> pacc, Folded<EnumValue, Unit> vacc) => null;

        /// <summary>
        /// interfaces does not affect the result, and the position is applied later, as in
        /// reportTableExtension.
        /// </summary>
        internal static FSharpFunc<ImmutableArray<Position>, Unit> reportEnum(
            NodePath ctx, int id, string name, FSharpList<ObjectReference> interfaces, Folded<Tuple<Property, EnumValue>, Unit> bacc) =>
            FSharpFunc<ImmutableArray<Position>, Unit>.FromConverter(p => bacc.Result);

        internal static FSharpFunc<ImmutableArray<Position>, Unit> reportEnumExtension(
            NodePath ctx, int id, string name, ObjectReference oref, Folded<Tuple<Property, EnumValue>, Unit> bacc) =>
            FSharpFunc<ImmutableArray<Position>, Unit>.FromConverter(p => bacc.Result);

        /// <summary>
        /// Profile, page customization and permission set steps share one shape: folded properties
        /// in, pracc.Result out.
        /// </summary>
        internal static Unit reportProfile(
            NodePath ctx, string name, Folded<Property, Unit> pracc, ImmutableArray<Position> p) => pracc.Result;

        internal static Unit reportPageCustomization(
            NodePath ctx, string name, ObjectReference oref, Folded<Property, Unit> pracc, ImmutableArray<Position> p) => pracc.Result;

        internal static Unit reportPermissionSet(
            NodePath ctx, int id, string name, Folded<Property, Unit> pracc, ImmutableArray<Position> p) => pracc.Result;

        /// <summary>
        /// Curried like reportEnumExtension, so positions arrive as a later call whose argument is
        /// ignored.
        /// </summary>
        internal static FSharpFunc<ImmutableArray<Position>, Unit> reportPermissionSetExtension(
            NodePath ctx, int id, string name, ObjectReference oref, Folded<Property, Unit> pracc) =>
            FSharpFunc<ImmutableArray<Position>, Unit>.FromConverter(p => pracc.Result);
    }
}
