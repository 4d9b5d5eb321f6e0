/*
 * Names the XLIFF 1.2 elements and reads optional attributes into F# value options. Every element
 * name sits in the XLIFF 1.2 namespace, so a lookup with an unqualified name finds nothing.
 * attrOptionalInt parses with int.TryParse, which accepts surrounding whitespace and a leading
 * sign. Text such as 3.5, or a value beyond the Int32 range, yields ValueNone rather than an
 * exception.
 */
using System;
using System.Xml.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax.Xliff;

/// <summary>The XLIFF 1.2 element names.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class XliffTerms
{
    public static readonly XNamespace ns = "urn:oasis:names:tc:xliff:document:1.2";
    public static readonly XName xliff = ns + "xliff";
    public static readonly XName file = ns + "file";
    public static readonly XName body = ns + "body";
    public static readonly XName transUnit = ns + "trans-unit";
    public static readonly XName source = ns + "source";
    public static readonly XName target = ns + "target";
    public static readonly XName note = ns + "note";
}

/// <summary>Reading optional XLIFF attributes.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_Xml_Xliff
{
    /// <summary>
    /// A missing attribute gives ValueNone; a present one keeps its text exactly, untrimmed.
    /// </summary>
    public static FSharpValueOption<string> attrOptional(XAttribute attribute) =>
        attribute is null ? FSharpValueOption<string>.ValueNone : FSharpValueOption<string>.NewValueSome(attribute.Value);

    /// <summary>An attribute that is not an integer counts as absent.</summary>
    public static FSharpValueOption<int> attrOptionalInt(XAttribute attribute) =>
        attribute is not null && int.TryParse(attribute.Value, out int value)
            ? FSharpValueOption<int>.NewValueSome(value)
            : FSharpValueOption<int>.ValueNone;

    /// <summary>XLIFF writes booleans as yes/no; true/false is taken too; anything else counts as absent.</summary>
    public static FSharpValueOption<bool> attrOptionalBool(XAttribute attribute)
    {
        if (attribute is null) return FSharpValueOption<bool>.ValueNone;
        // Trimmed first, so " Yes " reads as true; the comparison also ignores case.
        string text = attribute.Value.Trim();
        if (text.Equals("yes", StringComparison.OrdinalIgnoreCase) || text.Equals("true", StringComparison.OrdinalIgnoreCase))
            return FSharpValueOption<bool>.NewValueSome(true);
        if (text.Equals("no", StringComparison.OrdinalIgnoreCase) || text.Equals("false", StringComparison.OrdinalIgnoreCase))
            return FSharpValueOption<bool>.NewValueSome(false);
        // Values such as 1 or 0 are not recognised and give ValueNone, the same as a missing
        // attribute.
        return FSharpValueOption<bool>.ValueNone;
    }
}
