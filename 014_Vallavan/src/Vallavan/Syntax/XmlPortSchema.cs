/*
 * Wraps an xmlport's schema as a single-case F# union whose one value pairs the root XmlPortNode
 * with its source positions. Because there is only one case, the class is sealed, Tag is always 0,
 * and neither Equals nor GetHashCode needs a tag check. Equality and hashing defer to F#
 * structural comparison of the pair, so schemas with equal node trees and positions are equal even
 * as separate instances.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The schema section of an xmlport.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class XmlPortSchema : IEquatable<XmlPortSchema>, IStructuralEquatable
{
    public static class Tags
    {
        public const int XmlPortSchema = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<XmlPortNode, ImmutableArray<Position>> item;

    /// <summary>
    /// Internal, so code outside the assembly builds a schema through NewXmlPortSchema.
    /// </summary>
    internal XmlPortSchema(ValueTuple<XmlPortNode, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static XmlPortSchema NewXmlPortSchema(ValueTuple<XmlPortNode, ImmutableArray<Position>> item) => new XmlPortSchema(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<XmlPortNode, ImmutableArray<Position>> Item => item;

    public bool Equals(XmlPortSchema obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // With one case only, the payload comparison alone decides; the root node is compared
        // through XmlPortNode's own Equals.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<XmlPortNode, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(XmlPortSchema obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is XmlPortSchema o && Equals(o, comp);

    public override bool Equals(object obj) => obj is XmlPortSchema o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // num starts at 0, so the mix term (0 << 6) + (0 >> 2) is 0 and the hash is -1640531527 +
        // hash(item).
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<XmlPortNode, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<XmlPortSchema, string>>(new PrintfFormat<FSharpFunc<XmlPortSchema, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<XmlPortSchema, string>>(new PrintfFormat<FSharpFunc<XmlPortSchema, string>, Unit, string, string, XmlPortSchema>("%+A")).Invoke(this);
    }
}
