/*
 * Turns positioned JSON symbol elements into AL syntax tree values. This covers whole objects such
 * as codeunits, tables, pages, reports, queries and enums, and their parts such as properties,
 * variables, methods, fields, controls, report items and enum values. Most public Parse methods
 * build a closure from ParserClosures with this parser and the element, then hand it to capture.
 * capture runs the closure and turns any exception into a JsonSymbolObjectAstParserException that
 * summarises that element. When a closure calls back into another Parse method, each enclosing
 * capture adds its own wrapper, so the inner-exception chain leads from the outer element down to
 * the failing one.
 */
using AlJsonParsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.SymbolReference.Parser;
using Vallavan.Syntax;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.InteropServices;
using System.Text.Json;
using Vallavan.ALParser.Common;
using static Vallavan.Syntax.Extensions;
using static Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes;

namespace Vallavan.SymbolReference.Parser
{
    [Serializable]
    public sealed partial class JsonSymbolObjectAstParser
    {
      /// <summary>
      /// The root JSON element this parser instance works from, taken from the source argument
      /// given at construction.
      /// </summary>
      internal JsonPositionedElement rootElement = source;

      internal ObjectType objectType;

      internal ILogger logger = logger;

      /// <summary>
      /// Static, so a single trace is shared by every parser instance rather than one per parser.
      /// </summary>
      internal static Trace<JsonSymbolObjectAstParser> trace;

      /// <summary>
      /// Static counter shared across all parser instances, not reset per instance.
      /// </summary>
      internal static int ParseCount;

      internal string SOURCE_EXPRESSION = "SourceExpression";

      /// <summary>
      /// Each parser owns its own IdManager. newIdByNameAndIndex asks it for identifier indexes.
      /// </summary>
      internal IdManager idManager = new IdManager();

      /// <summary>
      /// Maps an element type name to the JSON property names that a parse step met but did not
      /// handle. unhandledProperty fills it.
      /// </summary>
      internal IMultiMap<string, string> typeToUnhandledProperty = new UnhandledPropertyMap();

      /// <summary>
      /// Runs CodeunitParseStep inside capture. The result is a value option, so ValueNone is a
      /// possible outcome that is not an error.
      /// </summary>
      public FSharpValueOption<AlObject> ParseCodeunit(JsonPositionedElement element)
      {
        // Local alias of this. Calling capture through it behaves the same as calling it directly,
        // and the same pattern repeats in the methods below.
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.CodeunitParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseInterface(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.InterfaceParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseTable(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.TableParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseTableExtension(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        // Same shape as ParseTable, but it uses TableExtensionThunk. The closure names below vary
        // (Thunk, Builder, ParseStep), but each is invoked the same way by capture.
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.TableExtensionThunk(this, element));
      }

      public FSharpValueOption<AlObject> ParsePage(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.PageThunk(this, element));
      }

      public FSharpValueOption<AlObject> ParsePageExtension(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        // Page extensions go through ObjectThunk, not a closure named after page extensions.
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.ObjectThunk(this, element));
      }

      public FSharpValueOption<AlObject> ParsePageCustomization(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.PageCustomizationBuilder(this, element));
      }

      public FSharpValueOption<AlObject> ParseReport(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        // Reports go through AlObjectThunk. The name does not say it is report-specific.
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.AlObjectThunk(this, element));
      }

      public FSharpValueOption<AlObject> ParseReportExtension(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.ReportExtensionBuilder(this, element));
      }

      /// <summary>
      /// Returns, as one tuple, a request page extension's properties, its optional layout and
      /// actions, and a nested tuple of variables, procedure, event and positions. It also returns
      /// an identifier and a position list. ValueNone comes back when the step yields nothing.
      /// </summary>
      public FSharpValueOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> ParseRequestPageExtension(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>>(element, new ParserClosures.ReportExtensionSupplier(this, element));
      }

      public FSharpValueOption<AlObject> ParseQuery(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.QueryParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseXmlPort(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.XmlPortParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseProfile(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.ProfileParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseProfileExtension(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.ProfileExtensionParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParsePermissionSet(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.PermissionSetParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParsePermissionSetExtension(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.PermissionSetExtensionParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseControlAddIn(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.ControlAddInParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseEnumType(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.EnumTypeParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseEnumExtensionType(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.EnumExtensionTypeParseStep(this, element));
      }

      public FSharpValueOption<AlObject> ParseDotNet(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<AlObject>>(element, new ParserClosures.DotNetParseStep(this, element));
      }

      /// <summary>
      /// Runs ArrayParseStep over the array, applying parse to each element. Unlike most closures
      /// here, it is not given this; any parser access must come through parse itself.
      /// </summary>
      internal IEnumerable<T> ParseArray<T>(JsonPositionedElement array, FSharpFunc<JsonPositionedElement, T> parse)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<IEnumerable<T>>(array, new ParserClosures.ArrayParseStep<T>(array, parse));
      }

      /// <summary>
      /// Integer-array variant: parse receives plain ints, so element positions are not passed on.
      /// </summary>
      internal IEnumerable<T> ParseIntArray<T>(JsonPositionedElement array, FSharpFunc<int, T> parse)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<IEnumerable<T>>(array, new ParserClosures.IntArrayParseStep<T>(array, parse));
      }

      /// <summary>
      /// String-array variant: parse receives plain strings without their positions. Use
      /// ParsePositionedStringArray when source positions are needed.
      /// </summary>
      internal IEnumerable<T> ParseStringArray<T>(JsonPositionedElement array, FSharpFunc<string, T> parse)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<IEnumerable<T>>(array, new ParserClosures.StringArrayParseStep<T>(array, parse));
      }

      internal IEnumerable<T> ParsePositionedStringArray<T>(JsonPositionedElement array, FSharpFunc<JsonPositionedValue<string>, T> parse)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<IEnumerable<T>>(array, new ParserClosures.PositionedStringArrayParseStep<T>(array, parse));
      }

      /// <summary>
      /// Gives FoldArrayParseStep a per-element parse, the curried combine function and the empty
      /// seed, and gets back one T instead of a sequence. Errors anywhere in the fold are reported
      /// against the whole array element.
      /// </summary>
      internal T ParseFoldArray<T>(JsonPositionedElement array, FSharpFunc<JsonPositionedElement, T> parse, FSharpFunc<T, FSharpFunc<T, T>> combine, T empty)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<T>(array, new ParserClosures.FoldArrayParseStep<T>(this, array, parse, combine, empty));
      }

      public Property ParseProperty(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Property>(element, new ParserClosures.PropertyParseStep(this, element));
      }

      /// <summary>
      /// Returns one Property for the whole element, the same type as ParseProperty, rather than a
      /// list.
      /// </summary>
      public Property ParseProperties(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Property>(element, new ParserClosures.PropertiesParseStep(this, element));
      }

      public Permission ParsePermission(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Permission>(element, new ParserClosures.PermissionParseStep(this, element));
      }

      /// <summary>
      /// Like ParseProperties, yields a single Permission value for the whole element.
      /// </summary>
      public Permission ParsePermissions(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Permission>(element, new ParserClosures.PermissionsParseStep(this, element));
      }

      /// <summary>
      /// Pairs the parsed declaration with its access modifier. The modifier is an F# option, so it
      /// is null when absent.
      /// </summary>
      public Tuple<VariableDeclaration, FSharpOption<VariableAccessModifier>> ParseVariable(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Tuple<VariableDeclaration, FSharpOption<VariableAccessModifier>>>(element, new ParserClosures.VariableParseStep(this, element));
      }

      public FSharpList<VariableDeclarations> ParseVariables(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpList<VariableDeclarations>>(element, new ParserClosures.VariablesParseStep(this, element));
      }

      public ParameterDeclaration ParseParameter(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<ParameterDeclaration>(element, new ParserClosures.ParameterFactory(this, element));
      }

      /// <summary>
      /// defaultMethodKind is given to MethodChoiceFactory with the element; it is the kind to use
      /// as a default.
      /// </summary>
      public MethodChoice ParseMethod(FSharpValueOption<MethodKind> defaultMethodKind, JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<MethodChoice>(element, new ParserClosures.MethodChoiceFactory(this, defaultMethodKind, element));
      }

      public FSharpList<MethodChoice> ParseMethods(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpList<MethodChoice>>(element, new ParserClosures.MethodChoiceListFactory(this, element));
      }

      public FSharpList<MethodChoice> ParseEvents(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        // Events share the MethodChoice result type with ParseMethods, but are built by
        // MethodListClosure.
        return _.capture<FSharpList<MethodChoice>>(element, new ParserClosures.MethodListClosure(this, element));
      }

      /// <summary>
      /// Maps a type token to a type definition by case-insensitive ordinal name comparison, so
      /// "text" and "TEXT" both match. It does not use capture, so a failure here reaches the
      /// caller without an element summary.
      /// </summary>
      public FSharpValueOption<TypeDefinition> ParseBaseType(TypeToken typeToken)
      {
        string typeName = typeToken.typeName;
        if (string.Equals("None", typeName, StringComparison.OrdinalIgnoreCase))
        {
          // A "None" type gives no type definition at all, not an error.
          return FSharpValueOption<TypeDefinition>.ValueNone;
        }
        else if (string.Equals("Code", typeName, StringComparison.OrdinalIgnoreCase))
        {
          // Precondition: a Code token must carry a dimension. Reading dimension.Value on a token
          // without one throws. For example, a Code token with dimension 20 gives a code type of
          // length 20.
          return FSharpValueOption<TypeDefinition>.NewValueSome(TypeDefinition.NewTypeCode(typeToken.dimension.Value, ImmutableArray<Position>.Empty));
        }
        else if (string.Equals("String", typeName, StringComparison.OrdinalIgnoreCase))
        {
          // "String" and "Text" produce the same text type. DimensionOpt is passed as an option,
          // so a missing length is allowed here, unlike Code.
          return FSharpValueOption<TypeDefinition>.NewValueSome(TypeDefinition.NewTypeText(typeToken.DimensionOpt, ImmutableArray<Position>.Empty));
        }
        else if (string.Equals("Text", typeName, StringComparison.OrdinalIgnoreCase))
        {
          return FSharpValueOption<TypeDefinition>.NewValueSome(TypeDefinition.NewTypeText(typeToken.DimensionOpt, ImmutableArray<Position>.Empty));
        }
        else
        {
          // Any other name, such as "Integer" or "Boolean", goes to CommonTypes.ParseSimpleType
          // with no positions.
          return FSharpValueOption<TypeDefinition>.NewValueSome(CommonTypes.ParseSimpleType(typeToken.typeName, ImmutableArray<Position>.Empty));
        }
      }

      public FSharpValueOption<TypeDefinition> ParseTypeDefinition(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<TypeDefinition>>(element, new ParserClosures.TypeDefinitionParseClosure(this, element));
      }

      public Subtype ParseSubtypeDefinition(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Subtype>(element, new ParserClosures.SubtypeDefinitionParser(this, element));
      }

      public Annotation ParseAnnotation(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Annotation>(element, new ParserClosures.AnnotationParser(this, element));
      }

      public Key ParseKey(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Key>(element, new ParserClosures.KeyClosure(this, element));
      }

      public FieldGroup ParseFieldGroup(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FieldGroup>(element, new ParserClosures.FieldGroupParseStep(this, element));
      }

      public Field ParseField(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Field>(element, new ParserClosures.FieldParseStep(this, element));
      }

      public ControlChoice ParseControl(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<ControlChoice>(element, new ParserClosures.ControlParseStep(this, element));
      }

      public PageControlArea ParseControlAreas(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<PageControlArea>(element, new ParserClosures.ControlAreasParseStep(this, element));
      }

      public PageControl ParseControls(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<PageControl>(element, new ParserClosures.ControlsParseStep(this, element));
      }


      public AnalysisView ParseAnalysisView(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        // Wraps the lower-case parseAnalysisView in a unit function so that it still runs under
        // capture with this element as context.
        return _.capture<AnalysisView>(element, FuncConvert.FromFunc<Unit, AnalysisView>(_ => parseAnalysisView(element)));
      }








      public ViewChange ParseViewChanges(JsonPositionedElement element, JsonPositionedName keyword)
      {
        JsonSymbolObjectAstParser _ = this;
        // Inside capture, calls ParseViewChanges again with keyword and element in swapped order.
        // The parameter types differ, so the call resolves by argument types and the order
        // matters.
        return _.capture<ViewChange>(element, FuncConvert.FromFunc<Unit, ViewChange>(_ => ParseViewChanges(keyword, element)));
      }

      public ViewChange ParseViewChange(JsonPositionedName keyword, JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<ViewChange>(element, new ParserClosures.ViewChangeBuilder(this, keyword, element));
      }

      public FSharpList<AnalysisViewChange> ParseAnalysisViewChanges(JsonPositionedElement element, JsonPositionedName keyword)
      {
        JsonSymbolObjectAstParser _ = this;
        // Takes element before keyword, while the single-change ParseAnalysisViewChange below
        // takes keyword first.
        return _.capture<FSharpList<AnalysisViewChange>>(element, new ParserClosures.AnalysisViewChangeListBuilder(this, element, keyword));
      }

      public AnalysisViewChange ParseAnalysisViewChange(JsonPositionedName keyword, JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<AnalysisViewChange>(element, new ParserClosures.AnalysisViewChangeBuilder(this, keyword, element));
      }

      public FSharpValueOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> ParseRequestPage(JsonPositionedElement element, JsonPositionedName keyword)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<FSharpValueOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>>(element, new ParserClosures.RequestPageBuilder(this, element, keyword));
      }

      public ReportDataItems ParseReportDataItems(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<ReportDataItems>(element, new ParserClosures.ReportDataItemsBuilder(this, element));
      }

      public ReportDataItem ParseReportDataItem(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<ReportDataItem>(element, new ParserClosures.ReportDataItemBuilder(this, element));
      }

      public ReportColumns ParseReportColumns(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<ReportColumns>(element, new ParserClosures.ParseColumnsThunk(this, element));
      }

      public ReportColumn ParseReportColumn(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<ReportColumn>(element, new ParserClosures.ReportColumnThunk(this, element));
      }

      public Rendering ParseReportLayouts(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Rendering>(element, new ParserClosures.RenderingThunk(this, element));
      }

      public ReportLayout ParseReportLayout(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<ReportLayout>(element, new ParserClosures.ReportLayoutThunk(this, element));
      }

      public Labels ParseReportLabels(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<Labels>(element, new ParserClosures.LabelsThunk(this, element));
      }

      public ReportLabel ParseReportLabel(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<ReportLabel>(element, new ParserClosures.ReportLabelThunk(this, element));
      }

      public IEnumerable<AddColumn> ParseDataSetAddColumnsChanges(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<IEnumerable<AddColumn>>(element, new ParserClosures.AddColumnsThunk(this, element));
      }

      public AddColumn ParseDataSetAddColumnsChange(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<AddColumn>(element, new ParserClosures.AddColumnThunk(this, element));
      }

      public IEnumerable<AddDataItem> ParseDataSetChangeAddDataItems(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<IEnumerable<AddDataItem>>(element, new ParserClosures.AddDataItemsThunk(this, element));
      }

      public AddDataItem ParseDataSetChangeAddDataItem(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<AddDataItem>(element, new ParserClosures.AddDataItemThunk(this, element));
      }

      public QueryElement ParseQueryElement(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        // Has no capture of its own. ParseQueryDataItem supplies error context, and its result is
        // wrapped into a QueryElement with an empty position list.
        return QueryElement.NewQueryElement(new ValueTuple<AbstractQueryElement, ImmutableArray<Position>>(_.ParseQueryDataItem(element), ImmutableArray<Position>.Empty));
      }

      public AbstractQueryElement ParseQueryDataItem(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<AbstractQueryElement>(element, new ParserClosures.AbstractQueryThunk(this, element));
      }

      public AbstractQueryElement ParseQueryColumn(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<AbstractQueryElement>(element, new ParserClosures.QueryColumnParseStep(this, element));
      }

      public AbstractQueryElement ParseQueryFilter(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<AbstractQueryElement>(element, new ParserClosures.QueryFilterParseStep(this, element));
      }

      public EnumValue ParseEnumValues(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        // Parses each array entry as an enum value, then folds the sequence into a single
        // EnumValue with ToEnumValueSequence. Errors are reported against the array element.
        return Extensions.ToEnumValueSequence(_.ParseArray<EnumValue>(element, new ParserClosures.EnumValuesParseStep(this)));
      }

      public EnumValue ParseEnumValue(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<EnumValue>(element, new ParserClosures.EnumValueParseStep(this, element));
      }

      public DotNetAssembly ParseDotNetAssemblyDeclarations(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        // Same array-then-sequence pattern as ParseEnumValues, producing one DotNetAssembly from
        // all entries.
        return Extensions.ToDotNetAssemblySequence(_.ParseArray<DotNetAssembly>(element, new ParserClosures.DotNetAssemblyDeclarationsParseStep(this)));
      }

      public DotNetAssembly ParseDotNetAssemblyDeclaration(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<DotNetAssembly>(element, new ParserClosures.DotNetAssemblyDeclarationParseStep(this, element));
      }

      public DotNetTypeDeclaration ParseDotNetTypeDeclarations(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        // Same pattern again: every type declaration in the array is parsed and collected into one
        // DotNetTypeDeclaration.
        return Extensions.ToDotNetTypeDeclarationSequence(_.ParseArray<DotNetTypeDeclaration>(element, new ParserClosures.DotNetTypeDeclarationsParseStep(this)));
      }

      public DotNetTypeDeclaration ParseDotNetTypeDeclaration(JsonPositionedElement element)
      {
        JsonSymbolObjectAstParser _ = this;
        return _.capture<DotNetTypeDeclaration>(element, new ParserClosures.DotNetTypeDeclarationParseStep(this, element));
      }

      /// <summary>
      /// Builds an identifier from a positioned name, using the name's start offset in the source
      /// as the identifier index.
      /// </summary>
      internal Identifier newId(FSharpValueOption<JsonPositionedValue<string>> nameOpt)
      {
        if (nameOpt.IsSome)
        {
          JsonPositionedValue<string> name = nameOpt.Item;
          // For example, a name "Customer" whose position starts at offset 120 becomes an
          // identifier "Customer" at 120.
          return IdentifierAt(name.Value, name.Position.StartIndex);
        }
        else
        {
          // A missing name is not tolerated. The F# format-then-fail call throws with the message
          // "NewId name not found.".
          return PrintfModule.PrintFormatToStringThenFail<Identifier, Identifier>(new PrintfFormat<Identifier, Unit, string, Identifier, Unit>("NewId name not found."));
        }
      }

      internal Identifier newIdByPositionedName(JsonPositionedName name)
      {
        // Same as newId, but for a name that is always present. The index is the name's start
        // offset.
        return IdentifierAt(name.Name, name.Position.StartIndex);
      }

      /// <summary>
      /// Unlike newId, the index is not taken straight from id. It is whatever idManager.NewId
      /// returns when given id.
      /// </summary>
      internal Identifier newIdByNameAndIndex(string name, int id)
      {
        int index;
        index = idManager.NewId(FSharpValueOption<int>.NewValueSome(id));
        return IdentifierAt(name, index);
      }

      internal ImmutableArray<Position> spanningPositions(ImmutableArray<Position> first, ImmutableArray<Position> last)
      {
        // Builds one position covering both arrays, with the first two constructor arguments set
        // to zero. Its start comes from first's first entry and its stop from last's last entry.
        // For example, first [10..15] and last [20..25, 30..42] give start 10 and stop 42. Both
        // arrays must be non-empty, or the indexing throws.
        return ImmutableArray.Create(new Position(0, 0, first[0].StartIndex, last[last.Length - 1].StopIndex));
      }

      /// <summary>
      /// Builds an identifier from the text of a named string property. It falls back to a readable
      /// placeholder rather than failing, so callers always get an identifier.
      /// </summary>
      internal Identifier valueIdentifierByStringProperty(Property properties, string propertyName)
      {
        FSharpOption<Property> propertyOpt = Extensions.TryFindProperty(properties, propertyName);
        string name;
        int id;
        // Only a StringProperty counts. A property with that name but a different case also falls
        // to the placeholder branch.
        if (propertyOpt != null && propertyOpt.Value is Property.StringProperty stringProperty)
        {
          name = stringProperty.Item.Item2;
          // The identifier index hint is the start offset of the property's first position, so
          // that position list must not be empty.
          id = stringProperty.Item.Item3[0].StartIndex;
        }
        else
        {
          // For example, a missing "Caption" gives the name "(Could not find 'Caption' property)"
          // with id 0.
          name = string.Concat("(Could not find '", propertyName, "' property)");
          id = 0;
        }

        return newIdByNameAndIndex(name, id);
      }

      /// <summary>
      /// Runs a parse step and adds error context. The step's own exception is kept as the inner
      /// exception, so no detail is lost.
      /// </summary>
      internal T capture<T>(JsonPositionedElement element, FSharpFunc<Unit, T> parser)
      {
        T result;
        try
        {
          // F# unit is represented as null, so the step is invoked with null.
          result = parser.Invoke(null);
        }
        catch (Exception ex)
        {
          // Any exception type, including one thrown by a nested capture, is caught here and
          // wrapped again.
          PrettyTextBuilder summaryBuilder = new PrettyTextBuilder((FSharpOption<PrettyTextBuilderOptions>)null);
          summaryBuilder.AppendLine("Error parsing symbol.");
          summaryBuilder.Start("Context element summary:");
          // The element summary is written between Start and Stop, under the "Context element
          // summary:" heading.
          WriteElementSummary(element, summaryBuilder);
          summaryBuilder.Stop();
          // The message carries the summary, and ex is the inner exception, so the original stack
          // trace stays reachable.
          throw new JsonSymbolObjectAstParserException(summaryBuilder.ToString(), ex);
        }

        return result;
      }

      internal void unhandledProperty(string elementType, JsonPositionedProperty property)
      {
        // The property name is recorded under elementType. It does not stop parsing, so unknown
        // properties are collected rather than rejected.
        typeToUnhandledProperty.Add(elementType, property.Name);
      }
    }
}
