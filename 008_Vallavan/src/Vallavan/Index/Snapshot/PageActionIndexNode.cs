/*
 * Wraps every kind of page action in one closed union of eight cases, from areas and groups down
 * to separators and system actions, so an FSharpList of actions can hold any of them. Each sealed
 * nested case stores one typed node: NewX builds it, IsX and Tag identify it, and Item hands back
 * the typed node. Node returns the same item through the shared container base, which lets
 * Identifier, IndexNodeType and Context work without switching on the case. Equality and hashing
 * follow the tag-then-item pattern: tags must match before the wrapped items are compared or
 * hashed.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot;

/// <summary>A page action of any kind.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PageActionIndexNode<c> : IEquatable<PageActionIndexNode<c>>, IStructuralEquatable, IDeclarationIndexNode<c>
{
    /// <summary>
    /// Each constant is both the case's Tag and the input to its hash offset; the values 0 to 7
    /// must stay distinct, because Equals relies on the tag to make the cast in ItemEquals valid.
    /// </summary>
    public static class Tags
    {
        public const int Area = 0;
        public const int Group = 1;
        public const int Action = 2;
        public const int Separator = 3;
        public const int ActionRef = 4;
        public const int CustomAction = 5;
        public const int FileUploadAction = 6;
        public const int SystemAction = 7;
    }

    /// <summary>
    /// Internal, so outside code cannot add cases, and Tag is one of these eight constants for any
    /// case declared here.
    /// </summary>
    internal PageActionIndexNode() { }

    public abstract int Tag { get; }

    public static PageActionIndexNode<c> NewArea(PageActionAreaIndexNode<c> item) => new Area(item);
    public bool IsArea => Tag == Tags.Area;

    public static PageActionIndexNode<c> NewGroup(PageActionGroupIndexNode<c> item) => new Group(item);
    public bool IsGroup => Tag == Tags.Group;

    public static PageActionIndexNode<c> NewAction(PageRealActionIndexNode<c> item) => new Action(item);
    public bool IsAction => Tag == Tags.Action;

    public static PageActionIndexNode<c> NewSeparator(PageActionSeparatorIndexNode<c> item) => new Separator(item);
    public bool IsSeparator => Tag == Tags.Separator;

    public static PageActionIndexNode<c> NewActionRef(ActionRefIndexNode<c> item) => new ActionRef(item);
    public bool IsActionRef => Tag == Tags.ActionRef;

    public static PageActionIndexNode<c> NewCustomAction(CustomActionIndexNode<c> item) => new CustomAction(item);
    public bool IsCustomAction => Tag == Tags.CustomAction;

    public static PageActionIndexNode<c> NewFileUploadAction(FileUploadActionIndexNode<c> item) => new FileUploadAction(item);
    public bool IsFileUploadAction => Tag == Tags.FileUploadAction;

    public static PageActionIndexNode<c> NewSystemAction(SystemActionIndexNode<c> item) => new SystemAction(item);
    public bool IsSystemAction => Tag == Tags.SystemAction;

    /// <summary>The wrapped node of whichever case this is.</summary>
    public abstract AbstractPageActionContainerIndexNode<c> Node { get; }

    /// <summary>
    /// Returns false for null or a different case, then compares wrapped items with comp, so two
    /// Group values wrapping equal groups are equal even when they are distinct instances.
    /// </summary>
    public bool Equals(PageActionIndexNode<c> obj, IEqualityComparer comp) =>
        obj is not null && Tag == obj.Tag && ItemEquals(obj, comp);

    internal abstract bool ItemEquals(PageActionIndexNode<c> obj, IEqualityComparer comp);

    /// <summary>
    /// Objects of any other type, including null, give false instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is PageActionIndexNode<c> u && Equals(u, comp);

    public bool Equals(PageActionIndexNode<c> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    /// <summary>
    /// Sealed, so no case can replace the tag-then-item rule for object equality; it defers to the
    /// ER-comparer overload.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is PageActionIndexNode<c> u && Equals(u);

    public abstract int GetHashCode(IEqualityComparer comp);

    /// <summary>
    /// Sealed for the same reason; each case supplies only the comparer-taking overload, and this
    /// one passes F#'s GenericEqualityComparer.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Identifier, IndexNodeType and Context all go through Node, so they read the wrapped
    /// container's identifier, nodeType and context fields for every case.
    /// </summary>
    public Vallavan.Syntax.Identifier Identifier => Node.identifier;

    public IndexNodeType IndexNodeType => Node.nodeType;

    public FSharpOption<c> Context => Node.context;

    [Serializable]
    public sealed class Area : PageActionIndexNode<c>
    {
        /// <summary>
        /// Readonly, so a case never switches to another node after construction; Item and Node
        /// both return this field.
        /// </summary>
        internal readonly PageActionAreaIndexNode<c> item;
        internal Area(PageActionAreaIndexNode<c> item) { this.item = item; }
        public PageActionAreaIndexNode<c> Item => item;
        public override int Tag => Tags.Area;
        public override AbstractPageActionContainerIndexNode<c> Node => item;
        /// <summary>
        /// The cast to Area holds because Equals reaches this only after both tags match.
        /// </summary>
        internal override bool ItemEquals(PageActionIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Area)obj).item);
        /// <summary>
        /// Area, Tag 0: (0 &lt;&lt; 6) + (0 &gt;&gt; 2) = 0, so only the constant and the item hash
        /// remain.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Area << 6) + (Tags.Area >> 2)));
    }

    [Serializable]
    public sealed class Group : PageActionIndexNode<c>
    {
        internal readonly PageActionGroupIndexNode<c> item;
        internal Group(PageActionGroupIndexNode<c> item) { this.item = item; }
        public PageActionGroupIndexNode<c> Item => item;
        public override int Tag => Tags.Group;
        public override AbstractPageActionContainerIndexNode<c> Node => item;
        internal override bool ItemEquals(PageActionIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Group)obj).item);
        /// <summary>
        /// Group, Tag 1: (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0 = 64 is added to the constant and
        /// the item hash.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Group << 6) + (Tags.Group >> 2)));
    }

    [Serializable]
    public sealed class Action : PageActionIndexNode<c>
    {
        internal readonly PageRealActionIndexNode<c> item;
        internal Action(PageRealActionIndexNode<c> item) { this.item = item; }
        public PageRealActionIndexNode<c> Item => item;
        public override int Tag => Tags.Action;
        /// <summary>
        /// Node is typed as the container base, so a real action is handled as a container here
        /// too.
        /// </summary>
        public override AbstractPageActionContainerIndexNode<c> Node => item;
        internal override bool ItemEquals(PageActionIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Action)obj).item);
        /// <summary>
        /// Action, Tag 2: 128 + 0 = 128.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Action << 6) + (Tags.Action >> 2)));
    }

    [Serializable]
    public sealed class Separator : PageActionIndexNode<c>
    {
        internal readonly PageActionSeparatorIndexNode<c> item;
        internal Separator(PageActionSeparatorIndexNode<c> item) { this.item = item; }
        public PageActionSeparatorIndexNode<c> Item => item;
        public override int Tag => Tags.Separator;
        /// <summary>
        /// A separator also counts as a container; its constructor always gives it empty property,
        /// trigger and action lists.
        /// </summary>
        public override AbstractPageActionContainerIndexNode<c> Node => item;
        internal override bool ItemEquals(PageActionIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Separator)obj).item);
        /// <summary>
        /// Separator, Tag 3: (3 &lt;&lt; 6) + (3 &gt;&gt; 2) = 192 + 0 = 192.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Separator << 6) + (Tags.Separator >> 2)));
    }

    [Serializable]
    public sealed class ActionRef : PageActionIndexNode<c>
    {
        internal readonly ActionRefIndexNode<c> item;
        internal ActionRef(ActionRefIndexNode<c> item) { this.item = item; }
        public ActionRefIndexNode<c> Item => item;
        public override int Tag => Tags.ActionRef;
        public override AbstractPageActionContainerIndexNode<c> Node => item;
        internal override bool ItemEquals(PageActionIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((ActionRef)obj).item);
        /// <summary>
        /// ActionRef, Tag 4: 4 &lt;&lt; 6 = 256 and 4 &gt;&gt; 2 = 1, so 257 is added; from this
        /// tag on the right shift adds 1.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.ActionRef << 6) + (Tags.ActionRef >> 2)));
    }

    [Serializable]
    public sealed class CustomAction : PageActionIndexNode<c>
    {
        internal readonly CustomActionIndexNode<c> item;
        internal CustomAction(CustomActionIndexNode<c> item) { this.item = item; }
        public CustomActionIndexNode<c> Item => item;
        public override int Tag => Tags.CustomAction;
        public override AbstractPageActionContainerIndexNode<c> Node => item;
        internal override bool ItemEquals(PageActionIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((CustomAction)obj).item);
        /// <summary>
        /// CustomAction, Tag 5: 320 + 1 = 321.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.CustomAction << 6) + (Tags.CustomAction >> 2)));
    }

    [Serializable]
    public sealed class FileUploadAction : PageActionIndexNode<c>
    {
        internal readonly FileUploadActionIndexNode<c> item;
        internal FileUploadAction(FileUploadActionIndexNode<c> item) { this.item = item; }
        public FileUploadActionIndexNode<c> Item => item;
        public override int Tag => Tags.FileUploadAction;
        public override AbstractPageActionContainerIndexNode<c> Node => item;
        internal override bool ItemEquals(PageActionIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((FileUploadAction)obj).item);
        /// <summary>
        /// FileUploadAction, Tag 6: 384 + 1 = 385.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.FileUploadAction << 6) + (Tags.FileUploadAction >> 2)));
    }

    [Serializable]
    public sealed class SystemAction : PageActionIndexNode<c>
    {
        internal readonly SystemActionIndexNode<c> item;
        internal SystemAction(SystemActionIndexNode<c> item) { this.item = item; }
        public SystemActionIndexNode<c> Item => item;
        public override int Tag => Tags.SystemAction;
        public override AbstractPageActionContainerIndexNode<c> Node => item;
        internal override bool ItemEquals(PageActionIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((SystemAction)obj).item);
        /// <summary>
        /// SystemAction, Tag 7: 448 + 1 = 449, the largest offset of the eight cases.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.SystemAction << 6) + (Tags.SystemAction >> 2)));
    }

}
