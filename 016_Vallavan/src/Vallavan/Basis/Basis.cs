/*
 * Defines two closed unions: TextSearchKind, with three payload-free cases, and LineToken, whose
 * two cases (newline and text) each carry a LineTokenInfo. Both types compare, hash and test
 * equality first by a case tag. For LineToken, values of the same case are then compared through
 * their carried info. LineToken also reads the token's range and line number through Info.
 */
using System;
using System.Collections;
using System.Globalization;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
public sealed class TextSearchKind : IEquatable<TextSearchKind>, IStructuralEquatable, IComparable<TextSearchKind>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Case number: 0 for StringWithWildcards, 1 for SubstringWithWildcards, 2 for
    /// CharacterSequence. Equality, ordering and hashing use only this value.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// The static case properties return these cached instances, so each property always hands back
    /// the same object.
    /// </summary>
    internal static readonly TextSearchKind _unique_StringWithWildcards = new TextSearchKind(0);
    internal static readonly TextSearchKind _unique_SubstringWithWildcards = new TextSearchKind(1);
    internal static readonly TextSearchKind _unique_CharacterSequence = new TextSearchKind(2);

    internal TextSearchKind(int _tag)
    {
        this._tag = _tag;
    }

    public static TextSearchKind StringWithWildcards => _unique_StringWithWildcards;

    public bool IsStringWithWildcards => Tag == 0;

    public static TextSearchKind SubstringWithWildcards => _unique_SubstringWithWildcards;

    public bool IsSubstringWithWildcards => Tag == 1;

    public static TextSearchKind CharacterSequence => _unique_CharacterSequence;

    public bool IsCharacterSequence => Tag == 2;

    public int Tag => _tag;

    public static TextSearchKind Default => SubstringWithWildcards;

    public override string ToString()
    {
        switch (_tag)
        {
            case 0:
                return "StringWithWildcards";
            case 1:
                return "SubstringWithWildcards";
            // Any tag other than 0 or 1 prints as CharacterSequence.
            default:
                return "CharacterSequence";
        }
    }

    /// <summary>
    /// A null argument sorts below any value. Otherwise the tag difference gives the sign, e.g.
    /// CharacterSequence against StringWithWildcards yields 2 - 0 = 2.
    /// </summary>
    public int CompareTo(TextSearchKind obj)
    {
        if (obj == null)
        {
            return 1;
        }
        return _tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
        // The cast throws InvalidCastException for an object of another type. A null passes the
        // cast and yields 1.
        return CompareTo((TextSearchKind)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        // The supplied comparer is ignored because there is no payload to compare.
        return CompareTo((TextSearchKind)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // The hash is the tag itself, so the three cases hash to 0, 1 and 2.
        return _tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(TextSearchKind obj, IEqualityComparer comp)
    {
        return obj != null && _tag == obj._tag;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is TextSearchKind other && Equals(other, comp);
    }

    public bool Equals(TextSearchKind obj)
    {
        return obj != null && _tag == obj._tag;
    }

    public override bool Equals(object obj)
    {
        return obj is TextSearchKind other && Equals(other);
    }
}

[Serializable]
public abstract class LineToken : IEquatable<LineToken>, IStructuralEquatable, IComparable<LineToken>, IComparable, IStructuralComparable
{
    internal LineToken()
    {
    }

    public static LineToken NewNewlineToken(LineTokenInfo item)
    {
        return new NewlineToken(item);
    }

    public bool IsNewlineToken => this is NewlineToken;

    public static LineToken NewTextToken(LineTokenInfo item)
    {
        return new TextToken(item);
    }

    public bool IsTextToken => this is TextToken;

    /// <summary>
    /// TextToken is 1 and anything else is 0. This places every newline token before every text
    /// token in ordering.
    /// </summary>
    public int Tag => this is TextToken ? 1 : 0;

    public LineTokenInfo Info
    {
        get
        {
            if (this is TextToken text)
            {
                return text.item;
            }
            return ((NewlineToken)this).item;
        }
    }

    public StringRange Range => Info.tokenRange;

    public int LineNo => Info.lineNumber;

    public override string ToString()
    {
        string prefix = this is TextToken ? "TextToken(" : "NewlineToken(";
        return string.Concat(
            prefix,
            Info.tokenRange.startPos.ToString(null, CultureInfo.InvariantCulture),
            "..",
            Info.tokenRange.stopPos.ToString(null, CultureInfo.InvariantCulture),
            ";#",
            Info.lineNumber.ToString(null, CultureInfo.InvariantCulture),
            ")");
    }

    public int CompareTo(LineToken obj)
    {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
        return CompareTo((LineToken)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        return CompareTo((LineToken)obj, comp);
    }

    /// <summary>
    /// Tokens of different kinds are ordered by tag alone, without looking at their info. Tokens of
    /// the same kind defer to LineTokenInfo's structural comparison using the given comparer.
    /// </summary>
    private int CompareTo(LineToken other, IComparer comp)
    {
        if (other == null)
        {
            return 1;
        }
        int thisTag = Tag;
        int otherTag = other.Tag;
        if (thisTag != otherTag)
        {
            return thisTag - otherTag;
        }
        return Info.CompareTo((object)other.Info, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int tag = Tag;
        // Mixes the tag into the info hash. A newline token adds 0 and a text token adds (1 << 6)
        // + (1 >> 2) = 64, so a newline and a text token with the same info hash differently.
        return -1640531527 + (Info.GetHashCode(comp) + ((tag << 6) + (tag >> 2)));
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(LineToken obj, IEqualityComparer comp)
    {
        // A newline token and a text token are never equal, even when their info is equal.
        if (obj == null || Tag != obj.Tag)
        {
            return false;
        }
        return Info.Equals(obj.Info, comp);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is LineToken other && Equals(other, comp);
    }

    public bool Equals(LineToken obj)
    {
        if (obj == null || Tag != obj.Tag)
        {
            return false;
        }
        return Info.Equals(obj.Info);
    }

    public sealed override bool Equals(object obj)
    {
        return obj is LineToken other && Equals(other);
    }

    [Serializable]
    public class NewlineToken : LineToken
    {
        /// <summary>
        /// The payload that the base class's Info property returns.
        /// </summary>
        internal readonly LineTokenInfo item;

        internal NewlineToken(LineTokenInfo item)
        {
            this.item = item;
        }

        public LineTokenInfo Item => item;
    }

    [Serializable]
    public class TextToken : LineToken
    {
        /// <summary>
        /// The payload read by Info and by the Tag-driven comparisons.
        /// </summary>
        internal readonly LineTokenInfo item;

        internal TextToken(LineTokenInfo item)
        {
            this.item = item;
        }

        public LineTokenInfo Item => item;
    }
}
