/*
 * Filters name-keyed symbol collections with a regular expression and yields the matches lazily.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;

namespace Vallavan.Index.Symbol
{
    public static class QueryTools
    {
        /// <summary>
        /// Yields each value whose key matches, in the dictionary's enumeration order, and the
        /// regex only runs as the caller enumerates.
        /// </summary>
        public static IEnumerable<T> search<T>(FrozenDictionary<string, T> map, Regex query)
        {
            foreach (var kvp in map)
            {
                var key = kvp.Key;

                if (query.IsMatch(key))
                {
                    yield return kvp.Value;
                }
            }
        }

        /// <summary>
        /// Matches on each declaration's identifier name and keeps the list's order.
        /// </summary>
        public static IEnumerable<IDeclarationSymbolNode<T>> searchList<T>(FSharpList<IDeclarationSymbolNode<T>> declNodes, Regex query)
        {
            foreach (var decl in declNodes)
            {
                if (query.IsMatch(decl.Identifier.Name))
                {
                    yield return decl;
                }
            }
        }
    }
}
