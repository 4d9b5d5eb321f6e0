/*
 * Scores how well a candidate string fits a fuzzy query of one or more terms, and finds which
 * candidate characters the best fit uses. scoreTerm is a dynamic program over term and candidate
 * characters. It rewards matches at word starts, camel humps and consecutive runs, and penalises
 * gaps and late starts. scoreApart scores each term on its own, scoreInOrder chains the terms left
 * to right, and reading keeps the higher of the two; score then adds a word-coverage share.
 * positions replays scoreTerm with a parent table to recover the matched indices, and a second
 * module maps line tokens to their ranges for joining.
 */
namespace Vallavan.Basis
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;

    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class FuzzyScore
    {
        internal const int MatchScore = 16;
        internal const int StartBonus = 10;
        internal const int BoundaryBonus = 8;
        internal const int CamelBonus = 7;
        internal const int ConsecutiveBonus = 5;
        internal const int ExactBonus = 24;
        internal const int MaxLeadingPenalty = 9;
        internal const int OrderedBonus = 10;
        internal const int WordCoverageWeight = 160;
        internal const int MaxAcronym = 3;
        internal const int RunBonus = 48;
        /// <summary>
        /// Sentinel for a cell that no alignment reaches; scoreTerm checks for it before adding
        /// anything to a cell value.
        /// </summary>
        internal const int NoMatch = int.MinValue;

        /// <summary>
        /// Bonus for a match at candidate index j, decided by the character before it. It is 10 at
        /// the start, 8 when a letter or digit follows a non-alphanumeric, 7 for a
        /// lowercase-to-uppercase step, and 7 where letters and digits meet, as in "v2"; otherwise
        /// 0. The tests run in that order, so "_A" counts as a boundary, not a camel step.
        /// </summary>
        internal static int bonusAt(string candidate, int j)
        {
            if (j == 0)
            {
                return StartBonus;
            }

            var a = candidate[j - 1];
            var b = candidate[j];

            if (!char.IsLetterOrDigit(a) && char.IsLetterOrDigit(b))
            {
                return 8;
            }

            if (char.IsLower(a) && char.IsUpper(b))
            {
                return 7;
            }

            if (char.IsLetter(a) != char.IsLetter(b) && char.IsLetterOrDigit(a) && char.IsLetterOrDigit(b))
            {
                return CamelBonus;
            }

            return 0;
        }

        /// <summary>
        /// Greedy left-to-right check that every term character appears, in order, in the candidate
        /// from index from onward. A lowercase term character matches either case, while a
        /// character equal to its uppercase form must match exactly; an empty term passes.
        /// </summary>
        internal static bool isSubsequence(string term, string candidate, int from)
        {
            var span = candidate.AsSpan(from);
            var found = true;
            {
                var i = 0;

                while (i < term.Length)
                {
                    if (found)
                    {
                        var ch = term[i];
                        var upper = char.ToUpperInvariant(ch);
                        int index;

                        if (upper == ch)
                        {
                            index = span.IndexOf(ch);
                        }
                        else
                        {
                            index = span.IndexOfAny(ch, upper);
                        }

                        if (index < 0)
                        {
                            found = false;
                        }
                        else
                        {
                            // Slicing past the hit keeps the next term character from reusing the
                            // same candidate position.
                            span = span.Slice(index + 1);
                            i++;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// After row i, cell j holds the best score of an alignment of term[0..i] that ends with
        /// term[i] at candidate index j, or NoMatch. Returns the best final cell and its index, or
        /// (NoMatch, -1) when no alignment exists. When parents is given it needs term.Length *
        /// candidate.Length entries, and cell (i, j) records where term[i-1] sits on the chosen
        /// path.
        /// </summary>
        internal static System.ValueTuple<int, int> scoreTerm(string term, string candidate, int from, int[] parents)
        {
            var termLength = term.Length;
            var candidateLength = candidate.Length;
            // The two rows from FuzzyRows.Get are swapped after each term character, so only the
            // previous row and the row being filled are kept.
            var rows = FuzzyRows.Get(candidateLength);
            var previous = rows.Item1;
            var current = rows.Item2;
            {
                var i = 0;
                var lastTermIndex = termLength - 1;

                while (i <= lastTermIndex)
                {
                    var ch = term[i];
                    var gapBest = NoMatch;
                    var gapFrom = -1;
                    var j = from;

                    while (true)
                    {
                        var inRange = j <= candidateLength - 1;
                        if (!inRange)
                        {
                            break;
                        }

                        // gapBest tracks the largest previous[p] + p for p from from up to j - 2,
                        // so a gapped match at j is scored without rescanning the row. Requiring j
                        // >= from + 2 keeps the reads inside cells this call has written.
                        var gapImproves = i > 0 && j >= from + 2 && previous[j - 2] != NoMatch && previous[j - 2] + (j - 2) > gapBest;
                        if (gapImproves)
                        {
                            gapBest = previous[j - 2] + (j - 2);
                            gapFrom = j - 2;
                        }

                        current[j] = NoMatch;
                        // Candidate characters are lowercased before comparison, so a term letter
                        // matches here only in its lowercase form.
                        var matches = char.ToLowerInvariant(candidate[j]) == ch;
                        if (matches)
                        {
                            var bonus = bonusAt(candidate, j);
                            if (i == 0)
                            {
                                // First term character: 16 plus twice the bonus, minus one per
                                // skipped leading character, capped at 9. For example j = from = 0
                                // gives 16 + 2 * 10 = 36, and a boundary match five characters in
                                // gives 16 + 16 - 5 = 27.
                                var penalty = Math.Min(j - from, MaxLeadingPenalty);
                                var startScore = MatchScore + 2 * bonus - penalty;
                                current[j] = startScore;
                                if (parents != null)
                                {
                                    parents[j] = -1;
                                }
                            }
                            else
                            {
                                int consecutive;
                                // Extending a run from j - 1 earns the larger of the consecutive
                                // bonus of 5 and the position bonus; j > from keeps the read at or
                                // after from.
                                if (j > from && previous[j - 1] != NoMatch)
                                {
                                    consecutive = previous[j - 1] + MatchScore + Math.Max(ConsecutiveBonus, bonus);
                                }
                                else
                                {
                                    consecutive = NoMatch;
                                }

                                int gapped;
                                if (gapBest != NoMatch)
                                {
                                    // Since gapBest is previous[p] + p, this equals previous[p] +
                                    // 16 + bonus - (j - p + 1). For example, previous[2] = 36 and
                                    // a match at j = 5 with no bonus give 38 - 6 + 16 = 48.
                                    gapped = gapBest - j - 1 + MatchScore + bonus;
                                }
                                else
                                {
                                    gapped = NoMatch;
                                }

                                int value;
                                int parent;
                                // Ties go to the consecutive path, so a run is preferred when a
                                // gap would score the same.
                                if (consecutive >= gapped)
                                {
                                    value = consecutive;
                                    parent = j - 1;
                                }
                                else
                                {
                                    value = gapped;
                                    parent = gapFrom;
                                }

                                if (value != NoMatch)
                                {
                                    current[j] = value;
                                    if (parents != null)
                                    {
                                        // Flat row-major layout, term index times candidate length
                                        // plus candidate index, which positions reads back the
                                        // same way.
                                        parents[i * candidateLength + j] = parent;
                                    }
                                }
                            }
                        }

                        j++;
                    }

                    (previous, current) = (current, previous);
                    i++;
                }
            }

            // After the final swap, previous holds the last term row; the scan starts at from and
            // keeps the first index on ties.
            var bestScore = NoMatch;
            var bestEnd = -1;
            var k = from;
            var last = candidateLength - 1;
            while (true)
            {
                var inRange = k <= last;
                if (!inRange)
                {
                    break;
                }

                if (previous[k] > bestScore)
                {
                    bestScore = previous[k];
                    bestEnd = k;
                }

                k++;
            }

            return new System.ValueTuple<int, int>(bestScore, bestEnd);
        }

        /// <summary>
        /// Only the lengths are compared. Callers run it after the subsequence test, where equal
        /// length means the term covers the whole candidate.
        /// </summary>
        internal static int exactBonus(string term, string candidate)
        {
            var sameLength = term.Length == candidate.Length;
            int bonus;
            if (sameLength)
            {
                bonus = ExactBonus;
            }
            else
            {
                bonus = 0;
            }

            return bonus;
        }

        /// <summary>
        /// Looks for the term as a contiguous run of candidate characters, skipping
        /// non-alphanumeric separators once the first character has matched. For example, "foob" is
        /// found in "foo_bar" because the underscore is skipped. Starts beyond candidate length
        /// minus term length are not tried.
        /// </summary>
        internal static bool holdsRun(string term, string candidate)
        {
            var found = false;
            var start = 0;
            while (!found && start <= candidate.Length - term.Length)
            {
                var matched = 0;
                var pos = start;
                while (matched < term.Length && pos < candidate.Length
                       && (char.ToLowerInvariant(candidate[pos]) == term[matched]
                           || (matched > 0 && !char.IsLetterOrDigit(candidate[pos]))))
                {
                    if (char.ToLowerInvariant(candidate[pos]) == term[matched])
                    {
                        matched++;
                    }

                    pos++;
                }

                found = matched == term.Length;
                start++;
            }

            return found;
        }

        /// <summary>
        /// Only a single term of at least four characters can earn the 48-point run bonus.
        /// </summary>
        internal static int runBonus(string[] terms, string candidate)
        {
            int bonus;
            if (terms.Length == 1 && terms[0].Length > 3 && holdsRun(terms[0], candidate))
            {
                bonus = RunBonus;
            }
            else
            {
                bonus = 0;
            }

            return bonus;
        }

        /// <summary>
        /// Each term is scored on its own from index 0, so terms may claim overlapping characters.
        /// Returns ValueNone as soon as a term is longer than the candidate or is not a subsequence
        /// of it; an empty term list yields 0.
        /// </summary>
        internal static FSharpValueOption<int> scoreApart(string[] terms, string candidate)
        {
            var total = 0;
            var allFound = true;
            {
                var i = 0;

                while (i < terms.Length)
                {
                    if (allFound)
                    {
                        var text = terms[i];
                        // The length test and the subsequence test reject a term before any
                        // scoring table is filled.
                        var fits = text.Length <= candidate.Length && isSubsequence(text, candidate, from: 0);
                        if (fits)
                        {
                            var (score, _) = scoreTerm(text, candidate, 0, null);
                            total += score + exactBonus(text, candidate);
                        }
                        else
                        {
                            allFound = false;
                        }

                        i++;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            FSharpValueOption<int> result;
            if (allFound)
            {
                result = FSharpValueOption<int>.NewValueSome(total + runBonus(terms, candidate));
            }
            else
            {
                result = FSharpValueOption<int>.ValueNone;
            }

            return result;
        }

        /// <summary>
        /// Terms must appear left to right, and the total starts with the 10-point start bonus.
        /// Each term is searched after the best-scoring end of the one before. Because the offset
        /// follows the best end rather than the earliest one, a later term that only fits before
        /// that end makes the ordering fail.
        /// </summary>
        internal static FSharpValueOption<int> scoreInOrder(string[] terms, string candidate)
        {
            const int startBonus = StartBonus;
            var total = startBonus;
            var offset = 0;
            var allFound = true;
            {
                var i = 0;

                while (i < terms.Length)
                {
                    if (allFound)
                    {
                        var text = terms[i];
                        var fits = text.Length <= candidate.Length - offset && isSubsequence(text, candidate, offset);
                        if (fits)
                        {
                            var (score, end) = scoreTerm(text, candidate, offset, null);
                            total += score + exactBonus(text, candidate);
                            offset = end + 1;
                        }
                        else
                        {
                            allFound = false;
                        }

                        i++;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            FSharpValueOption<int> result;
            if (allFound)
            {
                result = FSharpValueOption<int>.NewValueSome(total);
            }
            else
            {
                result = FSharpValueOption<int>.ValueNone;
            }

            return result;
        }

        /// <summary>
        /// Counts word starts in the candidate, meaning letters or digits with a positive bonusAt.
        /// It then measures how many of them the terms reach and scales that share to the range 0
        /// to 160.
        /// </summary>
        internal static int wordCoverage(string[] terms, string candidate)
        {
            var boundaries = 0;
            {
                var k = 0;
                var last = candidate.Length - 1;

                while (k <= last)
                {
                    var isBoundary = char.IsLetterOrDigit(candidate[k]) && bonusAt(candidate, k) > 0;
                    if (isBoundary)
                    {
                        boundaries++;
                    }

                    k++;
                }
            }
            var covered = 0;
            var t = 0;

            while (t < terms.Length)
            {
                var text = terms[t];
                var matched = 0;
                {
                    var k = 0;
                    var last = candidate.Length - 1;

                    while (k <= last)
                    {
                        // Term characters are matched greedily, in order, against word starts
                        // only.
                        var hits = matched < text.Length && char.IsLetterOrDigit(candidate[k]) && bonusAt(candidate, k) > 0 && char.ToLowerInvariant(candidate[k]) == text[matched];
                        if (hits)
                        {
                            matched++;
                        }

                        k++;
                    }
                }
                int gained;
                // A term as long as the candidate covers every word start, and a fully matched
                // term of up to three characters covers one word per character. Any other partial
                // hit covers one word. For example, "FooBarBaz" has 3 word starts: "fbb" covers 3
                // for 160, while "bar" reaches one start and gets 160 * 1 / 3 = 53.
                if (text.Length == candidate.Length)
                {
                    gained = boundaries;
                }
                else if (matched == text.Length && text.Length <= MaxAcronym)
                {
                    gained = matched;
                }
                else if (matched > 0)
                {
                    gained = 1;
                }
                else
                {
                    gained = 0;
                }

                covered += gained;
                t++;
            }

            int result;
            if (boundaries == 0)
            {
                result = 0;
            }
            else
            {
                // Capping covered at boundaries keeps the result at most 160. A candidate with no
                // word starts, such as an empty one, gives 0 without dividing.
                result = WordCoverageWeight * Math.Min(covered, boundaries) / boundaries;
            }

            return result;
        }

        /// <summary>
        /// With two or more terms, the in-order score replaces apart only when it succeeded and is
        /// strictly higher; the flag tells positions whether to chain offsets. A single term keeps
        /// apart.
        /// </summary>
        internal static System.ValueTuple<int, bool> reading(string[] terms, string candidate, int apart)
        {
            var single = terms.Length < 2;
            System.ValueTuple<int, bool> result;
            if (single)
            {
                result = new System.ValueTuple<int, bool>(apart, false);
            }
            else
            {
                var orderedScore = scoreInOrder(terms, candidate);
                var tag = orderedScore.Tag;
                System.ValueTuple<int, bool> valueTuple;
                if (tag == 1 && orderedScore.Item > apart)
                {
                    valueTuple = new System.ValueTuple<int, bool>(orderedScore.Item, true);
                }
                else
                {
                    valueTuple = new System.ValueTuple<int, bool>(apart, false);
                }

                result = valueTuple;
            }

            return result;
        }

        /// <summary>
        /// ValueNone when any term fails to fit; otherwise the chosen score and whether it came
        /// from the in-order reading.
        /// </summary>
        internal static FSharpValueOption<System.ValueTuple<int, bool>> best(string[] terms, string candidate)
        {
            var apart = FuzzyScore.scoreApart(terms, candidate);
            var tag = apart.Tag;
            FSharpValueOption<System.ValueTuple<int, bool>> result;
            if (tag == 1)
            {
                var apartScore = apart.Item;
                result = FSharpValueOption<System.ValueTuple<int, bool>>.NewValueSome(FuzzyScore.reading(terms, candidate, apartScore));
            }
            else
            {
                result = FSharpValueOption<System.ValueTuple<int, bool>>.ValueNone;
            }

            return result;
        }

        public static FSharpValueOption<int> termScore(FuzzyQuery query, string candidate)
        {
            return FuzzyScore.scoreApart(query.terms, candidate);
        }

        /// <summary>
        /// The most scoreFrom can add on top of termScore. Coverage adds at most 160, and with
        /// several terms the in-order reading can exceed the apart total by its 10-point start
        /// bonus plus up to 9 saved leading penalty per later term. For three terms that is 10 + 18
        /// + 160 = 188.
        /// </summary>
        public static int headroom(FuzzyQuery query)
        {
            int room;
            if (query.terms.Length < 2)
            {
                room = WordCoverageWeight;
            }
            else
            {
                room = StartBonus + MaxLeadingPenalty * (query.terms.Length - 1) + WordCoverageWeight;
            }

            return room;
        }

        /// <summary>
        /// termScore must be the scoreApart value for this query and candidate, since reading
        /// compares the in-order score against it.
        /// </summary>
        public static int scoreFrom(FuzzyQuery query, string candidate, int termScore)
        {
            var item = reading(query.terms, candidate, termScore).Item1;
            var coverage = wordCoverage(query.terms, candidate);
            return item + coverage;
        }

        /// <summary>
        /// Scores in two stages: ValueNone when any term fails to fit, otherwise the apart or
        /// in-order score plus word coverage.
        /// </summary>
        public static FSharpValueOption<int> score(FuzzyQuery query, string candidate)
        {
            var termScore = FuzzyScore.termScore(query, candidate);
            var tag = termScore.Tag;
            FSharpValueOption<int> result;
            if (tag == 1)
            {
                var value = termScore.Item;
                result = FSharpValueOption<int>.NewValueSome(scoreFrom(query, candidate, value));
            }
            else
            {
                result = FSharpValueOption<int>.ValueNone;
            }

            return result;
        }

        /// <summary>
        /// Replays scoreTerm for each term with a parent table, then walks back from the best end
        /// to collect matched indices, sorted and without duplicates across terms. Offsets advance
        /// only when the in-order reading was chosen, as in scoreInOrder; a query that does not fit
        /// gives an empty array.
        /// </summary>
        public static int[] positions(FuzzyQuery query, string candidate)
        {
            var chosen = FuzzyScore.best(query.terms, candidate);
            var tag = chosen.Tag;
            int[] result;
            if (tag == 1)
            {
                var valueTuple = chosen.Item;
                var inOrder = valueTuple.Item2;
                var length = candidate.Length;
                var sortedSet = new SortedSet<int>();
                var offset = 0;
                var terms = query.terms;
                {
                    var i = 0;
                    var count = terms.Length;

                    while (i < count)
                    {
                        var text = terms[i];
                        // One row of parents per term character, filled with -1; the first row
                        // keeps -1, which ends the walk.
                        var parents = ArrayModule.Create<int>(text.Length * length, -1);
                        var (_, end) = scoreTerm(text, candidate, offset, parents);
                        var position = end;
                        {
                            var j = text.Length - 1;
                            while (j >= 0)
                            {
                                // For example, the term "ab" in "ab" ends at 1, whose parent cell
                                // holds 0, so 1 and then 0 are added.
                                sortedSet.Add(position);
                                position = parents[j * length + position];
                                j--;
                            }
                        }

                        if (inOrder)
                        {
                            offset = end + 1;
                        }

                        i++;
                    }
                }
                result = SeqModule.ToArray<int>(sortedSet);
            }
            else
            {
                result = System.Array.Empty<int>();
            }

            return result;
        }
    }

    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Typex_String_StringTokenization
    {
        /// <summary>
        /// Maps each token to its Info.tokenRange and passes the ranges to the StringRange overload
        /// of JoinTokens.
        /// </summary>
        public static string JoinTokens(string @this, IEnumerable<LineToken> tokens)
        {
            var ranges = SeqModule.Map<LineToken, StringRange>(TokenRangeSelector.Selector, tokens);
            return JoinTokens(@this, ranges);
        }

        [Serializable]
        internal sealed class TokenRangeSelector : FSharpFunc<LineToken, StringRange>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TokenRangeSelector()
            {
            }

            public override StringRange Invoke(LineToken token)
            {
                var info = token.Info;
                return info.tokenRange;
            }

            /// <summary>
            /// A single shared instance is enough, since the selector holds no state.
            /// </summary>
            internal static readonly TokenRangeSelector Selector = new TokenRangeSelector();
        }
    }
}
