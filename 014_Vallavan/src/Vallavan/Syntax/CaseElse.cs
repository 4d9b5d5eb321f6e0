/*
 * Represents the optional else branch of a case statement: CaseElseEmpty when there is none, or
 * Else holding a Statement and a Position array. CaseElseEmpty is one shared instance, while
 * NewCaseElse allocates a fresh Else on every call. Equality checks tags first and then compares
 * the tuple through the given comparer. Hashing mixes the tag with the tuple hash, the same scheme
 * that Case uses.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The else branch of a case statement, if any.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class CaseElse : IEquatable<CaseElse>, IStructuralEquatable
{
    /// <summary>
    /// Numbers for the two cases, matching the values passed to the base constructor and tested by
    /// IsCaseElseEmpty and IsCaseElse.
    /// </summary>
    public static class Tags
    {
        public const int CaseElseEmpty = 0;
        public const int CaseElse = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Shared instance for the absent branch; CaseElseEmpty always returns this object.
    /// </summary>
    internal static readonly CaseElse _unique_CaseElseEmpty = new _CaseElseEmpty();

    internal CaseElse(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static CaseElse CaseElseEmpty => _unique_CaseElseEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCaseElseEmpty => _tag == 0;

    /// <summary>
    /// The factory is named NewCaseElse but builds the nested Else class, so code that casts must
    /// cast to Else.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static CaseElse NewCaseElse(ValueTuple<Statement, ImmutableArray<Position>> item) => new Else(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCaseElse => _tag == 1;

    [Serializable]
    internal sealed class _CaseElseEmpty : CaseElse
    {
        internal _CaseElseEmpty() : base(0) { }
    }

    /// <summary>
    /// Public, so callers can read Item after checking IsCaseElse.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Else : CaseElse
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Statement, ImmutableArray<Position>> item;

        internal Else(ValueTuple<Statement, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Statement, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Null and differing tags give false; two CaseElseEmpty values are equal without further
    /// checks, and two Else values compare their Statement and positions through comp.
    /// </summary>
    public bool Equals(CaseElse obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                // The casts rely on tag 1 always belonging to Else.
                var a = (Else)this;
                var b = (Else)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            default:
                return true;
        }
    }

    public bool Equals(CaseElse obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is CaseElse o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is CaseElse o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Else seeds the running value with its tag 1, which adds (1&lt;&lt;6)+(1&gt;&gt;2) = 64 to
    /// the constant and the tuple hash; CaseElseEmpty falls to the default and hashes to its tag,
    /// 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (Else)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CaseElse, string>>(new PrintfFormat<FSharpFunc<CaseElse, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CaseElse, string>>(new PrintfFormat<FSharpFunc<CaseElse, string>, Unit, string, string, CaseElse>("%+A")).Invoke(this);
    }
}
