/*
 * Converts keyword tokens into plain Identifier values at the points where the grammar accepts a
 * keyword in place of a name. Every class derives from FSharpFunc<IParseState, object> and has the
 * same Invoke. Invoke casts input 1 to string, passes it through Typex_String.Intern, and pairs
 * the result with a position from ParserHelper.TokenPosition.Of at index 1 under the keyword's
 * token name. The classes keep no fields, so their behaviour depends only on the parse state
 * passed in. Each class exposes one static readonly Instance, which is made when its type
 * initialises.
 */
using System;
using System.Diagnostics;
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        internal sealed partial class DefaultParseAction : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The default action is a single shared instance, like every action below; actions
            /// hold no state, so one instance per class is enough for the parse tables to
            /// reference.
            /// </summary>
            internal static readonly DefaultParseAction Instance = new DefaultParseAction();
        }

        /// <summary>
        /// Every action class is marked serializable because it derives from an F# function value;
        /// keep the attribute when adding a new keyword action so that it matches the others.
        /// </summary>
        [Serializable]
        internal sealed class ActionsToken : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The constructor is internal and empty; instances are only meant to come from the
            /// static Instance field, so a new object is never built per reduction.
            /// </summary>
            [DebuggerNonUserCode]
            internal ActionsToken()
            {
            }

            /// <summary>
            /// Runs when the parser reduces a rule whose single right-hand symbol is the keyword,
            /// letting the keyword stand where an identifier is expected; the returned object
            /// becomes the value of the reduced nonterminal.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                // Input 1 is the first symbol of the production, the keyword token itself; the
                // cast assumes the lexer stored the token's source text as a string, so any other
                // token value type throws InvalidCastException here instead of producing a wrong
                // identifier.
                string text = (string)parseState.GetInput(1);
                // The text is stored as its one shared instance; the position is taken
                // from the same symbol index 1, so it must change together with the GetInput index
                // if the production gains a leading symbol.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ACTIONS", parseState));
            }

            /// <summary>
            /// The parse tables refer to this shared instance, and it is created once when the type
            /// initialises.
            /// </summary>
            internal static readonly ActionsToken Instance = new ActionsToken();
        }

        /// <summary>
        /// The same keyword-to-identifier reduction for a property-type keyword; only the token
        /// name passed for the position differs.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeCommaSeparatedReferencesToken : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Sets nothing, since the class has no fields. The result of Invoke depends only on
            /// the parseState argument.
            /// </summary>
            [DebuggerNonUserCode]
            internal PropertyTypeCommaSeparatedReferencesToken()
            {
            }

            /// <summary>
            /// The parser invokes this on each matching reduction, so any work added here runs once
            /// per keyword used as a name.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                // A null token value passes this cast as null, because C# allows casting null to
                // string. Only a value of another type throws.
                string text = (string)parseState.GetInput(1);
                // The token name string is what identifies the keyword in the position record, so
                // it must match the grammar's token name exactly, including the upper-case
                // spelling and underscores.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDREFERENCES", parseState));
            }

            /// <summary>
            /// Readonly, so the reference the tables hold cannot be replaced once the type has
            /// initialised.
            /// </summary>
            internal static readonly PropertyTypeCommaSeparatedReferencesToken Instance = new PropertyTypeCommaSeparatedReferencesToken();
        }

        /// <summary>
        /// Handles the keyword for comma-separated identifier-or-literal property types. The class
        /// name and the token name are spelled differently, so tracing a reduction is easiest by
        /// the token string.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeCommaSeparatedIdentifierOrLiteralToken : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeCommaSeparatedIdentifierOrLiteralToken()
            {
            }

            /// <summary>
            /// The body is the same as its neighbours'. Only the literal token name passed to
            /// TokenPosition.Of sets it apart.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Example: if input 1 holds "Foo", the result pairs Typex_String.Intern("Foo")
                // with the position TokenPosition.Of returns for symbol 1 under
                // "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL".
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL", parseState));
            }

            internal static readonly PropertyTypeCommaSeparatedIdentifierOrLiteralToken Instance = new PropertyTypeCommaSeparatedIdentifierOrLiteralToken();
        }

        /// <summary>
        /// The numeric suffix only distinguishes this class from other action classes for the same
        /// keyword; the body is identical to theirs.
        /// </summary>
        [Serializable]
        internal sealed class FieldGroupToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FieldGroupToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // The text is the keyword as written in the source, not the token name, so the
                // identifier keeps the user's spelling apart from case.
                string text = (string)parseState.GetInput(1);
                // Position index 1 refers to the first symbol of the right-hand side, matching the
                // GetInput argument above.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FIELDGROUP", parseState));
            }

            /// <summary>
            /// The digit belongs to the class name only. The field is still called Instance, so the
            /// tables refer to FieldGroupToken2.Instance.
            /// </summary>
            internal static readonly FieldGroupToken2 Instance = new FieldGroupToken2();
        }

        /// <summary>
        /// Turns the option keyword into a name, with its position recorded under "T_OPTION".
        /// </summary>
        [Serializable]
        internal sealed class OptionToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal OptionToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // The Identifier is built fresh on every call, and only the interned text may be
                // shared between calls.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_OPTION", parseState));
            }

            internal static readonly OptionToken3 Instance = new OptionToken3();
        }

        /// <summary>
        /// Lets the extends keyword stand as a name. The Identifier carries the token's own string
        /// value, not the token name.
        /// </summary>
        [Serializable]
        internal sealed class ExtendsToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ExtendsToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Example: with "Extends" as input 1, the Identifier holds the interned "Extends"
                // and a position tagged "T_EXTENDS".
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_EXTENDS", parseState));
            }

            internal static readonly ExtendsToken2 Instance = new ExtendsToken2();
        }

        /// <summary>
        /// Reads a table-extension keyword as a name through the usual three steps: cast, intern,
        /// then position.
        /// </summary>
        [Serializable]
        internal sealed class TableExtensionToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TableExtensionToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // GetInput is called once and its result is kept in text, so the cast and Intern
                // work on the same object.
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TABLEEXTENSION", parseState));
            }

            internal static readonly TableExtensionToken2 Instance = new TableExtensionToken2();
        }

        /// <summary>
        /// Even an operator-like keyword such as "is" becomes an ordinary identifier when it is
        /// reduced through this rule.
        /// </summary>
        [Serializable]
        internal sealed class IsToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal IsToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // The token name "T_IS" goes to TokenPosition.Of with index 1 and the parse state.
                // The Identifier holds no operator meaning.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_IS", parseState));
            }

            /// <summary>
            /// Shared by every reduction that uses this rule. The class is sealed and has no
            /// fields, so there is nothing per call to reset.
            /// </summary>
            internal static readonly IsToken3 Instance = new IsToken3();
        }

        /// <summary>
        /// Reads the reference property-type keyword as a name, recorded under
        /// "T_PROPERTYTYPE_REFERENCE".
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeReferenceToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeReferenceToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // The position call receives the same parseState as GetInput, so both describe the
                // one reduction in progress.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_REFERENCE", parseState));
            }

            internal static readonly PropertyTypeReferenceToken2 Instance = new PropertyTypeReferenceToken2();
        }

        /// <summary>
        /// Handles the enum-extension keyword as a name. Of all the values available in the parse
        /// state, only symbol 1 is read.
        /// </summary>
        [Serializable]
        internal sealed class EnumExtensionToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EnumExtensionToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Example: input "EnumExtension" gives an Identifier with that interned text and a
                // position under "T_ENUMEXTENSION".
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ENUMEXTENSION", parseState));
            }

            internal static readonly EnumExtensionToken3 Instance = new EnumExtensionToken3();
        }

        /// <summary>
        /// Accepts the foreach keyword where a name is expected, positioned under "T_FOREACH".
        /// </summary>
        [Serializable]
        internal sealed class ForeachToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ForeachToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // The returned object is typed only as object in the signature. The parser hands
                // it back unchanged to whatever action consumes this nonterminal.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FOREACH", parseState));
            }

            internal static readonly ForeachToken2 Instance = new ForeachToken2();
        }

        /// <summary>
        /// Handles the move-after keyword read as a name, with "T_MOVEAFTER" as its token name.
        /// </summary>
        [Serializable]
        internal sealed class MoveAfterToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal MoveAfterToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // A wrong token name here would not fail at this point. It would only change what
                // TokenPosition.Of receives, so the string must match the grammar exactly.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_MOVEAFTER", parseState));
            }

            internal static readonly MoveAfterToken3 Instance = new MoveAfterToken3();
        }

        /// <summary>
        /// Handles the enum keyword used as a name, positioned under "T_ENUM".
        /// </summary>
        [Serializable]
        internal sealed class EnumToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EnumToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ENUM", parseState));
            }

            /// <summary>
            /// Created when the type initialises, before any parse can reduce through this rule.
            /// </summary>
            internal static readonly EnumToken3 Instance = new EnumToken3();
        }

        /// <summary>
        /// Block keywords such as "begin" are also accepted as names in the contexts where this
        /// production applies; the result carries no marker that it came from a keyword.
        /// </summary>
        [Serializable]
        internal sealed class BeginToken : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// Sets nothing; the class stores no per-parse data between Invoke calls.
            /// </summary>
            [DebuggerNonUserCode]
            internal BeginToken()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Example: if input 1 holds "Begin", the result pairs the interned "Begin" with a
                // position tagged "T_BEGIN".
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_BEGIN", parseState));
            }

            internal static readonly BeginToken Instance = new BeginToken();
        }

        /// <summary>
        /// Handles the entitlement keyword as a name, positioned under "T_ENTITLEMENT".
        /// </summary>
        [Serializable]
        internal sealed class EntitlementToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal EntitlementToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Identical in shape to the classes around it. The only change when adding a
                // keyword is the token name string.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ENTITLEMENT", parseState));
            }

            internal static readonly EntitlementToken3 Instance = new EntitlementToken3();
        }

        /// <summary>
        /// Handles the page keyword accepted as a name, with "T_PAGE" passed for its position.
        /// </summary>
        [Serializable]
        internal sealed class PageToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PageToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Index 1 is the only right-hand symbol read. Any other symbols of the production
                // are ignored here.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PAGE", parseState));
            }

            internal static readonly PageToken3 Instance = new PageToken3();
        }

        /// <summary>
        /// The "id" keyword is taken as a name like the others.
        /// </summary>
        [Serializable]
        internal sealed class IdToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal IdToken3()
            {
            }

            /// <summary>
            /// Reduces the id keyword to an Identifier exactly as a spelled-out name would be built
            /// here.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Example: with "Id" as input 1, the text is interned and the position is taken
                // under "T_ID".
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ID", parseState));
            }

            internal static readonly IdToken3 Instance = new IdToken3();
        }

        /// <summary>
        /// Handles the dataset keyword used as a name, positioned under "T_DATASET".
        /// </summary>
        [Serializable]
        internal sealed class DatasetToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal DatasetToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // A non-string token value makes the cast throw, and the exception leaves Invoke
                // before any Identifier exists.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_DATASET", parseState));
            }

            internal static readonly DatasetToken3 Instance = new DatasetToken3();
        }

        /// <summary>
        /// Handles the file-upload-action keyword as a name, recorded under "T_FILEUPLOADACTION".
        /// </summary>
        [Serializable]
        internal sealed class FileUploadActionToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FileUploadActionToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FILEUPLOADACTION", parseState));
            }

            /// <summary>
            /// One instance per class, so the tables can refer to it without building a new action
            /// object per reduction.
            /// </summary>
            internal static readonly FileUploadActionToken3 Instance = new FileUploadActionToken3();
        }

        /// <summary>
        /// The shape is the same as in the other classes: read input 1 as a string, share its text,
        /// and record its position under the keyword's token name.
        /// </summary>
        [Serializable]
        internal sealed class CaseToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal CaseToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // The token name "T_CASE" identifies the keyword in the position record, while
                // text keeps the token's value.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_CASE", parseState));
            }

            internal static readonly CaseToken2 Instance = new CaseToken2();
        }

        /// <summary>
        /// Handles the data-item-link property-type keyword as a name, positioned under
        /// "T_PROPERTYTYPE_DATAITEMLINK".
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeDataItemLinkToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeDataItemLinkToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Example: input "DataItemLink" becomes an Identifier with that interned text and
                // the matching position.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_DATAITEMLINK", parseState));
            }

            internal static readonly PropertyTypeDataItemLinkToken2 Instance = new PropertyTypeDataItemLinkToken2();
        }

        /// <summary>
        /// Handles the table-relation property-type keyword as a name, with
        /// "T_PROPERTYTYPE_TABLERELATION" as its token name.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeTableRelationToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeTableRelationToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLERELATION", parseState));
            }

            internal static readonly PropertyTypeTableRelationToken2 Instance = new PropertyTypeTableRelationToken2();
        }

        /// <summary>
        /// Handles the temporary keyword read as a name, positioned under "T_TEMPORARY".
        /// </summary>
        [Serializable]
        internal sealed class TemporaryToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TemporaryToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // The position is taken after the cast, so a failed cast never calls
                // TokenPosition.Of.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TEMPORARY", parseState));
            }

            internal static readonly TemporaryToken3 Instance = new TemporaryToken3();
        }

        /// <summary>
        /// Handles the namespace keyword as a name, positioned under "T_NAMESPACE".
        /// </summary>
        [Serializable]
        internal sealed class NamespaceToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal NamespaceToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_NAMESPACE", parseState));
            }

            internal static readonly NamespaceToken3 Instance = new NamespaceToken3();
        }

        /// <summary>
        /// Handles the order-by property-type keyword as a name, recorded under
        /// "T_PROPERTYTYPE_ORDERBY".
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeOrderByToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeOrderByToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Example: "OrderBy" as input 1 yields the interned "OrderBy" and a position for
                // symbol 1 under "T_PROPERTYTYPE_ORDERBY".
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_ORDERBY", parseState));
            }

            internal static readonly PropertyTypeOrderByToken2 Instance = new PropertyTypeOrderByToken2();
        }

        /// <summary>
        /// Handles the local keyword accepted as a name, positioned under "T_LOCAL".
        /// </summary>
        [Serializable]
        internal sealed class LocalToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal LocalToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_LOCAL", parseState));
            }

            internal static readonly LocalToken3 Instance = new LocalToken3();
        }

        /// <summary>
        /// Handles the layout keyword as a name, positioned under "T_LAYOUT".
        /// </summary>
        [Serializable]
        internal sealed class LayoutToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal LayoutToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_LAYOUT", parseState));
            }

            internal static readonly LayoutToken3 Instance = new LayoutToken3();
        }

        /// <summary>
        /// Handles the trigger keyword used as a name, with "T_TRIGGER" passed for its position.
        /// </summary>
        [Serializable]
        internal sealed class TriggerToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TriggerToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Nothing is checked about the text, so an empty string would still produce an
                // Identifier.
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TRIGGER", parseState));
            }

            internal static readonly TriggerToken2 Instance = new TriggerToken2();
        }

        /// <summary>
        /// Handles the fixed keyword as a name, positioned under "T_FIXED".
        /// </summary>
        [Serializable]
        internal sealed class FixedToken3 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal FixedToken3()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FIXED", parseState));
            }

            internal static readonly FixedToken3 Instance = new FixedToken3();
        }

        /// <summary>
        /// For "or" the result is a name, not a boolean operator node; the grammar alone decides
        /// which reading is used.
        /// </summary>
        [Serializable]
        internal sealed class OrToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal OrToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Example: input "Or" becomes an Identifier holding the interned "Or", positioned
                // under "T_OR".
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_OR", parseState));
            }

            internal static readonly OrToken2 Instance = new OrToken2();
        }

        /// <summary>
        /// Handles the until keyword read as a name, positioned under "T_UNTIL".
        /// </summary>
        [Serializable]
        internal sealed class UntilToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal UntilToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_UNTIL", parseState));
            }

            internal static readonly UntilToken2 Instance = new UntilToken2();
        }

        /// <summary>
        /// Handles the sorting keyword as a name, recorded under "T_SORTING".
        /// </summary>
        [Serializable]
        internal sealed class SortingToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal SortingToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_SORTING", parseState));
            }

            internal static readonly SortingToken2 Instance = new SortingToken2();
        }

        /// <summary>
        /// Handles the profile keyword used as a name, positioned under "T_PROFILE".
        /// </summary>
        [Serializable]
        internal sealed class ProfileToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal ProfileToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROFILE", parseState));
            }

            internal static readonly ProfileToken2 Instance = new ProfileToken2();
        }

        /// <summary>
        /// Handles the table-element keyword as a name, with "T_TABLEELEMENT" as its token name.
        /// </summary>
        [Serializable]
        internal sealed class TableElementToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TableElementToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TABLEELEMENT", parseState));
            }

            internal static readonly TableElementToken2 Instance = new TableElementToken2();
        }

        /// <summary>
        /// Handles the lookup keyword accepted as a name, positioned under "T_LOOKUP".
        /// </summary>
        [Serializable]
        internal sealed class LookupToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal LookupToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_LOOKUP", parseState));
            }

            internal static readonly LookupToken2 Instance = new LookupToken2();
        }

        /// <summary>
        /// Handles the analysis-views keyword as a name, positioned under "T_ANALYSISVIEWS".
        /// </summary>
        [Serializable]
        internal sealed class AnalysisViewsToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal AnalysisViewsToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ANALYSISVIEWS", parseState));
            }

            internal static readonly AnalysisViewsToken2 Instance = new AnalysisViewsToken2();
        }

        /// <summary>
        /// Handles the test-page keyword as a name, recorded under "T_TESTPAGE".
        /// </summary>
        [Serializable]
        internal sealed class TestPageToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal TestPageToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TESTPAGE", parseState));
            }

            internal static readonly TestPageToken2 Instance = new TestPageToken2();
        }

        /// <summary>
        /// Handles the grid keyword used as a name, positioned under "T_GRID".
        /// </summary>
        [Serializable]
        internal sealed class GridToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal GridToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_GRID", parseState));
            }

            internal static readonly GridToken2 Instance = new GridToken2();
        }

        /// <summary>
        /// Handles the filters property-type keyword as a name, positioned under
        /// "T_PROPERTYTYPE_FILTERS".
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeFiltersToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeFiltersToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_FILTERS", parseState));
            }

            internal static readonly PropertyTypeFiltersToken2 Instance = new PropertyTypeFiltersToken2();
        }

        /// <summary>
        /// Handles the style-expression property-type keyword as a name, with
        /// "T_PROPERTYTYPE_STYLEEXPRESSION" as its token name.
        /// </summary>
        [Serializable]
        internal sealed class PropertyTypeStyleExpressionToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal PropertyTypeStyleExpressionToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_STYLEEXPRESSION", parseState));
            }

            internal static readonly PropertyTypeStyleExpressionToken2 Instance = new PropertyTypeStyleExpressionToken2();
        }

        /// <summary>
        /// Handles the xmlport keyword read as a name, positioned under "T_XMLPORT".
        /// </summary>
        [Serializable]
        internal sealed class XmlPortToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal XmlPortToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_XMLPORT", parseState));
            }

            internal static readonly XmlPortToken2 Instance = new XmlPortToken2();
        }

        /// <summary>
        /// Handles the codeunit keyword as a name, positioned under "T_CODEUNIT".
        /// </summary>
        [Serializable]
        internal sealed class CodeUnitToken2 : FSharpFunc<IParseState, object>
        {
            [DebuggerNonUserCode]
            internal CodeUnitToken2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string text = (string)parseState.GetInput(1);
                // Example: with "Codeunit" as input 1, the Identifier holds the interned
                // "Codeunit" and the position for symbol 1 under "T_CODEUNIT".
                return new Identifier(Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_CODEUNIT", parseState));
            }

            /// <summary>
            /// The last shared instance in this group. Like the others, it is readonly and set once
            /// when the type initialises.
            /// </summary>
            internal static readonly CodeUnitToken2 Instance = new CodeUnitToken2();
        }

        [Serializable]
        internal sealed partial class MultilanguagePropertyTypeToken : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// The constructor is internal and empty, as in the sibling action classes.
            /// </summary>
            [DebuggerNonUserCode]
            internal MultilanguagePropertyTypeToken()
            {
            }
        }
    }
}
