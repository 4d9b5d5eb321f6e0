/*
 * Keeps one shared, process-wide cache of F# union cases per type, plus a predicate that matches a
 * union case by its camelCased wire name. The first lookup of a type reads its public and
 * non-public cases and stores them, and later lookups of that type return the stored array.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Telemetry;

internal static class ConverterCaches
{
    internal static readonly FSharpFunc<Type, UnionCaseInfo[]> UnionCasesByType;

    internal static readonly ConcurrentDictionary<Type, UnionCaseInfo[]> UnionCasesCache;

    static ConverterCaches()
    {
        UnionCasesCache = new ConcurrentDictionary<Type, UnionCaseInfo[]>();
        UnionCasesByType = McpDuConverter.UnionCasesProvider.Instance;
    }

    internal sealed class UnionCaseKindMatcher : FSharpFunc<UnionCaseInfo, bool>
    {
        public string kind;

        internal UnionCaseKindMatcher(string kind)
        {
            this.kind = kind;
        }

        public override bool Invoke(UnionCaseInfo c)
        {
            // Case-sensitive ordinal match, so case Outline becomes "outline" and matches kind
            // "outline" but not "Outline".
            return string.Equals(McpDuConverter.camelCase(c.Name), kind);
        }
    }
}
