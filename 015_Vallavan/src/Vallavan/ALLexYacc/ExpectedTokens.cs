/*
 * Builds the list of items shown after "expected" in a syntax error from the names of the tokens
 * the parser could shift. The grammar tables are loaded once by the ExpectedTokenTables static
 * constructor: identifier families become sets sorted largest first, and terminal spellings become
 * a name-to-spelling dictionary. describe picks the largest family whose members are all among the
 * names, or else ID alone. It drops that family's members, turns the remaining names into items
 * through item, and puts the collapsed identifier item ahead of the other kinds. The small nested
 * classes are the functions that these list and set operations take, most of them kept as shared
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using ALParser = Vallavan.ALParser;
using Vallavan.ALParser.Common;

namespace Vallavan.ALLexYacc
{
    /// <summary>
    /// Converts the names of the tokens a parser state can shift into
    /// user-facing "expected ..." items. A shift token is either a grammar
    /// terminal (rendered from its surface spelling) or an identifier member
    /// of an identifier family.
    /// </summary>
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class ExpectedTokens
    {
        /// <summary>
        /// Turns one (family name, member names) pair into the set of its member names; the family
        /// name itself is not kept.
        /// </summary>
        internal class FamilySetFactory : FSharpFunc<Tuple<string, string[]>, FSharpSet<string>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal FamilySetFactory()
            {
            }

            public override FSharpSet<string> Invoke(Tuple<string, string[]> x)
            {
                return SetModule.OfArray<string>(x.Item2);
            }

            internal static readonly FamilySetFactory Shared = new FamilySetFactory();
        }

        internal class FamilySizeComparer : OptimizedClosures.FSharpFunc<FSharpSet<string>, FSharpSet<string>, int>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal FamilySizeComparer()
            {
            }

            /// <summary>
            /// Orders families by member count, largest first. Comparing a with 3 members against b
            /// with 5 gives count 5 &gt; 3, so 1 - 0 = 1 and a sorts after b; equal counts give 0.
            /// </summary>
            public override int Invoke(FSharpSet<string> a, FSharpSet<string> b)
            {
                int count = SetModule.Count<string>(b);
                int count1 = SetModule.Count<string>(a);
                return (count > count1 ? 1 : 0) - (count < count1 ? 1 : 0);
            }

            internal static readonly FamilySizeComparer Shared = new FamilySizeComparer();
        }

        /// <summary>
        /// Keys each (token name, spelling) pair by its token name, so DistinctBy keeps only one
        /// pair per name.
        /// </summary>
        internal class FirstItemSelector : FSharpFunc<Tuple<string, string>, string>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal FirstItemSelector()
            {
            }

            public override string Invoke(Tuple<string, string> tupledArg)
            {
                return tupledArg.Item1;
            }

            internal static readonly FirstItemSelector Shared = new FirstItemSelector();
        }

        /// <summary>
        /// Holds the full set of expected names. A family matches only when every one of its
        /// members is among them, so a family that is only partly present never collapses.
        /// </summary>
        internal class IsSubsetPredicate : FSharpFunc<FSharpSet<string>, bool>
        {
            public FSharpSet<string> expected;

            [System.Diagnostics.DebuggerNonUserCode]
            internal IsSubsetPredicate(FSharpSet<string> expected)
            {
                this.expected = expected;
            }

            public override bool Invoke(FSharpSet<string> family)
            {
                return SetModule.IsSubset<string>(family, expected);
            }
        }

        /// <summary>
        /// Keeps the names that the chosen coverage set does not hold, so members of the collapsed
        /// family produce no separate items.
        /// </summary>
        internal class NotCoveredPredicate : FSharpFunc<string, bool>
        {
            public FSharpSet<string> covered;

            [System.Diagnostics.DebuggerNonUserCode]
            internal NotCoveredPredicate(FSharpSet<string> covered)
            {
                this.covered = covered;
            }

            public override bool Invoke(string x)
            {
                return !ExpectedTokens.IsCovered(covered, x);
            }
        }

        internal class ItemFactory : FSharpFunc<string, ExpectedItem>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ItemFactory()
            {
            }

            public override ExpectedItem Invoke(string name)
            {
                return ExpectedTokens.item(name);
            }

            internal static readonly ItemFactory Shared = new ItemFactory();
        }

        internal class IsTokenPredicate : FSharpFunc<ExpectedItem, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal IsTokenPredicate()
            {
            }

            /// <summary>
            /// Token and Kind are the two cases that describe splits apart; this predicate and
            /// IsKindPredicate do the splitting.
            /// </summary>
            public override bool Invoke(ExpectedItem item)
            {
                return item is ExpectedItem.Token;
            }

            internal static readonly IsTokenPredicate Shared = new IsTokenPredicate();
        }

        internal class KindOrderFunc : FSharpFunc<ExpectedItem, int>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal KindOrderFunc()
            {
            }

            /// <summary>
            /// Gives the sort key for kinds: 1 for the date-or-time kind and 0 for every other
            /// item. A stable sort therefore moves that item to the end and leaves the rest in
            /// their order. The text compared here must match the phrase that literalPhrase
            /// returns, or the item is no longer moved.
            /// </summary>
            public override int Invoke(ExpectedItem item)
            {
                if (item is ExpectedItem.Kind)
                {
                    var kind = (ExpectedItem.Kind)(object)item;
                    if (string.Equals(kind.description, "a date or time"))
                        return 1;
                }
                return 0;
            }

            internal static readonly KindOrderFunc Shared = new KindOrderFunc();
        }

        internal class IsKindPredicate : FSharpFunc<ExpectedItem, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal IsKindPredicate()
            {
            }

            public override bool Invoke(ExpectedItem item)
            {
                return item is ExpectedItem.Kind;
            }

            internal static readonly IsKindPredicate Shared = new IsKindPredicate();
        }

        /// <summary>
        /// These four values read static fields of ExpectedTokenTables, so every call returns the
        /// same lists and dictionary, built once by its static constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static FSharpList<FSharpSet<string>> families
        {
            [CompilationMapping(SourceConstructFlags.Value)]
            get { return ParserRuntime.ExpectedTokenTables.Families; }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static IReadOnlyDictionary<string, string> symbols
        {
            [CompilationMapping(SourceConstructFlags.Value)]
            get { return ParserRuntime.ExpectedTokenTables.Symbols; }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static FSharpList<Tuple<string, string>> DistinctSymbols
        {
            [CompilationMapping(SourceConstructFlags.Value)]
            get { return ParserRuntime.ExpectedTokenTables.DistinctSpellings; }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static FSharpList<Tuple<string, string>> SymbolPairs
        {
            [CompilationMapping(SourceConstructFlags.Value)]
            get { return ParserRuntime.ExpectedTokenTables.SymbolPairCache; }
        }

        /// <summary>Whether the name is one of the names covered by an identifier family.</summary>
        internal static bool IsCovered(FSharpSet<string> covered, string name) => covered.Contains(name);

        /// <summary>
        /// Maps literal token names to a phrase: INT, BIGINT and REAL give "a number", STRING gives
        /// "a text", and DATE, TIME and DATETIME give "a date or time". Any other name gives None
        /// (null), which item takes to mean "not a literal".
        /// </summary>
        internal static FSharpOption<string> literalPhrase(string name)
        {
            if (string.Equals(name, "INT") || string.Equals(name, "BIGINT") || string.Equals(name, "REAL"))
                return FSharpOption<string>.Some("a number");
            else
            {
                if (string.Equals(name, "STRING"))
                    return FSharpOption<string>.Some("a text");
                else if (string.Equals(name, "DATE") || string.Equals(name, "TIME") ||
                    string.Equals(name, "DATETIME"))
                    return FSharpOption<string>.Some("a date or time");
                else
                    return null;
            }
        }

        /// <summary>
        /// Picks the item for one token name in a fixed order: a literal phrase wins, then a
        /// spelling from symbols, then the PROPERTYTYPE_ prefix, and otherwise the name lowercased.
        /// A name with no phrase, no spelling and no prefix, such as FOO, becomes the token "foo".
        /// Every PROPERTYTYPE_ name, whatever follows the prefix, becomes the single kind "a
        /// property name".
        /// </summary>
        internal static ExpectedItem item(string name)
        {
            FSharpOption<string> literalPhrase = ExpectedTokens.literalPhrase(name);
            bool isTry;
            string text;
            IReadOnlyDictionary<string, string> symbols = ExpectedTokens.symbols;
            // The lookup runs even when a literal phrase was found, but its result is then
            // ignored.
            isTry = symbols.TryGetValue(name, out text);
            if (literalPhrase == null)
            {
                if (!(isTry))
                {
                    if (!(name.StartsWith("PROPERTYTYPE_")))
                        return ExpectedItem.NewToken(name.ToLowerInvariant());
                    else
                        return ExpectedItem.NewKind("a property name");
                }
                else
                    return ExpectedItem.NewToken(text);
            }
            else
            {
                FSharpOption<string> fSharpOption = literalPhrase;
                return ExpectedItem.NewKind(fSharpOption.Value);
            }
        }

        /// <summary>
        /// Renders the expected names as items. The first identifier family
        /// wholly contained in the names (or else the lone ID token) collapses
        /// to one "an identifier" item; duplicates merge; plain tokens come
        /// first, then the kinds, with date and time items last.
        /// </summary>
        public static FSharpList<ExpectedItem> describe(FSharpList<string> names)
        {
            ListCollector<ExpectedItem> kindsCollector = default(ListCollector<ExpectedItem>);
            FSharpSet<string> expected = new FSharpSet<string>(names);

            // Families are sorted largest first, so TryFind takes the largest family whose members
            // are all expected; families of equal size keep their table order.
            FSharpOption<FSharpSet<string>> coverage =
                ListModule.TryFind<FSharpSet<string>>(new IsSubsetPredicate(expected), ExpectedTokens.families);
            if (coverage == null)
            {
                // When no family is covered, ID on its own serves as the coverage, so it still
                // shows as "an identifier" rather than as a token.
                if (expected.Contains("ID"))
                    coverage = FSharpOption<FSharpSet<string>>.Some(SetModule.Singleton<string>("ID"));
                else
                    coverage = null;
            }

            FSharpList<string> grouped;
            if (coverage == null)
                grouped = names;
            else
                grouped = ListModule.Filter<string>(new NotCoveredPredicate(coverage.Value), names);

            // Mapping happens after the covered names are removed. Distinct keeps the first of
            // equal items, so two names with the same phrase, such as INT and REAL, yield a single
            // "a number".
            FSharpList<ExpectedItem> items =
                ListModule.Distinct<ExpectedItem>(ListModule.Map<string, ExpectedItem>(ItemFactory.Shared, grouped));
            FSharpList<ExpectedItem> tokens = ListModule.Filter<ExpectedItem>(IsTokenPredicate.Shared, items);

            // The collector puts "an identifier" ahead of the other kinds, and the stable sort
            // keeps it first among them.
            if (coverage != null)
                kindsCollector.Add(ExpectedItem.NewKind("an identifier"));
            FSharpList<ExpectedItem> kinds =
                kindsCollector.AddManyAndClose(ListModule.Filter<ExpectedItem>(IsKindPredicate.Shared, items));

            // Example: take names ID, INT, DATE and FOO, with no family covered and no spelling
            // for FOO. ID becomes the coverage, and the rest give "a number", "a date or time" and
            // the token "foo". The result is foo, an identifier, a number, a date or time.
            return Operators.op_Append<ExpectedItem>(tokens,
                ListModule.SortBy<ExpectedItem, int>(KindOrderFunc.Shared, kinds));
        }
    }
}

namespace ParserRuntime
{
    /// <summary>
    /// Holds the tables that are built once from ParserGrammarTables and read through the
    /// ExpectedTokens properties.
    /// </summary>
    internal static class ExpectedTokenTables
    {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly FSharpList<FSharpSet<string>> Families;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly IReadOnlyDictionary<string, string> Symbols;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly FSharpList<Tuple<string, string>> DistinctSpellings;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly FSharpList<Tuple<string, string>> SymbolPairCache;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int InitCounter;

        static ExpectedTokenTables()
        {
            // Each family becomes the set of its member names, and the sets are then sorted
            // largest first by FamilySizeComparer.
            Families = ListModule.SortWith<FSharpSet<string>>(Vallavan.ALLexYacc.ExpectedTokens.FamilySizeComparer.Shared,
                ListModule.Map<Tuple<string, string[]>, FSharpSet<string>>(Vallavan.ALLexYacc.ExpectedTokens.FamilySetFactory.Shared,
                    Vallavan.ALLexYacc.ParserGrammarTables.identifierFamilies));
            // DistinctBy keeps the first spelling listed for each token name, so every name later
            // maps to one spelling.
            DistinctSpellings =
                ListModule.DistinctBy<Tuple<string, string>, string>(Vallavan.ALLexYacc.ExpectedTokens.FirstItemSelector.Shared,
                    Vallavan.ALLexYacc.ParserGrammarTables.symbolSpellings);
            // This must come after DistinctSpellings: DistinctSymbols reads that field, which
            // would still be null if this line ran first. Symbols in turn depends on this field.
            SymbolPairCache = Vallavan.ALLexYacc.ExpectedTokens.DistinctSymbols;
            // Builds the read-only name-to-spelling dictionary that item looks token names up in.
            Symbols = ExtraTopLevelOperators.CreateReadOnlyDictionary<string, string>(Vallavan.ALLexYacc.ExpectedTokens.SymbolPairs);
        }
    }
}
