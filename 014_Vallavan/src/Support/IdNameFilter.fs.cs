/*
 * F# function objects that build IdNameFilter values from parsed pieces. Name patterns become
 * regex name-like filters. Number literals become single-id or id-range filters. A character
 * predicate stops at the pipe separator. Every id goes through
 * IdNameFilterOperations.ParseIdNumber, so a literal too large for an int becomes int.MaxValue
 * instead of failing.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.Operators;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Collections.ListModule;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using static Microsoft.FSharp.Core.StringModule;
using static System.Text.RegularExpressions.Regex;
using FParsec;
using static FParsec.CharParsers;
using System.Text.RegularExpressions;
using Vallavan.Basis;
using Vallavan.Syntax;
using Filters;

namespace Support;

internal static class IdNameFilterFactories {
    /// <summary>Builds a name-like filter from a pattern, with case-insensitive
    /// and non-compiled matching unless stated otherwise.</summary>
    internal sealed class NameLikeFilterFactory : FSharpFunc<string, IdNameFilter> {
        /// <summary>
        /// These settings are kept as given, and a missing option is filled in only when Invoke
        /// runs, so one factory can build many filters with the same settings.
        /// </summary>
        private readonly Vallavan.Basis.TextSearchKind kind;
        private readonly FSharpOption<bool> ignoreCase;
        private readonly FSharpOption<bool> compiled;

        internal NameLikeFilterFactory(Vallavan.Basis.TextSearchKind kind, FSharpOption<bool> ignoreCase, FSharpOption<bool> compiled) {
            this.kind = kind;
            this.ignoreCase = ignoreCase;
            this.compiled = compiled;
        }

        /// <summary>
        /// For example, with ignoreCase unset and compiled set to true, the pattern "foo" becomes a
        /// regex filter with ignoreCase true and compiled true.
        /// </summary>
        public override IdNameFilter Invoke(string pattern) =>
            IdNameFilter.NewNameLike(Vallavan.Basis.TextSearchPattern.Regex(kind, pattern, FSharpOption<bool>.Some(Operators.DefaultArg<bool>(ignoreCase, true)), FSharpOption<bool>.Some(Operators.DefaultArg<bool>(compiled, false))));
    }

    /// <summary>Builds a single-id filter from a number literal.</summary>
    internal sealed class IdFilterFactory : FSharpFunc<NumberLiteral, IdNameFilter> {
        internal static readonly IdFilterFactory Instance = new IdFilterFactory();

        public override IdNameFilter Invoke(NumberLiteral nl) =>
            IdNameFilter.NewId(IdNameFilterOperations.ParseIdNumber(nl));
    }

    /// <summary>Builds an id-range filter from optional endpoints; a range
    /// without either endpoint is an error.</summary>
    internal sealed class IdRangeFilterFactory : OptimizedClosures.FSharpFunc<FSharpOption<NumberLiteral>, string, FSharpOption<NumberLiteral>, IdNameFilter> {
        internal static readonly IdRangeFilterFactory Instance = new IdRangeFilterFactory();

        /// <summary>
        /// The separator text is not used; only the presence of each endpoint matters.
        /// </summary>
        public override IdNameFilter Invoke(FSharpOption<NumberLiteral> start, string separator, FSharpOption<NumberLiteral> stop) {
            if (start is null && stop is null) {
                // Both endpoints missing yields an error filter rather than an unbounded range.
                return IdNameFilter.NewError(IdNameFilterError.NoIdRangeEndpoints);
            }
            else {
                // A missing endpoint stays None, so the range is open on that side. For example,
                // start "5" with no stop gives IdRange(Some 5, None), and a start of "99999999999"
                // gives Some int.MaxValue.
                FSharpOption<int> startId = start is null ? null : FSharpOption<int>.Some(IdNameFilterOperations.ParseIdNumber(start.Value));
                FSharpOption<int> stopId = stop is null ? null : FSharpOption<int>.Some(IdNameFilterOperations.ParseIdNumber(stop.Value));
                return IdNameFilter.NewIdRange(startId, stopId);
            }
        }
    }

    /// <summary>Accepts every character except the <c>|</c> separator.</summary>
    internal sealed class PipeExcludingPredicate : FSharpFunc<char, bool> {
        internal static readonly PipeExcludingPredicate Instance = new PipeExcludingPredicate();

        /// <summary>
        /// Only '|' is rejected; whitespace and every other character pass.
        /// </summary>
        public override bool Invoke(char ch) => ch != '|';
    }
}
