/*
 * Defines every label an edge in the code graph can carry; ICodeGraphWriter.StartWriteEdge takes
 * one of these members for each edge. Each member has an explicit integer value and a
 * SemanticLiteral attribute that gives it a camelCase string. Most structural labels also set
 * SuperEdges to SuperEdge.Contains, while the flow, typing and dependency labels near the end set
 * no super edge. The values skip many numbers, so code must not treat them as a dense range from
 * zero.
 */
namespace Vallavan.Graph {

public enum EdgeLabel {

    /// <summary>
    /// NextStatement has value 0, so default(EdgeLabel) and any uninitialized EdgeLabel field read
    /// as NextStatement. Its attribute sets no SuperEdges.
    /// </summary>
    [SemanticLiteral("nextStmt")]
    NextStatement = 0,
    /// <summary>
    /// From Left down to Dispatcher, every label sets SuperEdges = SuperEdge.Contains. Value 1 is
    /// skipped, so casting 1 to EdgeLabel gives a value that no named member has.
    /// </summary>
    [SemanticLiteral("left", SuperEdges = SuperEdge.Contains)]
    Left = 2,
    [SemanticLiteral("right", SuperEdges = SuperEdge.Contains)]
    Right = 3,
    [SemanticLiteral("variable", SuperEdges = SuperEdge.Contains)]
    Variable = 4,
    [SemanticLiteral("trigger", SuperEdges = SuperEdge.Contains)]
    Trigger = 5,
    [SemanticLiteral("condition", SuperEdges = SuperEdge.Contains)]
    Condition = 6,
    [SemanticLiteral("then", SuperEdges = SuperEdge.Contains)]
    Then = 7,
    [SemanticLiteral("else", SuperEdges = SuperEdge.Contains)]
    Else = 8,
    [SemanticLiteral("expression", SuperEdges = SuperEdge.Contains)]
    Expression = 9,
    [SemanticLiteral("case", SuperEdges = SuperEdge.Contains)]
    Case = 10,
    /// <summary>
    /// Statement is 12, so 11 has no member; the gaps continue later, for example at 16, 21 and 24
    /// to 27.
    /// </summary>
    [SemanticLiteral("statement", SuperEdges = SuperEdge.Contains)]
    Statement = 12,
    [SemanticLiteral("start", SuperEdges = SuperEdge.Contains)]
    Start = 13,
    [SemanticLiteral("end", SuperEdges = SuperEdge.Contains)]
    End = 14,
    [SemanticLiteral("in", SuperEdges = SuperEdge.Contains)]
    In = 15,
    [SemanticLiteral("array", SuperEdges = SuperEdge.Contains)]
    Array = 17,
    [SemanticLiteral("arrayIndex", SuperEdges = SuperEdge.Contains)]
    ArrayIndex = 18,
    [SemanticLiteral("element", SuperEdges = SuperEdge.Contains)]
    Element = 19,
    [SemanticLiteral("listElement", SuperEdges = SuperEdge.Contains)]
    ListElement = 20,
    [SemanticLiteral("procedure", SuperEdges = SuperEdge.Contains)]
    Procedure = 22,
    [SemanticLiteral("event", SuperEdges = SuperEdge.Contains)]
    Event = 23,
    [SemanticLiteral("formalParameter", SuperEdges = SuperEdge.Contains)]
    FormalParameter = 28,
    [SemanticLiteral("actualParameter", SuperEdges = SuperEdge.Contains)]
    ActualParameter = 29,
    [SemanticLiteral("property", SuperEdges = SuperEdge.Contains)]
    Property = 30,
    [SemanticLiteral("value", SuperEdges = SuperEdge.Contains)]
    Value = 31,
    [SemanticLiteral("permission", SuperEdges = SuperEdge.Contains)]
    Permission = 32,
    [SemanticLiteral("returnVariable", SuperEdges = SuperEdge.Contains)]
    ReturnVariable = 33,
    [SemanticLiteral("annotation", SuperEdges = SuperEdge.Contains)]
    Annotation = 34,
    [SemanticLiteral("field", SuperEdges = SuperEdge.Contains)]
    Field = 35,
    [SemanticLiteral("multiLanguage", SuperEdges = SuperEdge.Contains)]
    MultiLanguage = 36,
    /// <summary>
    /// TableRelation jumps from 36 to 40; the numbers are fixed in the source, so a new member
    /// placed in a gap leaves every existing value unchanged.
    /// </summary>
    [SemanticLiteral("tableRelation", SuperEdges = SuperEdge.Contains)]
    TableRelation = 40,
    [SemanticLiteral("tableRelationIdentifier", SuperEdges = SuperEdge.Contains)]
    TableRelationIdentifier = 41,
    [SemanticLiteral("key", SuperEdges = SuperEdge.Contains)]
    Key = 43,
    [SemanticLiteral("fieldGroup", SuperEdges = SuperEdge.Contains)]
    FieldGroup = 44,
    [SemanticLiteral("filter", SuperEdges = SuperEdge.Contains)]
    Filter = 45,
    [SemanticLiteral("fieldModification", SuperEdges = SuperEdge.Contains)]
    FieldModification = 47,
    [SemanticLiteral("fieldGroupModification", SuperEdges = SuperEdge.Contains)]
    FieldGroupModification = 48,
    [SemanticLiteral("modifies", SuperEdges = SuperEdge.Contains)]
    Modifies = 49,
    [SemanticLiteral("control", SuperEdges = SuperEdge.Contains)]
    Control = 50,
    [SemanticLiteral("action", SuperEdges = SuperEdge.Contains)]
    Action = 51,
    [SemanticLiteral("area", SuperEdges = SuperEdge.Contains)]
    Area = 52,
    [SemanticLiteral("areas", SuperEdges = SuperEdge.Contains)]
    Areas = 53,
    [SemanticLiteral("reference", SuperEdges = SuperEdge.Contains)]
    Reference = 54,
    [SemanticLiteral("anchor", SuperEdges = SuperEdge.Contains)]
    Anchor = 55,
    [SemanticLiteral("controls", SuperEdges = SuperEdge.Contains)]
    Controls = 56,
    [SemanticLiteral("layout", SuperEdges = SuperEdge.Contains)]
    Layout = 58,
    [SemanticLiteral("controlChange", SuperEdges = SuperEdge.Contains)]
    ControlChange = 59,
    [SemanticLiteral("actions", SuperEdges = SuperEdge.Contains)]
    Actions = 61,
    [SemanticLiteral("view", SuperEdges = SuperEdge.Contains)]
    View = 62,
    [SemanticLiteral("views", SuperEdges = SuperEdge.Contains)]
    Views = 63,
    [SemanticLiteral("analysisView", SuperEdges = SuperEdge.Contains)]
    AnalysisView = 64,
    [SemanticLiteral("analysisViews", SuperEdges = SuperEdge.Contains)]
    AnalysisViews = 65,
    /// <summary>
    /// ContainsObject uses the same literal style as the others; its "containsObject" literal is a
    /// separate string from the "contains" literal on Contains.
    /// </summary>
    [SemanticLiteral("containsObject", SuperEdges = SuperEdge.Contains)]
    ContainsObject = 66,
    [SemanticLiteral("actionChange", SuperEdges = SuperEdge.Contains)]
    ActionChange = 67,
    [SemanticLiteral("viewChange", SuperEdges = SuperEdge.Contains)]
    ViewChange = 69,
    [SemanticLiteral("analysisViewChange", SuperEdges = SuperEdge.Contains)]
    AnalysisViewChange = 70,
    [SemanticLiteral("elements", SuperEdges = SuperEdge.Contains)]
    Elements = 71,
    [SemanticLiteral("label", SuperEdges = SuperEdge.Contains)]
    Label = 72,
    [SemanticLiteral("dataSet", SuperEdges = SuperEdge.Contains)]
    DataSet = 73,
    [SemanticLiteral("requestPage", SuperEdges = SuperEdge.Contains)]
    RequestPage = 74,
    [SemanticLiteral("rendering", SuperEdges = SuperEdge.Contains)]
    Rendering = 75,
    [SemanticLiteral("labels", SuperEdges = SuperEdge.Contains)]
    Labels = 76,
    [SemanticLiteral("column", SuperEdges = SuperEdge.Contains)]
    Column = 77,
    [SemanticLiteral("dataItem", SuperEdges = SuperEdge.Contains)]
    DataItem = 78,
    [SemanticLiteral("dataSetChange", SuperEdges = SuperEdge.Contains)]
    DataSetChange = 79,
    [SemanticLiteral("node", SuperEdges = SuperEdge.Contains)]
    Node = 80,
    [SemanticLiteral("schema", SuperEdges = SuperEdge.Contains)]
    Schema = 82,
    [SemanticLiteral("enumValue", SuperEdges = SuperEdge.Contains)]
    EnumValue = 83,
    [SemanticLiteral("dotNetType", SuperEdges = SuperEdge.Contains)]
    DotNetType = 84,
    [SemanticLiteral("dotNetAssembly", SuperEdges = SuperEdge.Contains)]
    DotNetAssembly = 85,
    [SemanticLiteral("dispatcher", SuperEdges = SuperEdge.Contains)]
    Dispatcher = 90,
    /// <summary>
    /// Contains is the label the other labels name as their super edge, and it sets no SuperEdges
    /// itself.
    /// </summary>
    [SemanticLiteral("contains")]
    Contains = 91,
    /// <summary>
    /// FlowAndProceduralFlow, ProceduralFlow and the labels from Type to Customizes set no
    /// SuperEdges.
    /// </summary>
    [SemanticLiteral("flowAndProceduralFlow")]
    FlowAndProceduralFlow = 92,
    [SemanticLiteral("proceduralFlow")]
    ProceduralFlow = 93,
    /// <summary>
    /// Type starts a new block at 101, after a gap from 93.
    /// </summary>
    [SemanticLiteral("type")]
    Type = 101,
    [SemanticLiteral("keyType")]
    KeyType = 102,
    [SemanticLiteral("valueType")]
    ValueType = 103,
    [SemanticLiteral("elementType")]
    ElementType = 104,
    [SemanticLiteral("table")]
    Table = 105,
    [SemanticLiteral("object")]
    Object = 106,
    [SemanticLiteral("interface")]
    Interface = 107,
    [SemanticLiteral("implementation")]
    Implementation = 108,
    [SemanticLiteral("dependency")]
    Dependency = 110,
    [SemanticLiteral("declaration")]
    Declaration = 111,
    [SemanticLiteral("implements")]
    Implements = 112,
    [SemanticLiteral("extends")]
    Extends = 113,
    [SemanticLiteral("customizes")]
    Customizes = 114,
    /// <summary>
    /// InstanceMethod and StaticMethod set SuperEdges = SuperEdge.Contains, unlike the labels on
    /// either side of them in this block.
    /// </summary>
    [SemanticLiteral("instanceMethod", SuperEdges = SuperEdge.Contains)]
    InstanceMethod = 121,
    [SemanticLiteral("staticMethod", SuperEdges = SuperEdge.Contains)]
    StaticMethod = 122,
    /// <summary>
    /// Scope, Flow, TableAccess and DatabaseTriggerEvent set no SuperEdges.
    /// </summary>
    [SemanticLiteral("scope")]
    Scope = 123,
    [SemanticLiteral("flow")]
    Flow = 124,
    [SemanticLiteral("tableAccess")]
    TableAccess = 125,
    /// <summary>
    /// DatabaseTriggerEvent has the largest value, 126.
    /// </summary>
    [SemanticLiteral("databaseTriggerEvent")]
    DatabaseTriggerEvent = 126

}

}
