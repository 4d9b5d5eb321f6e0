/*
 * Supplies the reduction actions that an FsYacc-style parser from FSharp.Text.Parsing calls when
 * it reduces a rule built on a single keyword or property-type token. Each class overrides
 * FSharpFunc<IParseState, object>.Invoke. It reads the value of right-hand-side symbol 1 as a
 * string and runs it through Typex_String.Intern. It then asks ParserHelper.TokenPosition.Of for a
 * position built from the same index, a fixed token label and the parse state, and returns the new
 * Identifier as an object. The classes hold no instance fields, so each exposes one static
 * Instance that can be reused for every reduction.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using System;
using FSharp.Text;
using FSharp.Text.Lexing;
using FSharp.Text.Parsing;
using Serilog;
using Char = System.Char;
using String = System.String;
using Console = System.Console;
using System.Diagnostics;

namespace Vallavan.Syntax
{
public static partial class Parser
{
    internal sealed partial class CountTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// Runs while a rule is being reduced. GetInput indices in FSharp.Text.Parsing are 1-based,
        /// so index 1 is the first symbol on the rule's right-hand side. Both the text read here
        /// and the position built below refer to that one symbol.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            // The cast assumes the lexer attached the token's text as a string. Any other value
            // type makes this throw InvalidCastException in the middle of the parse, not later
            // when the Identifier is used.
            string _1 = (string)parseState.GetInput(1);
            // Example: if symbol 1 carries the text "Count", the Identifier holds what
            // Typex_String.Intern returns for "Count". Its position is computed from symbol 1 with
            // the label "T_COUNT". Changing the index in only one of the two calls would pair one
            // symbol's text with another symbol's position.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_COUNT", parseState));
        }
        /// <summary>
        /// Invoke reads nothing but its argument, so one shared object serves every reduction. The
        /// static initializer runs no later than the first read of Instance.
        /// </summary>
        internal static readonly CountTokenAction Instance = new CountTokenAction();
    }

    /// <summary>
    /// Every action below follows the same pattern as CountTokenAction. It reads the text of symbol
    /// 1, passes it through Typex_String.Intern, and wraps the result in an
    /// Identifier together with the token's position. This lets a reserved word stand where a name
    /// is expected.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KeysTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        /// <summary>
        /// The constructor is internal and empty, and DebuggerNonUserCode makes the debugger step
        /// over it. Code outside this assembly cannot create more instances, and Instance below is
        /// the one built here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal KeysTokenAction()
        {
        }

        /// <summary>
        /// The result comes only from parseState. The returned object becomes the semantic value of
        /// the reduced nonterminal, so any rule that consumes it must cast it back to Identifier.
        /// </summary>
        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The label "T_KEYS" is a string literal fixed per class. A copy of this class made
            // for another keyword must change this label as well as the class name, or positions
            // will be reported under the wrong token.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_KEYS", parseState));
        }
        /// <summary>
        /// The field is readonly, so the shared action cannot be swapped out after type
        /// initialization.
        /// </summary>
        internal static readonly KeysTokenAction Instance = new KeysTokenAction();
    }

    /// <summary>
    /// Action for the token labelled "T_DO". Serializable lets serializers that honour the
    /// attribute handle instances; with no fields, there is nothing to store beyond the type
    /// itself.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DoTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DoTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Example: symbol 1 with text "do" yields an Identifier of the interned "do" plus a
            // position tagged "T_DO". The keyword text is kept as it arrived rather than being
            // replaced by the label.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_DO", parseState));
        }
        internal static readonly DoTokenAction Instance = new DoTokenAction();
    }
    /// <summary>
    /// Action for "T_ADDAFTER". Like its neighbours, it keeps only the first symbol, so a rule that
    /// attaches it must place the keyword token first.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddAfterTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AddAfterTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Only index 1 is read. If the grammar rule had more symbols, the others would be
            // ignored here, and the Identifier would span just this token's position.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_ADDAFTER", parseState));
        }
        internal static readonly AddAfterTokenAction Instance = new AddAfterTokenAction();
    }
    /// <summary>
    /// The name ends in PropertyTypeAction, but the body is the same token-to-Identifier wrapping,
    /// labelled "T_PROPERTYTYPE_COMMASEPARATEDSTRINGS".
    /// </summary>
    [global::System.Serializable]
    internal sealed class CommaSeparatedStringsPropertyTypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CommaSeparatedStringsPropertyTypeAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The long label is passed unchanged to TokenPosition.Of. Any lookup on the label
            // inside that helper must match this exact spelling.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDSTRINGS", parseState));
        }
        internal static readonly CommaSeparatedStringsPropertyTypeAction Instance = new CommaSeparatedStringsPropertyTypeAction();
    }
    /// <summary>
    /// Action for "T_CUSTOMACTION". It has no state, and every call with the same parse state
    /// yields an equal construction.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CustomActionTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CustomActionTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The string from GetInput is not trimmed or case-folded here. Any such handling would
            // have to happen in Typex_String.Intern or the lexer.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_CUSTOMACTION", parseState));
        }
        internal static readonly CustomActionTokenAction Instance = new CustomActionTokenAction();
    }
    /// <summary>
    /// Action for "T_MOVELAST". It is reached through its static Instance, so the internal
    /// constructor normally runs once per type.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MoveLastTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal MoveLastTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // If parseState has no symbol at index 1, GetInput fails before any Identifier is
            // built, so nothing partial is returned.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_MOVELAST", parseState));
        }
        internal static readonly MoveLastTokenAction Instance = new MoveLastTokenAction();
    }
    /// <summary>
    /// Action for "T_PERMISSIONSET".
    /// </summary>
    [global::System.Serializable]
    internal sealed class PermissionSetTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PermissionSetTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The text is interned before the position is computed, because C# evaluates
            // constructor arguments left to right. An exception from Intern therefore skips the
            // TokenPosition.Of call.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PERMISSIONSET", parseState));
        }
        internal static readonly PermissionSetTokenAction Instance = new PermissionSetTokenAction();
    }
    /// <summary>
    /// Action for "T_PART".
    /// </summary>
    [global::System.Serializable]
    internal sealed class PartTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PartTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The returned Identifier is a new object on each reduction, even when the interned
            // text is shared between them.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PART", parseState));
        }
        internal static readonly PartTokenAction Instance = new PartTokenAction();
    }


    /// <summary>
    /// Action for "T_VALUE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ValueTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ValueTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Example: input text "Value" at symbol 1 yields Identifier(interned "Value", position
            // of symbol 1 labelled "T_VALUE").
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_VALUE", parseState));
        }
        internal static readonly ValueTokenAction Instance = new ValueTokenAction();
    }
    /// <summary>
    /// Action for "T_ACTIONREF".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ActionRefTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ActionRefTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The label names the token kind, while the Identifier's text comes from the source.
            // These two can differ in spelling, and only the text becomes the name.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_ACTIONREF", parseState));
        }
        internal static readonly ActionRefTokenAction Instance = new ActionRefTokenAction();
    }
    /// <summary>
    /// Action for "T_ORDER".
    /// </summary>
    [global::System.Serializable]
    internal sealed class OrderTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal OrderTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Position and text both use index 1. Keep them equal if a rule is ever reshaped so
            // the keyword moves to another slot.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_ORDER", parseState));
        }
        internal static readonly OrderTokenAction Instance = new OrderTokenAction();
    }
    /// <summary>
    /// Action for "T_BREAK".
    /// </summary>
    [global::System.Serializable]
    internal sealed class BreakTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BreakTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Ownership of the new Identifier passes to the parser's value stack. This action
            // keeps no reference to it.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_BREAK", parseState));
        }
        internal static readonly BreakTokenAction Instance = new BreakTokenAction();
    }

    /// <summary>
    /// Action for "T_AVERAGE".
    /// </summary>
    [global::System.Serializable]
    internal sealed class AverageTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AverageTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Builds the Identifier from symbol 1 exactly as the other actions do. Only the
            // "T_AVERAGE" label differs.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_AVERAGE", parseState));
        }
        internal static readonly AverageTokenAction Instance = new AverageTokenAction();
    }
    /// <summary>
    /// Property-type action, labelled "T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS", with the same body
    /// as the keyword actions.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InterfaceImplementationsPropertyTypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal InterfaceImplementationsPropertyTypeAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The result is typed object because FSharpFunc<IParseState, object> fixes the return
            // type for every action in the table.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS", parseState));
        }
        internal static readonly InterfaceImplementationsPropertyTypeAction Instance = new InterfaceImplementationsPropertyTypeAction();
    }

    /// <summary>
    /// Action for "T_SCHEMA".
    /// </summary>
    [global::System.Serializable]
    internal sealed class SchemaTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SchemaTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // A non-string value at symbol 1 throws InvalidCastException at the cast above, before
            // this line runs.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_SCHEMA", parseState));
        }
        internal static readonly SchemaTokenAction Instance = new SchemaTokenAction();
    }

    /// <summary>
    /// Action for "T_FIELDELEMENT".
    /// </summary>
    [global::System.Serializable]
    internal sealed class FieldElementTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FieldElementTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The position comes from TokenPosition.Of with the parse state, so it reflects where
            // the parser saw symbol 1, not a value stored in this class.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_FIELDELEMENT", parseState));
        }
        internal static readonly FieldElementTokenAction Instance = new FieldElementTokenAction();
    }
    /// <summary>
    /// Property-type action labelled "T_PROPERTYTYPE_CALCFORMULA".
    /// </summary>
    [global::System.Serializable]
    internal sealed class CalcFormulaPropertyTypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CalcFormulaPropertyTypeAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Only the keyword's own text is kept. Whatever formula follows it in the source is
            // handled by other rules, not here.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_CALCFORMULA", parseState));
        }
        internal static readonly CalcFormulaPropertyTypeAction Instance = new CalcFormulaPropertyTypeAction();
    }
    /// <summary>
    /// Property-type action labelled "T_PROPERTYTYPE_INT32LITERAL".
    /// </summary>
    [global::System.Serializable]
    internal sealed class Int32LiteralPropertyTypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal Int32LiteralPropertyTypeAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The token text stays a string. This action does no numeric parsing, despite the
            // label naming an integer literal.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_INT32LITERAL", parseState));
        }
        internal static readonly Int32LiteralPropertyTypeAction Instance = new Int32LiteralPropertyTypeAction();
    }
    /// <summary>
    /// Action for "T_WITH".
    /// </summary>
    [global::System.Serializable]
    internal sealed class WithTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal WithTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Example: text "with" at symbol 1 becomes the interned "with" paired with a position
            // tagged "T_WITH".
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_WITH", parseState));
        }
        internal static readonly WithTokenAction Instance = new WithTokenAction();
    }
    /// <summary>
    /// Action for "T_ANALYSISVIEW".
    /// </summary>
    [global::System.Serializable]
    internal sealed class AnalysisViewTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AnalysisViewTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The same construction as the sibling actions: interned text of symbol 1 plus its
            // labelled position.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_ANALYSISVIEW", parseState));
        }
        internal static readonly AnalysisViewTokenAction Instance = new AnalysisViewTokenAction();
    }
    /// <summary>
    /// Property-type action labelled "T_PROPERTYTYPE_ENUMLITERAL".
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumLiteralPropertyTypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnumLiteralPropertyTypeAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // No enum value is resolved here. The Identifier carries only the interned text and
            // its position.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_ENUMLITERAL", parseState));
        }
        internal static readonly EnumLiteralPropertyTypeAction Instance = new EnumLiteralPropertyTypeAction();
    }
    /// <summary>
    /// Property-type action labelled "T_PROPERTYTYPE_DECIMALPLACES".
    /// </summary>
    [global::System.Serializable]
    internal sealed class DecimalPlacesPropertyTypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DecimalPlacesPropertyTypeAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The token text is passed on as a string without being checked or converted to a
            // number.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_DECIMALPLACES", parseState));
        }
        internal static readonly DecimalPlacesPropertyTypeAction Instance = new DecimalPlacesPropertyTypeAction();
    }
    /// <summary>
    /// Action for "T_ADDLAST".
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddLastTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AddLastTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The label string differs from that of "T_ADDAFTER" and "T_ADDFIRST", so positions
            // stay distinguishable by token kind even though the bodies are identical.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_ADDLAST", parseState));
        }
        internal static readonly AddLastTokenAction Instance = new AddLastTokenAction();
    }
    /// <summary>
    /// Property-type action labelled "T_PROPERTYTYPE_BOOLEAN".
    /// </summary>
    [global::System.Serializable]
    internal sealed class BooleanPropertyTypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BooleanPropertyTypeAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // The text is not turned into a bool. A word such as "Boolean" stays a name in the
            // resulting Identifier.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_BOOLEAN", parseState));
        }
        internal static readonly BooleanPropertyTypeAction Instance = new BooleanPropertyTypeAction();
    }
    /// <summary>
    /// Action for "T_DATAITEM".
    /// </summary>
    [global::System.Serializable]
    internal sealed class DataItemTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DataItemTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_DATAITEM", parseState));
        }
        internal static readonly DataItemTokenAction Instance = new DataItemTokenAction();
    }
    /// <summary>
    /// Action for "T_REPEAT".
    /// </summary>
    [global::System.Serializable]
    internal sealed class RepeatTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RepeatTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Reading and wrapping happen in one reduction step. No lookahead token is consumed by
            // this action.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_REPEAT", parseState));
        }
        internal static readonly RepeatTokenAction Instance = new RepeatTokenAction();
    }
    /// <summary>
    /// Action for "T_AND". It yields a name here, not an operator node, so any logical meaning must
    /// come from other rules.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AndTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AndTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_AND", parseState));
        }
        internal static readonly AndTokenAction Instance = new AndTokenAction();
    }
    /// <summary>
    /// Action for "T_DESCENDING".
    /// </summary>
    [global::System.Serializable]
    internal sealed class DescendingTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DescendingTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_DESCENDING", parseState));
        }
        internal static readonly DescendingTokenAction Instance = new DescendingTokenAction();
    }
    /// <summary>
    /// Action for "T_DOWNTO".
    /// </summary>
    [global::System.Serializable]
    internal sealed class DownToTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DownToTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_DOWNTO", parseState));
        }
        internal static readonly DownToTokenAction Instance = new DownToTokenAction();
    }
    /// <summary>
    /// Action for "T_ADD".
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AddTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_ADD", parseState));
        }
        internal static readonly AddTokenAction Instance = new AddTokenAction();
    }
    /// <summary>
    /// Action for "T_INTERNAL".
    /// </summary>
    [global::System.Serializable]
    internal sealed class InternalTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal InternalTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_INTERNAL", parseState));
        }
        internal static readonly InternalTokenAction Instance = new InternalTokenAction();
    }
    /// <summary>
    /// Action for "T_LABELS".
    /// </summary>
    [global::System.Serializable]
    internal sealed class LabelsTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LabelsTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_LABELS", parseState));
        }
        internal static readonly LabelsTokenAction Instance = new LabelsTokenAction();
    }
    /// <summary>
    /// Action for "T_USING".
    /// </summary>
    [global::System.Serializable]
    internal sealed class UsingTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UsingTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_USING", parseState));
        }
        internal static readonly UsingTokenAction Instance = new UsingTokenAction();
    }
    /// <summary>
    /// Action for "T_AS".
    /// </summary>
    [global::System.Serializable]
    internal sealed class AsTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AsTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_AS", parseState));
        }
        internal static readonly AsTokenAction Instance = new AsTokenAction();
    }
    /// <summary>
    /// Action for "T_IN".
    /// </summary>
    [global::System.Serializable]
    internal sealed class InTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal InTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_IN", parseState));
        }
        internal static readonly InTokenAction Instance = new InTokenAction();
    }
    /// <summary>
    /// Action for "T_TEXTELEMENT".
    /// </summary>
    [global::System.Serializable]
    internal sealed class TextElementTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TextElementTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_TEXTELEMENT", parseState));
        }
        internal static readonly TextElementTokenAction Instance = new TextElementTokenAction();
    }
    /// <summary>
    /// Property-type action labelled "T_PROPERTYTYPE_LABEL". It is separate from the "T_LABELS"
    /// action above, and the two labels must not be swapped.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LabelPropertyTypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LabelPropertyTypeAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABEL", parseState));
        }
        internal static readonly LabelPropertyTypeAction Instance = new LabelPropertyTypeAction();
    }
    /// <summary>
    /// Property-type action labelled "T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION". The body is the
    /// same as the others, and no expression is parsed here.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ClientSideBooleanExpressionPropertyTypeAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ClientSideBooleanExpressionPropertyTypeAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION", parseState));
        }
        internal static readonly ClientSideBooleanExpressionPropertyTypeAction Instance = new ClientSideBooleanExpressionPropertyTypeAction();
    }
    /// <summary>
    /// Action for "T_ADDFIRST".
    /// </summary>
    [global::System.Serializable]
    internal sealed class AddFirstTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AddFirstTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_ADDFIRST", parseState));
        }
        internal static readonly AddFirstTokenAction Instance = new AddFirstTokenAction();
    }
    /// <summary>
    /// Action for "T_ELEMENTS".
    /// </summary>
    [global::System.Serializable]
    internal sealed class ElementsTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ElementsTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_ELEMENTS", parseState));
        }
        internal static readonly ElementsTokenAction Instance = new ElementsTokenAction();
    }
    /// <summary>
    /// Action for "T_QUERY".
    /// </summary>
    [global::System.Serializable]
    internal sealed class QueryTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal QueryTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_QUERY", parseState));
        }
        internal static readonly QueryTokenAction Instance = new QueryTokenAction();
    }
    /// <summary>
    /// Action for "T_IF", the last in this group.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IfTokenAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IfTokenAction()
        {
        }

        public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
        {
            string _1 = (string)parseState.GetInput(1);
            // Example: text "if" at symbol 1 becomes an Identifier holding the interned "if" and
            // the position tagged "T_IF", so that word can be stored like any other name.
            return new Identifier(Typex_String.Intern(_1), ParserHelper.TokenPosition.Of(1, "T_IF", parseState));
        }
        /// <summary>
        /// This is the single shared instance of the final action class. It is initialized on or
        /// before first access, like the others.
        /// </summary>
        internal static readonly IfTokenAction Instance = new IfTokenAction();
    }



}
}
