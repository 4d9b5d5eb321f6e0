/*
 * Holds the grammar as one verbatim string constant that LalrTables reads line by line. A
 * precedence line raises the level, each rule or "|" line becomes the next production number, and
 * a %family line becomes several consecutive productions, one per member. Inserting, removing or
 * moving any alternative, or changing a family's membership, renumbers every later production.
 */
namespace ParserRuntime
{
    /// <summary>
    /// The AL grammar of Vallavan.Syntax.Parser, one production a line in production order (the order of
    /// Parser.prodIdxToNonTerminal and of the reduction actions in Parser.ActionTableFactory), from which
    /// LalrTables builds the parse tables at start-up. "Name: symbols" opens a nonterminal's rules and
    /// "| symbols" adds one; T_ names are the tokens of Parser.token; %empty is an empty right-hand side;
    /// %family expands to one rule per token of the identifier family of that name
    /// (Vallavan.ALLexYacc.Generated.KeywordsByIdentifierKind); %left/%right/%nonassoc lines give operator precedences,
    /// lowest first, and %prec gives a rule the precedence of a name.
    /// </summary>
    internal static class ParserGrammar
    {
        /// <summary>
        /// Precedence traces: T_PLUS is level 4 %left (17) and T_MULT level 5 %left (21). So in
        /// "Exp T_PLUS Exp" with T_MULT ahead 4 &lt; 5 keeps the shift, while with T_PLUS ahead the
        /// equal level and %left reduce. UnaryExp takes UNARY (level 6), so a leading T_MINUS
        /// reduces before T_PLUS but shifts T_DOT (level 7). Equal %nonassoc comparisons chained
        /// become errors. Neither T_THEN nor T_ELSE has a precedence, so the if/else clash is
        /// counted and T_ELSE is shifted onto the nearest T_IF. Production 0 must remain
        /// "_startstart: start", the augmented start.
        /// </summary>
        internal const string Text = @"
%right T_QUESTIONMARK T_COLON
%nonassoc T_EQUAL T_NOTEQUAL T_LT T_GT T_LE T_GE T_IN T_IS T_AS
%left T_DOTDOT
%left T_PLUS T_MINUS T_OR T_XOR T_BAR
%left T_MULT T_FSLASH T_DIV T_MOD T_AND T_AMPERSAND
%right T_NOT UNARY
%left T_DOT T_COLONCOLON T_LBRACK

_startstart: start
CompilationUnit: NamespaceDeclaration UsingDirectives AlObjects
  | UsingDirectives AlObjects
  | AlObjects
NamespaceDeclaration: T_NAMESPACE QualifiedName T_SEMICOLON
UsingDirective: T_USING QualifiedName T_SEMICOLON
UsingDirectives: %empty
  | UsingDirective UsingDirectives
AlObjects: %empty
  | AlObject AlObjects
TableHeader: T_TABLE T_INT AnyIdentifier
TableExtensionHeader: T_TABLEEXTENSION T_INT AnyIdentifier T_EXTENDS Reference
CodeunitHeader: T_CODEUNIT T_INT AnyIdentifier ImplementsOpt
InterfaceHeader: T_INTERFACE AnyIdentifier ExtendsInterfacesOpt
ImplementsOpt: %empty
  | T_IMPLEMENTS ReferenceCommaList
ExtendsInterfacesOpt: %empty
  | T_EXTENDS ReferenceCommaList
PageHeader: T_PAGE T_INT AnyIdentifier
PageExtensionHeader: T_PAGEEXTENSION T_INT AnyIdentifier T_EXTENDS Reference
PageCustomizationHeader: T_PAGECUSTOMIZATION AnyIdentifier T_CUSTOMIZES Reference
ReportHeader: T_REPORT T_INT AnyIdentifier
ReportExtensionHeader: T_REPORTEXTENSION T_INT AnyIdentifier T_EXTENDS Reference
QueryHeader: T_QUERY T_INT AnyIdentifier
XmlPortHeader: T_XMLPORT T_INT AnyIdentifier
EnumHeader: T_ENUM T_INT AnyIdentifier ImplementsOpt
EnumExtensionHeader: T_ENUMEXTENSION T_INT AnyIdentifier T_EXTENDS Reference
ProfileHeader: T_PROFILE AnyIdentifier
ProfileExtensionHeader: T_PROFILEEXTENSION AnyIdentifier T_EXTENDS Reference
PermissionSetHeader: T_PERMISSIONSET T_INT AnyIdentifier
PermissionSetExtensionHeader: T_PERMISSIONSETEXTENSION T_INT AnyIdentifier T_EXTENDS Reference
EntitlementHeader: T_ENTITLEMENT AnyIdentifier
ControlAddInHeader: T_CONTROLADDIN AnyIdentifier
DotNetHeader: T_DOTNET
AlObject: TableHeader T_LCURLY TableBody T_RCURLY
  | TableExtensionHeader T_LCURLY TableBody T_RCURLY
  | CodeunitHeader T_LCURLY CodeunitBody T_RCURLY
  | InterfaceHeader T_LCURLY InterfaceBody T_RCURLY
  | PageHeader T_LCURLY PageBody T_RCURLY
  | PageExtensionHeader T_LCURLY PageExtensionBody T_RCURLY
  | PageCustomizationHeader T_LCURLY PageCustomizationBody T_RCURLY
  | ReportHeader T_LCURLY ReportBody T_RCURLY
  | ReportExtensionHeader T_LCURLY ReportExtensionBody T_RCURLY
  | QueryHeader T_LCURLY QueryBody T_RCURLY
  | XmlPortHeader T_LCURLY XmlPortBody T_RCURLY
  | EnumHeader T_LCURLY EnumBody T_RCURLY
  | EnumExtensionHeader T_LCURLY EnumBody T_RCURLY
  | ProfileHeader T_LCURLY ProfileBody T_RCURLY
  | ProfileExtensionHeader T_LCURLY ProfileExtensionBody T_RCURLY
  | PermissionSetHeader T_LCURLY PermissionSetBody T_RCURLY
  | PermissionSetExtensionHeader T_LCURLY PermissionSetExtensionBody T_RCURLY
  | EntitlementHeader T_LCURLY EntitlementBody T_RCURLY
  | ControlAddInHeader T_LCURLY ControlAddInBody T_RCURLY
  | DotNetHeader T_LCURLY DotNetBody T_RCURLY
ObjectReference: T_CODEUNIT Reference
  | T_TESTPAGE Reference
  | T_REPORT Reference
  | T_XMLPORT Reference
  | T_QUERY Reference
  | T_PAGE Reference
  | T_TESTREQUESTPAGE Reference
  | T_PAGEEXTENSION Reference
Fields: %empty
  | T_FIELDS T_LCURLY FieldsSeq T_RCURLY
FieldsSeq: %empty
  | Field
  | Field FieldsSeq
Field: T_FIELD T_LPAR T_INT T_SEMICOLON AnyIdentifier T_SEMICOLON TypeDefinition T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
  | T_MODIFY T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
KeysOpt: %empty
  | T_KEYS T_LCURLY KeySeq T_RCURLY
KeySeq: %empty
  | Key
  | Key KeySeq
Key: T_KEY T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR T_LCURLY PropertySeq T_RCURLY
AnyIdentifierCommaList: %empty
  | AnyIdentifier
  | AnyIdentifier T_COMMA AnyIdentifierCommaList
FieldGroupsOpt: %empty
  | FieldGroups
FieldGroups: T_FIELDGROUPS T_LCURLY FieldGroupSeq T_RCURLY
FieldGroupSeq: %empty
  | FieldGroup
  | FieldGroup FieldGroupSeq
FieldGroup: T_FIELDGROUP T_LPAR OptFieldGroupId AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_ADDLAST T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR T_LCURLY PropertySeq T_RCURLY
OptFieldGroupId: %empty
  | T_INT T_SEMICOLON
CodeunitBody: PropertySeq Code
InterfaceBody: PropertySeq Code
TableBody: PropertySeq Fields KeysOpt FieldGroupsOpt Code
PageBody: PropertySeq PageLayoutOpt PageActionsOpt PageViewsOpt AnalysisViewsOpt Code
PageExtensionBody: PropertySeq PageExtensionLayoutOpt PageExtensionActionsOpt PageExtensionViewsOpt PageExtensionAnalysisViewsOpt Code
PageCustomizationBody: PropertySeq PageExtensionLayoutOpt PageExtensionActionsOpt PageExtensionViewsOpt PageExtensionAnalysisViewsOpt
ReportBody: PropertySeq DataSetOpt RequestPageOpt RenderingOpt LabelsOpt Code
ReportExtensionBody: PropertySeq DataSetChangesOpt RequestPageExtensionOpt RenderingOpt LabelsOpt Code
QueryBody: PropertySeq QueryElements Code
QueryElements: T_ELEMENTS T_LCURLY QueryElement T_RCURLY
QueryElement: %empty
  | AbstractQueryElement QueryElement
AbstractQueryElement: T_DATAITEM T_LPAR AnyIdentifier T_SEMICOLON Reference T_RPAR T_LCURLY PropertySeq QueryElement T_RCURLY
  | T_COLUMN T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_COLUMN T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_FILTER T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
XmlPortBody: PropertySeq XmlPortSchemaOpt RequestPageOpt Code
XmlPortSchemaOpt: %empty
  | T_SCHEMA T_LCURLY XmlPortNode T_RCURLY
XmlPortNode: %empty
  | AbstractXmlPortNode XmlPortNode
AbstractXmlPortNode: T_TABLEELEMENT T_LPAR AnyIdentifier T_SEMICOLON Reference T_RPAR T_LCURLY PropertySeq XmlPortNode Triggers T_RCURLY
  | T_TEXTELEMENT T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq XmlPortNode Triggers T_RCURLY
  | T_FIELDELEMENT T_LPAR AnyIdentifier T_SEMICOLON Exp T_RPAR T_LCURLY PropertySeq XmlPortNode Triggers T_RCURLY
  | T_TEXTATTRIBUTE T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
  | T_FIELDATTRIBUTE T_LPAR AnyIdentifier T_SEMICOLON Exp T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
EnumBody: PropertySeq EnumValueSeq
EnumValueSeq: %empty
  | EnumValue EnumValueSeq
EnumValue: T_VALUE T_LPAR T_INT T_SEMICOLON AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
ProfileBody: PropertySeq
ProfileExtensionBody: PropertySeq
PermissionSetBody: PropertySeq
PermissionSetExtensionBody: PropertySeq
EntitlementBody: PropertySeq
ControlAddInBody: PropertySeq Code
DotNetBody: PropertySeq DotNetAssemblySeq
DotNetAssemblySeq: %empty
  | DotNetAssembly DotNetAssemblySeq
DotNetAssembly: T_ASSEMBLY T_LPAR AnyIdentifier T_RPAR T_LCURLY NonTypePropertySeq DotNetTypeDeclarationSeq T_RCURLY
DotNetTypeDeclarationSeq: %empty
  | DotNetTypeDeclaration DotNetTypeDeclarationSeq
DotNetTypeDeclaration: T_TYPE T_LPAR Exp DotNetTypeAliasOpt T_RPAR T_LCURLY PropertySeq T_RCURLY
DotNetIdentifier: Exp
DotNetTypeAliasOpt: T_SEMICOLON AnyIdentifier
  | %empty
DataSetOpt: %empty
  | T_DATASET T_LCURLY ReportDataItemsSeq T_RCURLY
ReportDataItemsSeq: %empty
  | ReportDataItems ReportDataItemsSeq
ReportDataItems: ReportDataItem
ReportDataItem: T_DATAITEM T_LPAR AnyIdentifier T_SEMICOLON Reference T_RPAR T_LCURLY PropertySeq ReportDataItemElementSeq Triggers T_RCURLY
ReportColumn: T_COLUMN T_LPAR AnyIdentifier T_SEMICOLON Exp T_RPAR T_LCURLY PropertySeq T_RCURLY
ReportDataItemElementSeq: %empty
  | ReportDataItemElement ReportDataItemElementSeq
ReportDataItemElement: ReportElement
ReportElement: ReportColumn
  | ReportDataItem
RequestPageOpt: %empty
  | T_REQUESTPAGE T_LCURLY PropertySeq PageLayoutOpt PageActionsOpt Code T_RCURLY
RenderingOpt: %empty
  | T_RENDERING T_LCURLY ReportLayoutSeq T_RCURLY
ReportLayoutSeq: %empty
  | ReportLayout ReportLayoutSeq
ReportLayout: T_LAYOUT T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
LabelsOpt: %empty
  | T_LABELS T_LCURLY ReportLabelSeq T_RCURLY
ReportLabelSeq: %empty
  | ReportLabel ReportLabelSeq
ReportLabel: T_LABEL T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierEqualsStringCommaList T_RPAR
  | CodeIdentifier T_EQUAL T_STRING T_SEMICOLON
  | CodeIdentifier T_EQUAL T_STRING T_COMMA PropertyCommaSepList T_SEMICOLON
DataSetChangesOpt: %empty
  | T_DATASET T_LCURLY DataSetChangeSeq T_RCURLY
DataSetChangeSeq: %empty
  | DataSetChange DataSetChangeSeq
DataSetChange: ConcreteDataSetChange
ConcreteDataSetChange: T_ADD T_LPAR AnyIdentifier T_RPAR T_LCURLY ReportColumns T_RCURLY
  | T_ADDAFTER T_LPAR AnyIdentifier T_RPAR T_LCURLY ReportDataItemsSeq T_RCURLY
  | T_ADDBEFORE T_LPAR AnyIdentifier T_RPAR T_LCURLY ReportDataItemsSeq T_RCURLY
  | T_ADDLAST T_LPAR AnyIdentifier T_RPAR T_LCURLY ReportDataItemsSeq T_RCURLY
  | T_ADDFIRST T_LPAR AnyIdentifier T_RPAR T_LCURLY ReportDataItemsSeq T_RCURLY
  | T_MODIFY T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
ReportColumns: %empty
  | ReportColumn ReportColumns
RequestPageExtensionOpt: %empty
  | T_REQUESTPAGE T_LCURLY PropertySeq PageExtensionLayoutOpt PageExtensionActionsOpt Code T_RCURLY
PageExtensionLayoutOpt: %empty
  | T_LAYOUT T_LCURLY ControlChangeSeq T_RCURLY
ControlChangeSeq: %empty
  | ControlChange ControlChangeSeq
ControlChange: ConcreteControlChange
ConcreteControlChange: T_ADDAFTER T_LPAR AnyIdentifier T_RPAR T_LCURLY PageControlSeq T_RCURLY
  | T_ADDBEFORE T_LPAR AnyIdentifier T_RPAR T_LCURLY PageControlSeq T_RCURLY
  | T_ADDLAST T_LPAR AnyIdentifier T_RPAR T_LCURLY PageControlSeq T_RCURLY
  | T_ADDFIRST T_LPAR AnyIdentifier T_RPAR T_LCURLY PageControlSeq T_RCURLY
  | T_MODIFY T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
  | T_MOVEAFTER T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVEBEFORE T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVEFIRST T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVELAST T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
PageExtensionActionsOpt: %empty
  | T_ACTIONS T_LCURLY ActionChangeSeq T_RCURLY
ActionChangeSeq: %empty
  | ActionChange ActionChangeSeq
ActionChange: ConcreteActionChange
ConcreteActionChange: T_ADDAFTER T_LPAR AnyIdentifier T_RPAR T_LCURLY PageActionSeq T_RCURLY
  | T_ADDBEFORE T_LPAR AnyIdentifier T_RPAR T_LCURLY PageActionSeq T_RCURLY
  | T_ADDLAST T_LPAR AnyIdentifier T_RPAR T_LCURLY PageActionSeq T_RCURLY
  | T_ADDFIRST T_LPAR AnyIdentifier T_RPAR T_LCURLY PageActionSeq T_RCURLY
  | T_MODIFY T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
  | T_MOVEAFTER T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVEBEFORE T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVEFIRST T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVELAST T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
PageLayoutOpt: %empty
  | T_LAYOUT T_LCURLY PageControlAreaSeq T_RCURLY
PageControlAreaSeq: %empty
  | PageControlArea PageControlAreaSeq
PageControlArea: T_AREA T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq PageControlSeq T_RCURLY
PageControlSeq: %empty
  | PageControl PageControlSeq
PageControl: ConcretePageControl
ConcretePageControl: T_LABEL T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_FIELD T_LPAR AnyIdentifier T_SEMICOLON Exp T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
  | T_CHARTPART T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_SYSTEMPART T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_PART T_LPAR AnyIdentifier T_SEMICOLON Reference T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_USERCONTROL T_LPAR AnyIdentifier T_SEMICOLON Reference T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
  | T_CUEGROUP T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq PageControlSeq PageGroupActions T_RCURLY
  | T_FIXED T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq PageControlSeq T_RCURLY
  | T_GRID T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq PageControlSeq T_RCURLY
  | T_GROUP T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq PageControlSeq T_RCURLY
  | T_REPEATER T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq PageControlSeq T_RCURLY
PageGroupActions: %empty
  | T_ACTIONS T_LCURLY PageActionSeq T_RCURLY
PageActionsOpt: %empty
  | T_ACTIONS T_LCURLY PageActionAreaSeq T_RCURLY
PageActionAreaSeq: %empty
  | PageActionArea PageActionAreaSeq
PageActionArea: T_AREA T_LPAR AnyIdentifier T_RPAR T_LCURLY NonFileUploadActionPropertySeq PageActionSeq T_RCURLY
PageActionSeq: %empty
  | PageAction PageActionSeq
PageAction: ConcretePageAction
ConcretePageAction: T_ACTION T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
  | T_SEPARATOR T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_GROUP T_LPAR AnyIdentifier T_RPAR T_LCURLY NonFileUploadActionPropertySeq PageActionSeq T_RCURLY
  | T_ACTIONREF T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_CUSTOMACTION T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_SYSTEMACTION T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
  | T_FILEUPLOADACTION T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq Triggers T_RCURLY
PageViewsOpt: %empty
  | T_VIEWS T_LCURLY PageViewList T_RCURLY
PageViewList: %empty
  | PageView PageViewList
PageView: T_VIEW T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq PageExtensionLayoutOpt T_RCURLY
AnalysisViewsOpt: %empty
  | T_ANALYSISVIEWS T_LCURLY AnalysisViewList T_RCURLY
AnalysisViewList: %empty
  | AnalysisView AnalysisViewList
AnalysisView: T_ANALYSISVIEW T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
PageExtensionViewsOpt: %empty
  | T_VIEWS T_LCURLY ViewChangeSeq T_RCURLY
ViewChangeSeq: %empty
  | ViewChange ViewChangeSeq
ViewChange: ConcreteViewChange
ConcreteViewChange: T_ADDAFTER T_LPAR AnyIdentifier T_RPAR T_LCURLY PageViewList T_RCURLY
  | T_ADDBEFORE T_LPAR AnyIdentifier T_RPAR T_LCURLY PageViewList T_RCURLY
  | T_ADDLAST T_LCURLY PageViewList T_RCURLY
  | T_ADDFIRST T_LCURLY PageViewList T_RCURLY
  | T_MODIFY T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_MOVEAFTER T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVEBEFORE T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVEFIRST T_LPAR AnyIdentifierCommaList T_RPAR
  | T_MOVELAST T_LPAR AnyIdentifierCommaList T_RPAR
PageExtensionAnalysisViewsOpt: %empty
  | T_ANALYSISVIEWS T_LCURLY AnalysisViewChangeList T_RCURLY
AnalysisViewChangeList: %empty
  | AnalysisViewChange AnalysisViewChangeList
AnalysisViewChange: T_ADDAFTER T_LPAR AnyIdentifier T_RPAR T_LCURLY AnalysisViewList T_RCURLY
  | T_ADDBEFORE T_LPAR AnyIdentifier T_RPAR T_LCURLY AnalysisViewList T_RCURLY
  | T_ADDLAST T_LCURLY AnalysisViewList T_RCURLY
  | T_ADDFIRST T_LCURLY AnalysisViewList T_RCURLY
  | T_MODIFY T_LPAR AnyIdentifier T_RPAR T_LCURLY PropertySeq T_RCURLY
  | T_MOVEAFTER T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVEBEFORE T_LPAR AnyIdentifier T_SEMICOLON AnyIdentifierCommaList T_RPAR
  | T_MOVEFIRST T_LPAR AnyIdentifierCommaList T_RPAR
  | T_MOVELAST T_LPAR AnyIdentifierCommaList T_RPAR
Code: Members
Members: %empty
  | Member Members
Member: MemberVariableDeclarations
  | Procedure
  | Event
  | Trigger
DeclarationIdentifierCommaList: DeclarationIdentifier
  | DeclarationIdentifier T_COMMA DeclarationIdentifierCommaList
MemberVariableDeclarations: T_VAR MemberVariableDeclSeq
  | T_PROTECTED T_VAR MemberVariableDeclSeq
  | T_PROTECTED T_PROCEDURE AnyIdentifier T_LPAR ParameterDeclSeq T_RPAR ReturnTypeOpt SemicolonOpt ProcedureBodyOpt
MemberVariableDeclSeq: %empty
  | MemberVariableDecl MemberVariableDeclSeq
MemberVariableDecl: Annotations ProcedureScope T_PROCEDURE AnyIdentifier T_LPAR ParameterDeclSeq T_RPAR ReturnTypeOpt SemicolonOpt ProcedureBodyOpt
  | Annotations T_TRIGGER AnyIdentifier T_LPAR ParameterDeclSeq T_RPAR ReturnTypeOpt SemicolonOpt ProcedureBody
  | Annotations T_TRIGGER AnyIdentifier T_COLONCOLON AnyIdentifier T_LPAR ParameterDeclSeq T_RPAR ReturnTypeOpt SemicolonOpt ProcedureBody
  | Annotations DeclarationIdentifierCommaList T_COLON TypeDefinition T_SEMICOLON
Procedure: ProcedureHeader SemicolonOpt ProcedureBodyOpt
SemicolonOpt: %empty
  | T_SEMICOLON
ProcedureHeader: Annotations ProcedureScope T_PROCEDURE AnyIdentifier T_LPAR ParameterDeclSeq T_RPAR ReturnTypeOpt
Event: EventHeader SemicolonOpt
EventHeader: Annotations T_EVENT AnyIdentifier T_LPAR ParameterDeclSeq T_RPAR
Annotations: %empty
  | Annotation Annotations
Annotation: SimpleAnnotation
  | ComplexAnnotation
AnnotationLBrack: T_ANNOTATION_LBRACK
  | T_LBRACK
SimpleAnnotation: AnnotationLBrack AnyIdentifier T_RBRACK
ComplexAnnotation: AnnotationLBrack AnyIdentifier T_LPAR ExpSeqOpt T_RPAR T_RBRACK
ProcedureScope: %empty
  | T_LOCAL
  | T_INTERNAL
  | T_PROTECTED
Triggers: %empty
  | Trigger
  | Trigger Triggers
Trigger: Annotations T_TRIGGER AnyIdentifier T_LPAR ParameterDeclSeq T_RPAR ReturnTypeOpt SemicolonOpt ProcedureBody
  | Annotations T_TRIGGER AnyIdentifier T_COLONCOLON AnyIdentifier T_LPAR ParameterDeclSeq T_RPAR ReturnTypeOpt SemicolonOpt ProcedureBody
ProcedureBody: LocalVariableDeclarationsOpt T_BEGIN Statements T_END T_SEMICOLON
ProcedureBodyOpt: ProcedureBody
  | %empty
LocalVariableDeclarationsOpt: %empty
  | T_VAR LocalVariableDeclSeq
LocalVariableDeclarations: T_VAR LocalVariableDeclSeq
LocalVariableDeclSeq: %empty
  | LocalVariableDecl LocalVariableDeclSeq
LocalVariableDecl: Annotations DeclarationIdentifierCommaList T_COLON TypeDefinition T_SEMICOLON
ParameterDeclSeq: %empty
  | ParameterDecl
  | ParameterDecl T_SEMICOLON ParameterDeclSeq
ParameterEvaluationDeclarationIdentifierCommaList: ParameterEvaluation DeclarationIdentifier
  | ParameterEvaluation DeclarationIdentifier T_COMMA ParameterEvaluationDeclarationIdentifierCommaList
ParameterDecl: ParameterEvaluationDeclarationIdentifierCommaList T_COLON TypeDefinition
ParameterEvaluation: %empty
  | T_VAR
ReturnTypeOpt: %empty
  | T_COLON TypeDefinition
  | DeclarationIdentifier T_COLON TypeDefinition
TypeDefinition: T_RECORD Reference TemporaryOrNothing
  | T_CODEUNIT Reference
  | T_PAGE Reference
  | T_TESTPAGE Reference
  | T_TESTREQUESTPAGE Reference
  | T_REPORT Reference
  | T_XMLPORT Reference
  | T_QUERY Reference
  | T_DOTNET QualifiedName
  | T_ENUM Reference
  | T_INTERFACE Reference
  | T_CONTROLADDIN Reference
  | T_OPTION OptionalOptionTypeValueIdentifierCommaList
  | T_TEXTCONST AnyIdentifierEqualsStringCommaList
  | T_ARRAY T_LBRACK IntCommaList T_RBRACK T_OF TypeDefinition
  | T_LABEL T_STRING
  | T_LABEL T_STRING T_COMMA PropertyCommaSepList
  | T_ID T_LBRACK T_INT T_RBRACK
  | T_ID T_OF T_LBRACK TypeDefinitions T_RBRACK
  | SimpleTypeIdentifier
TemporaryOrNothing: %empty
  | T_TEMPORARY
StringCommaList: %empty
  | T_STRING
  | T_STRING T_COMMA StringCommaList
PropertyCommaSepList: %empty
  | Property
  | Property T_COMMA PropertyCommaSepList
OptionalOptionTypeValueIdentifier: %empty
  | OptionTypeValueIdentifier
OptionalOptionTypeValueIdentifierCommaList: OptionalOptionTypeValueIdentifier
  | OptionalOptionTypeValueIdentifier T_COMMA OptionalOptionTypeValueIdentifierCommaList
OptionalOptionPropertyValueIdentifier: %empty
  | AnyIdentifier
OptionalOptionPropertyValueIdentifierCommaList: OptionalOptionPropertyValueIdentifier
  | OptionalOptionPropertyValueIdentifier T_COMMA OptionalOptionPropertyValueIdentifierCommaList
AnyIdentifierEqualsStringCommaList: %empty
  | AnyIdentifierEqualsString
  | AnyIdentifierEqualsString T_COMMA AnyIdentifierEqualsStringCommaList
AnyIdentifierEqualsString: AnyIdentifier T_EQUAL T_STRING
  | T_STRING
QualifiedNameEqualsQualifiedNameCommaList: %empty
  | QualifiedNameEqualsQualifiedName
  | QualifiedNameEqualsQualifiedName T_COMMA QualifiedNameEqualsQualifiedNameCommaList
QualifiedNameEqualsQualifiedName: QualifiedName T_EQUAL QualifiedName
IntCommaList: %empty
  | T_INT
  | T_INT T_COMMA IntCommaList
FiltersPropertyValue: T_WHERE T_LPAR ConditionCommaList T_RPAR
QualifiedName: AnyIdentifier
  | AnyIdentifier T_DOT QualifiedName
Reference: T_INT
  | QualifiedName
ReferenceCommaList: Reference
  | Reference T_COMMA ReferenceCommaList
ReferenceCommaListOrEmpty: %empty
  | Reference
  | Reference T_COMMA ReferenceCommaListOrEmpty
TypeDefinitions: %empty
  | TypeDefinition
  | TypeDefinition T_COMMA TypeDefinitions
Properties: T_LCURLY PropertySeq T_RCURLY
PropertySeq: %empty
  | Property
  | Property T_SEMICOLON PropertySeq
  | T_SEMICOLON PropertySeq
Property: NonTypeProperty
  | T_TYPE T_EQUAL AnyIdentifier
NonTypeProperty: NonTypeNonFileUploadActionProperty
  | T_FILEUPLOADACTION T_EQUAL AnyIdentifier
NonTypePropertySeq: %empty
  | NonTypeProperty
  | NonTypeProperty T_SEMICOLON NonTypePropertySeq
  | T_SEMICOLON NonTypePropertySeq
NonFileUploadActionProperty: NonTypeNonFileUploadActionProperty
  | T_TYPE T_EQUAL AnyIdentifier
NonFileUploadActionPropertySeq: %empty
  | NonFileUploadActionProperty
  | NonFileUploadActionProperty T_SEMICOLON NonFileUploadActionPropertySeq
  | T_SEMICOLON NonFileUploadActionPropertySeq
NonTypeNonFileUploadActionProperty: BooleanPropertyIdentifier T_EQUAL BooleanLiteral
  | T_PROPERTYTYPE_CALCFORMULA T_EQUAL CalcFormula
  | T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION T_EQUAL Exp
  | T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS T_EQUAL LiteralPropertyValueCommaList
  | T_PROPERTYTYPE_COMMASEPARATEDFIELDS T_EQUAL AnyIdentifierCommaList
  | T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS T_EQUAL QualifiedNameEqualsQualifiedNameCommaList
  | T_PROPERTYTYPE_COMMASEPARATEDREFERENCES T_EQUAL ReferenceCommaListOrEmpty
  | T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST T_EQUAL AnyIdentifierEqualsStringCommaList
  | T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL T_EQUAL LiteralPropertyValueCommaList
  | T_PROPERTYTYPE_COMMASEPARATEDSTRINGS T_EQUAL StringCommaList
  | T_PROPERTYTYPE_DATAITEMLINK T_EQUAL ConditionCommaList
  | T_PROPERTYTYPE_DECIMALPLACES T_EQUAL DecimalPlaces
  | T_PROPERTYTYPE_ENUMLITERAL T_EQUAL AnyIdentifier
  | T_PROPERTYTYPE_FILTERS T_EQUAL FiltersPropertyValue
  | T_PROPERTYTYPE_IMAGE T_EQUAL AnyIdentifier
  | T_PROPERTYTYPE_INT32LITERAL T_EQUAL T_INT
  | T_PROPERTYTYPE_INT32LITERAL T_EQUAL T_MINUS T_INT
  | T_PROPERTYTYPE_INTEGEREXPRESSION T_EQUAL Exp
  | T_PROPERTYTYPE_LABEL T_EQUAL T_STRING
  | T_PROPERTYTYPE_LABEL T_EQUAL T_STRING T_COMMA PropertyCommaSepList
  | T_PROPERTYTYPE_LABELORENUMLITERAL T_EQUAL T_STRING
  | T_PROPERTYTYPE_LABELORENUMLITERAL T_EQUAL T_STRING T_COMMA PropertyCommaSepList
  | T_PROPERTYTYPE_LABELORENUMLITERAL T_EQUAL AnyIdentifier
  | T_PROPERTYTYPE_LITERAL T_EQUAL LiteralPropertyValue
  | T_PROPERTYTYPE_LITERALORENUMLITERAL T_EQUAL LiteralPropertyValue
  | T_PROPERTYTYPE_MEMBERREFERENCE T_EQUAL AnyIdentifier
  | T_PROPERTYTYPE_MULTILANGUAGE T_EQUAL AnyIdentifierEqualsStringCommaList
  | T_PROPERTYTYPE_REFERENCE T_EQUAL Reference
  | T_PROPERTYTYPE_OPTIONVALUES T_EQUAL OptionalOptionPropertyValueIdentifierCommaList
  | T_PROPERTYTYPE_ORDERBY T_EQUAL OrderByExpressionCommaList
  | T_PROPERTYTYPE_PAGEFIELDREFERENCE T_EQUAL AnyIdentifier
  | T_PROPERTYTYPE_PERMISSION T_EQUAL Permissions
  | T_PROPERTYTYPE_OBJECTREFERENCE T_EQUAL ObjectReference
  | T_PROPERTYTYPE_STRINGLITERAL T_EQUAL T_STRING
  | T_PROPERTYTYPE_STYLEEXPRESSION T_EQUAL Exp
  | T_PROPERTYTYPE_TABLEFILTER T_EQUAL ConditionCommaList
  | T_PROPERTYTYPE_TABLERELATION T_EQUAL TableRelations
  | T_PROPERTYTYPE_TABLEVIEW T_EQUAL ViewExpression
  | T_PROPERTYTYPE_TEXTEXPRESSION T_EQUAL Exp
BooleanLiteral: T_TRUE
  | T_FALSE
OrderByExpressionCommaList: OrderByExpression
  | OrderByExpression T_COMMA OrderByExpressionCommaList
OrderByExpressionCommaListOrEmpty: %empty
  | OrderByExpression
  | OrderByExpression T_COMMA OrderByExpressionCommaListOrEmpty
OrderByExpression: SortDirection T_LPAR AnyIdentifierCommaList T_RPAR
ViewExpression: Sorting OrderOpt Filters
Sorting: %empty
  | T_SORTING T_LPAR AnyIdentifierCommaList T_RPAR
OrderOpt: %empty
  | T_ORDER T_LPAR SortDirection T_RPAR
SortDirection: T_ASCENDING
  | T_DESCENDING
DecimalPlaces: T_INT T_COLON T_INT
  | T_INT T_COLON
  | T_INT
  | T_COLON T_INT
  | T_COLON
LiteralPropertyValue: LiteralExp
  | AnyIdentifier
  | AtomicFilterValue
LiteralPropertyValueCommaList: %empty
  | LiteralPropertyValue
  | LiteralPropertyValue T_COMMA LiteralPropertyValueCommaList
Permissions: %empty
  | Permission
  | Permission T_COMMA Permissions
Permission: PermissionIdentifier T_STRING T_EQUAL AnyIdentifier
  | PermissionIdentifier Reference T_EQUAL AnyIdentifier
TableRelations: TableRelation
  | TableRelation TableRelations
TableRelation: Conditions QualifiedName Filters
IfCondition: T_IF T_LPAR ConditionCommaList T_RPAR
IfConditionOrNothing: %empty
  | IfCondition
Conditions: %empty
  | IfCondition
  | T_ELSE IfConditionOrNothing
ConditionCommaList: %empty
  | Condition
  | Condition T_COMMA ConditionCommaList
Condition: AnyIdentifier T_EQUAL ConditionExpression
ConditionExpression: T_CONST T_LPAR T_RPAR
  | T_CONST T_LPAR AtomicFilterValue T_RPAR
  | T_CONST T_LPAR AnyIdentifier T_RPAR
  | T_FILTER T_LPAR FilterExpression T_RPAR
  | T_FIELD T_LPAR AnyIdentifier T_RPAR
  | T_FIELD T_LPAR T_UPPERLIMIT T_LPAR AnyIdentifier T_RPAR T_RPAR
  | T_FIELD T_LPAR T_FILTER T_LPAR AnyIdentifier T_RPAR T_RPAR
  | T_FIELD T_LPAR T_UPPERLIMIT T_LPAR T_FILTER T_LPAR AnyIdentifier T_RPAR T_RPAR T_RPAR
  | AnyIdentifier T_DOT AnyIdentifier
FilterExpression: UnaryFilterOperator AtomicFilterValue
  | UnaryFilterOperator ScopeDotExpression
  | FilterExpression CompositeBinaryFilterOperator FilterExpression
  | AtomicFilterValue SimpleBinaryFilterOperator AtomicFilterValue
  | AtomicFilterValue SimpleBinaryFilterOperator ScopeDotExpression
  | AtomicFilterValue T_DOTDOT
  | AtomicFilterValue
  | T_LPAR FilterExpression T_RPAR
  | ScopeDotExpression
  | ScopeDotExpression SimpleBinaryFilterOperator AtomicFilterValue
  | ScopeDotExpression SimpleBinaryFilterOperator ScopeDotExpression
  | ScopeDotExpression T_DOTDOT
ScopeDotExpression: AnyIdentifier T_COLONCOLON AnyIdentifier
  | ScopeDotExpression T_DOT AnyIdentifier
AtomicFilterValue: T_MINUS AnyAtomicExp
  | AnyAtomicExp
UnaryFilterOperator: T_LT
  | T_GT
  | T_LE
  | T_GE
  | T_EQUAL
  | T_NOTEQUAL
  | T_DOTDOT
CompositeBinaryFilterOperator: T_BAR
  | T_AMPERSAND
  | T_DOTDOT
SimpleBinaryFilterOperator: T_LT
  | T_GT
  | T_LE
  | T_GE
  | T_EQUAL
  | T_NOTEQUAL
  | T_DOTDOT
Filters: %empty
  | T_WHERE T_LPAR ConditionCommaList T_RPAR
CalcFormula: Negated CalcMethod T_LPAR QualifiedName Filters T_RPAR
Negated: %empty
  | T_MINUS
CalcMethod: T_EXIST
  | T_COUNT
  | T_SUM
  | T_AVERAGE
  | T_MIN
  | T_MAX
  | T_LOOKUP
DotAnyIdentifierOpt: %empty
  | T_DOT AnyIdentifier
Block: T_BEGIN Statements T_END
Statements: Statement
  | Statement T_SEMICOLON Statements
Statement: %empty
  | T_BEGIN Statements T_END
  | T_IF Exp T_THEN Statement T_ELSE Statement
  | T_IF Exp T_THEN Statement
  | T_CASE Exp T_OF CaseSeq CaseElse T_END
  | T_WHILE Exp T_DO Statement
  | T_REPEAT Statements T_UNTIL Exp
  | T_FOR Exp T_ASSIGN Exp ForDirection Exp T_DO Statement
  | T_FOREACH Exp T_IN Exp T_DO Statement
  | T_WITH Exp T_DO Statement
  | T_EXIT
  | T_EXIT T_LPAR Exp T_RPAR
  | T_BREAK
  | T_ASSERTERROR Statement
  | Exp AssignOp Exp
  | Exp
ForDirection: T_TO
  | T_DOWNTO
Case: ExpSeq T_COLON Statement
CaseSeq: %empty
  | Case
  | Case T_SEMICOLON
  | Case T_SEMICOLON CaseSeq
CaseElse: %empty
  | T_ELSE Statements
AssignOp: T_ASSIGN
  | T_PLUSEQ
  | T_MINUSEQ
  | T_MULTEQ
  | T_DIVEQ
Exp: AtomicExp
  | UnaryExp
  | BinaryExp
  | TernaryExp
  | NaryExp
  | T_LPAR Exp T_RPAR
AtomicExp: CodeIdentifier
  | LiteralExp
AnyAtomicExp: AnyIdentifier
  | LiteralExp
LiteralExp: T_BIGINT
  | T_DATE
  | T_DATETIME
  | T_FALSE
  | T_INT
  | T_REAL
  | T_STRING
  | T_TIME
  | T_TRUE
UnaryExp: T_NOT Exp %prec UNARY
  | T_PLUS Exp %prec UNARY
  | T_MINUS Exp %prec UNARY
BinaryExp: Exp T_PLUS Exp
  | Exp T_MINUS Exp
  | Exp T_MULT Exp
  | Exp T_FSLASH Exp
  | Exp T_DIV Exp
  | Exp T_MOD Exp
  | Exp T_AND Exp
  | Exp T_OR Exp
  | Exp T_XOR Exp
  | Exp T_LT Exp
  | Exp T_GT Exp
  | Exp T_EQUAL Exp
  | Exp T_LE Exp
  | Exp T_GE Exp
  | Exp T_NOTEQUAL Exp
  | Exp T_COLONCOLON AnyAtomicExp
  | Exp T_DOT AnyIdentifier
  | Exp T_DOT AnyIdentifier T_LPAR ExpSeqOpt T_RPAR
  | Exp T_DOTDOT Exp
  | Exp T_IS Exp
  | Exp T_AS Exp
TernaryExp: Exp T_QUESTIONMARK Exp T_COLON Exp
NaryExp: CodeIdentifier T_LPAR ExpSeqOpt T_RPAR
  | Exp T_LBRACK ExpSeq T_RBRACK
  | Exp T_IN T_LBRACK ExpSeqOpt T_RBRACK
ExpSeqOpt: %empty
  | ExpSeq
ExpSeq: Exp
  | Exp T_COMMA ExpSeq
SimpleTypeIdentifier: T_ID
  | T_ACTION
  | T_PROPERTYTYPE_ENUMLITERAL
  | T_PROPERTYTYPE_LITERAL
  | T_PROPERTYTYPE_BOOLEAN
PermissionIdentifier: T_SYSTEM
  | T_TABLE
  | T_TABLEDATA
  | T_PAGE
  | T_REPORT
  | T_CODEUNIT
  | T_XMLPORT
  | T_QUERY
BooleanPropertyIdentifier: T_PROPERTYTYPE_BOOLEAN
  | T_LOOKUP
DeclarationIdentifier: %family
CodeIdentifier: %family
AnyIdentifier: %family
OptionTypeValueIdentifier: %family
start: CompilationUnit T_EOF
  | Property T_EOF
  | Exp T_EOF
";
    }
}
