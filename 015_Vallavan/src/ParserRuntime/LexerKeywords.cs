/*
 * Builds the lexer's lookup tables once, on first use of the type. The main table is a
 * case-insensitive frozen map from keyword and property-name spellings to functions that turn a
 * string into a Parser.token. The other tables are a case-insensitive frozen set of reserved words
 * copied from LexerHelper, a six-item F# list of lower-case scope modifiers, and a 65536-slot
 * token array with a cursor field. The map is filled and frozen while LexerHelper.monitor is held.
 * The remaining tables are built after that lock is released. Every field except the cursor is
 * assigned in the static constructor, so the first read of any field runs that constructor to
 * completion.
 */
using System;
using System.Collections.Frozen;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace ParserRuntime;

/// <summary>
/// Holds only static state and a static constructor, with no methods; other code reads the fields
/// directly. Because the class declares an explicit static constructor, the runtime runs it once,
/// just before the first access to any field, and other threads touching the type wait until it
/// finishes. If that constructor throws, for example on a duplicate key during the map build, the
/// type stays unusable and every later access raises TypeInitializationException.
/// </summary>
internal static class LexerKeywords
{
    /// <summary>
    /// A System.Threading.Lock created as the first step of the constructor and never reassigned.
    /// The constructor itself does not acquire this lock; the map build is guarded by
    /// LexerHelper.monitor instead. As with every field here, the attribute hides it from debugger
    /// variable windows without changing its behaviour.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly System.Threading.Lock SyncLock;

    /// <summary>
    /// Maps each keyword or property name to a function of type FSharpFunc&lt;string,
    /// Parser.token&gt;; a caller looks up a spelling and calls Invoke with a string to get a token
    /// back. Keys compare with OrdinalIgnoreCase, so "begin", "Begin" and "BEGIN" all find the
    /// BEGIN entry, and "captionml" finds CaptionML. Matching is on the whole string: "BEGINS" is a
    /// miss, not a hit on BEGIN. Being frozen, the map cannot gain or lose entries after the
    /// constructor.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FrozenDictionary<string, FSharpFunc<string, Parser.token>> KeywordMap;

    /// <summary>
    /// Array of 65536 PooledToken slots, which is 2 to the 16th, allocated once by the constructor
    /// with every slot at the default value of PooledToken. The readonly modifier fixes only the
    /// array reference; the slots themselves stay writable by any code in the assembly. Valid
    /// indices run from 0 through 65535, and an index of 65536 throws IndexOutOfRangeException.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly LexerHelper.PooledToken[] TokenPool;

    /// <summary>
    /// Case-insensitive frozen set built from LexerHelper.AnnotatedMemberKeywordList after the map
    /// is complete. Contains returns true for any casing of a listed word. Source entries that
    /// differ only in case collapse into one element rather than causing an error. The set is
    /// read-only once built and holds its own items, so later changes to the source sequence do not
    /// reach it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FrozenSet<string> ReservedWords;

    /// <summary>
    /// Immutable F# list of six lower-case words, head first: procedure, local, internal,
    /// protected, trigger, event. Unlike the map and the set, an F# list carries no comparer, so a
    /// membership test against it uses whatever comparison the caller picks. For example, an
    /// ordinal test for "LOCAL" misses, while an OrdinalIgnoreCase test hits. A search walks the
    /// list from the head, so its cost grows with the six items.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpList<string> ScopeModifiers;

    /// <summary>
    /// The only field that is not readonly: a plain static int that the constructor never assigns,
    /// so it starts at zero. Other code in the assembly may read and write it. Nothing in this
    /// class ties its value to TokenPool, so any bound against the 65536-slot array has to be kept
    /// by whatever code changes it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int PoolCursor;

    /// <summary>
    /// Runs once before first use of the type and fills every readonly field in a fixed order.
    /// SyncLock comes first, then KeywordMap while holding LexerHelper.monitor, then TokenPool,
    /// ScopeModifiers and ReservedWords after that lock is released. Readonly static fields can be
    /// assigned only here, so moving any of these assignments into a method would not compile. An
    /// exception partway through leaves the fields after the failing step unassigned and the whole
    /// type unusable.
    /// </summary>
    static LexerKeywords()
    {
        // Creates a new lock object that is distinct from LexerHelper.monitor, which is the lock
        // acquired on the next line; after this assignment the field cannot be pointed at another
        // lock.
        SyncLock = new System.Threading.Lock();
        // EnterScope blocks until the current thread owns LexerHelper.monitor and returns a
        // Lock.Scope whose Dispose releases it. Holding the lock here means the map is filled
        // while no other thread is inside a region guarded by the same lock. The scope is kept in
        // a local and released in the finally block below, which has the same effect as a using
        // statement over it.
        System.Threading.Lock.Scope item = LexerHelper.monitor.EnterScope();
        // Pairs the acquire above with the release in the finally block. Whether every Add
        // succeeds or one throws, the monitor is released before the exception leaves the
        // constructor. That keeps code waiting on LexerHelper.monitor from being blocked by a type
        // initializer that failed while holding it.
        try
        {
            // A temporary mutable dictionary that stages the entries with the same
            // OrdinalIgnoreCase comparer; it is discarded once frozen. The comparer matters during
            // staging too, because Add throws ArgumentException on a key that is already present.
            // Keys that differ only in case count as the same key, so adding "Begin" after "BEGIN"
            // would fail the whole constructor. The order of the Add calls has no effect on which
            // strings match.
            System.Collections.Generic.Dictionary<string, FSharpFunc<string, Parser.token>> dictionary = new System.Collections.Generic.Dictionary<string, FSharpFunc<string, Parser.token>>(StringComparer.OrdinalIgnoreCase);
            // Keys in this first block are written in upper case, while those from APIGroup onward
            // use mixed case. With the case-insensitive comparer, the spelling affects only how
            // keys look when enumerated, not which input strings match. Each value is read from
            // the Instance member of a LexerHelper type at the moment of its Add.
            dictionary.Add("ACTION", LexerHelper.ActionTokenFactory.Instance);
            dictionary.Add("ACTIONREF", LexerHelper.ActionRefTokenFactory.Instance);
            dictionary.Add("ACTIONS", LexerHelper.ActionsTokenFactory.Instance);
            dictionary.Add("ADD", LexerHelper.AddTokenFactory.Instance);
            dictionary.Add("ADDAFTER", LexerHelper.AddAfterTokenFactory.Instance);
            dictionary.Add("ADDBEFORE", LexerHelper.AddBeforeTokenFactory.Instance);
            dictionary.Add("ADDFIRST", LexerHelper.AddFirstTokenFactory.Instance);
            dictionary.Add("ADDLAST", LexerHelper.AddLastTokenFactory.Instance);
            dictionary.Add("ANALYSISVIEW", LexerHelper.AnalysisViewTokenFactory.Instance);
            dictionary.Add("ANALYSISVIEWS", LexerHelper.AnalysisViewsTokenFactory.Instance);
            dictionary.Add("AND", LexerHelper.AndTokenFactory.Instance);
            dictionary.Add("AREA", LexerHelper.AreaTokenFactory.Instance);
            dictionary.Add("ARRAY", LexerHelper.ArrayTokenFactory.Instance);
            dictionary.Add("AS", LexerHelper.AsTokenFactory.Instance);
            dictionary.Add("ASCENDING", LexerHelper.AscendingTokenFactory.Instance);
            dictionary.Add("ASSEMBLY", LexerHelper.AssemblyTokenFactory.Instance);
            dictionary.Add("ASSERTERROR", LexerHelper.AssertErrorTokenFactory.Instance);
            dictionary.Add("AVERAGE", LexerHelper.AverageTokenFactory.Instance);
            dictionary.Add("BEGIN", LexerHelper.BeginTokenFactory.Instance);
            dictionary.Add("BREAK", LexerHelper.BreakTokenFactory.Instance);
            dictionary.Add("CASE", LexerHelper.CaseTokenFactory.Instance);
            dictionary.Add("CHARTPART", LexerHelper.CharTPartTokenFactory.Instance);
            dictionary.Add("CODEUNIT", LexerHelper.CodeUnitTokenFactory.Instance);
            dictionary.Add("COLUMN", LexerHelper.ColumnTokenFactory.Instance);
            dictionary.Add("CONST", LexerHelper.ConstTokenFactory.Instance);
            dictionary.Add("CONTROLADDIN", LexerHelper.ControlAddInTokenFactory.Instance);
            dictionary.Add("COUNT", LexerHelper.CountTokenFactory.Instance);
            dictionary.Add("CUEGROUP", LexerHelper.CueGroupTokenFactory.Instance);
            dictionary.Add("CUSTOMACTION", LexerHelper.CustomActionTokenFactory.Instance);
            dictionary.Add("CUSTOMIZES", LexerHelper.CustomizesTokenFactory.Instance);
            dictionary.Add("DATAITEM", LexerHelper.DataItemTokenFactory.Instance);
            dictionary.Add("DATASET", LexerHelper.DataSetTokenFactory.Instance);
            dictionary.Add("DESCENDING", LexerHelper.DescendingTokenFactory.Instance);
            dictionary.Add("DIV", LexerHelper.DivTokenFactory.Instance);
            dictionary.Add("DO", LexerHelper.DoTokenFactory.Instance);
            dictionary.Add("DOTNET", LexerHelper.DotnetTokenMaker.Instance);
            dictionary.Add("DOWNTO", LexerHelper.DowntoTokenMaker.Instance);
            dictionary.Add("ELEMENTS", LexerHelper.ElementsTokenMaker.Instance);
            dictionary.Add("ELSE", LexerHelper.ElseTokenMaker.Instance);
            dictionary.Add("END", LexerHelper.EndTokenMaker.Instance);
            dictionary.Add("ENTITLEMENT", LexerHelper.EntitlementTokenMaker.Instance);
            dictionary.Add("ENUM", LexerHelper.EnumTokenMaker.Instance);
            dictionary.Add("ENUMEXTENSION", LexerHelper.EnumExtensionTokenMaker.Instance);
            dictionary.Add("EVENT", LexerHelper.EventTokenMaker.Instance);
            dictionary.Add("EXIST", LexerHelper.ExistTokenMaker.Instance);
            dictionary.Add("EXIT", LexerHelper.ExitTokenMaker.Instance);
            dictionary.Add("EXTENDS", LexerHelper.ExtendsTokenMaker.Instance);
            dictionary.Add("FALSE", LexerHelper.FalseTokenMaker.Instance);
            // FIELD, FIELDATTRIBUTE, FIELDELEMENT, FIELDGROUP, FIELDGROUPS and FIELDS are six
            // separate keys. Lookup is an exact match after case folding, and the map does no
            // prefix or longest-match search of its own. Choosing FIELDGROUPS rather than stopping
            // at FIELDGROUP therefore depends on the caller passing the full word.
            dictionary.Add("FIELD", LexerHelper.FieldTokenMaker.Instance);
            dictionary.Add("FIELDATTRIBUTE", LexerHelper.FieldAttributeTokenMaker.Instance);
            dictionary.Add("FIELDELEMENT", LexerHelper.FieldElementTokenMaker.Instance);
            dictionary.Add("FIELDGROUP", LexerHelper.FieldGroupTokenMaker.Instance);
            dictionary.Add("FIELDGROUPS", LexerHelper.FieldGroupsTokenMaker.Instance);
            dictionary.Add("FIELDS", LexerHelper.FieldsTokenMaker.Instance);
            dictionary.Add("FILEUPLOADACTION", LexerHelper.FileUploadActionTokenMaker.Instance);
            dictionary.Add("FILTER", LexerHelper.FilterTokenMaker.Instance);
            dictionary.Add("FIXED", LexerHelper.FixedTokenMaker.Instance);
            dictionary.Add("FOR", LexerHelper.ForTokenMaker.Instance);
            dictionary.Add("FOREACH", LexerHelper.ForEachTokenMaker.Instance);
            dictionary.Add("GRID", LexerHelper.GridTokenMaker.Instance);
            dictionary.Add("GROUP", LexerHelper.GroupTokenMaker.Instance);
            dictionary.Add("IF", LexerHelper.IfTokenMaker.Instance);
            dictionary.Add("IMPLEMENTS", LexerHelper.ImplementsTokenMaker.Instance);
            // IN is a two-letter key next to INTERFACE and INTERNAL. A lookup of "in" returns only
            // the IN entry, and "interna" returns nothing. INTERNAL also appears in lower case in
            // ScopeModifiers, and a case-insensitive lookup of that lower-case word reaches this
            // entry.
            dictionary.Add("IN", LexerHelper.InTokenMaker.Instance);
            dictionary.Add("INTERFACE", LexerHelper.InterfaceTokenMaker.Instance);
            dictionary.Add("INTERNAL", LexerHelper.InternalTokenMaker.Instance);
            dictionary.Add("IS", LexerHelper.IsTokenMaker.Instance);
            dictionary.Add("KEY", LexerHelper.KeyTokenMaker.Instance);
            dictionary.Add("KEYS", LexerHelper.KeysTokenMaker.Instance);
            dictionary.Add("LABEL", LexerHelper.LabelTokenMaker2.Instance);
            dictionary.Add("LABELS", LexerHelper.LabelsTokenMaker.Instance);
            dictionary.Add("LAYOUT", LexerHelper.LayoutTokenMaker.Instance);
            dictionary.Add("LOCAL", LexerHelper.LocalTokenMaker.Instance);
            dictionary.Add("LOOKUP", LexerHelper.LookupTokenMaker.Instance);
            dictionary.Add("MAX", LexerHelper.MaxTokenMaker.Instance);
            dictionary.Add("MIN", LexerHelper.MinTokenMaker.Instance);
            dictionary.Add("MOD", LexerHelper.ModTokenMaker.Instance);
            dictionary.Add("MODIFY", LexerHelper.ModifyTokenMaker.Instance);
            dictionary.Add("MOVEAFTER", LexerHelper.MoveAfterTokenMaker.Instance);
            dictionary.Add("MOVEBEFORE", LexerHelper.MoveBeforeTokenMaker.Instance);
            dictionary.Add("MOVEFIRST", LexerHelper.MoveFirstTokenMaker.Instance);
            dictionary.Add("MOVELAST", LexerHelper.MoveLastTokenMaker.Instance);
            dictionary.Add("NAMESPACE", LexerHelper.NamespaceTokenMaker.Instance);
            dictionary.Add("NOT", LexerHelper.NotTokenMaker.Instance);
            dictionary.Add("OF", LexerHelper.OfTokenMaker.Instance);
            dictionary.Add("OPTION", LexerHelper.OptionTokenMaker.Instance);
            dictionary.Add("OR", LexerHelper.OrTokenMaker.Instance);
            dictionary.Add("ORDER", LexerHelper.OrderTokenMaker.Instance);
            dictionary.Add("PAGE", LexerHelper.PageTokenMaker.Instance);
            dictionary.Add("PAGECUSTOMIZATION", LexerHelper.PageCustomizationTokenMaker.Instance);
            dictionary.Add("PAGEEXTENSION", LexerHelper.PageExtensionTokenMaker.Instance);
            dictionary.Add("PART", LexerHelper.PartTokenMaker.Instance);
            dictionary.Add("PERMISSIONSET", LexerHelper.PermissionSetTokenMaker.Instance);
            dictionary.Add("PERMISSIONSETEXTENSION", LexerHelper.PermissionSetExtensionTokenFactory.Instance);
            dictionary.Add("PROCEDURE", LexerHelper.ProcedureTokenFactory.Instance);
            dictionary.Add("PROFILE", LexerHelper.ProfileTokenFactory.Instance);
            dictionary.Add("PROFILEEXTENSION", LexerHelper.ProfileExtensionTokenFactory.Instance);
            dictionary.Add("PROTECTED", LexerHelper.ProtectedTokenFactory.Instance);
            dictionary.Add("QUERY", LexerHelper.QueryTokenFactory.Instance);
            dictionary.Add("RECORD", LexerHelper.RecordTokenFactory.Instance);
            dictionary.Add("RENDERING", LexerHelper.RenderingTokenFactory.Instance);
            dictionary.Add("REPEAT", LexerHelper.RepeatTokenFactory.Instance);
            dictionary.Add("REPEATER", LexerHelper.RepeaterTokenFactory.Instance);
            dictionary.Add("REPORT", LexerHelper.ReportTokenFactory.Instance);
            dictionary.Add("REPORTEXTENSION", LexerHelper.ReportExtensionTokenFactory.Instance);
            dictionary.Add("REQUESTPAGE", LexerHelper.RequestPageTokenFactory.Instance);
            dictionary.Add("SCHEMA", LexerHelper.SchemaTokenFactory.Instance);
            dictionary.Add("SEPARATOR", LexerHelper.SeparatorTokenFactory.Instance);
            dictionary.Add("SORTING", LexerHelper.SortingTokenFactory.Instance);
            dictionary.Add("SUM", LexerHelper.SumTokenFactory.Instance);
            dictionary.Add("SYSTEM", LexerHelper.SystemTokenFactory.Instance);
            dictionary.Add("SYSTEMACTION", LexerHelper.SystemActionTokenFactory.Instance);
            dictionary.Add("SYSTEMPART", LexerHelper.SystemPartTokenFactory.Instance);
            dictionary.Add("TABLE", LexerHelper.TableTokenFactory.Instance);
            dictionary.Add("TABLEDATA", LexerHelper.TableDataTokenFactory.Instance);
            dictionary.Add("TABLEELEMENT", LexerHelper.TableElementTokenFactory.Instance);
            dictionary.Add("TABLEEXTENSION", LexerHelper.TableExtensionTokenFactory.Instance);
            dictionary.Add("TEMPORARY", LexerHelper.TemporaryTokenFactory.Instance);
            dictionary.Add("TESTPAGE", LexerHelper.TestPageTokenFactory.Instance);
            dictionary.Add("TESTREQUESTPAGE", LexerHelper.TestRequestPageTokenFactory.Instance);
            dictionary.Add("TEXTATTRIBUTE", LexerHelper.TextAttributeTokenFactory.Instance);
            dictionary.Add("TEXTCONST", LexerHelper.TextConstTokenFactory.Instance);
            dictionary.Add("TEXTELEMENT", LexerHelper.TextElementTokenFactory.Instance);
            dictionary.Add("THEN", LexerHelper.ThenTokenFactory.Instance);
            // TO and DOWNTO are independent keys. A lookup of "downto" finds only DOWNTO and a
            // lookup of "to" finds only TO, since the comparer looks at the whole string rather
            // than a suffix.
            dictionary.Add("TO", LexerHelper.ToTokenFactory.Instance);
            dictionary.Add("TRIGGER", LexerHelper.TriggerTokenFactory.Instance);
            dictionary.Add("TRUE", LexerHelper.TrueTokenFactory.Instance);
            dictionary.Add("TYPE", LexerHelper.TypeTokenFactory.Instance);
            dictionary.Add("UNTIL", LexerHelper.UntilTokenFactory.Instance);
            dictionary.Add("UPPERLIMIT", LexerHelper.UpperLimitTokenFactory.Instance);
            dictionary.Add("USERCONTROL", LexerHelper.UserControlTokenFactory.Instance);
            dictionary.Add("USING", LexerHelper.UsingTokenFactory.Instance);
            dictionary.Add("VALUE", LexerHelper.ValueTokenFactory.Instance);
            dictionary.Add("VAR", LexerHelper.VarTokenFactory.Instance);
            dictionary.Add("VIEW", LexerHelper.ViewTokenFactory.Instance);
            dictionary.Add("VIEWS", LexerHelper.ViewsTokenFactory.Instance);
            dictionary.Add("WHERE", LexerHelper.WhereTokenFactory.Instance);
            dictionary.Add("WHILE", LexerHelper.WhileTokenFactory.Instance);
            dictionary.Add("WITH", LexerHelper.WithTokenFactory.Instance);
            dictionary.Add("XMLPORT", LexerHelper.XmlPortTokenFactory.Instance);
            dictionary.Add("XOR", LexerHelper.XorTokenFactory.Instance);
            // From here keys are written in mixed case and listed with capitals sorting before
            // lower-case letters, which is why APIGroup precedes AboutText; that order does not
            // affect lookups. Because the comparer ignores case, none of these keys may match an
            // upper-case key above when case is ignored. A key such as Label, for example, would
            // collide with LABEL and make Add throw.
            dictionary.Add("APIGroup", LexerHelper.ApiGroupTokenFactory.Instance);
            dictionary.Add("APIPublisher", LexerHelper.ApiPublisherTokenFactory.Instance);
            dictionary.Add("APIVersion", LexerHelper.ApiVersionTokenFactory.Instance);
            dictionary.Add("AboutText", LexerHelper.AboutTextTokenFactory.Instance);
            dictionary.Add("AboutTextML", LexerHelper.AboutTextMLTokenFactory.Instance);
            dictionary.Add("AboutTitle", LexerHelper.AboutTitleTokenFactory.Instance);
            dictionary.Add("AboutTitleML", LexerHelper.AboutTitleMLTokenFactory.Instance);
            dictionary.Add("Access", LexerHelper.AccessTokenFactory.Instance);
            dictionary.Add("AccessByPermission", LexerHelper.AccessByPermissionTokenFactory.Instance);
            dictionary.Add("AdditionalSearchTerms", LexerHelper.LabelTokenFactory.Instance);
            dictionary.Add("AdditionalSearchTermsML", LexerHelper.MultiLanguageTokenFactory.Instance);
            dictionary.Add("AllowInCustomizations", LexerHelper.EnumLiteralTokenFactory.Instance);
            dictionary.Add("AllowMultipleFiles", LexerHelper.BooleanTokenFactory.Instance);
            dictionary.Add("AllowScheduling", LexerHelper.BooleanTokenFactory2.Instance);
            dictionary.Add("AllowedFileExtensions", LexerHelper.CommaSeparatedStringsTokenFactory.Instance);
            dictionary.Add("AnalysisModeEnabled", LexerHelper.BooleanTokenFactory3.Instance);
            dictionary.Add("ApplicationArea", LexerHelper.CommaSeparatedEnumLiteralsTokenFactory.Instance);
            dictionary.Add("Assignable", LexerHelper.BooleanTokenFactory4.Instance);
            dictionary.Add("AssignmentCompatibility", LexerHelper.BooleanTokenFactory5.Instance);
            dictionary.Add("AssignmentCompatibilityReason", LexerHelper.StringLiteralTokenFactory.Instance);
            dictionary.Add("AssistEdit", LexerHelper.BooleanTokenFactory6.Instance);
            dictionary.Add("AutoCalcField", LexerHelper.BooleanTokenFactory7.Instance);
            dictionary.Add("AutoFormatExpression", LexerHelper.TextExpressionTokenFactory.Instance);
            dictionary.Add("AutoFormatType", LexerHelper.Int32LiteralTokenFactory.Instance);
            dictionary.Add("AutoIncrement", LexerHelper.BooleanTokenFactory8.Instance);
            dictionary.Add("AutoReplace", LexerHelper.BooleanTokenFactory9.Instance);
            dictionary.Add("AutoSave", LexerHelper.BooleanTokenFactory10.Instance);
            dictionary.Add("AutoSplitKey", LexerHelper.BooleanTokenFactory11.Instance);
            dictionary.Add("AutoUpdate", LexerHelper.BooleanTokenFactory12.Instance);
            dictionary.Add("BlankNumbers", LexerHelper.EnumLiteralTokenFactory2.Instance);
            dictionary.Add("BlankZero", LexerHelper.BooleanTokenFactory13.Instance);
            dictionary.Add("CalcFields", LexerHelper.CommaSeparatedFieldsTokenFactory.Instance);
            dictionary.Add("CalcFormula", LexerHelper.CalcFormulaTokenFactory.Instance);
            dictionary.Add("Caption", LexerHelper.LabelTokenFactory2.Instance);
            dictionary.Add("CaptionClass", LexerHelper.TextExpressionTokenFactory2.Instance);
            // Caption and CaptionML are separate keys bound to different values. A lookup of
            // "CaptionML" never falls back to Caption, and the same holds for every other name
            // listed with an ML-suffixed twin, such as ToolTip and ToolTipML or Summary and
            // SummaryML.
            dictionary.Add("CaptionML", LexerHelper.MultiLanguageTokenFactory2.Instance);
            dictionary.Add("CardPageId", LexerHelper.ReferenceTokenFactory.Instance);
            dictionary.Add("ChangeTrackingAllowed", LexerHelper.BooleanTokenFactory14.Instance);
            dictionary.Add("CharAllowed", LexerHelper.StringLiteralTokenFactory2.Instance);
            dictionary.Add("ClearActions", LexerHelper.BooleanTokenFactory15.Instance);
            dictionary.Add("ClearLayout", LexerHelper.BooleanTokenFactory16.Instance);
            dictionary.Add("ClearViews", LexerHelper.BooleanTokenFactory17.Instance);
            dictionary.Add("ClosingDates", LexerHelper.BooleanTokenFactory18.Instance);
            dictionary.Add("Clustered", LexerHelper.BooleanTokenFactory19.Instance);
            dictionary.Add("ColumnFilter", LexerHelper.TableFilterTokenFactory.Instance);
            dictionary.Add("ColumnSpan", LexerHelper.Int32LiteralTokenFactory2.Instance);
            dictionary.Add("ColumnStoreIndex", LexerHelper.CommaSeparatedFieldsTokenFactory2.Instance);
            dictionary.Add("Comment", LexerHelper.StringLiteralTokenFactory3.Instance);
            dictionary.Add("Compressed", LexerHelper.BooleanTokenFactory20.Instance);
            dictionary.Add("CompressionType", LexerHelper.EnumLiteralTokenFactory3.Instance);
            dictionary.Add("ContextSensitiveHelpPage", LexerHelper.StringLiteralTokenFactory4.Instance);
            dictionary.Add("CuegroupLayout", LexerHelper.EnumLiteralTokenFactory4.Instance);
            dictionary.Add("Culture", LexerHelper.LiteralTokenFactory.Instance);
            dictionary.Add("CustomActionType", LexerHelper.EnumLiteralTokenFactory5.Instance);
            dictionary.Add("Customizations", LexerHelper.CommaSeparatedReferencesTokenFactory.Instance);
            dictionary.Add("DataAccessIntent", LexerHelper.EnumLiteralTokenFactory6.Instance);
            dictionary.Add("DataCaptionExpression", LexerHelper.TextExpressionTokenFactory3.Instance);
            dictionary.Add("DataCaptionFields", LexerHelper.CommaSeparatedFieldsTokenFactory3.Instance);
            dictionary.Add("DataClassification", LexerHelper.EnumLiteralTokenFactory7.Instance);
            dictionary.Add("DataItemLink", LexerHelper.DataItemLinkTokenFactory.Instance);
            dictionary.Add("DataItemLinkReference", LexerHelper.MemberReferenceTokenFactory.Instance);
            dictionary.Add("DataItemTableFilter", LexerHelper.TableFilterTokenFactory2.Instance);
            dictionary.Add("DataItemTableView", LexerHelper.TableViewTokenFactory.Instance);
            dictionary.Add("DataPerCompany", LexerHelper.BooleanTokenFactory21.Instance);
            dictionary.Add("DateFormula", LexerHelper.BooleanTokenFactory22.Instance);
            dictionary.Add("DecimalPlaces", LexerHelper.DecimalPlacesTokenFactory.Instance);
            dictionary.Add("DefaultFieldsValidation", LexerHelper.BooleanTokenFactory32.Instance);
            dictionary.Add("DefaultHeaderFooterPart", LexerHelper.MemberReferenceTokenFactory2.Instance);
            dictionary.Add("DefaultImplementation", LexerHelper.InterfaceImplementationsTokenFactory.Instance);
            dictionary.Add("DefaultLayout", LexerHelper.EnumLiteralTokenFactory8.Instance);
            dictionary.Add("DefaultNamespace", LexerHelper.StringLiteralTokenFactory5.Instance);
            dictionary.Add("DefaultRenderingLayout", LexerHelper.MemberReferenceTokenFactory22.Instance);
            dictionary.Add("DefaultThemePart", LexerHelper.MemberReferenceTokenFactory3.Instance);
            dictionary.Add("DefinitionFile", LexerHelper.StringLiteralTokenFactory22.Instance);
            dictionary.Add("DelayedInsert", LexerHelper.BooleanTokenFactory42.Instance);
            dictionary.Add("DeleteAllowed", LexerHelper.BooleanTokenFactory52.Instance);
            dictionary.Add("Description", LexerHelper.StringLiteralTokenFactory32.Instance);
            dictionary.Add("Direction", LexerHelper.EnumLiteralTokenFactory22.Instance);
            dictionary.Add("DrillDown", LexerHelper.BooleanTokenFactory62.Instance);
            dictionary.Add("DrillDownPageId", LexerHelper.ReferenceTokenFactory2.Instance);
            dictionary.Add("Editable", LexerHelper.ClientSideBooleanExpressionTokenFactory.Instance);
            dictionary.Add("Ellipsis", LexerHelper.BooleanTokenFactory72.Instance);
            dictionary.Add("EnableExternalAssemblies", LexerHelper.BooleanTokenFactory82.Instance);
            dictionary.Add("EnableExternalImages", LexerHelper.BooleanTokenFactory92.Instance);
            dictionary.Add("EnableHyperlinks", LexerHelper.BooleanTokenFactory102.Instance);
            dictionary.Add("Enabled", LexerHelper.ClientSideBooleanExpressionTokenFactory2.Instance);
            dictionary.Add("Encoding", LexerHelper.EnumLiteralTokenFactory32.Instance);
            dictionary.Add("EntityCaption", LexerHelper.LabelTokenFactory3.Instance);
            dictionary.Add("EntityCaptionML", LexerHelper.MultiLanguageTokenFactory3.Instance);
            dictionary.Add("EntityName", LexerHelper.StringLiteralTokenFactory42.Instance);
            dictionary.Add("EntitySetCaption", LexerHelper.LabelTokenFactory22.Instance);
            dictionary.Add("EntitySetCaptionML", LexerHelper.MultiLanguageTokenFactory22.Instance);
            dictionary.Add("EntitySetName", LexerHelper.StringLiteralTokenFactory52.Instance);
            dictionary.Add("EventSubscriberInstance", LexerHelper.LiteralOrEnumLiteralTokenFactory.Instance);
            dictionary.Add("ExcelLayout", LexerHelper.StringLiteralTokenFactory6.Instance);
            dictionary.Add("ExcelLayoutMultipleDataSheets", LexerHelper.BooleanTokenFactory112.Instance);
            dictionary.Add("ExcludedPermissionSets", LexerHelper.CommaSeparatedReferencesTokenFactory2.Instance);
            dictionary.Add("ExecutionTimeout", LexerHelper.StringLiteralTokenFactory7.Instance);
            dictionary.Add("ExtendedDatatype", LexerHelper.EnumLiteralTokenFactory42.Instance);
            dictionary.Add("Extensible", LexerHelper.BooleanTokenFactory122.Instance);
            dictionary.Add("ExternalAccess", LexerHelper.EnumLiteralTokenFactory52.Instance);
            dictionary.Add("ExternalName", LexerHelper.StringLiteralTokenFactory8.Instance);
            dictionary.Add("ExternalSchema", LexerHelper.StringLiteralTokenFactory9.Instance);
            dictionary.Add("ExternalType", LexerHelper.StringLiteralTokenFactory10.Instance);
            dictionary.Add("FieldClass", LexerHelper.EnumLiteralTokenFactory62.Instance);
            dictionary.Add("FieldDelimiter", LexerHelper.StringLiteralTokenFactory11.Instance);
            dictionary.Add("FieldSeparator", LexerHelper.StringLiteralTokenFactory12.Instance);
            dictionary.Add("FieldValidate", LexerHelper.EnumLiteralTokenFactory72.Instance);
            dictionary.Add("FileName", LexerHelper.StringLiteralTokenFactory13.Instance);
            dictionary.Add("FileUploadRowAction", LexerHelper.MemberReferenceTokenFactory4.Instance);
            dictionary.Add("Filters", LexerHelper.FiltersTokenFactory.Instance);
            dictionary.Add("FlowCaption", LexerHelper.LabelTokenFactory32.Instance);
            dictionary.Add("FlowEnvironmentId", LexerHelper.StringLiteralTokenFactory14.Instance);
            dictionary.Add("FlowId", LexerHelper.StringLiteralTokenFactory15.Instance);
            dictionary.Add("FlowTemplateCategoryName", LexerHelper.StringLiteralTokenFactory16.Instance);
            dictionary.Add("FlowTemplateId", LexerHelper.StringLiteralTokenFactory17.Instance);
            dictionary.Add("Format", LexerHelper.EnumLiteralTokenFactory82.Instance);
            dictionary.Add("FormatEvaluate", LexerHelper.EnumLiteralTokenMaker.Instance);
            dictionary.Add("FormatRegion", LexerHelper.StringLiteralTokenMaker.Instance);
            dictionary.Add("FreezeColumn", LexerHelper.PageFieldReferenceTokenMaker.Instance);
            dictionary.Add("Gesture", LexerHelper.EnumLiteralTokenBuilder.Instance);
            dictionary.Add("GridLayout", LexerHelper.EnumLiteralTokenCreator.Instance);
            dictionary.Add("GroupName", LexerHelper.StringLiteralTokenBuilder.Instance);
            dictionary.Add("HeaderFooterPart", LexerHelper.MemberReferenceTokenMaker.Instance);
            dictionary.Add("HelpLink", LexerHelper.StringLiteralTokenCreator.Instance);
            dictionary.Add("HideValue", LexerHelper.ClientSideBooleanExpressionTokenMaker.Instance);
            dictionary.Add("HorizontalShrink", LexerHelper.BooleanTokenMaker.Instance);
            dictionary.Add("HorizontalStretch", LexerHelper.BooleanTokenBuilder.Instance);
            dictionary.Add("Id", LexerHelper.StringLiteralTokenProducer.Instance);
            dictionary.Add("Image", LexerHelper.ImageTokenMaker.Instance);
            dictionary.Add("Images", LexerHelper.CommaSeparatedStringsTokenMaker.Instance);
            dictionary.Add("Implementation", LexerHelper.InterfaceImplementationsTokenMaker.Instance);
            dictionary.Add("Importance", LexerHelper.EnumLiteralTokenProducer.Instance);
            dictionary.Add("InFooterBar", LexerHelper.BooleanTokenCreator.Instance);
            dictionary.Add("IncludeCaption", LexerHelper.BooleanTokenProducer.Instance);
            dictionary.Add("IncludedFields", LexerHelper.CommaSeparatedFieldsTokenMaker.Instance);
            dictionary.Add("IncludedPermissionSets", LexerHelper.CommaSeparatedReferencesTokenMaker.Instance);
            dictionary.Add("IndentationColumn", LexerHelper.IntegerExpressionTokenMaker.Instance);
            dictionary.Add("IndentationControls", LexerHelper.CommaSeparatedEnumLiteralsTokenMaker.Instance);
            dictionary.Add("InherentEntitlements", LexerHelper.EnumLiteralTokenEmitter.Instance);
            dictionary.Add("InherentPermissions", LexerHelper.EnumLiteralTokenGenerator.Instance);
            dictionary.Add("InitValue", LexerHelper.LiteralOrEnumLiteralTokenMaker.Instance);
            dictionary.Add("InlineSchema", LexerHelper.BooleanTokenEmitter.Instance);
            dictionary.Add("InsertAllowed", LexerHelper.BooleanTokenGenerator.Instance);
            dictionary.Add("InstructionalText", LexerHelper.LabelTokenMaker.Instance);
            dictionary.Add("InstructionalTextML", LexerHelper.MultiLanguageTokenMaker.Instance);
            dictionary.Add("IsControlAddIn", LexerHelper.BooleanTokenSource.Instance);
            dictionary.Add("IsHeader", LexerHelper.BooleanTokenSupplier.Instance);
            dictionary.Add("IsPreview", LexerHelper.BooleanTokenProvider.Instance);
            dictionary.Add("LayoutFile", LexerHelper.StringLiteralTokenEmitter.Instance);
            dictionary.Add("LinkFields", LexerHelper.DataItemLinkTokenMaker.Instance);
            dictionary.Add("LinkTable", LexerHelper.MemberReferenceTokenBuilder.Instance);
            dictionary.Add("LinkTableForceInsert", LexerHelper.BooleanTokenFactory23.Instance);
            dictionary.Add("LinkedInTransaction", LexerHelper.BooleanTokenMapper.Instance);
            dictionary.Add("LinkedObject", LexerHelper.BooleanTokenConverter.Instance);
            dictionary.Add("LinksAllowed", LexerHelper.BooleanTokenWrapper.Instance);
            dictionary.Add("Locked", LexerHelper.BooleanTokenBinder.Instance);
            dictionary.Add("LookupPageId", LexerHelper.ReferenceTokenMaker.Instance);
            dictionary.Add("MaintainSiftIndex", LexerHelper.BooleanTokenResolver.Instance);
            dictionary.Add("MaintainSqlIndex", LexerHelper.BooleanTokenLoader.Instance);
            dictionary.Add("MaskType", LexerHelper.EnumLiteralTokenSource.Instance);
            dictionary.Add("MaxIteration", LexerHelper.Int32LiteralTokenMaker.Instance);
            dictionary.Add("MaxLength", LexerHelper.Int32LiteralTokenBuilder.Instance);
            dictionary.Add("MaxOccurs", LexerHelper.EnumLiteralTokenSupplier.Instance);
            dictionary.Add("MaxValue", LexerHelper.LiteralTokenMaker.Instance);
            dictionary.Add("MaximumDatasetSize", LexerHelper.Int32LiteralTokenCreator.Instance);
            dictionary.Add("MaximumDocumentCount", LexerHelper.Int32LiteralTokenProducer.Instance);
            dictionary.Add("MaximumHeight", LexerHelper.Int32LiteralTokenEmitter.Instance);
            dictionary.Add("MaximumWidth", LexerHelper.Int32LiteralTokenGenerator.Instance);
            dictionary.Add("Method", LexerHelper.EnumLiteralTokenProvider.Instance);
            dictionary.Add("MimeType", LexerHelper.StringLiteralTokenGenerator.Instance);
            dictionary.Add("MinOccurs", LexerHelper.EnumLiteralTokenMapper.Instance);
            dictionary.Add("MinValue", LexerHelper.LiteralTokenMapper.Instance);
            dictionary.Add("MinimumHeight", LexerHelper.Int32LiteralTokenMapper.Instance);
            dictionary.Add("MinimumWidth", LexerHelper.Int32LiteralTokenMapper2.Instance);
            dictionary.Add("ModifyAllowed", LexerHelper.BooleanTokenMapper2.Instance);
            dictionary.Add("MovedFrom", LexerHelper.StringLiteralTokenMapper.Instance);
            dictionary.Add("MovedTo", LexerHelper.StringLiteralTokenMapper2.Instance);
            dictionary.Add("MultiLine", LexerHelper.BooleanTokenMapper22.Instance);
            dictionary.Add("MultipleNewLines", LexerHelper.BooleanTokenMapper3.Instance);
            dictionary.Add("Multiplicity", LexerHelper.EnumLiteralTokenMapper2.Instance);
            dictionary.Add("NamespacePrefix", LexerHelper.StringLiteralTokenMapper3.Instance);
            dictionary.Add("Namespaces", LexerHelper.CommaSeparatedIdentifierEqualsStringListTokenMapper.Instance);
            dictionary.Add("NavigationPageId", LexerHelper.ReferenceTokenMapper.Instance);
            dictionary.Add("NotBlank", LexerHelper.BooleanTokenMapper4.Instance);
            dictionary.Add("Numeric", LexerHelper.BooleanTokenMapper5.Instance);
            dictionary.Add("ODataEDMType", LexerHelper.StringLiteralTokenMapper4.Instance);
            dictionary.Add("ODataKeyFields", LexerHelper.CommaSeparatedFieldsTokenMapper.Instance);
            dictionary.Add("ObjectEntitlements", LexerHelper.CommaSeparatedReferencesTokenMapper.Instance);
            dictionary.Add("ObsoleteReason", LexerHelper.StringLiteralTokenMapper5.Instance);
            dictionary.Add("ObsoleteState", LexerHelper.LiteralOrEnumLiteralTokenMapper.Instance);
            dictionary.Add("ObsoleteTag", LexerHelper.StringLiteralTokenMapper6.Instance);
            dictionary.Add("Occurrence", LexerHelper.EnumLiteralTokenMapper3.Instance);
            dictionary.Add("OptimizeForTextSearch", LexerHelper.BooleanTokenMapper6.Instance);
            dictionary.Add("OptionCaption", LexerHelper.LabelTokenMapper.Instance);
            dictionary.Add("OptionCaptionML", LexerHelper.MultiLanguageTokenMapper.Instance);
            dictionary.Add("OptionMembers", LexerHelper.OptionValuesTokenMapper.Instance);
            dictionary.Add("OptionOrdinalValues", LexerHelper.CommaSeparatedIdentifierOrLiteralTokenMapper.Instance);
            dictionary.Add("OrderBy", LexerHelper.OrderByTokenMapper.Instance);
            dictionary.Add("PageType", LexerHelper.EnumLiteralTokenMapper4.Instance);
            dictionary.Add("PaperSourceDefaultPage", LexerHelper.EnumLiteralTokenMapper5.Instance);
            dictionary.Add("PaperSourceFirstPage", LexerHelper.EnumLiteralTokenMapper6.Instance);
            dictionary.Add("PaperSourceLastPage", LexerHelper.EnumLiteralTokenMapper7.Instance);
            dictionary.Add("PasteIsValid", LexerHelper.BooleanTokenMapper7.Instance);
            dictionary.Add("PdfFontEmbedding", LexerHelper.EnumLiteralTokenMapper8.Instance);
            dictionary.Add("Permissions", LexerHelper.PermissionTokenMapper.Instance);
            dictionary.Add("PopulateAllFields", LexerHelper.BooleanTokenMapper8.Instance);
            dictionary.Add("PreserveWhiteSpace", LexerHelper.BooleanTokenMapper9.Instance);
            dictionary.Add("PreviewMode", LexerHelper.EnumLiteralTokenMapper9.Instance);
            dictionary.Add("PrintOnlyIfDetail", LexerHelper.BooleanTokenMapper10.Instance);
            dictionary.Add("ProcessingOnly", LexerHelper.BooleanTokenMapper11.Instance);
            dictionary.Add("ProfileDescription", LexerHelper.LabelTokenMapper2.Instance);
            dictionary.Add("ProfileDescriptionML", LexerHelper.MultiLanguageTokenMapper2.Instance);
            dictionary.Add("Promoted", LexerHelper.BooleanTokenMapper12.Instance);
            dictionary.Add("PromotedActionCategories", LexerHelper.LabelTokenMapper3.Instance);
            dictionary.Add("PromotedActionCategoriesML", LexerHelper.MultiLanguageTokenMapper3.Instance);
            dictionary.Add("PromotedCategory", LexerHelper.EnumLiteralTokenMapper10.Instance);
            dictionary.Add("PromotedIsBig", LexerHelper.BooleanTokenMapper13.Instance);
            dictionary.Add("PromotedOnly", LexerHelper.BooleanTokenMapper14.Instance);
            dictionary.Add("PromptMode", LexerHelper.EnumLiteralTokenMapper11.Instance);
            dictionary.Add("Provider", LexerHelper.PageFieldReferenceTokenMapper.Instance);
            dictionary.Add("PublicKeyToken", LexerHelper.LiteralTokenMapper2.Instance);
            dictionary.Add("QueryCategory", LexerHelper.CommaSeparatedStringsTokenMapper.Instance);
            dictionary.Add("QueryType", LexerHelper.EnumLiteralTokenMapper12.Instance);
            dictionary.Add("QuickEntry", LexerHelper.ClientSideBooleanExpressionTokenMapper.Instance);
            dictionary.Add("RDLCLayout", LexerHelper.StringLiteralConverter.Instance);
            dictionary.Add("ReadState", LexerHelper.EnumLiteralConverter.Instance);
            dictionary.Add("RecordSeparator", LexerHelper.StringLiteralConverterTwo.Instance);
            dictionary.Add("RecreateScript", LexerHelper.StringLiteralConverterThree.Instance);
            dictionary.Add("RefreshOnActivate", LexerHelper.BooleanConverter.Instance);
            dictionary.Add("RefreshScript", LexerHelper.StringLiteralConverterFour.Instance);
            dictionary.Add("ReplicateData", LexerHelper.BooleanConverterTwo.Instance);
            dictionary.Add("RequestFilterFields", LexerHelper.CommaSeparatedFieldsConverter.Instance);
            dictionary.Add("RequestFilterHeading", LexerHelper.LabelConverter.Instance);
            dictionary.Add("RequestFilterHeadingML", LexerHelper.MultiLanguageConverter.Instance);
            dictionary.Add("RequestedHeight", LexerHelper.Int32LiteralConverter.Instance);
            dictionary.Add("RequestedWidth", LexerHelper.Int32LiteralConverterTwo.Instance);
            dictionary.Add("RequiredTestIsolation", LexerHelper.EnumLiteralConverterTwo.Instance);
            dictionary.Add("ReverseSign", LexerHelper.BooleanConverterThree.Instance);
            dictionary.Add("RoleCenter", LexerHelper.ReferenceConverter.Instance);
            dictionary.Add("RoleType", LexerHelper.EnumLiteralConverterThree.Instance);
            dictionary.Add("RowSpan", LexerHelper.Int32LiteralConverterThree.Instance);
            dictionary.Add("RunObject", LexerHelper.ObjectReferenceConverter.Instance);
            dictionary.Add("RunPageLink", LexerHelper.TableFilterConverter.Instance);
            dictionary.Add("RunPageMode", LexerHelper.EnumLiteralConverterFour.Instance);
            dictionary.Add("RunPageOnRec", LexerHelper.BooleanConverterFour.Instance);
            dictionary.Add("RunPageView", LexerHelper.TableViewConverter.Instance);
            dictionary.Add("SaveValues", LexerHelper.BooleanConverterFive.Instance);
            dictionary.Add("Scope", LexerHelper.EnumLiteralConverterFive.Instance);
            dictionary.Add("Scripts", LexerHelper.CommaSeparatedStringsConverter.Instance);
            dictionary.Add("SharedLayout", LexerHelper.BooleanConverterSix.Instance);
            dictionary.Add("ShortcutKey", LexerHelper.LiteralConverter.Instance);
            dictionary.Add("ShowAs", LexerHelper.EnumLiteralConverterSix.Instance);
            dictionary.Add("ShowAsTree", LexerHelper.BooleanConverterSeven.Instance);
            dictionary.Add("ShowCaption", LexerHelper.BooleanConverterEight.Instance);
            dictionary.Add("ShowFilter", LexerHelper.BooleanConverterNine.Instance);
            dictionary.Add("ShowMandatory", LexerHelper.ClientSideBooleanExpressionConverter.Instance);
            dictionary.Add("ShowPrintStatus", LexerHelper.BooleanConverterTen.Instance);
            dictionary.Add("SignDisplacement", LexerHelper.Int32LiteralConverterFour.Instance);
            dictionary.Add("SingleInstance", LexerHelper.BooleanConverterEleven.Instance);
            dictionary.Add("SourceTable", LexerHelper.ReferenceConverterTwo.Instance);
            dictionary.Add("SourceTableTemporary", LexerHelper.BooleanConverterTwelve.Instance);
            dictionary.Add("SourceTableView", LexerHelper.TableViewConverterTwo.Instance);
            dictionary.Add("SqlDataType", LexerHelper.EnumLiteralConverterSeven.Instance);
            dictionary.Add("SqlIndex", LexerHelper.CommaSeparatedFieldsConverterTwo.Instance);
            dictionary.Add("SqlJoinType", LexerHelper.EnumLiteralConverterEight.Instance);
            dictionary.Add("SqlTimestamp", LexerHelper.BooleanConverterThirteen.Instance);
            dictionary.Add("StartupScript", LexerHelper.StringLiteralConverterFive.Instance);
            dictionary.Add("Style", LexerHelper.EnumLiteralConverterNine.Instance);
            dictionary.Add("StyleExpr", LexerHelper.StyleExpressionConverter.Instance);
            dictionary.Add("StyleSheets", LexerHelper.CommaSeparatedStringsConverterTwo.Instance);
            dictionary.Add("SubPageLink", LexerHelper.TableFilterConverterTwo.Instance);
            dictionary.Add("SubPageView", LexerHelper.TableViewConverterThree.Instance);
            dictionary.Add("SubType", LexerHelper.LiteralOrEnumLiteralConverter.Instance);
            dictionary.Add("SumIndexFields", LexerHelper.CommaSeparatedFieldsConverterThree.Instance);
            dictionary.Add("Summary", LexerHelper.LabelConverterTwo.Instance);
            dictionary.Add("SummaryML", LexerHelper.MultiLanguageConverterTwo.Instance);
            dictionary.Add("TableNo", LexerHelper.ReferenceConverterThree.Instance);
            dictionary.Add("TableRelation", LexerHelper.TableRelationConverter.Instance);
            dictionary.Add("TableSeparator", LexerHelper.StringLiteralConverter2.Instance);
            dictionary.Add("TableType", LexerHelper.EnumLiteralConverter2.Instance);
            dictionary.Add("TestHandlers", LexerHelper.CommaSeparatedEnumLiteralsConverter.Instance);
            dictionary.Add("TestHttpRequestPolicy", LexerHelper.EnumLiteralConverter22.Instance);
            dictionary.Add("TestIsolation", LexerHelper.LiteralOrEnumLiteralConverter2.Instance);
            dictionary.Add("TestPermissions", LexerHelper.EnumLiteralConverter3.Instance);
            dictionary.Add("TestTableRelation", LexerHelper.BooleanConverter2.Instance);
            dictionary.Add("TestType", LexerHelper.EnumLiteralConverter4.Instance);
            dictionary.Add("TextEncoding", LexerHelper.EnumLiteralConverter5.Instance);
            dictionary.Add("TextType", LexerHelper.EnumLiteralConverter6.Instance);
            dictionary.Add("ThemePart", LexerHelper.MemberReferenceConverter.Instance);
            dictionary.Add("Title", LexerHelper.BooleanConverter22.Instance);
            dictionary.Add("ToolTip", LexerHelper.LabelConverter2.Instance);
            dictionary.Add("ToolTipML", LexerHelper.MultiLanguageConverter2.Instance);
            dictionary.Add("TopNumberOfRows", LexerHelper.Int32LiteralConverter2.Instance);
            dictionary.Add("TransactionType", LexerHelper.EnumLiteralConverter7.Instance);
            dictionary.Add("TreeInitialState", LexerHelper.EnumLiteralConverter8.Instance);
            dictionary.Add("Unbound", LexerHelper.BooleanConverter3.Instance);
            dictionary.Add("Unique", LexerHelper.BooleanConverter4.Instance);
            dictionary.Add("UnknownValueImplementation", LexerHelper.InterfaceImplementationsConverter.Instance);
            dictionary.Add("UpdatePropagation", LexerHelper.EnumLiteralConverter9.Instance);
            dictionary.Add("UsageCategory", LexerHelper.EnumLiteralConverter10.Instance);
            dictionary.Add("UseDefaultNamespace", LexerHelper.BooleanConverter5.Instance);
            dictionary.Add("UseLax", LexerHelper.BooleanConverter6.Instance);
            dictionary.Add("UseRequestPage", LexerHelper.BooleanConverter7.Instance);
            dictionary.Add("UseSystemPrinter", LexerHelper.BooleanConverter8.Instance);
            dictionary.Add("UseTemporary", LexerHelper.BooleanConverter9.Instance);
            dictionary.Add("ValidateTableRelation", LexerHelper.BooleanConverter10.Instance);
            dictionary.Add("ValuesAllowed", LexerHelper.CommaSeparatedIdentifierOrLiteralConverter.Instance);
            dictionary.Add("Version", LexerHelper.LiteralConverter2.Instance);
            dictionary.Add("VerticalShrink", LexerHelper.BooleanConverter11.Instance);
            dictionary.Add("VerticalStretch", LexerHelper.BooleanConverter12.Instance);
            dictionary.Add("Visible", LexerHelper.ClientSideBooleanExpressionConverter2.Instance);
            dictionary.Add("Width", LexerHelper.Int32LiteralConverter22.Instance);
            dictionary.Add("WordLayout", LexerHelper.StringLiteralConverter22.Instance);
            dictionary.Add("WordMergeDataItem", LexerHelper.MemberReferenceConverter2.Instance);
            dictionary.Add("XmlName", LexerHelper.StringLiteralConverter3.Instance);
            dictionary.Add("XmlVersionNo", LexerHelper.EnumLiteralConverter11.Instance);
            // Freezes the staged entries into a read-optimised FrozenDictionary, passing the same
            // OrdinalIgnoreCase comparer so lookups keep ignoring case. Freezing does extra work
            // up front to make later reads faster, and the result supports no way to add or remove
            // entries. The assignment happens inside the lock, so KeywordMap is set before the
            // monitor is released; if this call throws, the field stays unassigned.
            KeywordMap = dictionary.ToFrozenDictionary<string, FSharpFunc<string, Parser.token>>(StringComparer.OrdinalIgnoreCase);
        }
        finally
        {
            // Releases LexerHelper.monitor on every path out of the try block, including an
            // exception from an Add or from the freeze. The remaining fields are then built
            // without holding this monitor. The runtime still lets only one thread run a static
            // constructor, so no other thread can see those fields half-built.
            item.Dispose();
        }
        // ZeroCreate from FSharp.Core allocates the 65536-element array with every slot at the
        // PooledToken default, the same as new PooledToken[65536] in C#. A negative count would
        // throw, but the count here is a positive constant, so running out of memory is the only
        // way this allocation can fail.
        TokenPool = ArrayModule.ZeroCreate<LexerHelper.PooledToken>(65536);
        // Cons puts one item in front of a list, so the nesting reads from the outside in. The
        // outermost Cons supplies the head "procedure", and the innermost, Cons("event", Empty),
        // supplies the last item. Traced through, the result is procedure, local, internal,
        // protected, trigger, event, length six. All six words also exist as upper-case keys in
        // KeywordMap.
        ScopeModifiers = FSharpList<string>.Cons("procedure", FSharpList<string>.Cons("local", FSharpList<string>.Cons("internal", FSharpList<string>.Cons("protected", FSharpList<string>.Cons("trigger", FSharpList<string>.Cons("event", FSharpList<string>.Empty))))));
        // Built last, from whatever sequence LexerHelper.AnnotatedMemberKeywordList holds at this
        // moment. The OrdinalIgnoreCase comparer governs both membership tests and duplicate
        // removal, so two source entries that differ only in case produce one element. An empty
        // source produces an empty set whose Contains returns false for every input.
        ReservedWords = LexerHelper.AnnotatedMemberKeywordList.ToFrozenSet<string>(StringComparer.OrdinalIgnoreCase);
    }
}
