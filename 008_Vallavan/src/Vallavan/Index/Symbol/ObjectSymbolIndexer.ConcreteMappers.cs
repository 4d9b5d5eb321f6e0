/*
 * Three singleton closures, each used as an F# three-argument function, turn the results folded
 * from a concrete child into their regular form. Each one computes the declaration span once from
 * the positions it is given. It then lazily rewrites the matching concrete case among the
 * children's results into the plain case carrying that span. Every other result passes through
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using SearchResults = System.Collections.Generic.IEnumerable<Vallavan.Index.Symbol.ObjectIndexSearchResult<Vallavan.Index.Symbol.SymbolContext>>;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    /// <summary>Re-tags the concrete page controls of the folded children as page controls with the declaration span.</summary>
    internal sealed class ConcretePageControlMapper : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<ConcretePageControl, SearchResults>, ImmutableArray<Position>, SearchResults>
    {
        /// <summary>
        /// One shared instance serves all calls; the closure holds no state.
        /// </summary>
        internal static readonly ConcretePageControlMapper Instance = new ConcretePageControlMapper();

        /// <summary>
        /// The container level is not used; only the folded results and the positions matter.
        /// </summary>
        public override SearchResults Invoke(ContainerLevel ctx, Folded<ConcretePageControl, SearchResults> acc, ImmutableArray<Position> p)
        {
            (int, int) range = ConcreteActionChangeMapper.GetPositionRange(p);
            // Select is deferred, so the rewrite runs each time the sequence is enumerated, and
            // results other than concrete page controls keep their own values.
            return acc.Result.Select(x => x is ObjectIndexSearchResult<SymbolContext>.ConcretePageControlIndex control
                ? ObjectIndexSearchResult<SymbolContext>.NewPageControlIndex(control.item, range)
                : x);
        }
    }

    /// <summary>Re-tags the concrete control changes of the folded children as control changes with the declaration span.</summary>
    internal sealed class ConcreteControlChangeMapper : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<ConcreteControlChange, SearchResults>, ImmutableArray<Position>, SearchResults>
    {
        internal static readonly ConcreteControlChangeMapper Instance = new ConcreteControlChangeMapper();

        public override SearchResults Invoke(ContainerLevel ctx, Folded<ConcreteControlChange, SearchResults> acc, ImmutableArray<Position> p)
        {
            (int, int) range = ConcreteActionChangeMapper.GetPositionRange(p);
            // Only ConcreteModifyControlIndex results are replaced, and each one gets the same
            // span computed from p.
            return acc.Result.Select(x => x is ObjectIndexSearchResult<SymbolContext>.ConcreteModifyControlIndex change
                ? ObjectIndexSearchResult<SymbolContext>.NewModifyControlIndex(change.item, range)
                : x);
        }
    }

    /// <summary>Re-tags the concrete data item changes of the folded children as data item changes with the declaration span.</summary>
    internal sealed class ConcreteDataSetChangeMapper : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<ConcreteDataSetChange, SearchResults>, ImmutableArray<Position>, SearchResults>
    {
        internal static readonly ConcreteDataSetChangeMapper Instance = new ConcreteDataSetChangeMapper();

        public override SearchResults Invoke(ContainerLevel ctx, Folded<ConcreteDataSetChange, SearchResults> acc, ImmutableArray<Position> p)
        {
            (int, int) range = ConcreteActionChangeMapper.GetPositionRange(p);
            // The same re-tagging for report data item changes, producing
            // ModifyReportDataItemIndex, which the object node builder files by name and gives an
            // id.
            return acc.Result.Select(x => x is ObjectIndexSearchResult<SymbolContext>.ConcreteModifyReportDataItemIndex change
                ? ObjectIndexSearchResult<SymbolContext>.NewModifyReportDataItemIndex(change.item, range)
                : x);
        }
    }
}
