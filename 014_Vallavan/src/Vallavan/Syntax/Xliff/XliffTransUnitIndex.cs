/*
 * Scans XLIFF markup held as UTF-8 bytes by comparing fixed token byte sequences from TokenBytes
 * against positions in a ReadOnlySpan<byte>. startsWith tests for a token at an offset, and
 * skipPast jumps to just after the next occurrence of a token, throwing Unindexable when none
 * remains. decode turns a byte range into a string and runs an XML parse only when entities are
 * present. Attributes travel as DecodedAttribute records, which FindAttributeValue searches and
 * NamespaceBindingSelector turns into namespace bindings. AttributeSpan holds raw offsets,
 * OpenElement holds per-element bindings, and IsAcceptedFile filters files by format, source
 * language and target language options.
 */
using global::Support;
using global::System;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.Threading.Tasks;
using global::FSharp.Control;
using global::System.Text.RegularExpressions;
using global::System.Xml;
using global::System.Xml.Linq;
using global::Microsoft.FSharp.Core;

namespace Vallavan.Syntax.Xliff
{
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class XliffTransUnitIndexModule
    {
        /// <summary>
        /// Each token property returns the shared array held in TokenBytes, not a copy, so every
        /// call yields the same instance; writing to its elements would change the token for every
        /// other user of it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] transUnitStart
        {
            get
            {
                return TokenBytes.TransUnitStartTag;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] transUnitEnd
        {
            get
            {
                return TokenBytes.TransUnitEndTag;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] idSeparator
        {
            get
            {
                return TokenBytes.IdSeparator;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] idName
        {
            get
            {
                return TokenBytes.IdName;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] commentStart
        {
            get
            {
                return TokenBytes.CommentStart;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] commentEnd
        {
            get
            {
                return TokenBytes.CommentEnd;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] cdataStart
        {
            get
            {
                return TokenBytes.CdataStart;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] cdataEnd
        {
            get
            {
                return TokenBytes.CdataEnd;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] instructionStart
        {
            get
            {
                return TokenBytes.InstructionStart;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] instructionEnd
        {
            get
            {
                return TokenBytes.InstructionEnd;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] declarationStart
        {
            get
            {
                return TokenBytes.DeclarationStart;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] endTagStart
        {
            get
            {
                return TokenBytes.EndTagStart;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static byte[] xmlDeclarationStart
        {
            get
            {
                return TokenBytes.XmlDeclarationStart;
            }
        }

        /// <summary>
        /// Returns true for exactly four byte values and false for every other byte. No byte of 128
        /// or above counts as a space here, so the lead and continuation bytes of multi-byte UTF-8
        /// characters are never taken for whitespace.
        /// </summary>
        internal static bool isSpace(byte b) => b == 32 || b == 9 ? true : b == 13 ? true : b == 10;

        /// <summary>
        /// The length test runs first so Slice is never asked for a range past the end, which would
        /// throw. Example: bytes of length 10, at 8 and a 3-byte token give 11 &gt; 10, so the
        /// result is false without slicing. at must not be negative, since a negative value reaches
        /// Slice and throws.
        /// </summary>
        internal static bool startsWith(ReadOnlySpan<byte> bytes, int at, ReadOnlySpan<byte> text) => at + text.Length <= bytes.Length && bytes.Slice(at, text.Length).SequenceEqual<byte>(text);

        /// <summary>
        /// Searches only from the given offset onward and returns the offset of the first byte
        /// after the match, ready for the next scan. Example: from 5, a match 3 bytes into the
        /// slice and a 4-byte token give 5 + 3 + 4 = 12. A missing token throws Unindexable instead
        /// of returning a sentinel, and a from greater than the span length makes Slice throw.
        /// </summary>
        internal static int skipPast(ReadOnlySpan<byte> bytes, int from, ReadOnlySpan<byte> text)
        {
            int at = bytes.Slice(from).IndexOf<byte>(text);

            return at < 0 ? throw new global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.Unindexable() : from + at + text.Length;
        }

        internal static string decode(ReadOnlySpan<byte> bytes)
        {
            // Encoding.UTF8 replaces malformed byte sequences with replacement characters instead
            // of throwing, so bad bytes reach the caller as text and do not stop decoding here.
            string value = global::System.Text.Encoding.UTF8.GetString(bytes);

            // The XML parser is used only when an ampersand is present, so plain text avoids the
            // cost of a parse. For example, "a &amp; b" becomes "a & b". A stray '<' or a
            // malformed entity makes XElement.Parse throw, and any markup in the value is
            // flattened to its text.
            return value.IndexOf('&') < 0 ? value : global::System.Xml.Linq.XElement.Parse("<v>" + value + "</v>").Value;
        }

        static XliffTransUnitIndexModule()
        {
            TokenBytes.Placeholder = 0;
            _ = TokenBytes.Placeholder;
        }

        /// <summary>
        /// Walks the list in order, and the first attribute whose name equals attributeName under
        /// an ordinal, case-sensitive comparison wins, so later duplicates are ignored. Returns
        /// null when nothing matches or the list is empty; a matching attribute whose value is null
        /// also yields null, so the caller cannot tell those cases apart.
        /// </summary>
        internal static string FindAttributeValue(List<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute> attributes, string attributeName)
        {
            FSharpOption<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute> found = global::Microsoft.FSharp.Collections.SeqModule.TryFind<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute>(new AttributeNameMatcher(attributeName), attributes);

            // TryFind reports no match as an F# None, which is a null reference, hence the null
            // test.
            return found == null ? null : found.Value.attributeValue;
        }

        /// <summary>
        /// A file is accepted only if it passes all three filters. The checks short-circuit from
        /// left to right. The target language may be absent, so it goes through the optional form of the
        /// test.
        /// </summary>
        internal static bool IsAcceptedFile(TranslationSearchOptions options, XliffFile file) =>
            options.Formats.Accepts(file.Original.AsSpan())
            && options.Sources.Accepts(file.SourceLanguage)
            && options.Targets.AcceptsOptional(file.TargetLanguage);

        /// <summary>
        /// Thrown by skipPast when a token cannot be found. Every Unindexable equals every other,
        /// because equality checks only the type and the hash code is fixed.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Exception)]
        internal class Unindexable : global::System.Exception, global::System.Collections.IStructuralEquatable
        {
            internal Unindexable() { }

            [global::System.Diagnostics.DebuggerNonUserCode]
            protected Unindexable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

            /// <summary>
            /// Built with the F# %+A format applied to this instance, so the text is produced anew
            /// on each read instead of being stored.
            /// </summary>
            public override string Message => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.Unindexable, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.Unindexable, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.Unindexable>("%+A")).Invoke(this);

            /// <summary>
            /// Both branches return 0, so all instances share one hash code, which agrees with
            /// Equals treating any two Unindexable objects as equal.
            /// </summary>
            public virtual int GetHashCode(global::System.Collections.IEqualityComparer comp) => this is not null ? 0 : 0;

            /// <summary>
            /// Routes through the comparer overload, so it also returns 0.
            /// </summary>
            public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// For a non-null receiver this is true exactly when obj is another Unindexable, and
            /// false for null or any other exception type. No message, data or inner exception is
            /// compared.
            /// </summary>
            internal bool Equals(global::System.Exception obj, global::System.Collections.IEqualityComparer comp) => this is not null ? obj is not null ? obj is global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.Unindexable ? true : false : false : obj is null;

            /// <summary>
            /// The as cast turns a non-Exception argument into null, which the overload above
            /// answers with false.
            /// </summary>
            public virtual bool Equals(object obj, global::System.Collections.IEqualityComparer comp) => this.Equals(obj as global::System.Exception, comp);

            /// <summary>
            /// Same test as the comparer overload; no comparer is needed because no fields are
            /// compared.
            /// </summary>
            internal bool Equals(global::System.Exception obj) => this is not null ? obj is not null ? obj is global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.Unindexable ? true : false : false : obj is null;

            public override bool Equals(object obj) => this.Equals(obj as global::System.Exception);
        }

        /// <summary>
        /// Two start/length pairs, one for an attribute name and one for its value. The constructor
        /// stores the numbers as given with no checks, so keeping start plus length inside the
        /// scanned data is up to the code that builds it. NoEquality and NoComparison rule out F#
        /// structural equality and ordering on this struct.
        /// </summary>
        [Serializable]
        [Struct]
        [NoEquality]
        [NoComparison]
        [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
        internal readonly struct AttributeSpan
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int nameStartIndex;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int nameLength;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int valueStartIndex;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int valueLength;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            internal int NameStart
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return nameStartIndex;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            internal int NameLength
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return nameLength;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            internal int ValueStart
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return valueStartIndex;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            internal int ValueLength
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return valueLength;
                }
            }

            /// <summary>
            /// DynamicDependency tells the trimmer to keep every field and property of this type,
            /// so the reflection-based %+A printing in ToString can still see them.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.AttributeSpan))]
            internal AttributeSpan(int nameStart, int nameLength, int valueStart, int valueLength)
            {
                nameStartIndex = nameStart;
                this.nameLength = nameLength;
                valueStartIndex = valueStart;
                this.valueLength = valueLength;
            }

            /// <summary>
            /// Formats through F# %+A on each call; the result is for display and is not cached.
            /// </summary>
            public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.AttributeSpan, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.AttributeSpan, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.AttributeSpan>("%+A")).Invoke(this);
        }

        /// <summary>
        /// An attribute's name and value as strings. FindAttributeValue, AttributeNameMatcher and
        /// NamespaceBindingSelector read the fields directly instead of through the Name and Value
        /// properties, and neither field is checked for null.
        /// </summary>
        [Serializable]
        [Struct]
        [NoEquality]
        [NoComparison]
        [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
        internal readonly struct DecodedAttribute
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string attributeName2;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string attributeValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            internal string Name
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return attributeName2;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            internal string Value
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return attributeValue;
                }
            }

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute))]
            internal DecodedAttribute(string name, string value)
            {
                attributeName2 = name;
                attributeValue = value;
            }

            public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Pairs a tag name with the namespace bindings attached to that element. The constructor
        /// keeps the array reference it is given, so readonly fixes only which array is held;
        /// changing that array's elements later changes what this OpenElement reports.
        /// </summary>
        [Serializable]
        [Struct]
        [NoEquality]
        [NoComparison]
        [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
        internal readonly struct OpenElement
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string tagName;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly XmlNamespaceBinding[] bindings;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            internal string Tag
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return tagName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            internal XmlNamespaceBinding[] Binds
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return bindings;
                }
            }

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.OpenElement))]
            internal OpenElement(string tag, XmlNamespaceBinding[] binds)
            {
                tagName = tag;
                bindings = binds;
            }

            public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.OpenElement, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.OpenElement, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.OpenElement>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Predicate that FindAttributeValue hands to TryFind. The comparison is ordinal and
        /// case-sensitive, and because the static String.Equals accepts nulls, a null attributeName
        /// matches only attributes whose name is null.
        /// </summary>
        [Serializable]
        internal sealed class AttributeNameMatcher : FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute, bool>
        {
            /// <summary>
            /// Public and writable, so changing it after construction alters the later matches made
            /// by the same instance.
            /// </summary>
            public string attributeName;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AttributeNameMatcher(string attributeName) => this.attributeName = attributeName;

            public override bool Invoke(global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute a) => global::System.String.Equals(a.attributeName2, attributeName);
        }

        /// <summary>
        /// Maps an attribute to a namespace binding, or to None (a null) when it declares none. An
        /// exact xmlns name also yields a binding. A name starting with xmlns: yields one whose
        /// prefix is the text after those six characters, so xmlns:x gives x. Both tests are
        /// ordinal, so XMLNS:x is not treated as a binding.
        /// </summary>
        [Serializable]
        internal sealed class NamespaceBindingSelector : FSharpFunc<global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute, FSharpOption<XmlNamespaceBinding>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NamespaceBindingSelector() { }

            public override FSharpOption<XmlNamespaceBinding> Invoke(global::Vallavan.Syntax.Xliff.XliffTransUnitIndexModule.DecodedAttribute a)
            {
                string name;

                return global::System.String.Equals(name = a.attributeName2, "xmlns") ? FSharpOption<XmlNamespaceBinding>.Some(new XmlNamespaceBinding("", a.attributeValue)) : name.StartsWith("xmlns:", StringComparison.Ordinal) ? FSharpOption<XmlNamespaceBinding>.Some(new XmlNamespaceBinding(name.Substring(6), a.attributeValue)) : null;
            }

            /// <summary>
            /// Holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly NamespaceBindingSelector Instance = new NamespaceBindingSelector();
        }

        /// <summary>
        /// Projects an XliffTransUnitRange to its start value as a long key; like the selector
        /// above, it is stateless and shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class RangeOffsetSelector : FSharpFunc<XliffTransUnitRange, long>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RangeOffsetSelector() { }

            public override long Invoke(XliffTransUnitRange run) => run.start;

            internal static readonly RangeOffsetSelector Instance = new RangeOffsetSelector();
        }
    }
}

namespace Support
{
    /// <summary>
    /// Token byte sequences compared against raw input. readonly fixes only the array references,
    /// so the bytes themselves can still be changed by any code that holds one of these arrays.
    /// </summary>
    internal static class TokenBytes
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] TransUnitStartTag = new[]
        {
            (byte)0x3C,
            (byte)0x74,
            (byte)0x72,
            (byte)0x61,
            (byte)0x6E,
            (byte)0x73,
            (byte)0x2D,
            (byte)0x75,
            (byte)0x6E,
            (byte)0x69,
            (byte)0x74,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] TransUnitEndTag = new[]
        {
            (byte)0x3C,
            (byte)0x2F,
            (byte)0x74,
            (byte)0x72,
            (byte)0x61,
            (byte)0x6E,
            (byte)0x73,
            (byte)0x2D,
            (byte)0x75,
            (byte)0x6E,
            (byte)0x69,
            (byte)0x74,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] IdSeparator = new[]
        {
            (byte)0x20,
            (byte)0x2D,
            (byte)0x20,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] IdName = new[]
        {
            (byte)0x69,
            (byte)0x64,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] CommentStart = new[]
        {
            (byte)0x3C,
            (byte)0x21,
            (byte)0x2D,
            (byte)0x2D,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] CommentEnd = new[]
        {
            (byte)0x2D,
            (byte)0x2D,
            (byte)0x3E,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] CdataStart = new[]
        {
            (byte)0x3C,
            (byte)0x21,
            (byte)0x5B,
            (byte)0x43,
            (byte)0x44,
            (byte)0x41,
            (byte)0x54,
            (byte)0x41,
            (byte)0x5B,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] CdataEnd = new[]
        {
            (byte)0x5D,
            (byte)0x5D,
            (byte)0x3E,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] InstructionStart = new[]
        {
            (byte)0x3C,
            (byte)0x3F,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] InstructionEnd = new[]
        {
            (byte)0x3F,
            (byte)0x3E,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] DeclarationStart = new[]
        {
            (byte)0x3C,
            (byte)0x21,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] EndTagStart = new[]
        {
            (byte)0x3C,
            (byte)0x2F,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly byte[] XmlDeclarationStart = new[]
        {
            (byte)0x3C,
            (byte)0x3F,
            (byte)0x78,
            (byte)0x6D,
            (byte)0x6C,
        };

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int Placeholder;
    }
}
