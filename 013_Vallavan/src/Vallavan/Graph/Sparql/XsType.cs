/*
 * Represents the XML Schema datatypes of RDF literals as 41 shared instances with tags 0 to 40,
 * each created once by a static field initializer. The tag is the single key: it indexes
 * standardNames for StandardName and ToString, decides equality and hashing, and gives the sort
 * order. All lists every instance in that same order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql
{
    /// <summary>
    /// The XML Schema data types of RDF literals, one case each; StandardName gives the name after
    /// the xs: prefix.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class XsType : IEquatable<XsType>, IStructuralEquatable, IComparable<XsType>, IComparable
    {
        /// <summary>
        /// The tag is always between 0 and 40, because only the initializers below call the private
        /// constructor, and every array lookup here depends on that range.
        /// </summary>
        readonly int tag;

        XsType(int tag) => this.tag = tag;

        public int Tag => tag;
        /// <summary>
        /// Tags 0 and 1 are the string types, named "string" and "normalizedString" in
        /// standardNames.
        /// </summary>
        static readonly XsType _unique_Str = new XsType(0);
        public static XsType Str => _unique_Str;
        public bool IsStr => tag == 0;
        static readonly XsType _unique_NormalizedStr = new XsType(1);
        public static XsType NormalizedStr => _unique_NormalizedStr;
        public bool IsNormalizedStr => tag == 1;
        /// <summary>
        /// Tag 2 reads "boolean" and tag 3 reads "decimal"; Dec sits just before the integer
        /// family, which starts at tag 4.
        /// </summary>
        static readonly XsType _unique_Bool = new XsType(2);
        public static XsType Bool => _unique_Bool;
        public bool IsBool => tag == 2;
        static readonly XsType _unique_Dec = new XsType(3);
        public static XsType Dec => _unique_Dec;
        public bool IsDec => tag == 3;
        /// <summary>
        /// Tags 4 to 12 hold integer, its fixed-width forms int, long, short and byte, and the
        /// sign-restricted integers. For example, Int has tag 5, so StandardName(Int) reads
        /// standardNames[5], "int".
        /// </summary>
        static readonly XsType _unique_IntegerType = new XsType(4);
        public static XsType IntegerType => _unique_IntegerType;
        public bool IsIntegerType => tag == 4;
        static readonly XsType _unique_Int = new XsType(5);
        public static XsType Int => _unique_Int;
        public bool IsInt => tag == 5;
        static readonly XsType _unique_Lng = new XsType(6);
        public static XsType Lng => _unique_Lng;
        public bool IsLng => tag == 6;
        static readonly XsType _unique_Short = new XsType(7);
        public static XsType Short => _unique_Short;
        public bool IsShort => tag == 7;
        static readonly XsType _unique_Byte = new XsType(8);
        public static XsType Byte => _unique_Byte;
        public bool IsByte => tag == 8;
        static readonly XsType _unique_NonNegInt = new XsType(9);
        public static XsType NonNegInt => _unique_NonNegInt;
        public bool IsNonNegInt => tag == 9;
        static readonly XsType _unique_NonPosInt = new XsType(10);
        public static XsType NonPosInt => _unique_NonPosInt;
        public bool IsNonPosInt => tag == 10;
        static readonly XsType _unique_NegInt = new XsType(11);
        public static XsType NegInt => _unique_NegInt;
        public bool IsNegInt => tag == 11;
        static readonly XsType _unique_PosInt = new XsType(12);
        public static XsType PosInt => _unique_PosInt;
        public bool IsPosInt => tag == 12;
        /// <summary>
        /// Tags 13 to 16 are the unsigned widths, from "unsignedLong" down to "unsignedByte".
        /// </summary>
        static readonly XsType _unique_UnsignedLng = new XsType(13);
        public static XsType UnsignedLng => _unique_UnsignedLng;
        public bool IsUnsignedLng => tag == 13;
        static readonly XsType _unique_UnsignedInt = new XsType(14);
        public static XsType UnsignedInt => _unique_UnsignedInt;
        public bool IsUnsignedInt => tag == 14;
        static readonly XsType _unique_UnsignedShort = new XsType(15);
        public static XsType UnsignedShort => _unique_UnsignedShort;
        public bool IsUnsignedShort => tag == 15;
        static readonly XsType _unique_UnsignedByte = new XsType(16);
        public static XsType UnsignedByte => _unique_UnsignedByte;
        public bool IsUnsignedByte => tag == 16;
        /// <summary>
        /// Tags 17 and 18 are the floating-point types "float" and "double".
        /// </summary>
        static readonly XsType _unique_Flt = new XsType(17);
        public static XsType Flt => _unique_Flt;
        public bool IsFlt => tag == 17;
        static readonly XsType _unique_Dbl = new XsType(18);
        public static XsType Dbl => _unique_Dbl;
        public bool IsDbl => tag == 18;
        /// <summary>
        /// Tags 19 to 22 are the duration types, and each case reads the name at its own index; for
        /// example, DayTimeDuration at 22 reads "dayTimeDuration".
        /// </summary>
        static readonly XsType _unique_Dur = new XsType(19);
        public static XsType Dur => _unique_Dur;
        public bool IsDur => tag == 19;
        static readonly XsType _unique_YearMonthDur = new XsType(20);
        public static XsType YearMonthDur => _unique_YearMonthDur;
        public bool IsYearMonthDur => tag == 20;
        static readonly XsType _unique_YearMonthDuration = new XsType(21);
        public static XsType YearMonthDuration => _unique_YearMonthDuration;
        public bool IsYearMonthDuration => tag == 21;
        static readonly XsType _unique_DayTimeDuration = new XsType(22);
        public static XsType DayTimeDuration => _unique_DayTimeDuration;
        public bool IsDayTimeDuration => tag == 22;
        /// <summary>
        /// Tags 23 to 28 are the date and time types. Tme at 26 reads "time", which shows that case
        /// names need not match the standard names.
        /// </summary>
        static readonly XsType _unique_DateTime = new XsType(23);
        public static XsType DateTime => _unique_DateTime;
        public bool IsDateTime => tag == 23;
        static readonly XsType _unique_DateTimeStamp = new XsType(24);
        public static XsType DateTimeStamp => _unique_DateTimeStamp;
        public bool IsDateTimeStamp => tag == 24;
        static readonly XsType _unique_Date = new XsType(25);
        public static XsType Date => _unique_Date;
        public bool IsDate => tag == 25;
        static readonly XsType _unique_Tme = new XsType(26);
        public static XsType Tme => _unique_Tme;
        public bool IsTme => tag == 26;
        static readonly XsType _unique_LocalTime = new XsType(27);
        public static XsType LocalTime => _unique_LocalTime;
        public bool IsLocalTime => tag == 27;
        static readonly XsType _unique_ZonedTime = new XsType(28);
        public static XsType ZonedTime => _unique_ZonedTime;
        public bool IsZonedTime => tag == 28;
        /// <summary>
        /// Tags 29 to 33 are the Gregorian partial dates, from gYear through gDay.
        /// </summary>
        static readonly XsType _unique_GYear = new XsType(29);
        public static XsType GYear => _unique_GYear;
        public bool IsGYear => tag == 29;
        static readonly XsType _unique_GYearMonth = new XsType(30);
        public static XsType GYearMonth => _unique_GYearMonth;
        public bool IsGYearMonth => tag == 30;
        static readonly XsType _unique_GMonth = new XsType(31);
        public static XsType GMonth => _unique_GMonth;
        public bool IsGMonth => tag == 31;
        static readonly XsType _unique_GMonthDay = new XsType(32);
        public static XsType GMonthDay => _unique_GMonthDay;
        public bool IsGMonthDay => tag == 32;
        static readonly XsType _unique_GDay = new XsType(33);
        public static XsType GDay => _unique_GDay;
        public bool IsGDay => tag == 33;
        /// <summary>
        /// Tags 34 to 36 are the binary data types; for example, HexBin at 35 reads "hexBinary".
        /// </summary>
        static readonly XsType _unique_Bin = new XsType(34);
        public static XsType Bin => _unique_Bin;
        public bool IsBin => tag == 34;
        static readonly XsType _unique_HexBin = new XsType(35);
        public static XsType HexBin => _unique_HexBin;
        public bool IsHexBin => tag == 35;
        static readonly XsType _unique_Base64Bin = new XsType(36);
        public static XsType Base64Bin => _unique_Base64Bin;
        public bool IsBase64Bin => tag == 36;
        /// <summary>
        /// Tags 37 to 40 close the list; AnyAtomicType, the last case, has tag 40 and matches the
        /// final entry of standardNames.
        /// </summary>
        static readonly XsType _unique_AnyUri = new XsType(37);
        public static XsType AnyUri => _unique_AnyUri;
        public bool IsAnyUri => tag == 37;
        static readonly XsType _unique_QNameType = new XsType(38);
        public static XsType QNameType => _unique_QNameType;
        public bool IsQNameType => tag == 38;
        static readonly XsType _unique_NotationType = new XsType(39);
        public static XsType NotationType => _unique_NotationType;
        public bool IsNotationType => tag == 39;
        static readonly XsType _unique_AnyAtomicType = new XsType(40);
        public static XsType AnyAtomicType => _unique_AnyAtomicType;
        public bool IsAnyAtomicType => tag == 40;

        /// <summary>
        /// This array holds one name per tag, in tag order, 41 entries in all; a new case needs its
        /// name at the same position, or every later name shifts. All, below, is declared after
        /// every _unique_ field because static initializers run in textual order, so that
        /// All[i].Tag equals i; placed earlier, it would capture null for each case.
        /// </summary>
        static readonly string[] standardNames = { "string", "normalizedString", "boolean", "decimal", "integer", "int", "long", "short", "byte", "nonNegativeInteger", "nonPositiveInteger", "negativeInteger", "positiveInteger", "unsignedLong", "unsignedInt", "unsignedShort", "unsignedByte", "float", "double", "duration", "yearMonthDur", "yearMonthDuration", "dayTimeDuration", "dateTime", "dateTimeStamp", "date", "time", "localTime", "zonedTime", "gYear", "gYearMonth", "gMonth", "gMonthDay", "gDay", "binary", "hexBinary", "base64Binary", "anyURI", "QName", "NOTATION", "anyAtomicType" };

        /// <summary>All cases, in tag order.</summary>
        public static XsType[] All { get; } = { Str, NormalizedStr, Bool, Dec, IntegerType, Int, Lng, Short, Byte, NonNegInt, NonPosInt, NegInt, PosInt, UnsignedLng, UnsignedInt, UnsignedShort, UnsignedByte, Flt, Dbl, Dur, YearMonthDur, YearMonthDuration, DayTimeDuration, DateTime, DateTimeStamp, Date, Tme, LocalTime, ZonedTime, GYear, GYearMonth, GMonth, GMonthDay, GDay, Bin, HexBin, Base64Bin, AnyUri, QNameType, NotationType, AnyAtomicType };

        /// <summary>
        /// Reads the name by tag; a null argument throws NullReferenceException.
        /// </summary>
        public static string StandardName(XsType xsType) => standardNames[xsType.tag];

        /// <summary>
        /// ToString gives the same standard name, so Bool prints as "boolean".
        /// </summary>
        public override string ToString() => standardNames[tag];

        /// <summary>
        /// Equality compares tags, and with one instance per tag it agrees with reference equality.
        /// </summary>
        public bool Equals(XsType obj) => obj is not null && obj.tag == tag;

        public override bool Equals(object obj) => obj is XsType other && Equals(other);

        /// <summary>
        /// The comparer argument is ignored.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

        /// <summary>
        /// The hash is the tag, so all 41 cases hash distinctly.
        /// </summary>
        public override int GetHashCode() => tag;

        public int GetHashCode(IEqualityComparer comp) => tag;

        /// <summary>
        /// A null argument sorts first; otherwise the order follows the tag, with Str lowest and
        /// AnyAtomicType highest.
        /// </summary>
        public int CompareTo(XsType obj) => obj is null ? 1 : tag.CompareTo(obj.tag);

        /// <summary>
        /// A non-XsType argument throws InvalidCastException from the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((XsType)obj);
    }
}
