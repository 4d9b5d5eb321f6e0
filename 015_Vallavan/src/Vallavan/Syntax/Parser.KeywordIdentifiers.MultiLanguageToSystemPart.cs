/*
 * Turns a fixed set of keyword and property-type tokens into Identifier values, so each token can
 * stand where the grammar expects a name. Every nested class is an F# function value from the
 * parse state to an object. Its Invoke reads the string held by right-hand-side symbol 1 and
 * passes it through Typex_String.Intern. It then pairs the result with a position from
 * ParserHelper.TokenPosition.Of, which gets the same index 1 and the token's label. The classes
 * differ only in that label string and their names, and each exposes one shared object through its
 * static Instance field.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        internal sealed partial class MultilanguagePropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// Invoke is the body of this F# function value: applying the function to a parse state
            /// runs it and yields the new Identifier typed as object, the result type fixed by the
            /// FSharpFunc base. Only symbol 1 of the rule being reduced is consulted; any later
            /// symbols are not read by this action.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // GetInput numbers the symbols of the rule being reduced from 1, so this is the
                // first one. The cast throws InvalidCastException when that value is not a string,
                // while a null value passes the cast and reaches Typex_String.Intern as null.
                var raw = ((string)(object)parseState.GetInput(1));
                // C# evaluates the constructor arguments left to right, so Typex_String.Intern
                // runs before TokenPosition.Of, and if Intern throws no position is built. The
                // index 1 given to TokenPosition.Of matches the GetInput index, which keeps the
                // recorded position on the same symbol whose text became the identifier.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_MULTILANGUAGE", parseState));
            }

            /// <summary>
            /// The object is created when the class is initialized, before any read of Instance,
            /// and readonly stops the reference from being replaced afterwards.
            /// </summary>
            internal static readonly MultilanguagePropertyTypeToken Instance = new MultilanguagePropertyTypeToken();
        }

        /// <summary>
        /// SerializableAttribute is not inherited, so deriving from FSharpFunc does not by itself
        /// make this class serializable; the attribute here does. A deserialized copy is a separate
        /// object from Instance. Behavior is unaffected because the class has no fields, but a
        /// reference comparison against Instance would be false.
        /// </summary>
        [Serializable]
        internal sealed class SeparatorToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// DebuggerNonUserCode marks the empty constructor as non-user code, so stepping in the
            /// debugger passes over it. Being internal, it can be called only from this assembly;
            /// in the code shown its one caller is the initializer of Instance.
            /// </summary>
            [DebuggerNonUserCode]
            internal SeparatorToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // The separator token's text comes from input 1. Whatever the lexer kept for this
                // token, such as its casing, is what gets passed to
                // Typex_String.Intern.
                var raw = ((string)(object)parseState.GetInput(1));
                // The label T_SEPARATOR is a plain string, so the compiler checks it against
                // nothing. TokenPosition.Of receives it together with index 1 and the parse state,
                // and the Identifier keeps both the interned text and that position.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_SEPARATOR", parseState));
            }

            /// <summary>
            /// The class declares no instance fields, so this one object can serve every reduction
            /// of every parse without carrying anything from one call to the next.
            /// </summary>
            internal static readonly SeparatorToken2 Instance = new SeparatorToken2();
        }

        [Serializable]
        internal sealed class TableFilterPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TableFilterPropertyTypeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // Apart from the class name and the label T_PROPERTYTYPE_TABLEFILTER, this body
                // matches every other Invoke in Parser shown here. Adding a token of this kind
                // means copying a class and changing the label and each occurrence of the class
                // name, including the Instance field's type and its new expression.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLEFILTER", parseState));
            }

            internal static readonly TableFilterPropertyTypeToken Instance = new TableFilterPropertyTypeToken();
        }

        [Serializable]
        internal sealed class ViewToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ViewToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // Each call builds a new Identifier, so the results of two reductions are separate
                // objects even though this function object is shared.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_VIEW", parseState));
            }

            internal static readonly ViewToken2 Instance = new ViewToken2();
        }

        [Serializable]
        internal sealed class ColumnToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ColumnToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // No check for null or empty text happens here; whatever symbol 1 holds goes to
                // Typex_String.Intern unchanged, and that call alone decides how such values are
                // treated.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_COLUMN", parseState));
            }

            internal static readonly ColumnToken2 Instance = new ColumnToken2();
        }

        [Serializable]
        internal sealed class FilterToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FilterToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // T_FILTER only labels the position, and the identifier text comes from the
                // token's own value. Changing the label does not change the identifier text, and
                // different lexed text does not change the label.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_FILTER", parseState));
            }

            internal static readonly FilterToken2 Instance = new FilterToken2();
        }

        [Serializable]
        internal sealed class CommaSeparatedFieldsPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal CommaSeparatedFieldsPropertyTypeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // For example, if symbol 1 holds a string s, the result is an Identifier made from
                // Typex_String.Intern(s) and from the position TokenPosition.Of returns for index
                // 1, the label T_PROPERTYTYPE_COMMASEPARATEDFIELDS and this parse state.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDFIELDS", parseState));
            }

            internal static readonly CommaSeparatedFieldsPropertyTypeToken Instance = new CommaSeparatedFieldsPropertyTypeToken();
        }

        [Serializable]
        internal sealed class OfToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal OfToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // The global:: prefix makes ParserHelper resolve from the global namespace, so a
                // type named ParserHelper declared inside Vallavan or Vallavan.Syntax cannot
                // capture this reference.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_OF", parseState));
            }

            internal static readonly OfToken Instance = new OfToken();
        }

        [Serializable]
        internal sealed class AddBeforeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal AddBeforeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // Identifier and Typex_String are written with their full namespaces, so these
                // names resolve the same way whatever using directives this file has or later
                // gains.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_ADDBEFORE", parseState));
            }

            internal static readonly AddBeforeToken Instance = new AddBeforeToken();
        }

        [Serializable]
        internal sealed class MaxToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal MaxToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // The same parseState that supplied the text goes to TokenPosition.Of, so text and
                // position come from one reduction. Invoke keeps no reference to the state after
                // it returns.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_MAX", parseState));
            }

            internal static readonly MaxToken Instance = new MaxToken();
        }

        [Serializable]
        internal sealed class PageCustomizationToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PageCustomizationToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // T_PAGECUSTOMIZATION is used only as the position label; the identifier text is
                // the lexed value of symbol 1, whatever its spelling in the source.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PAGECUSTOMIZATION", parseState));
            }

            internal static readonly PageCustomizationToken Instance = new PageCustomizationToken();
        }

        [Serializable]
        internal sealed class UpperLimitToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal UpperLimitToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // A non-string value at symbol 1 makes this cast throw before Typex_String.Intern
                // or TokenPosition.Of is reached, so nothing is built for this reduction.
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_UPPERLIMIT", parseState));
            }

            internal static readonly UpperLimitToken Instance = new UpperLimitToken();
        }

        [Serializable]
        internal sealed class PageFieldReferencePropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PageFieldReferencePropertyTypeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // Property-type tokens such as this one use labels with the T_PROPERTYTYPE_
                // prefix, while plain keywords such as T_REPORT do not. The label string is the
                // only thing in the body that differs between the two groups.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_PAGEFIELDREFERENCE", parseState));
            }

            internal static readonly PageFieldReferencePropertyTypeToken Instance = new PageFieldReferencePropertyTypeToken();
        }

        [Serializable]
        internal sealed class CustomizesToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal CustomizesToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // The result is typed only as object, so using it as an Identifier takes a cast,
                // and a cast to any other type fails at run time.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_CUSTOMIZES", parseState));
            }

            internal static readonly CustomizesToken Instance = new CustomizesToken();
        }

        [Serializable]
        internal sealed class ReportToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ReportToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                // The local only names the cast value; the string is used once, as the argument to
                // Typex_String.Intern.
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_REPORT", parseState));
            }

            internal static readonly ReportToken Instance = new ReportToken();
        }

        [Serializable]
        internal sealed class ActionToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ActionToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // Invoke catches nothing, so an exception from GetInput, the cast,
                // Typex_String.Intern, TokenPosition.Of or the Identifier constructor reaches
                // whatever invoked this function.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_ACTION", parseState));
            }

            internal static readonly ActionToken Instance = new ActionToken();
        }

        [Serializable]
        internal sealed class RenderingToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal RenderingToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // Nothing is written back into parseState; the visible effect of this method is
                // the new Identifier it returns, plus whatever the two helper calls do.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_RENDERING", parseState));
            }

            internal static readonly RenderingToken Instance = new RenderingToken();
        }

        [Serializable]
        internal sealed class OptionValuesPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            /// <summary>
            /// The constructor takes no arguments and sets nothing, because everything Invoke uses
            /// arrives through its parseState argument.
            /// </summary>
            [DebuggerNonUserCode]
            internal OptionValuesPropertyTypeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_OPTIONVALUES", parseState));
            }

            internal static readonly OptionValuesPropertyTypeToken Instance = new OptionValuesPropertyTypeToken();
        }

        [Serializable]
        internal sealed class ElseToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ElseToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // Even a control keyword such as T_ELSE yields an Identifier here rather than a
                // separate keyword value, so a rule using this action receives the keyword's text
                // as a name.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_ELSE", parseState));
            }

            internal static readonly ElseToken Instance = new ElseToken();
        }

        [Serializable]
        internal sealed class CommaSeparatedEnumLiteralsPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal CommaSeparatedEnumLiteralsPropertyTypeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // The same text read by different token classes yields identifiers that differ
                // only in the position label. The text is interned the same way whichever class
                // handles it.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS", parseState));
            }

            internal static readonly CommaSeparatedEnumLiteralsPropertyTypeToken Instance = new CommaSeparatedEnumLiteralsPropertyTypeToken();
        }

        [Serializable]
        internal sealed class LiteralPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal LiteralPropertyTypeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERAL", parseState));
            }

            internal static readonly LiteralPropertyTypeToken Instance = new LiteralPropertyTypeToken();
        }

        [Serializable]
        internal sealed class GroupToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal GroupToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // Invoke can be called repeatedly with different parse states; each call reads
                // only from the state it is given, so each result belongs to that one reduction.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_GROUP", parseState));
            }

            internal static readonly GroupToken Instance = new GroupToken();
        }

        [Serializable]
        internal sealed class TypeKeywordToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TypeKeywordToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // The class name adds Keyword while the label is plain T_TYPE. The two are linked
                // only through this string, so renaming the class leaves the label, and with it
                // the position data, unchanged.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_TYPE", parseState));
            }

            internal static readonly TypeKeywordToken Instance = new TypeKeywordToken();
        }

        [Serializable]
        internal sealed class WhereToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal WhereToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_WHERE", parseState));
            }

            internal static readonly WhereToken Instance = new WhereToken();
        }

        [Serializable]
        internal sealed class TableViewPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TableViewPropertyTypeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // Like the other property-type actions, this turns the token into an Identifier
                // rather than a property-type value. The kind survives only in the label
                // T_PROPERTYTYPE_TABLEVIEW passed to TokenPosition.Of.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLEVIEW", parseState));
            }

            internal static readonly TableViewPropertyTypeToken Instance = new TableViewPropertyTypeToken();
        }

        [Serializable]
        internal sealed class RequestPageToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal RequestPageToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // The label T_REQUESTPAGE is distinct from T_TESTREQUESTPAGE used further down.
                // The two classes are otherwise the same, so only this string separates their
                // positions.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_REQUESTPAGE", parseState));
            }

            internal static readonly RequestPageToken Instance = new RequestPageToken();
        }

        [Serializable]
        internal sealed class AssemblyKeywordToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal AssemblyKeywordToken()
            {
            }

            /// <summary>
            /// Calling Invoke twice with the same parse state reads symbol 1 twice and builds two
            /// separate Identifiers; nothing is cached between calls.
            /// </summary>
            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_ASSEMBLY", parseState));
            }

            internal static readonly AssemblyKeywordToken Instance = new AssemblyKeywordToken();
        }

        [Serializable]
        internal sealed class ArrayKeywordToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ArrayKeywordToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_ARRAY", parseState));
            }

            internal static readonly ArrayKeywordToken Instance = new ArrayKeywordToken();
        }

        [Serializable]
        internal sealed class TableToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TableToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // For example, a reduction whose symbol 1 holds the string s returns an Identifier
                // for Typex_String.Intern(s) positioned with index 1 and the label T_TABLE. A
                // later reduction with different text reuses this same Instance and gets its own
                // new Identifier.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_TABLE", parseState));
            }

            internal static readonly TableToken Instance = new TableToken();
        }

        [Serializable]
        internal sealed class XorToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal XorToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // An operator keyword such as T_XOR is still turned into an Identifier here, so
                // the action returns the token's text, not an operator value.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_XOR", parseState));
            }

            internal static readonly XorToken Instance = new XorToken();
        }

        [Serializable]
        internal sealed class MemberReferencePropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal MemberReferencePropertyTypeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_MEMBERREFERENCE", parseState));
            }

            internal static readonly MemberReferencePropertyTypeToken Instance = new MemberReferencePropertyTypeToken();
        }

        [Serializable]
        internal sealed class SystemKeywordToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SystemKeywordToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // T_SYSTEM here and T_SYSTEMPART at the end of the file are separate labels.
                // Keeping them distinct keeps positions for the two tokens distinguishable.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEM", parseState));
            }

            internal static readonly SystemKeywordToken Instance = new SystemKeywordToken();
        }

        [Serializable]
        internal sealed class ProcedureToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ProcedureToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROCEDURE", parseState));
            }

            internal static readonly ProcedureToken Instance = new ProcedureToken();
        }

        [Serializable]
        internal sealed class LabelOrEnumLiteralPropertyTypeToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal LabelOrEnumLiteralPropertyTypeToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABELORENUMLITERAL", parseState));
            }

            internal static readonly LabelOrEnumLiteralPropertyTypeToken Instance = new LabelOrEnumLiteralPropertyTypeToken();
        }

        [Serializable]
        internal sealed class EventKeywordToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EventKeywordToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_EVENT", parseState));
            }

            internal static readonly EventKeywordToken Instance = new EventKeywordToken();
        }

        [Serializable]
        internal sealed class TextConstToken : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TextConstToken()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_TEXTCONST", parseState));
            }

            internal static readonly TextConstToken Instance = new TextConstToken();
        }

        [Serializable]
        internal sealed class ObjectReferencePropertyTypeToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ObjectReferencePropertyTypeToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                // The suffix 2 in the class name plays no part in the label. TokenPosition.Of sees
                // only T_PROPERTYTYPE_OBJECTREFERENCE.
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_OBJECTREFERENCE", parseState));
            }

            internal static readonly ObjectReferencePropertyTypeToken2 Instance = new ObjectReferencePropertyTypeToken2();
        }

        [Serializable]
        internal sealed class DotNetToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal DotNetToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_DOTNET", parseState));
            }

            internal static readonly DotNetToken2 Instance = new DotNetToken2();
        }

        [Serializable]
        internal sealed class MoveBeforeToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal MoveBeforeToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_MOVEBEFORE", parseState));
            }

            internal static readonly MoveBeforeToken2 Instance = new MoveBeforeToken2();
        }

        [Serializable]
        internal sealed class FieldsToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldsToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_FIELDS", parseState));
            }

            internal static readonly FieldsToken2 Instance = new FieldsToken2();
        }

        [Serializable]
        internal sealed class SumToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SumToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_SUM", parseState));
            }

            internal static readonly SumToken2 Instance = new SumToken2();
        }

        [Serializable]
        internal sealed class TestRequestPageToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TestRequestPageToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_TESTREQUESTPAGE", parseState));
            }

            internal static readonly TestRequestPageToken2 Instance = new TestRequestPageToken2();
        }

        [Serializable]
        internal sealed class SystemPartToken2 : FSharpFunc<FSharp.Text.Parsing.IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SystemPartToken2()
            {
            }

            public override object Invoke(FSharp.Text.Parsing.IParseState parseState)
            {
                var raw = ((string)(object)parseState.GetInput(1));
                return new Vallavan.Syntax.Identifier(Vallavan.Basis.Typex_String.Intern(raw), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEMPART", parseState));
            }

            /// <summary>
            /// Instance is the only object of this class created in the code shown. Passing
            /// SystemPartToken2.Instance wherever a function from IParseState to object is expected
            /// runs the Invoke above.
            /// </summary>
            internal static readonly SystemPartToken2 Instance = new SystemPartToken2();
        }
    }
}
