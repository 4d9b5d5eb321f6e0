/*
 * Builds the set of layout changes as a binary tree. A node is either a shared empty value, a leaf
 * holding one ConcreteControlChange with its positions, or a sequence node joining two
 * ControlChange values that may themselves be sequences. Values come from the ControlChangeEmpty
 * property and the New* factories, and Tag or the Is* properties tell the cases apart. Equality
 * and hashing switch on the tag and recurse through sequence pairs. ToString and the debugger use
 * F# structured formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The layout changes of a page extension.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ControlChange : IEquatable<ControlChange>, IStructuralEquatable
{
    /// <summary>
    /// Case numbers. These must match the tags the case classes pass to base and the values tested
    /// by the Is* properties and the switches.
    /// </summary>
    public static class Tags
    {
        public const int ControlChangeEmpty = 0;
        public const int ControlChange = 1;
        public const int ControlChangeSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Single shared empty instance, created once when the type is initialized. The empty case
    /// class is internal, so code outside the assembly can get the empty case only through this
    /// value.
    /// </summary>
    internal static readonly ControlChange _unique_ControlChangeEmpty = new _ControlChangeEmpty();

    internal ControlChange(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ControlChange ControlChangeEmpty => _unique_ControlChangeEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsControlChangeEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ControlChange NewControlChange(ValueTuple<ConcreteControlChange, ImmutableArray<Position>> item) => new _ControlChange(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsControlChange => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ControlChange NewControlChangeSequence(ValueTuple<ControlChange, ControlChange> item) => new ControlChangeSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsControlChangeSequence => _tag == 2;

    /// <summary>
    /// Carries no data, so equality falls to the default branch and the hash is its tag, 0.
    /// </summary>
    [Serializable]
    internal sealed class _ControlChangeEmpty : ControlChange
    {
        internal _ControlChangeEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _ControlChange : ControlChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ConcreteControlChange, ImmutableArray<Position>> item;

        internal _ControlChange(ValueTuple<ConcreteControlChange, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<ConcreteControlChange, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Holds its two halves in one ValueTuple. A chain of many changes becomes nested sequences,
    /// and equality and hashing walk that nesting recursively, so a very deep chain makes the call
    /// stack equally deep.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ControlChangeSequence : ControlChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ControlChange, ControlChange> item;

        internal ControlChangeSequence(ValueTuple<ControlChange, ControlChange> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<ControlChange, ControlChange> Item => item;
    }

    /// <summary>
    /// Null or a different tag is unequal. A leaf compares its change and positions together as one
    /// tuple, and a sequence compares both halves with the same comparer.
    /// </summary>
    public bool Equals(ControlChange obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ControlChange)this;
                var b = (_ControlChange)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ConcreteControlChange, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (ControlChangeSequence)this;
                var b = (ControlChangeSequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ControlChange, ControlChange>>(comp, a.item, b.item);
            }
            // The empty case lands here: since it has no fields, equal tags are enough.
            default:
                return true;
        }
    }

    public bool Equals(ControlChange obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ControlChange o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ControlChange o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds the hash with the tag and folds in the single tuple field once. For a sequence, num =
    /// 2 gives (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128, which is added to the tuple's hash and the
    /// constant.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ControlChange)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ConcreteControlChange, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (ControlChangeSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ControlChange, ControlChange>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            // The empty case hashes to its tag, 0, which is consistent with all empty values being
            // equal.
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same comparer as the sealed Equals(object), so equal changes hash equal.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ControlChange, string>>(new PrintfFormat<FSharpFunc<ControlChange, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ControlChange, string>>(new PrintfFormat<FSharpFunc<ControlChange, string>, Unit, string, string, ControlChange>("%+A")).Invoke(this);
    }
}
