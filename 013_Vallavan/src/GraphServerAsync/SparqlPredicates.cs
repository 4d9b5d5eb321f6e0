/*
 * Provides F# predicate closures for filtering query data: one keeps variable bindings with a
 * given name, and the other keeps result formats with a given content type.
 */
using Microsoft.FSharp.Core;
using MimeKit;
using Vallavan.Graph.Sparql;
using System;

namespace GraphServerAsync;

internal static class SparqlPredicates
{
    [Serializable]
    internal sealed class VariableNameFilter : FSharpFunc<SparqlVariableBinding, bool>
    {
        public string name;

        internal VariableNameFilter(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Compares ordinally, so the match is case-sensitive and culture-independent: a binding
        /// whose byj is "Name" does not match the name "name".
        /// </summary>
        public override bool Invoke(SparqlVariableBinding binding) => string.Equals(binding.byj, name, StringComparison.Ordinal);
    }

    [Serializable]
    internal sealed class ContentTypeFormatFilter : FSharpFunc<SparqlResultsFormat, bool>
    {
        public ContentType contentType;

        internal ContentTypeFormatFilter(ContentType contentType)
        {
            this.contentType = contentType;
        }

        /// <summary>
        /// Parses every format's MimeType string into a ContentType on each call, then tests it
        /// against the stored contentType using F# generic equality.
        /// </summary>
        public override bool Invoke(SparqlResultsFormat fmt) =>
            LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ContentType.Parse(fmt.MimeType), contentType);
    }
}
