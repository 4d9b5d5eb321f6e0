/*
 * Represents the nodes of an xmlport schema or element as a tree with three cases.
 * XmlPortNodeEmpty stands for no node, the XmlPortNode case pairs one AbstractXmlPortNode with its
 * source positions, and XmlPortNodeSequence joins two XmlPortNode values. Several nodes are thus a
 * chain of sequences, and anything that walks them has to descend into both halves and pass over
 * empties. Equality and hashing compare the case tag first and then the payload with F# structural
 * comparison, recursing through nested sequences via these same methods. ToString and the debugger
 * view print the tree with F# %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The nodes of an xmlport schema or element.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class XmlPortNode : IEquatable<XmlPortNode>, IStructuralEquatable
{
    /// <summary>
    /// Values kept in _tag. Each case's constructor passes its number, and the switches below
    /// depend on it.
    /// </summary>
    public static class Tags
    {
        public const int XmlPortNodeEmpty = 0;
        public const int XmlPortNode = 1;
        public const int XmlPortNodeSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// XmlPortNodeEmpty always hands back this shared instance.
    /// </summary>
    internal static readonly XmlPortNode _unique_XmlPortNodeEmpty = new _XmlPortNodeEmpty();

    internal XmlPortNode(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static XmlPortNode XmlPortNodeEmpty => _unique_XmlPortNodeEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXmlPortNodeEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static XmlPortNode NewXmlPortNode(ValueTuple<AbstractXmlPortNode, ImmutableArray<Position>> item) => new _XmlPortNode(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXmlPortNode => _tag == 1;

    /// <summary>
    /// Sequences are not normalised. Pairing a node with XmlPortNodeEmpty keeps the empty node, so
    /// Sequence(a, Empty) does not equal a: their tags are 2 and 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static XmlPortNode NewXmlPortNodeSequence(ValueTuple<XmlPortNode, XmlPortNode> item) => new XmlPortNodeSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXmlPortNodeSequence => _tag == 2;

    [Serializable]
    internal sealed class _XmlPortNodeEmpty : XmlPortNode
    {
        internal _XmlPortNodeEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _XmlPortNode : XmlPortNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<AbstractXmlPortNode, ImmutableArray<Position>> item;

        internal _XmlPortNode(ValueTuple<AbstractXmlPortNode, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<AbstractXmlPortNode, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class XmlPortNodeSequence : XmlPortNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<XmlPortNode, XmlPortNode> item;

        internal XmlPortNodeSequence(ValueTuple<XmlPortNode, XmlPortNode> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<XmlPortNode, XmlPortNode> Item => item;
    }

    public bool Equals(XmlPortNode obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // A tag difference ends the comparison at once.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                // The casts hold because both tags are 1, which only _XmlPortNode passes to the
                // base constructor here.
                var a = (_XmlPortNode)this;
                var b = (_XmlPortNode)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<AbstractXmlPortNode, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (XmlPortNodeSequence)this;
                var b = (XmlPortNodeSequence)obj;
                // Comparing the pair reaches Equals on each half, so structurally identical
                // subtrees are equal even when they are different instances.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<XmlPortNode, XmlPortNode>>(comp, a.item, b.item);
            }
            // The empty node has no payload; equal tags are enough.
            default:
                return true;
        }
    }

    public bool Equals(XmlPortNode obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is XmlPortNode o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is XmlPortNode o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_XmlPortNode)this;
                // Single node: num = 1 makes the mix term (1 << 6) + (1 >> 2) = 64, so the hash is
                // -1640531527 + hash(item) + 64.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<AbstractXmlPortNode, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (XmlPortNodeSequence)this;
                // Sequence: num = 2 gives (2 << 6) + (2 >> 2) = 128 + 0 = 128. Hashing the pair
                // recurses into both halves.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<XmlPortNode, XmlPortNode>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            // The empty node hashes to 0.
            default:
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<XmlPortNode, string>>(new PrintfFormat<FSharpFunc<XmlPortNode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<XmlPortNode, string>>(new PrintfFormat<FSharpFunc<XmlPortNode, string>, Unit, string, string, XmlPortNode>("%+A")).Invoke(this);
    }
}
