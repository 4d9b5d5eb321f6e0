/*
 * Reduction actions for the Parser's grammar rules, each an FSharpFunc that the
 * FSharp.Text.Parsing engine invokes with the current IParseState when a rule is reduced. Most of
 * them read the string value of the rule's first symbol, lowercase it, and wrap it in an
 * Identifier tagged with a token name and a position from ParserHelper.TokenPosition.Of.
 * CompilationUnitAction, PropertyResultAction and ExpressionResultAction wrap finished results in
 * ParserHelper.ParseResultContainer cases. CompilationUnitAction also pulls the namespace and
 * using directives from the AlParseState kept in the lex buffer's local store. The last three
 * classes map tokens to tags and data and route parse errors to parse_error_rich when it is set.
 */
using System;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using FSharp.Text.Lexing;
using FSharp.Text.Parsing;

using LexBuffer = FSharp.Text.Lexing.LexBuffer<char>;

namespace Vallavan.Syntax {
  using System;
  using Microsoft.FSharp.Core;

  public static partial class Parser {
    internal sealed partial class FieldAttributeToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      /// <summary>
      /// One shared instance of FieldAttributeToken2, so the action can be referenced without
      /// building a new object each time.
      /// </summary>
      internal static readonly Parser.FieldAttributeToken2 PlaceholderParseActionInstance = new Parser.FieldAttributeToken2();
    }
    /// <summary>
    /// Reduces a rule whose first symbol carries the text of a
    /// T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST token into an Identifier.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyTypeIdentifierListAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      /// <summary>
      /// Actions hold no state, so one static instance serves every reduction of this rule and can
      /// be shared by all parses.
      /// </summary>
      internal static readonly Parser.PropertyTypeIdentifierListAction PropertyTypeIdentifierListActionInstance = new Parser.PropertyTypeIdentifierListAction();
      internal PropertyTypeIdentifierListAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        // GetInput is 1-based, so index 1 is the first symbol of the rule being reduced; the cast
        // throws InvalidCastException if that symbol's value is not a string.
        string evaluatedParam = (string)parseState.GetInput(1);
        // Lowercasing makes differently cased spellings produce the same name, e.g. an input of
        // "PropType" and "PROPTYPE" both give "proptype"; TokenPosition.Of gets the same index 1
        // used by GetInput, plus the token name and parse state.
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST", parseState));
      }
    }
    /// <summary>
    /// Same pattern for T_CHARTPART: the token text becomes a lowercased Identifier, so the keyword
    /// can also serve as a name.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class CharTablePartAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.CharTablePartAction CharTablePartActionInstance = new Parser.CharTablePartAction();
      internal CharTablePartAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        // A null value here would make the following ToLower call throw NullReferenceException.
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_CHARTPART", parseState));
      }
    }
    /// <summary>
    /// Turns the text of a T_PROFILEEXTENSION token into a lowercased Identifier with that token's
    /// position.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class ProfileExtensionAction2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.ProfileExtensionAction2 ProfileExtensionActionInstance = new Parser.ProfileExtensionAction2();
      internal ProfileExtensionAction2() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        // Value of the first symbol, which for this rule is the token text itself.
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_PROFILEEXTENSION", parseState));
      }
    }
    /// <summary>
    /// Lets the T_INTERFACE keyword appear where an Identifier is expected, keeping its text in
    /// lower case.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class InterfaceKeywordAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.InterfaceKeywordAction InterfaceKeywordActionInstance = new Parser.InterfaceKeywordAction();
      internal InterfaceKeywordAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_INTERFACE", parseState));
      }
    }
    /// <summary>
    /// Handles the T_PROPERTYTYPE_INTEGEREXPRESSION token the same way, producing an Identifier
    /// rather than any integer value.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class PropertyTypeIntegerExpressionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.PropertyTypeIntegerExpressionAction PropertyTypeIntegerExpressionActionInstance = new Parser.PropertyTypeIntegerExpressionAction();
      internal PropertyTypeIntegerExpressionAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        // Only the token's text is read; there is no numeric conversion in this action.
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_PROPERTYTYPE_INTEGEREXPRESSION", parseState));
      }
    }
    /// <summary>
    /// Wraps the T_ACTIONS keyword's text as an Identifier, e.g. "Actions" gives the name
    /// "actions".
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class ActionsKeywordAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.ActionsKeywordAction ActionsKeywordActionInstance = new Parser.ActionsKeywordAction();
      internal ActionsKeywordAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_ACTIONS", parseState));
      }
    }
    /// <summary>
    /// Produces an Identifier from the text of a T_PROPERTYTYPE_COMMASEPARATEDREFERENCES token.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class PropertyTypeReferencesAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.PropertyTypeReferencesAction PropertyTypeReferencesActionInstance = new Parser.PropertyTypeReferencesAction();
      internal PropertyTypeReferencesAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_PROPERTYTYPE_COMMASEPARATEDREFERENCES", parseState));
      }
    }
    /// <summary>
    /// Same conversion for T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL; the token name passed
    /// to TokenPosition.Of is the only thing that differs from the sibling actions.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class PropertyTypeIdentifierOrLiteralAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.PropertyTypeIdentifierOrLiteralAction PropertyTypeIdentifierOrLiteralActionInstance = new Parser.PropertyTypeIdentifierOrLiteralAction();
      internal PropertyTypeIdentifierOrLiteralAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL", parseState));
      }
    }
    /// <summary>
    /// Reduces T_FIELDGROUP text to a lowercased Identifier.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class FieldGroupAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.FieldGroupAction FieldGroupActionInstance = new Parser.FieldGroupAction();
      internal FieldGroupAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_FIELDGROUP", parseState));
      }
    }
    /// <summary>
    /// Reduces T_OPTION text to a lowercased Identifier, e.g. "OPTION" gives "option".
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class OptionKeywordAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.OptionKeywordAction OptionKeywordActionInstance = new Parser.OptionKeywordAction();
      internal OptionKeywordAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_OPTION", parseState));
      }
    }
    /// <summary>
    /// Reduces T_EXTENDS text to a lowercased Identifier so the keyword can be used as a name.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class ExtendsKeywordAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.ExtendsKeywordAction ExtendsKeywordActionInstance = new Parser.ExtendsKeywordAction();
      internal ExtendsKeywordAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_EXTENDS", parseState));
      }
    }
    /// <summary>
    /// Reduces T_TABLEEXTENSION text to a lowercased Identifier.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class TableExtensionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.TableExtensionAction TableExtensionActionInstance = new Parser.TableExtensionAction();
      internal TableExtensionAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_TABLEEXTENSION", parseState));
      }
    }
    /// <summary>
    /// Reduces T_IS text to a lowercased Identifier, e.g. "Is" gives "is".
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class IsKeywordAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.IsKeywordAction IsKeywordActionInstance = new Parser.IsKeywordAction();
      internal IsKeywordAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_IS", parseState));
      }
    }
    /// <summary>
    /// Singular counterpart of the references action: the T_PROPERTYTYPE_REFERENCE token's text
    /// becomes a lowercased Identifier.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class PropertyTypeReferenceAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.PropertyTypeReferenceAction PropertyTypeReferenceActionInstance = new Parser.PropertyTypeReferenceAction();
      internal PropertyTypeReferenceAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_PROPERTYTYPE_REFERENCE", parseState));
      }
    }
    /// <summary>
    /// Reduces T_ENUMEXTENSION text to a lowercased Identifier.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class EnumExtensionAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.EnumExtensionAction EnumExtensionActionInstance = new Parser.EnumExtensionAction();
      internal EnumExtensionAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_ENUMEXTENSION", parseState));
      }
    }
    /// <summary>
    /// Reduces T_FOREACH text to a lowercased Identifier, e.g. "ForEach" gives "foreach".
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class ForeachKeywordAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.ForeachKeywordAction ForeachKeywordActionInstance = new Parser.ForeachKeywordAction();
      internal ForeachKeywordAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_FOREACH", parseState));
      }
    }
    /// <summary>
    /// Reduces T_MOVEAFTER text to a lowercased Identifier.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class MoveAfterAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.MoveAfterAction MoveAfterActionInstance = new Parser.MoveAfterAction();
      internal MoveAfterAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_MOVEAFTER", parseState));
      }
    }
    /// <summary>
    /// Reduces T_ENUM text to a lowercased Identifier.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class EnumKeywordAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.EnumKeywordAction EnumKeywordActionInstance = new Parser.EnumKeywordAction();
      internal EnumKeywordAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_ENUM", parseState));
      }
    }
    /// <summary>
    /// Reduces T_ENTITLEMENT text to a lowercased Identifier.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class EntitlementAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.EntitlementAction EntitlementActionInstance = new Parser.EntitlementAction();
      internal EntitlementAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_ENTITLEMENT", parseState));
      }
    }
    /// <summary>
    /// Reduces T_PAGE text to a lowercased Identifier, e.g. "Page" gives "page".
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class PageKeywordAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.PageKeywordAction PageKeywordActionInstance = new Parser.PageKeywordAction();
      internal PageKeywordAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        string evaluatedParam = (string)parseState.GetInput(1);
        return (object) new Identifier(((string) evaluatedParam).ToLower(), global::ParserHelper.TokenPosition.Of(1,"T_PAGE", parseState));
      }
    }
    /// <summary>
    /// Final action for a whole compilation unit: combines the list of parsed objects with the
    /// namespace and using directives held in the lexer's AlParseState.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class CompilationUnitAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.CompilationUnitAction CompilationUnitActionInstance = new Parser.CompilationUnitAction();
      internal CompilationUnitAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        // The first symbol's value must already be a complete FSharpList of AlObject; an empty
        // list still produces a compilation unit.
        FSharpList<AlObject> ast = (FSharpList<AlObject>)parseState.GetInput(1);
        global::ParserHelper.AlParseState alParseState;
        // Reaches the lexer's buffer through the parser's local store, so the "LexBuffer" entry
        // must be stored there before parsing starts, and it must be a LexBuffer of char for the
        // cast to succeed.
        LexBuffer lexBuffer = (LexBuffer)parseState.ParserLocalStore["LexBuffer"];
        // The AlParseState lives in the buffer's own store under "AlParseState"; it must be
        // present there by the time this rule is reduced.
        alParseState = (global::ParserHelper.AlParseState)lexBuffer.BufferLocalStore["AlParseState"];
        // The namespace declaration and using directives come from the state object, not from the
        // parse stack, so their values are whatever that state holds at the time of this
        // reduction.
        return global::ParserHelper.ParseResultContainer.NewCompilationUnit(alParseState.namespaceDeclaration, alParseState.usingDirectives, ast);
      }
    }
    /// <summary>
    /// Final action for a rule that yields a single Property, wrapping it in the Property case of
    /// ParseResultContainer.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class PropertyResultAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.PropertyResultAction PropertyResultActionInstance = new Parser.PropertyResultAction();
      internal PropertyResultAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        // The cast requires the first symbol's value to be a Vallavan.Syntax.Property.
        global::Vallavan.Syntax.Property property = (global::Vallavan.Syntax.Property)parseState.GetInput(1);
        return global::ParserHelper.ParseResultContainer.NewProperty(property);
      }
    }
    /// <summary>
    /// Final action for a rule that yields a single Expression, wrapping it in the Expression case
    /// of ParseResultContainer.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class ExpressionResultAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState,object> {
      internal static readonly Parser.ExpressionResultAction ExpressionResultActionInstance = new Parser.ExpressionResultAction();
      internal ExpressionResultAction() { }
      public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState) {
        // The cast requires the first symbol's value to be a Vallavan.Syntax.Expression.
        global::Vallavan.Syntax.Expression expression = (global::Vallavan.Syntax.Expression)parseState.GetInput(1);
        return global::ParserHelper.ParseResultContainer.NewExpression(expression);
      }
    }
    /// <summary>
    /// Function form of Parser.tagOfToken, giving the integer tag the parse tables use to look up a
    /// token.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class TokenTagAction : global::Microsoft.FSharp.Core.FSharpFunc<token,int> {
      internal static readonly Parser.TokenTagAction TokenTagActionInstance = new Parser.TokenTagAction();
      internal TokenTagAction() { }
      public override int Invoke(token token) {
        return Parser.tagOfToken(token);
      }
    }
    /// <summary>
    /// Function form of Parser._fsyacc_dataOfToken, giving the value a token carries so actions can
    /// read it back through GetInput.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class TokenDataAction : global::Microsoft.FSharp.Core.FSharpFunc<token,object> {
      internal static readonly Parser.TokenDataAction TokenDataActionInstance = new Parser.TokenDataAction();
      internal TokenDataAction() { }
      public override object Invoke(token token) {
        return Parser._fsyacc_dataOfToken(token);
      }
    }
    /// <summary>
    /// Error hook that receives the parser's ParseErrorContext and returns F#'s unit.
    /// </summary>
    [global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class ParseErrorAction : global::Microsoft.FSharp.Core.FSharpFunc<ParseErrorContext<Parser.token>,global::Microsoft.FSharp.Core.Unit> {
      internal static readonly Parser.ParseErrorAction ParseErrorActionInstance = new Parser.ParseErrorAction();
      internal ParseErrorAction() { }
      public override global::Microsoft.FSharp.Core.Unit Invoke(ParseErrorContext<Parser.token> ctxt) {
        // parse_error_rich returns an F# option; None is represented as null, so the next check
        // tests whether a handler is set.
        FSharpOption<FSharpFunc<ParseErrorContext<Parser.token>,global::Microsoft.FSharp.Core.Unit>> print = global::Vallavan.Syntax.Parser.parse_error_rich<Parser.token, global::Microsoft.FSharp.Core.Unit>();
        // When a handler is set, the whole context goes to it and its result is returned.
        if (null != global::Vallavan.Syntax.Parser.parse_error_rich<Parser.token, global::Microsoft.FSharp.Core.Unit>()) return print.Value.Invoke(ctxt);
        string message = ctxt.Message;
        // With no handler, null is returned, which is how F# represents the unit value.
        return null;
      }
    }
  }
}
