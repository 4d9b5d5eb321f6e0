/*
 * Models the dataset changes of a report extension as a binary tree: a leaf holds one concrete
 * change with its positions, a sequence node joins two subtrees in order, and a shared empty value
 * stands for no change. The integer _tag, set by each nested class's constructor, drives the Is
 * checks, equality and hashing. Code reads a node's data by casting it to the nested class that
 * matches Tag.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The dataset changes of a report extension.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class DataSetChange : IEquatable<DataSetChange>, IStructuralEquatable
{
    public static class Tags
    {
        /// <summary>
        /// These numbers must match the value each nested class passes to the base constructor and
        /// the case index in its CompilationMapping attribute, because Equals and GetHashCode
        /// switch on them.
        /// </summary>
        public const int DataSetChangeEmpty = 0;
        public const int DataSetChange = 1;
        public const int DataSetChangeSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Every read of DataSetChangeEmpty returns this one instance, so an empty change allocates no
    /// node.
    /// </summary>
    internal static readonly DataSetChange _unique_DataSetChangeEmpty = new _DataSetChangeEmpty();

    internal DataSetChange(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DataSetChange DataSetChangeEmpty => _unique_DataSetChangeEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDataSetChangeEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DataSetChange NewDataSetChange(ValueTuple<ConcreteDataSetChange, ImmutableArray<Position>> item) => new _DataSetChange(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDataSetChange => _tag == 1;

    /// <summary>
    /// Either half may be empty or another sequence, and equality follows the exact shape, so
    /// Sequence(Sequence(a, b), c) is not equal to Sequence(a, Sequence(b, c)) even though both
    /// hold a, b, c in the same order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static DataSetChange NewDataSetChangeSequence(ValueTuple<DataSetChange, DataSetChange> item) => new DataSetChangeSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDataSetChangeSequence => _tag == 2;

    [Serializable]
    internal sealed class _DataSetChangeEmpty : DataSetChange
    {
        internal _DataSetChangeEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _DataSetChange : DataSetChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ConcreteDataSetChange, ImmutableArray<Position>> item;

        internal _DataSetChange(ValueTuple<ConcreteDataSetChange, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<ConcreteDataSetChange, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class DataSetChangeSequence : DataSetChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<DataSetChange, DataSetChange> item;

        internal DataSetChangeSequence(ValueTuple<DataSetChange, DataSetChange> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<DataSetChange, DataSetChange> Item => item;
    }

    public bool Equals(DataSetChange obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Returning on a tag mismatch first is what makes the casts below valid, because both
        // sides are then the same nested class.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_DataSetChange)this;
                var b = (_DataSetChange)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ConcreteDataSetChange, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (DataSetChangeSequence)this;
                var b = (DataSetChangeSequence)obj;
                // Compares the two halves with the same comparer, so nested sequences are compared
                // all the way down to their leaves.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<DataSetChange, DataSetChange>>(comp, a.item, b.item);
            }
            default:
                // Only the empty case reaches here, and all empty values are equal.
                return true;
        }
    }

    public bool Equals(DataSetChange obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is DataSetChange o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is DataSetChange o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_DataSetChange)this;
                // Seeding with the tag keeps a leaf apart from a sequence: from num = 1 the shift
                // terms give (1 << 6) + (1 >> 2) = 64, so the hash is the constant plus the
                // payload hash plus 64.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ConcreteDataSetChange, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (DataSetChangeSequence)this;
                // Same fold seeded with 2, so the shift terms give (2 << 6) + (2 >> 2) = 128
                // before the pair's hash is added.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<DataSetChange, DataSetChange>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty case hashes to its tag, 0.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DataSetChange, string>>(new PrintfFormat<FSharpFunc<DataSetChange, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Uses F#'s structured %A printer, so the text shows the case name and the nested fields
        // of the whole tree.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DataSetChange, string>>(new PrintfFormat<FSharpFunc<DataSetChange, string>, Unit, string, string, DataSetChange>("%+A")).Invoke(this);
    }
}
