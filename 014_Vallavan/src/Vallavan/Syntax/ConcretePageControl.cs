/*
 * Models a page control as one of seven tagged cases, each a sealed nested subclass with readonly
 * fields, built only through the static New* factories because all constructors are internal. A
 * group control nests both further PageControl values and a PageAction, so a control value forms a
 * tree that also reaches into the page action union. Equals requires equal tags, casts both sides
 * to the tag's subclass and compares fields in declaration order through a supplied comparer.
 * GetHashCode folds the same fields in reverse order, seeded with the tag. ToString and the
 * debugger display print the tree with FSharp.Core's %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A page control.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ConcretePageControl : IEquatable<ConcretePageControl>, IStructuralEquatable
{
    /// <summary>
    /// These numbers form a contract shared by the subclass base(n) calls, the Is* properties, the
    /// UnionCase indices and the switch cases in Equals and GetHashCode. Renumbering one without
    /// the others makes the casts in those switches fail.
    /// </summary>
    public static class Tags
    {
        public const int LabelControl = 0;
        public const int FieldControl = 1;
        public const int ChartPartControl = 2;
        public const int SystemPartControl = 3;
        public const int PagePart = 4;
        public const int UserControl = 5;
        public const int PageGroupControl = 6;
    }

    /// <summary>
    /// Readonly and set only through the case constructor, so a control never changes case after it
    /// is created. It is hidden in the debugger so that only the named properties appear.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    /// <summary>
    /// Internal, so code outside this assembly cannot add cases or pick a tag.
    /// </summary>
    internal ConcretePageControl(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Public read access to the case number, meant to be matched against the Tags constants.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// The UnionCase attribute registers this factory as case 0 for FSharp.Core reflection. The
    /// result is typed as the base class.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ConcretePageControl NewLabelControl(Identifier name, Property properties) => new LabelControl(name, properties);

    /// <summary>
    /// True only for values created through NewLabelControl, since that is the only path that
    /// stores tag 0.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLabelControl => _tag == 0;

    /// <summary>
    /// The only case that records a Position for its expression. Because the position takes part in
    /// equality and hashing, two field controls with the same name, expression and properties but
    /// different positions are unequal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ConcretePageControl NewFieldControl(Identifier name, Expression expression, Property properties, Position expressionPosition) => new FieldControl(name, expression, properties, expressionPosition);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldControl => _tag == 1;

    /// <summary>
    /// Chart part and system part controls carry a second Identifier naming the part type. It is
    /// compared right after the name.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ConcretePageControl NewChartPartControl(Identifier name, Identifier chartPartType, Property properties) => new ChartPartControl(name, chartPartType, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsChartPartControl => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ConcretePageControl NewSystemPartControl(Identifier name, Identifier systemPartType, Property properties) => new SystemPartControl(name, systemPartType, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSystemPartControl => _tag == 3;

    /// <summary>
    /// PagePart and UserControl hold an ObjectReference alongside the name. It sits between name
    /// and properties in both the constructor and the comparison order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static ConcretePageControl NewPagePart(Identifier name, ObjectReference part, Property properties) => new PagePart(name, part, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPagePart => _tag == 4;

    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static ConcretePageControl NewUserControl(Identifier name, ObjectReference control, Property properties) => new UserControl(name, control, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUserControl => _tag == 5;

    /// <summary>
    /// The group case has the most fields, five. Its kind comes first, so Equals checks the kind
    /// before anything else.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static ConcretePageControl NewPageGroupControl(PageGroupKind kind, Identifier name, Property properties, PageControl controls, PageAction actions) => new PageGroupControl(kind, name, properties, controls, actions);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageGroupControl => _tag == 6;

    /// <summary>
    /// Case 0. The Field attribute pairs (0,0) and (0,1) tie Name and Properties to this case and
    /// to constructor parameter order for FSharp.Core reflection.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class LabelControl : ConcretePageControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal LabelControl(Identifier name, Property properties) : base(0)
        {
            this.name = name;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        public Property Properties => properties;
    }

    /// <summary>
    /// Case 1. Its fields are compared in the order name, expression, properties,
    /// expressionPosition, which is also the constructor order.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldControl : ConcretePageControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression expression;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Position expressionPosition;

        /// <summary>
        /// Passes tag 1, which the FieldControl casts in Equals and GetHashCode depend on.
        /// </summary>
        internal FieldControl(Identifier name, Expression expression, Property properties, Position expressionPosition) : base(1)
        {
            this.name = name;
            this.expression = expression;
            this.properties = properties;
            this.expressionPosition = expressionPosition;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public Expression Expression => expression;

        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        public Property Properties => properties;

        [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
        public Position ExpressionPosition => expressionPosition;
    }

    /// <summary>
    /// Case 2. It differs from SystemPartControl only by tag, so a chart part and a system part
    /// with the same three values are unequal.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ChartPartControl : ConcretePageControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier chartPartType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal ChartPartControl(Identifier name, Identifier chartPartType, Property properties) : base(2)
        {
            this.name = name;
            this.chartPartType = chartPartType;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public Identifier ChartPartType => chartPartType;

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public Property Properties => properties;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class SystemPartControl : ConcretePageControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier systemPartType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal SystemPartControl(Identifier name, Identifier systemPartType, Property properties) : base(3)
        {
            this.name = name;
            this.systemPartType = systemPartType;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public Identifier SystemPartType => systemPartType;

        [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
        public Property Properties => properties;
    }

    /// <summary>
    /// Case 4, with Field pairs (4,0) to (4,2). UserControl below has the same layout under tag 5.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PagePart : ConcretePageControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference part;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal PagePart(Identifier name, ObjectReference part, Property properties) : base(4)
        {
            this.name = name;
            this.part = part;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public ObjectReference Part => part;

        [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
        public Property Properties => properties;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class UserControl : ConcretePageControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference control;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal UserControl(Identifier name, ObjectReference control, Property properties) : base(5)
        {
            this.name = name;
            this.control = control;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        public ObjectReference Control => control;

        [CompilationMapping(SourceConstructFlags.Field, 5, 2)]
        public Property Properties => properties;
    }

    /// <summary>
    /// Case 6. It nests child controls and actions, making it the recursive case, and so the
    /// costliest to compare, hash or print.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PageGroupControl : ConcretePageControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageGroupKind kind;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageControl controls;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageAction actions;

        /// <summary>
        /// Tag 6 matches Tags.PageGroupControl and the case-6 branches of Equals and GetHashCode.
        /// </summary>
        internal PageGroupControl(PageGroupKind kind, Identifier name, Property properties, PageControl controls, PageAction actions) : base(6)
        {
            this.kind = kind;
            this.name = name;
            this.properties = properties;
            this.controls = controls;
            this.actions = actions;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public PageGroupKind Kind => kind;

        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 6, 2)]
        public Property Properties => properties;

        [CompilationMapping(SourceConstructFlags.Field, 6, 3)]
        public PageControl Controls => controls;

        [CompilationMapping(SourceConstructFlags.Field, 6, 4)]
        public PageAction Actions => actions;
    }

    /// <summary>
    /// Returns false for null or a different case before any cast. Within a case, it tests the
    /// fields in declaration order and stops at the first difference. For example, two group
    /// controls of different kinds stop at the kind check without descending into their child
    /// controls or actions.
    /// </summary>
    public bool Equals(ConcretePageControl obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Must stay ahead of the switch, because every cast below assumes that obj has the same
        // subclass as this.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (LabelControl)this;
                var b = (LabelControl)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            case 1:
            {
                var a = (FieldControl)this;
                var b = (FieldControl)obj;
                // The position is tested last, so it matters only once name, expression and
                // properties already match.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.expression, b.expression) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Position>(comp, a.expressionPosition, b.expressionPosition);
            }
            case 2:
            {
                var a = (ChartPartControl)this;
                var b = (ChartPartControl)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.chartPartType, b.chartPartType) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            case 3:
            {
                var a = (SystemPartControl)this;
                var b = (SystemPartControl)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.systemPartType, b.systemPartType) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            case 4:
            {
                var a = (PagePart)this;
                var b = (PagePart)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, a.part, b.part) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            case 5:
            {
                var a = (UserControl)this;
                var b = (UserControl)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, a.control, b.control) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            case 6:
            {
                var a = (PageGroupControl)this;
                var b = (PageGroupControl)obj;
                // Kind, name and properties are compared before the nested controls and actions.
                // Because && short-circuits, a mismatch near the top never walks the subtrees.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PageGroupKind>(comp, a.kind, b.kind) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PageControl>(comp, a.controls, b.controls) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PageAction>(comp, a.actions, b.actions);
            }
            // Any tag outside 0–6 has no fields to compare here, so matching tags are enough.
            default:
                return true;
        }
    }

    /// <summary>
    /// Uses FSharp.Core's generic equality comparer, so nested fields are compared by their own
    /// structural equality.
    /// </summary>
    public bool Equals(ConcretePageControl obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Returns false, rather than throwing, for null or for an object that is not a
    /// ConcretePageControl.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is ConcretePageControl o && Equals(o, comp);

    /// <summary>
    /// Sealed, so no case can replace it. It shares its comparer with GetHashCode() so that equal
    /// controls always hash alike.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is ConcretePageControl o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the tag and mixes fields from last to first, each round computing constant +
    /// (fieldHash + ((num &lt;&lt; 6) + (num &gt;&gt; 2))). For a FieldControl the seed is 1, so 64
    /// + 0 = 64 is added before the expressionPosition hash. The properties, expression and name
    /// hashes then follow, each mixed with the new num. A field hashed here but not compared in
    /// Equals would let equal controls hash differently.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (LabelControl)this;
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (FieldControl)this;
                num = 1;
                // Including the position in the hash matches its role in Equals, so moving a field
                // control's expression changes its hash.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Position>(comp, a.expressionPosition) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.expression) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (ChartPartControl)this;
                // For the three-field cases the seed is the tag itself. For example, a
                // ChartPartControl starts at 2, adding (2 << 6) + (2 >> 2) = 128 + 0 = 128 before
                // the properties hash.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.chartPartType) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (SystemPartControl)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.systemPartType) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (PagePart)this;
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, a.part) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (UserControl)this;
                num = 5;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, a.control) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 6:
            {
                var a = (PageGroupControl)this;
                // For a group the seed 6 contributes (6 << 6) + (6 >> 2) = 384 + 1 = 385 before
                // the actions hash is added. The child controls and actions are hashed in full, so
                // the cost grows with the size of the subtree.
                num = 6;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<PageAction>(comp, a.actions) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<PageControl>(comp, a.controls) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                // The kind is mixed in last, so it has the least shifting applied of the five
                // fields.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<PageGroupKind>(comp, a.kind) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Matches the Equals default: a tag outside 0–6 hashes to the tag itself.
                return _tag;
        }
    }

    /// <summary>
    /// Sealed and tied to the same comparer as Equals(object), so hash-based collections see
    /// consistent results.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Called by the DebuggerDisplay attribute on this type and on each case class. The nq option
    /// drops the surrounding quotes, and the format string differs from ToString's.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcretePageControl, string>>(new PrintfFormat<FSharpFunc<ConcretePageControl, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the whole control tree, including nested controls, actions and properties, through
    /// FSharp.Core's %A formatting, so output length grows with the depth of nested groups.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcretePageControl, string>>(new PrintfFormat<FSharpFunc<ConcretePageControl, string>, Unit, string, string, ConcretePageControl>("%+A")).Invoke(this);
    }
}
