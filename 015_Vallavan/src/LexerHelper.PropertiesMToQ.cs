/*
 * Wraps raw lexeme text in the parser's property-type tokens: each nested class is an F# function
 * value from string to Parser.token that puts its argument, unchanged, into one fixed token case.
 * F# lexer code applies these objects like ordinary functions, and the runtime reaches the
 * overridden Invoke, so no C# caller has to call Invoke directly. None of the classes has instance
 * fields, so results depend only on the argument, and the static Instance field gives one shared
 * object per class. Several classes build the same case, so choosing one of them over another
 * changes object identity but not the token produced.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

public static partial class LexerHelper
{
    /// <summary>
    /// Deriving from FSharpFunc lets this object be passed wherever F# code expects a string -&gt;
    /// token function. With no fields, the Serializable attribute records nothing but the type
    /// itself.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenMapper : FSharpFunc<string, Parser.token>
    {
        /// <summary>
        /// The internal constructor confines new instances to this assembly, and it has nothing to
        /// set up because the class holds no state.
        /// </summary>
        internal EnumLiteralTokenMapper()
        {
        }

        /// <summary>
        /// F# function application reaches this override, whether as a direct call or through a
        /// higher-order function. Example: applying the mapper to "Normal" yields the ENUMLITERAL
        /// case whose payload is the string "Normal".
        /// </summary>
        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        /// <summary>
        /// The runtime creates this field once during type initialization, which it guarantees to
        /// run only once even under concurrent first access. Because the object is stateless, every
        /// caller and thread can share it without locking.
        /// </summary>
        internal static readonly EnumLiteralTokenMapper Instance = new EnumLiteralTokenMapper();
    }

    /// <summary>
    /// This mapper has the same shape as the enum mapper above but tags the text with the LITERAL
    /// case. The payload is the same unmodified string, so only the case tag tells a consumer which
    /// kind of property value was seen.
    /// </summary>
    [Serializable]
    internal sealed class LiteralTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal LiteralTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            // The item is not trimmed, unquoted or validated before it is wrapped. Whitespace, an
            // empty string or any other text all pass straight into the token as given.
            return Parser.token.NewT_PROPERTYTYPE_LITERAL(item);
        }

        internal static readonly LiteralTokenMapper Instance = new LiteralTokenMapper();
    }

    /// <summary>
    /// The number stays as text. Applying this mapper to "42" produces INT32LITERAL carrying the
    /// string "42", not an int.
    /// </summary>
    [Serializable]
    internal sealed class Int32LiteralTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal Int32LiteralTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            // No numeric conversion happens here, so text that would overflow a 32-bit integer,
            // such as "99999999999", still yields a token without raising an error at this point.
            return Parser.token.NewT_PROPERTYTYPE_INT32LITERAL(item);
        }

        internal static readonly Int32LiteralTokenMapper Instance = new Int32LiteralTokenMapper();
    }

    /// <summary>
    /// This class produces the same INT32LITERAL case as Int32LiteralTokenMapper, so their outputs
    /// are equal for equal input. The two differ only as types and as separate Instance objects.
    /// </summary>
    [Serializable]
    internal sealed class Int32LiteralTokenMapper2 : FSharpFunc<string, Parser.token>
    {
        internal Int32LiteralTokenMapper2()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_INT32LITERAL(item);
        }

        /// <summary>
        /// This field is a distinct object from Int32LiteralTokenMapper.Instance. Code that
        /// compares function values by reference or by type would treat the two as different even
        /// though they map strings identically.
        /// </summary>
        internal static readonly Int32LiteralTokenMapper2 Instance = new Int32LiteralTokenMapper2();
    }

    /// <summary>
    /// Boolean values are carried as text as well. Applying this mapper to "false" gives the
    /// BOOLEAN case holding "false", and this class would wrap any other word just the same.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenMapper2 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper2()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper2 Instance = new BooleanTokenMapper2();
    }

    /// <summary>
    /// The payload keeps exactly what the caller passes. Whether it still contains its surrounding
    /// quote characters depends entirely on the argument, because nothing here adds or strips them.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal StringLiteralTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenMapper Instance = new StringLiteralTokenMapper();
    }

    /// <summary>
    /// Behaves identically to StringLiteralTokenMapper. For any input the two return tokens with
    /// the same case and the same string.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenMapper2 : FSharpFunc<string, Parser.token>
    {
        internal StringLiteralTokenMapper2()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenMapper2 Instance = new StringLiteralTokenMapper2();
    }

    /// <summary>
    /// Despite the different numeric suffix, this class builds the same BOOLEAN case as
    /// BooleanTokenMapper2 and the other Boolean mappers. Across the file, fourteen classes produce
    /// that case.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenMapper22 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper22()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper22 Instance = new BooleanTokenMapper22();
    }

    /// <summary>
    /// Another BOOLEAN mapper with its own singleton. Swapping it for any other Boolean mapper here
    /// leaves the produced tokens unchanged.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenMapper3 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper3()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper3 Instance = new BooleanTokenMapper3();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenMapper2 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper2()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper2 Instance = new EnumLiteralTokenMapper2();
    }

    /// <summary>
    /// A third STRINGLITERAL mapper. Like the others, it has no state to configure, so all of its
    /// behaviour lives in its one-line Invoke.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenMapper3 : FSharpFunc<string, Parser.token>
    {
        internal StringLiteralTokenMapper3()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenMapper3 Instance = new StringLiteralTokenMapper3();
    }

    /// <summary>
    /// The whole list arrives as one string and is not split here. For example, "A = 'x', B = 'y'"
    /// becomes a single token holding that full text, commas included.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedIdentifierEqualsStringListTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal CommaSeparatedIdentifierEqualsStringListTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            // An empty argument still yields a token of this case with an empty payload, because
            // this method makes no check on the text.
            return Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST(item);
        }

        internal static readonly CommaSeparatedIdentifierEqualsStringListTokenMapper Instance = new CommaSeparatedIdentifierEqualsStringListTokenMapper();
    }

    /// <summary>
    /// Wraps the referenced name as plain text. Whether the target of the reference exists is not
    /// looked up at this stage; the token only records the string.
    /// </summary>
    [Serializable]
    internal sealed class ReferenceTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal ReferenceTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_REFERENCE(item);
        }

        internal static readonly ReferenceTokenMapper Instance = new ReferenceTokenMapper();
    }

    /// <summary>
    /// This Boolean mapper is interchangeable with the others in output. Only its Instance field's
    /// identity is unique to it.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenMapper4 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper4()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper4 Instance = new BooleanTokenMapper4();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper5 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper5()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper5 Instance = new BooleanTokenMapper5();
    }

    /// <summary>
    /// A fourth STRINGLITERAL mapper, following the same pattern: it wraps the argument verbatim
    /// and shares one static instance.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenMapper4 : FSharpFunc<string, Parser.token>
    {
        internal StringLiteralTokenMapper4()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenMapper4 Instance = new StringLiteralTokenMapper4();
    }

    /// <summary>
    /// A field list such as "No, Name, Amount" is kept as one undivided string inside a
    /// COMMASEPARATEDFIELDS token. No separator handling happens in this class.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedFieldsTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal CommaSeparatedFieldsTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDFIELDS(item);
        }

        internal static readonly CommaSeparatedFieldsTokenMapper Instance = new CommaSeparatedFieldsTokenMapper();
    }

    /// <summary>
    /// Handles reference lists the same way as the field list above: the comma-separated text is
    /// wrapped whole, and its entries are neither separated nor counted.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedReferencesTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal CommaSeparatedReferencesTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDREFERENCES(item);
        }

        internal static readonly CommaSeparatedReferencesTokenMapper Instance = new CommaSeparatedReferencesTokenMapper();
    }

    [Serializable]
    internal sealed class StringLiteralTokenMapper5 : FSharpFunc<string, Parser.token>
    {
        internal StringLiteralTokenMapper5()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenMapper5 Instance = new StringLiteralTokenMapper5();
    }

    /// <summary>
    /// This mapper does not choose between LITERAL and ENUMLITERAL. It emits its own combined case,
    /// so the text "Value" yields LITERALORENUMLITERAL holding "Value", and any decision between
    /// the two readings is left to code that consumes the token.
    /// </summary>
    [Serializable]
    internal sealed class LiteralOrEnumLiteralTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal LiteralOrEnumLiteralTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_LITERALORENUMLITERAL(item);
        }

        internal static readonly LiteralOrEnumLiteralTokenMapper Instance = new LiteralOrEnumLiteralTokenMapper();
    }

    /// <summary>
    /// A fifth mapper that yields STRINGLITERAL from identical input handling, kept as its own type
    /// with its own singleton.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenMapper6 : FSharpFunc<string, Parser.token>
    {
        internal StringLiteralTokenMapper6()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_STRINGLITERAL(item);
        }

        internal static readonly StringLiteralTokenMapper6 Instance = new StringLiteralTokenMapper6();
    }

    /// <summary>
    /// The enum text is kept verbatim, so case differences such as "Yes" versus "yes" survive into
    /// the token instead of being normalized here.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenMapper3 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper3()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper3 Instance = new EnumLiteralTokenMapper3();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper6 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper6()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper6 Instance = new BooleanTokenMapper6();
    }

    /// <summary>
    /// Builds the LABEL case. The label text is carried exactly as lexed, so any placeholders or
    /// escapes inside it are still present in the payload.
    /// </summary>
    [Serializable]
    internal sealed class LabelTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal LabelTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_LABEL(item);
        }

        internal static readonly LabelTokenMapper Instance = new LabelTokenMapper();
    }

    /// <summary>
    /// Produces the MULTILANGUAGE case from the raw text. The string is not broken into
    /// per-language parts here; one argument yields exactly one token.
    /// </summary>
    [Serializable]
    internal sealed class MultiLanguageTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal MultiLanguageTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_MULTILANGUAGE(item);
        }

        internal static readonly MultiLanguageTokenMapper Instance = new MultiLanguageTokenMapper();
    }

    /// <summary>
    /// An option list such as "Open,Released" becomes one OPTIONVALUES token holding that exact
    /// string, empty entries included.
    /// </summary>
    [Serializable]
    internal sealed class OptionValuesTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal OptionValuesTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_OPTIONVALUES(item);
        }

        internal static readonly OptionValuesTokenMapper Instance = new OptionValuesTokenMapper();
    }

    /// <summary>
    /// Wraps mixed identifier-or-literal lists whole. No entry is classified as one kind or the
    /// other at this point, because the method only selects the token case.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedIdentifierOrLiteralTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal CommaSeparatedIdentifierOrLiteralTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL(item);
        }

        internal static readonly CommaSeparatedIdentifierOrLiteralTokenMapper Instance = new CommaSeparatedIdentifierOrLiteralTokenMapper();
    }

    /// <summary>
    /// Ordering text, such as a field name followed by a direction word, is stored unchanged. The
    /// direction is not interpreted by this class.
    /// </summary>
    [Serializable]
    internal sealed class OrderByTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal OrderByTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ORDERBY(item);
        }

        internal static readonly OrderByTokenMapper Instance = new OrderByTokenMapper();
    }

    /// <summary>
    /// One of twelve classes in this file that build the ENUMLITERAL case. All of them return equal
    /// tokens for equal input.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenMapper4 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper4()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper4 Instance = new EnumLiteralTokenMapper4();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenMapper5 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper5()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper5 Instance = new EnumLiteralTokenMapper5();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenMapper6 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper6()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper6 Instance = new EnumLiteralTokenMapper6();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenMapper7 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper7()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper7 Instance = new EnumLiteralTokenMapper7();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper7 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper7()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper7 Instance = new BooleanTokenMapper7();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenMapper8 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper8()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper8 Instance = new EnumLiteralTokenMapper8();
    }

    /// <summary>
    /// Produces the PERMISSION case. The permission text is wrapped as one string, without breaking
    /// it into individual rights or checking its form.
    /// </summary>
    [Serializable]
    internal sealed class PermissionTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal PermissionTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_PERMISSION(item);
        }

        internal static readonly PermissionTokenMapper Instance = new PermissionTokenMapper();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper8 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper8()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper8 Instance = new BooleanTokenMapper8();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper9 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper9()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper9 Instance = new BooleanTokenMapper9();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenMapper9 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper9()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper9 Instance = new EnumLiteralTokenMapper9();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper10 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper10()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper10 Instance = new BooleanTokenMapper10();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper11 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper11()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper11 Instance = new BooleanTokenMapper11();
    }

    /// <summary>
    /// A second LABEL mapper, identical in output to LabelTokenMapper. For a given string, the two
    /// give the same LABEL case and payload.
    /// </summary>
    [Serializable]
    internal sealed class LabelTokenMapper2 : FSharpFunc<string, Parser.token>
    {
        internal LabelTokenMapper2()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_LABEL(item);
        }

        internal static readonly LabelTokenMapper2 Instance = new LabelTokenMapper2();
    }

    /// <summary>
    /// Matches MultiLanguageTokenMapper exactly. Three classes in this file build the MULTILANGUAGE
    /// case, and they differ only by type.
    /// </summary>
    [Serializable]
    internal sealed class MultiLanguageTokenMapper2 : FSharpFunc<string, Parser.token>
    {
        internal MultiLanguageTokenMapper2()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_MULTILANGUAGE(item);
        }

        internal static readonly MultiLanguageTokenMapper2 Instance = new MultiLanguageTokenMapper2();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper12 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper12()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper12 Instance = new BooleanTokenMapper12();
    }

    /// <summary>
    /// The third LABEL mapper. Its Invoke is a single factory call, so it cannot fail for any input
    /// other than through that factory.
    /// </summary>
    [Serializable]
    internal sealed class LabelTokenMapper3 : FSharpFunc<string, Parser.token>
    {
        internal LabelTokenMapper3()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_LABEL(item);
        }

        internal static readonly LabelTokenMapper3 Instance = new LabelTokenMapper3();
    }

    [Serializable]
    internal sealed class MultiLanguageTokenMapper3 : FSharpFunc<string, Parser.token>
    {
        internal MultiLanguageTokenMapper3()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_MULTILANGUAGE(item);
        }

        internal static readonly MultiLanguageTokenMapper3 Instance = new MultiLanguageTokenMapper3();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenMapper10 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper10()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper10 Instance = new EnumLiteralTokenMapper10();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper13 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper13()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper13 Instance = new BooleanTokenMapper13();
    }

    [Serializable]
    internal sealed class BooleanTokenMapper14 : FSharpFunc<string, Parser.token>
    {
        internal BooleanTokenMapper14()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_BOOLEAN(item);
        }

        internal static readonly BooleanTokenMapper14 Instance = new BooleanTokenMapper14();
    }

    [Serializable]
    internal sealed class EnumLiteralTokenMapper11 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper11()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper11 Instance = new EnumLiteralTokenMapper11();
    }

    /// <summary>
    /// A page field reference is wrapped as one raw string in the PAGEFIELDREFERENCE case. The
    /// referenced field is not resolved here.
    /// </summary>
    [Serializable]
    internal sealed class PageFieldReferenceTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal PageFieldReferenceTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_PAGEFIELDREFERENCE(item);
        }

        internal static readonly PageFieldReferenceTokenMapper Instance = new PageFieldReferenceTokenMapper();
    }

    /// <summary>
    /// Produces the same LITERAL case as LiteralTokenMapper. Either singleton can be used where a
    /// literal mapper is required, with identical tokens as the result.
    /// </summary>
    [Serializable]
    internal sealed class LiteralTokenMapper2 : FSharpFunc<string, Parser.token>
    {
        internal LiteralTokenMapper2()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_LITERAL(item);
        }

        internal static readonly LiteralTokenMapper2 Instance = new LiteralTokenMapper2();
    }

    /// <summary>
    /// A list of quoted strings is passed through as a single unit. For example, "'a','b'" yields
    /// one COMMASEPARATEDSTRINGS token with that whole text as its payload.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedStringsTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal CommaSeparatedStringsTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_COMMASEPARATEDSTRINGS(item);
        }

        internal static readonly CommaSeparatedStringsTokenMapper Instance = new CommaSeparatedStringsTokenMapper();
    }

    /// <summary>
    /// The twelfth ENUMLITERAL mapper, built on the same stateless pattern and lazily created
    /// static instance as the first.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenMapper12 : FSharpFunc<string, Parser.token>
    {
        internal EnumLiteralTokenMapper12()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_ENUMLITERAL(item);
        }

        internal static readonly EnumLiteralTokenMapper12 Instance = new EnumLiteralTokenMapper12();
    }

    /// <summary>
    /// The expression text is carried verbatim and is neither parsed nor evaluated here. For
    /// example, "Status = 1" becomes a CLIENTSIDEBOOLEANEXPRESSION token holding exactly that
    /// string.
    /// </summary>
    [Serializable]
    internal sealed class ClientSideBooleanExpressionTokenMapper : FSharpFunc<string, Parser.token>
    {
        internal ClientSideBooleanExpressionTokenMapper()
        {
        }

        public override Parser.token Invoke(string item)
        {
            return Parser.token.NewT_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION(item);
        }

        /// <summary>
        /// The last singleton in this part of LexerHelper. Like every Instance field here it is
        /// readonly, so its reference cannot be replaced after type initialization.
        /// </summary>
        internal static readonly ClientSideBooleanExpressionTokenMapper Instance = new ClientSideBooleanExpressionTokenMapper();
    }
}
