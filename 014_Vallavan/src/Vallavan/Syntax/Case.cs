/*
 * Represents the branches of a case statement as a small tree. CaseEmpty stands for no branches,
 * _Case holds one branch as an Expression, a Statement and a Position array, and CaseSequence
 * joins two Case values with their own positions. NewCase and NewCaseSequence allocate a new
 * object on every call, while CaseEmpty is one shared instance. Equality and hashing switch on the
 * tag and then compare or hash the whole tuple through the given comparer, so they reach into both
 * halves of a CaseSequence.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The branches of a case statement.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class Case : IEquatable<Case>, IStructuralEquatable
{
    /// <summary>
    /// Tag 0 is the only case without data and so the only one with a shared instance.
    /// </summary>
    public static class Tags
    {
        public const int CaseEmpty = 0;
        public const int Case = 1;
        public const int CaseSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Only CaseEmpty has a singleton; the other cases carry data and are created per call.
    /// </summary>
    internal static readonly Case _unique_CaseEmpty = new _CaseEmpty();

    internal Case(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Case CaseEmpty => _unique_CaseEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCaseEmpty => _tag == 0;

    /// <summary>
    /// Each call allocates a new _Case; two calls with equal contents still compare equal because
    /// equality is structural.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Case NewCase(ValueTuple<Expression, Statement, ImmutableArray<Position>> item) => new _Case(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCase => _tag == 1;

    /// <summary>
    /// Takes the two sub-cases as given, so either side may itself be a CaseSequence or CaseEmpty.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Case NewCaseSequence(ValueTuple<Case, Case, ImmutableArray<Position>> item) => new CaseSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCaseSequence => _tag == 2;

    [Serializable]
    internal sealed class _CaseEmpty : Case
    {
        internal _CaseEmpty() : base(0) { }
    }

    /// <summary>
    /// Public, unlike _CaseEmpty, so callers can cast to it and read Item after checking IsCase or
    /// Tag.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _Case : Case
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Statement, ImmutableArray<Position>> item;

        internal _Case(ValueTuple<Expression, Statement, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Expression, Statement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class CaseSequence : Case
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Case, Case, ImmutableArray<Position>> item;

        internal CaseSequence(ValueTuple<Case, Case, ImmutableArray<Position>> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<Case, Case, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Different tags are never equal; with equal tags, each case with data compares its whole
    /// tuple through comp, and CaseEmpty needs no further check.
    /// </summary>
    public bool Equals(Case obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                // The casts rely on tag 1 always belonging to _Case, which the tag check above has
                // matched for both sides.
                var a = (_Case)this;
                var b = (_Case)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (CaseSequence)this;
                var b = (CaseSequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Case, Case, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            // Reached only for tag 0, CaseEmpty.
            default:
                return true;
        }
    }

    public bool Equals(Case obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Case o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is Case o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds the running value with the tag before mixing in the tuple hash: for tag 1,
    /// (1&lt;&lt;6)+(1&gt;&gt;2) adds 64 to the tuple hash and the constant, and tag 2 adds 128
    /// instead.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_Case)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (CaseSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Case, Case, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Only CaseEmpty reaches here, so its hash is 0.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Case, string>>(new PrintfFormat<FSharpFunc<Case, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Case, string>>(new PrintfFormat<FSharpFunc<Case, string>, Unit, string, string, Case>("%+A")).Invoke(this);
    }
}
