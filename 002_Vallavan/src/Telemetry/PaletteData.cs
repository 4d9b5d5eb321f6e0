/*
 * Holds the shared static tables the palette search reads: name-to-object-type pairs, regular
 * expressions, score weights, flag labels, keyword and reserved-name sets, member kind groups,
 * completions, a default filter and a per-index cache of GUID-to-int maps. All fields except
 * CacheVersion are readonly references assigned once, and all are hidden from debugger variable
 * windows. RecentBonusUpdater is a two-argument function object that captures a bonus dictionary
 * and, on each (age, symbol) call, adds to that symbol's entry a bonus that shrinks as age grows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
namespace Telemetry {
    internal static partial class PaletteData {
        /// <summary>
        /// Each element pairs a string with the ObjectType it names, so lookups can go by text in
        /// either direction of the tuple.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, Vallavan.Syntax.ObjectType>> ObjectTypeNames;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, Vallavan.Syntax.ObjectType>> DefaultObjectTypeNames;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex IdentifierRegex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex WordRegex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex NumberRegex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex StringRegex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex SymbolRegex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly int[] ScoreWeights;
        /// <summary>
        /// A ConditionalWeakTable holds its keys weakly, so each Dictionary lives only as long as
        /// its WorkspaceSymbolIndex stays reachable elsewhere; entries never need to be removed by
        /// hand when an index is dropped.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Vallavan.Index.Symbol.WorkspaceSymbolIndex, System.Collections.Generic.Dictionary<System.Guid, int>> SymbolIdCache;
        /// <summary>
        /// Pairs each PaletteFlagId with a display string; being an F# list, lookup by flag is a
        /// linear scan.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<System.Tuple<Vallavan.Services.WorkspaceQuery.PaletteFlagId, string>> FlagLabels;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.CodeunitSubtype> CodeunitSubtypes;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Reflection.UnionCaseInfo[] UnionCases;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<string> Keywords;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex TokenRegex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Collections.Immutable.ImmutableArray<Vallavan.Index.Symbol.SymbolKind> SymbolKindList;
        /// <summary>
        /// Holds SymbolKind values as a plain array alongside the immutable SymbolKindList above;
        /// both are separate fields and neither is derived from the other in this code.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Vallavan.Index.Symbol.SymbolKind[] SymbolKinds;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Collections.Generic.HashSet<string> ReservedNames;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex QueryRegex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Vallavan.Services.WorkspaceQuery.PaletteFilter DefaultFilter;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, string, Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.WorkspaceQuery.PaletteMemberKind>>> MemberKindGroups;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.ObjectType> ObjectTypes;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<string> CommandNames;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.WorkspaceQuery.PaletteCompletion> Completions;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, Vallavan.Services.WorkspaceQuery.PaletteMemberKind, string>> MemberEntries;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex MemberRegex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex ArgumentRegex;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex CompletionRegex;
        /// <summary>
        /// The only mutable field here, starting at 0; it is neither readonly nor volatile, so any
        /// reader on another thread gets no ordering guarantee from this declaration.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int CacheVersion = 0;
        /// <summary>
        /// Carries its captured dictionary as state, so one instance can be invoked many times in
        /// sequence to fold several (age, symbol) pairs into the same bonus table.
        /// </summary>
        [System.Serializable]
        internal sealed class RecentBonusUpdater : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// The dictionary is shared by reference with whoever built this updater, so every
            /// Invoke mutates the caller's table directly.
            /// </summary>
            public System.Collections.Generic.Dictionary<int, int> bonuses;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal RecentBonusUpdater(System.Collections.Generic.Dictionary<int, int> bonuses) {
                this.bonuses = bonuses;
            }
            /// <summary>
            /// Arguments arrive as (age, symbol): the symbol is the key whose bonus is adjusted,
            /// and age lowers the amount added.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(int age, int symbol) {
                System.Collections.Generic.Dictionary<int, int> a = bonuses;
                int b = symbol;
                // PaletteUsage.recentBonus is read below, so the shared initialization counter
                // must already be at least 2; with a lower count FailStaticInit throws instead of
                // letting a not-yet-initialized value be used.
                if (System.Threading.Volatile.Read(ref Vallavan.Services.WorkspaceQuery.PaletteUsage.InitializedCount) < 2) {
                    Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                }
                // The amount passed is recentBonus minus age: with recentBonus 10, an age of 3
                // passes 7 and an age of 0 passes the full 10, while an age above recentBonus
                // passes a negative number.
                Analysis.BonusAccumulator.AccumulateBonus(a, b, Vallavan.Services.WorkspaceQuery.PaletteUsage.recentBonus - age);
                // In F# the unit value is represented as null, so returning null is how this
                // function reports "no result".
                return null;
            }
        }
    }
}
