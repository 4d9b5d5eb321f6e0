#pragma warning disable CS8981

using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using token = Vallavan.Syntax.Parser.token;

public static partial class LexerHelper
{
    /// <summary>
    /// Turns a lexeme into T_PERMISSIONSETEXTENSION. Serializable marks the type for runtime
    /// serialization; the class declares no fields, so an instance carries no data beyond its type.
    /// </summary>
    [Serializable]
    internal sealed class PermissionSetExtensionTokenFactory : FSharpFunc<string, token>
    {
        /// <summary>
        /// With Just My Code on, DebuggerNonUserCode makes the debugger step over this empty
        /// constructor instead of stopping in it; being internal, it can only be called from inside
        /// this assembly.
        /// </summary>
        [DebuggerNonUserCode]
        internal PermissionSetExtensionTokenFactory() { }

        /// <summary>
        /// Overrides FSharpFunc.Invoke, which is the method F# calls when this object is applied to
        /// a string argument.
        /// </summary>
        public override token Invoke(string Item)
        {
            // F# exposes a union case with a field as a static New method, so each call allocates
            // a fresh token. Item is stored as given: an empty string gives a token with empty
            // text, and a null is passed on too, because this method adds no check.
            return token.NewT_PERMISSIONSETEXTENSION(Item);
        }

        /// <summary>
        /// Built once when the class is first used. The factory holds no state, so every caller can
        /// share this one object, and no second instance is needed.
        /// </summary>
        internal static readonly PermissionSetExtensionTokenFactory Instance = new();
    }

    /// <summary>
    /// Procedure factory: applied to "procedure", Invoke returns T_PROCEDURE holding "procedure".
    /// </summary>
    [Serializable]
    internal sealed class ProcedureTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ProcedureTokenFactory() { }

        public override token Invoke(string Item)
        {
            // No trimming or case folding happens here, so "Procedure" and "PROCEDURE" give the
            // same case with different stored text.
            return token.NewT_PROCEDURE(Item);
        }

        internal static readonly ProcedureTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_PROFILE; it has the same shape as every other factory here and differs only in the
    /// union case named in Invoke.
    /// </summary>
    [Serializable]
    internal sealed class ProfileTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ProfileTokenFactory() { }

        public override token Invoke(string Item)
        {
            // Invoke("profile") returns T_PROFILE whose field is "profile".
            return token.NewT_PROFILE(Item);
        }

        internal static readonly ProfileTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_PROFILEEXTENSION, a case separate from T_PROFILE, so the two factories can't stand
    /// in for each other.
    /// </summary>
    [Serializable]
    internal sealed class ProfileExtensionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ProfileExtensionTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROFILEEXTENSION(Item);
        }

        internal static readonly ProfileExtensionTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_PROTECTED from the given text.
    /// </summary>
    [Serializable]
    internal sealed class ProtectedTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ProtectedTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROTECTED(Item);
        }

        internal static readonly ProtectedTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_QUERY; callers use Instance, since the internal constructor allows new copies only
    /// within this assembly.
    /// </summary>
    [Serializable]
    internal sealed class QueryTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal QueryTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_QUERY(Item);
        }

        internal static readonly QueryTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_RECORD.
    /// </summary>
    [Serializable]
    internal sealed class RecordTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal RecordTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_RECORD(Item);
        }

        internal static readonly RecordTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_RENDERING.
    /// </summary>
    [Serializable]
    internal sealed class RenderingTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal RenderingTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_RENDERING(Item);
        }

        internal static readonly RenderingTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_REPEAT; T_REPEATER below is a separate case with its own factory, so the two
    /// lexemes never share a token case.
    /// </summary>
    [Serializable]
    internal sealed class RepeatTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal RepeatTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_REPEAT(Item);
        }

        internal static readonly RepeatTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_REPEATER.
    /// </summary>
    [Serializable]
    internal sealed class RepeaterTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal RepeaterTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_REPEATER(Item);
        }

        internal static readonly RepeaterTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_REPORT; the extension variant follows as its own class.
    /// </summary>
    [Serializable]
    internal sealed class ReportTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ReportTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_REPORT(Item);
        }

        internal static readonly ReportTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_REPORTEXTENSION.
    /// </summary>
    [Serializable]
    internal sealed class ReportExtensionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ReportExtensionTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_REPORTEXTENSION(Item);
        }

        internal static readonly ReportExtensionTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_REQUESTPAGE; TestRequestPageTokenFactory further down yields the separate case
    /// T_TESTREQUESTPAGE.
    /// </summary>
    [Serializable]
    internal sealed class RequestPageTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal RequestPageTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_REQUESTPAGE(Item);
        }

        internal static readonly RequestPageTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_SCHEMA.
    /// </summary>
    [Serializable]
    internal sealed class SchemaTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal SchemaTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_SCHEMA(Item);
        }

        internal static readonly SchemaTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_SEPARATOR.
    /// </summary>
    [Serializable]
    internal sealed class SeparatorTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal SeparatorTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_SEPARATOR(Item);
        }

        internal static readonly SeparatorTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_SORTING.
    /// </summary>
    [Serializable]
    internal sealed class SortingTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal SortingTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_SORTING(Item);
        }

        internal static readonly SortingTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_SUM: Invoke("Sum") returns T_SUM carrying "Sum".
    /// </summary>
    [Serializable]
    internal sealed class SumTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal SumTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_SUM(Item);
        }

        internal static readonly SumTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_SYSTEM; the next two factories produce the separate cases T_SYSTEMACTION and
    /// T_SYSTEMPART.
    /// </summary>
    [Serializable]
    internal sealed class SystemTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal SystemTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_SYSTEM(Item);
        }

        internal static readonly SystemTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_SYSTEMACTION.
    /// </summary>
    [Serializable]
    internal sealed class SystemActionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal SystemActionTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_SYSTEMACTION(Item);
        }

        internal static readonly SystemActionTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_SYSTEMPART.
    /// </summary>
    [Serializable]
    internal sealed class SystemPartTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal SystemPartTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_SYSTEMPART(Item);
        }

        internal static readonly SystemPartTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TABLE; each of the three Table factories after it maps to its own case.
    /// </summary>
    [Serializable]
    internal sealed class TableTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TableTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TABLE(Item);
        }

        internal static readonly TableTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TABLEDATA.
    /// </summary>
    [Serializable]
    internal sealed class TableDataTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TableDataTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TABLEDATA(Item);
        }

        internal static readonly TableDataTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TABLEELEMENT.
    /// </summary>
    [Serializable]
    internal sealed class TableElementTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TableElementTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TABLEELEMENT(Item);
        }

        internal static readonly TableElementTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TABLEEXTENSION.
    /// </summary>
    [Serializable]
    internal sealed class TableExtensionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TableExtensionTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TABLEEXTENSION(Item);
        }

        internal static readonly TableExtensionTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TEMPORARY.
    /// </summary>
    [Serializable]
    internal sealed class TemporaryTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TemporaryTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TEMPORARY(Item);
        }

        internal static readonly TemporaryTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TESTPAGE.
    /// </summary>
    [Serializable]
    internal sealed class TestPageTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TestPageTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TESTPAGE(Item);
        }

        internal static readonly TestPageTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TESTREQUESTPAGE.
    /// </summary>
    [Serializable]
    internal sealed class TestRequestPageTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TestRequestPageTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TESTREQUESTPAGE(Item);
        }

        internal static readonly TestRequestPageTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TEXTATTRIBUTE.
    /// </summary>
    [Serializable]
    internal sealed class TextAttributeTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TextAttributeTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TEXTATTRIBUTE(Item);
        }

        internal static readonly TextAttributeTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TEXTCONST.
    /// </summary>
    [Serializable]
    internal sealed class TextConstTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TextConstTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TEXTCONST(Item);
        }

        internal static readonly TextConstTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TEXTELEMENT.
    /// </summary>
    [Serializable]
    internal sealed class TextElementTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TextElementTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TEXTELEMENT(Item);
        }

        internal static readonly TextElementTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_THEN.
    /// </summary>
    [Serializable]
    internal sealed class ThenTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ThenTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_THEN(Item);
        }

        internal static readonly ThenTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TO.
    /// </summary>
    [Serializable]
    internal sealed class ToTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ToTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TO(Item);
        }

        internal static readonly ToTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TRIGGER.
    /// </summary>
    [Serializable]
    internal sealed class TriggerTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TriggerTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TRIGGER(Item);
        }

        internal static readonly TriggerTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TRUE. The lexeme stays a string and is not turned into a boolean, so any conversion
    /// is left to whatever reads the token.
    /// </summary>
    [Serializable]
    internal sealed class TrueTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TrueTokenFactory() { }

        public override token Invoke(string Item)
        {
            // Invoke("true") returns T_TRUE with field "true", not a bool value.
            return token.NewT_TRUE(Item);
        }

        internal static readonly TrueTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_TYPE.
    /// </summary>
    [Serializable]
    internal sealed class TypeTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal TypeTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_TYPE(Item);
        }

        internal static readonly TypeTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_UNTIL.
    /// </summary>
    [Serializable]
    internal sealed class UntilTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal UntilTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_UNTIL(Item);
        }

        internal static readonly UntilTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_UPPERLIMIT.
    /// </summary>
    [Serializable]
    internal sealed class UpperLimitTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal UpperLimitTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_UPPERLIMIT(Item);
        }

        internal static readonly UpperLimitTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_USERCONTROL.
    /// </summary>
    [Serializable]
    internal sealed class UserControlTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal UserControlTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_USERCONTROL(Item);
        }

        internal static readonly UserControlTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_USING.
    /// </summary>
    [Serializable]
    internal sealed class UsingTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal UsingTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_USING(Item);
        }

        internal static readonly UsingTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_VALUE.
    /// </summary>
    [Serializable]
    internal sealed class ValueTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ValueTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_VALUE(Item);
        }

        internal static readonly ValueTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_VAR.
    /// </summary>
    [Serializable]
    internal sealed class VarTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal VarTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_VAR(Item);
        }

        internal static readonly VarTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_VIEW; T_VIEWS is a separate case, so the singular and plural words stay distinct
    /// tokens.
    /// </summary>
    [Serializable]
    internal sealed class ViewTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ViewTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_VIEW(Item);
        }

        internal static readonly ViewTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_VIEWS.
    /// </summary>
    [Serializable]
    internal sealed class ViewsTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ViewsTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_VIEWS(Item);
        }

        internal static readonly ViewsTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_WHERE.
    /// </summary>
    [Serializable]
    internal sealed class WhereTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal WhereTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_WHERE(Item);
        }

        internal static readonly WhereTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_WHILE.
    /// </summary>
    [Serializable]
    internal sealed class WhileTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal WhileTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_WHILE(Item);
        }

        internal static readonly WhileTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_WITH.
    /// </summary>
    [Serializable]
    internal sealed class WithTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal WithTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_WITH(Item);
        }

        internal static readonly WithTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_XMLPORT.
    /// </summary>
    [Serializable]
    internal sealed class XmlPortTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal XmlPortTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_XMLPORT(Item);
        }

        internal static readonly XmlPortTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_XOR, the last of the single-word factories before the property-type group.
    /// </summary>
    [Serializable]
    internal sealed class XorTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal XorTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_XOR(Item);
        }

        internal static readonly XorTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_STRINGLITERAL. The Alt class after it returns the same case, so a
    /// resulting token doesn't show which of the two built it.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTypeStringLiteralTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal PropertyTypeStringLiteralTokenFactory() { }

        /// <summary>
        /// Invoke("x") returns T_PROPERTYTYPE_STRINGLITERAL carrying "x", the same value
        /// PropertyTypeStringLiteralAltTokenFactory.Instance gives for "x".
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly PropertyTypeStringLiteralTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds the same T_PROPERTYTYPE_STRINGLITERAL case as the class above; only the Instance
    /// object differs.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTypeStringLiteralAltTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal PropertyTypeStringLiteralAltTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_STRINGLITERAL(Item);
        }

        internal static readonly PropertyTypeStringLiteralAltTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_COMMASEPARATEDSTRINGS. The whole text is stored as one string and is
    /// not split on commas here.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTypeCommaSeparatedStringsTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal PropertyTypeCommaSeparatedStringsTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_COMMASEPARATEDSTRINGS(Item);
        }

        internal static readonly PropertyTypeCommaSeparatedStringsTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_LABEL.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTypeLabelTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal PropertyTypeLabelTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_LABEL(Item);
        }

        internal static readonly PropertyTypeLabelTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_MULTILANGUAGE.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTypeMultiLanguageTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal PropertyTypeMultiLanguageTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_MULTILANGUAGE(Item);
        }

        internal static readonly PropertyTypeMultiLanguageTokenFactory Instance = new();
    }

    /// <summary>
    /// Returns T_PROPERTYTYPE_LABEL exactly as PropertyTypeLabelTokenFactory does. Changing the
    /// case here changes only what callers holding this Instance receive, not the non-Alt factory.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTypeLabelAltTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal PropertyTypeLabelAltTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_LABEL(Item);
        }

        internal static readonly PropertyTypeLabelAltTokenFactory Instance = new();
    }

    /// <summary>
    /// Returns T_PROPERTYTYPE_MULTILANGUAGE, the same case as
    /// PropertyTypeMultiLanguageTokenFactory; the two differ only in which Instance a caller holds.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTypeMultiLanguageAltTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal PropertyTypeMultiLanguageAltTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_MULTILANGUAGE(Item);
        }

        internal static readonly PropertyTypeMultiLanguageAltTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_LABELORENUMLITERAL, a case separate from T_PROPERTYTYPE_LABEL.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTypeLabelOrEnumLiteralTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal PropertyTypeLabelOrEnumLiteralTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_LABELORENUMLITERAL(Item);
        }

        internal static readonly PropertyTypeLabelOrEnumLiteralTokenFactory Instance = new();
    }

    /// <summary>
    /// Builds T_PROPERTYTYPE_PERMISSION, and like every factory here it stores its lexeme
    /// unchanged.
    /// </summary>
    [Serializable]
    internal sealed class PropertyTypePermissionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal PropertyTypePermissionTokenFactory() { }

        public override token Invoke(string Item)
        {
            return token.NewT_PROPERTYTYPE_PERMISSION(Item);
        }

        internal static readonly PropertyTypePermissionTokenFactory Instance = new();
    }
}
