/*
 * Supplies parser reduction actions, one per keyword token, each of which reads the string value
 * of the first right-hand-side symbol from the FsYacc-style IParseState, passes it through
 * Typex_String.Intern, and wraps it in an Identifier together with a position from
 * ParserHelper.TokenPosition.Of. Each class derives from FSharpFunc<IParseState, object>, so the
 * parser can call it as an F# function value and receives the Identifier boxed as object. The
 * Invoke bodies differ only in the terminal name string handed to TokenPosition.Of, which tags
 * each position with the token that was reduced. None of the classes holds instance state, so the
 * static Instance fields can be reused for every reduction.
 */
using System;
using Microsoft.FSharp.Core;
using FSharp.Text.Parsing;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        /// <summary>
        /// Marks the action as serializable; it has no instance fields, so a serialized copy
        /// carries nothing but its type, which fits the stateless shared Instance.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisViewToken3 : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Empty constructor: the action keeps no state, so it needs no arguments and every
            /// instance behaves the same.
            /// </summary>
            internal AnalysisViewToken3()
            {
            }

            /// <summary>
            /// The parser calls this when it reduces a rule whose first right-hand-side symbol is
            /// the T_ANALYSISVIEW token, and the returned object becomes that rule's semantic
            /// value.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                // GetInput is 1-based, so index 1 reads the value attached to the first symbol of
                // the rule; the direct cast throws InvalidCastException if that value is not a
                // string.
                string text = (string)parseState.GetInput(1);
                // The position uses the same index 1 as the text, so the Identifier's name and
                // location describe one token, and the tag string names the terminal for that
                // position.
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ANALYSISVIEW", parseState));
            }

            /// <summary>
            /// One shared, read-only instance; Invoke reads only its argument, so reusing this
            /// object for every reduction gives the same results as creating new ones.
            /// </summary>
            internal static readonly AnalysisViewToken3 Instance = new AnalysisViewToken3();
        }

        /// <summary>
        /// Reduces a T_PROPERTYTYPE_ENUMLITERAL token to an Identifier with the same read, intern
        /// and position steps as AnalysisViewToken3.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeEnumLiteralToken2 : FSharpFunc<IParseState, object>
        {
            internal PropertyTypeEnumLiteralToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_ENUMLITERAL", parseState));
            }

            internal static readonly PropertyTypeEnumLiteralToken2 Instance = new PropertyTypeEnumLiteralToken2();
        }

        [Serializable]
        internal sealed class PropertyTypeDecimalPlacesToken2 : FSharpFunc<IParseState, object>
        {
            internal PropertyTypeDecimalPlacesToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Changing this tag string alone relabels the position of
                // T_PROPERTYTYPE_DECIMALPLACES identifiers; the name text comes from GetInput and
                // is unaffected.
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_DECIMALPLACES", parseState));
            }

            internal static readonly PropertyTypeDecimalPlacesToken2 Instance = new PropertyTypeDecimalPlacesToken2();
        }

        [Serializable]
        internal sealed class AddLastToken2 : FSharpFunc<IParseState, object>
        {
            internal AddLastToken2()
            {
            }

            /// <summary>
            /// Produces an Identifier from the T_ADDLAST token text; the caller receives it typed
            /// as object and must cast it back to use it.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ADDLAST", parseState));
            }

            internal static readonly AddLastToken2 Instance = new AddLastToken2();
        }

        [Serializable]
        internal sealed class PropertyTypeBooleanToken2 : FSharpFunc<IParseState, object>
        {
            internal PropertyTypeBooleanToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_BOOLEAN", parseState));
            }

            /// <summary>
            /// The only instance of the T_PROPERTYTYPE_BOOLEAN action created here; the internal
            /// constructor still lets other code in the assembly make more.
            /// </summary>
            internal static readonly PropertyTypeBooleanToken2 Instance = new PropertyTypeBooleanToken2();
        }

        [Serializable]
        internal sealed class DataItemToken : FSharpFunc<IParseState, object>
        {
            internal DataItemToken()
            {
            }

            /// <summary>
            /// For T_DATAITEM, the Identifier's text is the string stored as the token's value, so
            /// its spelling is decided where that value is produced, not by the tag here.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_DATAITEM", parseState));
            }

            internal static readonly DataItemToken Instance = new DataItemToken();
        }

        [Serializable]
        internal sealed class RepeatToken : FSharpFunc<IParseState, object>
        {
            internal RepeatToken()
            {
            }

            /// <summary>
            /// Builds the T_REPEAT Identifier; the input read and the position both use symbol 1,
            /// so a rule with the keyword in another slot would need both indexes changed together.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_REPEAT", parseState));
            }

            internal static readonly RepeatToken Instance = new RepeatToken();
        }

        [Serializable]
        internal sealed class AndToken : FSharpFunc<IParseState, object>
        {
            internal AndToken()
            {
            }

            /// <summary>
            /// Lets the T_AND token text stand as an Identifier; nothing here checks the string's
            /// content, so any string the token carries is accepted as the name.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_AND", parseState));
            }

            internal static readonly AndToken Instance = new AndToken();
        }

        [Serializable]
        internal sealed class DescendingToken : FSharpFunc<IParseState, object>
        {
            internal DescendingToken()
            {
            }

            /// <summary>
            /// T_DESCENDING reduction: Intern is applied before construction, so the Identifier
            /// stores Intern's result rather than the string read from the parse state.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_DESCENDING", parseState));
            }

            internal static readonly DescendingToken Instance = new DescendingToken();
        }

        [Serializable]
        internal sealed class EndToken : FSharpFunc<IParseState, object>
        {
            internal EndToken()
            {
            }

            /// <summary>
            /// Turns the T_END token into an Identifier; Invoke has no branches, so every call
            /// performs the same steps: read, intern, construct.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_END", parseState));
            }

            internal static readonly EndToken Instance = new EndToken();
        }

        [Serializable]
        internal sealed class DownToToken : FSharpFunc<IParseState, object>
        {
            internal DownToToken()
            {
            }

            /// <summary>
            /// T_DOWNTO action; its only difference from the neighbouring classes is the tag passed
            /// to TokenPosition.Of, so edits to the shared pattern must be repeated here.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_DOWNTO", parseState));
            }

            internal static readonly DownToToken Instance = new DownToToken();
        }

        [Serializable]
        internal sealed class AddToken : FSharpFunc<IParseState, object>
        {
            internal AddToken()
            {
            }

            /// <summary>
            /// Reduction for T_ADD; AddFirstToken and AddLastToken2 carry their own tags, so each
            /// of these three keywords gets a distinct position label.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ADD", parseState));
            }

            internal static readonly AddToken Instance = new AddToken();
        }

        [Serializable]
        internal sealed class KeyToken : FSharpFunc<IParseState, object>
        {
            internal KeyToken()
            {
            }

            /// <summary>
            /// Returns a new Identifier on every call for T_KEY; no result is cached, so two
            /// reductions of the same text give two separate Identifier objects.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_KEY", parseState));
            }

            internal static readonly KeyToken Instance = new KeyToken();
        }

        [Serializable]
        internal sealed class InternalToken : FSharpFunc<IParseState, object>
        {
            internal InternalToken()
            {
            }

            /// <summary>
            /// The parseState argument is used twice, for the value and for the position, so it
            /// must be the state of the reduction in progress for T_INTERNAL.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_INTERNAL", parseState));
            }

            internal static readonly InternalToken Instance = new InternalToken();
        }

        [Serializable]
        internal sealed class LabelsToken : FSharpFunc<IParseState, object>
        {
            internal LabelsToken()
            {
            }

            /// <summary>
            /// T_LABELS action; LabelToken2 handles the singular T_LABEL tag, so the two keywords
            /// produce Identifiers with different position tags.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_LABELS", parseState));
            }

            internal static readonly LabelsToken Instance = new LabelsToken();
        }

        [Serializable]
        internal sealed class UsingToken : FSharpFunc<IParseState, object>
        {
            internal UsingToken()
            {
            }

            /// <summary>
            /// Wraps the T_USING token text; the cast to string is the only type check made on the
            /// token value.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_USING", parseState));
            }

            internal static readonly UsingToken Instance = new UsingToken();
        }

        [Serializable]
        internal sealed class AsToken : FSharpFunc<IParseState, object>
        {
            internal AsToken()
            {
            }

            /// <summary>
            /// T_AS reduction: both helper calls, Intern and TokenPosition.Of, run before the
            /// Identifier constructor receives its arguments.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_AS", parseState));
            }

            internal static readonly AsToken Instance = new AsToken();
        }

        [Serializable]
        internal sealed class InToken : FSharpFunc<IParseState, object>
        {
            internal InToken()
            {
            }

            /// <summary>
            /// Same pattern for T_IN; the result is boxed as object because
            /// FSharpFunc&lt;IParseState, object&gt; fixes the return type for every action.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_IN", parseState));
            }

            internal static readonly InToken Instance = new InToken();
        }

        [Serializable]
        internal sealed class TextElementToken : FSharpFunc<IParseState, object>
        {
            internal TextElementToken()
            {
            }

            /// <summary>
            /// T_TEXTELEMENT action; the literal 1 here and in GetInput must agree, or the
            /// Identifier would pair this token's text with another symbol's location.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TEXTELEMENT", parseState));
            }

            internal static readonly TextElementToken Instance = new TextElementToken();
        }

        [Serializable]
        internal sealed class PropertyTypeLabelToken : FSharpFunc<IParseState, object>
        {
            internal PropertyTypeLabelToken()
            {
            }

            /// <summary>
            /// Builds an Identifier for T_PROPERTYTYPE_LABEL; the tag is a plain string literal, so
            /// a misspelling would not be caught when compiling.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABEL", parseState));
            }

            internal static readonly PropertyTypeLabelToken Instance = new PropertyTypeLabelToken();
        }

        [Serializable]
        internal sealed class PropertyTypeClientSideBooleanExpressionToken : FSharpFunc<IParseState, object>
        {
            internal PropertyTypeClientSideBooleanExpressionToken()
            {
            }

            /// <summary>
            /// Uses the longest tag in this file, T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION; it is
            /// passed as is to TokenPosition.Of like every shorter tag.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION", parseState));
            }

            internal static readonly PropertyTypeClientSideBooleanExpressionToken Instance = new PropertyTypeClientSideBooleanExpressionToken();
        }

        [Serializable]
        internal sealed class AddFirstToken : FSharpFunc<IParseState, object>
        {
            internal AddFirstToken()
            {
            }

            /// <summary>
            /// T_ADDFIRST action; the Identifier is built from only the name text and the tagged
            /// position, so the tag is the only place this code records which keyword was seen.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ADDFIRST", parseState));
            }

            internal static readonly AddFirstToken Instance = new AddFirstToken();
        }

        [Serializable]
        internal sealed class ElementsToken : FSharpFunc<IParseState, object>
        {
            internal ElementsToken()
            {
            }

            /// <summary>
            /// T_ELEMENTS reduction; the method reads nothing beyond symbol 1, so any further
            /// symbols in the rule are not used by this action.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ELEMENTS", parseState));
            }

            internal static readonly ElementsToken Instance = new ElementsToken();
        }

        [Serializable]
        internal sealed class QueryToken : FSharpFunc<IParseState, object>
        {
            internal QueryToken()
            {
            }

            /// <summary>
            /// Produces the Identifier for T_QUERY; exceptions from the cast, Intern or
            /// TokenPosition.Of are not caught here and propagate out of Invoke.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_QUERY", parseState));
            }

            internal static readonly QueryToken Instance = new QueryToken();
        }

        [Serializable]
        internal sealed class IfToken : FSharpFunc<IParseState, object>
        {
            internal IfToken()
            {
            }

            /// <summary>
            /// T_IF action; it allocates one Identifier per reduction and keeps no reference to it
            /// afterwards.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_IF", parseState));
            }

            internal static readonly IfToken Instance = new IfToken();
        }

        [Serializable]
        internal sealed class PropertyTypeLiteralOrEnumLiteralToken : FSharpFunc<IParseState, object>
        {
            internal PropertyTypeLiteralOrEnumLiteralToken()
            {
            }

            /// <summary>
            /// For T_PROPERTYTYPE_LITERALORENUMLITERAL the token name serves only as a position
            /// tag; the text and the tag are independent inputs to the Identifier.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERALORENUMLITERAL", parseState));
            }

            internal static readonly PropertyTypeLiteralOrEnumLiteralToken Instance = new PropertyTypeLiteralOrEnumLiteralToken();
        }

        [Serializable]
        internal sealed class ControlAddInToken : FSharpFunc<IParseState, object>
        {
            internal ControlAddInToken()
            {
            }

            /// <summary>
            /// T_CONTROLADDIN reduction; Invoke overrides the abstract FSharpFunc member, which is
            /// what lets the parser call this object as an F# function.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_CONTROLADDIN", parseState));
            }

            internal static readonly ControlAddInToken Instance = new ControlAddInToken();
        }

        [Serializable]
        internal sealed class NotToken2 : FSharpFunc<IParseState, object>
        {
            internal NotToken2()
            {
            }

            /// <summary>
            /// T_NOT action; the keyword text is treated like any other name, with no special
            /// handling for an operator keyword.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_NOT", parseState));
            }

            internal static readonly NotToken2 Instance = new NotToken2();
        }

        [Serializable]
        internal sealed class ExistToken2 : FSharpFunc<IParseState, object>
        {
            internal ExistToken2()
            {
            }

            /// <summary>
            /// T_EXIST reduction; Intern sits between reading and constructing, so replacing it
            /// would change which string the Identifier holds.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_EXIST", parseState));
            }

            internal static readonly ExistToken2 Instance = new ExistToken2();
        }

        [Serializable]
        internal sealed class AreaToken : FSharpFunc<IParseState, object>
        {
            internal AreaToken()
            {
            }

            /// <summary>
            /// T_AREA action; Invoke takes no lock and touches no static field, so its own work
            /// depends only on parseState.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_AREA", parseState));
            }

            internal static readonly AreaToken Instance = new AreaToken();
        }

        [Serializable]
        internal sealed class FieldGroupsToken : FSharpFunc<IParseState, object>
        {
            internal FieldGroupsToken()
            {
            }

            /// <summary>
            /// Builds an Identifier for T_FIELDGROUPS; the position is computed from the current
            /// parseState on each call and never stored by this class.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FIELDGROUPS", parseState));
            }

            internal static readonly FieldGroupsToken Instance = new FieldGroupsToken();
        }

        [Serializable]
        internal sealed class ExitToken2 : FSharpFunc<IParseState, object>
        {
            internal ExitToken2()
            {
            }

            /// <summary>
            /// T_EXIT reduction; text is a local variable, so separate calls do not share it.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_EXIT", parseState));
            }

            internal static readonly ExitToken2 Instance = new ExitToken2();
        }

        [Serializable]
        internal sealed class LabelToken2 : FSharpFunc<IParseState, object>
        {
            internal LabelToken2()
            {
            }

            /// <summary>
            /// T_LABEL action; a new keyword would follow this same pattern with a new class, a new
            /// tag and its own Instance.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_LABEL", parseState));
            }

            internal static readonly LabelToken2 Instance = new LabelToken2();
        }

        [Serializable]
        internal sealed class MinToken2 : FSharpFunc<IParseState, object>
        {
            internal MinToken2()
            {
            }

            /// <summary>
            /// T_MIN action: the value comes from GetInput, so it is whatever the token carried
            /// when the parser shifted it.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_MIN", parseState));
            }

            internal static readonly MinToken2 Instance = new MinToken2();
        }

        [Serializable]
        internal sealed class ToToken2 : FSharpFunc<IParseState, object>
        {
            internal ToToken2()
            {
            }

            /// <summary>
            /// Reduction for T_TO; DownToToken handles T_DOWNTO separately, so both keywords yield
            /// Identifiers but with distinct tags.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TO", parseState));
            }

            internal static readonly ToToken2 Instance = new ToToken2();
        }

        [Serializable]
        internal sealed class CueGroupToken : FSharpFunc<IParseState, object>
        {
            internal CueGroupToken()
            {
            }

            /// <summary>
            /// T_CUEGROUP action; when Invoke returns at all, its result is the freshly constructed
            /// Identifier, so it is never null.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_CUEGROUP", parseState));
            }

            internal static readonly CueGroupToken Instance = new CueGroupToken();
        }

        [Serializable]
        internal sealed class ProtectedToken2 : FSharpFunc<IParseState, object>
        {
            internal ProtectedToken2()
            {
            }

            /// <summary>
            /// T_PROTECTED reduction; the static Instance below lets the rest of Parser refer to
            /// one shared object instead of allocating new ones.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROTECTED", parseState));
            }

            internal static readonly ProtectedToken2 Instance = new ProtectedToken2();
        }

        [Serializable]
        internal sealed class TableDataToken2 : FSharpFunc<IParseState, object>
        {
            internal TableDataToken2()
            {
            }

            /// <summary>
            /// T_TABLEDATA action; the cast uses (string) rather than as, so a token value of
            /// another type fails at once instead of becoming null.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TABLEDATA", parseState));
            }

            internal static readonly TableDataToken2 Instance = new TableDataToken2();
        }

        [Serializable]
        internal sealed class FieldToken2 : FSharpFunc<IParseState, object>
        {
            internal FieldToken2()
            {
            }

            /// <summary>
            /// T_FIELD reduction; FieldAttributeToken2 tags T_FIELDATTRIBUTE, so the two keywords
            /// stay distinguishable by their position tag.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FIELD", parseState));
            }

            internal static readonly FieldToken2 Instance = new FieldToken2();
        }

        [Serializable]
        internal sealed class PropertyTypeStringLiteralToken : FSharpFunc<IParseState, object>
        {
            internal PropertyTypeStringLiteralToken()
            {
            }

            /// <summary>
            /// T_PROPERTYTYPE_STRINGLITERAL action; the token's string is used as the identifier
            /// name and is not parsed or unquoted here.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_STRINGLITERAL", parseState));
            }

            internal static readonly PropertyTypeStringLiteralToken Instance = new PropertyTypeStringLiteralToken();
        }

        [Serializable]
        internal sealed class PropertyTypeImageToken : FSharpFunc<IParseState, object>
        {
            internal PropertyTypeImageToken()
            {
            }

            /// <summary>
            /// T_PROPERTYTYPE_IMAGE reduction; the tag is the only part of this body that differs
            /// from PropertyTypeLabelToken above.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_IMAGE", parseState));
            }

            internal static readonly PropertyTypeImageToken Instance = new PropertyTypeImageToken();
        }

        [Serializable]
        internal sealed class ModToken2 : FSharpFunc<IParseState, object>
        {
            internal ModToken2()
            {
            }

            /// <summary>
            /// T_MOD action; the position index 1 means the first symbol of the rule, counting from
            /// one as FsYacc does.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_MOD", parseState));
            }

            internal static readonly ModToken2 Instance = new ModToken2();
        }

        [Serializable]
        internal sealed partial class FieldAttributeToken2 : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Parameterless like the other actions; this class is the only one here declared
            /// partial.
            /// </summary>
            internal FieldAttributeToken2()
            {
            }

            /// <summary>
            /// T_FIELDATTRIBUTE action, with the same read, intern and tagged-position steps as
            /// every other Invoke in this file.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // The Identifier built here is the rule's semantic value and goes back to the
                // parser boxed as object.
                return new Identifier(Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FIELDATTRIBUTE", parseState));
            }
        }
    }
}
