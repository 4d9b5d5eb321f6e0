/*
 * Factory methods that each build a new delegate which ignores its arguments and returns F# Unit.
 * Each signature takes a node path, sometimes a positioning or positions, and Folded accumulators
 * for child nodes. Whatever is passed in, these handlers yield only Unit and contribute no value.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathResolution
{
    /// <summary>
    /// Null is how F# Unit's single value appears in C#, so returning null is the Unit result, not
    /// a missing value; the same holds for every null-returning handler below.
    /// </summary>
    private static Func<NodePath, Positioning, Folded<Identifier, Unit>, Folded<PageControl, Unit>, Unit> pageControlItemsNot() => (ctx, p, aidacc, pcacc) => null;
    private static Func<NodePath, Folded<Identifier, Unit>, Folded<Property, Unit>, Unit> controlPropertyNot() => (ctx, aidacc, pacc) => null;
    private static Func<NodePath, Positioning, Folded<Identifier, Unit>, Folded<FSharpList<Identifier>, Unit>, Unit> valuesNot() => (ctx, psng, aidacc, cidsacc) => null;
    private static Func<NodePath, Unit> controlNoneNot() => ctx => null;
    private static Func<NodePath, Positioning, Folded<Identifier, Unit>, Folded<FSharpList<Identifier>, Unit>, Unit> valueListNot() => (ctx, psng, aidacc, idsacc) => null;
    private static Func<NodePath, Positioning, Folded<Identifier, Unit>, Folded<PageAction, Unit>, Unit> pageActionNot() => (ctx, p, aidacc, paacc) => null;
    private static Func<NodePath, Folded<Identifier, Unit>, Folded<Property, Unit>, Unit> actionPropertyNot() => (ctx, aidacc, pacc) => null;
    private static Func<NodePath, Unit> actionNoneNot() => ctx => null;

    /// <summary>
    /// Unlike the page handlers, the view handlers take the keyword identifier as a direct last
    /// parameter instead of through a second delegate.
    /// </summary>
    private static Func<NodePath, Positioning, Folded<Microsoft.FSharp.Core.FSharpOption<Identifier>, Unit>, Folded<FSharpList<Tuple<Identifier, Property, Microsoft.FSharp.Core.FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, Unit>, Identifier, Unit> viewNot() => (ctx, p, idOptacc, viewacc, keywordId) => null;
    private static Func<NodePath, Positioning, Folded<Microsoft.FSharp.Core.FSharpOption<Identifier>, Unit>, Folded<FSharpList<Identifier>, Unit>, Identifier, Unit> viewTNot() => (ctx, p, idOptacc, viewacc, keywordId) => null;
    private static Func<NodePath, Folded<Identifier, Unit>, Folded<Property, Unit>, Unit> propertyValueNot() => (ctx, idacc, pacc) => null;

    /// <summary>
    /// Forwards the child accumulator's Result instead of null; the return type makes it a Unit
    /// either way.
    /// </summary>
    private static Func<NodePath, Folded<ControlChange, Unit>, Unit> controlChangeNot() => (ctx, ccacc) => ccacc.Result;
    /// <summary>
    /// Both accumulators of the pair are dropped, so neither child's Result is read.
    /// </summary>
    private static Func<NodePath, Folded<ControlChange, Unit>, Folded<ControlChange, Unit>, Unit> controlChangesNot() => (ctx, cc1acc, cc2acc) => null;
    private static Func<NodePath, Folded<ActionChange, Unit>, Unit> actionChangeNot() => (ctx, acacc) => acacc.Result;
    private static Func<NodePath, Folded<ActionChange, Unit>, Folded<ActionChange, Unit>, Unit> actionChangesNot() => (ctx, ac1acc, ac2acc) => null;
    /// <summary>
    /// Forwards the nested change's Result and ignores the positions array.
    /// </summary>
    private static Func<NodePath, Folded<ConcreteActionChange, Unit>, ImmutableArray<Position>, Unit> concreteActionChangeFConstructorPath() => (ctx, cacacc, p) => cacacc.Result;
    private static Func<NodePath, Folded<ConcreteViewChange, Unit>, ImmutableArray<Position>, Unit> concreteViewChangeFConstructorPath() => (ctx, cvcacc, p) => cvcacc.Result;
    private static Func<NodePath, Folded<ConcreteControlChange, Unit>, ImmutableArray<Position>, Unit> concreteControlChangeFConstructorPath() => (ctx, cccacc, p) => cccacc.Result;

    /// <summary>
    /// Curried: the first call takes the path and accumulators and returns a second delegate, which
    /// must itself be invoked with the keyword identifier and positions to get the Unit.
    /// </summary>
    private static Func<NodePath, Folded<Property, Unit>, FSharpOption<Folded<PageLayout, Unit>>, FSharpOption<Folded<PageActions, Unit>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Func<Identifier, ImmutableArray<Position>, Unit>> pageNot() => (ctx, pacc, placc, paacc, cacc) =>
        (keywordId, p) => null;

    /// <summary>
    /// Same two-stage shape as pageNot, but typed over extension layout and extension actions
    /// accumulators.
    /// </summary>
    private static Func<NodePath, Folded<Property, Unit>, FSharpOption<Folded<PageExtensionLayout, Unit>>, FSharpOption<Folded<PageExtensionActions, Unit>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Unit>, Func<Identifier, ImmutableArray<Position>, Unit>> pageExtensionNot() => (ctx, pacc, pelacc, peaacc, cacc) =>
        (keywordId, p) => null;
}
