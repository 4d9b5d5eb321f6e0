/*
 * Represents an xmlport node as one of five cases: table element, text element, field element,
 * text attribute and field attribute. Each is a nested sealed class tagged through the base
 * constructor. Three cases keep their parts in a single ValueTuple. FieldElement and
 * FieldAttribute keep separate named fields, including an Expression and the Position it came
 * from. Equality first checks the tag, then compares the case's parts. Hashing mixes the tag with
 * each part's hash in a fixed order. XmlPortCombiners mirrors these cases, one callback per case.
 */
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
    /// <summary>
    /// These constants must match the numbers passed to base() by each case and tested by the Is
    /// properties. TableElement is 0, and the count rises up to FieldAttribute at 4.
    /// </summary>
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


    /// <summary>
    /// The constructor is internal, so outside the assembly nodes come only from the New factory
    /// methods.
    /// </summary>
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

    /// <summary>
    /// Unlike the tuple cases, this factory takes five separate parameters. The constructor stores
    /// them in the same order and exposes them as named properties.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AbstractXmlPortNode NewFieldElement(Identifier name, Expression sourceExpression, Position sourcePosition, XmlPortNode children, Property properties) => new FieldElement(name, sourceExpression, sourcePosition, children, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldElement => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static AbstractXmlPortNode NewTextAttribute(ValueTuple<Identifier, Property> item) => new TextAttribute(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTextAttribute => _tag == 3;

    /// <summary>
    /// Like FieldElement but with no children: a name, a source expression, its position and its
    /// properties.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static AbstractXmlPortNode NewFieldAttribute(Identifier name, Expression sourceExpression, Position sourcePosition, Property properties) => new FieldAttribute(name, sourceExpression, sourcePosition, properties);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldAttribute => _tag == 4;

    /// <summary>
    /// The parts stay together in one readonly tuple that is exposed as Item.
    /// </summary>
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

    /// <summary>
    /// Each part lives in its own readonly field, set once by the constructor. The
    /// CompilationMapping indexes 0 to 4 on the properties record the order of the parts.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldElement : AbstractXmlPortNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression sourceExpression;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Position sourcePosition;
        /// <summary>
        /// The children are typed as XmlPortNode rather than AbstractXmlPortNode, the same as in
        /// TableElement and TextElement.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly XmlPortNode children;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal FieldElement(Identifier name, Expression sourceExpression, Position sourcePosition, XmlPortNode children, Property properties) : base(2)
        {
            this.name = name;
            this.sourceExpression = sourceExpression;
            this.sourcePosition = sourcePosition;
            this.children = children;
            this.properties = properties;
        }

        /// <summary>
        /// The first number is the case tag (2) and the second is the position of the part within
        /// the case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public Expression SourceExpression => sourceExpression;

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public Position SourcePosition => sourcePosition;

        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public XmlPortNode Children => children;

        [CompilationMapping(SourceConstructFlags.Field, 2, 4)]
        public Property Properties => properties;
    }

    /// <summary>
    /// Stores its name and properties as one tuple.
    /// </summary>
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

    /// <summary>
    /// Keeps four separate readonly fields, in the same order as NewFieldAttribute's parameters.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldAttribute : AbstractXmlPortNode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression sourceExpression;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Position sourcePosition;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property properties;

        internal FieldAttribute(Identifier name, Expression sourceExpression, Position sourcePosition, Property properties) : base(4)
        {
            this.name = name;
            this.sourceExpression = sourceExpression;
            this.sourcePosition = sourcePosition;
            this.properties = properties;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public Identifier Name => name;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public Expression SourceExpression => sourceExpression;

        [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
        public Position SourcePosition => sourcePosition;

        [CompilationMapping(SourceConstructFlags.Field, 4, 3)]
        public Property Properties => properties;
    }

    /// <summary>
    /// Returns false for null or for a differing tag, so different cases never compare equal. After
    /// that, a matching tag means the same nested class, so the casts hold.
    /// </summary>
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
                // Compares the parts in declaration order with &&, stopping at the first unequal
                // one. For example, a different name ends the comparison before the expressions
                // are compared.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.sourceExpression, b.sourceExpression) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Position>(comp, a.sourcePosition, b.sourcePosition) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<XmlPortNode>(comp, a.children, b.children) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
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
                // Follows the same short-circuit order as FieldElement, with no children to
                // compare.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.name, b.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.sourceExpression, b.sourceExpression) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Position>(comp, a.sourcePosition, b.sourcePosition) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.properties, b.properties);
            }
            default:
                return true;
        }
    }

    /// <summary>
    /// Uses the F# generic equality comparer, the same one used by Equals(object) and
    /// GetHashCode().
    /// </summary>
    public bool Equals(AbstractXmlPortNode obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Anything that is not an AbstractXmlPortNode, including null, compares unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is AbstractXmlPortNode o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is AbstractXmlPortNode o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the tag. Each step then sets num = -1640531527 + partHash + (num &lt;&lt; 6)
    /// + (num &gt;&gt; 2), so every earlier value feeds into the next one.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (TableElement)this;
                num = 0;
                // For tag 0, the seed contributes nothing: (0 << 6) + (0 >> 2) = 0. The result is
                // -1640531527 plus the tuple hash, and in the default unchecked context it wraps
                // on overflow.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, ObjectReference, XmlPortNode, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (TextElement)this;
                num = 1;
                // For tag 1, the shift term is (1 << 6) + (1 >> 2) = 64, so the result is
                // -1640531527 + h + 64.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, XmlPortNode, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (FieldElement)this;
                num = 2;
                // Folds in the parts in reverse declaration order: properties, children, position,
                // expression, then name. The seed is 2, so the first shift term is 128 + 0 = 128.
                // Reordering these steps changes every hash value, though equality is unaffected.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<XmlPortNode>(comp, a.children) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Position>(comp, a.sourcePosition) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.sourceExpression) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (TextAttribute)this;
                num = 3;
                // For tag 3, the shift term is (3 << 6) + (3 >> 2) = 192 + 0 = 192.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (FieldAttribute)this;
                num = 4;
                // The seed is 4, so the first shift term is 256 + 1 = 257. After that, position,
                // expression and name are folded in the same reverse order as in FieldElement.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Position>(comp, a.sourcePosition) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.sourceExpression) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.name) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Sealed so that hashing stays tied to the Equals override above.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Called through the DebuggerDisplay attribute, where nq shows the text without quotes. It
    /// formats the node with F# %+0.8A.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbstractXmlPortNode, string>>(new PrintfFormat<FSharpFunc<AbstractXmlPortNode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the node with the F# %A formatter, showing its case and parts.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbstractXmlPortNode, string>>(new PrintfFormat<FSharpFunc<AbstractXmlPortNode, string>, Unit, string, string, AbstractXmlPortNode>("%+A")).Invoke(this);
    }
}
