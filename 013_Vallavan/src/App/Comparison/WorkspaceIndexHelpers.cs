/*
 * Supplies structural hashing and two kinds of equality for WorkspaceCodeGraphIndex, covering its
 * guid, id, type, nesting and error maps plus the nested dispatch index. The maps go through F#
 * generic hashing and equality. The dispatch index is handed to its own GetHashCode and Equals, so
 * that type's rules decide its part. The comparer-taking members pass the caller's comparer to
 * every map and to the dispatch index, while the strict equality passes none at any level.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace App.Comparison;

internal static class WorkspaceIndexHelpers
{
    /// <summary>
    /// Folds ten components in the reverse of the equality order, from secondaryErrorMap to
    /// guidMap. From hash 0 the first step is just the constant plus the secondaryErrorMap hash,
    /// and each later step also adds the old value shifted left 6 and right 2.
    /// </summary>
    internal static int GetWorkspaceIndexHashCode(IEqualityComparer comp, WorkspaceCodeGraphIndex index, Unit unitVar)
    {
        var hash = 0;
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.secondaryErrorMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.errorMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.nestedNameMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.nestedIdMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.typeMemberMap) + ((hash << 6) + (hash >> 2)));
        // The dispatch index hashes itself through its comparer-taking GetHashCode, keeping its
        // part in the same mode as the maps.
        hash = -1640531527 + (index.dispatchIndex.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.typeMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.secondaryIdMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.idMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.guidMap) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Stops at the first component that differs, so the guid, id, secondary id and type maps are
    /// checked before the dispatch index.
    /// </summary>
    internal static bool AreWorkspaceIndexesEqual(WorkspaceCodeGraphIndex index, WorkspaceCodeGraphIndex obj, IEqualityComparer comp, Unit unitVar) =>
        HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.guidMap, obj.guidMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.idMap, obj.idMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.secondaryIdMap, obj.secondaryIdMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.typeMap, obj.typeMap)
        && index.dispatchIndex.Equals(obj.dispatchIndex, comp)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.typeMemberMap, obj.typeMemberMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.nestedIdMap, obj.nestedIdMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.nestedNameMap, obj.nestedNameMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.errorMap, obj.errorMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.secondaryErrorMap, obj.secondaryErrorMap);

    /// <summary>
    /// Strict form: the maps use F# equivalence-relation equality, and the dispatch index uses its
    /// parameterless Equals, so no comparer reaches any level.
    /// </summary>
    internal static bool AreWorkspaceIndexesStrictlyEqual(WorkspaceCodeGraphIndex index, WorkspaceCodeGraphIndex obj, Unit unitVar) =>
        HashCompare.GenericEqualityERIntrinsic(index.guidMap, obj.guidMap)
        && HashCompare.GenericEqualityERIntrinsic(index.idMap, obj.idMap)
        && HashCompare.GenericEqualityERIntrinsic(index.secondaryIdMap, obj.secondaryIdMap)
        && HashCompare.GenericEqualityERIntrinsic(index.typeMap, obj.typeMap)
        && index.dispatchIndex.Equals(obj.dispatchIndex)
        && HashCompare.GenericEqualityERIntrinsic(index.typeMemberMap, obj.typeMemberMap)
        && HashCompare.GenericEqualityERIntrinsic(index.nestedIdMap, obj.nestedIdMap)
        && HashCompare.GenericEqualityERIntrinsic(index.nestedNameMap, obj.nestedNameMap)
        && HashCompare.GenericEqualityERIntrinsic(index.errorMap, obj.errorMap)
        && HashCompare.GenericEqualityERIntrinsic(index.secondaryErrorMap, obj.secondaryErrorMap);
}
