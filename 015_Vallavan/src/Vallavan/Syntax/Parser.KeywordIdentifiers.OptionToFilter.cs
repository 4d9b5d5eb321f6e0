/*
 * Turns a keyword token, or a plain T_ID token, into an Identifier node, so these words can be
 * used wherever the grammar expects a name. Each nested class is a stateless FSharpFunc from
 * IParseState to object that the parse engine calls when it reduces a rule. The call reads the
 * value of right-hand symbol 1, casts it to string and passes it through Typex_String.Intern. It
 * then pairs that result with the position ParserHelper.TokenPosition.Of gives for symbol 1 and
 * the class's own token name. Every class creates its single Instance in a static constructor, and
 * no state is shared between classes, so calls can come in any order and repeat across parses.
 */
using System;
using System.Runtime;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        internal sealed partial class OptionToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Semantic action for a production whose first right-hand symbol is the T_OPTION
            /// keyword. It turns that keyword back into a plain name node so the word can also be
            /// used where the grammar expects a name. The result is typed object because the
            /// parser's value stack is untyped, so the rule that consumes it must cast it back to
            /// Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Symbol indexes in FsLexYacc are 1-based. Index 1 is the first symbol of the
                // matched rule, which is this keyword token. Changing the index here without
                // changing it in TokenPosition.Of below would pair one symbol's text with another
                // symbol's position.
                object input = parseState.GetInput(1);
                // The lexer must attach the keyword's source text as a string. Any other payload
                // makes this cast throw InvalidCastException and aborts the parse. A null payload
                // passes the cast and goes on into the call below.
                string input2 = (string)input;
                // The Identifier is built from the text returned by this call, not from the raw
                // token text.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The index 1 and the token name must match the symbol read above. The position is
                // taken from the parse state for that symbol, so the node points at the keyword's
                // own place in the source.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_OPTION", parseState));
            }

            /// <summary>
            /// One shared instance per action. Invoke keeps no state between calls, so the parser
            /// tables can reuse it for every reduction.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.OptionToken2 Instance;

            /// <summary>
            /// The static constructor runs before the first use of Instance, so the table never
            /// sees a null action.
            /// </summary>
            static OptionToken2()
            {
                // A static readonly field can be set only in its initializer or in this static
                // constructor, so after this line nothing can replace the shared action.
                global::Vallavan.Syntax.Parser.OptionToken2.Instance = new global::Vallavan.Syntax.Parser.OptionToken2();
            }
        }

        /// <summary>
        /// Same action for the T_EXTENDS keyword: read symbol 1 as a string, pass it through the
        /// same call, and wrap it with its position.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExtendsToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The constructor is internal because only the Instance field below creates this
            /// action. DebuggerNonUserCode keeps the debugger from stepping into it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExtendsToken()
            {
            }

            /// <summary>
            /// A non-string payload on symbol 1 throws here, exactly as in the other keyword
            /// actions.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Symbol 1 is the T_EXTENDS token itself. GetInput returns the value the lexer
                // attached to it, typed object because every symbol's value on the stack is held
                // that way.
                object input = parseState.GetInput(1);
                // This is a hard cast rather than "as", so a payload of the wrong type stops here
                // with InvalidCastException instead of reaching the Identifier as null.
                string input2 = (string)input;
                // The Identifier's name is the string this call returns, not input2 itself, so
                // whatever the call does to the text shows up in the syntax tree.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The token name must stay "T_EXTENDS" with index 1 to match the symbol that was
                // read.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_EXTENDS", parseState));
            }

            /// <summary>
            /// Static readonly: once the static constructor has run, this reference stays fixed for
            /// the life of the application domain.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.ExtendsToken Instance;

            /// <summary>
            /// Because the static constructor is explicit, the runtime runs it once, just before
            /// the first access to any static member of this class, even if several threads arrive
            /// together.
            /// </summary>
            static ExtendsToken()
            {
                // If this constructor threw, the class would stay uninitialized and every later
                // read of Instance would throw TypeInitializationException.
                global::Vallavan.Syntax.Parser.ExtendsToken.Instance = new global::Vallavan.Syntax.Parser.ExtendsToken();
            }
        }

        /// <summary>
        /// Action for the T_TABLEEXTENSION keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TableExtensionToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The attribute covers only this empty constructor; Invoke carries no such attribute,
            /// so the debugger can still step into the action itself.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TableExtensionToken()
            {
            }

            /// <summary>
            /// Called once per reduction of a T_TABLEEXTENSION rule. The object it returns becomes
            /// that rule's value for whichever rule consumes it next.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // If the matched rule has more symbols after the keyword, their values are never
                // read here, so they are dropped from the result.
                object input = parseState.GetInput(1);
                // The cast also fixes what the lexer must do: when it produces T_TABLEEXTENSION,
                // its payload has to be the source text as a string.
                string input2 = (string)input;
                // Example: if the lexer attached the string "X", n is whatever
                // Typex_String.Intern("X") returns, and that value becomes the node's name.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The index and token name here follow the same pairing rule as the other actions.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_TABLEEXTENSION", parseState));
            }

            /// <summary>
            /// The single object that stands for this action; Invoke reads only the parse state it
            /// is given, so sharing it across parses is harmless.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.TableExtensionToken Instance;

            /// <summary>
            /// Initialization is tied to the first access of Instance, not to the loading of
            /// Parser, so actions that are never used are never built.
            /// </summary>
            static TableExtensionToken()
            {
                // The internal constructor above is the only one, so this is the normal way an
                // IsToken2-style action comes into being; here it creates the TableExtensionToken.
                global::Vallavan.Syntax.Parser.TableExtensionToken.Instance = new global::Vallavan.Syntax.Parser.TableExtensionToken();
            }
        }

        /// <summary>
        /// Action for the T_IS keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IsToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Marks the parameterless constructor as code the debugger skips when stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IsToken2()
            {
            }

            /// <summary>
            /// Reads the parse state only for symbol 1; it never pushes or pops the parser's stacks
            /// itself.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // The index passed to GetInput counts from 1, so index 1 is the T_IS keyword and
                // not a symbol before it.
                object input = parseState.GetInput(1);
                // A token without a string payload, for example one carrying a number, throws here
                // and the parse of the whole input stops.
                string input2 = (string)input;
                // The result of this call, not the raw token text, is stored in the node, so two
                // identical words from different places pass through the same call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The index and token name stay paired with the symbol read at index 1.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_IS", parseState));
            }

            /// <summary>
            /// Holds the only instance this file creates for T_IS.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.IsToken2 Instance;

            /// <summary>
            /// Runs once per application domain, before the first read of Instance.
            /// </summary>
            static IsToken2()
            {
                // Creating the object here, not lazily in Invoke, means every caller that reaches
                // Instance gets a non-null action.
                global::Vallavan.Syntax.Parser.IsToken2.Instance = new global::Vallavan.Syntax.Parser.IsToken2();
            }
        }

        /// <summary>
        /// Action for the T_PROPERTYTYPE_REFERENCE keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyTypeReferenceToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger attribute has no effect on behaviour; it only changes how stepping
            /// treats this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTypeReferenceToken()
            {
            }

            /// <summary>
            /// Produces the name node for a T_PROPERTYTYPE_REFERENCE keyword that appears where a
            /// name is allowed.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // The keyword's text is taken from the value stack, not rebuilt from the token
                // name, so the node carries the text as the lexer saw it.
                object input = parseState.GetInput(1);
                // A null payload survives this cast and is handed on to Typex_String.Intern; what
                // happens then depends on that call.
                string input2 = (string)input;
                // The string returned here is the one stored in the Identifier together with the
                // keyword's position.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The call is split over lines only because of its length; it builds the same node
                // shape as the others.
                return new global::Vallavan.Syntax.Identifier(
                    n,
                    global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_REFERENCE", parseState)
                );
            }

            /// <summary>
            /// Shared action for T_PROPERTYTYPE_REFERENCE; being static readonly, it cannot be set
            /// to another object later.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeReferenceToken Instance;

            /// <summary>
            /// The runtime guarantees this body runs exactly once, even under concurrent first
            /// access.
            /// </summary>
            static PropertyTypeReferenceToken()
            {
                // The object holds no fields, so one instance is enough for every reduction of
                // this rule.
                global::Vallavan.Syntax.Parser.PropertyTypeReferenceToken.Instance = new global::Vallavan.Syntax.Parser.PropertyTypeReferenceToken();
            }
        }

        /// <summary>
        /// Action for the T_ENUMEXTENSION keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EnumExtensionToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Only this file is meant to build the action; the constructor does no work of its
            /// own.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EnumExtensionToken2()
            {
            }

            /// <summary>
            /// Builds the same node shape as every other action here; only the token name passed to
            /// TokenPosition.Of differs.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // The value at symbol 1 is the T_ENUMEXTENSION keyword's payload, boxed as object.
                object input = parseState.GetInput(1);
                // Throws InvalidCastException on any payload that is not a string, which ends the
                // parse.
                string input2 = (string)input;
                // Example: for a payload "E", n is the string Typex_String.Intern("E") returns,
                // not necessarily the same reference as "E".
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Index 1 and "T_ENUMEXTENSION" must refer to the same symbol read above;
                // otherwise the name and its position would come from different tokens.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_ENUMEXTENSION", parseState));
            }

            /// <summary>
            /// Single shared T_ENUMEXTENSION action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.EnumExtensionToken2 Instance;

            /// <summary>
            /// Runs before the first use of Instance, so readers never observe the field unset.
            /// </summary>
            static EnumExtensionToken2()
            {
                // Once this assignment has run, Instance keeps that object for the life of the
                // application domain.
                global::Vallavan.Syntax.Parser.EnumExtensionToken2.Instance = new global::Vallavan.Syntax.Parser.EnumExtensionToken2();
            }
        }

        /// <summary>
        /// Action for the T_MOVEAFTER keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class MoveAfterToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Keeps the debugger from stopping inside this empty constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MoveAfterToken2()
            {
            }

            /// <summary>
            /// Called by the parse engine when a rule starting with T_MOVEAFTER is reduced; the
            /// returned Identifier is typed object on the stack.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reading index 1 is correct only while T_MOVEAFTER stays the first symbol of
                // every rule that uses this action.
                object input = parseState.GetInput(1);
                // The lexer's payload for T_MOVEAFTER must be a string, or this cast throws.
                string input2 = (string)input;
                // The name stored in the node comes from this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The token name "T_MOVEAFTER" goes to TokenPosition.Of together with index 1, so
                // the node's position is that of the keyword.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_MOVEAFTER", parseState));
            }

            /// <summary>
            /// One object serves every T_MOVEAFTER reduction, in every parse.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.MoveAfterToken2 Instance;

            /// <summary>
            /// Made explicit so the field is filled exactly when the class is first touched.
            /// </summary>
            static MoveAfterToken2()
            {
                // The only place this field is ever written.
                global::Vallavan.Syntax.Parser.MoveAfterToken2.Instance = new global::Vallavan.Syntax.Parser.MoveAfterToken2();
            }
        }

        /// <summary>
        /// Action for the T_ENUM keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EnumToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The constructor has no body; all the work happens in Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EnumToken2()
            {
            }

            /// <summary>
            /// Turns a T_ENUM keyword used as a name into an Identifier, so later rules handle it
            /// like any other name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Only symbol 1 is read; a longer rule's later symbols do not reach the node.
                object input = parseState.GetInput(1);
                // A payload that is not a string stops the parse here with InvalidCastException.
                string input2 = (string)input;
                // Example: if the lexer attached the string "Enum", the node's name is whatever
                // Typex_String.Intern("Enum") returns.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // "T_ENUM" must match the token at index 1 so the reported position belongs to
                // this keyword.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_ENUM", parseState));
            }

            /// <summary>
            /// Shared T_ENUM action; readonly after the static constructor.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.EnumToken2 Instance;

            /// <summary>
            /// Runs once, before the first read of Instance.
            /// </summary>
            static EnumToken2()
            {
                // Building the object here means Invoke never has to check whether an instance
                // exists.
                global::Vallavan.Syntax.Parser.EnumToken2.Instance = new global::Vallavan.Syntax.Parser.EnumToken2();
            }
        }

        /// <summary>
        /// Action for the T_ENTITLEMENT keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EntitlementToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Debugger stepping skips this empty constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EntitlementToken2()
            {
            }

            /// <summary>
            /// Reduction action for T_ENTITLEMENT used as a name; its result must be cast back to
            /// Identifier by the consuming rule.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // GetInput(1) gives the keyword's payload from the value stack.
                object input = parseState.GetInput(1);
                // The cast enforces that the payload is a string; null passes and goes on to the
                // next call.
                string input2 = (string)input;
                // The interned name is taken from the return value, so input2 is not used again
                // after this line.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Index 1 and "T_ENTITLEMENT" are kept in step with the symbol read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_ENTITLEMENT", parseState));
            }

            /// <summary>
            /// Holds the single T_ENTITLEMENT action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.EntitlementToken2 Instance;

            /// <summary>
            /// The runtime runs this once, thread-safely, before the field is first read.
            /// </summary>
            static EntitlementToken2()
            {
                // If this line threw, every later access to Instance would raise
                // TypeInitializationException.
                global::Vallavan.Syntax.Parser.EntitlementToken2.Instance = new global::Vallavan.Syntax.Parser.EntitlementToken2();
            }
        }

        /// <summary>
        /// Action for the T_PAGE keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Only marks the constructor for the debugger; construction itself does nothing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageToken2()
            {
            }

            /// <summary>
            /// Converts a T_PAGE keyword in a name position into an Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Index 1 is the first right-hand symbol, which for rules using this action is
                // T_PAGE.
                object input = parseState.GetInput(1);
                // A non-string payload on T_PAGE throws here.
                string input2 = (string)input;
                // Example: for a payload "Page", n is the result of Typex_String.Intern("Page"),
                // and that result becomes the node's name.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position comes from symbol 1 under the name "T_PAGE", matching the value
                // read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_PAGE", parseState));
            }

            /// <summary>
            /// Shared T_PAGE action, never replaced after initialization.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.PageToken2 Instance;

            /// <summary>
            /// Runs once, just before the first static access.
            /// </summary>
            static PageToken2()
            {
                // The instance carries no state, so reusing it across parses cannot leak data
                // between them.
                global::Vallavan.Syntax.Parser.PageToken2.Instance = new global::Vallavan.Syntax.Parser.PageToken2();
            }
        }

        /// <summary>
        /// Action for the T_ID token. It takes the same path as the keyword tokens, so names from
        /// ordinary identifiers and from keywords produce the same kind of node.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IdToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IdToken2()
            {
            }

            /// <summary>
            /// Handles the ordinary identifier token; its output has the same type and shape as the
            /// keyword actions' output.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // For T_ID the payload at symbol 1 is the identifier text the lexer matched.
                object input = parseState.GetInput(1);
                // The lexer must give T_ID a string payload, or the cast throws and the parse
                // stops.
                string input2 = (string)input;
                // Passing identifier text through the same call as keyword text means a name
                // produces the same value whichever token it came from.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Keeping this identical to the keyword actions means names that come from
                // keywords and from identifiers pass through the same call.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_ID", parseState));
            }

            /// <summary>
            /// Single shared T_ID action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.IdToken2 Instance;

            /// <summary>
            /// Runs once per application domain, before the first read of Instance.
            /// </summary>
            static IdToken2()
            {
                // Only assignment of this field; it stays fixed afterwards.
                global::Vallavan.Syntax.Parser.IdToken2.Instance = new global::Vallavan.Syntax.Parser.IdToken2();
            }
        }

        /// <summary>
        /// Action for the T_DATASET keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DatasetToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Empty constructor marked for the debugger to step over.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DatasetToken2()
            {
            }

            /// <summary>
            /// Reduction action for T_DATASET used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the T_DATASET payload at index 1 of the matched rule.
                object input = parseState.GetInput(1);
                // The payload must be a string; any other type ends the parse with
                // InvalidCastException.
                string input2 = (string)input;
                // The node stores this call's result as its name.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // "T_DATASET" and index 1 must stay paired with the symbol read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_DATASET", parseState));
            }

            /// <summary>
            /// Shared T_DATASET action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.DatasetToken2 Instance;

            /// <summary>
            /// Guaranteed to finish before any code sees Instance.
            /// </summary>
            static DatasetToken2()
            {
                // Sets the readonly field once.
                global::Vallavan.Syntax.Parser.DatasetToken2.Instance = new global::Vallavan.Syntax.Parser.DatasetToken2();
            }
        }

        /// <summary>
        /// Action for the T_FILEUPLOADACTION keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FileUploadActionToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Constructor exists so this file can create the single Instance; it does no work.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FileUploadActionToken2()
            {
            }

            /// <summary>
            /// Builds an Identifier for T_FILEUPLOADACTION appearing where a name is expected.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Symbol 1's value is the keyword's lexer payload.
                object input = parseState.GetInput(1);
                // Throws InvalidCastException if that payload is not a string.
                string input2 = (string)input;
                // Example: a payload "F" gives n as Typex_String.Intern("F"), which is then stored
                // in the node.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The call spans several lines only for length; the node has the same
                // name-plus-position shape as the others.
                return new global::Vallavan.Syntax.Identifier(
                    n,
                    global::ParserHelper.TokenPosition.Of(1, "T_FILEUPLOADACTION", parseState)
                );
            }

            /// <summary>
            /// Single T_FILEUPLOADACTION action shared by every reduction.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.FileUploadActionToken2 Instance;

            /// <summary>
            /// Runs once, before first use.
            /// </summary>
            static FileUploadActionToken2()
            {
                // After this line Instance never changes.
                global::Vallavan.Syntax.Parser.FileUploadActionToken2.Instance = new global::Vallavan.Syntax.Parser.FileUploadActionToken2();
            }
        }

        /// <summary>
        /// Action for the T_CASE keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CaseToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Debugger stepping skips this empty constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CaseToken()
            {
            }

            /// <summary>
            /// Turns a T_CASE keyword in a name position into an Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Index 1 is T_CASE itself for every rule that uses this action.
                object input = parseState.GetInput(1);
                // A payload that is not a string throws here and stops the parse.
                string input2 = (string)input;
                // The stored name is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Position and name both come from symbol 1, so errors reported against the node
                // point at the T_CASE token.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_CASE", parseState));
            }

            /// <summary>
            /// Shared T_CASE action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.CaseToken Instance;

            /// <summary>
            /// Thread-safe one-time initialization by the runtime.
            /// </summary>
            static CaseToken()
            {
                // Only write to Instance.
                global::Vallavan.Syntax.Parser.CaseToken.Instance = new global::Vallavan.Syntax.Parser.CaseToken();
            }
        }

        /// <summary>
        /// Action for the T_PROPERTYTYPE_DATAITEMLINK keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyTypeDataItemLinkToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Constructor marked for the debugger; it sets nothing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTypeDataItemLinkToken()
            {
            }

            /// <summary>
            /// Reduction action for T_PROPERTYTYPE_DATAITEMLINK used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Only the first symbol's value is read.
                object input = parseState.GetInput(1);
                // The payload must be a string or the cast throws.
                string input2 = (string)input;
                // This call's result, not input2, becomes the node's name.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Split over lines for length; the arguments match the other actions apart from
                // the token name.
                return new global::Vallavan.Syntax.Identifier(
                    n,
                    global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_DATAITEMLINK", parseState)
                );
            }

            /// <summary>
            /// Single shared action for this keyword.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeDataItemLinkToken Instance;

            /// <summary>
            /// Runs once before the first read of Instance.
            /// </summary>
            static PropertyTypeDataItemLinkToken()
            {
                // Fixes Instance for the rest of the application domain.
                global::Vallavan.Syntax.Parser.PropertyTypeDataItemLinkToken.Instance = new global::Vallavan.Syntax.Parser.PropertyTypeDataItemLinkToken();
            }
        }

        /// <summary>
        /// Action for the T_PROPERTYTYPE_TABLERELATION keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyTypeTableRelationToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTypeTableRelationToken()
            {
            }

            /// <summary>
            /// Produces the name node for T_PROPERTYTYPE_TABLERELATION.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the keyword's payload at index 1.
                object input = parseState.GetInput(1);
                // The lexer must supply a string payload here.
                string input2 = (string)input;
                // Example: for a payload "R", the node's name is Typex_String.Intern("R").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Index 1 and this token name must agree with the value read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLERELATION", parseState));
            }

            /// <summary>
            /// Shared T_PROPERTYTYPE_TABLERELATION action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeTableRelationToken Instance;

            /// <summary>
            /// One-time initialization before first access.
            /// </summary>
            static PropertyTypeTableRelationToken()
            {
                // Only assignment to this field.
                global::Vallavan.Syntax.Parser.PropertyTypeTableRelationToken.Instance = new global::Vallavan.Syntax.Parser.PropertyTypeTableRelationToken();
            }
        }

        /// <summary>
        /// Action for the T_TEMPORARY keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TemporaryToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The empty constructor is hidden from debugger stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TemporaryToken2()
            {
            }

            /// <summary>
            /// Reduction action for T_TEMPORARY used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // The value at index 1 is the T_TEMPORARY payload.
                object input = parseState.GetInput(1);
                // The parse stops with InvalidCastException if the payload is not a string.
                string input2 = (string)input;
                // The name passed to the Identifier is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position is looked up for symbol 1 under "T_TEMPORARY".
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_TEMPORARY", parseState));
            }

            /// <summary>
            /// Shared T_TEMPORARY action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.TemporaryToken2 Instance;

            /// <summary>
            /// Runs once, before the field is first read.
            /// </summary>
            static TemporaryToken2()
            {
                // Sets the readonly field a single time.
                global::Vallavan.Syntax.Parser.TemporaryToken2.Instance = new global::Vallavan.Syntax.Parser.TemporaryToken2();
            }
        }

        /// <summary>
        /// Action for the T_NAMESPACE keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class NamespaceToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NamespaceToken2()
            {
            }

            /// <summary>
            /// Turns T_NAMESPACE in a name position into an Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the payload of symbol 1, the keyword itself.
                object input = parseState.GetInput(1);
                // The payload must be a string.
                string input2 = (string)input;
                // The stored name comes from this call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The index and token name stay paired with the symbol that was read.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_NAMESPACE", parseState));
            }

            /// <summary>
            /// Shared T_NAMESPACE action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.NamespaceToken2 Instance;

            /// <summary>
            /// Runs once per application domain.
            /// </summary>
            static NamespaceToken2()
            {
                // Instance is fixed from here on.
                global::Vallavan.Syntax.Parser.NamespaceToken2.Instance = new global::Vallavan.Syntax.Parser.NamespaceToken2();
            }
        }

        /// <summary>
        /// Action for the T_PROPERTYTYPE_ORDERBY keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyTypeOrderByToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The constructor does nothing and is skipped when stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTypeOrderByToken()
            {
            }

            /// <summary>
            /// Reduction action for T_PROPERTYTYPE_ORDERBY used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Index 1 holds this keyword's lexer payload.
                object input = parseState.GetInput(1);
                // A payload that is not a string throws here.
                string input2 = (string)input;
                // Example: a payload "O" becomes the node name Typex_String.Intern("O").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position belongs to symbol 1, the same token whose text was read.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_ORDERBY", parseState));
            }

            /// <summary>
            /// Single shared action for this keyword.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeOrderByToken Instance;

            /// <summary>
            /// Initialized once before first access.
            /// </summary>
            static PropertyTypeOrderByToken()
            {
                // Only write to Instance.
                global::Vallavan.Syntax.Parser.PropertyTypeOrderByToken.Instance = new global::Vallavan.Syntax.Parser.PropertyTypeOrderByToken();
            }
        }

        /// <summary>
        /// Action for the T_LOCAL keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LocalToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocalToken2()
            {
            }

            /// <summary>
            /// Builds an Identifier for T_LOCAL used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads symbol 1's payload.
                object input = parseState.GetInput(1);
                // Fails with InvalidCastException on a payload that is not a string.
                string input2 = (string)input;
                // The node's name is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // "T_LOCAL" with index 1 matches the value read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_LOCAL", parseState));
            }

            /// <summary>
            /// Shared T_LOCAL action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.LocalToken2 Instance;

            /// <summary>
            /// Runs once before Instance is first read.
            /// </summary>
            static LocalToken2()
            {
                // Sets Instance once.
                global::Vallavan.Syntax.Parser.LocalToken2.Instance = new global::Vallavan.Syntax.Parser.LocalToken2();
            }
        }

        /// <summary>
        /// Action for the T_LAYOUT keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LayoutToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Empty constructor hidden from stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LayoutToken2()
            {
            }

            /// <summary>
            /// Reduction action for T_LAYOUT used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // The value at index 1 is the T_LAYOUT payload.
                object input = parseState.GetInput(1);
                // The payload must be a string.
                string input2 = (string)input;
                // The stored name comes from this call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Position and text both come from symbol 1.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_LAYOUT", parseState));
            }

            /// <summary>
            /// Shared T_LAYOUT action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.LayoutToken2 Instance;

            /// <summary>
            /// One-time, thread-safe initialization.
            /// </summary>
            static LayoutToken2()
            {
                // Only assignment of this field.
                global::Vallavan.Syntax.Parser.LayoutToken2.Instance = new global::Vallavan.Syntax.Parser.LayoutToken2();
            }
        }

        /// <summary>
        /// Action for the T_TRIGGER keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TriggerToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TriggerToken()
            {
            }

            /// <summary>
            /// Turns T_TRIGGER in a name position into an Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the keyword's payload at index 1.
                object input = parseState.GetInput(1);
                // A payload that is not a string ends the parse here.
                string input2 = (string)input;
                // Example: a payload "T" gives the name Typex_String.Intern("T").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Index 1 and "T_TRIGGER" refer to the same symbol.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_TRIGGER", parseState));
            }

            /// <summary>
            /// Shared T_TRIGGER action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.TriggerToken Instance;

            /// <summary>
            /// Runs before the first read of Instance.
            /// </summary>
            static TriggerToken()
            {
                // Instance is fixed after this line.
                global::Vallavan.Syntax.Parser.TriggerToken.Instance = new global::Vallavan.Syntax.Parser.TriggerToken();
            }
        }

        /// <summary>
        /// Action for the T_FIXED keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FixedToken2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Constructor skipped by the debugger.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FixedToken2()
            {
            }

            /// <summary>
            /// Reduction action for T_FIXED used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Symbol 1's value is the T_FIXED payload.
                object input = parseState.GetInput(1);
                // The cast requires a string payload.
                string input2 = (string)input;
                // The name in the node comes from this call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position is taken for symbol 1 under "T_FIXED".
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_FIXED", parseState));
            }

            /// <summary>
            /// Shared T_FIXED action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.FixedToken2 Instance;

            /// <summary>
            /// Runs once per application domain.
            /// </summary>
            static FixedToken2()
            {
                // Only write to Instance.
                global::Vallavan.Syntax.Parser.FixedToken2.Instance = new global::Vallavan.Syntax.Parser.FixedToken2();
            }
        }

        /// <summary>
        /// Action for the T_OR keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OrToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal OrToken()
            {
            }

            /// <summary>
            /// Builds an Identifier for T_OR in a name position.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the T_OR payload at index 1.
                object input = parseState.GetInput(1);
                // A payload that is not a string throws InvalidCastException.
                string input2 = (string)input;
                // The node's name is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Index 1 and "T_OR" stay paired with the value read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_OR", parseState));
            }

            /// <summary>
            /// Shared T_OR action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.OrToken Instance;

            /// <summary>
            /// Initialized once before first access.
            /// </summary>
            static OrToken()
            {
                // Sets Instance a single time.
                global::Vallavan.Syntax.Parser.OrToken.Instance = new global::Vallavan.Syntax.Parser.OrToken();
            }
        }

        /// <summary>
        /// Action for the T_UNTIL keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class UntilToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Empty constructor hidden from stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UntilToken()
            {
            }

            /// <summary>
            /// Reduction action for T_UNTIL used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Index 1 holds the T_UNTIL payload.
                object input = parseState.GetInput(1);
                // The payload must be a string.
                string input2 = (string)input;
                // The stored name comes from this call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position is that of symbol 1, the keyword itself.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_UNTIL", parseState));
            }

            /// <summary>
            /// Shared T_UNTIL action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.UntilToken Instance;

            /// <summary>
            /// Runs once, before Instance is read.
            /// </summary>
            static UntilToken()
            {
                // Only assignment of this field.
                global::Vallavan.Syntax.Parser.UntilToken.Instance = new global::Vallavan.Syntax.Parser.UntilToken();
            }
        }

        /// <summary>
        /// Action for the T_SORTING keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SortingToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SortingToken()
            {
            }

            /// <summary>
            /// Turns T_SORTING in a name position into an Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads symbol 1's payload.
                object input = parseState.GetInput(1);
                // The parse stops here if the payload is not a string.
                string input2 = (string)input;
                // Example: a payload "S" becomes the name Typex_String.Intern("S").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // "T_SORTING" with index 1 matches the value read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_SORTING", parseState));
            }

            /// <summary>
            /// Shared T_SORTING action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.SortingToken Instance;

            /// <summary>
            /// One-time initialization by the runtime.
            /// </summary>
            static SortingToken()
            {
                // Instance is fixed from here on.
                global::Vallavan.Syntax.Parser.SortingToken.Instance = new global::Vallavan.Syntax.Parser.SortingToken();
            }
        }

        /// <summary>
        /// Action for the T_PROFILE keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ProfileToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The constructor is skipped when stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ProfileToken()
            {
            }

            /// <summary>
            /// Reduction action for T_PROFILE used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the T_PROFILE payload at index 1.
                object input = parseState.GetInput(1);
                // Requires a string payload.
                string input2 = (string)input;
                // The node's name is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position is looked up for symbol 1 under "T_PROFILE".
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_PROFILE", parseState));
            }

            /// <summary>
            /// Shared T_PROFILE action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.ProfileToken Instance;

            /// <summary>
            /// Runs once before first access.
            /// </summary>
            static ProfileToken()
            {
                // Only write to Instance.
                global::Vallavan.Syntax.Parser.ProfileToken.Instance = new global::Vallavan.Syntax.Parser.ProfileToken();
            }
        }

        /// <summary>
        /// Action for the T_TABLEELEMENT keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TableElementToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TableElementToken()
            {
            }

            /// <summary>
            /// Builds an Identifier for T_TABLEELEMENT in a name position.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Symbol 1's value is this keyword's payload.
                object input = parseState.GetInput(1);
                // A payload that is not a string throws here.
                string input2 = (string)input;
                // The stored name comes from this call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Index 1 and "T_TABLEELEMENT" refer to the same symbol.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_TABLEELEMENT", parseState));
            }

            /// <summary>
            /// Shared T_TABLEELEMENT action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.TableElementToken Instance;

            /// <summary>
            /// Runs once per application domain.
            /// </summary>
            static TableElementToken()
            {
                // Sets Instance once.
                global::Vallavan.Syntax.Parser.TableElementToken.Instance = new global::Vallavan.Syntax.Parser.TableElementToken();
            }
        }

        /// <summary>
        /// Action for the T_LOOKUP keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LookupToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Empty constructor hidden from stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LookupToken()
            {
            }

            /// <summary>
            /// Reduction action for T_LOOKUP used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the payload at index 1.
                object input = parseState.GetInput(1);
                // The payload must be a string or the parse stops.
                string input2 = (string)input;
                // Example: a payload "L" gives the name Typex_String.Intern("L").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Position and text both come from symbol 1.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_LOOKUP", parseState));
            }

            /// <summary>
            /// Shared T_LOOKUP action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.LookupToken Instance;

            /// <summary>
            /// Initialized before the first read of Instance.
            /// </summary>
            static LookupToken()
            {
                // Only assignment of this field.
                global::Vallavan.Syntax.Parser.LookupToken.Instance = new global::Vallavan.Syntax.Parser.LookupToken();
            }
        }

        /// <summary>
        /// Action for the T_ANALYSISVIEWS keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewsToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AnalysisViewsToken()
            {
            }

            /// <summary>
            /// Turns T_ANALYSISVIEWS in a name position into an Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the keyword's payload at index 1.
                object input = parseState.GetInput(1);
                // Requires a string payload.
                string input2 = (string)input;
                // The node's name is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Split over lines for length; the arguments have the same shape as elsewhere.
                return new global::Vallavan.Syntax.Identifier(
                    n,
                    global::ParserHelper.TokenPosition.Of(1, "T_ANALYSISVIEWS", parseState)
                );
            }

            /// <summary>
            /// Shared T_ANALYSISVIEWS action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.AnalysisViewsToken Instance;

            /// <summary>
            /// Runs once before first access.
            /// </summary>
            static AnalysisViewsToken()
            {
                // Instance is fixed after this line.
                global::Vallavan.Syntax.Parser.AnalysisViewsToken.Instance = new global::Vallavan.Syntax.Parser.AnalysisViewsToken();
            }
        }

        /// <summary>
        /// Action for the T_VAR keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class VarToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Constructor skipped by the debugger.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal VarToken()
            {
            }

            /// <summary>
            /// Reduction action for T_VAR used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Index 1 holds the T_VAR payload.
                object input = parseState.GetInput(1);
                // A payload that is not a string throws InvalidCastException.
                string input2 = (string)input;
                // The stored name comes from this call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // "T_VAR" with index 1 matches the value read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_VAR", parseState));
            }

            /// <summary>
            /// Shared T_VAR action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.VarToken Instance;

            /// <summary>
            /// One-time initialization.
            /// </summary>
            static VarToken()
            {
                // Only write to Instance.
                global::Vallavan.Syntax.Parser.VarToken.Instance = new global::Vallavan.Syntax.Parser.VarToken();
            }
        }

        /// <summary>
        /// Action for the T_TESTPAGE keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TestPageToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TestPageToken()
            {
            }

            /// <summary>
            /// Builds an Identifier for T_TESTPAGE in a name position.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads symbol 1's payload.
                object input = parseState.GetInput(1);
                // The payload must be a string.
                string input2 = (string)input;
                // Example: a payload "P" becomes the name Typex_String.Intern("P").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position belongs to symbol 1, the keyword itself.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_TESTPAGE", parseState));
            }

            /// <summary>
            /// Shared T_TESTPAGE action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.TestPageToken Instance;

            /// <summary>
            /// Runs once per application domain.
            /// </summary>
            static TestPageToken()
            {
                // Sets Instance once.
                global::Vallavan.Syntax.Parser.TestPageToken.Instance = new global::Vallavan.Syntax.Parser.TestPageToken();
            }
        }

        /// <summary>
        /// Action for the T_GRID keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GridToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Empty constructor hidden from stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GridToken()
            {
            }

            /// <summary>
            /// Reduction action for T_GRID used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the T_GRID payload at index 1.
                object input = parseState.GetInput(1);
                // The parse stops here if the payload is not a string.
                string input2 = (string)input;
                // The node's name is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Index 1 and "T_GRID" refer to the same symbol.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_GRID", parseState));
            }

            /// <summary>
            /// Shared T_GRID action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.GridToken Instance;

            /// <summary>
            /// Runs before the first read of Instance.
            /// </summary>
            static GridToken()
            {
                // Only assignment of this field.
                global::Vallavan.Syntax.Parser.GridToken.Instance = new global::Vallavan.Syntax.Parser.GridToken();
            }
        }

        /// <summary>
        /// Action for the T_PROPERTYTYPE_FILTERS keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyTypeFiltersToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTypeFiltersToken()
            {
            }

            /// <summary>
            /// Turns T_PROPERTYTYPE_FILTERS in a name position into an Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Symbol 1's value is this keyword's payload.
                object input = parseState.GetInput(1);
                // Requires a string payload.
                string input2 = (string)input;
                // The stored name comes from this call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position is looked up for symbol 1 under this token name.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_FILTERS", parseState));
            }

            /// <summary>
            /// Shared action for this keyword.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeFiltersToken Instance;

            /// <summary>
            /// One-time initialization before first access.
            /// </summary>
            static PropertyTypeFiltersToken()
            {
                // Instance is fixed from here on.
                global::Vallavan.Syntax.Parser.PropertyTypeFiltersToken.Instance = new global::Vallavan.Syntax.Parser.PropertyTypeFiltersToken();
            }
        }

        /// <summary>
        /// Action for the T_PROPERTYTYPE_STYLEEXPRESSION keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyTypeStyleExpressionToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Constructor skipped by the debugger.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTypeStyleExpressionToken()
            {
            }

            /// <summary>
            /// Reduction action for T_PROPERTYTYPE_STYLEEXPRESSION used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the payload at index 1.
                object input = parseState.GetInput(1);
                // A payload that is not a string throws here.
                string input2 = (string)input;
                // Example: a payload "Y" gives the name Typex_String.Intern("Y").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Split over lines for length; same name-plus-position node as elsewhere.
                return new global::Vallavan.Syntax.Identifier(
                    n,
                    global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_STYLEEXPRESSION", parseState)
                );
            }

            /// <summary>
            /// Shared action for this keyword.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeStyleExpressionToken Instance;

            /// <summary>
            /// Runs once before Instance is read.
            /// </summary>
            static PropertyTypeStyleExpressionToken()
            {
                // Only write to Instance.
                global::Vallavan.Syntax.Parser.PropertyTypeStyleExpressionToken.Instance = new global::Vallavan.Syntax.Parser.PropertyTypeStyleExpressionToken();
            }
        }

        /// <summary>
        /// Action for the T_XMLPORT keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class XmlPortToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal XmlPortToken()
            {
            }

            /// <summary>
            /// Builds an Identifier for T_XMLPORT in a name position.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the T_XMLPORT payload at index 1.
                object input = parseState.GetInput(1);
                // The payload must be a string.
                string input2 = (string)input;
                // The node's name is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // "T_XMLPORT" with index 1 matches the value read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_XMLPORT", parseState));
            }

            /// <summary>
            /// Shared T_XMLPORT action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.XmlPortToken Instance;

            /// <summary>
            /// Runs once per application domain.
            /// </summary>
            static XmlPortToken()
            {
                // Sets Instance once.
                global::Vallavan.Syntax.Parser.XmlPortToken.Instance = new global::Vallavan.Syntax.Parser.XmlPortToken();
            }
        }

        /// <summary>
        /// Action for the T_CODEUNIT keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CodeUnitToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Empty constructor hidden from stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CodeUnitToken()
            {
            }

            /// <summary>
            /// Reduction action for T_CODEUNIT used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Symbol 1's value is the T_CODEUNIT payload.
                object input = parseState.GetInput(1);
                // Requires a string payload; anything else ends the parse.
                string input2 = (string)input;
                // The stored name comes from this call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position is that of symbol 1.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_CODEUNIT", parseState));
            }

            /// <summary>
            /// Shared T_CODEUNIT action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.CodeUnitToken Instance;

            /// <summary>
            /// Runs before the first read of Instance.
            /// </summary>
            static CodeUnitToken()
            {
                // Only assignment of this field.
                global::Vallavan.Syntax.Parser.CodeUnitToken.Instance = new global::Vallavan.Syntax.Parser.CodeUnitToken();
            }
        }

        /// <summary>
        /// Action for the T_PROPERTYTYPE_MULTILANGUAGE keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyTypeMultiLanguageToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTypeMultiLanguageToken()
            {
            }

            /// <summary>
            /// Turns T_PROPERTYTYPE_MULTILANGUAGE in a name position into an Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the keyword's payload at index 1.
                object input = parseState.GetInput(1);
                // A payload that is not a string throws InvalidCastException.
                string input2 = (string)input;
                // Example: a payload "M" becomes the name Typex_String.Intern("M").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Split over lines for length only.
                return new global::Vallavan.Syntax.Identifier(
                    n,
                    global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_MULTILANGUAGE", parseState)
                );
            }

            /// <summary>
            /// Shared action for this keyword.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeMultiLanguageToken Instance;

            /// <summary>
            /// One-time initialization.
            /// </summary>
            static PropertyTypeMultiLanguageToken()
            {
                // Instance is fixed after this line.
                global::Vallavan.Syntax.Parser.PropertyTypeMultiLanguageToken.Instance = new global::Vallavan.Syntax.Parser.PropertyTypeMultiLanguageToken();
            }
        }

        /// <summary>
        /// Action for the T_SEPARATOR keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SeparatorToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Constructor skipped by the debugger.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SeparatorToken()
            {
            }

            /// <summary>
            /// Reduction action for T_SEPARATOR used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads symbol 1's payload.
                object input = parseState.GetInput(1);
                // The payload must be a string.
                string input2 = (string)input;
                // The node's name is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Index 1 and "T_SEPARATOR" refer to the same symbol.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_SEPARATOR", parseState));
            }

            /// <summary>
            /// Shared T_SEPARATOR action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.SeparatorToken Instance;

            /// <summary>
            /// Runs once before first access.
            /// </summary>
            static SeparatorToken()
            {
                // Only write to Instance.
                global::Vallavan.Syntax.Parser.SeparatorToken.Instance = new global::Vallavan.Syntax.Parser.SeparatorToken();
            }
        }

        /// <summary>
        /// Action for the T_PROPERTYTYPE_TABLEFILTER keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PropertyTypeTableFilterToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyTypeTableFilterToken()
            {
            }

            /// <summary>
            /// Builds an Identifier for T_PROPERTYTYPE_TABLEFILTER in a name position.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the payload at index 1.
                object input = parseState.GetInput(1);
                // The parse stops here if the payload is not a string.
                string input2 = (string)input;
                // The stored name comes from this call.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Split over lines for length; the arguments follow the shared pattern.
                return new global::Vallavan.Syntax.Identifier(
                    n,
                    global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLEFILTER", parseState)
                );
            }

            /// <summary>
            /// Shared action for this keyword.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeTableFilterToken Instance;

            /// <summary>
            /// Runs once per application domain.
            /// </summary>
            static PropertyTypeTableFilterToken()
            {
                // Sets Instance once.
                global::Vallavan.Syntax.Parser.PropertyTypeTableFilterToken.Instance = new global::Vallavan.Syntax.Parser.PropertyTypeTableFilterToken();
            }
        }

        /// <summary>
        /// Action for the T_VIEW keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ViewToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Empty constructor hidden from stepping.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ViewToken()
            {
            }

            /// <summary>
            /// Reduction action for T_VIEW used as a name.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Index 1 holds the T_VIEW payload.
                object input = parseState.GetInput(1);
                // Requires a string payload.
                string input2 = (string)input;
                // Example: a payload "V" gives the name Typex_String.Intern("V").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // "T_VIEW" with index 1 matches the value read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_VIEW", parseState));
            }

            /// <summary>
            /// Shared T_VIEW action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.ViewToken Instance;

            /// <summary>
            /// Runs before the first read of Instance.
            /// </summary>
            static ViewToken()
            {
                // Only assignment of this field.
                global::Vallavan.Syntax.Parser.ViewToken.Instance = new global::Vallavan.Syntax.Parser.ViewToken();
            }
        }

        /// <summary>
        /// Action for the T_COLUMN keyword used as a name.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ColumnToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The debugger skips this constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ColumnToken()
            {
            }

            /// <summary>
            /// Turns T_COLUMN in a name position into an Identifier.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the T_COLUMN payload at index 1.
                object input = parseState.GetInput(1);
                // A payload that is not a string throws here.
                string input2 = (string)input;
                // The node's name is this call's result.
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // The position belongs to symbol 1, the keyword itself.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_COLUMN", parseState));
            }

            /// <summary>
            /// Shared T_COLUMN action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.ColumnToken Instance;

            /// <summary>
            /// One-time initialization before first access.
            /// </summary>
            static ColumnToken()
            {
                // Instance is fixed from here on.
                global::Vallavan.Syntax.Parser.ColumnToken.Instance = new global::Vallavan.Syntax.Parser.ColumnToken();
            }
        }

        /// <summary>
        /// Action for the T_FILTER keyword used as a name. Like every action here, it reads only
        /// symbol 1, so it fits a rule whose first symbol is this keyword.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FilterToken : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Constructor skipped by the debugger.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FilterToken()
            {
            }

            /// <summary>
            /// Reduction action for T_FILTER; the returned Identifier goes onto the value stack as
            /// object.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // Reads the T_FILTER payload at index 1.
                object input = parseState.GetInput(1);
                // The payload must be a string or the parse stops with InvalidCastException.
                string input2 = (string)input;
                // Example: a payload "Filter" becomes the name Typex_String.Intern("Filter").
                string n = global::Vallavan.Basis.Typex_String.Intern(input2);
                // Index 1 and "T_FILTER" stay paired with the symbol read above.
                return new global::Vallavan.Syntax.Identifier(n, global::ParserHelper.TokenPosition.Of(1, "T_FILTER", parseState));
            }

            /// <summary>
            /// Shared T_FILTER action.
            /// </summary>
            internal static readonly global::Vallavan.Syntax.Parser.FilterToken Instance;

            /// <summary>
            /// Runs once per application domain, before Instance is first read.
            /// </summary>
            static FilterToken()
            {
                // Only write to Instance; it stays fixed for every later parse.
                global::Vallavan.Syntax.Parser.FilterToken.Instance = new global::Vallavan.Syntax.Parser.FilterToken();
            }
        }
    }
}
