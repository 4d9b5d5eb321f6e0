/*
 * Wraps the root of a DataSetChange tree in a single-case F# union shape, giving a report
 * extension's change list a type of its own. Equality, hashing and printing all pass through to
 * the wrapped tree, so two wrappers are equal exactly when their trees have the same shape and
 * contents.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The dataset section of a report extension.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class DataSetChanges : IEquatable<DataSetChanges>, IStructuralEquatable
{
    public static class Tags
    {
        public const int DataSetChanges = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly DataSetChange item;

    internal DataSetChanges(DataSetChange item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DataSetChanges NewDataSetChanges(DataSetChange item) => new DataSetChanges(item);

    /// <summary>
    /// Always 0, as there is a single case.
    /// </summary>
    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public DataSetChange Item => item;

    public bool Equals(DataSetChanges obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Delegates to the tree's own structural equality, so the positions inside every leaf take
        // part in the comparison.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DataSetChange>(comp, item, obj.item);
    }

    public bool Equals(DataSetChanges obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is DataSetChanges o && Equals(o, comp);

    public override bool Equals(object obj) => obj is DataSetChanges o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // num starts at 0, so the shift terms vanish and the hash is the constant plus the tree's
        // hash; a wrapped empty tree hashes to the constant itself, because the empty case hashes
        // to 0.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DataSetChange>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DataSetChanges, string>>(new PrintfFormat<FSharpFunc<DataSetChanges, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DataSetChanges, string>>(new PrintfFormat<FSharpFunc<DataSetChanges, string>, Unit, string, string, DataSetChanges>("%+A")).Invoke(this);
    }
}
