using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// An xmlport node: table, text or field element, text or field attribute.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class AbstractXmlPortNode : IEquatable<AbstractXmlPortNode>, IStructuralEquatable
{
    public static class Tags
    {
        public const int TableElement = 0;
        public const int TextElement = 1;
        public const int FieldElement = 2;
        public const int TextAttribute = 3;
        public const int FieldAttribute = 4;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    internal AbstractXmlPortNode(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AbstractXmlPortNode NewTableElement(ValueTuple<Identifier, ObjectReference, XmlPortNode, Property> item) => new TableElement(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTableElement => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AbstractXmlPortNode NewTextElement(ValueTuple<Identifier, XmlPortNode, Property> item) => new TextElement(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTextElement => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AbstractXmlPortNode NewFieldElement(Identifier item1, Expression item2, Position item3, XmlPortNode item4, Property item5) => new FieldElement(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldElement => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static AbstractXmlPortNode NewTextAttribute(ValueTuple<Identifier, Property> item) => new TextAttribute(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTextAttribute => _tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static AbstractXmlPortNode NewFieldAttribute(Identifier item1, Expression item2, Position item3, Property item4) => new FieldAttribute(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldAttribute => _tag == 4;

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TableElement : AbstractXmlPortNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, ObjectReference, XmlPortNode, Property> item;

        internal TableElement(ValueTuple<Identifier, ObjectReference, XmlPortNode, Property> item) : base(0)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ValueTuple<Identifier, ObjectReference, XmlPortNode, Property> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TextElement : AbstractXmlPortNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, XmlPortNode, Property> item;

        internal TextElement(ValueTuple<Identifier, XmlPortNode, Property> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Identifier, XmlPortNode, Property> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldElement : AbstractXmlPortNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Position item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly XmlPortNode item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item5;

        internal FieldElement(Identifier item1, Expression item2, Position item3, XmlPortNode item4, Property item5) : base(2)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Identifier Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public Expression Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public Position Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public XmlPortNode Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 2, 4)]
        public Property Item5 => item5;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class TextAttribute : AbstractXmlPortNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Property> item;

        internal TextAttribute(ValueTuple<Identifier, Property> item) : base(3)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public ValueTuple<Identifier, Property> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldAttribute : AbstractXmlPortNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Position item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item4;

        internal FieldAttribute(Identifier item1, Expression item2, Position item3, Property item4) : base(4)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public Identifier Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public Expression Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
        public Position Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 4, 3)]
        public Property Item4 => item4;
    }

    public bool Equals(AbstractXmlPortNode obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (TableElement)this;
                var b = (TableElement)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, ObjectReference, XmlPortNode, Property>>(comp, a.item, b.item);
            }
            case 1:
            {
                var a = (TextElement)this;
                var b = (TextElement)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, XmlPortNode, Property>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (FieldElement)this;
                var b = (FieldElement)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Position>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<XmlPortNode>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item5, b.item5);
            }
            case 3:
            {
                var a = (TextAttribute)this;
                var b = (TextAttribute)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Property>>(comp, a.item, b.item);
            }
            case 4:
            {
                var a = (FieldAttribute)this;
                var b = (FieldAttribute)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Position>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item4, b.item4);
            }
            default:
                return true;
        }
    }

    public bool Equals(AbstractXmlPortNode obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is AbstractXmlPortNode o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is AbstractXmlPortNode o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (TableElement)this;
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, ObjectReference, XmlPortNode, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (TextElement)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, XmlPortNode, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (FieldElement)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<XmlPortNode>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Position>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (TextAttribute)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (FieldAttribute)this;
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Position>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item1) + ((num << 6) + (num >> 2)));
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
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbstractXmlPortNode, string>>(new PrintfFormat<FSharpFunc<AbstractXmlPortNode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbstractXmlPortNode, string>>(new PrintfFormat<FSharpFunc<AbstractXmlPortNode, string>, Unit, string, string, AbstractXmlPortNode>("%+A")).Invoke(this);
    }
}
