/*
 * Tests a candidate against a list of text filters, and provides two F# function objects: one
 * builds a Like filter from trimmed text, the other accepts any character except a pipe.
 */
namespace App.Formatting
{
    using System;
    using Microsoft.FSharp.Collections;

    internal static class FilterMatcher
    {
        internal static bool MatchesAnyFilter(string candidate, FSharpList<Vallavan.Basis.TextFilter> list)
        {
            while (true)
            {
                // A null tail marks the empty F# list, so an empty or exhausted list means no
                // filter accepted the candidate.
                if (list.TailOrNull == null)
                {
                    return false;
                }

                var current = list;
                var rest = current.TailOrNull;
                var filter = current.HeadOrDefault;
                // Filters are tried front to back, and the first acceptance ends the search.
                if (filter.Accepts(candidate))
                {
                    return true;
                }

                list = rest;
            }
        }
    }
}

namespace AgentRuntime
{
    using System;
    using Microsoft.FSharp.Core;
    using Vallavan.Basis;

    internal static class FilterFactories
    {
        [Serializable]
        internal sealed class TrimmedLikeFilter : FSharpFunc<string, TextFilter>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal TrimmedLikeFilter()
            {
            }

            public override TextFilter Invoke(string s)
            {
                // Whitespace is trimmed from both ends before the Like filter is built.
                return Vallavan.Basis.TextFilter.NewLike(s.Trim());
            }

            internal static readonly TrimmedLikeFilter Instance = new TrimmedLikeFilter();
        }

        [Serializable]
        internal sealed class PipeFreeCharTest : FSharpFunc<char, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PipeFreeCharTest()
            {
            }

            public override bool Invoke(char ch)
            {
                return ch != '|';
            }

            internal static readonly PipeFreeCharTest Instance = new PipeFreeCharTest();
        }
    }
}
