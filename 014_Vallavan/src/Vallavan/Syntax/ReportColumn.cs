/*
 * Immutable record for one report column: its identifier, the expression it takes its value from,
 * that expression's position, its properties and the column's own positions. Equality and hashing
 * cover all five fields, so two columns that differ only in where they appear in the source are
 * unequal. ToString and the debugger view print the record through F# structured formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A report column: name, source expression, properties.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class ReportColumn : IEquatable<ReportColumn>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Identifier identifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Expression sourceExpression;
    /// <summary>
    /// The position of the source expression is kept apart from the column's positions, and both
    /// count in equality and hashing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Position sourcePosition;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Property properties;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImmutableArray<Position> positions;

    /// <summary>
    /// The arguments are stored as given, with no checks, and the fields can't change afterwards.
    /// </summary>
    public ReportColumn(Identifier identifier, Expression sourceExpression, Position sourcePosition, Property properties, ImmutableArray<Position> positions)
    {
        this.identifier = identifier;
        this.sourceExpression = sourceExpression;
        this.sourcePosition = sourcePosition;
        this.properties = properties;
        this.positions = positions;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Identifier => identifier;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Expression SourceExpression => sourceExpression;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public Position SourcePosition => sourcePosition;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public Property Properties => properties;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public ImmutableArray<Position> Positions => positions;

    public bool Equals(ReportColumn obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Fields are compared in declaration order, and && stops at the first mismatch, so later
        // fields are skipped once an earlier one differs. The comparer is passed down so nested
        // values use the same rules. A new field must be added both here and in GetHashCode.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, identifier, obj.identifier) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, sourceExpression, obj.sourceExpression) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Position>(comp, sourcePosition, obj.sourcePosition) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, properties, obj.properties) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions, obj.positions);
    }

    public bool Equals(ReportColumn obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportColumn o && Equals(o, comp);

    public override bool Equals(object obj) => obj is ReportColumn o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // The hash folds the fields in reverse order, positions first and identifier last. Each
        // step adds the field hash and (num << 6) + (num >> 2) of the running value to
        // -1640531527. On the first step num is 0, so num becomes -1640531527 plus the hash of
        // positions. Reordering these lines changes the hash values but not equality.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, properties) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Position>(comp, sourcePosition) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, sourceExpression) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, identifier) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// The parameterless overload uses the F# generic equality comparer, as Equals(ReportColumn)
    /// does, so equal columns hash alike.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses "%+0.8A" and ToString uses "%+A", so their texts may differ.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportColumn, string>>(new PrintfFormat<FSharpFunc<ReportColumn, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportColumn, string>>(new PrintfFormat<FSharpFunc<ReportColumn, string>, Unit, string, string, ReportColumn>("%+A")).Invoke(this);
    }
}
