/*
 * Turns a string into one case of the parser's token union. Each class derives from the F#
 * runtime's FSharpFunc<string, token>, so its Instance can be handed to any F# code that takes a
 * string -> token function. Applying that function calls the overridden Invoke, which passes the
 * string to the matching NewT_PROPERTYTYPE_ constructor on Parser.token. None of the classes holds
 * state beyond its static Instance, which is built once when the class is first initialized.
 * Several classes wrap into the same union case and behave the same as each other.
 */
using System;
using Microsoft.FSharp.Core;
using static Vallavan.Syntax.Parser;

public static partial class LexerHelper
{
    /// <summary>
    /// Wraps a string as a T_PROPERTYTYPE_LABEL token. The Serializable attribute lets .NET binary
    /// serialization accept this function object when it appears inside a serialized object graph.
    /// </summary>
    [Serializable]
    internal sealed class LabelTokenFactory : FSharpFunc<string, token>
    {
        /// <summary>
        /// Only code in this assembly can construct the class. The object has no fields, so any two
        /// instances behave the same and the shared Instance is enough.
        /// </summary>
        internal LabelTokenFactory()
        {
        }

        /// <summary>
        /// FSharpFunc calls this override when F# code applies the function value. The input is
        /// stored unchanged as the token's payload, so Invoke("abc") gives a label token that
        /// carries exactly "abc".
        /// </summary>
        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_LABEL(item);

        /// <summary>
        /// The static initializer creates this once, before the class is first used. Because the
        /// field is readonly, the shared reference cannot be replaced afterwards.
        /// </summary>
        internal static readonly LabelTokenFactory Instance = new LabelTokenFactory();
    }

    /// <summary>
    /// Has the same shape as the label wrapper, but the string ends up in the
    /// T_PROPERTYTYPE_MULTILANGUAGE case instead.
    /// </summary>
    [Serializable]
    internal sealed class MultiLanguageTokenFactory : FSharpFunc<string, token>
    {
        internal MultiLanguageTokenFactory()
        {
        }

        /// <summary>
        /// No splitting by language happens here. The whole text stays one payload string.
        /// </summary>
        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_MULTILANGUAGE(item);

        internal static readonly MultiLanguageTokenFactory Instance = new MultiLanguageTokenFactory();
    }

    /// <summary>
    /// Wraps the text as an enum literal. The string is not checked against any set of allowed
    /// names in this class; it is stored as given.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory : FSharpFunc<string, token>
    {
        internal EnumLiteralTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_ENUMLITERAL(item);

        internal static readonly EnumLiteralTokenFactory Instance = new EnumLiteralTokenFactory();
    }

    /// <summary>
    /// This is the first of many classes whose Invoke builds T_PROPERTYTYPE_BOOLEAN. The text is
    /// not converted to true or false here, so "Yes" and "yes" produce tokens with different
    /// payloads.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory Instance = new BooleanTokenFactory();
    }

    /// <summary>
    /// Produces the same boolean case as BooleanTokenFactory. The two Instance fields are separate
    /// objects, so comparing them by reference gives false even though their results compare equal.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory2 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory2()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory2 Instance = new BooleanTokenFactory2();
    }

    /// <summary>
    /// Keeps the whole comma-separated text as a single payload. This class does no splitting on
    /// commas and does no trimming of items.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedStringsTokenFactory : FSharpFunc<string, token>
    {
        internal CommaSeparatedStringsTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_COMMASEPARATEDSTRINGS(item);

        internal static readonly CommaSeparatedStringsTokenFactory Instance = new CommaSeparatedStringsTokenFactory();
    }

    /// <summary>
    /// A further boolean wrapper whose Invoke is the same as BooleanTokenFactory's.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory3 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory3()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory3 Instance = new BooleanTokenFactory3();
    }

    /// <summary>
    /// The enum-literal list stays as one unsplit string inside the
    /// T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS case. An input of "A,B" therefore gives one token
    /// carrying "A,B", not two tokens.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedEnumLiteralsTokenFactory : FSharpFunc<string, token>
    {
        internal CommaSeparatedEnumLiteralsTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS(item);

        internal static readonly CommaSeparatedEnumLiteralsTokenFactory Instance = new CommaSeparatedEnumLiteralsTokenFactory();
    }

    /// <summary>
    /// Boolean wrapper; the input string passes straight through to the union case.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory4 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory4()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory4 Instance = new BooleanTokenFactory4();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory5 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory5()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory5 Instance = new BooleanTokenFactory5();
    }

    /// <summary>
    /// Quotes or escape sequences in the input are not removed here. The token carries exactly the
    /// string handed to Invoke.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory : FSharpFunc<string, token>
    {
        internal StringLiteralTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_STRINGLITERAL(item);

        internal static readonly StringLiteralTokenFactory Instance = new StringLiteralTokenFactory();
    }

    /// <summary>
    /// Boolean wrapper with the same pass-through behavior as the ones before it.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory6 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory6()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory6 Instance = new BooleanTokenFactory6();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory7 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory7()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory7 Instance = new BooleanTokenFactory7();
    }

    /// <summary>
    /// Wraps text as T_PROPERTYTYPE_TEXTEXPRESSION. The expression is kept as opaque text and this
    /// class does not evaluate it.
    /// </summary>
    [Serializable]
    internal sealed class TextExpressionTokenFactory : FSharpFunc<string, token>
    {
        internal TextExpressionTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_TEXTEXPRESSION(item);

        internal static readonly TextExpressionTokenFactory Instance = new TextExpressionTokenFactory();
    }

    /// <summary>
    /// No numeric conversion happens in this class. Text such as "99999999999", which is too large
    /// for a 32-bit integer, or text that is not digits at all, still produces a token here. No
    /// range check occurs at this point.
    /// </summary>
    [Serializable]
    internal sealed class Int32LiteralTokenFactory : FSharpFunc<string, token>
    {
        internal Int32LiteralTokenFactory()
        {
        }

        /// <summary>
        /// The payload stays a string, even though the union case is named for an integer literal.
        /// </summary>
        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_INT32LITERAL(item);

        internal static readonly Int32LiteralTokenFactory Instance = new Int32LiteralTokenFactory();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory8 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory8()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory8 Instance = new BooleanTokenFactory8();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory9 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory9()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory9 Instance = new BooleanTokenFactory9();
    }

    /// <summary>
    /// Boolean wrapper; it differs from its neighbors only in its class name.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory10 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory10()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory10 Instance = new BooleanTokenFactory10();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory11 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory11()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory11 Instance = new BooleanTokenFactory11();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory12 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory12()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory12 Instance = new BooleanTokenFactory12();
    }

    /// <summary>
    /// A second enum-literal wrapper; its Invoke behaves the same as EnumLiteralTokenFactory's.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory2 : FSharpFunc<string, token>
    {
        internal EnumLiteralTokenFactory2()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_ENUMLITERAL(item);

        internal static readonly EnumLiteralTokenFactory2 Instance = new EnumLiteralTokenFactory2();
    }

    /// <summary>
    /// Boolean wrapper with the same pass-through behavior as the others.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory13 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory13()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory13 Instance = new BooleanTokenFactory13();
    }

    /// <summary>
    /// The field list is kept as one comma-joined string in the T_PROPERTYTYPE_COMMASEPARATEDFIELDS
    /// case. No field names are resolved or validated here.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedFieldsTokenFactory : FSharpFunc<string, token>
    {
        internal CommaSeparatedFieldsTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_COMMASEPARATEDFIELDS(item);

        internal static readonly CommaSeparatedFieldsTokenFactory Instance = new CommaSeparatedFieldsTokenFactory();
    }

    /// <summary>
    /// The formula text is carried as one opaque string. Nothing in this class parses or checks it.
    /// </summary>
    [Serializable]
    internal sealed class CalcFormulaTokenFactory : FSharpFunc<string, token>
    {
        internal CalcFormulaTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_CALCFORMULA(item);

        internal static readonly CalcFormulaTokenFactory Instance = new CalcFormulaTokenFactory();
    }

    /// <summary>
    /// Gives the same label case as LabelTokenFactory. Either Instance produces tokens that compare
    /// equal for equal input strings.
    /// </summary>
    [Serializable]
    internal sealed class LabelTokenFactory2 : FSharpFunc<string, token>
    {
        internal LabelTokenFactory2()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_LABEL(item);

        internal static readonly LabelTokenFactory2 Instance = new LabelTokenFactory2();
    }

    /// <summary>
    /// Gives the same result as TextExpressionTokenFactory for the same input.
    /// </summary>
    [Serializable]
    internal sealed class TextExpressionTokenFactory2 : FSharpFunc<string, token>
    {
        internal TextExpressionTokenFactory2()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_TEXTEXPRESSION(item);

        internal static readonly TextExpressionTokenFactory2 Instance = new TextExpressionTokenFactory2();
    }

    /// <summary>
    /// Gives the same multi-language case as MultiLanguageTokenFactory.
    /// </summary>
    [Serializable]
    internal sealed class MultiLanguageTokenFactory2 : FSharpFunc<string, token>
    {
        internal MultiLanguageTokenFactory2()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_MULTILANGUAGE(item);

        internal static readonly MultiLanguageTokenFactory2 Instance = new MultiLanguageTokenFactory2();
    }

    /// <summary>
    /// The reference text goes into T_PROPERTYTYPE_REFERENCE without any lookup, so a name that
    /// refers to nothing still yields a token.
    /// </summary>
    [Serializable]
    internal sealed class ReferenceTokenFactory : FSharpFunc<string, token>
    {
        internal ReferenceTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_REFERENCE(item);

        internal static readonly ReferenceTokenFactory Instance = new ReferenceTokenFactory();
    }

    /// <summary>
    /// Boolean wrapper, identical in behavior to the others.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory14 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory14()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory14 Instance = new BooleanTokenFactory14();
    }

    /// <summary>
    /// String-literal wrapper that matches StringLiteralTokenFactory; the input is not unquoted.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory2 : FSharpFunc<string, token>
    {
        internal StringLiteralTokenFactory2()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_STRINGLITERAL(item);

        internal static readonly StringLiteralTokenFactory2 Instance = new StringLiteralTokenFactory2();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory15 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory15()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory15 Instance = new BooleanTokenFactory15();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory16 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory16()
        {
        }

        /// <summary>
        /// The input is passed through to the boolean case without being interpreted.
        /// </summary>
        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory16 Instance = new BooleanTokenFactory16();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory17 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory17()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory17 Instance = new BooleanTokenFactory17();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory18 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory18()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory18 Instance = new BooleanTokenFactory18();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory19 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory19()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory19 Instance = new BooleanTokenFactory19();
    }

    /// <summary>
    /// The filter text is kept whole as the payload of T_PROPERTYTYPE_TABLEFILTER. Its inner
    /// structure is not examined here.
    /// </summary>
    [Serializable]
    internal sealed class TableFilterTokenFactory : FSharpFunc<string, token>
    {
        internal TableFilterTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_TABLEFILTER(item);

        internal static readonly TableFilterTokenFactory Instance = new TableFilterTokenFactory();
    }

    /// <summary>
    /// Second Int32-literal wrapper; like the first, it performs no conversion or range check.
    /// </summary>
    [Serializable]
    internal sealed class Int32LiteralTokenFactory2 : FSharpFunc<string, token>
    {
        internal Int32LiteralTokenFactory2()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_INT32LITERAL(item);

        internal static readonly Int32LiteralTokenFactory2 Instance = new Int32LiteralTokenFactory2();
    }

    /// <summary>
    /// Gives the same comma-separated-fields case as CommaSeparatedFieldsTokenFactory.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedFieldsTokenFactory2 : FSharpFunc<string, token>
    {
        internal CommaSeparatedFieldsTokenFactory2()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_COMMASEPARATEDFIELDS(item);

        internal static readonly CommaSeparatedFieldsTokenFactory2 Instance = new CommaSeparatedFieldsTokenFactory2();
    }

    /// <summary>
    /// A third string-literal wrapper with the same result as the first one.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory3 : FSharpFunc<string, token>
    {
        internal StringLiteralTokenFactory3()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_STRINGLITERAL(item);

        internal static readonly StringLiteralTokenFactory3 Instance = new StringLiteralTokenFactory3();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory20 : FSharpFunc<string, token>
    {
        internal BooleanTokenFactory20()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_BOOLEAN(item);

        internal static readonly BooleanTokenFactory20 Instance = new BooleanTokenFactory20();
    }

    /// <summary>
    /// Enum-literal wrapper, matching EnumLiteralTokenFactory.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory3 : FSharpFunc<string, token>
    {
        internal EnumLiteralTokenFactory3()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_ENUMLITERAL(item);

        internal static readonly EnumLiteralTokenFactory3 Instance = new EnumLiteralTokenFactory3();
    }

    [Serializable]
    internal sealed class StringLiteralTokenFactory4 : FSharpFunc<string, token>
    {
        internal StringLiteralTokenFactory4()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_STRINGLITERAL(item);

        internal static readonly StringLiteralTokenFactory4 Instance = new StringLiteralTokenFactory4();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenFactory4 : FSharpFunc<string, token>
    {
        internal EnumLiteralTokenFactory4()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_ENUMLITERAL(item);

        internal static readonly EnumLiteralTokenFactory4 Instance = new EnumLiteralTokenFactory4();
    }

    /// <summary>
    /// Wraps into T_PROPERTYTYPE_LITERAL. This is a different union case from the string-literal,
    /// Int32-literal and enum-literal wrappers, so a pattern match on any of those cases will not
    /// match tokens made here.
    /// </summary>
    [Serializable]
    internal sealed class LiteralTokenFactory : FSharpFunc<string, token>
    {
        internal LiteralTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_LITERAL(item);

        internal static readonly LiteralTokenFactory Instance = new LiteralTokenFactory();
    }

    /// <summary>
    /// Enum-literal wrapper, matching the earlier ones.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory5 : FSharpFunc<string, token>
    {
        internal EnumLiteralTokenFactory5()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_ENUMLITERAL(item);

        internal static readonly EnumLiteralTokenFactory5 Instance = new EnumLiteralTokenFactory5();
    }

    /// <summary>
    /// Keeps the reference list as one comma-joined string in the
    /// T_PROPERTYTYPE_COMMASEPARATEDREFERENCES case. No individual reference is looked up.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedReferencesTokenFactory : FSharpFunc<string, token>
    {
        internal CommaSeparatedReferencesTokenFactory()
        {
        }

        /// <summary>
        /// An empty input string still creates a token here. Its payload is simply empty.
        /// </summary>
        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_COMMASEPARATEDREFERENCES(item);

        internal static readonly CommaSeparatedReferencesTokenFactory Instance = new CommaSeparatedReferencesTokenFactory();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenFactory6 : FSharpFunc<string, token>
    {
        internal EnumLiteralTokenFactory6()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_ENUMLITERAL(item);

        internal static readonly EnumLiteralTokenFactory6 Instance = new EnumLiteralTokenFactory6();
    }

    /// <summary>
    /// Third text-expression wrapper, with the same behavior as the first.
    /// </summary>
    [Serializable]
    internal sealed class TextExpressionTokenFactory3 : FSharpFunc<string, token>
    {
        internal TextExpressionTokenFactory3()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_TEXTEXPRESSION(item);

        internal static readonly TextExpressionTokenFactory3 Instance = new TextExpressionTokenFactory3();
    }

    /// <summary>
    /// Third comma-separated-fields wrapper, matching the other two.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedFieldsTokenFactory3 : FSharpFunc<string, token>
    {
        internal CommaSeparatedFieldsTokenFactory3()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_COMMASEPARATEDFIELDS(item);

        internal static readonly CommaSeparatedFieldsTokenFactory3 Instance = new CommaSeparatedFieldsTokenFactory3();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenFactory7 : FSharpFunc<string, token>
    {
        internal EnumLiteralTokenFactory7()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_ENUMLITERAL(item);

        internal static readonly EnumLiteralTokenFactory7 Instance = new EnumLiteralTokenFactory7();
    }

    /// <summary>
    /// The link text is stored unchanged in T_PROPERTYTYPE_DATAITEMLINK. Any pairing of fields
    /// inside it is left to whatever consumes the token.
    /// </summary>
    [Serializable]
    internal sealed class DataItemLinkTokenFactory : FSharpFunc<string, token>
    {
        internal DataItemLinkTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_DATAITEMLINK(item);

        internal static readonly DataItemLinkTokenFactory Instance = new DataItemLinkTokenFactory();
    }

    /// <summary>
    /// Wraps text as T_PROPERTYTYPE_MEMBERREFERENCE. The member is not resolved in this class.
    /// </summary>
    [Serializable]
    internal sealed class MemberReferenceTokenFactory : FSharpFunc<string, token>
    {
        internal MemberReferenceTokenFactory()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_MEMBERREFERENCE(item);

        internal static readonly MemberReferenceTokenFactory Instance = new MemberReferenceTokenFactory();
    }

    /// <summary>
    /// Gives the same table-filter case as TableFilterTokenFactory.
    /// </summary>
    [Serializable]
    internal sealed class TableFilterTokenFactory2 : FSharpFunc<string, token>
    {
        internal TableFilterTokenFactory2()
        {
        }

        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_TABLEFILTER(item);

        internal static readonly TableFilterTokenFactory2 Instance = new TableFilterTokenFactory2();
    }

    /// <summary>
    /// Wraps text as T_PROPERTYTYPE_TABLEVIEW. Like every class in this group, it keeps no state
    /// apart from its static Instance.
    /// </summary>
    [Serializable]
    internal sealed class TableViewTokenFactory : FSharpFunc<string, token>
    {
        internal TableViewTokenFactory()
        {
        }

        /// <summary>
        /// The view text becomes the token payload exactly as given.
        /// </summary>
        public override token Invoke(string item) => token.NewT_PROPERTYTYPE_TABLEVIEW(item);

        /// <summary>
        /// This is the only object the class itself creates. It is built during static
        /// initialization, so it already exists by the first time it is read.
        /// </summary>
        internal static readonly TableViewTokenFactory Instance = new TableViewTokenFactory();
    }
}
