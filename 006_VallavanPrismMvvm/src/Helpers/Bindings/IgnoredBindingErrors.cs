/*
 * Supplies a predicate that accepts a failure message only if it contains none of the listed
 * substrings, compared ordinally.
 */
using System.Buffers;

namespace Vallavan.Prism.Mvvm.Helpers.Bindings {
    public static class IgnoredBindingErrors {
        static SearchValues<string> Value => ignored.Value;

        static bool IsAccepted(string failure) => !failure.AsSpan().ContainsAny(Value);

        /// <summary>
        /// Built on first use. While the list is empty, no message matches, so every message is
        /// accepted.
        /// </summary>
        static Lazy<SearchValues<string>> ignored { get; } = new(()
            => SearchValues.Create([
            ],
            StringComparison.Ordinal
        ));

        public static Predicate<string> Filter { get; } = IsAccepted;
    }
}
