/*
 * Represents lexer tokens as a tagged union. Each case is a nested subclass that passes a fixed
 * tag number to the base constructor. Equality, ordering and hashing check the tag first and hand
 * same-tag pairs to CompareTokens2, TokenEquals2 or GetTokenHash. Text output goes through F#
 * printf structured formatting. Each property-type case shown here carries one string, with tags
 * running from 31 to 46.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public partial class token : IEquatable<token>, IStructuralEquatable, IComparable<token>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsT_REAL
            {
                // Tests the case by its tag number rather than by a type check, so only a token
                // whose tag is 215 reports true.
                get { return Tag == 215; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                // Each nested case hands its tag to the base constructor, for example 31 for
                // T_PROPERTYTYPE_TEXTEXPRESSION, so the tag identifies the case without
                // reflection.
                get { return _tag; }
            }

            /// <summary>
            /// Backs the DebuggerDisplay attribute on each case; ",nq" there drops the surrounding
            /// quotes. It uses the "%+0.8A" format, which differs from the plain "%+A" used by
            /// ToString.
            /// </summary>
            internal object __DebugDisplay()
            {
                // PrintFormatToString turns the format into a curried token-to-string function,
                // and Invoke applies it to this instance.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<token, string>>(
                    new PrintfFormat<FSharpFunc<token, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<token, string>>(
                    new PrintfFormat<FSharpFunc<token, string>, Unit, string, string, token>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Null sorts before any token, so a non-null receiver returns 1. Tokens of different
            /// cases order by the difference of their tags: TABLERELATION (33) against
            /// TEXTEXPRESSION (31) gives 2, so it sorts after.
            /// </summary>
            public int CompareTo(token obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int thisTag = _tag;
                int otherTag = obj._tag;
                if (thisTag == otherTag)
                {
                    // Only tokens of the same case reach the case-specific comparison; a null
                    // comparer is passed.
                    return CompareTokens2(this, obj, null);
                }
                return thisTag - otherTag;
            }

            public int CompareTo(object obj)
            {
                // The cast throws InvalidCastException for a non-token argument. A null argument
                // casts to null and yields 1.
                return CompareTo((token)obj);
            }

            /// <summary>
            /// Follows the same steps as CompareTo(token). The supplied comparer is not forwarded;
            /// null goes to CompareTokens2 instead.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                token other = (token)obj;
                if (other == null)
                {
                    return 1;
                }
                int thisTag = _tag;
                int otherTag = other._tag;
                if (thisTag == otherTag)
                {
                    return CompareTokens2(this, other, null);
                }
                return thisTag - otherTag;
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                // The supplied comparer is not passed on, so every overload produces the same hash
                // from GetTokenHash.
                return GetTokenHash(this, null);
            }

            public sealed override int GetHashCode()
            {
                // Routes through the comparer overload, which keeps the hash consistent with the
                // Equals overloads below.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(token obj, IEqualityComparer comp)
            {
                // A null argument is never equal. The comp parameter is not forwarded either.
                if (obj == null)
                {
                    return false;
                }
                // A tag mismatch returns false at once, without looking at payloads; only
                // same-case pairs reach TokenEquals2.
                if (_tag == obj._tag)
                {
                    return TokenEquals2(this, obj, null);
                }
                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // The "as" cast yields null for a non-token or null argument, and the method then
                // returns false instead of throwing.
                token other = obj as token;
                if (other != null)
                {
                    return Equals(other, comp);
                }
                return false;
            }

            /// <summary>
            /// Follows the same steps as the comparer overload. Both reach TokenEquals2 with a null
            /// comparer.
            /// </summary>
            public bool Equals(token obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (_tag == obj._tag)
                {
                    return TokenEquals2(this, obj, null);
                }
                return false;
            }

            /// <summary>
            /// Sealed so subclasses cannot change equality away from the tag-then-TokenEquals2 rule
            /// that GetHashCode matches.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                token other = obj as token;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }

            /// <summary>
            /// Case with tag 31 holding one string. DebuggerTypeProxy makes the debugger show the
            /// proxy view in place of the raw fields.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.TextExpressionProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_TEXTEXPRESSION : token
            {
                /// <summary>
                /// Hidden from the debugger because the proxy and the Item property expose it. It
                /// is readonly, so it is set only by the constructor.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                /// <summary>
                /// Internal, so only code in this assembly creates instances. Passing 31 here is
                /// what makes Tag and the comparisons identify this case.
                /// </summary>
                internal T_PROPERTYTYPE_TEXTEXPRESSION(string item) : base(31)
                {
                    this.item = item;
                }

                /// <summary>
                /// Public read-only access to the stored string.
                /// </summary>
                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 32 holding one string, shown in the debugger through its own proxy.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.TableViewProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_TABLEVIEW : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                /// <summary>
                /// Tag 32 places this case just after TEXTEXPRESSION in CompareTo ordering.
                /// </summary>
                internal T_PROPERTYTYPE_TABLEVIEW(string item) : base(32)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 33 holding one string, stored the same way.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.TableRelationProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_TABLERELATION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_TABLERELATION(string item) : base(33)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 34 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.TableFilterProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_TABLEFILTER : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_TABLEFILTER(string item) : base(34)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 35 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.StyleExpressionProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_STYLEEXPRESSION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_STYLEEXPRESSION(string item) : base(35)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 36 holding one string. Its payload is kept as given, without unquoting
            /// here.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.StringLiteralProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_STRINGLITERAL : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_STRINGLITERAL(string item) : base(36)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 37 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.ReferenceProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_REFERENCE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_REFERENCE(string item) : base(37)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 38 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.PermissionProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_PERMISSION : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_PERMISSION(string item) : base(38)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 39 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.PageFieldReferenceProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_PAGEFIELDREFERENCE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_PAGEFIELDREFERENCE(string item) : base(39)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 40 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.OrderByProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_ORDERBY : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_ORDERBY(string item) : base(40)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 41 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.OptionValuesProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_OPTIONVALUES : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_OPTIONVALUES(string item) : base(41)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 42 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.ObjectReferenceProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_OBJECTREFERENCE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_OBJECTREFERENCE(string item) : base(42)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 43 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.MultiLanguageProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_MULTILANGUAGE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_MULTILANGUAGE(string item) : base(43)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 44 holding one string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.MemberReferenceProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_MEMBERREFERENCE : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_MEMBERREFERENCE(string item) : base(44)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 45 holding one string. It has its own tag, so it never equals a
            /// T_PROPERTYTYPE_LITERAL even when the strings match.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.LiteralOrEnumLiteralProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_LITERALORENUMLITERAL : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                internal T_PROPERTYTYPE_LITERALORENUMLITERAL(string item) : base(45)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }

            /// <summary>
            /// Case with tag 46, the highest among these cases, so it sorts after every other case
            /// shown in this file.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(token.LiteralProxy))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_LITERAL : token
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                /// <summary>
                /// Passing 46 fixes this case's place in tag ordering. The string is stored
                /// unchanged.
                /// </summary>
                internal T_PROPERTYTYPE_LITERAL(string item) : base(46)
                {
                    this.item = item;
                }

                public string Item
                {
                    get { return item; }
                }
            }
        }
    }
}
