/*
 * Defines the symbol kinds carried in MCP data as JSON strings. Object kinds take values 1 through
 * 20, and member kinds declared inside objects take 100 through 128. Any, at 0, stands for no
 * particular kind. Each member names its JSON string with JsonStringEnumMemberName, always the
 * same as the member name, and JSON handling goes through
 * ValidatingJsonStringEnumConverterFactory. Every number is set explicitly, so reordering members
 * changes no value, and the unused gap from 21 to 99 separates the two groups.
 */
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace Vallavan.Services.ModelContextProtocol.Data
{
    /// Symbol kind. Either an AL object kind (Table, Codeunit, ...) or a member kind
    /// defined inside an object (Procedure, Trigger, Field, ...).
    [Serializable]
    [Description("Symbol kind. Either an AL object kind (Table, Codeunit, ...) or a member kind defined inside an object (Procedure, Trigger, Field, ...).")]
    [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
    public enum McpSymbolKind
    {
        /// <summary>
        /// Zero makes Any the default value of the type, so an unset McpSymbolKind field or
        /// default(McpSymbolKind) reads as Any, the wildcard, not as Table.
        /// </summary>
        [JsonStringEnumMemberName("Any")]
        [Description("Wildcard / any kind.")]
        Any = 0,
        /// <summary>
        /// Object kinds run without gaps from here to Entitlement at 20, so among these
        /// declarations a value from 1 to 20 is an object kind and one of 100 or more is a member
        /// kind.
        /// </summary>
        [JsonStringEnumMemberName("Table")]
        [Description("AL Table object — persists records.")]
        Table = 1,
        /// <summary>
        /// Most object kinds are followed directly by their extension kind, one higher: Table 1 and
        /// TableExtension 2, Page 3 and PageExtension 4, Report 5 and ReportExtension 6, and
        /// further down Enum 11 and 12, Profile 14 and 15, and PermissionSet 18 and 19.
        /// </summary>
        [JsonStringEnumMemberName("TableExtension")]
        [Description("Extension of an AL Table.")]
        TableExtension = 2,
        [JsonStringEnumMemberName("Page")]
        [Description("AL Page object.")]
        Page = 3,
        [JsonStringEnumMemberName("PageExtension")]
        [Description("Extension of an AL Page.")]
        PageExtension = 4,
        [JsonStringEnumMemberName("Report")]
        [Description("AL Report object.")]
        Report = 5,
        [JsonStringEnumMemberName("ReportExtension")]
        [Description("Extension of an AL Report.")]
        ReportExtension = 6,
        [JsonStringEnumMemberName("Codeunit")]
        [Description("AL Codeunit object.")]
        Codeunit = 7,
        [JsonStringEnumMemberName("XmlPort")]
        [Description("AL XmlPort object.")]
        XmlPort = 8,
        [JsonStringEnumMemberName("Query")]
        [Description("AL Query object.")]
        Query = 9,
        [JsonStringEnumMemberName("ControlAddIn")]
        [Description("AL ControlAddIn object.")]
        ControlAddIn = 10,
        [JsonStringEnumMemberName("Enum")]
        [Description("AL Enum object.")]
        Enum = 11,
        [JsonStringEnumMemberName("EnumExtension")]
        [Description("Extension of an AL Enum.")]
        EnumExtension = 12,
        [JsonStringEnumMemberName("PageCustomization")]
        [Description("AL PageCustomization object.")]
        PageCustomization = 13,
        [JsonStringEnumMemberName("Profile")]
        [Description("AL Profile object.")]
        Profile = 14,
        [JsonStringEnumMemberName("ProfileExtension")]
        [Description("Extension of an AL Profile.")]
        ProfileExtension = 15,
        /// <summary>
        /// DotNet is the object kind, while the type and assembly referenced inside it are the
        /// separate member kinds DotNetType 125 and DotNetAssembly 126.
        /// </summary>
        [JsonStringEnumMemberName("DotNet")]
        [Description("AL DotNet object — wrapper for a referenced .NET type.")]
        DotNet = 16,
        [JsonStringEnumMemberName("Interface")]
        [Description("AL Interface object.")]
        Interface = 17,
        [JsonStringEnumMemberName("PermissionSet")]
        [Description("AL PermissionSet object.")]
        PermissionSet = 18,
        [JsonStringEnumMemberName("PermissionSetExtension")]
        [Description("Extension of an AL PermissionSet.")]
        PermissionSetExtension = 19,
        [JsonStringEnumMemberName("Entitlement")]
        [Description("AL Entitlement object.")]
        Entitlement = 20,
        /// <summary>
        /// Member kinds start at 100, leaving 21 to 99 unused, and continue without gaps up to
        /// TriggerEvent at 128.
        /// </summary>
        [JsonStringEnumMemberName("Procedure")]
        [Description("Procedure (method) declared inside an AL object.")]
        Procedure = 100,
        [JsonStringEnumMemberName("Event")]
        [Description("AL 'event' declaration (ControlAddIn). Publishers and subscribers are Procedures — see 'eventRole'.")]
        Event = 101,
        [JsonStringEnumMemberName("Trigger")]
        [Description("Trigger declaration on an object or member.")]
        Trigger = 102,
        [JsonStringEnumMemberName("Field")]
        [Description("Field declared in a Table or XmlPort.")]
        Field = 103,
        /// <summary>
        /// Each Modify kind pairs with the base kind it alters in an extension, with a value one
        /// higher: Field 103 and FieldModify 104, Control 107 and ControlModify 108, Action 109 and
        /// ActionModify 110, and ReportDataItem 113 and ReportDataItemModify 114.
        /// </summary>
        [JsonStringEnumMemberName("FieldModify")]
        [Description("Field modify in a TableExtension that targets a base field.")]
        FieldModify = 104,
        [JsonStringEnumMemberName("FieldGroup")]
        [Description("Named field group.")]
        FieldGroup = 105,
        [JsonStringEnumMemberName("Key")]
        [Description("Key declaration on a Table.")]
        Key = 106,
        [JsonStringEnumMemberName("Control")]
        [Description("Page control declaration.")]
        Control = 107,
        [JsonStringEnumMemberName("ControlModify")]
        [Description("Page control modify in a PageExtension.")]
        ControlModify = 108,
        [JsonStringEnumMemberName("Action")]
        [Description("Page action declaration.")]
        Action = 109,
        [JsonStringEnumMemberName("ActionModify")]
        [Description("Page action modify in a PageExtension.")]
        ActionModify = 110,
        [JsonStringEnumMemberName("View")]
        [Description("View declaration on a Page.")]
        View = 111,
        [JsonStringEnumMemberName("AnalysisView")]
        [Description("Analysis view definition.")]
        AnalysisView = 112,
        [JsonStringEnumMemberName("ReportDataItem")]
        [Description("Report data item declaration.")]
        ReportDataItem = 113,
        [JsonStringEnumMemberName("ReportDataItemModify")]
        [Description("Report data item modify in a ReportExtension.")]
        ReportDataItemModify = 114,
        [JsonStringEnumMemberName("ReportColumn")]
        [Description("Report column declaration.")]
        ReportColumn = 115,
        [JsonStringEnumMemberName("QueryDataItem")]
        [Description("Query data item declaration.")]
        QueryDataItem = 116,
        [JsonStringEnumMemberName("QueryColumn")]
        [Description("Query column declaration.")]
        QueryColumn = 117,
        [JsonStringEnumMemberName("QueryFilter")]
        [Description("Query filter declaration.")]
        QueryFilter = 118,
        /// <summary>
        /// The five XmlPort node kinds occupy 119 to 123, with the three element kinds first and
        /// the two attribute kinds after them.
        /// </summary>
        [JsonStringEnumMemberName("XmlPortTableElement")]
        [Description("XmlPort tableelement node.")]
        XmlPortTableElement = 119,
        [JsonStringEnumMemberName("XmlPortTextElement")]
        [Description("XmlPort textelement node.")]
        XmlPortTextElement = 120,
        [JsonStringEnumMemberName("XmlPortFieldElement")]
        [Description("XmlPort fieldelement node.")]
        XmlPortFieldElement = 121,
        [JsonStringEnumMemberName("XmlPortTextAttribute")]
        [Description("XmlPort textattribute node.")]
        XmlPortTextAttribute = 122,
        [JsonStringEnumMemberName("XmlPortFieldAttribute")]
        [Description("XmlPort fieldattribute node.")]
        XmlPortFieldAttribute = 123,
        [JsonStringEnumMemberName("EnumValue")]
        [Description("Enum value declaration.")]
        EnumValue = 124,
        [JsonStringEnumMemberName("DotNetType")]
        [Description("DotNet type reference.")]
        DotNetType = 125,
        [JsonStringEnumMemberName("DotNetAssembly")]
        [Description("DotNet assembly reference.")]
        DotNetAssembly = 126,
        [JsonStringEnumMemberName("SystemField")]
        [Description("Built-in system field on a Table (e.g. SystemId, SystemCreatedAt).")]
        SystemField = 127,
        /// <summary>
        /// TriggerEvent is the last declared value, so a member kind added after it would take 129
        /// and leave every existing number unchanged.
        /// </summary>
        [JsonStringEnumMemberName("TriggerEvent")]
        [Description("Virtual trigger-event declaration on a Table or Page; present only when subscribers exist.")]
        TriggerEvent = 128,
    }
}
