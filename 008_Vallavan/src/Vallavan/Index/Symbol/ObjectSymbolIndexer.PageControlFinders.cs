/*
 * Builds symbol-index search results for page controls, control changes and triggers out of
 * already-folded child results and source positions. findRange turns a declaration's positions
 * into one span, from the first position's start to the last position's stop. The page-control and
 * trigger finders emit their own node first and then the child or per-trigger results. The
 * concrete finders rewrite unranged Concrete* results into ranged results carrying the declaration
 * span and pass every other result through unchanged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    /// <summary>
    /// Spans positions assumed to be in source order, e.g. positions (10,15) and (20,30) give
    /// (10,30).
    /// </summary>
    private static (int, int)? findRange(ImmutableArray<Position> p)
    {
        // Null, not an exception, so each caller picks its own fallback: an identifier span or a
        // thrown error.
        if (p.Length == 0)
            return null;

        var start = p[0].StartIndex;
        var stop = p[p.Length - 1].StopIndex;

        // Rejects an inverted or zero-width span, so a single position whose start equals its stop
        // throws too.
        if (start >= stop)
            throw new Exception(
                "Invalid positions: start "
                + start.ToString(null, CultureInfo.InvariantCulture)
                + " must be less than stop "
                + stop.ToString(null, CultureInfo.InvariantCulture)
                );

        return (start, stop);
    }

    private static IEnumerable<ObjectIndexSearchResult<SymbolContext>>
        findPageControls(
            Options options
        , ContainerLevel ctx
        , Identifier aid
        , Folded<PageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pcacc
        , Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc
        , ImmutableArray<Position> p
        )
    {
        // Compute the range of the actual declaration of this page control
        var declarationRange = findRange(p) ?? GetAidSpan(aid);

        // The page control node starts with an empty property list; the span comes from the
        // positions, or from the identifier when there are none.
        yield return
            ObjectIndexSearchResult<SymbolContext>
                .NewPageControlIndex(
                    new PageControlAreaSymbolNode<SymbolContext>(
                        FSharpOption<SymbolContext>.Some(options.Context)
                        , aid
                        , ListModule.Empty<PropertySymbolNode<SymbolContext>>()
                        )
                    , declarationRange
                    );

        // Nested page-control results follow the node itself, keeping parent-before-child order.
        foreach (var x in pcacc.Result)
            yield return x;
    }

    private static IEnumerable<ObjectIndexSearchResult<SymbolContext>>
        findConcretePageControls(
            ContainerLevel ctx
        , Folded<ConcretePageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cpcacc
        , ImmutableArray<Position> p
        )
    {
        // Compute the range of the actual declaration of this page control
        var declarationRange = findRange(p) ?? throw new Exception("Unexpected empty positions");

        // Not an iterator, so an empty position list throws when this method is called rather than
        // when results are enumerated; the Select itself stays lazy.
        return
            cpcacc.Result
            .Select(
                x =>
                    x switch
                    {
                        ObjectIndexSearchResult<SymbolContext>
                            .ConcretePageControlIndex v =>
                                ObjectIndexSearchResult<SymbolContext>
                                    .NewPageControlIndex(v.item, declarationRange)
                        , _ => x
                        }
                );
    }

    private static IEnumerable<ObjectIndexSearchResult<SymbolContext>>
        findControlChanges(
            Options options
        , FSharpTypeFunc findTriggersWithRanges
        , ContainerLevel ctx
        , Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> idacc
        , Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc
        )
    {
        // Each entry pairs a trigger node (Item1) with its span (Item2), drawn from the folded
        // property results.
        var triggersWithRanges =
            CollectTriggerSpans<SymbolContext>(pacc.Result);

        // Emitted as a Concrete result with no span of its own; the trigger nodes are embedded in
        // it as an F# list.
        yield return
            ObjectIndexSearchResult<SymbolContext>
                .NewConcreteModifyControlIndex(
                    new ModifyControlSymbolNode<SymbolContext>(
                        FSharpOption<SymbolContext>.Some(options.Context)
                        , idacc.Source
                        , ListModule.Empty<PropertySymbolNode<SymbolContext>>()
                        , ListModule.OfSeq(triggersWithRanges.Select(t => t.Item1))
                        )
                    );

        // Each trigger is also emitted on its own with its span, so it can be found apart from its
        // parent.
        foreach (var x in triggersWithRanges)
            yield return ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(x.Item1, x.Item2);
    }

    private static IEnumerable<ObjectIndexSearchResult<SymbolContext>>
        findConcreteControlChanges(
            ContainerLevel ctx
        , Folded<ConcreteControlChange, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cccacc
        , ImmutableArray<Position> p
        )
    {
        // Compute the range of the actual declaration of this page control
        var declarationRange = findRange(p) ?? throw new Exception("Unexpected empty positions");

        // Same rewrite as for concrete page controls: ConcreteModifyControlIndex becomes
        // ModifyControlIndex with the declaration span, and an empty position list throws at call
        // time.
        return
            cccacc.Result
            .Select(
                x =>
                    x switch
                    {
                        ObjectIndexSearchResult<SymbolContext>
                            .ConcreteModifyControlIndex v =>
                                ObjectIndexSearchResult<SymbolContext>
                                    .NewModifyControlIndex(v.item, declarationRange)
                        , _ => x
                        }
                );
    }

    private static IEnumerable<ObjectIndexSearchResult<SymbolContext>>
        findTriggers(
            Options options
        , FSharpTypeFunc findTriggersWithRanges
        , ContainerLevel ctx
        , Identifier aid
        , Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc
        )
    {
        // Matches findControlChanges except that the node is named by the given identifier instead
        // of the folded identifier's source.
        var triggersWithRanges =
            CollectTriggerSpans<SymbolContext>(pacc.Result);

        yield return
            ObjectIndexSearchResult<SymbolContext>
                .NewConcreteModifyControlIndex(
                    new ModifyControlSymbolNode<SymbolContext>(
                        FSharpOption<SymbolContext>.Some(options.Context)
                        , aid
                        , ListModule.Empty<PropertySymbolNode<SymbolContext>>()
                        , ListModule.OfSeq(triggersWithRanges.Select(t => t.Item1))
                        )
                    );

        // One nested trigger result per collected trigger, in the order they were collected.
        foreach (var x in triggersWithRanges)
            yield return ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(x.Item1, x.Item2);
    }
}
