/*
 * Represents an application variable as a value with two cases: a Free case that carries only a
 * name in item, and a Bound case that carries a name, a text value and an AppVariableSource. Both
 * cases share one struct layout, and _tag (0 for Free, 1 for Bound) decides which fields mean
 * anything; the fields of the other case stay null or default. NewFree and NewBound are the only
 * ways to set a tag other than 0, and every comparison, hash and equality method checks the tag
 * first. Name, Value and Source read the right fields for either case, so callers need not test
 * IsFree or IsBound themselves.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// default(AppVariable) has tag 0 and a null item, so it behaves as a Free variable with no name.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
[Struct]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public readonly struct AppVariable : IEquatable<AppVariable>, IStructuralEquatable, IComparable<AppVariable>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Name of a Free variable; null in Bound values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string item;

    /// <summary>
    /// _name, _value and _source hold the Bound payload and are left null or default in Free
    /// values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string _name;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string _value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly AppVariableSource _source;

    /// <summary>
    /// Case discriminator, 0 for Free and 1 for Bound, read through Tag by every branch below.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    private AppVariable(int tag, string item, string name, string value, AppVariableSource source)
    {
        _tag = tag;
        this.item = item;
        _name = name;
        _value = value;
        _source = source;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static AppVariable NewFree(string item)
    {
        // Passing default stores tag 0 (EnvironmentVariable) as the source, but no Free code path
        // reads it.
        return new AppVariable(0, item, null, null, default);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFree => Tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static AppVariable NewBound(string _name, string _value, AppVariableSource _source)
    {
        return new AppVariable(1, null, _name, _value, _source);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBound => Tag == 1;

    /// <summary>
    /// On a Bound value this returns null rather than throwing; Name is the accessor that works for
    /// both cases.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    [DebuggerNonUserCode]
    public string Item => item;

    /// <summary>
    /// Returns null for a Free value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
    [DebuggerNonUserCode]
    public string BoundName => _name;

    [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
    [DebuggerNonUserCode]
    public string value => _value;

    [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
    [DebuggerNonUserCode]
    public AppVariableSource source => _source;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => _tag;

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Feeds the DebuggerDisplay attribute above, formatting through FSharp.Core's structured
        // %A printer.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AppVariable, string>>(
            new PrintfFormat<FSharpFunc<AppVariable, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AppVariable, string>>(
            new PrintfFormat<FSharpFunc<AppVariable, string>, Unit, string, string, AppVariable>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Free sorts before Bound by tag difference, e.g. Free against Bound gives 0 - 1 = -1. Two
    /// Free values compare item ordinally. Two Bound values compare name, then value, then source,
    /// and stop at the first non-zero result.
    /// </summary>
    public int CompareTo(AppVariable obj)
    {
        if (_tag == obj._tag)
        {
            if (Tag == 0)
            {
                return string.CompareOrdinal(item, obj.item);
            }
            int byName = string.CompareOrdinal(_name, obj._name);
            if (byName != 0)
            {
                return byName;
            }
            int byValue = string.CompareOrdinal(_value, obj._value);
            if (byValue != 0)
            {
                return byValue;
            }
            // Sources compare by tag, so EnvironmentVariable (0) sorts before Variable (1).
            return _source.CompareTo((object)obj._source, LanguagePrimitives.GenericComparer);
        }
        return _tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
        // Unboxing throws InvalidCastException for another type and NullReferenceException for
        // null.
        return CompareTo((AppVariable)obj);
    }

    /// <summary>
    /// Same ordering as CompareTo(AppVariable); comp is only passed on to the source comparison,
    /// and strings are still compared ordinally.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (AppVariable)obj;
        if (_tag == other._tag)
        {
            if (Tag == 0)
            {
                return string.CompareOrdinal(item, other.item);
            }
            int byName = string.CompareOrdinal(_name, other._name);
            if (byName != 0)
            {
                return byName;
            }
            int byValue = string.CompareOrdinal(_value, other._value);
            if (byValue != 0)
            {
                return byValue;
            }
            return _source.CompareTo((object)other._source, comp);
        }
        return _tag - other._tag;
    }

    /// <summary>
    /// Folds each field into a running hash using a fixed constant plus shifts of the previous
    /// value, starting from seed 0 for Free and 1 for Bound. Example: a Free value with null item
    /// gives -1640531527 + (0 + (0 + 0)) = -1640531527.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash;
        if (Tag == 0)
        {
            hash = 0;
            hash = -1640531527 + ((item?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        hash = 1;
        // Bound fields are folded source first, then value, then name. From seed 1 the shift term
        // is 64 + 0, so a Variable source (hash 1) gives -1640531527 + 1 + 64 after this step.
        hash = -1640531527 + (_source.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((_value?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((_name?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        // Equal values get equal hashes because the hash reads only the fields that Equals
        // compares, in the same case split.
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Values of different cases are never equal; Free compares only item, while Bound compares all
    /// three payload fields.
    /// </summary>
    public bool Equals(AppVariable obj, IEqualityComparer comp)
    {
        if (_tag == obj._tag)
        {
            if (Tag == 0)
            {
                return string.Equals(item, obj.item);
            }
            return string.Equals(_name, obj._name)
                && string.Equals(_value, obj._value)
                && _source.Equals(obj._source, comp);
        }
        return false;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is AppVariable other)
        {
            return Equals(other, comp);
        }
        return false;
    }

    /// <summary>
    /// Gives the name for either case, so callers need not branch on Tag.
    /// </summary>
    public string Name => Tag == 1 ? _name : item;

    /// <summary>
    /// ValueSome holding the stored text for Bound, ValueNone for Free; a Bound value with null
    /// text still yields ValueSome.
    /// </summary>
    public FSharpValueOption<string> Value
    {
        get
        {
            if (Tag == 1)
            {
                return FSharpValueOption<string>.NewValueSome(_value);
            }
            return FSharpValueOption<string>.ValueNone;
        }
    }

    /// <summary>
    /// ValueNone for Free, so the default source stored by NewFree is never exposed.
    /// </summary>
    public FSharpValueOption<AppVariableSource> Source
    {
        get
        {
            if (Tag == 1)
            {
                return FSharpValueOption<AppVariableSource>.NewValueSome(_source);
            }
            return FSharpValueOption<AppVariableSource>.ValueNone;
        }
    }

    /// <summary>
    /// Same case rules as Equals(AppVariable, IEqualityComparer), with the source compared by its
    /// own Equals.
    /// </summary>
    public bool Equals(AppVariable obj)
    {
        if (_tag == obj._tag)
        {
            if (Tag == 0)
            {
                return string.Equals(item, obj.item);
            }
            return string.Equals(_name, obj._name)
                && string.Equals(_value, obj._value)
                && _source.Equals(obj._source);
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is AppVariable other)
        {
            return Equals(other);
        }
        return false;
    }
}
