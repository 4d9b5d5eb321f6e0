/*
 * Declares the enumerations and the one attribute type that describe a code graph: kinds of syntax
 * nodes, table manipulations, labels for procedural-graph nodes, edge flags and property value
 * types. SemanticLiteralAttribute joins several of them by pairing a string literal with a
 * PropertyType for the value, a second PropertyType for elements, and a SuperEdge flag set. Every
 * enum value is written out explicitly. Because of that, a stored or serialized number maps back
 * to a member only through these exact assignments.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
  /// <summary>
  /// Values run from 0 to 63 in declaration order, except that no member takes 17 and
  /// ConditionFilter takes 76. So a check such as value &lt;= 63 is not the same as Enum.IsDefined:
  /// 17 passes the range check but is undefined, and 76 fails it but is defined. The enum is not
  /// marked Flags, so its members name single kinds and are not combined.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::System.Serializable]
  public enum SyntaxKind
  {
    Object = 0,
    Property = 1,
    Trigger = 2,
    Variable = 3,
    Parameter = 4,
    Statement = 5,
    Expression = 6,
    Procedure = 7,
    Type = 8,
    Permission = 9,
    ReturnVariable = 10,
    Annotation = 11,
    Field = 12,
    TableRelation = 13,
    Condition = 14,
    ConditionConst = 15,
    ConditionField = 16,
    ConditionFilter = 76,
    CalcFormula = 18,
    Identifier = 19,
    Key = 20,
    FieldGroup = 21,
    FieldModification = 22,
    FieldGroupModification = 23,
    ViewExpression = 24,
    PageControl = 25,
    PageControlArea = 26,
    PageLayout = 27,
    PageView = 28,
    AnalysisView = 29,
    PageControlChange = 30,
    PageAction = 31,
    PageActionArea = 32,
    PageActions = 33,
    PageViews = 34,
    AnalysisViews = 35,
    PageActionChange = 36,
    PageViewChange = 37,
    AnalysisViewChange = 38,
    OrderByExpression = 39,
    PageExtensionLayout = 40,
    PageExtensionActions = 41,
    PageExtensionViews = 42,
    PageExtensionAnalysisViews = 43,
    ConditionDataItemField = 44,
    QueryElement = 45,
    QueryElements = 46,
    ReportElement = 47,
    ReportDataSet = 48,
    RequestPage = 49,
    ReportLayout = 50,
    ReportRendering = 51,
    ReportLabel = 52,
    ReportLabels = 53,
    AbstractReportDataSetChange = 54,
    ReportDataSetChange = 55,
    RequestPageExtension = 56,
    XmlPortNode = 57,
    XmlPortSchema = 58,
    Event = 59,
    EnumValue = 60,
    DotNetType = 61,
    DotNetAssembly = 62,
    Case = 63
  }

  /// <summary>
  /// Stored as a byte and numbered from 1, so default(TableManipulation), which is 0, is not a
  /// named member. A zero-initialized field therefore holds an undefined value, not Insert.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::System.Serializable]
  public enum TableManipulation : byte
  {
    Insert = 1,
    Modify = 2,
    Delete = 3,
    Rename = 4,
    Truncate = 5
  }

  /// <summary>
  /// Values are grouped into numeric ranges rather than declared in order: dispatch kinds fall in
  /// 156 to 212 and 550 to 562, object kinds in 215 to 239, and the After, First and Last placement
  /// variants in 601 to 627. No member is 0. Several names repeat SyntaxKind names with other
  /// numbers, for example Procedure is 7 there and 78 here. Casting one enum to the other therefore
  /// gives wrong or undefined members, so they must be matched by name.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::System.Serializable]
  public enum ProceduralNodeLabel
  {
    Procedure = 78,
    Event = 79,
    Field = 85,
    FieldModification = 88,
    FieldControl = 90,
    PagePartControl = 91,
    ChartPartControl = 92,
    /// <summary>
    /// Each Before member sits in the low range, while its After, First and Last siblings sit in
    /// the 600s, so siblings cannot be reached by adding to the Before value. For example,
    /// MoveControlBefore is 109, 109 + 1 = 110 is ModifyControl, and MoveControlAfter is 601.
    /// </summary>
    SystemPartControl = 93,
    LabelControl = 94,
    PageControlGroup = 95,
    UserControl = 96,
    ControlArea = 97,
    Layout = 98,
    View = 99,
    PageAction = 100,
    ActionSeparator = 101,
    ActionGroup = 102,
    ActionRef = 103,
    CustomAction = 104,
    SystemAction = 105,
    FileUploadAction = 106,
    ActionArea = 107,
    Actions = 108,
    MoveControlBefore = 109,
    MoveControlAfter = 601,
    MoveControlFirst = 602,
    MoveControlLast = 603,
    ModifyControl = 110,
    AddControlsBefore = 111,
    AddControlsAfter = 604,
    AddControlsFirst = 605,
    AddControlsLast = 606,
    Views = 112,
    AnalysisViews = 113,
    AddActionsBefore = 114,
    AddActionsAfter = 607,
    AddActionsFirst = 608,
    AddActionsLast = 609,
    ModifyAction = 115,
    MoveActionBefore = 116,
    MoveActionAfter = 610,
    MoveActionFirst = 611,
    MoveActionLast = 612,
    AddViewsBefore = 117,
    AddViewsAfter = 613,
    AddViewsFirst = 614,
    AddViewsLast = 615,
    ModifyView = 118,
    MoveViewBefore = 119,
    MoveViewAfter = 616,
    MoveViewFirst = 617,
    MoveViewLast = 618,
    AnalysisView = 120,
    AddAnalysisViewsBefore = 121,
    AddAnalysisViewsAfter = 619,
    AddAnalysisViewsFirst = 620,
    AddAnalysisViewsLast = 621,
    ModifyAnalysisView = 122,
    MoveAnalysisViewBefore = 123,
    MoveAnalysisViewAfter = 622,
    MoveAnalysisViewFirst = 623,
    MoveAnalysisViewLast = 624,
    QueryColumn = 500,
    QueryFilter = 501,
    QueryDataItem = 502,
    QueryElements = 503,
    ReportColumn = 504,
    ReportDataItem = 505,
    ReportDataSet = 506,
    RequestPage = 507,
    ReportLayout = 508,
    ReportRendering = 509,
    ReportLabels = 510,
    ReportAddColumns = 511,
    ReportAddDataItemsBefore = 512,
    ReportAddDataItemsAfter = 625,
    ReportAddDataItemsFirst = 626,
    ReportAddDataItemsLast = 627,
    ModifyDataItem = 513,
    FieldAttribute = 514,
    TextAttribute = 515,
    FieldElement = 516,
    TextElement = 517,
    TableElement = 518,
    Schema = 519,
    EnumValue = 520,
    DotNetType = 521,
    DotNetAssembly = 522,
    Trigger = 130,
    Property = 131,
    InitDispatch = 550,
    ReadDispatch = 551,
    /// <summary>
    /// Insert, Modify and Delete each have True, False and Maybe variants at consecutive values:
    /// 552 to 554, 555 to 557 and 558 to 560.
    /// </summary>
    InsertTrueDispatch = 552,
    InsertFalseDispatch = 553,
    InsertMaybeDispatch = 554,
    ModifyTrueDispatch = 555,
    ModifyFalseDispatch = 556,
    ModifyMaybeDispatch = 557,
    DeleteTrueDispatch = 558,
    DeleteFalseDispatch = 559,
    DeleteMaybeDispatch = 560,
    RenameDispatch = 561,
    TableFieldValidationDispatch = 562,
    RunPageDispatch = 156,
    ClosePageDispatch = 157,
    AfterGetRecordDispatch = 158,
    InsertRecordDispatch = 159,
    ModifyRecordDispatch = 160,
    DeleteRecordDispatch = 161,
    NewRecordDispatch = 162,
    FieldLookupDispatch = 163,
    FieldDrillDownDispatch = 164,
    PageFieldValidationDispatch = 165,
    ActionDispatch = 166,
    RequestPageDispatch = 167,
    RunReportDispatch = 171,
    ExecuteReportDispatch = 172,
    RunXmlPortDispatch = 173,
    ImportXmlPortDispatch = 174,
    ExportXmlPortDispatch = 175,
    XmlPortFieldValidationDispatch = 176,
    RunQueryDispatch = 179,
    ReadQueryColumnsDispatch = 180,
    ExecuteQueryDispatch = 181,
    OpenQueryDispatch = 182,
    RunCodeunitDispatch = 183,
    OnBeforeInsertEventDispatch = 190,
    OnAfterInsertEventDispatch = 191,
    OnBeforeModifyEventDispatch = 192,
    OnAfterModifyEventDispatch = 193,
    OnBeforeDeleteEventDispatch = 194,
    OnAfterDeleteEventDispatch = 195,
    OnBeforeRenameEventDispatch = 196,
    OnAfterRenameEventDispatch = 197,
    OnBeforeValidateDatabaseEventDispatch = 198,
    OnAfterValidateDatabaseEventDispatch = 199,
    OnOpenPageEventDispatch = 200,
    OnClosePageEventDispatch = 201,
    OnAfterGetCurrRecordEventDispatch = 202,
    OnAfterGetRecordEventDispatch = 203,
    OnNewRecordEventDispatch = 204,
    OnInsertRecordEventDispatch = 205,
    OnModifyRecordEventDispatch = 206,
    OnDeleteRecordEventDispatch = 207,
    OnQueryClosePageEventDispatch = 208,
    OnBeforeValidatePageEventDispatch = 209,
    OnAfterValidatePageEventDispatch = 210,
    OnBeforeActionEventDispatch = 211,
    OnAfterActionEventDispatch = 212,
    Module = 215,
    Table = 220,
    TableExtension = 221,
    Page = 222,
    PageExtension = 223,
    Report = 224,
    ReportExtension = 225,
    Codeunit = 226,
    XmlPort = 227,
    Query = 228,
    ControlAddIn = 229,
    Enum = 230,
    EnumExtension = 231,
    PageCustomization = 232,
    Profile = 233,
    ProfileExtension = 234,
    DotNetPackage = 235,
    Interface = 236,
    PermissionSet = 237,
    PermissionSetExtension = 238,
    Entitlement = 239,
    InstanceMethod = 250,
    StaticMethod = 251
  }

  /// <summary>
  /// Marked Flags, so members combine bitwise: Contains | ProceduralFlow is 3 and means both. Test
  /// membership with (value &amp; SuperEdge.Contains) != 0, because HasFlag(SuperEdge.None) is true
  /// for every value, since None is 0.
  /// </summary>
  [global::System.Flags]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::System.Serializable]
  public enum SuperEdge
  {
    None = 0,
    Contains = 1,
    ProceduralFlow = 2
  }

  /// <summary>
  /// The literal is set only through the constructor and exposed read-only, while PropertyType,
  /// ElementType and SuperEdges are settable as named arguments. Named arguments that are not set
  /// keep their zero values, PropertyType.Default and SuperEdge.None. AttributeUsage allows any
  /// target but leaves AllowMultiple at its default of false, so a target carries at most one
  /// instance.
  /// </summary>
  [global::System.AttributeUsage(global::System.AttributeTargets.All)]
  [global::Microsoft.FSharp.Core.SealedAttribute()]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::System.Serializable]
  public sealed class SemanticLiteralAttribute : global::System.Attribute
  {
    /// <summary>
    /// Internal fields let same-assembly code read the values directly; the public properties read
    /// and write these same fields.
    /// </summary>
    internal string literal;
    internal PropertyType propertyType;
    internal PropertyType elementType;
    internal SuperEdge superEdges;

    public SemanticLiteralAttribute(string literal) => this.literal = literal;

    public string Literal => literal;

    public PropertyType PropertyType { get => propertyType; set => propertyType = value; }

    public PropertyType ElementType { get => elementType; set => elementType = value; }

    public SuperEdge SuperEdges { get => superEdges; set => superEdges = value; }
  }

  /// <summary>
  /// Default is 0, so it is the value any unset PropertyType field or named argument holds.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::System.Serializable]
  public enum PropertyType : byte
  {
    Default = 0,
    String = 1,
    Integer = 2,
    Array = 3,
    Boolean = 4,
    Flag = 5,
    Hint = 6,
    NonNegativeInt = 7
  }
}
