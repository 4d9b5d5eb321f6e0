/*
 * Supplies reduction actions for the AL parser. Each nested class is an FSharpFunc from
 * IParseState to object that runs when a grammar rule is reduced: it reads the semantic values of
 * the rule's symbols with GetInput and returns the rule's own value boxed as object. Three small
 * reducers return a start position, alone or paired with an Identifier. The declaration reducers
 * unpack a header tuple from symbol 1 and a body tuple from symbol 3, take an end position tied to
 * symbol 4, and build an AlObject through the matching New* factory. No class keeps state, and
 * each exposes one shared Instance.
 */
namespace Vallavan.Syntax;

using System;
using Microsoft.FSharp.Core;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;

#nullable disable
/// <summary>
/// Parser for AL language.
/// </summary>
public static partial class Parser
{
    internal sealed partial class IdentifierPositionReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// Takes the Identifier from symbol 2 and a position tied to symbol 1, and returns them as
        /// a Tuple&lt;Identifier, Position&gt; boxed as object; a rule that consumes this value has
        /// to cast it back to that exact tuple type.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string x = (string)(object)parseState.GetInput(1);
            // GetInput is 1-based over the rule's right-hand side, so index 2 is the second
            // symbol; the cast throws InvalidCastException if that symbol's value is not an
            // Identifier.
            global::Vallavan.Syntax.Identifier id = (global::Vallavan.Syntax.Identifier)(object)parseState.GetInput(2);
            // This runs before OfAbsolute in each of the three position reducers, so whatever it
            // records on parseState is in place when the position is taken; keep the two calls in
            // this order.
            ParserHelper.SetCompilationUnitOffset(parseState);
            // Index 1 with the FirstTokenAbsolute label asks for the position of the rule's first
            // symbol, which becomes the start position carried in the pair.
            global::Vallavan.Syntax.Position p = ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);
            // The Identifier comes first and the Position second; readers of this value rely on
            // Item1 and Item2 in that order.
            return (object)(new global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Position>(id, p));
        }

        /// <summary>
        /// The reducer has no fields, so one shared read-only instance can serve every reduction of
        /// its rule.
        /// </summary>
        internal static readonly IdentifierPositionReducer Instance = new IdentifierPositionReducer();
    }

    /// <summary>
    /// Has the same body as IdentifierPositionReducer and returns the same (Identifier, Position)
    /// shape, so a rule can use either one and get identical values.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentifierPositionCopyReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over this constructor; because it is
        /// internal, only this assembly can create instances, and Instance provides the one in use.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IdentifierPositionCopyReducer(){}
        /// <summary>
        /// Reads symbol 2 as an Identifier and pairs it with the start position of symbol 1, in the
        /// same steps and order as IdentifierPositionReducer.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string x = (string)(object)parseState.GetInput(1);
            global::Vallavan.Syntax.Identifier id = (global::Vallavan.Syntax.Identifier)(object)parseState.GetInput(2);
            ParserHelper.SetCompilationUnitOffset(parseState);
            global::Vallavan.Syntax.Position p = ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);
            return (object)(new global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Position>(id, p));
        }

        /// <summary>
        /// One shared stateless instance, reused on every reduction.
        /// </summary>
        internal static readonly IdentifierPositionCopyReducer Instance = new IdentifierPositionCopyReducer();
    }

    /// <summary>
    /// Returns only the start position of the rule's first symbol, with no identifier attached.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TokenPositionReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TokenPositionReducer(){}
        /// <summary>
        /// Uses the same offset-then-position sequence as the two identifier reducers, but returns
        /// the bare Position instead of a tuple.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string x = (string)(object)parseState.GetInput(1);
            ParserHelper.SetCompilationUnitOffset(parseState);
            global::Vallavan.Syntax.Position p = ParserHelper.TokenPosition.OfAbsolute(1, "FirstTokenAbsolute", parseState);
            // The Position is boxed on return, so a rule that consumes it casts it back to
            // Position, not to a tuple.
            return (object)(p);
        }

        /// <summary>
        /// One shared stateless instance, reused on every reduction.
        /// </summary>
        internal static readonly TokenPositionReducer Instance = new TokenPositionReducer();
    }

    /// <summary>
    /// Builds an AlObject table from a header tuple (id, name, start position) and a body tuple of
    /// properties, fields, keys, optional field groups and a nested tuple of variables, procedures,
    /// events and positions.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TableDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TableDeclarationReducer(){}
        /// <summary>
        /// Start and end positions bracket the whole declaration: the start comes from the header
        /// value and the end from the position tied to symbol 4.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Header layout is (int id, Identifier, Position). For a header (50100, name, p), alId
            // becomes 50100 and p becomes the declaration's start.
            Tuple<int, Identifier, Position> x = (Tuple<int, Identifier, Position>)(object)parseState.GetInput(1);
            // The body tuple is passed to NewTable unchanged, so its type must match the factory's
            // parameter exactly; a different shape from symbol 3 fails at this cast.
            Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = (Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>)(object)parseState.GetInput(3);
            Position p_0 = x.Item3;
            int alId = x.Item1;
            Identifier name = x.Item2;
            // Index 4 with the LastTokenAbsolute label gives the end position, which
            // AlPositions.Of pairs with the header's start position.
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // Only name.Name is stored, not the Identifier itself.
            return (object)(AlObject.NewTable(alId, name.Name, body, AlPositions.Of(p_0, pos)));
        }

        /// <summary>
        /// One shared stateless instance, reused on every reduction.
        /// </summary>
        internal static readonly TableDeclarationReducer Instance = new TableDeclarationReducer();
    }

    /// <summary>
    /// Like the table reducer, but the header also carries a Reference to the table being extended,
    /// so the header has four items and the start position moves to Item4.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TableExtensionDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TableExtensionDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Header layout is (int id, Identifier, Reference, Position). The Reference in Item3
            // names the extended object, and Item4 is the start position.
            Tuple<int, Identifier, Reference, Position> x = (Tuple<int, Identifier, Reference, Position>)(object)parseState.GetInput(1);
            Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = (Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>)(object)parseState.GetInput(3);
            Reference extendsExpr = x.Item3;
            Position p_0 = x.Item4;
            int alId = x.Item1;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The bare Reference is wrapped as an ObjectReference with ObjectType.Table, so the
            // extended object's kind is fixed by this reducer rather than read from the source.
            return (object)(AlObject.NewTableExtension(alId, name.Name, new ObjectReference(ObjectType.Table, extendsExpr), body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly TableExtensionDeclarationReducer Instance = new TableExtensionDeclarationReducer();
    }

    /// <summary>
    /// Builds an AlObject codeunit whose header lists the ObjectReferences it implements, and whose
    /// body pairs properties with the shared variables, procedures, events and positions tuple.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CodeunitDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CodeunitDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Header layout is (int id, Identifier, FSharpList<ObjectReference>, Position). The
            // list is passed through as is; an empty F# list yields a codeunit that implements
            // nothing.
            Tuple<int, Identifier, FSharpList<ObjectReference>, Position> x = (Tuple<int, Identifier, FSharpList<ObjectReference>, Position>)(object)parseState.GetInput(1);
            // The body has no fields or keys, just properties and the nested declarations tuple.
            Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = (Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>)(object)parseState.GetInput(3);
            Position p_0 = x.Item4;
            int alId = x.Item1;
            FSharpList<ObjectReference> implementedRefs = x.Item3;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The implemented list goes to NewCodeunit as a separate argument, not inside the
            // body.
            return (object)(AlObject.NewCodeunit(alId, name.Name, implementedRefs, body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly CodeunitDeclarationReducer Instance = new CodeunitDeclarationReducer();
    }

    /// <summary>
    /// Builds an AlObject interface; unlike most other reducers here, the header has no numeric id,
    /// so NewInterface takes no id argument.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InterfaceDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal InterfaceDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Header layout is (Identifier, FSharpList<ObjectReference>, Position), so the name is
            // Item1 and the start position is Item3.
            Tuple<Identifier, FSharpList<ObjectReference>, Position> x = (Tuple<Identifier, FSharpList<ObjectReference>, Position>)(object)parseState.GetInput(1);
            Tuple<Property, ProcedureDeclaration> body = (Tuple<Property, ProcedureDeclaration>)(object)parseState.GetInput(3);
            Position p_0 = x.Item3;
            Identifier name = x.Item1;
            FSharpList<ObjectReference> implementedRefs = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The body is a (Property, ProcedureDeclaration) pair only, with no variable or event
            // section.
            return (object)(AlObject.NewInterface(name.Name, implementedRefs, body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly InterfaceDeclarationReducer Instance = new InterfaceDeclarationReducer();
    }

    /// <summary>
    /// Builds an AlObject page from the id/name/start header and a body whose layout, actions,
    /// views and analysis views are each optional.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PageDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PageDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            Tuple<int, Identifier, Position> x = (Tuple<int, Identifier, Position>)(object)parseState.GetInput(1);
            // Each FSharpOption slot holds null for None under F# representation, so an absent
            // section reaches NewPage as null in C#.
            Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = (Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>)(object)parseState.GetInput(3);
            Position p_0 = x.Item3;
            int alId = x.Item1;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The end position again comes from symbol 4, so the page spans from the header's
            // start to that token.
            return (object)(AlObject.NewPage(alId, name.Name, body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly PageDeclarationReducer Instance = new PageDeclarationReducer();
    }

    /// <summary>
    /// Page counterpart of the table extension reducer, with extension-specific layout, actions,
    /// views and analysis views types in the body.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PageExtensionDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PageExtensionDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            Tuple<int, Identifier, Reference, Position> x = (Tuple<int, Identifier, Reference, Position>)(object)parseState.GetInput(1);
            Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = (Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>)(object)parseState.GetInput(3);
            Reference extendsExpr = x.Item3;
            Position p_0 = x.Item4;
            int alId = x.Item1;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The extended target is tagged ObjectType.Page.
            return (object)(AlObject.NewPageExtension(alId, name.Name, new ObjectReference(ObjectType.Page, extendsExpr), body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly PageExtensionDeclarationReducer Instance = new PageExtensionDeclarationReducer();
    }

    /// <summary>
    /// Builds a page customization: like a page extension, but its header has no numeric id and its
    /// body has no variables, procedures or events tuple.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PageCustomizationDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PageCustomizationDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Header layout is (Identifier, Reference, Position): the Reference is Item2 and the
            // start position is Item3.
            Tuple<Identifier, Reference, Position> x = (Tuple<Identifier, Reference, Position>)(object)parseState.GetInput(1);
            Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>> body = (Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>)(object)parseState.GetInput(3);
            Reference extendsExpr = x.Item2;
            Position p_0 = x.Item3;
            Identifier name = x.Item1;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The target is tagged ObjectType.Page, the same as for page extensions, because a
            // customization also modifies a page.
            return (object)(AlObject.NewPageCustomization(name.Name, new ObjectReference(ObjectType.Page, extendsExpr), body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly PageCustomizationDeclarationReducer Instance = new PageCustomizationDeclarationReducer();
    }

    /// <summary>
    /// Builds an AlObject report; the body's optional third item is a request-page tuple of
    /// properties, layout, actions, nested declarations, an Identifier and positions.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReportDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReportDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            Tuple<int, Identifier, Position> x = (Tuple<int, Identifier, Position>)(object)parseState.GetInput(1);
            // Apart from the properties and the trailing declarations tuple, every body part is
            // optional: dataset, request page, rendering and labels.
            Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = (Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>)(object)parseState.GetInput(3);
            Position p_0 = x.Item3;
            int alId = x.Item1;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The nested request-page tuple goes to NewReport inside the body, not unpacked.
            return (object)(AlObject.NewReport(alId, name.Name, body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly ReportDeclarationReducer Instance = new ReportDeclarationReducer();
    }

    /// <summary>
    /// Report counterpart of the other extension reducers: the dataset slot holds DataSetChanges,
    /// and the request page uses the page-extension layout and action types.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReportExtensionDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReportExtensionDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            Tuple<int, Identifier, Reference, Position> x = (Tuple<int, Identifier, Reference, Position>)(object)parseState.GetInput(1);
            // Header layout is (int id, Identifier, Reference, Position), the same as the table
            // and page extension headers.
            Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = (Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>)(object)parseState.GetInput(3);
            Reference extendsExpr = x.Item3;
            Position p_0 = x.Item4;
            int alId = x.Item1;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The extended target is tagged ObjectType.Report.
            return (object)(AlObject.NewReportExtension(alId, name.Name, new ObjectReference(ObjectType.Report, extendsExpr), body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly ReportExtensionDeclarationReducer Instance = new ReportExtensionDeclarationReducer();
    }

    /// <summary>
    /// Builds an AlObject query; the body holds properties, a required QueryElements value and the
    /// declarations tuple.
    /// </summary>
    [global::System.Serializable]
    internal sealed class QueryDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal QueryDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            Tuple<int, Identifier, Position> x = (Tuple<int, Identifier, Position>)(object)parseState.GetInput(1);
            // QueryElements is not wrapped in FSharpOption here, unlike the optional sections of
            // pages and reports.
            Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = (Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>)(object)parseState.GetInput(3);
            Position p_0 = x.Item3;
            int alId = x.Item1;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            return (object)(AlObject.NewQuery(alId, name.Name, body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly QueryDeclarationReducer Instance = new QueryDeclarationReducer();
    }

    /// <summary>
    /// Builds an AlObject xmlport with an optional schema and an optional request page of the same
    /// shape as the report's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class XmlPortDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal XmlPortDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            Tuple<int, Identifier, Position> x = (Tuple<int, Identifier, Position>)(object)parseState.GetInput(1);
            // The body has four items: properties, optional schema, optional request page and the
            // declarations tuple.
            Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = (Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>)(object)parseState.GetInput(3);
            Position p_0 = x.Item3;
            int alId = x.Item1;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            return (object)(AlObject.NewXmlPort(alId, name.Name, body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly XmlPortDeclarationReducer Instance = new XmlPortDeclarationReducer();
    }

    /// <summary>
    /// Builds an AlObject enum whose header, like the codeunit's, carries the list of implemented
    /// ObjectReferences.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnumDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            Tuple<int, Identifier, FSharpList<ObjectReference>, Position> x = (Tuple<int, Identifier, FSharpList<ObjectReference>, Position>)(object)parseState.GetInput(1);
            // The body is (Property, EnumValue), so the values arrive as a single EnumValue item.
            Tuple<Property, EnumValue> body = (Tuple<Property, EnumValue>)(object)parseState.GetInput(3);
            Position p_0 = x.Item4;
            int alId = x.Item1;
            FSharpList<ObjectReference> implementedRefs = x.Item3;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The argument order id, name, implemented list, body, positions matches
            // NewCodeunit's.
            return (object)(AlObject.NewEnum(alId, name.Name, implementedRefs, body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly EnumDeclarationReducer Instance = new EnumDeclarationReducer();
    }

    /// <summary>
    /// Enum counterpart of the extension reducers, with a body of the same (Property, EnumValue)
    /// shape as the enum reducer.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumExtensionDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnumExtensionDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            Tuple<int, Identifier, Reference, Position> x = (Tuple<int, Identifier, Reference, Position>)(object)parseState.GetInput(1);
            Tuple<Property, EnumValue> body = (Tuple<Property, EnumValue>)(object)parseState.GetInput(3);
            Reference extendsExpr = x.Item3;
            Position p_0 = x.Item4;
            int alId = x.Item1;
            Identifier name = x.Item2;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The extended target is tagged ObjectType.Enum.
            return (object)(AlObject.NewEnumExtension(alId, name.Name, new ObjectReference(ObjectType.Enum, extendsExpr), body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly EnumExtensionDeclarationReducer Instance = new EnumExtensionDeclarationReducer();
    }

    /// <summary>
    /// Builds an AlObject profile, whose header has only a name and start position and whose body
    /// is a single Property.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProfileDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ProfileDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // Header layout is (Identifier, Position), so the start position is Item2.
            Tuple<Identifier, Position> x = (Tuple<Identifier, Position>)(object)parseState.GetInput(1);
            // Symbol 3 is cast straight to Property, with no wrapping tuple.
            Property body = (Property)(object)parseState.GetInput(3);
            Position p_0 = x.Item2;
            Identifier name = x.Item1;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // NewProfile gets no id and no implemented list, only the name, the body and the span.
            return (object)(AlObject.NewProfile(name.Name, body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly ProfileDeclarationReducer Instance = new ProfileDeclarationReducer();
    }

    /// <summary>
    /// Profile counterpart of the extension reducers, with a (Identifier, Reference, Position)
    /// header and a bare Property body.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProfileExtensionDeclarationReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ProfileExtensionDeclarationReducer(){}
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            Tuple<Identifier, Reference, Position> x = (Tuple<Identifier, Reference, Position>)(object)parseState.GetInput(1);
            Property body = (Property)(object)parseState.GetInput(3);
            Reference extendsExpr = x.Item2;
            Position p_0 = x.Item3;
            Identifier name = x.Item1;
            Position pos = ParserHelper.TokenPosition.OfAbsolute(4, "LastTokenAbsolute", parseState);
            // The extended target is tagged ObjectType.Profile.
            return (object)(AlObject.NewProfileExtension(name.Name, new ObjectReference(ObjectType.Profile, extendsExpr), body, AlPositions.Of(p_0, pos)));
        }

        internal static readonly ProfileExtensionDeclarationReducer Instance = new ProfileExtensionDeclarationReducer();
    }

    [global::System.Serializable]
    internal sealed partial class EmptyReducer : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// Internal and skipped by the debugger like the other reducer constructors.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EmptyReducer(){}
    }
}
