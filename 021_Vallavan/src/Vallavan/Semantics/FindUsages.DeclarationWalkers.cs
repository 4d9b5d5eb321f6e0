/*
 * Callbacks for a find-usages fold over declarations of variables, parameters, procedures, events
 * and types, each taking the current NodePath and the node's parts. Child parts arrive as Folded
 * values whose Result gives the Unit for that child. Each handler either returns null, which is
 * how the F# unit value appears from C#, or forwards one child's Result. The [AutoOpen] attribute
 * lets F# callers use these members without the FindUsages prefix.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics;

[AutoOpen]
public static partial class FindUsages
{
    // --- Variable declarations ---

    internal static Unit addPosition(NodePath ctx, ImmutableArray<Position> p)
    {
        // Neither ctx nor p is read; null is the unit value.
        return null;
    }

    internal static Unit walkVariableDeclaration(NodePath ctx)
    {
        return null;
    }

    /// <summary>
    /// Takes two folded declaration/scope pairs and returns null without reading either Result.
    /// </summary>
    internal static Unit inspectScopedVariableDeclarations(
        NodePath ctx,
        Folded<Tuple<VariableDeclaration, VariableScope>, Unit> d1acc,
        Folded<Tuple<VariableDeclaration, VariableScope>, Unit> d2acc)
    {
        return null;
    }

    internal static Unit inspectVariableScope(
        NodePath ctx,
        Folded<FSharpList<Annotation>, Unit> annosacc,
        Identifier id,
        Folded<TypeDefinition, Unit> tacc,
        VariableScope scope,
        ImmutableArray<Position> p)
    {
        return null;
    }

    internal static Unit inspectVariableAccessModifierOpt(
        NodePath ctx,
        FSharpOption<VariableAccessModifier> vam,
        Folded<VariableDeclaration, Unit> vacc,
        ImmutableArray<Position> p)
    {
        // The unit comes from the folded declaration alone: vam is never inspected, so None and
        // Some modifiers take the same path.
        return vacc.Result;
    }

    /// <summary>
    /// Neither the single folded group nor the folded list of groups is read.
    /// </summary>
    internal static Unit inspectVariableDeclarations(
        NodePath ctx,
        Folded<VariableDeclarations, Unit> vdsacc,
        Folded<FSharpList<VariableDeclarations>, Unit> vdssacc)
    {
        return null;
    }

    internal static Unit walkStatement(NodePath ctx)
    {
        return null;
    }

    internal static Unit inspectParameterDeclaration(
        NodePath ctx,
        Folded<ParameterDeclaration, Unit> d1acc,
        Folded<ParameterDeclaration, Unit> d2acc,
        ImmutableArray<Position> p)
    {
        return null;
    }

    internal static Unit inspectParameterEvaluation(
        NodePath ctx,
        ParameterEvaluation pe,
        Identifier id,
        Folded<TypeDefinition, Unit> tacc,
        ImmutableArray<Position> p)
    {
        // Only tacc decides the return; pe, id and p do not affect it.
        return tacc.Result;
    }

    /// <summary>
    /// vacc is optional, but because it is never read, a statement with or without variable
    /// declarations returns the same null.
    /// </summary>
    internal static Unit inspectStatement(
        NodePath ctx,
        FSharpOption<Folded<VariableDeclarations, Unit>> vacc,
        Folded<Statement, Unit> sacc,
        ImmutableArray<Position> p)
    {
        return null;
    }

    internal static Unit inspectTypeNameOpt(
        NodePath ctx,
        FSharpOption<Identifier> idOpt,
        Folded<TypeDefinition, Unit> tdacc)
    {
        // tdacc's Result is forwarded even when idOpt is None.
        return tdacc.Result;
    }

    // --- Member scopes ---

    internal static Unit inspectProcedureHeader(
        NodePath ctx,
        Folded<FSharpList<Annotation>, Unit> annoacc,
        ProcedureScope ps,
        Identifier id,
        Folded<ParameterDeclaration, Unit> pdacc,
        Folded<FSharpOption<ReturnType>, Unit> rtoacc,
        ImmutableArray<Position> p)
    {
        return null;
    }

    internal static Unit walkParameterDeclaration(NodePath ctx)
    {
        return null;
    }

    /// <summary>
    /// Like the paired variable handler, both folded procedure declarations are left unread.
    /// </summary>
    internal static Unit inspectProcedureDeclarations(
        NodePath ctx,
        Folded<ProcedureDeclaration, Unit> pd1acc,
        Folded<ProcedureDeclaration, Unit> pd2acc)
    {
        return null;
    }

    internal static Unit inspectProcedureDeclaration(
        NodePath ctx,
        ProcedureDeclaration node,
        Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, Unit> phacc,
        FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, Unit>> pbacc,
        ImmutableArray<Position> p)
    {
        // The header's Result is read and discarded, while the optional body pbacc is not read, so
        // procedures with and without a body both return null.
        _ = phacc.Result;
        return null;
    }

    internal static Unit inspectEventHeader(
        NodePath ctx,
        Folded<FSharpList<Annotation>, Unit> annosacc,
        Identifier id,
        Folded<ParameterDeclaration, Unit> pdacc,
        ImmutableArray<Position> p)
    {
        return null;
    }

    internal static Unit walkEventDeclaration(NodePath ctx)
    {
        return null;
    }

    /// <summary>
    /// Both folded event declarations are left unread.
    /// </summary>
    internal static Unit inspectEventDeclarations(
        NodePath ctx,
        Folded<EventDeclaration, Unit> ed1acc,
        Folded<EventDeclaration, Unit> ed2acc)
    {
        return null;
    }

    internal static Unit inspectEventDeclaration(
        NodePath ctx,
        Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, Unit> ehacc)
    {
        // With a single header accumulator, its Result is the handler's result.
        return ehacc.Result;
    }

    /// <summary>
    /// Variable, procedure and event parts of the block are all received folded, yet none of their
    /// Results is read.
    /// </summary>
    internal static Unit inspectDeclarationBlock(
        NodePath ctx,
        Folded<FSharpList<VariableDeclarations>, Unit> vdsacc,
        Folded<ProcedureDeclaration, Unit> pdacc,
        Folded<EventDeclaration, Unit> edacc,
        ImmutableArray<Position> p)
    {
        return null;
    }

    // --- Declaration scopes ---

    internal static Unit inspectQualifiedName(
        NodePath ctx,
        TypeDefinition td,
        Folded<QualifiedName, Unit> qnacc,
        ImmutableArray<Position> p)
    {
        // td and p are ignored; the folded qualified name supplies the unit.
        return qnacc.Result;
    }

    internal static Unit inspectTypeOptionSetValues(
        NodePath ctx,
        TypeDefinition td,
        Folded<FSharpList<FSharpOption<Identifier>>, Unit> valuesacc,
        ImmutableArray<Position> p)
    {
        // The list of optional identifiers is handled only through its folded Result, so None
        // entries need no separate case.
        return valuesacc.Result;
    }

    internal static Unit inspectOptionValue(NodePath ctx, OptionValue ov)
    {
        // A leaf handler: with no Folded parameter there is no child result to forward.
        return null;
    }
}
