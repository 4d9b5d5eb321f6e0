/*
 * Enumerates the five response media types as tagged instances whose tag indexes mimeTypes, and
 * maps a media type string back to its case.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql
{
    /// <summary>
    /// A media type a SPARQL endpoint answers in: the SPARQL results formats (JSON, XML, CSV, TSV)
    /// and plain JSON, which the JSON query form yields.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class SparqlResultsFormat : IEquatable<SparqlResultsFormat>, IStructuralEquatable, IComparable<SparqlResultsFormat>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Position in this array is the tag, with Json at 0 and PlainJson at 4, so the cases and
        /// the entries must stay in the same order.
        /// </summary>
        static readonly string[] mimeTypes =
        {
            "application/sparql-results+json",
            "application/sparql-results+xml",
            "text/csv",
            "text/tab-separated-values",
            "application/json",
        };

        readonly int tag;

        SparqlResultsFormat(int tag) => this.tag = tag;

        public int Tag => tag;

        public static SparqlResultsFormat Json { get; } = new SparqlResultsFormat(0);
        public static SparqlResultsFormat Xml { get; } = new SparqlResultsFormat(1);
        public static SparqlResultsFormat Csv { get; } = new SparqlResultsFormat(2);
        public static SparqlResultsFormat Tsv { get; } = new SparqlResultsFormat(3);
        public static SparqlResultsFormat PlainJson { get; } = new SparqlResultsFormat(4);

        public bool IsJson => tag == 0;
        public bool IsXml => tag == 1;
        public bool IsCsv => tag == 2;
        public bool IsTsv => tag == 3;
        public bool IsPlainJson => tag == 4;

        public string MimeType => mimeTypes[tag];

        /// <summary>The format of a media type, or None for one that is not a results format.</summary>
        public static FSharpOption<SparqlResultsFormat> TryParse(string mediaType)
        {
            // The whole string must match, ignoring case. For example, "TEXT/CSV" gives Csv, but
            // "application/sparql-results+json; charset=utf-8" gives None because parameters are
            // not stripped.
            for (var i = 0; i < mimeTypes.Length; i++)
            {
                // The match returns a fresh instance, yet it equals the matching static case
                // because equality compares tags only.
                if (string.Equals(mimeTypes[i], mediaType, StringComparison.OrdinalIgnoreCase))
                    return FSharpOption<SparqlResultsFormat>.Some(new SparqlResultsFormat(i));
            }
            // F# represents None for FSharpOption as null.
            return null;
        }

        public override string ToString() => MimeType;

        public bool Equals(SparqlResultsFormat obj) => obj is not null && obj.tag == tag;
        public override bool Equals(object obj) => obj is SparqlResultsFormat other && Equals(other);
        /// <summary>
        /// The comparer argument is ignored here and in the structural CompareTo.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
        public override int GetHashCode() => tag;
        public int GetHashCode(IEqualityComparer comp) => tag;
        /// <summary>
        /// A null argument sorts first, and the cases order by tag with Json first and PlainJson
        /// last.
        /// </summary>
        public int CompareTo(SparqlResultsFormat obj) => obj is null ? 1 : tag.CompareTo(obj.tag);
        /// <summary>
        /// A non-format argument throws InvalidCastException from the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((SparqlResultsFormat)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((SparqlResultsFormat)obj);
    }
}
