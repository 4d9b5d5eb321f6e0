/*
 * Declares the enums that MCP tool requests and responses use for AL object data: FlowField calc
 * methods, outline detail groups and opt-in expansions, graph edge direction, event roles,
 * extension merge modes and field classes. Every enum serializes through
 * ValidatingJsonStringEnumConverterFactory. Every member fixes its wire string with
 * JsonStringEnumMemberName, which matches the member name in each case except the two lowercase
 * McpDirection values.
 */
namespace Vallavan.Services.ModelContextProtocol.Data;

using System.ComponentModel;
using System.Text.Json.Serialization;

[Description("CalcFormula aggregation method for AL FlowFields.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpCalcMethod {
    [Description("Tests whether any record matches the filter.")]
    [JsonStringEnumMemberName("Exist")]
    Exist,
    [Description("Counts records matching the filter.")]
    [JsonStringEnumMemberName("Count")]
    Count,
    [Description("Sums a numeric field across matching records.")]
    [JsonStringEnumMemberName("Sum")]
    Sum,
    [Description("Averages a numeric field across matching records.")]
    [JsonStringEnumMemberName("Average")]
    Average,
    [Description("Returns the minimum field value across matching records.")]
    [JsonStringEnumMemberName("Min")]
    Min,
    [Description("Returns the maximum field value across matching records.")]
    [JsonStringEnumMemberName("Max")]
    Max,
    [Description("Looks up a field value from one matching record.")]
    [JsonStringEnumMemberName("Lookup")]
    Lookup,
}

[Description("Standard detail group for search_object_outline output. Included by default (detailGroups omitted). Pass [] to suppress all; pass a subset list to include only those groups.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpDetailGroup {
    [Description("Parameters and return type on procedures/triggers/events.")]
    [JsonStringEnumMemberName("Signature")]
    Signature = 0,
    [Description("Cyclomatic complexity and lines of code on procedures/triggers.")]
    [JsonStringEnumMemberName("Metrics")]
    Metrics = 2,
    [Description("Obsolete annotation on fields, procedures, enum values, controls, and the object header.")]
    [JsonStringEnumMemberName("Obsolete")]
    Obsolete = 3,
    [Description("CalcFormula on FlowField table fields.")]
    [JsonStringEnumMemberName("CalcDetails")]
    CalcDetails = 4,
    [Description("Caption on table fields, as stated in source.")]
    [JsonStringEnumMemberName("Labels")]
    Labels = 5,
    [Description("TableRelation on table fields (enables data-model analysis with kinds=[Field] + detailGroups=[Relations]).")]
    [JsonStringEnumMemberName("Relations")]
    Relations = 6,
    [Description("Editable and DataClassification on table fields, as stated in source.")]
    [JsonStringEnumMemberName("FieldDetails")]
    FieldDetails = 7,
    [Description("Procedure and event structural attributes ([IntegrationEvent], [TryFunction], [EventSubscriber], etc.) shown inline.")]
    [JsonStringEnumMemberName("Attributes")]
    Attributes = 8,
}

[Description("Edge direction relative to the given node: 'out' follows edges away from it (what it depends on), 'in' follows edges toward it (what depends on it).")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpDirection {
    [Description("Inbound: follow edges toward the given node — what depends on it.")]
    [JsonStringEnumMemberName("in")]
    In,
    [Description("Outbound: follow edges away from the given node — what it depends on.")]
    [JsonStringEnumMemberName("out")]
    Out,
}

[Description("Event role of an AL procedure, from its annotations: publisher or subscriber.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpEventRole {
    [Description("Publisher: [IntegrationEvent], [BusinessEvent], or [InternalEvent].")]
    [JsonStringEnumMemberName("Publisher")]
    Publisher,
    [Description("Subscriber: [EventSubscriber].")]
    [JsonStringEnumMemberName("Subscriber")]
    Subscriber,
    [Description("Publisher or subscriber; other procedures excluded. Filter-only.")]
    [JsonStringEnumMemberName("Either")]
    Either,
}

[Description("Opt-in projection for search_object_outline output. Never rendered unless explicitly listed in expand. Use alongside detailGroups: null to extend the default set with one or more opt-in projections.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpExpand {
    [Description("Graph insight counts on procedures and triggers (Commit, UserAction, EventPublisher, RIMD occurrence count). Requires an active procedural code graph; silently omitted when the graph is unavailable.")]
    [JsonStringEnumMemberName("GraphInsights")]
    GraphInsights,
    [Description("Procedure-level local variable declarations; switches the procedure to begin/end/var form.")]
    [JsonStringEnumMemberName("LocalVars")]
    LocalVars,
    [Description("Object-level global variable declarations in a var block.")]
    [JsonStringEnumMemberName("GlobalVars")]
    GlobalVars,
}

[Description("How extension objects are included in the outline.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpExtensionsMode {
    [Description("Merge all extension objects into the outline alongside base-object members.")]
    [JsonStringEnumMemberName("Merge")]
    Merge,
    [Description("Include only members contributed by extension objects. Omits base-object members that are not contributed by an extension. Use for 'what did this extension add?' analysis.")]
    [JsonStringEnumMemberName("DeltaOnly")]
    DeltaOnly,
    [Description("Merge all extension objects and fully resolve anchor operations into final member positions. Sections are materialized as the BC runtime sees them; //\\ ext: and //\\ moved: annotations carry provenance.")]
    [JsonStringEnumMemberName("MergeResolved")]
    MergeResolved,
}

[Description("Field class for AL table fields.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpFieldClass {
    [Description("Stored field — read/write, persisted to the database.")]
    [JsonStringEnumMemberName("Normal")]
    Normal,
    [Description("Computed field — requires CalcFields() before reading; cannot be written.")]
    [JsonStringEnumMemberName("FlowField")]
    FlowField,
    [Description("Virtual filter field — used in CalcFormulas of other FlowFields; never stored.")]
    [JsonStringEnumMemberName("FlowFilter")]
    FlowFilter,
}
