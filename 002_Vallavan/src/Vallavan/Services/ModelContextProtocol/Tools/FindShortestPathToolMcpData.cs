/*
 * Defines the request record for the find_shortest_path tool. It holds two Prism Path endpoints
 * plus optional context and format settings, which are serialized to JSON under the names and
 * order the attributes give. The record implements F#-style structural equality, hashing and
 * ordering, all built from the same four fields, so requests with equal fields compare equal and
 * hash alike. ActualFormat turns an omitted format into Turtle for callers that need a concrete
 * value.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

public static class FindShortestPathToolMcpData
{
    /// <summary>
    /// Request to find the shortest path between two <b>CodeGraph</b> nodes.
    /// </summary>
    [Serializable]
    [Description("Request to find the shortest path between two CodeGraph nodes.")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The constructor sets these backing fields and nothing here changes them afterwards.
        /// FSharpOption represents None as null, so both option fields may be null.
        /// </summary>
        internal string SourcePathValue;
        internal string TargetPathValue;
        internal FSharpOption<bool> IncludeContextValue;
        internal FSharpOption<McpData.RdfFormat> FormatValue;

        [Description("Prism Path to the source member. Any node Prism Path is accepted, but a path only exists between nodes that carry procedural flow: a data type or an object holds its flow in its members and runtime nodes rather than itself, so using one as an endpoint returns an empty graph plus a 'tool:hint' triple naming what to query instead. Do not construct or guess this URI — always obtain it from find_symbols (or another tool that returns a prismPathUri) and pass it through verbatim. To query inbound flows into table runtime dispatch nodes, use find_flows(direction=\"in\") instead.")]
        [JsonPropertyName("sourcePrismPathUri")]
        [JsonPropertyOrder(0)]
        [McpData.PrismPathUri]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string SourcePath => SourcePathValue;

        [Description("Prism Path to the target member. Any node Prism Path is accepted, but a path only exists between nodes that carry procedural flow: a data type or an object holds its flow in its members and runtime nodes rather than itself, so using one as an endpoint returns an empty graph plus a 'tool:hint' triple naming what to query instead. Do not construct or guess this URI — always obtain it from find_symbols (or another tool that returns a prismPathUri) and pass it through verbatim. To query inbound flows into table runtime dispatch nodes, use find_flows(direction=\"in\") instead.")]
        [JsonPropertyName("targetPrismPathUri")]
        [JsonPropertyOrder(1)]
        [McpData.PrismPathUri]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string TargetPath => TargetPathValue;

        [Description("Optional: whether to include AST context (node types, names, containment hierarchy) in the result. Default is true, which is the readable shape. False returns bare 'aln:' node IDs carrying no type and no name, so the answer cannot be interpreted without a second call — node_ids_to_prism_paths to address the IDs, or contextualize_nodes for the AST context. Set it false only when you already hold that context or will fetch it separately.")]
        [JsonPropertyName("includeContext")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<bool> IncludeContext => IncludeContextValue;

        [Description("Optional: output format; default 'turtle'.")]
        [JsonPropertyName("format")]
        [JsonPropertyOrder(3)]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<McpData.RdfFormat> Format => FormatValue;

        /// <summary>
        /// Tells the trimmer to keep every field and property of Request whenever this constructor
        /// is kept, so reflection-based JSON handling can still reach them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Request))]
        public Request(string sourcePath, string targetPath, FSharpOption<bool> includeContext, FSharpOption<McpData.RdfFormat> format)
        {
            SourcePathValue = sourcePath;
            TargetPathValue = targetPath;
            IncludeContextValue = includeContext;
            FormatValue = format;
        }

        /// <summary>
        /// A null FormatValue means the client omitted format, so Turtle is used. JsonIgnore keeps
        /// this derived value out of the serialized request.
        /// </summary>
        [JsonIgnore]
        public McpData.RdfFormat ActualFormat =>
            FormatValue != null ? FormatValue.Value : McpData.RdfFormat.Turtle;

        public override string ToString()
        {
            // Renders the record with F#'s structured %+A printing instead of the default
            // type-name output.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Request, string>>(
                new PrintfFormat<FSharpFunc<Request, string>, Unit, string, string, Request>("%+A")).Invoke(this);
        }

        public int CompareTo(Request obj)
        {
            // Delegates to the comparer-based overload with F#'s generic comparer, so option
            // fields compare structurally.
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // A non-null object of another type throws InvalidCastException. A null casts to a
            // null Request, and the private overload then returns 1.
            return CompareTo((Request)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((Request)obj, comp);
        }

        /// <summary>
        /// Orders requests field by field: source path, then target path, then include-context,
        /// then format. The first difference decides the result. For example, sources "a" and "b"
        /// give a negative result and the targets are never compared. A null other sorts before
        /// this instance.
        /// </summary>
        private int CompareTo(Request other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            // Ordinal comparison is case-sensitive and culture-free, so "B" sorts before "a". A
            // null path sorts before any non-null path.
            int result = string.CompareOrdinal(SourcePathValue, other.SourcePathValue);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(TargetPathValue, other.TargetPathValue);
            if (result != 0)
            {
                return result;
            }

            // F# comparison puts None (null) before Some, and Some false before Some true.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, IncludeContextValue, other.IncludeContextValue);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, FormatValue, other.FormatValue);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Folds the fields in reverse declaration order, mixing the running hash with shifts
            // before adding each field's hash. On the first step the hash is 0, so the result is
            // just the constant plus Format's hash.
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, FormatValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, IncludeContextValue) + ((hash << 6) + (hash >> 2)));
            // A null path contributes 0, matching Equals, which treats two null paths as equal.
            hash = -1640531527 + ((TargetPathValue?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((SourcePathValue?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Uses F#'s generic equality comparer so the hash stays consistent with
            // Equals(Request) for option fields.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false for a null request. Paths are compared with ordinal, case-sensitive string
        /// equality, and options are compared through the supplied comparer.
        /// </summary>
        public bool Equals(Request obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            return string.Equals(SourcePathValue, obj.SourcePathValue)
                && string.Equals(TargetPathValue, obj.TargetPathValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, IncludeContextValue, obj.IncludeContextValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, FormatValue, obj.FormatValue);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Returns false rather than throwing when obj is null or not a Request, unlike
            // CompareTo(object).
            return obj is Request other && Equals(other, comp);
        }

        /// <summary>
        /// Applies the same field-by-field test as the comparer overload, using F#'s built-in
        /// structural equality for the option fields.
        /// </summary>
        public bool Equals(Request obj)
        {
            if (obj == null)
            {
                return false;
            }

            return string.Equals(SourcePathValue, obj.SourcePathValue)
                && string.Equals(TargetPathValue, obj.TargetPathValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(IncludeContextValue, obj.IncludeContextValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(FormatValue, obj.FormatValue);
        }

        public override bool Equals(object obj)
        {
            // A null or non-Request argument yields false.
            return obj is Request other && Equals(other);
        }
    }
}
