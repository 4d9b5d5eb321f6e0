/*
 * Defines two immutable values for walking a graph: GraphNodePath, a closed two-case type (TopDown
 * or BottomUp) that wraps an ImmutableArray of GraphNode, and GraphNodePair, a parent-to-child
 * link. Both types build equality, hashing and ordering on FSharp.Core's LanguagePrimitives, so
 * each GraphNode is judged by its own comparison and hashing. A path is judged first by its case
 * tag and then by its node array. A pair is judged by its parent first and then by its child.
 */
namespace Vallavan.Graph;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Text;
using Microsoft.FSharp.Core;

/// A directed path through the graph — either a top-down path or a bottom-up path.
[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class GraphNodePath : IEquatable<GraphNodePath>, IStructuralEquatable, IComparable<GraphNodePath>, IComparable, IStructuralComparable {
    /// <summary>
    /// The constructor is internal, so only the nested TopDown and BottomUp classes can derive from
    /// the type. Callers outside the assembly must build paths with NewTopDown or NewBottomUp.
    /// </summary>
    internal GraphNodePath() { }

    public static GraphNodePath NewTopDown(ImmutableArray<GraphNode> item) => new TopDown(item);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTopDown => this is TopDown;
    public static GraphNodePath NewBottomUp(ImmutableArray<GraphNode> item) => new BottomUp(item);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBottomUp => this is BottomUp;
    /// <summary>
    /// The tag is 0 for TopDown and 1 for BottomUp. Comparison, hashing and equality all use it, so
    /// a top-down path and a bottom-up path with the same nodes are never equal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => this is BottomUp ? 1 : 0;

    /// <summary>
    /// Any path that is not BottomUp is cast to TopDown. This holds only because the internal
    /// constructor limits the subclasses to these two cases.
    /// </summary>
    private ImmutableArray<GraphNode> Items => this is BottomUp u ? u.item : ((TopDown)this).item;

    /// <summary>
    /// The debugger calls this through the DebuggerDisplay attributes. It formats the path with
    /// FSharp.Core's printf using the "%+0.8A" pattern.
    /// </summary>
    internal object __DebugDisplay() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GraphNodePath, string>>(
            new PrintfFormat<FSharpFunc<GraphNodePath, string>, Unit, string, string, GraphNodePath>("%+0.8A")).Invoke(this);
    }

    public int Length {
        get {
            ImmutableArray<GraphNode> item
                = this is BottomUp u
                ? u.item
                : ((TopDown)this).item;
            return item.Length;
        }
    }

    public int CompareTo(GraphNodePath? obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object? obj) => CompareTo((GraphNodePath?)obj);

    /// <summary>
    /// A null argument returns 1, so null sorts first. Any other non-path argument makes the cast
    /// throw. When the cases differ, tag minus thatTag puts each TopDown before each BottomUp,
    /// since 0 - 1 = -1. The node arrays are compared only when the tags match.
    /// </summary>
    public int CompareTo(object? obj, IComparer comp) {
        var that = (GraphNodePath?)obj;
        if (that is null) { return 1; }
        int tag = Tag;
        int thatTag = that.Tag;
        if (tag != thatTag) { return tag - thatTag; }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Items, that.Items);
    }

    /// <summary>
    /// The tag is mixed into the array hash as (tag &lt;&lt; 6) + (tag &gt;&gt; 2). For BottomUp
    /// this adds 64 + 0 = 64, and for TopDown it adds 0. Equal arrays in different cases therefore
    /// hash differently.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        int num = Tag;
        return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Items) + ((num << 6) + (num >> 2)));
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Returns false at once on null or a different case. Otherwise the arrays are compared using
    /// the comparer that was passed in.
    /// </summary>
    public bool Equals(GraphNodePath? obj, IEqualityComparer comp) {
        if (obj is null || Tag != obj.Tag) { return false; }
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Items, obj.Items);
    }

    public bool Equals(object? obj, IEqualityComparer comp) {
        return obj is GraphNodePath that && Equals(that, comp);
    }

    /// <summary>
    /// This overload takes no comparer and compares the arrays with GenericEqualityERIntrinsic.
    /// </summary>
    public bool Equals(GraphNodePath? obj) {
        if (obj is null || Tag != obj.Tag) { return false; }
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Items, obj.Items);
    }

    public sealed override bool Equals(object? obj) {
        return obj is GraphNodePath that && Equals(that);
    }

    /// <summary>
    /// Writes the case name after "GraphNodePath.", for example "GraphNodePath.TopDown" and a line
    /// break. The node lines are then appended by GraphNodePathText.AppendNodeLines.
    /// </summary>
    public override string ToString() {
        var builder = new StringBuilder();
        builder.Append(nameof(GraphNodePath) + ".");
        switch (this) {
        case BottomUp { item: var item }:
            builder.AppendLine(nameof(BottomUp));
            App.Comparison.GraphNodePathText.AppendNodeLines(builder, item);
            break;
        case TopDown { item: var item }:
            builder.AppendLine(nameof(TopDown));
            App.Comparison.GraphNodePathText.AppendNodeLines(builder, item);
            break;
        }
        return builder.ToString();
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TopDownDebugView))]
    public class TopDown: GraphNodePath {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<GraphNode> item;
        [DebuggerNonUserCode]
        internal TopDown(ImmutableArray<GraphNode> item) {
            this.item = item;
        }
        [DebuggerNonUserCode]
        public ImmutableArray<GraphNode> Item { get { return this.item; } }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(BottomUpDebugView))]
    public class BottomUp: GraphNodePath {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<GraphNode> item;
        [DebuggerNonUserCode]
        internal BottomUp(ImmutableArray<GraphNode> item) {
            this.item = item;
        }
        [DebuggerNonUserCode]
        public ImmutableArray<GraphNode> Item { get { return this.item; } }
    }

    /// <summary>
    /// The debugger type proxies show only the Item array, while the raw field stays hidden.
    /// </summary>
    internal class TopDownDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TopDown _obj;
        [DebuggerNonUserCode]
        public TopDownDebugView(TopDown obj) {
            _obj = obj;
        }
        [DebuggerNonUserCode]
        public ImmutableArray<GraphNode> Item { get { return _obj.item; } }
    }

    internal class BottomUpDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BottomUp _obj;
        [DebuggerNonUserCode]
        public BottomUpDebugView(BottomUp obj) {
            _obj = obj;
        }
        [DebuggerNonUserCode]
        public ImmutableArray<GraphNode> Item { get { return _obj.item; } }
    }
}

/// A connection between two nodes —
/// from <c>Parent</c> to <c>Child</c>.
[Serializable]
[DebuggerDisplay("{Parent} › {Child}")]
public readonly struct GraphNodePair : IEquatable<GraphNodePair>, IStructuralEquatable, IComparable<GraphNodePair>, IComparable, IStructuralComparable {
    /// <summary>
    /// The fields are read directly by the comparison and equality members, not through the
    /// properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly GraphNode parent;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly GraphNode child;

    public GraphNodePair(GraphNode parent, GraphNode child) {
        this.parent = parent;
        this.child = child;
    }

    public GraphNode Parent { [DebuggerNonUserCode] get { return this.parent; } }
    public GraphNode Child { [DebuggerNonUserCode] get { return this.child; } }

    public override string ToString() {
        return $"GraphNodePair {{ Parent = {this.Parent}, Child = {this.Child} }}";
    }

    /// <summary>
    /// The order is lexicographic: the child is compared only when the parents compare equal. Any
    /// nonzero parent result is returned unchanged.
    /// </summary>
    public int CompareTo(GraphNodePair obj) {
        int c;
        c = this.parent.CompareTo((object)obj.parent, LanguagePrimitives.GenericComparer);
        if (c < 0) { return c; }
        if (c > 0) { return c; }
        return this.child.CompareTo((object)obj.child, LanguagePrimitives.GenericComparer);
    }

    /// <summary>
    /// Unboxing a null argument throws, because null cannot become this struct.
    /// </summary>
    public int CompareTo(object? obj) { return CompareTo((GraphNodePair)obj!); }

    public int CompareTo(object? obj, IComparer comp) {
        var that = (GraphNodePair)obj!;
        int c;
        c = this.parent.CompareTo((object)that.parent, comp);
        if (c < 0) { return c; }
        if (c > 0) { return c; }
        return this.child.CompareTo((object)that.child, comp);
    }

    /// <summary>
    /// The hash starts at 0, so the first step reduces to the constant plus the child hash. The
    /// parent is then folded over that value, so swapping parent and child generally changes the
    /// hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        int num = 0;
        num = -1640531527 + (this.child.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.parent.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

    /// <summary>
    /// The child is compared only when the parents are equal under the same comparer.
    /// </summary>
    public bool Equals(GraphNodePair obj, IEqualityComparer comp) {
        if (this.parent.Equals(obj.parent, comp)) { return this.child.Equals(obj.child, comp); }
        return false;
    }

    public bool Equals(object? obj, IEqualityComparer comp) {
        return obj is GraphNodePair that && Equals(that, comp);
    }

    /// <summary>
    /// This overload uses each GraphNode's plain Equals, with no comparer.
    /// </summary>
    public bool Equals(GraphNodePair obj) {
        if (this.parent.Equals(obj.parent)) { return this.child.Equals(obj.child); }
        return false;
    }

    public override bool Equals(object? obj) {
        return obj is GraphNodePair that && Equals(that);
    }
}
