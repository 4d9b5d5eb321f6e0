/*
 * Defines immutable data records for an extension-lookup tool: a request naming a base object with
 * optional flags and paging, one row per extension found, and a result pairing a list of rows with
 * paging metadata. Each record stores its values in internal fields set once by its constructor.
 * Read-only properties expose those values with JSON names, order and descriptions. Each record
 * also implements F#-style structural equality, hashing and ordering through LanguagePrimitives.
 * Extension rows order by kind first, then by the field chain in CompareExtensions; sortKey offers
 * a separate tuple key that leads with a case-folded name.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>Tool call/result data models for the extension tools.</summary>
    public static class ExtensionMcpData
    {
        /// <summary>
        /// Builds a tuple key whose first item is the name upper-cased with invariant rules, so
        /// "myExt" and "MYEXT" tie there and the exact name then breaks the tie. The module Guid is
        /// rendered with the null format, which means the default "D" hyphenated form, so the key
        /// text does not depend on the current culture.
        /// </summary>
        public static Tuple<string, string, string, FSharpOption<int>, string> sortKey(Extension e) =>
            Tuple.Create(
                e.ObjectName.ToUpperInvariant(),
                e.ObjectName,
                e.ObjectType.ToString(),
                e.ObjectId,
                e.ModuleId.ToString(null, CultureInfo.InvariantCulture));

        /// <summary>
        /// Orders two extensions by every field except the kind, which Extension.CompareTo checks
        /// before calling here. The fields of both arguments are read directly, so a null argument
        /// throws NullReferenceException.
        /// </summary>
        internal static int CompareExtensions(Extension left, Extension right)
        {
            // Ordinal, case-sensitive comparison by code point, so "Zeta" sorts before "alpha"
            // because 'Z' is 90 and 'a' is 97.
            int result = string.CompareOrdinal(left.objectName, right.objectName);
            if (result != 0)
            {
                return result;
            }
            // Under F# generic comparison None sorts before any Some, and two Some values compare
            // by their numbers, so an extension with no ID comes before Some 50000, which comes
            // before Some 50100.
            result = LanguagePrimitives.GenericComparison(left.objectId, right.objectId);
            if (result != 0)
            {
                return result;
            }
            result = left.moduleId.CompareTo(right.moduleId);
            if (result != 0)
            {
                return result;
            }
            result = LanguagePrimitives.GenericComparison(left.namespaceName, right.namespaceName);
            if (result != 0)
            {
                return result;
            }
            // The last tiebreak; a result of zero means all five compared fields match.
            return LanguagePrimitives.GenericComparison(left.prismPathUri, right.prismPathUri);
        }

        [Serializable]
        [Description("Request to find extensions and customizations for an AL base object.")]
        public sealed class Request : IEquatable<Request>, IComparable<Request>, IComparable
        {
            /// <summary>
            /// Internal fields set only by the constructor; there are no setters, so a Request
            /// never changes after it is built.
            /// </summary>
            internal Data.McpObjectAddress objectAddress;
            internal FSharpOption<bool> includeCustomizations;
            internal FSharpOption<bool> includePrismPaths;
            internal FSharpOption<McpPagination.PageOptions> paging;

            public Request(Data.McpObjectAddress @object, FSharpOption<bool> includeCustomizations, FSharpOption<bool> includePrismPaths, FSharpOption<McpPagination.PageOptions> paging)
            {
                objectAddress = @object;
                this.includeCustomizations = includeCustomizations;
                this.includePrismPaths = includePrismPaths;
                this.paging = paging;
            }

            [Description("Address of the AL base object to find extensions for.")]
            [JsonPropertyName("object")]
            [JsonPropertyOrder(0)]
            public Data.McpObjectAddress Object => objectAddress;

            [Description("Optional: include customizations (e.g. PageCustomization objects). Default is true.")]
            [JsonPropertyName("includeCustomizations")]
            [JsonPropertyOrder(1)]
            public FSharpOption<bool> IncludeCustomizations => includeCustomizations;

            [Description("Optional: include the prismPathUri for each extension, suitable for piping into other tools that accept a Prism Path. Default is false.")]
            [JsonPropertyName("includePrismPaths")]
            [JsonPropertyOrder(2)]
            public FSharpOption<bool> IncludePrismPaths => includePrismPaths;

            [Description("Optional: page the rows. See mcp://tools/guide/result-size-and-paging.")]
            [JsonPropertyName("paging")]
            [JsonPropertyOrder(3)]
            public FSharpOption<McpPagination.PageOptions> Paging => paging;

            /// <summary>
            /// A null argument returns 1, so any non-null request sorts after null. Otherwise
            /// fields are compared in declaration order and the first difference decides.
            /// </summary>
            public int CompareTo(Request obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int result = LanguagePrimitives.GenericComparison(objectAddress, obj.objectAddress);
                if (result != 0)
                {
                    return result;
                }
                // None, Some false and Some true are three distinct values that order in that
                // sequence. A request that omits a flag is therefore neither equal to, nor ordered
                // alongside, one that sets the flag to its documented default.
                result = LanguagePrimitives.GenericComparison(includeCustomizations, obj.includeCustomizations);
                if (result != 0)
                {
                    return result;
                }
                result = LanguagePrimitives.GenericComparison(includePrismPaths, obj.includePrismPaths);
                if (result != 0)
                {
                    return result;
                }
                return LanguagePrimitives.GenericComparison(paging, obj.paging);
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object of another type, while a null
            /// argument passes through as a null Request and yields 1.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((Request)obj);

            public bool Equals(Request obj)
            {
                if (obj == null)
                {
                    return false;
                }
                return LanguagePrimitives.GenericEqualityER(objectAddress, obj.objectAddress)
                    && LanguagePrimitives.GenericEqualityER(includeCustomizations, obj.includeCustomizations)
                    && LanguagePrimitives.GenericEqualityER(includePrismPaths, obj.includePrismPaths)
                    && LanguagePrimitives.GenericEqualityER(paging, obj.paging);
            }

            /// <summary>
            /// The "as" cast turns a non-Request argument into null, so comparing with another type
            /// returns false instead of throwing.
            /// </summary>
            public override bool Equals(object obj) => Equals(obj as Request);

            /// <summary>
            /// HashCode.Combine is seeded per process, so these hashes differ between runs and must
            /// not be stored or sent elsewhere.
            /// </summary>
            public override int GetHashCode() =>
                HashCode.Combine(
                    LanguagePrimitives.GenericHash(objectAddress),
                    LanguagePrimitives.GenericHash(includeCustomizations),
                    LanguagePrimitives.GenericHash(includePrismPaths),
                    LanguagePrimitives.GenericHash(paging));
        }

        [Serializable]
        [Description("An extension or customization of the queried object.")]
        public sealed class Extension : IEquatable<Extension>, IComparable<Extension>, IComparable
        {
            /// <summary>
            /// Fields are internal so CompareExtensions can read them directly rather than through
            /// the properties.
            /// </summary>
            internal McpObjectKind objectKind;
            internal string objectName;
            internal FSharpOption<int> objectId;
            internal Guid moduleId;
            internal FSharpOption<string> namespaceName;
            internal FSharpOption<string> prismPathUri;

            public Extension(McpObjectKind objectType, string objectName, FSharpOption<int> objectId, Guid moduleId, FSharpOption<string> @namespace, FSharpOption<string> prismPathUri)
            {
                objectKind = objectType;
                this.objectName = objectName;
                this.objectId = objectId;
                this.moduleId = moduleId;
                namespaceName = @namespace;
                this.prismPathUri = prismPathUri;
            }

            [Description("Object kind of the extension (e.g. TableExtension, PageExtension, PageCustomization).")]
            [JsonPropertyName("objectKind")]
            [JsonPropertyOrder(0)]
            public McpObjectKind ObjectType => objectKind;

            [Description("Name of the extension object.")]
            [JsonPropertyName("objectName")]
            [JsonPropertyOrder(1)]
            public string ObjectName => objectName;

            [Description("Object ID, if available.")]
            [JsonPropertyName("objectId")]
            [JsonPropertyOrder(2)]
            public FSharpOption<int> ObjectId => objectId;

            [Description("Module identifier of the extension object.")]
            [JsonPropertyName("moduleId")]
            [JsonPropertyOrder(3)]
            public Guid ModuleId => moduleId;

            [Description("Optional namespace of the extension object.")]
            [JsonPropertyName("namespaceName")]
            [JsonPropertyOrder(4)]
            public FSharpOption<string> Namespace => namespaceName;

            [Description("Optional Prism Path URI for the extension object (object-level). Only populated when 'includePrismPaths' was set to true on the request.")]
            [JsonPropertyName("prismPathUri")]
            [JsonPropertyOrder(5)]
            public FSharpOption<string> PrismPathUri => prismPathUri;

            public int CompareTo(Extension obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                // The kind values are compared as their underlying ints.
                int left = (int)objectKind;
                int right = (int)obj.objectKind;
                // Yields exactly -1, 0 or 1 and cannot overflow as a plain subtraction could. For
                // kinds 3 and 5 it gives 0 - 1 = -1.
                int result = (left > right ? 1 : 0) - (left < right ? 1 : 0);
                if (result != 0)
                {
                    return result;
                }
                // Only rows of the same kind reach the shared field chain, so rows group by kind
                // before name.
                return CompareExtensions(this, obj);
            }

            public int CompareTo(object obj) => CompareTo((Extension)obj);

            public bool Equals(Extension obj)
            {
                if (obj == null)
                {
                    return false;
                }
                // string.Equals here is ordinal, which matches the string.CompareOrdinal used in
                // ordering, so two rows that compare as zero are also equal.
                return objectKind == obj.objectKind
                    && string.Equals(objectName, obj.objectName)
                    && LanguagePrimitives.GenericEqualityER(objectId, obj.objectId)
                    && moduleId.Equals(obj.moduleId)
                    && LanguagePrimitives.GenericEqualityER(namespaceName, obj.namespaceName)
                    && LanguagePrimitives.GenericEqualityER(prismPathUri, obj.prismPathUri);
            }

            public override bool Equals(object obj) => Equals(obj as Extension);

            /// <summary>
            /// A null name contributes 0 instead of throwing. The Guid is passed as is and hashed
            /// by its own GetHashCode.
            /// </summary>
            public override int GetHashCode() =>
                HashCode.Combine(
                    (int)objectKind,
                    objectName == null ? 0 : objectName.GetHashCode(),
                    LanguagePrimitives.GenericHash(objectId),
                    moduleId,
                    LanguagePrimitives.GenericHash(namespaceName),
                    LanguagePrimitives.GenericHash(prismPathUri));
        }

        [Serializable]
        [Description("Result of the find extensions query.")]
        public sealed class FindExtensionsResult : IEquatable<FindExtensionsResult>, IComparable<FindExtensionsResult>, IComparable
        {
            /// <summary>
            /// An immutable F# list; an empty list is a valid page with no rows.
            /// </summary>
            internal FSharpList<Extension> extensions;
            internal McpPagination.PageResult pagination;

            public FindExtensionsResult(FSharpList<Extension> extensions, McpPagination.PageResult pagination)
            {
                this.extensions = extensions;
                this.pagination = pagination;
            }

            [Description("Extension and customization objects, one page at a time, ordered by object name.")]
            [JsonPropertyName("extensions")]
            [JsonPropertyOrder(0)]
            public FSharpList<Extension> Extensions => extensions;

            [Description("Paging metadata; 'totalCount' sizes the whole set.")]
            [JsonPropertyName("pagination")]
            [JsonPropertyOrder(1)]
            public McpPagination.PageResult Pagination => pagination;

            public int CompareTo(FindExtensionsResult obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                // F# lists compare element by element using Extension.CompareTo. The first
                // differing row decides, and a list that is a prefix of another sorts first, so
                // paging only breaks a tie between identical row lists.
                int result = LanguagePrimitives.GenericComparison(extensions, obj.extensions);
                if (result != 0)
                {
                    return result;
                }
                return LanguagePrimitives.GenericComparison(pagination, obj.pagination);
            }

            public int CompareTo(object obj) => CompareTo((FindExtensionsResult)obj);

            public bool Equals(FindExtensionsResult obj)
            {
                if (obj == null)
                {
                    return false;
                }
                // Both parts must match structurally, so two results with the same rows but
                // different paging metadata are not equal.
                return LanguagePrimitives.GenericEqualityER(extensions, obj.extensions)
                    && LanguagePrimitives.GenericEqualityER(pagination, obj.pagination);
            }

            public override bool Equals(object obj) => Equals(obj as FindExtensionsResult);

            public override int GetHashCode() =>
                HashCode.Combine(
                    LanguagePrimitives.GenericHash(extensions),
                    LanguagePrimitives.GenericHash(pagination));
        }
    }
}
