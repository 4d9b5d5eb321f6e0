/*
 * Exposes positional indexing of an ImmutableArray as a plain static function, so an out-of-range
 * index fails exactly as the indexer would.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Immutable;
using Vallavan.Basis;
using Microsoft.FSharp.Core;


namespace Vallavan.Graph
{
    [AutoOpen]
    public static class ImmutableArray_Ex
    {
        public static T ElementAt<T>(ImmutableArray<T> @this, int nodeId)
        {
            return @this[nodeId];
        }
    }
}
