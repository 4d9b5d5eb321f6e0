using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using SearchResults = System.Collections.Generic.IEnumerable<Vallavan.Index.Symbol.ObjectIndexSearchResult<Vallavan.Index.Symbol.SymbolContext>>;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    /// <summary>
    /// The query data item slot of index: the data item's entry (its name, table and positions)
    /// comes from ObjectReferenceSearchFunc once the positions arrive; the data item's properties
    /// are not attached, as for query filters.
    /// </summary>
    internal sealed class ObjectReferenceSearchFactory2 : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, ObjectReference, Folded<QueryElement, SearchResults>, Folded<Property, SearchResults>, FSharpFunc<ImmutableArray<Position>, SearchResults>>
    {
        internal readonly Options options;

        internal ObjectReferenceSearchFactory2(Options options) => this.options = options;

        public override FSharpFunc<ImmutableArray<Position>, SearchResults> Invoke(ContainerLevel ctx, Identifier dataItemName, ObjectReference tref, Folded<QueryElement, SearchResults> qacc, Folded<Property, SearchResults> pacc) =>
            FuncConvert.FromFunc(ObjectReferenceSearchFunc(options, dataItemName, tref, qacc));
    }

    /// <summary>
    /// The data item's entry, then the entries of its elements. Its sub-items are the columns,
    /// filters and data items folded below it that no nested data item already holds.
    /// </summary>
    static SearchResults SymbolSearchSequence(Options options, Identifier dataItemName, ObjectReference tref, Folded<QueryElement, SearchResults> queryElementFold, ImmutableArray<Position> pos)
    {
        List<ObjectIndexSearchResult<SymbolContext>> children = queryElementFold.Result.ToList();
        var elements = new List<IAbstractQueryElementSymbolNode<SymbolContext>>();
        var nested = new HashSet<IAbstractQueryElementSymbolNode<SymbolContext>>(System.Collections.Generic.ReferenceEqualityComparer.Instance);
        foreach (ObjectIndexSearchResult<SymbolContext> child in children)
        {
            switch (child)
            {
                case ObjectIndexSearchResult<SymbolContext>.QueryDataItemIndex dataItem:
                    elements.Add(dataItem.item);
                    foreach (IAbstractQueryElementSymbolNode<SymbolContext> sub in dataItem.item.subitems)
                        nested.Add(sub);
                    break;
                case ObjectIndexSearchResult<SymbolContext>.QueryColumnIndex column:
                    elements.Add(column.item);
                    break;
                case ObjectIndexSearchResult<SymbolContext>.QueryFilterIndex filter:
                    elements.Add(filter.item);
                    break;
            }
        }
        FSharpList<IAbstractQueryElementSymbolNode<SymbolContext>> subitems = ListModule.OfSeq(elements.Where(e => !nested.Contains(e)));
        yield return ObjectIndexSearchResult<SymbolContext>.NewQueryDataItemIndex(new QueryDataItemSymbolNode<SymbolContext>(
            FSharpOption<SymbolContext>.Some(options.Context), FSharpList<PropertySymbolNode<SymbolContext>>.Empty, FSharpList<TriggerSymbolNode<SymbolContext>>.Empty,
            dataItemName, tref, subitems, pos));
        foreach (ObjectIndexSearchResult<SymbolContext> child in children)
            yield return child;
    }
}
