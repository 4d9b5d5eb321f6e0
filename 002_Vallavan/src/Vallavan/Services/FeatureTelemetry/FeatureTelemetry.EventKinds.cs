/*
 * Defines the telemetry vocabulary. FeatureEventKind names each tracked feature. Each of its
 * members is tagged through field attributes with one or more FeatureGroup values and with a
 * FeatureIdAttribute that carries an id string and one or two version strings.
 * FeatureGroupAttribute keeps its group list in an internal field for code in this assembly to
 * read back by reflection, and FeatureTelemetryAttribute holds a single event kind.
 * IFeatureTelemetryContext is the dependency through which telemetry code reads license data and
 * the telemetry permission flag, and looks up a workspace's symbols or source reference.
 */
namespace Vallavan.Services.FeatureTelemetry;

using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

/// <summary>
/// Backed by a byte, so every value must stay within 0 to 255. The values are explicit and not
/// contiguous (2, 4 and 17 to 19 among others are unused), so reordering members keeps each number,
/// and a new member must take a number no member holds yet.
/// </summary>
public enum FeatureEventKind : byte {
    /// <summary>
    /// The attribute type does not allow multiple uses, so each member has exactly one
    /// FeatureGroupAttribute. A member in several groups lists them all in one array, as
    /// InboundProceduralFlowGraph does.
    /// </summary>
    [FeatureGroupAttribute(new[] { FeatureGroup.Start })]
    [FeatureIdAttribute("OpenWorkspace", "1.0.0", "5.1.0")]
    OpenWorkspace = 0,
    [FeatureGroupAttribute(new[] { FeatureGroup.Start })]
    [FeatureIdAttribute("OpenFromBc", "4.0.0", "5.0.0")]
    OpenFromBc = 1,
    [FeatureGroupAttribute(new[] { FeatureGroup.AI })]
    [FeatureIdAttribute("McpServer", "5.0.0")]
    McpServer = 3,
    [FeatureGroupAttribute(new[] { FeatureGroup.Navigation })]
    [FeatureIdAttribute("GoToObject", "1.0.0")]
    GoToObject = 5,
    [FeatureGroupAttribute(new[] { FeatureGroup.Navigation })]
    [FeatureIdAttribute("RemoteNavigation", "1.0.0")]
    RemoteNavigation = 6,
    [FeatureGroupAttribute(new[] { FeatureGroup.Navigation })]
    [FeatureIdAttribute("GoToLineInVsCode", "1.3.0")]
    GoToLineInVsCode = 7,
    /// <summary>
    /// The id string GoToDeclGroup differs from the member name GoToShortcut. The two are
    /// independent, so renaming the member leaves the id untouched, and code matching one never
    /// sees the other.
    /// </summary>
    [FeatureGroupAttribute(new[] { FeatureGroup.Navigation })]
    [FeatureIdAttribute("GoToDeclGroup", "1.0.0")]
    GoToShortcut = 8,
    [FeatureGroupAttribute(new[] { FeatureGroup.Navigation })]
    [FeatureIdAttribute("GoToPrismPath", "3.1.0")]
    GoToPrismPath = 9,
    [FeatureGroupAttribute(new[] { FeatureGroup.Usages })]
    [FeatureIdAttribute("FindObjectUsages", "1.0.0", "3.1.0")]
    FindObjectUsages = 10,
    [FeatureGroupAttribute(new[] { FeatureGroup.Usages })]
    [FeatureIdAttribute("FindDeclarationUsages", "1.0.0", "5.0.0")]
    FindDeclarationUsages = 11,
    [FeatureGroupAttribute(new[] { FeatureGroup.Usages })]
    [FeatureIdAttribute("FindBuiltInFunctionObjectUsages", "1.0.0", "3.1.0")]
    FindBuiltInFunctionObjectUsages = 12,
    [FeatureGroupAttribute(new[] { FeatureGroup.Usages })]
    [FeatureIdAttribute("UsagesFieldFilterChange", "1.0.0")]
    UsagesFieldFilterChange = 13,
    [FeatureGroupAttribute(new[] { FeatureGroup.Usages })]
    [FeatureIdAttribute("UsagesTemporaryFilterChange", "1.0.0")]
    UsagesTemporaryFilterChange = 14,
    [FeatureGroupAttribute(new[] { FeatureGroup.Usages })]
    [FeatureIdAttribute("UsagesCopyToClipboard", "1.0.0", "3.1.0")]
    UsagesCopyToClipboard = 15,
    [FeatureGroupAttribute(new[] { FeatureGroup.Namespaces })]
    [FeatureIdAttribute("NamespaceToNamespaceObjectUsages", "4.1.0")]
    NamespaceToNamespaceObjectUsages = 16,
    [FeatureGroupAttribute(new[] { FeatureGroup.CodeGraph })]
    [FeatureIdAttribute("FindFlowsTo", "2.0.0", "3.0.0")]
    FindFlowsTo = 20,
    [FeatureGroupAttribute(new[] { FeatureGroup.CodeGraph })]
    [FeatureIdAttribute("FindFlowsFrom", "2.0.0", "3.0.0")]
    FindFlowsFrom = 21,
    [FeatureGroupAttribute(new[] { FeatureGroup.CodeGraph })]
    [FeatureIdAttribute("FindShortestPath", "2.0.0", "3.0.0")]
    FindShortestPath = 22,
    /// <summary>
    /// Listed under both CodeGraph and Visualization. Its id string ProceduralFlowGraphTo differs
    /// from the member name, as ProceduralFlowGraph differs on the outbound member below.
    /// </summary>
    [FeatureGroupAttribute(new[] { FeatureGroup.CodeGraph, FeatureGroup.Visualization })]
    [FeatureIdAttribute("ProceduralFlowGraphTo", "3.1.0", "5.0.0")]
    InboundProceduralFlowGraph = 23,
    [FeatureGroupAttribute(new[] { FeatureGroup.CodeGraph, FeatureGroup.Visualization })]
    [FeatureIdAttribute("ProceduralFlowGraph", "3.0.0", "5.0.0")]
    OutboundProceduralFlowGraph = 24,
    [FeatureGroupAttribute(new[] { FeatureGroup.CodeGraph })]
    [FeatureIdAttribute("FindReachableCommitting", "3.0.0")]
    FindReachableCommitting = 25,
    [FeatureGroupAttribute(new[] { FeatureGroup.CodeGraph })]
    [FeatureIdAttribute("RimdOverview", "3.0.0")]
    RimdOverview = 26,
    [FeatureGroupAttribute(new[] { FeatureGroup.Visualization })]
    [FeatureIdAttribute("ModuleGraph", "1.0.0", "5.0.0")]
    ModuleGraph = 30,
    [FeatureGroupAttribute(new[] { FeatureGroup.Visualization })]
    [FeatureIdAttribute("TableRelations", "1.0.0", "5.0.0")]
    TableRelations = 31,
    [FeatureGroupAttribute(new[] { FeatureGroup.Visualization })]
    [FeatureIdAttribute("ExploreTableRelationsNode", "1.0.0", "5.0.0")]
    ExploreTableRelationsNode = 32,
    [FeatureGroupAttribute(new[] { FeatureGroup.Code })]
    [FeatureIdAttribute("DependencyView", "1.1.0", "5.1.0")]
    DependencyView = 40,
    [FeatureGroupAttribute(new[] { FeatureGroup.Code })]
    [FeatureIdAttribute("SourceView", "1.0.0", "5.1.0")]
    SourceView = 41,
    [FeatureGroupAttribute(new[] { FeatureGroup.Code })]
    [FeatureIdAttribute("Outline", "1.0.0", "5.0.0")]
    Outline = 42,
    [FeatureGroupAttribute(new[] { FeatureGroup.Code })]
    [FeatureIdAttribute("OutlineFilterChange", "1.0.0", "5.1.0")]
    OutlineFilterChange = 43,
    [FeatureGroupAttribute(new[] { FeatureGroup.Code })]
    [FeatureIdAttribute("ViewDocumentation", "1.0.0")]
    ViewDocumentation = 44,
    [FeatureGroupAttribute(new[] { FeatureGroup.Code })]
    [FeatureIdAttribute("SelectTranslationLanguage", "2.2.0")]
    SelectTranslationLanguage = 45,
    [FeatureGroupAttribute(new[] { FeatureGroup.Code })]
    [FeatureIdAttribute("TransferFields", "1.0.0", "5.0.0")]
    TransferFields = 46,
    [FeatureGroupAttribute(new[] { FeatureGroup.Code })]
    [FeatureIdAttribute("TriggerEvent", "1.1.0", "2.7.0")]
    TriggerEvent = 47,
    /// <summary>
    /// The member name ImportedExtensionDeclaration and the id string Extension differ, so a search
    /// for one will not find the other.
    /// </summary>
    [FeatureGroupAttribute(new[] { FeatureGroup.Code })]
    [FeatureIdAttribute("Extension", "1.0.0")]
    ImportedExtensionDeclaration = 49,
    /// <summary>
    /// The id string ends in SourceGeneration while the member name ends in SourceGenerated.
    /// </summary>
    [FeatureGroupAttribute(new[] { FeatureGroup.SourceGeneration })]
    [FeatureIdAttribute("EventSubscriberSourceGeneration", "4.0.0")]
    EventSubscriberSourceGenerated = 55,
    [FeatureGroupAttribute(new[] { FeatureGroup.Codelines })]
    [FeatureIdAttribute("CodeLineMarking", "1.0.0")]
    CodeLineMarking = 60,
    [FeatureGroupAttribute(new[] { FeatureGroup.Codelines })]
    [FeatureIdAttribute("CodelineCopyToClipboard", "1.0.0")]
    CodelineCopyToClipboard = 61,
    [FeatureGroupAttribute(new[] { FeatureGroup.Codelines })]
    [FeatureIdAttribute("CodelineCopyToNewWindow", "1.0.0")]
    CodelineCopyToNewWindow = 62,
    [FeatureGroupAttribute(new[] { FeatureGroup.Reports })]
    [FeatureIdAttribute("ObjectDependencies", "1.0.0")]
    ObjectDependencies = 70,
    [FeatureGroupAttribute(new[] { FeatureGroup.Reports })]
    [FeatureIdAttribute("UnreferencedObjects", "1.0.0")]
    UnreferencedObjects = 71,
    [FeatureGroupAttribute(new[] { FeatureGroup.Reports })]
    [FeatureIdAttribute("OnPremProcedureUsages", "2.0.0")]
    OnPremProcedureUsages = 72,
    [FeatureGroupAttribute(new[] { FeatureGroup.Search })]
    [FeatureIdAttribute("FreeTextSearch", "1.3.0", "3.1.0")]
    FreeTextSearch = 80,
    [FeatureGroupAttribute(new[] { FeatureGroup.Search })]
    [FeatureIdAttribute("FindFields", "1.0.0", "5.1.0")]
    FindFields = 81,
    [FeatureGroupAttribute(new[] { FeatureGroup.Search })]
    [FeatureIdAttribute("FindProcedures", "1.0.0", "5.1.0")]
    FindProcedures = 82,
    [FeatureGroupAttribute(new[] { FeatureGroup.Search })]
    [FeatureIdAttribute("FindPublishers", "1.4.0", "5.1.0")]
    FindPublishers = 83,
    [FeatureGroupAttribute(new[] { FeatureGroup.Search })]
    [FeatureIdAttribute("SymbolSearch", "5.0.0", "5.1.0")]
    SymbolSearch = 84,
    [FeatureGroupAttribute(new[] { FeatureGroup.General })]
    [FeatureIdAttribute("ObjectIndexViewSettings", "1.0.0", "5.1.0")]
    ObjectIndexViewSettings = 90,
    [FeatureGroupAttribute(new[] { FeatureGroup.General })]
    [FeatureIdAttribute("ViewSettings", "1.0.0", "5.1.0")]
    ViewSettings = 91,
    [FeatureGroupAttribute(new[] { FeatureGroup.General })]
    [FeatureIdAttribute("ViewPackageCache", "1.0.0", "5.0.0")]
    ViewPackageCache = 92,
    [FeatureGroupAttribute(new[] { FeatureGroup.General })]
    [FeatureIdAttribute("OptimizePackageCache", "1.0.1", "3.1.0")]
    OptimizePackageCache = 93,
    [FeatureGroupAttribute(new[] { FeatureGroup.General })]
    [FeatureIdAttribute("SendFeedback", "1.0.0")]
    SendFeedback = 94,
}

/// <summary>
/// Byte-backed, with explicit values running contiguously from 0 to 12. Only CodeGraph and
/// SourceGeneration carry a Display attribute.
/// </summary>
public enum FeatureGroup : byte {
    Start = 0,
    AI = 1,
    Navigation = 2,
    Codelines = 3,
    Usages = 4,
    /// <summary>
    /// The DataAnnotations Display attribute supplies the spaced label Code Graph for code that
    /// reads display names instead of member names.
    /// </summary>
    [Display(Name = "Code Graph")]
    CodeGraph = 5,
    Search = 6,
    Reports = 7,
    Code = 8,
    [Display(Name = "Source Generation")]
    SourceGeneration = 9,
    Namespaces = 10,
    Visualization = 11,
    General = 12,
}

/// <summary>
/// Restricted to fields, which covers enum members. With no AllowMultiple setting, the default
/// permits one instance per field.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public sealed class FeatureGroupAttribute : Attribute {
    /// <summary>
    /// Internal, so only this assembly reads it. The constructor stores the caller's array
    /// reference as given, without copying.
    /// </summary>
    internal FeatureGroup[] groups;

    public FeatureGroupAttribute(FeatureGroup[] groups) {
        this.groups = groups;
    }
}

/// <summary>
/// Has no AttributeUsage, so the default lets it be applied to any target.
/// </summary>
public sealed class FeatureTelemetryAttribute : Attribute {
    /// <summary>
    /// Internal and set by no constructor. Attribute syntax can only set public fields and
    /// properties, so this value can be assigned only from code inside the assembly.
    /// </summary>
    internal FeatureEventKind metric;
}

/// <summary>
/// Gathers what telemetry code reads from its host: license details, the telemetry permission flag,
/// and lookups keyed by WorkspaceId.
/// </summary>
public interface IFeatureTelemetryContext {
    string LicenseProfile { get; }
    string LicenseMachineCode { get; }
    /// <summary>
    /// Unlike the two string members, the hash is optional. FSharpValueOption is a struct, so
    /// absence shows up as ValueNone rather than null.
    /// </summary>
    FSharpValueOption<string> LicenseHash { get; }
    bool IsTelemetryAllowed { get; }
    void ServerDisableTelemetry();
    /// <summary>
    /// Both lookups return FSharpValueOption, so callers must handle both ValueSome and ValueNone.
    /// </summary>
    FSharpValueOption<WorkspaceSymbolIndex> TryFindSymbols(WorkspaceId workspaceId);
    FSharpValueOption<WorkspaceSourceRef> TryFindSourceRef(WorkspaceId workspaceId);
}
