/*
 * Immutable record for one report data item: its identifier, the table it reads, its nested
 * elements, its properties and its positions. Equality and hashing cover all five fields, so the
 * same data item recorded at different positions is unequal. ToString and the debugger view print
 * the record through F# structured formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A report data item: name, table, nested columns and data items, properties.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class ReportDataItem : IEquatable<ReportDataItem>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Identifier identifier;
    /// <summary>
    /// The table is held as an ObjectReference and is compared with the same comparer as the other
    /// fields.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ObjectReference table;
    /// <summary>
    /// The nested columns and data items are held in one ReportDataItemElement value, so equality
    /// here goes down into that whole subtree.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ReportDataItemElement elements;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Property properties;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImmutableArray<Position> positions;

    /// <summary>
    /// The arguments are stored as given, with no checks, and the fields can't change afterwards.
    /// </summary>
    public ReportDataItem(Identifier identifier, ObjectReference table, ReportDataItemElement elements, Property properties, ImmutableArray<Position> positions)
    {
        this.identifier = identifier;
        this.table = table;
        this.elements = elements;
        this.properties = properties;
        this.positions = positions;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Identifier => identifier;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public ObjectReference Table => table;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public ReportDataItemElement Elements => elements;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public Property Properties => properties;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public ImmutableArray<Position> Positions => positions;

    public bool Equals(ReportDataItem obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Fields are compared in declaration order, and && stops at the first mismatch. With a
        // large elements subtree, a cheap difference in identifier or table avoids comparing the
        // elements at all. The comparer is passed down so nested values use the same rules.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, identifier, obj.identifier) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectReference>(comp, table, obj.table) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportDataItemElement>(comp, elements, obj.elements) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, properties, obj.properties) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions, obj.positions);
    }

    public bool Equals(ReportDataItem obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportDataItem o && Equals(o, comp);

    public override bool Equals(object obj) => obj is ReportDataItem o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // The hash folds the fields in reverse order, positions first and identifier last. Each
        // step adds the field hash and (num << 6) + (num >> 2) of the running value to
        // -1640531527. On the first step num is 0, so num becomes -1640531527 plus the hash of
        // positions. A new field must be added both here and in Equals so that equal items still
        // hash alike.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, properties) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ReportDataItemElement>(comp, elements) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectReference>(comp, table) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, identifier) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// The parameterless overload uses the F# generic equality comparer, as Equals(ReportDataItem)
    /// does.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses "%+0.8A" and ToString uses "%+A", so their texts may differ.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportDataItem, string>>(new PrintfFormat<FSharpFunc<ReportDataItem, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportDataItem, string>>(new PrintfFormat<FSharpFunc<ReportDataItem, string>, Unit, string, string, ReportDataItem>("%+A")).Invoke(this);
    }
}
