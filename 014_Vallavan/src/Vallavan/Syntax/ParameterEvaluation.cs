/*
 * Records how a parameter is passed. By value is a single shared instance with no data. By
 * reference keeps the source positions of whatever marked it that way. Equality compares tags
 * first and, only for by-reference values, then compares the position arrays structurally; hashing
 * follows the same split, so the two always agree. Because positions are part of equality, two
 * by-reference markers at different places in the source are unequal.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// Whether a parameter is passed by var.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ParameterEvaluation : IEquatable<ParameterEvaluation>, IStructuralEquatable
{
    /// <summary>
    /// ByValue and ByReference must keep the numbers their nested classes pass to the base
    /// constructor, because Equals and GetHashCode switch on those values.
    /// </summary>
    public static class Tags
    {
        public const int ByValue = 0;
        public const int ByReference = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// ByValue is created once. ByReference has no shared instance, because each one carries its
    /// own positions.
    /// </summary>
    internal static readonly ParameterEvaluation _unique_ByValue = new _ByValue();

    internal ParameterEvaluation(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ParameterEvaluation ByValue => _unique_ByValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsByValue => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ParameterEvaluation NewByReference(ImmutableArray<Position> item) => new ByReference(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsByReference => _tag == 1;

    [Serializable]
    internal sealed class _ByValue : ParameterEvaluation
    {
        internal _ByValue() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ByReference : ParameterEvaluation
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        /// <summary>
        /// The positions are stored as given, with no check for an empty or default array.
        /// </summary>
        internal ByReference(ImmutableArray<Position> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ImmutableArray<Position> Item => item;
    }

    public bool Equals(ParameterEvaluation obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Once the tags match, both objects are the same nested class, and the ByReference casts
        // below depend on that.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (ByReference)this;
                var b = (ByReference)obj;
                // ImmutableArray implements IStructuralEquatable, so the generic routine compares
                // the two arrays element by element through the comparer instead of by their
                // backing storage.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            default:
                return true;
        }
    }

    public bool Equals(ParameterEvaluation obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ParameterEvaluation o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ParameterEvaluation o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (ByReference)this;
                num = 1;
                // Seeded with 1, the shift terms give 64 and 0, so the hash is -1640531527 + h +
                // 64 for a positions hash h. ByValue takes the default branch and hashes to 0.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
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
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParameterEvaluation, string>>(new PrintfFormat<FSharpFunc<ParameterEvaluation, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParameterEvaluation, string>>(new PrintfFormat<FSharpFunc<ParameterEvaluation, string>, Unit, string, string, ParameterEvaluation>("%+A")).Invoke(this);
    }
}
