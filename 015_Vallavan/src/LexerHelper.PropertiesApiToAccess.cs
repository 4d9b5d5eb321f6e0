/*
 * Each nested class is a stateless F# function object whose Invoke puts the given string,
 * unchanged, into one parser token case. A static Instance field gives one shared object per
 * class. Entries with the same value kind share a case: ApiGroup and ApiPublisher give string
 * literals, AboutText and AboutTitle give labels, and their ML forms give multilanguage tokens.
 * Access gives an enum literal and AccessByPermission a permission token. Changing which case a
 * factory returns changes how the parser must read that property's value.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using static Vallavan.Syntax.Parser;

/// <summary>
/// The property-name factories of the keyword table that no other LexerHelper part holds. Like
/// their neighbours, each wraps the property name in the token of its value kind.
/// </summary>
public static partial class LexerHelper
{
    [Serializable]
    internal sealed class ApiGroupTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ApiGroupTokenFactory()
        {
        }

        /// <summary>
        /// Produces a plain string-literal token; ApiPublisher below maps to the same case.
        /// </summary>
        public override token Invoke(string Item) => token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);

        /// <summary>
        /// Created once, when the class is first used. The class has no fields, so one object
        /// serves every call.
        /// </summary>
        internal static readonly ApiGroupTokenFactory Instance = new ApiGroupTokenFactory();
    }

    [Serializable]
    internal sealed class ApiPublisherTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ApiPublisherTokenFactory()
        {
        }

        public override token Invoke(string Item) => token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);

        internal static readonly ApiPublisherTokenFactory Instance = new ApiPublisherTokenFactory();
    }

    /// <summary>APIVersion takes one or more version strings.</summary>
    [Serializable]
    internal sealed class ApiVersionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ApiVersionTokenFactory()
        {
        }

        /// <summary>
        /// Comma-separated strings, unlike the single string literal of ApiGroup and ApiPublisher.
        /// </summary>
        public override token Invoke(string Item) => token.NewT_PROPERTYTYPE_COMMASEPARATEDSTRINGS(Item);

        internal static readonly ApiVersionTokenFactory Instance = new ApiVersionTokenFactory();
    }

    [Serializable]
    internal sealed class AboutTextTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AboutTextTokenFactory()
        {
        }

        /// <summary>
        /// Label token; AboutTitle uses the same case, while the ML variants use the multilanguage
        /// case.
        /// </summary>
        public override token Invoke(string Item) => token.NewT_PROPERTYTYPE_LABEL(Item);

        internal static readonly AboutTextTokenFactory Instance = new AboutTextTokenFactory();
    }

    [Serializable]
    internal sealed class AboutTextMLTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AboutTextMLTokenFactory()
        {
        }

        /// <summary>
        /// Multilanguage token for the ML form of AboutText.
        /// </summary>
        public override token Invoke(string Item) => token.NewT_PROPERTYTYPE_MULTILANGUAGE(Item);

        internal static readonly AboutTextMLTokenFactory Instance = new AboutTextMLTokenFactory();
    }

    [Serializable]
    internal sealed class AboutTitleTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AboutTitleTokenFactory()
        {
        }

        public override token Invoke(string Item) => token.NewT_PROPERTYTYPE_LABEL(Item);

        internal static readonly AboutTitleTokenFactory Instance = new AboutTitleTokenFactory();
    }

    [Serializable]
    internal sealed class AboutTitleMLTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AboutTitleMLTokenFactory()
        {
        }

        public override token Invoke(string Item) => token.NewT_PROPERTYTYPE_MULTILANGUAGE(Item);

        internal static readonly AboutTitleMLTokenFactory Instance = new AboutTitleMLTokenFactory();
    }

    [Serializable]
    internal sealed class AccessTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AccessTokenFactory()
        {
        }

        /// <summary>
        /// Enum-literal token.
        /// </summary>
        public override token Invoke(string Item) => token.NewT_PROPERTYTYPE_ENUMLITERAL(Item);

        internal static readonly AccessTokenFactory Instance = new AccessTokenFactory();
    }

    [Serializable]
    internal sealed class AccessByPermissionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AccessByPermissionTokenFactory()
        {
        }

        /// <summary>
        /// Permission token, distinct from the enum literal used for Access.
        /// </summary>
        public override token Invoke(string Item) => token.NewT_PROPERTYTYPE_PERMISSION(Item);

        internal static readonly AccessByPermissionTokenFactory Instance = new AccessByPermissionTokenFactory();
    }
}
