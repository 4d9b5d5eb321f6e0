/*
 * Models a closed set of flag identifiers as an F#-style union: fifteen payload-free cases held as
 * shared singletons, plus two cases that carry a value, Subtype with a CodeunitSubtype and
 * PageType with a string. Each case is told apart by the integer in _tag. Word turns any case into
 * a lowercase keyword, and TokenKey sorts cases into three groups: plain flags, subtypes and page
 * types. Equality, hashing and ordering all go through the pair (TokenKey, Word), never through
 * the tag or object identity. Because of this, two separately built payload cases with the same
 * text count as the same flag.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
#pragma warning disable IDE1006 // Naming Styles

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>
    /// CustomEquality and CustomComparison mark that Equals, GetHashCode and CompareTo below
    /// replace the structural versions. Any new case must also get a branch in Word and, if it
    /// carries data, in TokenKey, or it will fall into the PageType cast in Word.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [CustomEquality]
    [CustomComparison]
    public class PaletteFlagId : IComparable
    {
        /// <summary>
        /// Holds the case number, 0 through 16, and is fixed at construction. Every Is* property
        /// and the Word and TokenKey switches read it through Tag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// The payload-free cases are built once here, one static instance per tag from 0 to 14.
        /// The static properties return these same objects, so reference equality happens to hold
        /// among plain flags, but Equals does not rely on it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_Obsolete = new PaletteFlagId(0);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_Internal = new PaletteFlagId(1);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_Local = new PaletteFlagId(2);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_SingleInstance = new PaletteFlagId(3);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_Sealed = new PaletteFlagId(4);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_Global = new PaletteFlagId(5);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_Temporary = new PaletteFlagId(6);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_External = new PaletteFlagId(7);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_Api = new PaletteFlagId(8);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_ProcessingOnly = new PaletteFlagId(9);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_NoRequestPage = new PaletteFlagId(10);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_FlowField = new PaletteFlagId(11);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_FlowFilter = new PaletteFlagId(12);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_Publisher = new PaletteFlagId(13);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteFlagId _unique_Subscriber = new PaletteFlagId(14);
        /// <summary>
        /// Takes the tag only, with no check on its range. Subclasses pass 15 or 16 through
        /// base(...), and the static fields pass 0 to 14.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteFlagId))]
        internal PaletteFlagId(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Every payload-free case property returns its cached instance instead of allocating. The
        /// UnionCase attribute number matches the tag stored in that instance, for example Obsolete
        /// maps to 0.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId Obsolete
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return PaletteFlagId._unique_Obsolete;
            }
        }

        /// <summary>
        /// Each Is* property just compares Tag with that case's number, so it works the same on the
        /// cached singletons and on Subtype or PageType subclasses.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsObsolete
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 0;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId Internal
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get
            {
                return PaletteFlagId._unique_Internal;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsInternal
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 1;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId Local
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get
            {
                return PaletteFlagId._unique_Local;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsLocal
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 2;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId SingleInstance
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get
            {
                return PaletteFlagId._unique_SingleInstance;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSingleInstance
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 3;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId Sealed
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            get
            {
                return PaletteFlagId._unique_Sealed;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSealed
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 4;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId Global
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            get
            {
                return PaletteFlagId._unique_Global;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGlobal
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 5;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId Temporary
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            get
            {
                return PaletteFlagId._unique_Temporary;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsTemporary
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 6;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId External
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            get
            {
                return PaletteFlagId._unique_External;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsExternal
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 7;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId Api
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            get
            {
                return PaletteFlagId._unique_Api;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsApi
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 8;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId ProcessingOnly
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
            get
            {
                return PaletteFlagId._unique_ProcessingOnly;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsProcessingOnly
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 9;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId NoRequestPage
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
            get
            {
                return PaletteFlagId._unique_NoRequestPage;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsNoRequestPage
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 10;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId FlowField
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
            get
            {
                return PaletteFlagId._unique_FlowField;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsFlowField
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 11;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId FlowFilter
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
            get
            {
                return PaletteFlagId._unique_FlowFilter;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsFlowFilter
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 12;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId Publisher
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
            get
            {
                return PaletteFlagId._unique_Publisher;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPublisher
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 13;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PaletteFlagId Subscriber
        {
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
            get
            {
                return PaletteFlagId._unique_Subscriber;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSubscriber
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 14;
            }
        }

        /// <summary>
        /// Unlike the payload-free cases, each call allocates a new Subtype with tag 15. Two calls
        /// with the same value give distinct objects that are still equal under Equals, because
        /// Word renders both the same.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
        [DebuggerNonUserCode]
        public static PaletteFlagId NewSubtype(CodeunitSubtype _subtype)
        {
            return new PaletteFlagId.Subtype(_subtype);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSubtype
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 15;
            }
        }

        /// <summary>
        /// Stores the string exactly as given, with no case folding, so NewPageType("Card") and
        /// NewPageType("card") produce different Words and compare unequal. Use OfPageType when
        /// callers need case-insensitive identity.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
        [DebuggerNonUserCode]
        public static PaletteFlagId NewPageType(string _pageType)
        {
            return new PaletteFlagId.PageType(_pageType);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPageType
        {
            [DebuggerNonUserCode]
            get
            {
                return this.Tag == 16;
            }
        }

        /// <summary>
        /// Public view of _tag, used by the Is* properties, Word and TokenKey.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return this._tag;
            }
        }

        /// <summary>
        /// Called by the DebuggerDisplay attribute. It renders the value with F# structured
        /// formatting, using the "%+0.8A" format string to give a compact debugger summary.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PaletteFlagId, string>>(new PrintfFormat<FSharpFunc<PaletteFlagId, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Uses F# "%+A" structured printing, so the result shows the case and any payload in F#
        /// notation. This is not the keyword from Word, so callers that need the lowercase flag
        /// text should read Word instead.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PaletteFlagId, string>>(new PrintfFormat<FSharpFunc<PaletteFlagId, string>, Unit, string, string, PaletteFlagId>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Case 15, carrying a CodeunitSubtype. The DebuggerTypeProxy points the debugger at
        /// SubtypeDebugView so the payload shows as a named member.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(SubtypeDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Subtype : PaletteFlagId
        {
            /// <summary>
            /// The payload is read directly by Word and by SubtypeDebugView, as well as through the
            /// subtype property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly CodeunitSubtype _subtype;

            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteFlagId))]
            internal Subtype(CodeunitSubtype _subtype)
                : base(15)
            {
                this._subtype = _subtype;
            }

            [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
            [DebuggerNonUserCode]
            public CodeunitSubtype subtype
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._subtype;
                }
            }
        }

        /// <summary>
        /// Case 16, carrying the page type text. Whatever casing was stored here is what Word
        /// returns and what Equals, GetHashCode and CompareTo compare.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(PageTypeDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PageType : PaletteFlagId
        {
            /// <summary>
            /// Can be null if NewPageType was called with null. In that case Word returns null, and
            /// the ordinal compare in CompareTo places it before any non-null page type.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _pageType;

            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteFlagId))]
            internal PageType(string _pageType)
                : base(16)
            {
                this._pageType = _pageType;
            }

            [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
            [DebuggerNonUserCode]
            public string pageType
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._pageType;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for Subtype. It holds the shown object and exposes only the payload, so
        /// the debugger shows the subtype value instead of the hidden fields.
        /// </summary>
        [SpecialName]
        internal class SubtypeDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Subtype _obj;

            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteFlagId))]
            public SubtypeDebugView(Subtype obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
            [DebuggerNonUserCode]
            public CodeunitSubtype subtype
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj._subtype;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for PageType, showing just the stored page type string.
        /// </summary>
        [SpecialName]
        internal class PageTypeDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PageType _obj;

            [DebuggerNonUserCode]
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteFlagId))]
            public PageTypeDebugView(PageType obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
            [DebuggerNonUserCode]
            public string pageType
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj._pageType;
                }
            }
        }

        /// <summary>
        /// Folds the input to lowercase with the invariant culture before building the case, so
        /// OfPageType("ListPart") and OfPageType("LISTPART") both get Word "listpart" and are
        /// equal. A null argument fails at ToLowerInvariant before any object is built.
        /// </summary>
        public static PaletteFlagId OfPageType(string pageType) =>
            NewPageType(pageType.ToLowerInvariant());

        /// <summary>
        /// For tags 0 to 14 it returns a fixed lowercase keyword. For tag 15 it formats the payload
        /// with the invariant culture when the boxed value is IFormattable, so the text does not
        /// depend on the current culture, and otherwise falls back to ToString. A null result
        /// becomes an empty string, and the text is then lowercased. Every other tag is cast to
        /// PageType and returns its stored string as is.
        /// </summary>
        public string Word =>
            Tag switch
            {
                0 => "obsolete",
                1 => "internal",
                2 => "local",
                3 => "singleinstance",
                4 => "sealed",
                5 => "global",
                6 => "temporary",
                7 => "external",
                8 => "api",
                9 => "processingonly",
                10 => "norequestpage",
                11 => "flowfield",
                12 => "flowfilter",
                13 => "publisher",
                14 => "subscriber",
                15 => (((object)((PaletteFlagId.Subtype)this)._subtype is IFormattable formattable
                        ? formattable.ToString(null, CultureInfo.InvariantCulture)
                        : ((PaletteFlagId.Subtype)this)._subtype.ToString()) ?? "").ToLowerInvariant(),
                _ => ((PaletteFlagId.PageType)this)._pageType,
            };

        /// <summary>
        /// Groups cases for equality and ordering: 0 for all fifteen plain flags, 1 for Subtype and
        /// 2 for PageType. This keeps a page type whose text is "api" from matching the Api flag,
        /// since the two Words agree but their keys are 0 and 2.
        /// </summary>
        internal int TokenKey => Tag switch
        {
            15 => 1,
            16 => 2,
            _ => 0,
        };

        /// <summary>
        /// Two values are equal when they are in the same TokenKey group and their Words match
        /// under string.Equals, which compares ordinally. Among plain flags the keywords are all
        /// different, so equality amounts to the same tag. For payload cases it amounts to the same
        /// rendered text.
        /// </summary>
        public override bool Equals(object other)
        {
            PaletteFlagId left = this;
            // Anything that is not a PaletteFlagId, including null, yields false instead of
            // throwing.
            if (other is PaletteFlagId right)
                return left.TokenKey == right.TokenKey && string.Equals(left.Word, right.Word);
            return false;
        }

        /// <summary>
        /// Hashes the same (TokenKey, Word) pair that Equals compares, so equal values always hash
        /// alike. For example, two separately built OfPageType("Card") values hash the same, as
        /// both are (2, "card").
        /// </summary>
        public override int GetHashCode()
        {
            PaletteFlagId obj = this;
            // Uses F# generic hashing over the tuple, which tolerates a null Word from a PageType
            // built with null.
            return LanguagePrimitives.HashCompare.GenericHashIntrinsic(new ValueTuple<int, string>(obj.TokenKey, obj.Word));
        }

        /// <summary>
        /// Orders first by TokenKey, so all plain flags come before all subtypes, and subtypes come
        /// before page types. Within a group it orders by ordinal Word, not by tag. For example,
        /// Api (tag 8, "api") sorts before Obsolete (tag 0, "obsolete"), because
        /// CompareOrdinal("api", "obsolete") is negative.
        /// </summary>
        int IComparable.CompareTo(object other)
        {
            PaletteFlagId left = this;
            // The cast requires other to be a PaletteFlagId; any other type raises
            // InvalidCastException. A null other passes the cast and then fails when TokenKey is
            // read on it.
            PaletteFlagId right = (PaletteFlagId)other;
            int thisTokenKey = left.TokenKey;
            int otherTokenKey = right.TokenKey;
            // Turns the key difference into -1, 0 or 1. For example, Obsolete (key 0) against
            // OfPageType("card") (key 2) gives -1.
            int num = thisTokenKey > otherTokenKey ? 1 : thisTokenKey < otherTokenKey ? -1 : 0;
            // Only when both keys match does the Word text decide the order. This keeps the
            // ordering consistent with Equals, which uses the same pair.
            if (num == 0)
                return string.CompareOrdinal(left.Word, right.Word);
            return num;
        }
    }
}
