/*
 * Builds parser reduction actions that turn a keyword token found where the grammar expects a name
 * into an Identifier. Each nested class is an FSharpFunc from IParseState to object, and the
 * parser runtime calls its Invoke when it reduces the matching rule. Invoke reads the semantic
 * value of right-hand symbol 1 as a string and passes it through Typex_String.Intern. It pairs the
 * result with a position built from the same symbol index and a token name string. Across the
 * classes, the Invoke bodies differ only in that token name, and each class exposes one shared
 * Instance that holds no fields of its own.
 */
using System;
using System.Diagnostics;

using Microsoft.FSharp.Core;
using FSharp.Text.Parsing;
using Vallavan.Basis;
using Vallavan.Syntax;
namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        internal sealed partial class EmptyParseAction2 : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Grammar action for a rule that reduces a single keyword token to an identifier. The
            /// keyword's own spelling becomes the name, so a keyword used as a name reads back as
            /// written in the source.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                // GetInput is 1-based in FsLexYacc, so index 1 is the semantic value of the first
                // symbol on the right-hand side of the rule being reduced. The cast assumes the
                // lexer attached the keyword's source text as a string; any other payload throws
                // InvalidCastException here.
                string input = (string)parseState.GetInput(1);
                // The position index 1 must match the GetInput index above, so the name and the
                // position describe the same symbol. The literal "T_MOVEFIRST" is passed through
                // as given; if this action is copied for another keyword, update it along with the
                // class name.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_MOVEFIRST", parseState));
            }

            /// <summary>
            /// The action keeps no fields, so one shared instance can serve every reduction and
            /// every parse.
            /// </summary>
            internal static readonly EmptyParseAction2 Instance = new EmptyParseAction2();
        }

        /// <summary>
        /// Serializable is kept because the action derives from FSharpFunc and may travel with the
        /// parser tables. It holds no fields, so there is no state to serialize.
        /// </summary>
        [Serializable]
        internal sealed class WhileToken : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Internal constructor: Instance is the intended way to get this action.
            /// </summary>
            [DebuggerNonUserCode]
            internal WhileToken() { }

            /// <summary>
            /// Keyword "while" used as a name. Converting the source text, not a fixed string,
            /// keeps the user's casing and spelling in the resulting name.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                // Index 1 is the first and only right-hand symbol of this rule. If the rule gains
                // a leading symbol, both this index and the position index below must move
                // together.
                string input = (string)parseState.GetInput(1);
                // The token name passed with the position must be the token this rule actually
                // matches, here T_WHILE. A mismatch still compiles and parses, but the position
                // carries the wrong token name.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_WHILE", parseState));
            }

            /// <summary>
            /// Stateless, so a single shared instance is enough; the parser tables can refer to it
            /// directly.
            /// </summary>
            internal static readonly WhileToken Instance = new WhileToken();
        }

        /// <summary>
        /// Reduction action for the T_IMPLEMENTS keyword used as a name. The parser calls Invoke,
        /// and the returned object becomes the semantic value of the rule's left-hand symbol.
        /// </summary>
        [Serializable]
        internal sealed class ImplementsToken2 : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// DebuggerNonUserCode makes the debugger step over this constructor. It is empty
            /// because the class has no fields to set up.
            /// </summary>
            [DebuggerNonUserCode]
            internal ImplementsToken2() { }

            /// <summary>
            /// Runs once per reduction of its rule. parseState describes only the reduction in
            /// progress, so every value the action needs is read from it before returning.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                // For example, if the lexer stored the string "Implements" for symbol 1, input is
                // "Implements". A null value would pass this cast unchanged and be handed on as
                // null.
                string input = (string)parseState.GetInput(1);
                // The Identifier is returned as object, as the FSharpFunc signature requires. A
                // rule that later reads this value through GetInput has to cast it back to
                // Identifier to use it.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_IMPLEMENTS", parseState));
            }

            /// <summary>
            /// Created by the static initializer the first time the class is used. The runtime runs
            /// that initializer once, so every caller gets the same object.
            /// </summary>
            internal static readonly ImplementsToken2 Instance = new ImplementsToken2();
        }

        /// <summary>
        /// Action for T_REPEATER in name position. It keeps no fields, which lets one instance be
        /// reused for every reduction of its rule.
        /// </summary>
        [Serializable]
        internal sealed class RepeaterToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal RepeaterToken2() { }

            /// <summary>
            /// Only symbol 1 is read. Any other symbols the rule might carry play no part in the
            /// resulting Identifier.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Same pattern as the other keyword actions. Only the token name passed with the
                // position differs.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_REPEATER", parseState));
            }

            internal static readonly RepeaterToken2 Instance = new RepeaterToken2();
        }

        /// <summary>
        /// Action for T_ASCENDING when the grammar reduces that keyword as a name.
        /// </summary>
        [Serializable]
        internal sealed class AscendingToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal AscendingToken2() { }

            /// <summary>
            /// For example, the text "ascending" gives an Identifier built from
            /// Typex_String.Intern("ascending"), with a position for symbol 1 tagged T_ASCENDING.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_ASCENDING", parseState));
            }

            internal static readonly AscendingToken2 Instance = new AscendingToken2();
        }

        /// <summary>
        /// Turns the T_RECORD keyword into an Identifier when the grammar reduces it as a name.
        /// </summary>
        [Serializable]
        internal sealed class RecordToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal RecordToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // A new Identifier is allocated on every call. The action caches nothing between
                // reductions, so two uses of the keyword in one source give two Identifier
                // objects.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_RECORD", parseState));
            }

            internal static readonly RecordToken2 Instance = new RecordToken2();
        }

        /// <summary>
        /// Action for T_REPORTEXTENSION in name position. It follows the same read-convert-return
        /// steps as the other actions here.
        /// </summary>
        [Serializable]
        internal sealed class ReportExtensionToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ReportExtensionToken2() { }

            public override object Invoke(IParseState parseState)
            {
                // input holds the keyword text exactly as the lexer stored it for symbol 1, for
                // example "ReportExtension". No case change or trimming happens in this method.
                string input = (string)parseState.GetInput(1);
                // The name comes from the matched text through ToName, so it follows the source
                // spelling.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_REPORTEXTENSION", parseState));
            }

            internal static readonly ReportExtensionToken2 Instance = new ReportExtensionToken2();
        }

        /// <summary>
        /// Action for T_SYSTEMACTION reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class SystemActionToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SystemActionToken2() { }

            /// <summary>
            /// Index 1 addresses the keyword itself. A different index would read another symbol of
            /// the rule, if the rule has one, and the name would no longer come from the keyword.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEMACTION", parseState));
            }

            internal static readonly SystemActionToken2 Instance = new SystemActionToken2();
        }

        /// <summary>
        /// Action for the property-type keyword T_PROPERTYTYPE_TEXTEXPRESSION, reduced to an
        /// Identifier so it can stand where a name is expected.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeTextExpressionToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeTextExpressionToken() { }

            public override object Invoke(IParseState parseState)
            {
                // The string from symbol 1 is taken only as name text. Nothing about the property
                // type it denotes is evaluated here.
                string input = (string)parseState.GetInput(1);
                // The token name string is longer than the class name suggests; keep it identical
                // to the token declared for this rule.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TEXTEXPRESSION", parseState));
            }

            internal static readonly PropertyTypeTextExpressionToken Instance = new PropertyTypeTextExpressionToken();
        }

        /// <summary>
        /// Action for T_ASSERTERROR in name position.
        /// </summary>
        [Serializable]
        internal sealed class AssertErrorToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal AssertErrorToken() { }

            /// <summary>
            /// Two things come from parseState: the value and the position, both for symbol 1. If
            /// they were read from different symbols, the name would be reported at the wrong
            /// place.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_ASSERTERROR", parseState));
            }

            internal static readonly AssertErrorToken Instance = new AssertErrorToken();
        }

        /// <summary>
        /// Action for T_DIV when that keyword is reduced as a name.
        /// </summary>
        [Serializable]
        internal sealed class DivToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal DivToken() { }

            public override object Invoke(IParseState parseState)
            {
                // For example, the text "DIV" reaches Typex_String.Intern as read. This method
                // applies no case folding, so the name starts from the source spelling.
                string input = (string)parseState.GetInput(1);
                // "div" here is a keyword used as a name, not the division operator. The same text
                // goes through ToName as any other keyword.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_DIV", parseState));
            }

            internal static readonly DivToken Instance = new DivToken();
        }

        /// <summary>
        /// Action for T_FOR in name position. No constructor argument or field ties it to a
        /// particular parse, so the same instance serves all of them.
        /// </summary>
        [Serializable]
        internal sealed class ForToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ForToken() { }

            /// <summary>
            /// Invoke only reads from parseState and does not change it. Calling it has no side
            /// effect in this method beyond building the returned Identifier.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Keyword "for" as a name; the token name must stay T_FOR to match this rule.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_FOR", parseState));
            }

            internal static readonly ForToken Instance = new ForToken();
        }

        /// <summary>
        /// Action for T_THEN reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class ThenToken : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The internal constructor limits construction to this assembly. Inside it, Instance
            /// already provides the shared object, so no further instances are needed.
            /// </summary>
            [DebuggerNonUserCode]
            internal ThenToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Keyword "then" as a name; the position is tagged T_THEN.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_THEN", parseState));
            }

            internal static readonly ThenToken Instance = new ThenToken();
        }

        /// <summary>
        /// Action for T_MODIFY used as a name.
        /// </summary>
        [Serializable]
        internal sealed class ModifyToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ModifyToken2() { }

            /// <summary>
            /// The returned value goes back to the parser runtime. The runtime keeps it as the
            /// semantic value of the reduced nonterminal until an enclosing rule reads it.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_MODIFY", parseState));
            }

            internal static readonly ModifyToken2 Instance = new ModifyToken2();
        }

        /// <summary>
        /// Action for T_COUNT. It builds an Identifier the same way as the other keyword actions
        /// and differs only in the token name.
        /// </summary>
        [Serializable]
        internal sealed class CountToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal CountToken2() { }

            public override object Invoke(IParseState parseState)
            {
                // For example, for the text "Count" the name is built from "Count" and the
                // position from symbol 1 with tag T_COUNT.
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_COUNT", parseState));
            }

            internal static readonly CountToken2 Instance = new CountToken2();
        }

        /// <summary>
        /// Action for T_KEYS in name position.
        /// </summary>
        [Serializable]
        internal sealed class KeysToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal KeysToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Name and position both come from the same parseState, so both refer to the
                // reduction currently in progress.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_KEYS", parseState));
            }

            internal static readonly KeysToken2 Instance = new KeysToken2();
        }

        /// <summary>
        /// Action for T_DO reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class DoToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal DoToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Keyword "do" as a name; the position is tagged T_DO.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_DO", parseState));
            }

            /// <summary>
            /// static readonly stops the reference from being replaced after initialization, so
            /// anything that stored Instance keeps pointing at the live object.
            /// </summary>
            internal static readonly DoToken Instance = new DoToken();
        }

        /// <summary>
        /// Action for T_TRUE when the grammar takes that keyword as a name.
        /// </summary>
        [Serializable]
        internal sealed class TrueToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TrueToken() { }

            /// <summary>
            /// The boxed result is an Identifier, never a boolean. Any later rule that reads this
            /// symbol sees a name.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // The literal keyword "true" reduces to an identifier here, not to a boolean
                // value. Which meaning applies is decided by the grammar rule that picks this
                // action.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_TRUE", parseState));
            }

            internal static readonly TrueToken Instance = new TrueToken();
        }

        /// <summary>
        /// Action for T_ADDAFTER in name position.
        /// </summary>
        [Serializable]
        internal sealed class AddAfterToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal AddAfterToken2() { }

            public override object Invoke(IParseState parseState)
            {
                // An empty string from the lexer is not rejected in this method. It is passed to
                // Typex_String.Intern like any other text.
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_ADDAFTER", parseState));
            }

            internal static readonly AddAfterToken2 Instance = new AddAfterToken2();
        }

        /// <summary>
        /// Action for the property-type keyword T_PROPERTYTYPE_COMMASEPARATEDSTRINGS, reduced to a
        /// name.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeCommaSeparatedStringsToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeCommaSeparatedStringsToken() { }

            /// <summary>
            /// Only the keyword's text is used. No list of strings is split or parsed in this
            /// action.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // The token name must match the grammar's token spelling, including the underscore
                // after PROPERTYTYPE.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDSTRINGS", parseState));
            }

            internal static readonly PropertyTypeCommaSeparatedStringsToken Instance = new PropertyTypeCommaSeparatedStringsToken();
        }

        /// <summary>
        /// Action for T_CUSTOMACTION in name position.
        /// </summary>
        [Serializable]
        internal sealed class CustomActionToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal CustomActionToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // The position tag T_CUSTOMACTION sits next to the name, so a position taken from
                // this Identifier names the keyword token it came from.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_CUSTOMACTION", parseState));
            }

            internal static readonly CustomActionToken2 Instance = new CustomActionToken2();
        }

        /// <summary>
        /// Action for T_MOVELAST reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class MoveLastToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal MoveLastToken2() { }

            public override object Invoke(IParseState parseState)
            {
                // For example, the text "MoveLast" becomes the name text, and symbol 1 supplies
                // the position.
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_MOVELAST", parseState));
            }

            internal static readonly MoveLastToken2 Instance = new MoveLastToken2();
        }

        /// <summary>
        /// Action for T_PERMISSIONSET when that keyword appears where a name is expected.
        /// </summary>
        [Serializable]
        internal sealed class PermissionSetToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PermissionSetToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Same construction as the sibling actions; only the tag string T_PERMISSIONSET
                // differs.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PERMISSIONSET", parseState));
            }

            internal static readonly PermissionSetToken2 Instance = new PermissionSetToken2();
        }

        /// <summary>
        /// Action for T_PART in name position.
        /// </summary>
        [Serializable]
        internal sealed class PartToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PartToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PART", parseState));
            }

            internal static readonly PartToken2 Instance = new PartToken2();
        }

        /// <summary>
        /// Action for T_VALUE reduced to a name. The text of symbol 1 becomes the whole name.
        /// </summary>
        [Serializable]
        internal sealed class ValueToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ValueToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_VALUE", parseState));
            }

            internal static readonly ValueToken2 Instance = new ValueToken2();
        }

        /// <summary>
        /// Action for T_ACTIONREF in name position.
        /// </summary>
        [Serializable]
        internal sealed class ActionRefToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ActionRefToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // If symbol 1 held something other than a string, the cast above would throw
                // InvalidCastException before this Identifier is built.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_ACTIONREF", parseState));
            }

            internal static readonly ActionRefToken2 Instance = new ActionRefToken2();
        }

        /// <summary>
        /// Action for T_PAGEEXTENSION reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class PageExtensionToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PageExtensionToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PAGEEXTENSION", parseState));
            }

            internal static readonly PageExtensionToken2 Instance = new PageExtensionToken2();
        }

        /// <summary>
        /// Action for T_USERCONTROL in name position.
        /// </summary>
        [Serializable]
        internal sealed class UserControlToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal UserControlToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // The tag string must equal the token the rule matches. Only then does the
                // position agree with the token the parser actually shifted.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_USERCONTROL", parseState));
            }

            internal static readonly UserControlToken2 Instance = new UserControlToken2();
        }

        /// <summary>
        /// Action for T_ORDER reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class OrderToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal OrderToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_ORDER", parseState));
            }

            internal static readonly OrderToken2 Instance = new OrderToken2();
        }

        /// <summary>
        /// Action for T_BREAK when that keyword is reduced as a name rather than used as a
        /// statement.
        /// </summary>
        [Serializable]
        internal sealed class BreakToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal BreakToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // For example, the text "break" gives an Identifier whose name comes from "break"
                // and whose position is tagged T_BREAK.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_BREAK", parseState));
            }

            internal static readonly BreakToken2 Instance = new BreakToken2();
        }

        /// <summary>
        /// Action for T_FALSE in name position.
        /// </summary>
        [Serializable]
        internal sealed class FalseToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FalseToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // As with "true", this produces a name, not a boolean constant.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_FALSE", parseState));
            }

            internal static readonly FalseToken Instance = new FalseToken();
        }

        /// <summary>
        /// Action for T_AVERAGE reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class AverageToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal AverageToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_AVERAGE", parseState));
            }

            internal static readonly AverageToken2 Instance = new AverageToken2();
        }

        /// <summary>
        /// Action for the property-type keyword T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS, used as a
        /// name.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeInterfaceImplementationsToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeInterfaceImplementationsToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // The token name must match the grammar's token exactly, not a shortened form of
                // the class name.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS", parseState));
            }

            internal static readonly PropertyTypeInterfaceImplementationsToken Instance = new PropertyTypeInterfaceImplementationsToken();
        }

        /// <summary>
        /// Action for T_SCHEMA in name position.
        /// </summary>
        [Serializable]
        internal sealed class SchemaToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SchemaToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_SCHEMA", parseState));
            }

            internal static readonly SchemaToken2 Instance = new SchemaToken2();
        }

        /// <summary>
        /// Action for T_FIELDELEMENT reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class FieldElementToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldElementToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // The name and position are built in one expression, so the Identifier is complete
                // when it is handed back and never exists without its position.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_FIELDELEMENT", parseState));
            }

            internal static readonly FieldElementToken2 Instance = new FieldElementToken2();
        }

        /// <summary>
        /// Action for the property-type keyword T_PROPERTYTYPE_CALCFORMULA, reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeCalcFormulaToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeCalcFormulaToken() { }

            public override object Invoke(IParseState parseState)
            {
                // The keyword text alone is read. No formula following it is read or checked by
                // this action.
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_CALCFORMULA", parseState));
            }

            internal static readonly PropertyTypeCalcFormulaToken Instance = new PropertyTypeCalcFormulaToken();
        }

        /// <summary>
        /// Action for the property-type keyword T_PROPERTYTYPE_INT32LITERAL, reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeInt32LiteralToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeInt32LiteralToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // The property-type keyword is turned into an ordinary name. Numeric meaning plays
                // no part in this action.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INT32LITERAL", parseState));
            }

            internal static readonly PropertyTypeInt32LiteralToken Instance = new PropertyTypeInt32LiteralToken();
        }

        /// <summary>
        /// Action for T_WITH in name position.
        /// </summary>
        [Serializable]
        internal sealed class WithToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal WithToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Keyword "with" as a name; the position is tagged T_WITH.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_WITH", parseState));
            }

            internal static readonly WithToken Instance = new WithToken();
        }

        /// <summary>
        /// Action for T_ANALYSISVIEW reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisViewToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal AnalysisViewToken2() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_ANALYSISVIEW", parseState));
            }

            internal static readonly AnalysisViewToken2 Instance = new AnalysisViewToken2();
        }

        /// <summary>
        /// Action for the property-type keyword T_PROPERTYTYPE_ENUMLITERAL, reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeEnumLiteralToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeEnumLiteralToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Same steps as the other actions: read the text of symbol 1, pass it through
                // Typex_String.Intern, and pair it with a T_PROPERTYTYPE_ENUMLITERAL position.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_ENUMLITERAL", parseState));
            }

            internal static readonly PropertyTypeEnumLiteralToken Instance = new PropertyTypeEnumLiteralToken();
        }

        /// <summary>
        /// Action for the property-type keyword T_PROPERTYTYPE_DECIMALPLACES, reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeDecimalPlacesToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeDecimalPlacesToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Only the keyword text is used; no decimal count is read here.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_DECIMALPLACES", parseState));
            }

            internal static readonly PropertyTypeDecimalPlacesToken Instance = new PropertyTypeDecimalPlacesToken();
        }

        /// <summary>
        /// Action for T_ADDLAST in name position.
        /// </summary>
        [Serializable]
        internal sealed class AddLastToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal AddLastToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // Keyword "addlast" as a name; the position is tagged T_ADDLAST.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_ADDLAST", parseState));
            }

            internal static readonly AddLastToken Instance = new AddLastToken();
        }

        /// <summary>
        /// Action for the property-type keyword T_PROPERTYTYPE_BOOLEAN, reduced to a name.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeBooleanToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeBooleanToken() { }

            public override object Invoke(IParseState parseState)
            {
                string input = (string)parseState.GetInput(1);
                // The property-type keyword is used as a name, not as a boolean value.
                return new Identifier(Typex_String.Intern(input), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_BOOLEAN", parseState));
            }

            /// <summary>
            /// Like every Instance here, this one is created once on first use of the class and
            /// then shared by all reductions of its rule.
            /// </summary>
            internal static readonly PropertyTypeBooleanToken Instance = new PropertyTypeBooleanToken();
        }
    }
}
