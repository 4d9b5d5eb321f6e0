/*
 * Provides a set of string-to-token function objects. Each class derives from F#'s
 * FSharpFunc<string, token>, and its Invoke wraps the given text, unchanged, in one
 * T_PROPERTYTYPE_* case of the parser's token union. Each class exposes one shared Instance, so
 * callers pass that object wherever an F# function of type string -> token is expected instead of
 * building a new one. Several classes build the same case and behave identically, differing only
 * in type and object identity. None of them holds fields or reads shared data, so calls cannot
 * affect each other and no call order is needed.
 */
using System.Diagnostics.CodeAnalysis;
using Vallavan.ALParser.Common;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Vallavan.Syntax;
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using static Vallavan.Syntax.Parser;
/// Functions used by the lexer
public static partial class LexerHelper
{
    /// <summary>
    /// Serializable lets serializers that honor the attribute write this function object. The class
    /// declares no instance fields, so a serialized copy carries only its type and behaves exactly
    /// like Instance.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory21 : FSharpFunc<string, token>
    {
        /// <summary>
        /// The empty internal constructor means instances can come only from code in this assembly.
        /// DebuggerNonUserCode makes a debugger with Just My Code enabled step over it.
        /// </summary>
        [DebuggerNonUserCode]
        internal BooleanTokenFactory21()
        {
        }

        /// <summary>
        /// Overrides FSharpFunc.Invoke, which is the call F# code makes when it applies this value
        /// to a string. The argument is passed on as is, with no trimming, case change, or check
        /// for null or empty text.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        /// <summary>
        /// Created once when the type is initialized and then shared by every caller. Readonly
        /// keeps the reference fixed after that.
        /// </summary>
        internal static readonly BooleanTokenFactory21 Instance = new BooleanTokenFactory21();
    }

    /// <summary>
    /// Same behavior as BooleanTokenFactory21: both return the T_PROPERTYTYPE_BOOLEAN case carrying
    /// the input string. They remain distinct types and distinct objects.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory22 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory22()
        {
        }

        public override token Invoke(string Item)
        {
            // For example, Invoke("Yes") returns the boolean case holding "Yes". The text is not
            // inspected, so "false" or "" likewise produce that case, each with its own text.
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory22 Instance = new BooleanTokenFactory22();
    }

    /// <summary>
    /// The only class here that builds T_PROPERTYTYPE_DECIMALPLACES. The text goes into the token
    /// unparsed, so a value such as "0:2" stays one string and is not split into numbers at this
    /// step.
    /// </summary>
    [Serializable]
    internal sealed class DecimalPlacesTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal DecimalPlacesTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_DECIMALPLACES(Item);
        }

        internal static readonly DecimalPlacesTokenFactory Instance = new DecimalPlacesTokenFactory();
    }

    /// <summary>
    /// Third class producing the boolean property-type case. Because it holds no fields, using
    /// another boolean factory's Instance in its place would yield the same case and text; only the
    /// function object would differ.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory32 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory32()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory32 Instance = new BooleanTokenFactory32();
    }

    /// <summary>
    /// Wraps text in T_PROPERTYTYPE_MEMBERREFERENCE. MemberReferenceTokenFactory22,
    /// MemberReferenceTokenFactory3 and MemberReferenceTokenFactory4 build the same case from the
    /// same input.
    /// </summary>
    [Serializable]
    internal sealed class MemberReferenceTokenFactory2 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal MemberReferenceTokenFactory2()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_MEMBERREFERENCE(Item);
        }

        internal static readonly MemberReferenceTokenFactory2 Instance = new MemberReferenceTokenFactory2();
    }

    /// <summary>
    /// The sole builder of T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS among these classes. The whole
    /// input, including any separators it contains, becomes one token rather than one token per
    /// entry.
    /// </summary>
    [Serializable]
    internal sealed class InterfaceImplementationsTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal InterfaceImplementationsTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS(Item);
        }

        internal static readonly InterfaceImplementationsTokenFactory Instance = new InterfaceImplementationsTokenFactory();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_ENUMLITERAL. The string is kept whole, so input such as "Normal" is
    /// not checked against any set of allowed values here.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory8 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal EnumLiteralTokenFactory8()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }

        internal static readonly EnumLiteralTokenFactory8 Instance = new EnumLiteralTokenFactory8();
    }

    /// <summary>
    /// The first of the string-literal factories here. It wraps the text in
    /// T_PROPERTYTYPE_STRINGLITERAL without adding or removing quote marks, so whatever characters
    /// the caller passes reach the token unchanged.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory5 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory5()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory5 Instance = new StringLiteralTokenFactory5();
    }

    [Serializable]
    internal sealed class MemberReferenceTokenFactory22 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal MemberReferenceTokenFactory22()
        {
        }

        /// <summary>
        /// Identical in result to MemberReferenceTokenFactory2.Invoke. Changing the case built here
        /// would change only the callers that hold this class's Instance, not those holding the
        /// other member-reference factories.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_MEMBERREFERENCE(Item);
        }

        internal static readonly MemberReferenceTokenFactory22 Instance = new MemberReferenceTokenFactory22();
    }

    [Serializable]
    internal sealed class MemberReferenceTokenFactory3 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal MemberReferenceTokenFactory3()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_MEMBERREFERENCE(Item);
        }

        /// <summary>
        /// One shared object per class. Since these functions carry no captured values, a single
        /// instance serves every call.
        /// </summary>
        internal static readonly MemberReferenceTokenFactory3 Instance = new MemberReferenceTokenFactory3();
    }

    /// <summary>
    /// Another T_PROPERTYTYPE_STRINGLITERAL builder with the same behavior as
    /// StringLiteralTokenFactory5.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory22 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory22()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory22 Instance = new StringLiteralTokenFactory22();
    }

    [Serializable]
    internal sealed class BooleanTokenFactory42 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory42()
        {
        }

        /// <summary>
        /// Any exception raised while constructing the token case propagates to the caller, because
        /// Invoke has no handling of its own.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory42 Instance = new BooleanTokenFactory42();
    }

    /// <summary>
    /// Boolean case again, identical to the other Boolean factories. The numeric suffix in the name
    /// has no effect on behavior.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory52 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory52()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory52 Instance = new BooleanTokenFactory52();
    }

    [Serializable]
    internal sealed class StringLiteralTokenFactory32 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory32()
        {
        }

        /// <summary>
        /// Called through FSharpFunc, so F# code applying this value as f s ends up here. One
        /// argument means only Invoke, and no multi-argument invoke path, is involved.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory32 Instance = new StringLiteralTokenFactory32();
    }

    /// <summary>
    /// Enum-literal factory with the same result as EnumLiteralTokenFactory8.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory22 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal EnumLiteralTokenFactory22()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }

        internal static readonly EnumLiteralTokenFactory22 Instance = new EnumLiteralTokenFactory22();
    }

    /// <summary>
    /// Boolean case. Input "true" yields the boolean case holding "true", with the text left as
    /// given.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory62 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory62()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory62 Instance = new BooleanTokenFactory62();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_REFERENCE, a different case from T_PROPERTYTYPE_MEMBERREFERENCE.
    /// Swapping this factory with a member-reference one changes which case the parser receives for
    /// the same text.
    /// </summary>
    [Serializable]
    internal sealed class ReferenceTokenFactory2 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ReferenceTokenFactory2()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_REFERENCE(Item);
        }

        internal static readonly ReferenceTokenFactory2 Instance = new ReferenceTokenFactory2();
    }

    /// <summary>
    /// Keeps a client-side boolean expression as a single
    /// T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION token. No operators or operands inside the text
    /// are separated at this step.
    /// </summary>
    [Serializable]
    internal sealed class ClientSideBooleanExpressionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ClientSideBooleanExpressionTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION(Item);
        }

        internal static readonly ClientSideBooleanExpressionTokenFactory Instance = new ClientSideBooleanExpressionTokenFactory();
    }

    /// <summary>
    /// Boolean case, with the same behavior as the preceding boolean factories.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory72 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory72()
        {
        }

        public override token Invoke(string Item)
        {
            // Item is stored in the token as given, so later stages see the original spelling and
            // letter case.
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory72 Instance = new BooleanTokenFactory72();
    }

    /// <summary>
    /// Boolean case. It has no state, so repeated calls with the same text give the same case and
    /// text.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory82 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory82()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory82 Instance = new BooleanTokenFactory82();
    }

    /// <summary>
    /// Boolean case, equivalent to BooleanTokenFactory82.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory92 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory92()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory92 Instance = new BooleanTokenFactory92();
    }

    /// <summary>
    /// Boolean case, equivalent to the other Boolean factories.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory102 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory102()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory102 Instance = new BooleanTokenFactory102();
    }

    /// <summary>
    /// Builds the same client-side boolean expression case as
    /// ClientSideBooleanExpressionTokenFactory.
    /// </summary>
    [Serializable]
    internal sealed class ClientSideBooleanExpressionTokenFactory2 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ClientSideBooleanExpressionTokenFactory2()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION(Item);
        }

        internal static readonly ClientSideBooleanExpressionTokenFactory2 Instance = new ClientSideBooleanExpressionTokenFactory2();
    }

    /// <summary>
    /// Enum-literal case, equivalent to EnumLiteralTokenFactory8 and EnumLiteralTokenFactory22.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory32 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal EnumLiteralTokenFactory32()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }

        internal static readonly EnumLiteralTokenFactory32 Instance = new EnumLiteralTokenFactory32();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_LABEL, which is distinct from both the string-literal and
    /// multi-language cases. Text sent here arrives at the parser as a label even if it looks like
    /// a plain string.
    /// </summary>
    [Serializable]
    internal sealed class LabelTokenFactory3 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal LabelTokenFactory3()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_LABEL(Item);
        }

        internal static readonly LabelTokenFactory3 Instance = new LabelTokenFactory3();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_MULTILANGUAGE. The full text stays in one token, so any per-language
    /// entries inside it are not split here.
    /// </summary>
    [Serializable]
    internal sealed class MultiLanguageTokenFactory3 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal MultiLanguageTokenFactory3()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_MULTILANGUAGE(Item);
        }

        internal static readonly MultiLanguageTokenFactory3 Instance = new MultiLanguageTokenFactory3();
    }

    /// <summary>
    /// String-literal case, equivalent to StringLiteralTokenFactory5.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory42 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory42()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory42 Instance = new StringLiteralTokenFactory42();
    }

    /// <summary>
    /// Label case, equivalent to LabelTokenFactory3.
    /// </summary>
    [Serializable]
    internal sealed class LabelTokenFactory22 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal LabelTokenFactory22()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_LABEL(Item);
        }

        internal static readonly LabelTokenFactory22 Instance = new LabelTokenFactory22();
    }

    /// <summary>
    /// Multi-language case, equivalent to MultiLanguageTokenFactory3.
    /// </summary>
    [Serializable]
    internal sealed class MultiLanguageTokenFactory22 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal MultiLanguageTokenFactory22()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_MULTILANGUAGE(Item);
        }

        internal static readonly MultiLanguageTokenFactory22 Instance = new MultiLanguageTokenFactory22();
    }

    /// <summary>
    /// String-literal case. Empty input yields the string-literal case holding an empty string.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory52 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory52()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory52 Instance = new StringLiteralTokenFactory52();
    }

    /// <summary>
    /// Returns one combined T_PROPERTYTYPE_LITERALORENUMLITERAL case rather than choosing between
    /// the string-literal and enum-literal cases. The text is not examined to decide which one it
    /// is.
    /// </summary>
    [Serializable]
    internal sealed class LiteralOrEnumLiteralTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal LiteralOrEnumLiteralTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_LITERALORENUMLITERAL(Item);
        }

        internal static readonly LiteralOrEnumLiteralTokenFactory Instance = new LiteralOrEnumLiteralTokenFactory();
    }

    /// <summary>
    /// String-literal case, equivalent to the other StringLiteral factories.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory6 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory6()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory6 Instance = new StringLiteralTokenFactory6();
    }

    /// <summary>
    /// Boolean case, equivalent to the other Boolean factories.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory112 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory112()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory112 Instance = new BooleanTokenFactory112();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_COMMASEPARATEDREFERENCES. The list stays one string, so "A, B" becomes
    /// one token holding "A, B", not two tokens.
    /// </summary>
    [Serializable]
    internal sealed class CommaSeparatedReferencesTokenFactory2 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal CommaSeparatedReferencesTokenFactory2()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_COMMASEPARATEDREFERENCES(Item);
        }

        internal static readonly CommaSeparatedReferencesTokenFactory2 Instance = new CommaSeparatedReferencesTokenFactory2();
    }

    /// <summary>
    /// String-literal case, equivalent to the other StringLiteral factories.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory7 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory7()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory7 Instance = new StringLiteralTokenFactory7();
    }

    /// <summary>
    /// Enum-literal case, equivalent to the other EnumLiteral factories.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory42 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal EnumLiteralTokenFactory42()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }

        internal static readonly EnumLiteralTokenFactory42 Instance = new EnumLiteralTokenFactory42();
    }

    /// <summary>
    /// Boolean case, equivalent to the other Boolean factories.
    /// </summary>
    [Serializable]
    internal sealed class BooleanTokenFactory122 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BooleanTokenFactory122()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_BOOLEAN(Item);
        }

        internal static readonly BooleanTokenFactory122 Instance = new BooleanTokenFactory122();
    }

    /// <summary>
    /// Enum-literal case. For example, input "Always" becomes the enum-literal case holding
    /// "Always".
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory52 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal EnumLiteralTokenFactory52()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }

        internal static readonly EnumLiteralTokenFactory52 Instance = new EnumLiteralTokenFactory52();
    }

    /// <summary>
    /// String-literal case. StringLiteralTokenFactory9 and StringLiteralTokenFactory10, which
    /// follow, behave identically.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory8 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory8()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory8 Instance = new StringLiteralTokenFactory8();
    }

    [Serializable]
    internal sealed class StringLiteralTokenFactory9 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory9()
        {
        }

        /// <summary>
        /// Same body as StringLiteralTokenFactory8.Invoke: text in, string-literal case out.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory9 Instance = new StringLiteralTokenFactory9();
    }

    [Serializable]
    internal sealed class StringLiteralTokenFactory10 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory10()
        {
        }

        /// <summary>
        /// Same body as StringLiteralTokenFactory8.Invoke.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory10 Instance = new StringLiteralTokenFactory10();
    }

    /// <summary>
    /// Enum-literal case, equivalent to the other EnumLiteral factories.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory62 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal EnumLiteralTokenFactory62()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }

        internal static readonly EnumLiteralTokenFactory62 Instance = new EnumLiteralTokenFactory62();
    }

    /// <summary>
    /// String-literal case, equivalent to the other StringLiteral factories.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory11 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory11()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory11 Instance = new StringLiteralTokenFactory11();
    }

    /// <summary>
    /// String-literal case, equivalent to StringLiteralTokenFactory11.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory12 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory12()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory12 Instance = new StringLiteralTokenFactory12();
    }

    /// <summary>
    /// Enum-literal case, equivalent to the other EnumLiteral factories.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory72 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal EnumLiteralTokenFactory72()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }

        internal static readonly EnumLiteralTokenFactory72 Instance = new EnumLiteralTokenFactory72();
    }

    /// <summary>
    /// String-literal case, equivalent to the other StringLiteral factories.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory13 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory13()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory13 Instance = new StringLiteralTokenFactory13();
    }

    /// <summary>
    /// Member-reference case, equivalent to MemberReferenceTokenFactory2.
    /// </summary>
    [Serializable]
    internal sealed class MemberReferenceTokenFactory4 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal MemberReferenceTokenFactory4()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_MEMBERREFERENCE(Item);
        }

        internal static readonly MemberReferenceTokenFactory4 Instance = new MemberReferenceTokenFactory4();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_FILTERS. The filter text stays one token, so a value such as
    /// "Field=CONST(1)" passes through unchanged and unsplit.
    /// </summary>
    [Serializable]
    internal sealed class FiltersTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal FiltersTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_FILTERS(Item);
        }

        internal static readonly FiltersTokenFactory Instance = new FiltersTokenFactory();
    }

    /// <summary>
    /// Label case, equivalent to LabelTokenFactory3 and LabelTokenFactory22.
    /// </summary>
    [Serializable]
    internal sealed class LabelTokenFactory32 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal LabelTokenFactory32()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_LABEL(Item);
        }

        internal static readonly LabelTokenFactory32 Instance = new LabelTokenFactory32();
    }

    /// <summary>
    /// String-literal case. StringLiteralTokenFactory15, 16 and 17 that follow give the same
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class StringLiteralTokenFactory14 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory14()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory14 Instance = new StringLiteralTokenFactory14();
    }

    [Serializable]
    internal sealed class StringLiteralTokenFactory15 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory15()
        {
        }

        /// <summary>
        /// Same as StringLiteralTokenFactory14.Invoke.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory15 Instance = new StringLiteralTokenFactory15();
    }

    [Serializable]
    internal sealed class StringLiteralTokenFactory16 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory16()
        {
        }

        /// <summary>
        /// Same as StringLiteralTokenFactory14.Invoke.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory16 Instance = new StringLiteralTokenFactory16();
    }

    [Serializable]
    internal sealed class StringLiteralTokenFactory17 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal StringLiteralTokenFactory17()
        {
        }

        /// <summary>
        /// Same as StringLiteralTokenFactory14.Invoke.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly StringLiteralTokenFactory17 Instance = new StringLiteralTokenFactory17();
    }

    /// <summary>
    /// Enum-literal case. Like every class here, it keeps no state, performs no validation and
    /// shares one Instance.
    /// </summary>
    [Serializable]
    internal sealed class EnumLiteralTokenFactory82 : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal EnumLiteralTokenFactory82()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);
        }

        internal static readonly EnumLiteralTokenFactory82 Instance = new EnumLiteralTokenFactory82();
    }
}
