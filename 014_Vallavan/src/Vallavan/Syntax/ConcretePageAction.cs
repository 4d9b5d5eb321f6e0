/*
 * Models a page action as one of seven cases, each a sealed nested subclass that passes a fixed
 * integer tag to the shared base and keeps its data in readonly fields. Callers create values only
 * through the static New* factories, because every constructor is internal, and then branch on
 * Tag, the Is* properties or a type test. Equality is structural: it requires equal tags, casts
 * both sides to the subclass that tag names, and compares each field through a supplied comparer.
 * Hashing mixes the same fields, seeded with the tag. ToString and the debugger view print the
 * value with FSharp.Core's %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A page action.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ConcretePageAction : IEquatable<ConcretePageAction>, IStructuralEquatable
{
    /// <summary>
    /// These numbers must agree with the base(n) argument of each case constructor, the Is* checks
    /// and the UnionCase attribute indices, because Equals and GetHashCode cast to a subclass
    /// according to the tag alone.
    /// </summary>
    public static class Tags
    {
        public const int RealPageAction = 0;
        public const int ActionSeparator = 1;
        public const int PageActionGroup = 2;
        public const int ActionRef = 3;
        public const int CustomAction = 4;
        public const int SystemAction = 5;
        public const int FileUploadAction = 6;
    }

    /// <summary>
    /// Written once by the case constructor and never changed, so a value cannot switch case. It is
    /// hidden from the debugger so that only the public properties show.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    /// <summary>
    /// Internal, so only classes in this assembly can derive, and each nested case passes its own
    /// constant.
    /// </summary>
    internal ConcretePageAction(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// The UnionCase index marks this factory as case 0 for FSharp.Core reflection. The return type
    /// is the base class, so callers keep working with ConcretePageAction.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ConcretePageAction NewRealPageAction(Identifier name, Property properties) => new RealPageAction(name, properties);

    /// <summary>
    /// Each Is* property compares the stored tag with its case's constant, with no type test. For
    /// example, a value from NewActionSeparator has tag 1, so only IsActionSeparator is true for
    /// it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRealPageAction => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ConcretePageAction NewActionSeparator(Identifier name) => new ActionSeparator(name);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsActionSeparator => _tag == 1;

    /// <summary>
    /// A group holds a nested PageAction, so comparing or hashing a group also compares or hashes
    /// everything inside it, through the same comparer.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ConcretePageAction NewPageActionGroup(Identifier name, Property properties, PageAction actions) => new PageActionGroup(name, properties, actions);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionGroup => _tag == 2;

    /// <summary>
    /// An action reference carries two identifiers, its own name and the action it points to. Both
    /// take part in equality and hashing.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ConcretePageAction NewActionRef(Identifier name, Identifier action, Property properties) => new ActionRef(name, action, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsActionRef => _tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static ConcretePageAction NewCustomAction(Identifier name, Property properties) => new CustomAction(name, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCustomAction => _tag == 4;

    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static ConcretePageAction NewSystemAction(Identifier name, Property properties) => new SystemAction(name, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSystemAction => _tag == 5;

    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static ConcretePageAction NewFileUploadAction(Identifier name, Property properties) => new FileUploadAction(name, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFileUploadAction => _tag == 6;

    /// <summary>
    /// Case 0. Each Field attribute gives a pair (case, position), here (0,0) for Name and (0,1)
    /// for Properties. The positions follow constructor parameter order so that reflection can
    /// rebuild the case.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class RealPageAction : ConcretePageAction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal RealPageAction(Identifier name, Property properties) : base(0)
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
    /// Case 1 is the only action without a Properties field, so its equality and hash use the name
    /// alone.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ActionSeparator : ConcretePageAction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;

        internal ActionSeparator(Identifier name) : base(1)
        {
            this.name = name;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Identifier Name => name;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PageActionGroup : ConcretePageAction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageAction actions;

        internal PageActionGroup(Identifier name, Property properties, PageAction actions) : base(2)
        {
            this.name = name;
            this.properties = properties;
            this.actions = actions;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public Property Properties => properties;

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public PageAction Actions => actions;
    }

    /// <summary>
    /// The field order name, action, properties sets the Field attribute positions and the order in
    /// which Equals tests the fields.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ActionRef : ConcretePageAction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier action;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal ActionRef(Identifier name, Identifier action, Property properties) : base(3)
        {
            this.name = name;
            this.action = action;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public Identifier Action => action;

        [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
        public Property Properties => properties;
    }

    /// <summary>
    /// CustomAction, SystemAction and FileUploadAction have the same fields as RealPageAction. Two
    /// of them with equal name and properties but different cases are still unequal, because the
    /// tags differ.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class CustomAction : ConcretePageAction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal CustomAction(Identifier name, Property properties) : base(4)
        {
            this.name = name;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public Property Properties => properties;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class SystemAction : ConcretePageAction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal SystemAction(Identifier name, Property properties) : base(5)
        {
            this.name = name;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
        public Property Properties => properties;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FileUploadAction : ConcretePageAction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal FileUploadAction(Identifier name, Property properties) : base(6)
        {
            this.name = name;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
        public Property Properties => properties;
    }

    /// <summary>
    /// Returns false at once if obj is null or its tag differs. Otherwise it casts both sides to
    /// the case's subclass and tests the fields left to right with &amp;&amp;, stopping at the
    /// first mismatch. For example, two ActionRef values with equal names but different action
    /// identifiers fail on the second test, and their properties are never compared.
    /// </summary>
    public bool Equals(ConcretePageAction obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // This test must come before the switch, because the casts below assume that obj is the
        // same case as this.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (RealPageAction)this;
                var b = (RealPageAction)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            case 1:
            {
                var a = (ActionSeparator)this;
                var b = (ActionSeparator)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name);
            }
            case 2:
            {
                var a = (PageActionGroup)this;
                var b = (PageActionGroup)obj;
                // The nested actions are compared last, so groups that differ in name or
                // properties never walk their child actions.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PageAction>(comp, a.actions, b.actions);
            }
            case 3:
            {
                var a = (ActionRef)this;
                var b = (ActionRef)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.action, b.action) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            case 4:
            {
                var a = (CustomAction)this;
                var b = (CustomAction)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            case 5:
            {
                var a = (SystemAction)this;
                var b = (SystemAction)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            case 6:
            {
                var a = (FileUploadAction)this;
                var b = (FileUploadAction)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            // Reached only for a tag outside 0–6. In that case matching tags alone decide
            // equality.
            default:
                return true;
        }
    }

    /// <summary>
    /// Supplies FSharp.Core's generic equality comparer, so the nested fields are compared by their
    /// own structural equality.
    /// </summary>
    public bool Equals(ConcretePageAction obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Returns false, rather than throwing, for null or for any object that is not a
    /// ConcretePageAction.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is ConcretePageAction o && Equals(o, comp);

    /// <summary>
    /// Sealed, so no case can override it. It uses the same comparer as GetHashCode(), which keeps
    /// equal values hashing alike.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is ConcretePageAction o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the tag, then folds in the fields from last to first. Each step computes
    /// constant + (fieldHash + ((num &lt;&lt; 6) + (num &gt;&gt; 2))). For an ActionSeparator the
    /// seed is 1, so (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0 = 64, and the result is the constant
    /// plus the name hash plus 64. Any field hashed here must also be compared in Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (RealPageAction)this;
                num = 0;
                // num >> 2 is an arithmetic shift, so a negative running value stays negative, for
                // example -8 >> 2 = -2.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (ActionSeparator)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (PageActionGroup)this;
                num = 2;
                // Hashing a group hashes its whole nested action tree, so the cost grows with the
                // group's size.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<PageAction>(comp, a.actions) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (ActionRef)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.action) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (CustomAction)this;
                // The seed is the case's tag, so a CustomAction and a SystemAction with identical
                // fields still start from different values (4 and 5).
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (SystemAction)this;
                num = 5;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 6:
            {
                var a = (FileUploadAction)this;
                num = 6;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same comparer as the overridden Equals, so dictionaries and sets see consistent
    /// equality and hash results.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Backs the DebuggerDisplay attribute on this type and on every case class. The nq option
    /// shows the text without surrounding quotes, and the format string differs from the one
    /// ToString uses.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcretePageAction, string>>(new PrintfFormat<FSharpFunc<ConcretePageAction, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Formats the whole value, including nested actions and properties, through FSharp.Core's %A
    /// printing, so the output grows with the depth of nested groups.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcretePageAction, string>>(new PrintfFormat<FSharpFunc<ConcretePageAction, string>, Unit, string, string, ConcretePageAction>("%+A")).Invoke(this);
    }
}
