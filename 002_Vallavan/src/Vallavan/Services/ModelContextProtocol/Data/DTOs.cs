namespace Vallavan.Services.ModelContextProtocol.Data;

using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Vallavan.Services;

// ═══════════════════════════════════════════════════════════
// Declaration (full detail for focused views)
// ═══════════════════════════════════════════════════════════

/// <summary>
/// Obsolete state of an AL declaration.
/// </summary>
[Description("Obsolete state of an AL declaration.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpObsoleteState
{
    /// <summary>
    /// Not obsolete.
    /// </summary>
    [Description("Not obsolete.")]
    [JsonStringEnumMemberName("No")]
    No = 0,

    /// <summary>
    /// Moved to another location.
    /// </summary>
    [Description("Moved to another location.")]
    [JsonStringEnumMemberName("Moved")]
    Moved = 1,

    /// <summary>
    /// Pending removal — use is discouraged but still compiles.
    /// </summary>
    [Description("Pending removal — use is discouraged but still compiles.")]
    [JsonStringEnumMemberName("Pending")]
    Pending = 2,

    /// <summary>
    /// Pending a move to another location.
    /// </summary>
    [Description("Pending a move to another location.")]
    [JsonStringEnumMemberName("PendingMove")]
    PendingMove = 3,

    /// <summary>
    /// Removed — use causes a compilation error.
    /// </summary>
    [Description("Removed — use causes a compilation error.")]
    [JsonStringEnumMemberName("Removed")]
    Removed = 4
}

// ═══════════════════════════════════════════════════════════
// Object Kind (closed vocab — kinds)
// ═══════════════════════════════════════════════════════════

/// <summary>
/// AL object kind. Mirrors the closed set of AL top-level object types.
/// </summary>
[Description("AL object kind. Mirrors the closed set of AL top-level object types.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpObjectKind
{
    /// <summary>
    /// AL Table object — persists records.
    /// </summary>
    [Description("AL Table object — persists records.")]
    [JsonStringEnumMemberName("Table")]
    Table = 1,

    /// <summary>
    /// Extension of an AL Table; adds fields/keys/triggers to a base table.
    /// </summary>
    [Description("Extension of an AL Table; adds fields/keys/triggers to a base table.")]
    [JsonStringEnumMemberName("TableExtension")]
    TableExtension = 2,

    /// <summary>
    /// AL Page object — UI surface bound to a source table or query.
    /// </summary>
    [Description("AL Page object — UI surface bound to a source table or query.")]
    [JsonStringEnumMemberName("Page")]
    Page = 3,

    /// <summary>
    /// Extension of an AL Page; adds controls/actions/triggers to a base page.
    /// </summary>
    [Description("Extension of an AL Page; adds controls/actions/triggers to a base page.")]
    [JsonStringEnumMemberName("PageExtension")]
    PageExtension = 4,

    /// <summary>
    /// AL Report object — generates structured output from data.
    /// </summary>
    [Description("AL Report object — generates structured output from data.")]
    [JsonStringEnumMemberName("Report")]
    Report = 5,

    /// <summary>
    /// Extension of an AL Report.
    /// </summary>
    [Description("Extension of an AL Report.")]
    [JsonStringEnumMemberName("ReportExtension")]
    ReportExtension = 6,

    /// <summary>
    /// AL Codeunit object — container for procedures/functions.
    /// </summary>
    [Description("AL Codeunit object — container for procedures/functions.")]
    [JsonStringEnumMemberName("Codeunit")]
    Codeunit = 7,

    /// <summary>
    /// AL XmlPort object — exchanges data via XML/CSV.
    /// </summary>
    [Description("AL XmlPort object — exchanges data via XML/CSV.")]
    [JsonStringEnumMemberName("XmlPort")]
    XmlPort = 8,

    /// <summary>
    /// AL Query object — read-only structured query against tables.
    /// </summary>
    [Description("AL Query object — read-only structured query against tables.")]
    [JsonStringEnumMemberName("Query")]
    Query = 9,

    /// <summary>
    /// AL ControlAddIn object — JavaScript/UI component.
    /// </summary>
    [Description("AL ControlAddIn object — JavaScript/UI component.")]
    [JsonStringEnumMemberName("ControlAddIn")]
    ControlAddIn = 10,

    /// <summary>
    /// AL Enum object — enumerable value type.
    /// </summary>
    [Description("AL Enum object — enumerable value type.")]
    [JsonStringEnumMemberName("Enum")]
    Enum = 11,

    /// <summary>
    /// Extension of an AL Enum; adds enum values to a base enum.
    /// </summary>
    [Description("Extension of an AL Enum; adds enum values to a base enum.")]
    [JsonStringEnumMemberName("EnumExtension")]
    EnumExtension = 12,

    /// <summary>
    /// AL PageCustomization object — non-additive customization layered onto a base page.
    /// </summary>
    [Description("AL PageCustomization object — non-additive customization layered onto a base page.")]
    [JsonStringEnumMemberName("PageCustomization")]
    PageCustomization = 13,

    /// <summary>
    /// AL Profile object — role-tailored UI bundle.
    /// </summary>
    [Description("AL Profile object — role-tailored UI bundle.")]
    [JsonStringEnumMemberName("Profile")]
    Profile = 14,

    /// <summary>
    /// Extension of an AL Profile.
    /// </summary>
    [Description("Extension of an AL Profile.")]
    [JsonStringEnumMemberName("ProfileExtension")]
    ProfileExtension = 15,

    /// <summary>
    /// AL DotNet object — wrapper for a referenced .NET type.
    /// </summary>
    [Description("AL DotNet object — wrapper for a referenced .NET type.")]
    [JsonStringEnumMemberName("DotNet")]
    DotNet = 16,

    /// <summary>
    /// AL Interface object — declares a contract implementable by other AL objects.
    /// </summary>
    [Description("AL Interface object — declares a contract implementable by other AL objects.")]
    [JsonStringEnumMemberName("Interface")]
    Interface = 17,

    /// <summary>
    /// AL PermissionSet object — declares a set of permissions.
    /// </summary>
    [Description("AL PermissionSet object — declares a set of permissions.")]
    [JsonStringEnumMemberName("PermissionSet")]
    PermissionSet = 18,

    /// <summary>
    /// Extension of an AL PermissionSet; adds permissions to a base set.
    /// </summary>
    [Description("Extension of an AL PermissionSet; adds permissions to a base set.")]
    [JsonStringEnumMemberName("PermissionSetExtension")]
    PermissionSetExtension = 19,

    /// <summary>
    /// AL Entitlement object — package of permission sets.
    /// </summary>
    [Description("AL Entitlement object — package of permission sets.")]
    [JsonStringEnumMemberName("Entitlement")]
    Entitlement = 20
}

// ═══════════════════════════════════════════════════════════
// Procedure Access Modifier
// ═══════════════════════════════════════════════════════════

/// <summary>
/// Procedure access level.
/// </summary>
[Description("Procedure access level.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpProcedureAccess
{
    /// <summary>
    /// Only callable within the same object.
    /// </summary>
    [Description("Only callable within the same object.")]
    [JsonStringEnumMemberName("Local")]
    Local = 0,

    /// <summary>
    /// Callable within the same extension.
    /// </summary>
    [Description("Callable within the same extension.")]
    [JsonStringEnumMemberName("Internal")]
    Internal = 1,

    /// <summary>
    /// Callable by the object and its extensions.
    /// </summary>
    [Description("Callable by the object and its extensions.")]
    [JsonStringEnumMemberName("Protected")]
    Protected = 2,

    /// <summary>
    /// Callable from any AL code.
    /// </summary>
    [Description("Callable from any AL code.")]
    [JsonStringEnumMemberName("Global")]
    Global = 3
}

// ═══════════════════════════════════════════════════════════
// Dependency Graph DTOs
// ═══════════════════════════════════════════════════════════

/// <summary>
/// Type of dependency edge between two AL objects.
/// </summary>
[Description("Type of dependency edge between two AL objects.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpObjectDependencyKind
{
    /// <summary>
    /// Reference to another object via an ObjectReference property (SourceTable etc.).
    /// </summary>
    [Description("Reference to another object via an ObjectReference property (SourceTable etc.).")]
    [JsonStringEnumMemberName("ObjectReferenceProperty")]
    ObjectReferenceProperty = 0,

    /// <summary>
    /// SourceTable property reference.
    /// </summary>
    [Description("SourceTable property reference.")]
    [JsonStringEnumMemberName("SourceTableProperty")]
    SourceTableProperty = 1,

    /// <summary>
    /// Implements property reference (interface implementation).
    /// </summary>
    [Description("Implements property reference (interface implementation).")]
    [JsonStringEnumMemberName("InterfaceImplementationProperty")]
    InterfaceImplementationProperty = 2,

    /// <summary>
    /// CustomizationOf property reference (PageCustomization).
    /// </summary>
    [Description("CustomizationOf property reference (PageCustomization).")]
    [JsonStringEnumMemberName("PageCustomizationProperty")]
    PageCustomizationProperty = 3,

    /// <summary>
    /// TableRelation property reference.
    /// </summary>
    [Description("TableRelation property reference.")]
    [JsonStringEnumMemberName("TableRelationProperty")]
    TableRelationProperty = 4,

    /// <summary>
    /// Permission/AccessByPermission property reference.
    /// </summary>
    [Description("Permission/AccessByPermission property reference.")]
    [JsonStringEnumMemberName("PermissionProperty")]
    PermissionProperty = 5,

    /// <summary>
    /// CalcFormula property reference (FlowField/FlowFilter).
    /// </summary>
    [Description("CalcFormula property reference (FlowField/FlowFilter).")]
    [JsonStringEnumMemberName("CalcFormulaProperty")]
    CalcFormulaProperty = 6,

    /// <summary>
    /// Variable declaration (local or global).
    /// </summary>
    [Description("Variable declaration (local or global).")]
    [JsonStringEnumMemberName("Variable")]
    Variable = 7,

    /// <summary>
    /// Procedure parameter.
    /// </summary>
    [Description("Procedure parameter.")]
    [JsonStringEnumMemberName("Parameter")]
    Parameter = 8,

    /// <summary>
    /// Local return type.
    /// </summary>
    [Description("Local return type.")]
    [JsonStringEnumMemberName("ReturnTypeLocal")]
    ReturnTypeLocal = 9,

    /// <summary>
    /// Protected return type.
    /// </summary>
    [Description("Protected return type.")]
    [JsonStringEnumMemberName("ReturnTypeProtected")]
    ReturnTypeProtected = 10,

    /// <summary>
    /// Internal return type.
    /// </summary>
    [Description("Internal return type.")]
    [JsonStringEnumMemberName("ReturnTypeInternal")]
    ReturnTypeInternal = 11,

    /// <summary>
    /// Global return type.
    /// </summary>
    [Description("Global return type.")]
    [JsonStringEnumMemberName("ReturnTypeGlobal")]
    ReturnTypeGlobal = 12,

    /// <summary>
    /// Field declaration / field-of-table reference.
    /// </summary>
    [Description("Field declaration / field-of-table reference.")]
    [JsonStringEnumMemberName("Field")]
    Field = 13,

    /// <summary>
    /// Code reference using object name (e.g. CODEUNIT::My Codeunit).
    /// </summary>
    [Description("Code reference using object name (e.g. CODEUNIT::My Codeunit).")]
    [JsonStringEnumMemberName("CodeObjectName")]
    CodeObjectName = 14,

    /// <summary>
    /// Code reference using object id (e.g. REPORT.RUN(42, ...)).
    /// </summary>
    [Description("Code reference using object id (e.g. REPORT.RUN(42, ...)).")]
    [JsonStringEnumMemberName("CodeObjectId")]
    CodeObjectId = 15,

    /// <summary>
    /// EventSubscriber for OnBeforeInsert (table).
    /// </summary>
    [Description("EventSubscriber for OnBeforeInsert (table).")]
    [JsonStringEnumMemberName("OnBeforeInsertEventSubscription")]
    OnBeforeInsertEventSubscription = 16,

    /// <summary>
    /// EventSubscriber for OnBeforeModify (table).
    /// </summary>
    [Description("EventSubscriber for OnBeforeModify (table).")]
    [JsonStringEnumMemberName("OnBeforeModifyEventSubscription")]
    OnBeforeModifyEventSubscription = 17,

    /// <summary>
    /// EventSubscriber for OnBeforeDelete (table).
    /// </summary>
    [Description("EventSubscriber for OnBeforeDelete (table).")]
    [JsonStringEnumMemberName("OnBeforeDeleteEventSubscription")]
    OnBeforeDeleteEventSubscription = 18,

    /// <summary>
    /// EventSubscriber for OnBeforeRename (table).
    /// </summary>
    [Description("EventSubscriber for OnBeforeRename (table).")]
    [JsonStringEnumMemberName("OnBeforeRenameEventSubscription")]
    OnBeforeRenameEventSubscription = 19,

    /// <summary>
    /// EventSubscriber for OnBeforeValidate (field).
    /// </summary>
    [Description("EventSubscriber for OnBeforeValidate (field).")]
    [JsonStringEnumMemberName("OnBeforeValidateEventSubscription")]
    OnBeforeValidateEventSubscription = 20,

    /// <summary>
    /// EventSubscriber for OnAfterInsert (table).
    /// </summary>
    [Description("EventSubscriber for OnAfterInsert (table).")]
    [JsonStringEnumMemberName("OnAfterInsertEventSubscription")]
    OnAfterInsertEventSubscription = 21,

    /// <summary>
    /// EventSubscriber for OnAfterModify (table).
    /// </summary>
    [Description("EventSubscriber for OnAfterModify (table).")]
    [JsonStringEnumMemberName("OnAfterModifyEventSubscription")]
    OnAfterModifyEventSubscription = 22,

    /// <summary>
    /// EventSubscriber for OnAfterDelete (table).
    /// </summary>
    [Description("EventSubscriber for OnAfterDelete (table).")]
    [JsonStringEnumMemberName("OnAfterDeleteEventSubscription")]
    OnAfterDeleteEventSubscription = 23,

    /// <summary>
    /// EventSubscriber for OnAfterRename (table).
    /// </summary>
    [Description("EventSubscriber for OnAfterRename (table).")]
    [JsonStringEnumMemberName("OnAfterRenameEventSubscription")]
    OnAfterRenameEventSubscription = 24,

    /// <summary>
    /// EventSubscriber for OnAfterValidate (field).
    /// </summary>
    [Description("EventSubscriber for OnAfterValidate (field).")]
    [JsonStringEnumMemberName("OnAfterValidateEventSubscription")]
    OnAfterValidateEventSubscription = 25,

    /// <summary>
    /// Extension relationship (e.g. tableextension extends table).
    /// </summary>
    [Description("Extension relationship (e.g. tableextension extends table).")]
    [JsonStringEnumMemberName("Extension")]
    Extension = 26,

    /// <summary>
    /// Customization relationship (PageCustomization customizes a page).
    /// </summary>
    [Description("Customization relationship (PageCustomization customizes a page).")]
    [JsonStringEnumMemberName("Customization")]
    Customization = 27,

    /// <summary>
    /// Implementation relationship (object implements interface).
    /// </summary>
    [Description("Implementation relationship (object implements interface).")]
    [JsonStringEnumMemberName("Implementation")]
    Implementation = 28,

    /// <summary>
    /// Report data item points at a source table.
    /// </summary>
    [Description("Report data item points at a source table.")]
    [JsonStringEnumMemberName("ReportDataItem")]
    ReportDataItem = 29,

    /// <summary>
    /// Query data item points at a source table.
    /// </summary>
    [Description("Query data item points at a source table.")]
    [JsonStringEnumMemberName("QueryDataItem")]
    QueryDataItem = 30,

    /// <summary>
    /// XmlPort tableelement points at a source table.
    /// </summary>
    [Description("XmlPort tableelement points at a source table.")]
    [JsonStringEnumMemberName("XmlPortTableElement")]
    XmlPortTableElement = 31,

    /// <summary>
    /// Page hosts another page as PagePart/SubPage.
    /// </summary>
    [Description("Page hosts another page as PagePart/SubPage.")]
    [JsonStringEnumMemberName("PagePart")]
    PagePart = 32,

    /// <summary>
    /// Page references a ControlAddIn.
    /// </summary>
    [Description("Page references a ControlAddIn.")]
    [JsonStringEnumMemberName("ControlAddIn")]
    ControlAddIn = 33,

    /// <summary>
    /// EventSubscriber for OnOpenPage.
    /// </summary>
    [Description("EventSubscriber for OnOpenPage.")]
    [JsonStringEnumMemberName("OnOpenPageEventSubscription")]
    OnOpenPageEventSubscription = 34,

    /// <summary>
    /// EventSubscriber for OnClosePage.
    /// </summary>
    [Description("EventSubscriber for OnClosePage.")]
    [JsonStringEnumMemberName("OnClosePageEventSubscription")]
    OnClosePageEventSubscription = 35,

    /// <summary>
    /// EventSubscriber for OnAfterGetCurrRecord.
    /// </summary>
    [Description("EventSubscriber for OnAfterGetCurrRecord.")]
    [JsonStringEnumMemberName("OnAfterGetCurrRecordEventSubscription")]
    OnAfterGetCurrRecordEventSubscription = 36,

    /// <summary>
    /// EventSubscriber for OnAfterGetRecord.
    /// </summary>
    [Description("EventSubscriber for OnAfterGetRecord.")]
    [JsonStringEnumMemberName("OnAfterGetRecordEventSubscription")]
    OnAfterGetRecordEventSubscription = 37,

    /// <summary>
    /// EventSubscriber for OnNewRecord.
    /// </summary>
    [Description("EventSubscriber for OnNewRecord.")]
    [JsonStringEnumMemberName("OnNewRecordEventSubscription")]
    OnNewRecordEventSubscription = 38,

    /// <summary>
    /// EventSubscriber for OnInsertRecord.
    /// </summary>
    [Description("EventSubscriber for OnInsertRecord.")]
    [JsonStringEnumMemberName("OnInsertRecordEventSubscription")]
    OnInsertRecordEventSubscription = 39,

    /// <summary>
    /// EventSubscriber for OnModifyRecord.
    /// </summary>
    [Description("EventSubscriber for OnModifyRecord.")]
    [JsonStringEnumMemberName("OnModifyRecordEventSubscription")]
    OnModifyRecordEventSubscription = 40,

    /// <summary>
    /// EventSubscriber for OnDeleteRecord.
    /// </summary>
    [Description("EventSubscriber for OnDeleteRecord.")]
    [JsonStringEnumMemberName("OnDeleteRecordEventSubscription")]
    OnDeleteRecordEventSubscription = 41,

    /// <summary>
    /// EventSubscriber for OnQueryClosePage.
    /// </summary>
    [Description("EventSubscriber for OnQueryClosePage.")]
    [JsonStringEnumMemberName("OnQueryClosePageEventSubscription")]
    OnQueryClosePageEventSubscription = 42,

    /// <summary>
    /// EventSubscriber for OnBeforeAction (page action).
    /// </summary>
    [Description("EventSubscriber for OnBeforeAction (page action).")]
    [JsonStringEnumMemberName("OnBeforeActionEventSubscription")]
    OnBeforeActionEventSubscription = 43,

    /// <summary>
    /// EventSubscriber for OnAfterAction (page action).
    /// </summary>
    [Description("EventSubscriber for OnAfterAction (page action).")]
    [JsonStringEnumMemberName("OnAfterActionEventSubscription")]
    OnAfterActionEventSubscription = 44,

    /// <summary>
    /// Catch-all for any return type kind.
    /// </summary>
    [Description("Catch-all for any return type kind.")]
    [JsonStringEnumMemberName("AnyReturnType")]
    AnyReturnType = 45,

    /// <summary>
    /// Catch-all for any event subscription kind.
    /// </summary>
    [Description("Catch-all for any event subscription kind.")]
    [JsonStringEnumMemberName("AnyEventSubscription")]
    AnyEventSubscription = 46,

    /// <summary>
    /// Interface inheritance (e.g. interface IBar extends IFoo). Not an extension object relationship — the extending interface adds no declarations to the interface it extends.
    /// </summary>
    [Description("Interface inheritance (e.g. interface IBar extends IFoo). Not an extension object relationship — the extending interface adds no declarations to the interface it extends.")]
    [JsonStringEnumMemberName("InterfaceExtension")]
    InterfaceExtension = 47
}

// ═══════════════════════════════════════════════════════════
// Body Query DTOs (the four body-query tools' wire contracts)
// ═══════════════════════════════════════════════════════════

/// <summary>
/// Basis for the L{n} line numbers in body-filter match/context annotations. Default File.
/// </summary>
[Description("Basis for the L{n} line numbers in body-filter match/context annotations. Default File.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpLineBasis
{
    /// <summary>
    /// Line numbers are 0-based offsets from the start of the .al file (compilation unit). Default.
    /// </summary>
    [Description("Line numbers are 0-based offsets from the start of the .al file (compilation unit). Default.")]
    [JsonStringEnumMemberName("File")]
    File = 0,

    /// <summary>
    /// Line numbers are 0-based offsets from the procedure's declaration line.
    /// </summary>
    [Description("Line numbers are 0-based offsets from the procedure's declaration line.")]
    [JsonStringEnumMemberName("Procedure")]
    Procedure = 1,

    /// <summary>
    /// Line numbers are 0-based offsets from the object's declaration line, which sits below the file's namespace/using preamble.
    /// </summary>
    [Description("Line numbers are 0-based offsets from the object's declaration line, which sits below the file's namespace/using preamble.")]
    [JsonStringEnumMemberName("Object")]
    Object = 2
}

// ═══════════════════════════════════════════════════════════
// Object Outline (search_object_outline)
// ═══════════════════════════════════════════════════════════

/// <summary>
/// Output format for search_object_outline.
/// </summary>
[Description("Output format for search_object_outline.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpOutlineFormat
{
    /// <summary>
    /// Returns the AL declaration skeleton with //\ Prism overlay annotations. This is the default.
    /// </summary>
    [Description("Returns the AL declaration skeleton with //\\ Prism overlay annotations. This is the default.")]
    [JsonStringEnumMemberName("resource")]
    Resource = 0,

    /// <summary>
    /// Returns a lightweight member-count breakdown by section. Use for two-phase exploration:
    /// call summary first to see what the object contains, then make a targeted follow-up with
    /// kinds/filter based on what you see.
    /// </summary>
    [Description("Returns a lightweight member-count breakdown by section. Use for two-phase exploration: call summary first to see what the object contains, then make a targeted follow-up with kinds/filter based on what you see.")]
    [JsonStringEnumMemberName("summary")]
    Summary = 1
}
