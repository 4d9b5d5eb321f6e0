/*
 * Models a page extension's control change as a closed union of three cases, Add, Modify and Move,
 * each a sealed nested class holding one typed node. NewAdd, NewModify and NewMove build values,
 * and Tag or the Is properties tell callers which case they hold. Node returns the wrapped node
 * through its shared declaration base, which backs Identifier, IndexNodeType and Context for every
 * case. Two values are equal only when they share a tag and their items are structurally equal,
 * and the hash combines the item hash with a tag-based offset.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot;

/// <summary>A change a page extension makes to the controls of its page.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PageControlChangeIndexNode<c> : IEquatable<PageControlChangeIndexNode<c>>, IStructuralEquatable, IDeclarationIndexNode<c>
{
    /// <summary>
    /// These numbers feed both Tag and the hash offset, so changing one changes equality checks and
    /// every hash of that case.
    /// </summary>
    public static class Tags
    {
        public const int Add = 0;
        public const int Modify = 1;
        public const int Move = 2;
    }

    /// <summary>
    /// Internal, so only this assembly can define cases and no foreign subclass can report an
    /// unexpected Tag.
    /// </summary>
    internal PageControlChangeIndexNode() { }

    public abstract int Tag { get; }

    public static PageControlChangeIndexNode<c> NewAdd(AddControlChangeIndexNode<c> item) => new Add(item);
    public bool IsAdd => Tag == Tags.Add;

    public static PageControlChangeIndexNode<c> NewModify(ModifyControlChangeIndexNode<c> item) => new Modify(item);
    public bool IsModify => Tag == Tags.Modify;

    public static PageControlChangeIndexNode<c> NewMove(MoveControlChangeIndexNode<c> item) => new Move(item);
    public bool IsMove => Tag == Tags.Move;

    /// <summary>The wrapped node of whichever case this is.</summary>
    public abstract AbstractDeclarationIndexNode<c> Node { get; }

    /// <summary>
    /// A null argument gives false; a mismatched tag returns false before ItemEquals runs, so its
    /// cast never sees a different case.
    /// </summary>
    public bool Equals(PageControlChangeIndexNode<c> obj, IEqualityComparer comp) =>
        obj is not null && Tag == obj.Tag && ItemEquals(obj, comp);

    internal abstract bool ItemEquals(PageControlChangeIndexNode<c> obj, IEqualityComparer comp);

    /// <summary>
    /// Anything that is not a control change, including null, compares unequal without an
    /// exception.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is PageControlChangeIndexNode<c> u && Equals(u, comp);

    /// <summary>
    /// Passes F#'s ER comparer, which treats NaN as equal to itself, so equality stays reflexive.
    /// </summary>
    public bool Equals(PageControlChangeIndexNode<c> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public sealed override bool Equals(object obj) => obj is PageControlChangeIndexNode<c> u && Equals(u);

    public abstract int GetHashCode(IEqualityComparer comp);

    /// <summary>
    /// Sealed and routed through F#'s GenericEqualityComparer, so each case only decides how to
    /// hash its item.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Identifier, IndexNodeType and Context all come from the identifier, nodeType and context
    /// fields of Node, whatever the case.
    /// </summary>
    public Vallavan.Syntax.Identifier Identifier => Node.identifier;

    public IndexNodeType IndexNodeType => Node.nodeType;

    public FSharpOption<c> Context => Node.context;

    [Serializable]
    public sealed class Add : PageControlChangeIndexNode<c>
    {
        internal readonly AddControlChangeIndexNode<c> item;
        internal Add(AddControlChangeIndexNode<c> item) { this.item = item; }
        public AddControlChangeIndexNode<c> Item => item;
        public override int Tag => Tags.Add;
        public override AbstractDeclarationIndexNode<c> Node => item;
        /// <summary>
        /// Casting obj to Add is valid only because Equals has already confirmed matching tags.
        /// </summary>
        internal override bool ItemEquals(PageControlChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Add)obj).item);
        /// <summary>
        /// Add, Tag 0: (0 &lt;&lt; 6) + (0 &gt;&gt; 2) = 0, so the hash is just the constant plus
        /// the item hash.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Add << 6) + (Tags.Add >> 2)));
    }

    [Serializable]
    public sealed class Modify : PageControlChangeIndexNode<c>
    {
        internal readonly ModifyControlChangeIndexNode<c> item;
        internal Modify(ModifyControlChangeIndexNode<c> item) { this.item = item; }
        public ModifyControlChangeIndexNode<c> Item => item;
        public override int Tag => Tags.Modify;
        public override AbstractDeclarationIndexNode<c> Node => item;
        internal override bool ItemEquals(PageControlChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Modify)obj).item);
        /// <summary>
        /// Modify, Tag 1: 64 + 0 = 64 is added, so a Modify and an Add with equally hashed items
        /// still hash differently.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Modify << 6) + (Tags.Modify >> 2)));
    }

    [Serializable]
    public sealed class Move : PageControlChangeIndexNode<c>
    {
        internal readonly MoveControlChangeIndexNode<c> item;
        internal Move(MoveControlChangeIndexNode<c> item) { this.item = item; }
        public MoveControlChangeIndexNode<c> Item => item;
        public override int Tag => Tags.Move;
        public override AbstractDeclarationIndexNode<c> Node => item;
        internal override bool ItemEquals(PageControlChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Move)obj).item);
        /// <summary>
        /// Move, Tag 2: (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128 + 0 = 128 is added.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Move << 6) + (Tags.Move >> 2)));
    }

}
