/*
 * Wraps every kind of page control, from layout areas and groups to fields, labels, parts and user
 * controls, in one closed union of eight cases so control trees can mix them in one list. Each
 * sealed nested case keeps a single typed node: NewX creates it, IsX and Tag identify it, and Item
 * returns it typed. Node returns the same item as the common control base, which is how
 * Identifier, IndexNodeType and Context work without a switch. Kind reports the runtime case class
 * name, so renaming a nested case renames its Kind. Equality checks the tag before the wrapped
 * item, and hashing adds a tag-derived offset.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot;

/// <summary>A page control of any kind.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PageControlIndexNode<c> : IEquatable<PageControlIndexNode<c>>, IStructuralEquatable, IDeclarationIndexNode<c>
{
    /// <summary>
    /// Constants 0 to 7 give each case its Tag and hash offset; they must stay distinct, because
    /// ItemEquals casts on the strength of a matching tag.
    /// </summary>
    public static class Tags
    {
        public const int Area = 0;
        public const int Group = 1;
        public const int Field = 2;
        public const int Label = 3;
        public const int PagePart = 4;
        public const int SystemPart = 5;
        public const int ChartPart = 6;
        public const int UserControl = 7;
    }

    /// <summary>
    /// Internal, keeping the case list closed to this assembly so outside code cannot add a ninth
    /// Tag.
    /// </summary>
    internal PageControlIndexNode() { }

    public abstract int Tag { get; }

    public static PageControlIndexNode<c> NewArea(PageControlAreaIndexNode<c> item) => new Area(item);
    public bool IsArea => Tag == Tags.Area;

    public static PageControlIndexNode<c> NewGroup(PageGroupControlIndexNode<c> item) => new Group(item);
    public bool IsGroup => Tag == Tags.Group;

    public static PageControlIndexNode<c> NewField(FieldControlIndexNode<c> item) => new Field(item);
    public bool IsField => Tag == Tags.Field;

    public static PageControlIndexNode<c> NewLabel(LabelControlIndexNode<c> item) => new Label(item);
    public bool IsLabel => Tag == Tags.Label;

    public static PageControlIndexNode<c> NewPagePart(PagePartControlIndexNode<c> item) => new PagePart(item);
    public bool IsPagePart => Tag == Tags.PagePart;

    public static PageControlIndexNode<c> NewSystemPart(SystemPartControlIndexNode<c> item) => new SystemPart(item);
    public bool IsSystemPart => Tag == Tags.SystemPart;

    public static PageControlIndexNode<c> NewChartPart(ChartPartControlIndexNode<c> item) => new ChartPart(item);
    public bool IsChartPart => Tag == Tags.ChartPart;

    public static PageControlIndexNode<c> NewUserControl(PageUserControlIndexNode<c> item) => new UserControl(item);
    public bool IsUserControl => Tag == Tags.UserControl;

    /// <summary>The wrapped node of whichever case this is.</summary>
    public abstract AbstractPageControlIndexNode<c> Node { get; }

    /// <summary>
    /// Null and mismatched cases return false first; only same-case values reach ItemEquals, so a
    /// Field never equals a Label even if their nodes compare equal.
    /// </summary>
    public bool Equals(PageControlIndexNode<c> obj, IEqualityComparer comp) =>
        obj is not null && Tag == obj.Tag && ItemEquals(obj, comp);

    internal abstract bool ItemEquals(PageControlIndexNode<c> obj, IEqualityComparer comp);

    /// <summary>
    /// Any non-control object, including null, simply gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is PageControlIndexNode<c> u && Equals(u, comp);

    /// <summary>
    /// Uses F#'s ER comparer, which counts NaN as equal to itself, so a value always equals itself.
    /// </summary>
    public bool Equals(PageControlIndexNode<c> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    /// <summary>
    /// Sealed, so object equality always follows the tag-then-item rule via the ER-comparer
    /// overload.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is PageControlIndexNode<c> u && Equals(u);

    public abstract int GetHashCode(IEqualityComparer comp);

    /// <summary>
    /// Sealed, handing F#'s GenericEqualityComparer to the per-case hash so all cases hash the same
    /// way.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Identifier, IndexNodeType and Context read the identifier, nodeType and context fields
    /// through Node, so they work for every case.
    /// </summary>
    public Vallavan.Syntax.Identifier Identifier => Node.identifier;

    public IndexNodeType IndexNodeType => Node.nodeType;

    public FSharpOption<c> Context => Node.context;

    /// <summary>The case name: Area, Group, Field, Label, PagePart, SystemPart, ChartPart or UserControl.</summary>
    public string Kind => GetType().Name;

    [Serializable]
    public sealed class Area : PageControlIndexNode<c>
    {
        /// <summary>
        /// Readonly, so the wrapped area is fixed once the case is built; Item and Node both return
        /// it.
        /// </summary>
        internal readonly PageControlAreaIndexNode<c> item;
        internal Area(PageControlAreaIndexNode<c> item) { this.item = item; }
        public PageControlAreaIndexNode<c> Item => item;
        public override int Tag => Tags.Area;
        public override AbstractPageControlIndexNode<c> Node => item;
        /// <summary>
        /// The cast to Area is valid because Equals calls this only after both tags match.
        /// </summary>
        internal override bool ItemEquals(PageControlIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Area)obj).item);
        /// <summary>
        /// Area, Tag 0: (0 &lt;&lt; 6) + (0 &gt;&gt; 2) = 0, so the hash is the constant plus the
        /// item hash.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Area << 6) + (Tags.Area >> 2)));
    }

    [Serializable]
    public sealed class Group : PageControlIndexNode<c>
    {
        internal readonly PageGroupControlIndexNode<c> item;
        internal Group(PageGroupControlIndexNode<c> item) { this.item = item; }
        public PageGroupControlIndexNode<c> Item => item;
        public override int Tag => Tags.Group;
        public override AbstractPageControlIndexNode<c> Node => item;
        internal override bool ItemEquals(PageControlIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Group)obj).item);
        /// <summary>
        /// Group, Tag 1: 64 + 0 = 64 is added.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Group << 6) + (Tags.Group >> 2)));
    }

    [Serializable]
    public sealed class Field : PageControlIndexNode<c>
    {
        internal readonly FieldControlIndexNode<c> item;
        internal Field(FieldControlIndexNode<c> item) { this.item = item; }
        public FieldControlIndexNode<c> Item => item;
        public override int Tag => Tags.Field;
        public override AbstractPageControlIndexNode<c> Node => item;
        internal override bool ItemEquals(PageControlIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Field)obj).item);
        /// <summary>
        /// Field, Tag 2: (2 &lt;&lt; 6) + (2 &gt;&gt; 2) = 128 + 0 = 128 is added.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Field << 6) + (Tags.Field >> 2)));
    }

    [Serializable]
    public sealed class Label : PageControlIndexNode<c>
    {
        internal readonly LabelControlIndexNode<c> item;
        internal Label(LabelControlIndexNode<c> item) { this.item = item; }
        public LabelControlIndexNode<c> Item => item;
        public override int Tag => Tags.Label;
        public override AbstractPageControlIndexNode<c> Node => item;
        internal override bool ItemEquals(PageControlIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((Label)obj).item);
        /// <summary>
        /// Label, Tag 3: 192 + 0 = 192 is added.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.Label << 6) + (Tags.Label >> 2)));
    }

    [Serializable]
    public sealed class PagePart : PageControlIndexNode<c>
    {
        internal readonly PagePartControlIndexNode<c> item;
        internal PagePart(PagePartControlIndexNode<c> item) { this.item = item; }
        public PagePartControlIndexNode<c> Item => item;
        public override int Tag => Tags.PagePart;
        public override AbstractPageControlIndexNode<c> Node => item;
        internal override bool ItemEquals(PageControlIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((PagePart)obj).item);
        /// <summary>
        /// PagePart, Tag 4: 4 &lt;&lt; 6 = 256 and 4 &gt;&gt; 2 = 1, giving 257; from this tag on
        /// the right shift adds 1.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.PagePart << 6) + (Tags.PagePart >> 2)));
    }

    [Serializable]
    public sealed class SystemPart : PageControlIndexNode<c>
    {
        internal readonly SystemPartControlIndexNode<c> item;
        internal SystemPart(SystemPartControlIndexNode<c> item) { this.item = item; }
        public SystemPartControlIndexNode<c> Item => item;
        public override int Tag => Tags.SystemPart;
        public override AbstractPageControlIndexNode<c> Node => item;
        internal override bool ItemEquals(PageControlIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((SystemPart)obj).item);
        /// <summary>
        /// SystemPart, Tag 5: 320 + 1 = 321.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.SystemPart << 6) + (Tags.SystemPart >> 2)));
    }

    [Serializable]
    public sealed class ChartPart : PageControlIndexNode<c>
    {
        internal readonly ChartPartControlIndexNode<c> item;
        internal ChartPart(ChartPartControlIndexNode<c> item) { this.item = item; }
        public ChartPartControlIndexNode<c> Item => item;
        public override int Tag => Tags.ChartPart;
        public override AbstractPageControlIndexNode<c> Node => item;
        internal override bool ItemEquals(PageControlIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((ChartPart)obj).item);
        /// <summary>
        /// ChartPart, Tag 6: 384 + 1 = 385.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.ChartPart << 6) + (Tags.ChartPart >> 2)));
    }

    [Serializable]
    public sealed class UserControl : PageControlIndexNode<c>
    {
        internal readonly PageUserControlIndexNode<c> item;
        internal UserControl(PageUserControlIndexNode<c> item) { this.item = item; }
        public PageUserControlIndexNode<c> Item => item;
        public override int Tag => Tags.UserControl;
        public override AbstractPageControlIndexNode<c> Node => item;
        internal override bool ItemEquals(PageControlIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((UserControl)obj).item);
        /// <summary>
        /// UserControl, Tag 7: 448 + 1 = 449, the largest offset among the control cases.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.UserControl << 6) + (Tags.UserControl >> 2)));
    }

}
