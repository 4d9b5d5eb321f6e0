using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A view change: add views, modify a view, or move views.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ConcreteViewChange : IEquatable<ConcreteViewChange>, IStructuralEquatable
{
    public static class Tags
    {
        public const int Add = 0;
        public const int Modify = 1;
        public const int Move = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    internal ConcreteViewChange(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ConcreteViewChange NewAdd(Positioning item1, FSharpOption<Identifier> item2, FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> item3, Identifier item4) => new Add(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAdd => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ConcreteViewChange NewModify(Identifier item1, Property item2) => new Modify(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsModify => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ConcreteViewChange NewMove(Positioning item1, FSharpOption<Identifier> item2, FSharpList<Identifier> item3, Identifier item4) => new Move(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMove => _tag == 2;

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Add : ConcreteViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Positioning item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Identifier> item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item4;

        internal Add(Positioning item1, FSharpOption<Identifier> item2, FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> item3, Identifier item4) : base(0)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Positioning Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        public FSharpOption<Identifier> Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
        public FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 0, 3)]
        public Identifier Item4 => item4;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Modify : ConcreteViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item2;

        internal Modify(Identifier item1, Property item2) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Identifier Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public Property Item2 => item2;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Move : ConcreteViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Positioning item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Identifier> item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Identifier> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item4;

        internal Move(Positioning item1, FSharpOption<Identifier> item2, FSharpList<Identifier> item3, Identifier item4) : base(2)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Positioning Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public FSharpOption<Identifier> Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public FSharpList<Identifier> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public Identifier Item4 => item4;
    }

    public bool Equals(ConcreteViewChange obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (Add)this;
                var b = (Add)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Positioning>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item4, b.item4);
            }
            case 1:
            {
                var a = (Modify)this;
                var b = (Modify)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item2, b.item2);
            }
            case 2:
            {
                var a = (Move)this;
                var b = (Move)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Positioning>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Identifier>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item4, b.item4);
            }
            default:
                return true;
        }
    }

    public bool Equals(ConcreteViewChange obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ConcreteViewChange o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ConcreteViewChange o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (Add)this;
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Positioning>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (Modify)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (Move)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Identifier>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Positioning>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcreteViewChange, string>>(new PrintfFormat<FSharpFunc<ConcreteViewChange, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcreteViewChange, string>>(new PrintfFormat<FSharpFunc<ConcreteViewChange, string>, Unit, string, string, ConcreteViewChange>("%+A")).Invoke(this);
    }
}
