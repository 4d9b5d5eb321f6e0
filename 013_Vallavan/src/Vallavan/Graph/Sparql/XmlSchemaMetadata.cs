/*
 * Exposes XML Schema type tables held in SparqlLookups and turns type names, type URIs and lexical
 * values into typed results. The name and URI lookups return ValueSome on a dictionary hit and
 * ValueNone on a miss. tryParseXsValueWithTypeUri resolves the URI first and then hands the type
 * to tryParseXsValue. That method takes the first branch whose type test matches and converts the
 * text with XmlConvert or with DateOnly and TimeOnly. Exceptions raised inside a branch are caught
 * and returned as an Error holding the exception's message.
 */
using GraphServerAsync;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Frozen;
using System.Xml;

namespace Vallavan.Graph.Sparql;

[RequireQualifiedAccess]
public static class XmlSchemaMetadata
{
    /// <summary>
    /// These properties forward to SparqlLookups without copying, so callers share the same frozen
    /// instances.
    /// </summary>
    public static FrozenSet<XsType> types { get => SparqlLookups.XsTypeSetOne; }
    public static FrozenSet<string> standardNames { get => SparqlLookups.NameSetOne; }
    internal static FSharpFunc<XsType, string> StandardNameOf { get => SparqlLookups.TypeToNameOne; }
    internal static FrozenSet<XsType> StandardTypeSet { get => SparqlLookups.XsTypeSetTwo; }
    public static FrozenSet<string> standardQNames { get => SparqlLookups.NameSetTwo; }
    internal static FSharpFunc<XsType, string> QualifiedNameOf { get => SparqlLookups.TypeToNameTwo; }
    internal static FrozenSet<XsType> QualifiedTypeSet { get => SparqlLookups.XsTypeSetThree; }
    public static FrozenDictionary<string, XsType> standardQNameMap { get => SparqlLookups.NameToXsTypeOne; }
    public static FrozenDictionary<string, XsType> standardUriMap { get => SparqlLookups.NameToXsTypeTwo; }

    /// <summary>
    /// A key succeeds only if it is present in standardQNameMap, matched by that dictionary's own
    /// comparer; no trimming or prefix handling is done here.
    /// </summary>
    public static FSharpValueOption<XsType> tryParseXsQName(string xsQName)
    {
        if (standardQNameMap.TryGetValue(xsQName, out var value))
        {
            return FSharpValueOption<XsType>.NewValueSome(value);
        }
        return FSharpValueOption<XsType>.ValueNone;
    }

    /// <summary>
    /// Works the same way as tryParseXsQName but uses standardUriMap, so a qualified name passed
    /// here misses unless the URI map also holds it as a key.
    /// </summary>
    public static FSharpValueOption<XsType> tryParseXsUri(string xsUri)
    {
        if (standardUriMap.TryGetValue(xsUri, out var value))
        {
            return FSharpValueOption<XsType>.NewValueSome(value);
        }
        return FSharpValueOption<XsType>.ValueNone;
    }

    /// <summary>
    /// The branches are tested in order and the first match returns, so a type that satisfies two
    /// tests is handled by the earlier one. A type that matches none falls through to the end and
    /// gets the raw text back unchanged.
    /// </summary>
    public static FSharpResult<object, string> tryParseXsValue(XsType xsType, string value)
    {
        // Each tab, line feed and carriage return becomes one space, so the length is kept:
        // "a\tb\n" becomes "a b ". Runs of spaces are not collapsed and nothing is trimmed.
        if (xsType.IsNormalizedStr)
        {
            return FSharpResult<object, string>.NewOk(value.Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' '));
        }
        // These types return an Error without looking at the value.
        if (xsType.IsBin || xsType.IsBase64Bin || xsType.IsHexBin || xsType.IsAnyUri || xsType.IsQNameType || xsType.IsNotationType || xsType.IsAnyAtomicType || xsType.IsYearMonthDuration || xsType.IsDayTimeDuration || xsType.IsDateTimeStamp)
        {
            return FSharpResult<object, string>.NewError("Not supported yet");
        }
        if (xsType.IsDec)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToDecimal(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        // Tries Int32 first and falls back to Int64 when that fails, so the boxed type depends on
        // size: "5" gives an int, while "3000000000" gives a long. Text that fits neither returns
        // the Int64 exception message.
        if (xsType.IsIntegerType)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToInt32(value));
            }
            catch (Exception)
            {
                try
                {
                    return FSharpResult<object, string>.NewOk(XmlConvert.ToInt64(value));
                }
                catch (Exception ex)
                {
                    return FSharpResult<object, string>.NewError(ex.Message);
                }
            }
        }
        // Parses as Int64 and then checks the sign, so "0" passes and "1" returns "Integer must
        // not be positive". A value outside the Int64 range fails at the parse, before the sign
        // check.
        if (xsType.IsNonPosInt)
        {
            try
            {
                long num = XmlConvert.ToInt64(value);
                if (num <= 0)
                {
                    return FSharpResult<object, string>.NewOk(num);
                }
                return FSharpResult<object, string>.NewError("Integer must not be positive");
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        // The check is strict: "0" is rejected with "Integer must be negative" and "-1" passes as
        // a long.
        if (xsType.IsNegInt)
        {
            try
            {
                long num = XmlConvert.ToInt64(value);
                if (num < 0)
                {
                    return FSharpResult<object, string>.NewOk(num);
                }
                return FSharpResult<object, string>.NewError("Integer must be negative");
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        // The range is inclusive of zero, so "0" passes and "-1" returns "Integer must not be
        // negative".
        if (xsType.IsNonNegInt)
        {
            try
            {
                long num = XmlConvert.ToInt64(value);
                if (num >= 0)
                {
                    return FSharpResult<object, string>.NewOk(num);
                }
                return FSharpResult<object, string>.NewError("Integer must not be negative");
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        // Zero is rejected, so "0" returns "Integer must be positive" and "1" passes as a long.
        if (xsType.IsPosInt)
        {
            try
            {
                long num = XmlConvert.ToInt64(value);
                if (num > 0)
                {
                    return FSharpResult<object, string>.NewOk(num);
                }
                return FSharpResult<object, string>.NewError("Integer must be positive");
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        // Both this branch and the next box an Int64, so callers receive a long for either type.
        if (xsType.IsLng)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToInt64(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsInt)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToInt64(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsShort)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToInt16(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        // Parses as SByte, so only -128 to 127 succeed; "200" returns the overflow message.
        // Unsigned bytes are handled further down.
        if (xsType.IsByte)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToSByte(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsUnsignedLng)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToUInt64(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsUnsignedInt)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToUInt32(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsUnsignedShort)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToUInt16(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsUnsignedByte)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToByte(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsDbl)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToDouble(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        // Float values also become a boxed double, not a single.
        if (xsType.IsFlt)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToDouble(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        // XmlConvert accepts "true", "false", "1" and "0" here; any other token returns the
        // exception message.
        if (xsType.IsBool)
        {
            try
            {
                return FSharpResult<object, string>.NewOk(XmlConvert.ToBoolean(value));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsDateTime)
        {
            try
            {
                // RoundtripKind keeps the kind that the text implies: a trailing "Z" gives a UTC
                // DateTime, and no zone gives Unspecified.
                return FSharpResult<object, string>.NewOk(XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsDate)
        {
            try
            {
                // The round-trip "o" pattern for DateOnly is the fixed yyyy-MM-dd shape; any other
                // shape, such as one with a trailing zone, returns the parse exception message.
                return FSharpResult<object, string>.NewOk(DateOnly.ParseExact(value, "o"));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsTme || xsType.IsZonedTime)
        {
            return FSharpResult<object, string>.NewError("Not supported yet");
        }
        if (xsType.IsLocalTime)
        {
            try
            {
                // Parsed with the round-trip "o" pattern; a failure returns the exception message.
                return FSharpResult<object, string>.NewOk(TimeOnly.ParseExact(value, "o"));
            }
            catch (Exception ex)
            {
                return FSharpResult<object, string>.NewError(ex.Message);
            }
        }
        if (xsType.IsDur || xsType.IsYearMonthDur || xsType.IsGYear || xsType.IsGMonth || xsType.IsGDay || xsType.IsGYearMonth || xsType.IsGMonthDay)
        {
            return FSharpResult<object, string>.NewError("Not supported yet");
        }
        // Types not tested above, such as plain string types, keep the original text, boxed as a
        // string.
        return FSharpResult<object, string>.NewOk(value);
    }

    /// <summary>
    /// An unrecognised URI returns "Unknown type" before the value is looked at, so a bad URI and a
    /// bad value can be told apart by the message.
    /// </summary>
    public static FSharpResult<object, string> tryParseXsValueWithTypeUri(string xsTypeUri, string value)
    {
        FSharpValueOption<XsType> fSharpValueOption = tryParseXsUri(xsTypeUri);
        if (!fSharpValueOption.IsSome)
        {
            return FSharpResult<object, string>.NewError("Unknown type");
        }
        return tryParseXsValue(fSharpValueOption.Item, value);
    }

    [Serializable]
    internal sealed class StandardNameProjection : FSharpFunc<XsType, string>
    {
        internal static readonly StandardNameProjection Instance = new StandardNameProjection();

        internal StandardNameProjection()
        {
        }

        /// <summary>
        /// Gives the bare standard name, without a prefix; the qualified form below builds on the
        /// same name.
        /// </summary>
        public override string Invoke(XsType xsType) => XsType.StandardName(xsType);
    }

    [Serializable]
    internal sealed class QualifiedNameProjection : FSharpFunc<XsType, string>
    {
        internal static readonly QualifiedNameProjection Instance = new QualifiedNameProjection();

        internal QualifiedNameProjection()
        {
        }

        /// <summary>
        /// Prepends "xs:" to the standard name, so a type named "integer" becomes "xs:integer".
        /// </summary>
        public override string Invoke(XsType xsType) => "xs" + ":" + XsType.StandardName(xsType);
    }

    internal static class XsTypeIdentity
    {
        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal static XsType Invoke(XsType typ) => typ;
    }

    internal static class XsTypePassthrough
    {
        /// <summary>
        /// Like XsTypeIdentity, returns the same value it receives.
        /// </summary>
        internal static XsType Invoke(XsType typ) => typ;
    }
}
