/*
 * Builds the search results that the symbol indexer produces for query columns, query filters and
 * XmlPort table elements. Each factory captures Options and returns a delegate that takes a node's
 * name, folded children, folded properties and positions. The delegate passes these to an iterator
 * method that wraps them in ObjectIndexSearchResult values tagged with options.Context. Because
 * these are C# iterators, no node is built until the sequence is enumerated, and each new
 * enumeration builds the nodes again.
 */
namespace Vallavan.Index.Symbol;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using SearchResults = System.Collections.Generic.IEnumerable<ObjectIndexSearchResult<SymbolContext>>;
using PropertyFold = Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<ObjectIndexSearchResult<SymbolContext>>>;
using XmlPortNodeFold = Vallavan.Folder.Folded<Vallavan.Syntax.XmlPortNode, System.Collections.Generic.IEnumerable<ObjectIndexSearchResult<SymbolContext>>>;
using QueryElementFold = Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, System.Collections.Generic.IEnumerable<ObjectIndexSearchResult<SymbolContext>>>;
using IdentifierFold = Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<ObjectIndexSearchResult<SymbolContext>>>;
using OptionalIdentifierFold = Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<ObjectIndexSearchResult<SymbolContext>>>;
using TriggerWithRange = System.Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>;

public static partial class ObjectSymbolIndexer {
    /// <summary>
    /// Binds every argument except the positions, so the caller only needs to supply the source
    /// positions later.
    /// </summary>
    static Func<ImmutableArray<Vallavan.Syntax.Position>, SearchResults> ObjectReferenceSearchFunc(Options options, Vallavan.Syntax.Identifier dataItemName, Vallavan.Syntax.ObjectReference tref, QueryElementFold queryElementFold)
        => pos => SymbolSearchSequence(options, dataItemName, tref, queryElementFold, pos);

    /// <summary>
    /// The container level passed to the delegate is not forwarded, so every query column is
    /// indexed the same way wherever it appears.
    /// </summary>
    static Func<ContainerLevel, Vallavan.Syntax.Identifier, OptionalIdentifierFold, PropertyFold, ImmutableArray<Vallavan.Syntax.Position>, SearchResults> FieldSearchFunction(Options options) 
        => (ctx, id, fieldacc, pacc, pos) 
            => FieldQuerySearchSequence(options, id, fieldacc, pacc, pos);

    /// <summary>
    /// Yields exactly one QueryColumnIndex result per call.
    /// </summary>
    static SearchResults FieldQuerySearchSequence(Options options, Vallavan.Syntax.Identifier id, OptionalIdentifierFold fieldacc, PropertyFold pacc, ImmutableArray<Vallavan.Syntax.Position> pos) {
        // Picks the "Method" property out of the already folded property results and stores it on
        // the column node.
        var f = MatchPropertyByName("Method").Invoke(pacc.Result);
        // fieldacc.Source is the optional identifier before folding, so the node keeps the raw
        // field reference rather than its search results.
        yield return ObjectIndexSearchResult<SymbolContext>.NewQueryColumnIndex(new QueryColumnSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), f, id, fieldacc.Source, pos));
    }

    static Func<ContainerLevel, Vallavan.Syntax.Identifier, IdentifierFold, PropertyFold, ImmutableArray<Vallavan.Syntax.Position>, SearchResults> FilterSearchFunction(Options options) 
        => (ctx, name, @field, pacc, pos) 
            => FilterSearchSequence(options, name, @field, pos);

    /// <summary>
    /// Yields exactly one QueryFilterIndex result, whose property list is always empty.
    /// </summary>
    static SearchResults FilterSearchSequence(Options options, Vallavan.Syntax.Identifier name, IdentifierFold @field, ImmutableArray<Vallavan.Syntax.Position> pos) {
        yield return ObjectIndexSearchResult<SymbolContext>.NewQueryFilterIndex(new QueryFilterSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), FSharpList<PropertySymbolNode<SymbolContext>>.Empty, name, @field.Source, pos));
    }

    static Func<ContainerLevel, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, XmlPortNodeFold, PropertyFold, SearchResults> XmlPortNodeIdentifierSearch(Options options, FSharpTypeFunc findTriggersWithRanges)
        => (ctx, name, tref, nacc, pacc)
            => NestedTriggerSearchSequence(options, name, tref, nacc, pacc);

    /// <summary>
    /// The output order is fixed: first the element node, then one entry per trigger, then the
    /// child node results.
    /// </summary>
    static SearchResults NestedTriggerSearchSequence(Options options, Vallavan.Syntax.Identifier name, Vallavan.Syntax.ObjectReference tref, XmlPortNodeFold nacc, PropertyFold pacc) {
        var triggersWithRanges = CollectTriggerSpans<SymbolContext>(pacc.Result);
        var triggers = ListModule.Map(FSharpFunc<TriggerWithRange, TriggerSymbolNode<SymbolContext>>.FromConverter(t => t.Item1), triggersWithRanges);
        // Only the "UseTemporary" property is kept on the element node.
        var properties = MatchPropertyByNames(FSharpList<string>.Cons("UseTemporary", FSharpList<string>.Empty)).Invoke(pacc.Result);

        // The child list is passed as empty, so nested nodes are not linked here; their results
        // are appended after the triggers instead.
        yield return ObjectIndexSearchResult<SymbolContext>.NewAbstractXmlPortNodeIndex(new XmlPortTableElementSymbolNode<SymbolContext>(
            FSharpOption<SymbolContext>.Some(options.Context),
            properties,
            triggers,
            name,
            tref,
            FSharpList<IAbstractXmlPortSymbolNode<SymbolContext>>.Empty));

        // Each trigger is emitted again with its range, so a trigger appears both inside the
        // element node and as its own entry.
        foreach (var (trg, rng) in triggersWithRanges) {
            yield return ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(trg, rng);
        }

        // Child results are passed on unchanged after this element's own results.
        foreach (var result in nacc.Result) {
            yield return result;
        }
    }

    /// <summary>
    /// Unlike the iterator methods above, this builds a new ElementTriggerSequence object for each
    /// call, passing along the captured options and findTriggersWithRanges.
    /// </summary>
    static Func<ContainerLevel, Vallavan.Syntax.Identifier, XmlPortNodeFold, PropertyFold, SearchResults> TriggerSearchFunction2(Options options, FSharpTypeFunc findTriggersWithRanges)
        => (ctx, name, nacc, pacc)
            => new ElementTriggerSequence(options, findTriggersWithRanges, name, nacc, pacc, null, null, 0, null);
}
