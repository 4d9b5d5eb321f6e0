/*
 * Defines the request and response records for an MCP tool that lists the dependencies of one
 * object, plus a sort key for the result rows. A Request names the object and optionally a
 * direction, an edge-kind filter, paging and whether to include Prism paths. The answer is a
 * FindObjectDependenciesResult that holds one page of Dependency rows with its paging metadata.
 * Each record sets internal readonly fields once in its constructor and exposes them through
 * get-only properties whose JSON attributes fix the wire names and order. sortKey turns a
 * Dependency into a tuple for ordering rows.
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
    public static class ObjectDependencyMcpData
    {
        [Serializable]
        [Description("Request to find object-level dependencies.")]
        public sealed record Request
        {
            internal readonly Data.McpObjectAddress objectAddress;
            /// <summary>
            /// An omitted option is None, which F# represents as null at runtime. The 'out' default
            /// named in the property description is not applied here, so the consumer must
            /// substitute it.
            /// </summary>
            internal readonly FSharpOption<McpDirection> direction;
            /// <summary>
            /// Per the property description, None and an empty list both mean all edge kinds. The
            /// record keeps whichever it was given, so consumers must treat the two alike.
            /// </summary>
            internal readonly FSharpOption<FSharpList<McpObjectDependencyKind>> dependencyTypes;
            internal readonly FSharpOption<McpPagination.PageOptions> paging;
            /// <summary>
            /// None is meant to read as false, as the property description states; nothing here
            /// converts it.
            /// </summary>
            internal readonly FSharpOption<bool> includePrismPaths;

            public Request(
                Data.McpObjectAddress @object,
                FSharpOption<McpDirection> direction,
                FSharpOption<FSharpList<McpObjectDependencyKind>> dependencyTypes,
                FSharpOption<McpPagination.PageOptions> paging,
                FSharpOption<bool> includePrismPaths)
            {
                objectAddress = @object;
                this.direction = direction;
                this.dependencyTypes = dependencyTypes;
                this.paging = paging;
                this.includePrismPaths = includePrismPaths;
            }

            /// <summary>
            /// The order values 0 to 4 make serialized output follow constructor order whatever the
            /// declaration order of the properties.
            /// </summary>
            [Description("Address of the AL object to query dependencies for.")]
            [JsonPropertyName("object")]
            [JsonPropertyOrder(0)]
            public Data.McpObjectAddress Object => objectAddress;

            [Description("Direction: 'out' for the objects this one depends on (the default), 'in' for the objects that depend on it.")]
            [JsonPropertyName("direction")]
            [JsonPropertyOrder(1)]
            public FSharpOption<McpDirection> Direction => direction;

            [Description("Optional: filter to these dependency edge kinds; omit or pass [] for all. The schema's enum (also served by mcp://tools/input-enumerations) is the authoritative value list.")]
            [JsonPropertyName("dependencyTypes")]
            [JsonPropertyOrder(2)]
            public FSharpOption<FSharpList<McpObjectDependencyKind>> DependencyTypes => dependencyTypes;

            [Description("Optional: page the rows. See mcp://tools/guide/result-size-and-paging.")]
            [JsonPropertyName("paging")]
            [JsonPropertyOrder(3)]
            public FSharpOption<McpPagination.PageOptions> Paging => paging;

            [Description("Optional: include prismPathUri on each resolved row. Default false.")]
            [JsonPropertyName("includePrismPaths")]
            [JsonPropertyOrder(4)]
            public FSharpOption<bool> IncludePrismPaths => includePrismPaths;
        }

        /// A dependency between two objects, with the types of dependencies between them. An unresolved row ('resolved'
        /// false) names an object the source refers to that the workspace does not declare: 'moduleId', 'namespaceName'
        /// and 'prismPathUri' are absent, and even 'objectName' can be, leaving the kind and the edge types as all that
        /// is known.
        [Serializable]
        [Description("A dependency between two objects, with the types of dependencies between them. An unresolved row ('resolved' false) names an object the source refers to that the workspace does not declare: 'moduleId', 'namespaceName' and 'prismPathUri' are absent, and even 'objectName' can be, leaving the kind and the edge types as all that is known.")]
        public sealed record Dependency
        {
            internal readonly McpObjectKind objectType;
            /// <summary>
            /// The constructor does not tie this flag to the options below; the rule that
            /// unresolved rows lack module, namespace and path is up to whoever builds the row.
            /// </summary>
            internal readonly bool resolved;
            internal readonly FSharpOption<string> objectName;
            /// <summary>
            /// Optional because not every object kind carries a numeric ID, independent of whether
            /// the row resolved.
            /// </summary>
            internal readonly FSharpOption<int> objectId;
            internal readonly FSharpOption<Guid> moduleId;
            internal readonly FSharpOption<string> namespaceName;
            internal readonly FSharpOption<string> prismPathUri;
            /// <summary>
            /// Not optional, unlike the other fields after the kind, so every row, resolved or not,
            /// carries its edge list.
            /// </summary>
            internal readonly FSharpList<McpObjectDependencyKind> dependencyTypes;

            public Dependency(
                McpObjectKind objectType,
                bool resolved,
                FSharpOption<string> objectName,
                FSharpOption<int> objectId,
                FSharpOption<Guid> moduleId,
                FSharpOption<string> @namespace,
                FSharpOption<string> prismPathUri,
                FSharpList<McpObjectDependencyKind> dependencyTypes)
            {
                this.objectType = objectType;
                this.resolved = resolved;
                this.objectName = objectName;
                this.objectId = objectId;
                this.moduleId = moduleId;
                // The parameter is @namespace because namespace is a keyword; the field is
                // namespaceName, the property Namespace, and the JSON name "namespaceName", so all
                // three spellings refer to the same value.
                namespaceName = @namespace;
                this.prismPathUri = prismPathUri;
                this.dependencyTypes = dependencyTypes;
            }

            [Description("Object type of the related object.")]
            [JsonPropertyName("objectKind")]
            [JsonPropertyOrder(0)]
            public McpObjectKind ObjectType => objectType;

            [Description("Whether the related object resolves to a declaration in the workspace.")]
            [JsonPropertyName("resolved")]
            [JsonPropertyOrder(1)]
            public bool Resolved => resolved;

            [Description("Name of the related object.")]
            [JsonPropertyName("objectName")]
            [JsonPropertyOrder(2)]
            public FSharpOption<string> ObjectName => objectName;

            [Description("Object ID, where the object kind has one.")]
            [JsonPropertyName("objectId")]
            [JsonPropertyOrder(3)]
            public FSharpOption<int> ObjectId => objectId;

            [Description("Module declaring the related object.")]
            [JsonPropertyName("moduleId")]
            [JsonPropertyOrder(4)]
            public FSharpOption<Guid> ModuleId => moduleId;

            [Description("Namespace the related object is declared in, where it declares one.")]
            [JsonPropertyName("namespaceName")]
            [JsonPropertyOrder(5)]
            public FSharpOption<string> Namespace => namespaceName;

            [Description("Object-level Prism Path URI. Present only when 'includePrismPaths' was true.")]
            [JsonPropertyName("prismPathUri")]
            [JsonPropertyOrder(6)]
            public FSharpOption<string> PrismPathUri => prismPathUri;

            [Description("List of dependency types between the two objects.")]
            [JsonPropertyName("dependencyTypes")]
            [JsonPropertyOrder(7)]
            public FSharpList<McpObjectDependencyKind> DependencyTypes => dependencyTypes;
        }

        /// Result of the object dependency query.
        [Serializable]
        [Description("Result of the object dependency query.")]
        public sealed record FindObjectDependenciesResult
        {
            internal readonly McpDirection direction;
            internal readonly FSharpList<Dependency> dependencies;
            /// <summary>
            /// Describes the page and the full filtered set, so 'totalCount' can exceed the number
            /// of rows in dependencies.
            /// </summary>
            internal readonly McpPagination.PageResult pagination;

            public FindObjectDependenciesResult(
                McpDirection direction,
                FSharpList<Dependency> dependencies,
                McpPagination.PageResult pagination)
            {
                this.direction = direction;
                this.dependencies = dependencies;
                this.pagination = pagination;
            }

            [Description("Direction of the query.")]
            [JsonPropertyName("direction")]
            [JsonPropertyOrder(0)]
            public McpDirection Direction => direction;

            /// <summary>
            /// The record only holds the list; the name ordering comes from whoever builds it, for
            /// which sortKey supplies the key.
            /// </summary>
            [Description("Dependent objects, one page at a time, ordered by object name.")]
            [JsonPropertyName("dependencies")]
            [JsonPropertyOrder(1)]
            public FSharpList<Dependency> Dependencies => dependencies;

            [Description("Paging metadata; 'totalCount' sizes the whole filtered set.")]
            [JsonPropertyName("pagination")]
            [JsonPropertyOrder(2)]
            public McpPagination.PageResult Pagination => pagination;
        }

        /// <summary>
        /// Builds a five-part key: the upper-cased name, the name as given, the kind text, the ID
        /// and the module text. Case-insensitive order therefore comes first, and the original name
        /// only breaks ties between names that differ in case, for example "Customer" and
        /// "CUSTOMER", which both key as "CUSTOMER". Kind, ID and module then separate rows with
        /// identical names, such as unresolved rows from different modules.
        /// </summary>
        public static Tuple<FSharpOption<string>, FSharpOption<string>, string, FSharpOption<int>, FSharpOption<string>> sortKey(Dependency d)
        {
            // ToUpperInvariant folds case the same way on every machine culture, for example
            // "Sales Header" becomes "SALES HEADER". A missing name stays None, represented as
            // null, rather than becoming an empty string.
            FSharpOption<string> upperName =
                d.ObjectName == null ? null : FSharpOption<string>.Some(d.ObjectName.Value.ToUpperInvariant());
            // A null format string gives the default "D" form, 32 lowercase hex digits in
            // hyphenated groups, so modules order by that text rather than by Guid's own
            // comparison.
            FSharpOption<string> moduleText =
                d.ModuleId == null ? null : FSharpOption<string>.Some(d.ModuleId.Value.ToString(null, CultureInfo.InvariantCulture));
            // The kind takes part as its ToString text, so rows of different kinds order by that
            // text rather than by any underlying value.
            return new Tuple<FSharpOption<string>, FSharpOption<string>, string, FSharpOption<int>, FSharpOption<string>>(
                upperName, d.ObjectName, d.ObjectType.ToString(), d.ObjectId, moduleText);
        }
    }
}
