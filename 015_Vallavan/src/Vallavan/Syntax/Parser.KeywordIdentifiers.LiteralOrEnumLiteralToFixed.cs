/*
 * Builds the semantic value for each keyword or property-type token in an FsYacc-based parser,
 * with one small action class per token kind. Each action reads the string payload of the first
 * right-hand-side symbol, passes it through Typex_String.Intern, and pairs it with a position.
 * That position comes from TokenPosition.Of, given index 1, a fixed token label and the parse
 * state. The result is boxed as an Identifier so the untyped action table can carry it until a
 * consuming rule casts it back. No action has fields, and each one is reached through its static
 * Instance, so one object serves every reduction of every parse. Apart from the class name, the
 * label string is the only thing that differs between the classes, and it alone ties each action
 * to its token kind.
 */
using System;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
      /// <summary>
      /// One parser action per token kind, all with the same shape: read the token text at position
      /// 1, pass it through the same string routine, and wrap it with its position in an
      /// Identifier. Being an FSharpFunc subclass lets it sit in the F# action table.
      /// [Serializable] is kept so the action can be serialized like other F# closures.
      /// </summary>
      [Serializable]
      internal sealed class LiteralOrEnumLiteralToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        /// <summary>
        /// The empty constructor is hidden from the debugger so stepping through a parse does not
        /// stop in it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal LiteralOrEnumLiteralToken()
        {
        }

        /// <summary>
        /// Runs once per reduction of the rule that ends in this property-type token. It reads only
        /// parseState and keeps no state between calls, so one shared instance can serve every
        /// parse. The result is boxed as object because FsYacc action tables are untyped, and the
        /// grammar rules that consume it cast it back to Identifier.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // GetInput is 1-based in FsYacc, so index 1 is the first symbol on the rule's right-hand
          // side, the keyword itself. The cast assumes the lexer attached a string to this token.
          // Any other payload throws InvalidCastException here instead of producing a node.
          string str = (string) parseState.GetInput(1);
          // The position index and the token name passed to TokenPosition.Of must match the symbol
          // read by GetInput. If the name is copied from a neighbouring action and not updated,
          // the node points at the wrong token kind. Here the text goes through
          // Typex_String.Intern before it is stored, so the Identifier never
          // holds the raw lexeme.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERALORENUMLITERAL", parseState));
        }

        /// <summary>
        /// A single shared instance is enough because the action has no fields. The parser table
        /// can refer to this instance instead of allocating a closure per reduction. It is created
        /// during type initialization, before the first Invoke.
        /// </summary>
        internal static readonly Parser.LiteralOrEnumLiteralToken Instance = new Parser.LiteralOrEnumLiteralToken();
      }

      /// <summary>
      /// Action for the T_CONTROLADDIN token. Its body has the same two steps as
      /// LiteralOrEnumLiteralToken above, so that class's summary holds here and for every class
      /// below.
      /// </summary>
      [Serializable]
      internal sealed class ControlAddinToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        /// <summary>
        /// Takes no arguments and stores nothing, because the action needs no data of its own. All
        /// it does is run the FSharpFunc base constructor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ControlAddinToken()
        {
        }

        /// <summary>
        /// The parser engine calls this when it reduces a rule bound to this action. parseState
        /// gives access to the values of the symbols on that rule's right-hand side.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // Same rule as every other token action: the position-1 symbol must carry a string,
          // otherwise the cast fails.
          string str = (string) parseState.GetInput(1);
          // "T_CONTROLADDIN" labels the position, so it must stay in step with the token this
          // action is attached to.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_CONTROLADDIN", parseState));
        }

        /// <summary>
        /// This reference is set once by the type initializer. The parser table can point at it for
        /// every ControlAddin reduction instead of creating new objects.
        /// </summary>
        internal static readonly Parser.ControlAddinToken Instance = new Parser.ControlAddinToken();
      }

      /// <summary>
      /// Action for the T_NOT token. It fits any rule whose first right-hand-side symbol is that
      /// token.
      /// </summary>
      [Serializable]
      internal sealed class NotToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal NotToken()
        {
        }

        /// <summary>
        /// The index passed to GetInput is fixed at 1, so this action only suits rules where T_NOT
        /// comes first. In a rule with the keyword further right it would read another symbol's
        /// value and either throw on the cast or wrap the wrong text.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // The negation keyword is kept as an Identifier rather than an operator node, so its
          // text and position reach later rules unchanged.
          string str = (string) parseState.GetInput(1);
          // The label must stay "T_NOT" for diagnostics to name the right token.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_NOT", parseState));
        }

        /// <summary>
        /// The action has no fields, so parses that use this shared instance at the same time pass
        /// no data to each other through it.
        /// </summary>
        internal static readonly Parser.NotToken Instance = new Parser.NotToken();
      }

      /// <summary>
      /// Action for the T_EXIST token. Its body matches every other action in this class group
      /// except for the label string.
      /// </summary>
      [Serializable]
      internal sealed class ExistToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExistToken()
        {
        }

        /// <summary>
        /// Example: when the rule's first symbol is a T_EXIST token whose value is a string s, the
        /// call returns an Identifier built from Intern(s) and from whatever TokenPosition.Of gives
        /// for index 1 under this label.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // Reads the keyword text at position 1. A non-string payload throws here.
          string str = (string) parseState.GetInput(1);
          // "T_EXIST" and "T_EXIT" differ by one letter, so check this label when copying either
          // action.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_EXIST", parseState));
        }

        /// <summary>
        /// The type initializer sets this field before it is first read, so code that takes
        /// ExistToken.Instance always gets the constructed action.
        /// </summary>
        internal static readonly Parser.ExistToken Instance = new Parser.ExistToken();
      }

      /// <summary>
      /// Action for the T_EXIT token, kept as its own class so this token kind has its own action
      /// and label.
      /// </summary>
      [Serializable]
      internal sealed class ExitToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ExitToken()
        {
        }

        /// <summary>
        /// Apart from the label, this body is the same as ExistToken.Invoke. The parser can only
        /// tell the two actions apart by which table entry refers to which Instance.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // A null payload passes a string cast unchanged, so only a payload of another type
          // throws at this step.
          string str = (string) parseState.GetInput(1);
          // Label must stay "T_EXIT", distinct from "T_EXIST" in the action above.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_EXIT", parseState));
        }

        /// <summary>
        /// One instance is shared by every T_EXIT reduction.
        /// </summary>
        internal static readonly Parser.ExitToken Instance = new Parser.ExitToken();
      }

      /// <summary>
      /// Action for the T_LABEL token. It returns the same Identifier shape that any other keyword
      /// action here returns.
      /// </summary>
      [Serializable]
      internal sealed class LabelToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal LabelToken()
        {
        }

        /// <summary>
        /// It reads nothing but parseState, so the result depends only on the position-1 symbol
        /// value and the position data built from the same state.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // Position 1 must hold the value the lexer attached to the T_LABEL token of this rule.
          string str = (string) parseState.GetInput(1);
          // The literal 1 appears twice here, once in GetInput and once in TokenPosition.Of.
          // Changing one without the other would pair the text of one symbol with the position of
          // a different one.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_LABEL", parseState));
        }

        /// <summary>
        /// The field is static and read-only, so the reference cannot be replaced after type
        /// initialization.
        /// </summary>
        internal static readonly Parser.LabelToken Instance = new Parser.LabelToken();
      }

      /// <summary>
      /// Action for the T_MIN token.
      /// </summary>
      [Serializable]
      internal sealed class MinToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal MinToken()
        {
        }

        /// <summary>
        /// Same two steps as the other actions: read and cast the position-1 value, then build the
        /// Identifier under the T_MIN label.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The Identifier is returned as object. A rule that reads this value must cast it back
          // to Identifier, or that cast throws InvalidCastException.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_MIN", parseState));
        }

        /// <summary>
        /// This is the single shared T_MIN action.
        /// </summary>
        internal static readonly Parser.MinToken Instance = new Parser.MinToken();
      }

      /// <summary>
      /// Action for the T_TO token.
      /// </summary>
      [Serializable]
      internal sealed class ToToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ToToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // If the grammar rule that uses this action has more symbols, they are not read here.
          // Only the first symbol reaches the Identifier.
          string str = (string) parseState.GetInput(1);
          // Position 1 is the keyword itself. The label "T_TO" must match the token in the grammar
          // rule.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_TO", parseState));
        }

        /// <summary>
        /// Shared instance for T_TO reductions.
        /// </summary>
        internal static readonly Parser.ToToken Instance = new Parser.ToToken();
      }

      /// <summary>
      /// Action for the T_PROTECTED token.
      /// </summary>
      [Serializable]
      internal sealed class ProtectedToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ProtectedToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // Here the keyword text is the payload itself. No lookup or check of its content happens
          // before it is wrapped.
          string str = (string) parseState.GetInput(1);
          // Each call creates a new Identifier, so two reductions of the same keyword never share
          // a node even though they share this action.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROTECTED", parseState));
        }

        /// <summary>
        /// Shared instance for T_PROTECTED reductions.
        /// </summary>
        internal static readonly Parser.ProtectedToken Instance = new Parser.ProtectedToken();
      }

      /// <summary>
      /// Action for the T_TABLEDATA token.
      /// </summary>
      [Serializable]
      internal sealed class TableDataToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal TableDataToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // The value at position 1 must already be a string when this runs. This action does no
          // conversion from other types.
          string str = (string) parseState.GetInput(1);
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_TABLEDATA", parseState));
        }

        /// <summary>
        /// Shared instance for T_TABLEDATA reductions.
        /// </summary>
        internal static readonly Parser.TableDataToken Instance = new Parser.TableDataToken();
      }

      /// <summary>
      /// Action for the T_FIELD token. It is separate from FieldAttributeToken and FieldGroupToken,
      /// which use their own labels.
      /// </summary>
      [Serializable]
      internal sealed class FieldToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal FieldToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The label "T_FIELD" is a prefix of "T_FIELDATTRIBUTE" and "T_FIELDGROUP", so copying
          // between these three actions needs care with the full string.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_FIELD", parseState));
        }

        /// <summary>
        /// Shared instance for T_FIELD reductions.
        /// </summary>
        internal static readonly Parser.FieldToken Instance = new Parser.FieldToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_STRINGLITERAL token.
      /// </summary>
      [Serializable]
      internal sealed class StringLiteralToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal StringLiteralToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // Even though the label names a string-literal property type, the payload goes through
          // Intern like every keyword and is not unquoted or unescaped here.
          string str = (string) parseState.GetInput(1);
          // The property-type token text is stored in the Identifier, not a string literal's
          // value. Which token this is comes only from the label "T_PROPERTYTYPE_STRINGLITERAL".
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_STRINGLITERAL", parseState));
        }

        /// <summary>
        /// Shared instance for T_PROPERTYTYPE_STRINGLITERAL reductions.
        /// </summary>
        internal static readonly Parser.StringLiteralToken Instance = new Parser.StringLiteralToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_IMAGE token.
      /// </summary>
      [Serializable]
      internal sealed class ImageToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ImageToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The result keeps only the token text and its position. Nothing beyond the label
          // records which property type it was.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_IMAGE", parseState));
        }

        /// <summary>
        /// Shared instance for T_PROPERTYTYPE_IMAGE reductions.
        /// </summary>
        internal static readonly Parser.ImageToken Instance = new Parser.ImageToken();
      }

      /// <summary>
      /// Action for the T_MOD token.
      /// </summary>
      [Serializable]
      internal sealed class ModToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ModToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // Reads the value of the token that begins the reduced rule.
          string str = (string) parseState.GetInput(1);
          // The modulo keyword becomes an Identifier like any other keyword. Later rules decide
          // what it means.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_MOD", parseState));
        }

        /// <summary>
        /// Shared instance for T_MOD reductions.
        /// </summary>
        internal static readonly Parser.ModToken Instance = new Parser.ModToken();
      }

      /// <summary>
      /// Action for the T_FIELDATTRIBUTE token.
      /// </summary>
      [Serializable]
      internal sealed class FieldAttributeToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal FieldAttributeToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Position index 1 and label "T_FIELDATTRIBUTE" together describe the same symbol that
          // GetInput just read.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_FIELDATTRIBUTE", parseState));
        }

        /// <summary>
        /// Shared instance for T_FIELDATTRIBUTE reductions.
        /// </summary>
        internal static readonly Parser.FieldAttributeToken Instance = new Parser.FieldAttributeToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST token. Invoke reads
      /// only one symbol, so the result is a single Identifier for the token's text, not a list of
      /// entries.
      /// </summary>
      [Serializable]
      internal sealed class CommaSeparatedIdentifierEqualsStringListToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CommaSeparatedIdentifierEqualsStringListToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // No splitting on commas or equals signs happens here. The whole payload becomes one
          // interned string.
          string str = (string) parseState.GetInput(1);
          // This label is the longest in the file, and a typo would break only the position label,
          // not the parse.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST", parseState));
        }

        /// <summary>
        /// Shared instance for this property-type token.
        /// </summary>
        internal static readonly Parser.CommaSeparatedIdentifierEqualsStringListToken Instance = new Parser.CommaSeparatedIdentifierEqualsStringListToken();
      }

      /// <summary>
      /// Action for the T_PROFILEEXTENSION token.
      /// </summary>
      [Serializable]
      internal sealed class ProfileExtensionToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ProfileExtensionToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The label here names the token kind. The payload string holds whatever text the lexer
          // attached.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROFILEEXTENSION", parseState));
        }

        /// <summary>
        /// Shared instance for T_PROFILEEXTENSION reductions.
        /// </summary>
        internal static readonly Parser.ProfileExtensionToken Instance = new Parser.ProfileExtensionToken();
      }

      /// <summary>
      /// Action for the T_INTERFACE token.
      /// </summary>
      [Serializable]
      internal sealed class InterfaceToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal InterfaceToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Like the other actions, this always reports position 1, whatever the length of the
          // rule being reduced.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_INTERFACE", parseState));
        }

        /// <summary>
        /// Shared instance for T_INTERFACE reductions.
        /// </summary>
        internal static readonly Parser.InterfaceToken Instance = new Parser.InterfaceToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_INTEGEREXPRESSION token.
      /// </summary>
      [Serializable]
      internal sealed class IntegerExpressionToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal IntegerExpressionToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          // The payload is cast to string, not to a number, so an integer value at position 1
          // would throw here instead of being converted.
          string str = (string) parseState.GetInput(1);
          // The property type is recorded as an Identifier. The integer expression itself is not
          // parsed here.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INTEGEREXPRESSION", parseState));
        }

        /// <summary>
        /// Shared instance for this property-type token.
        /// </summary>
        internal static readonly Parser.IntegerExpressionToken Instance = new Parser.IntegerExpressionToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_COMMASEPARATEDREFERENCES token. The whole token value
      /// becomes one Identifier, and the references are not separated here.
      /// </summary>
      [Serializable]
      internal sealed class CommaSeparatedReferencesToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CommaSeparatedReferencesToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The label must match this property-type token exactly, including the "T_PROPERTYTYPE_"
          // prefix.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDREFERENCES", parseState));
        }

        /// <summary>
        /// Shared instance for this property-type token.
        /// </summary>
        internal static readonly Parser.CommaSeparatedReferencesToken Instance = new Parser.CommaSeparatedReferencesToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL token.
      /// </summary>
      [Serializable]
      internal sealed class CommaSeparatedIdentifierOrLiteralToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal CommaSeparatedIdentifierOrLiteralToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // This action does not decide whether the text is an identifier or a literal. It stores
          // the payload as is, after Intern.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL", parseState));
        }

        /// <summary>
        /// Shared instance for this property-type token.
        /// </summary>
        internal static readonly Parser.CommaSeparatedIdentifierOrLiteralToken Instance = new Parser.CommaSeparatedIdentifierOrLiteralToken();
      }

      /// <summary>
      /// Action for the T_FIELDGROUP token.
      /// </summary>
      [Serializable]
      internal sealed class FieldGroupToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal FieldGroupToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The label "T_FIELDGROUP" must stay distinct from "T_FIELD" even though the two strings
          // share a prefix.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_FIELDGROUP", parseState));
        }

        /// <summary>
        /// Shared instance for T_FIELDGROUP reductions.
        /// </summary>
        internal static readonly Parser.FieldGroupToken Instance = new Parser.FieldGroupToken();
      }

      /// <summary>
      /// Action for the T_OPTION token.
      /// </summary>
      [Serializable]
      internal sealed class OptionToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal OptionToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Returns the new Identifier directly, with no extra wrapping for optional or repeated
          // forms.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_OPTION", parseState));
        }

        /// <summary>
        /// Shared instance for T_OPTION reductions.
        /// </summary>
        internal static readonly Parser.OptionToken Instance = new Parser.OptionToken();
      }

      /// <summary>
      /// Action for the T_IS token.
      /// </summary>
      [Serializable]
      internal sealed class IsToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal IsToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Same pattern: a string payload is required at position 1 and the "T_IS" label must
          // match.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_IS", parseState));
        }

        /// <summary>
        /// Shared instance for T_IS reductions.
        /// </summary>
        internal static readonly Parser.IsToken Instance = new Parser.IsToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_REFERENCE token. It is separate from
      /// CommaSeparatedReferencesToken, which handles the comma-separated form under its own label.
      /// </summary>
      [Serializable]
      internal sealed class ReferenceToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReferenceToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // A single reference token gives a single Identifier carrying its text and its position.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_REFERENCE", parseState));
        }

        /// <summary>
        /// Shared instance for T_PROPERTYTYPE_REFERENCE reductions.
        /// </summary>
        internal static readonly Parser.ReferenceToken Instance = new Parser.ReferenceToken();
      }

      /// <summary>
      /// Action for the T_ENUMEXTENSION token. It is separate from EnumToken and from the
      /// enum-literal property-type action at the top.
      /// </summary>
      [Serializable]
      internal sealed class EnumExtensionToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal EnumExtensionToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The label "T_ENUMEXTENSION" starts with "T_ENUM", so check the full string when
          // copying from EnumToken.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_ENUMEXTENSION", parseState));
        }

        /// <summary>
        /// Shared instance for T_ENUMEXTENSION reductions.
        /// </summary>
        internal static readonly Parser.EnumExtensionToken Instance = new Parser.EnumExtensionToken();
      }

      /// <summary>
      /// Action for the T_FOREACH token.
      /// </summary>
      [Serializable]
      internal sealed class ForeachToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ForeachToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The keyword's value becomes the Identifier text, so later rules see the text the lexer
          // supplied and not a fixed spelling.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_FOREACH", parseState));
        }

        /// <summary>
        /// Shared instance for T_FOREACH reductions.
        /// </summary>
        internal static readonly Parser.ForeachToken Instance = new Parser.ForeachToken();
      }

      /// <summary>
      /// Action for the T_MOVEAFTER token.
      /// </summary>
      [Serializable]
      internal sealed class MoveAfterToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal MoveAfterToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The label is one word with no separator, matching the token name the grammar uses.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_MOVEAFTER", parseState));
        }

        /// <summary>
        /// Shared instance for T_MOVEAFTER reductions.
        /// </summary>
        internal static readonly Parser.MoveAfterToken Instance = new Parser.MoveAfterToken();
      }

      /// <summary>
      /// Action for the T_ENUM token.
      /// </summary>
      [Serializable]
      internal sealed class EnumToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal EnumToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Only the text at position 1 is kept. Any enum body in the same rule is not read by
          // this action.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_ENUM", parseState));
        }

        /// <summary>
        /// Shared instance for T_ENUM reductions.
        /// </summary>
        internal static readonly Parser.EnumToken Instance = new Parser.EnumToken();
      }

      /// <summary>
      /// Action for the T_ENTITLEMENT token.
      /// </summary>
      [Serializable]
      internal sealed class EntitlementToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal EntitlementToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Builds the Identifier from the interned text and the position under label
          // "T_ENTITLEMENT".
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_ENTITLEMENT", parseState));
        }

        /// <summary>
        /// Shared instance for T_ENTITLEMENT reductions.
        /// </summary>
        internal static readonly Parser.EntitlementToken Instance = new Parser.EntitlementToken();
      }

      /// <summary>
      /// Action for the T_PAGE token.
      /// </summary>
      [Serializable]
      internal sealed class PageToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal PageToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The position object comes from TokenPosition.Of, using the same parseState that
          // supplied the text.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PAGE", parseState));
        }

        /// <summary>
        /// Shared instance for T_PAGE reductions.
        /// </summary>
        internal static readonly Parser.PageToken Instance = new Parser.PageToken();
      }

      /// <summary>
      /// Action for the T_ID token.
      /// </summary>
      [Serializable]
      internal sealed class IdToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal IdToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // "T_ID" labels the identifier-property token. The text goes through the same routine as
          // every keyword.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_ID", parseState));
        }

        /// <summary>
        /// Shared instance for T_ID reductions.
        /// </summary>
        internal static readonly Parser.IdToken Instance = new Parser.IdToken();
      }

      /// <summary>
      /// Action for the T_DATASET token.
      /// </summary>
      [Serializable]
      internal sealed class DatasetToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DatasetToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The string at position 1 goes to Intern before the Identifier is built. Both arguments
          // are evaluated before the constructor runs.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_DATASET", parseState));
        }

        /// <summary>
        /// Shared instance for T_DATASET reductions.
        /// </summary>
        internal static readonly Parser.DatasetToken Instance = new Parser.DatasetToken();
      }

      /// <summary>
      /// Action for the T_FILEUPLOADACTION token.
      /// </summary>
      [Serializable]
      internal sealed class FileUploadActionToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal FileUploadActionToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Same two steps as the other actions, under the label "T_FILEUPLOADACTION".
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_FILEUPLOADACTION", parseState));
        }

        /// <summary>
        /// Shared instance for T_FILEUPLOADACTION reductions.
        /// </summary>
        internal static readonly Parser.FileUploadActionToken Instance = new Parser.FileUploadActionToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_DATAITEMLINK token.
      /// </summary>
      [Serializable]
      internal sealed class DataItemLinkToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DataItemLinkToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The label keeps the "T_PROPERTYTYPE_" prefix used by the other property-type tokens.
          // Keep it when renaming.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_DATAITEMLINK", parseState));
        }

        /// <summary>
        /// Shared instance for this property-type token.
        /// </summary>
        internal static readonly Parser.DataItemLinkToken Instance = new Parser.DataItemLinkToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_TABLERELATION token.
      /// </summary>
      [Serializable]
      internal sealed class TableRelationToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal TableRelationToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Same pattern as the other property-type actions. Only the label differs.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLERELATION", parseState));
        }

        /// <summary>
        /// Shared instance for this property-type token.
        /// </summary>
        internal static readonly Parser.TableRelationToken Instance = new Parser.TableRelationToken();
      }

      /// <summary>
      /// Action for the T_TEMPORARY token.
      /// </summary>
      [Serializable]
      internal sealed class TemporaryToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal TemporaryToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The result is one Identifier per reduction. This action keeps no count or record of
          // earlier ones.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_TEMPORARY", parseState));
        }

        /// <summary>
        /// Shared instance for T_TEMPORARY reductions.
        /// </summary>
        internal static readonly Parser.TemporaryToken Instance = new Parser.TemporaryToken();
      }

      /// <summary>
      /// Action for the T_NAMESPACE token.
      /// </summary>
      [Serializable]
      internal sealed class NamespaceToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal NamespaceToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Only the first symbol is read, so a namespace name that follows the keyword in the
          // same rule is not part of this Identifier.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_NAMESPACE", parseState));
        }

        /// <summary>
        /// Shared instance for T_NAMESPACE reductions.
        /// </summary>
        internal static readonly Parser.NamespaceToken Instance = new Parser.NamespaceToken();
      }

      /// <summary>
      /// Action for the T_PROPERTYTYPE_ORDERBY token.
      /// </summary>
      [Serializable]
      internal sealed class OrderByToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal OrderByToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Same pattern as the other property-type actions. Only the label differs.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_ORDERBY", parseState));
        }

        /// <summary>
        /// Shared instance for this property-type token.
        /// </summary>
        internal static readonly Parser.OrderByToken Instance = new Parser.OrderByToken();
      }

      /// <summary>
      /// Action for the T_LOCAL token.
      /// </summary>
      [Serializable]
      internal sealed class LocalToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal LocalToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The label "T_LOCAL" ties the position to this token kind. Reusing another action's
          // label would name the wrong kind.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_LOCAL", parseState));
        }

        /// <summary>
        /// Shared instance for T_LOCAL reductions.
        /// </summary>
        internal static readonly Parser.LocalToken Instance = new Parser.LocalToken();
      }

      /// <summary>
      /// Action for the T_LAYOUT token.
      /// </summary>
      [Serializable]
      internal sealed class LayoutToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal LayoutToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // Builds the Identifier from the interned position-1 text and the position under
          // "T_LAYOUT".
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_LAYOUT", parseState));
        }

        /// <summary>
        /// Shared instance for T_LAYOUT reductions.
        /// </summary>
        internal static readonly Parser.LayoutToken Instance = new Parser.LayoutToken();
      }

      /// <summary>
      /// Action for the T_FIXED token.
      /// </summary>
      [Serializable]
      internal sealed class FixedToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal FixedToken()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
          string str = (string) parseState.GetInput(1);
          // The last keyword action. Any new action should copy this shape and change only the
          // class name and the label.
          return (object) new Identifier(Vallavan.Basis.Typex_String.Intern(str), global::ParserHelper.TokenPosition.Of(1, "T_FIXED", parseState));
        }

        /// <summary>
        /// Shared instance for T_FIXED reductions. Like every Instance here, it is created when its
        /// own class is first initialized, not when Parser is.
        /// </summary>
        internal static readonly Parser.FixedToken Instance = new Parser.FixedToken();
      }

      [Serializable]
      internal sealed partial class EmptyParseAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
      {
        /// <summary>
        /// The debugger skips this constructor too. The Invoke body for this action is defined in
        /// another part of the partial class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal EmptyParseAction()
        {
        }
      }
    }
}
