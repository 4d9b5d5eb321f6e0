/*
 * Represents one view change of a page extension as a closed set of three cases, Add, Modify and
 * Move, each wrapping its own index node. Callers build a case with the New factories and test it
 * with Tag or the Is properties. They reach the wrapped data through Node, Context or Identifier,
 * whose switch treats every case other than Modify and Move as Add. Equality and hashing look at
 * the tag first and only then at the wrapped item.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot;

/// <summary>A change a page extension makes to the views of its page.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PageViewChangeIndexNode<c> : IEquatable<PageViewChangeIndexNode<c>>, IStructuralEquatable, IIndexNode<c>
{
    /// <summary>
    /// These numbers also feed each case's hash, so renumbering a case changes every hash it
    /// produces.
    /// </summary>
    public static class Tags
    {
        public const int Add = 0;
        public const int Modify = 1;
        public const int Move = 2;
    }

    /// <summary>
    /// Being internal, this constructor keeps code outside this assembly from adding cases, and
    /// Tag, Node and the Identifier switch rely on there being exactly these three.
    /// </summary>
    internal PageViewChangeIndexNode() { }

    public abstract int Tag { get; }

    public static PageViewChangeIndexNode<c> NewAdd(AddViewChangeIndexNode<c> item) => new Add(item);
    public bool IsAdd => Tag == Tags.Add;

    public static PageViewChangeIndexNode<c> NewModify(ModifyViewChangeIndexNode<c> item) => new Modify(item);
    public bool IsModify => Tag == Tags.Modify;

    public static PageViewChangeIndexNode<c> NewMove(MoveViewChangeIndexNode<c> item) => new Move(item);
    public bool IsMove => Tag == Tags.Move;

    /// <summary>The wrapped node of whichever case this is.</summary>
    public abstract IIndexNode<c> Node { get; }

    /// <summary>
    /// The tag check runs before ItemEquals, which is what lets each case cast obj to its own type
    /// safely. A null change, or one with a different tag, is simply unequal.
    /// </summary>
    public bool Equals(PageViewChangeIndexNode<c> obj, IEqualityComparer comp) =>
        obj is not null && Tag == obj.Tag && ItemEquals(obj, comp);

    internal abstract bool ItemEquals(PageViewChangeIndexNode<c> obj, IEqualityComparer comp);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageViewChangeIndexNode<c> u && Equals(u, comp);

    /// <summary>
    /// Uses the ER comparer, under which F# treats NaN as equal to itself, so plain equality stays
    /// reflexive.
    /// </summary>
    public bool Equals(PageViewChangeIndexNode<c> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public sealed override bool Equals(object obj) => obj is PageViewChangeIndexNode<c> u && Equals(u);

    public abstract int GetHashCode(IEqualityComparer comp);

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>Modify always names its view; Add and Move name their anchor, which may be absent.</summary>
    public FSharpOption<Vallavan.Syntax.Identifier> Identifier => this switch
    {
        Modify m => FSharpOption<Vallavan.Syntax.Identifier>.Some(m.item.identifier),
        Move m => m.item.identifierOpt,
        _ => ((Add)this).item.identifierOpt,
    };

    /// <summary>
    /// Reads the context from the wrapped node, so a change never holds a context of its own.
    /// </summary>
    public FSharpOption<c> Context => Node.Context;

    [Serializable]
    public sealed class Add : PageViewChangeIndexNode<c>
    {
        internal readonly AddViewChangeIndexNode<c> item;
        internal Add(AddViewChangeIndexNode<c> item) { this.item = item; }
        public AddViewChangeIndexNode<c> Item => item;
        public override int Tag => Tags.Add;
        public override IIndexNode<c> Node => item;
        /// <summary>
        /// This cast holds only because Equals has already matched the tags.
        /// </summary>
        internal override bool ItemEquals(PageViewChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Add)obj).item);
        /// <summary>
        /// The result is a fixed constant plus the item hash plus (Tag &lt;&lt; 6) + (Tag &gt;&gt;
        /// 2). For Add that tag term is 0, so the hash is the constant plus the item hash.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Add << 6) + (Tags.Add >> 2)));
    }

    [Serializable]
    public sealed class Modify : PageViewChangeIndexNode<c>
    {
        internal readonly ModifyViewChangeIndexNode<c> item;
        internal Modify(ModifyViewChangeIndexNode<c> item) { this.item = item; }
        public ModifyViewChangeIndexNode<c> Item => item;
        public override int Tag => Tags.Modify;
        public override IIndexNode<c> Node => item;
        internal override bool ItemEquals(PageViewChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Modify)obj).item);
        /// <summary>
        /// With Tag 1 the tag term is 64 + 0 = 64, which keeps a Modify apart from an Add wrapping
        /// an item with the same hash.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Modify << 6) + (Tags.Modify >> 2)));
    }

    [Serializable]
    public sealed class Move : PageViewChangeIndexNode<c>
    {
        internal readonly MoveViewChangeIndexNode<c> item;
        internal Move(MoveViewChangeIndexNode<c> item) { this.item = item; }
        public MoveViewChangeIndexNode<c> Item => item;
        public override int Tag => Tags.Move;
        public override IIndexNode<c> Node => item;
        internal override bool ItemEquals(PageViewChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Move)obj).item);
        /// <summary>
        /// With Tag 2 the tag term is 128 + 0 = 128.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Move << 6) + (Tags.Move >> 2)));
    }

}
