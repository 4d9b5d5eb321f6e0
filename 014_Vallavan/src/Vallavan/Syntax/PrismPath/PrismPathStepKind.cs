namespace Vallavan.Syntax.PrismPath;

/// <summary>
/// The kind of one step of a prism path. Its URI name is the member name in lower case, "runtime"
/// for Lambda (<see cref="Typex_PrismPathStepKind.GetName"/>).
/// </summary>
/// <remarks>
/// Two groups of values are fixed by readers that cast integers:
/// 1..20 are the object kinds and equal the <see cref="ObjectType"/> values (008's SymbolSearch casts
/// an ObjectType to a step kind), and 30..73 are the declaration kinds that 013's
/// NodeKind.OfLabel casts from integers (Procedure = 32, Field = 35, Modify = 36, Control = 52, ...).
/// The remaining members take the free values.
/// </remarks>
public enum PrismPathStepKind
{
    Table = 1,
    TableExtension = 2,
    Page = 3,
    PageExtension = 4,
    Report = 5,
    ReportExtension = 6,
    Codeunit = 7,
    XmlPort = 8,
    Query = 9,
    ControlAddIn = 10,
    Enum = 11,
    EnumExtension = 12,
    PageCustomization = 13,
    Profile = 14,
    ProfileExtension = 15,
    DotNet = 16,
    Interface = 17,
    PermissionSet = 18,
    PermissionSetExtension = 19,
    Entitlement = 20,

    /// <summary>A built-in data type (prism:datatype/Database/...); valid only as the first step.</summary>
    DataType = 21,
    /// <summary>The 1-based overload index of the procedure named by the previous step; its value is an index.</summary>
    Overload = 22,
    Method = 23,
    StaticMethod = 24,
    InstanceMethod = 25,
    SystemField = 26,
    Area = 27,
    Group = 28,
    Element = 29,

    Variable = 30,
    Parameter = 31,
    Procedure = 32,
    Event = 33,
    Trigger = 34,
    Field = 35,
    Modify = 36,
    Key = 37,
    FieldGroup = 38,
    Property = 39,
    RequestPage = 40,
    DataItem = 41,
    Column = 42,
    Layout = 43,
    Label = 44,
    Filter = 45,
    TableElement = 46,
    TextElement = 47,
    TextAttribute = 48,
    FieldElement = 49,
    FieldAttribute = 50,
    Attribute = 51,
    Control = 52,
    Action = 53,
    View = 54,
    EnumValue = 55,
    DotNetAssembly = 56,
    DotNetType = 57,
    Add = 58,
    AddFirst = 59,
    AddLast = 60,
    AddBefore = 61,
    AddAfter = 62,
    MoveFirst = 63,
    MoveLast = 64,
    MoveBefore = 65,
    MoveAfter = 66,
    AnalysisView = 67,
    Instantiation = 68,
    Eval = 69,
    Throw = 70,
    ReturnValue = 71,
    Annotation = 72,
    Permission = 73,
    /// <summary>A runtime dispatch below a code node (URI name "runtime"); its value is the dispatched name.</summary>
    Lambda = 74,
}
