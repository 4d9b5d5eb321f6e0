/*
 * Models a page extension's action change as a closed union of three cases, Add, Modify and Move,
 * each a sealed nested class wrapping one typed node. Callers build values through NewAdd,
 * NewModify and NewMove and branch on Tag or the Is properties. Node exposes the wrapped node
 * through its common base, so Identifier, IndexNodeType and Context work for any case. Equality
 * and hashing compare the tag first and then defer to F# generic structural equality on the
 * wrapped item.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot;

/// <summary>A change a page extension makes to the actions of its page.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PageActionChangeIndexNode<c> : IEquatable<PageActionChangeIndexNode<c>>, IStructuralEquatable, IDeclarationIndexNode<c>
{
    /// <summary>
    /// Tag values are fixed per case, and GetHashCode mixes them in, so renumbering a case changes
    /// every hash of that case.
    /// </summary>
    public static class Tags
    {
        public const int Add = 0;
        public const int Modify = 1;
        public const int Move = 2;
    }

    /// <summary>
    /// Internal, so no class outside this assembly can derive from the union and carry a Tag
    /// outside these three constants.
    /// </summary>
    internal PageActionChangeIndexNode() { }

    public abstract int Tag { get; }

    public static PageActionChangeIndexNode<c> NewAdd(AddActionChangeIndexNode<c> item) => new Add(item);
    public bool IsAdd => Tag == Tags.Add;

    public static PageActionChangeIndexNode<c> NewModify(ModifyActionChangeIndexNode<c> item) => new Modify(item);
    public bool IsModify => Tag == Tags.Modify;

    public static PageActionChangeIndexNode<c> NewMove(MoveActionChangeIndexNode<c> item) => new Move(item);
    public bool IsMove => Tag == Tags.Move;

    /// <summary>The wrapped node of whichever case this is.</summary>
    public abstract AbstractDeclarationIndexNode<c> Node { get; }

    /// <summary>
    /// Null yields false; two values match only when their tags agree and ItemEquals finds the
    /// wrapped items equal under comp, so an Add and a Move never compare equal.
    /// </summary>
    public bool Equals(PageActionChangeIndexNode<c> obj, IEqualityComparer comp) =>
        obj is not null && Tag == obj.Tag && ItemEquals(obj, comp);

    internal abstract bool ItemEquals(PageActionChangeIndexNode<c> obj, IEqualityComparer comp);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageActionChangeIndexNode<c> u && Equals(u, comp);

    /// <summary>
    /// Uses F#'s ER comparer, under which NaN compares equal to itself, so this overload stays
    /// reflexive.
    /// </summary>
    public bool Equals(PageActionChangeIndexNode<c> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public sealed override bool Equals(object obj) => obj is PageActionChangeIndexNode<c> u && Equals(u);

    public abstract int GetHashCode(IEqualityComparer comp);

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Identifier, IndexNodeType and Context read the identifier, nodeType and context fields of
    /// Node, so they answer the same way whichever case this is.
    /// </summary>
    public Vallavan.Syntax.Identifier Identifier => Node.identifier;

    public IndexNodeType IndexNodeType => Node.nodeType;

    public FSharpOption<c> Context => Node.context;

    [Serializable]
    public sealed class Add : PageActionChangeIndexNode<c>
    {
        internal readonly AddActionChangeIndexNode<c> item;
        internal Add(AddActionChangeIndexNode<c> item) { this.item = item; }
        public AddActionChangeIndexNode<c> Item => item;
        public override int Tag => Tags.Add;
        public override AbstractDeclarationIndexNode<c> Node => item;
        /// <summary>
        /// The cast holds because Equals calls this only after checking that obj has the same Tag.
        /// </summary>
        internal override bool ItemEquals(PageActionChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Add)obj).item);
        /// <summary>
        /// The hash is the constant plus the item hash plus (Tag &lt;&lt; 6) + (Tag &gt;&gt; 2);
        /// for Add, Tag 0 adds nothing, leaving the constant plus the item hash.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Add << 6) + (Tags.Add >> 2)));
    }

    [Serializable]
    public sealed class Modify : PageActionChangeIndexNode<c>
    {
        internal readonly ModifyActionChangeIndexNode<c> item;
        internal Modify(ModifyActionChangeIndexNode<c> item) { this.item = item; }
        public ModifyActionChangeIndexNode<c> Item => item;
        public override int Tag => Tags.Modify;
        public override AbstractDeclarationIndexNode<c> Node => item;
        internal override bool ItemEquals(PageActionChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Modify)obj).item);
        /// <summary>
        /// For Modify, Tag 1 adds (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0 = 64 to the constant and
        /// the item hash.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Modify << 6) + (Tags.Modify >> 2)));
    }

    [Serializable]
    public sealed class Move : PageActionChangeIndexNode<c>
    {
        internal readonly MoveActionChangeIndexNode<c> item;
        internal Move(MoveActionChangeIndexNode<c> item) { this.item = item; }
        public MoveActionChangeIndexNode<c> Item => item;
        public override int Tag => Tags.Move;
        public override AbstractDeclarationIndexNode<c> Node => item;
        internal override bool ItemEquals(PageActionChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Move)obj).item);
        /// <summary>
        /// For Move, Tag 2 adds (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128 + 0 = 128.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Move << 6) + (Tags.Move >> 2)));
    }

}
