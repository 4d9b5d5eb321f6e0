/*
 * Supplies hashing and equality for the eleven GitRef cases handled here, plus two helpers that
 * return file sequences. Hashing and both equality methods switch on the case type and pass the
 * single item that case holds to F# generic hashing or equality. Two values are therefore equal
 * only when both the case and the item match. HashWithComparer also mixes a per-case tag into the
 * item hash through Combine. The file helpers share no state with the comparison methods.
 */
using System.Collections;
using System.Collections.Generic;
using FileQueries;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Comparisons;

internal static class GitRefHelpers
{
    /// <summary>
    /// Adds a fixed offset, the item hash, the tag shifted left by 6 and the tag shifted right by
    /// 2. For example, tag 1 with hash 0 gives -1640531527 + 0 + 64 + 0 = -1640531463, while tag 0
    /// with hash 0 gives -1640531527.
    /// </summary>
    private static int Combine(int tag, int hash) => -1640531527 + (hash + ((tag << 6) + (tag >> 2)));

    /// <summary>
    /// Each arm hashes the item with the given comparer and combines it with its own tag, from 0 to
    /// 10. Equal items in different cases therefore still get different hashes; for example, Branch
    /// and Commit differ by 128. A null matches no arm, so the switch expression throws.
    /// </summary>
    internal static int HashWithComparer(IEqualityComparer comp, GitRef @this, Unit unitVar) => @this switch
    {
        GitRef.Repository repository => Combine(0, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, repository.item)),
        GitRef.Branch branch => Combine(1, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, branch.item)),
        GitRef.Branches branches => Combine(2, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, branches.item)),
        GitRef.Commit commit => Combine(3, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, commit.item)),
        GitRef.Commits commits => Combine(4, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, commits.item)),
        GitRef.Stash stash => Combine(5, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, stash.item)),
        GitRef.Stashes stashes => Combine(6, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, stashes.item)),
        GitRef.Worktree worktree => Combine(7, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, worktree.item)),
        GitRef.Worktrees worktrees => Combine(8, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, worktrees.item)),
        GitRef.Tree tree => Combine(9, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tree.item)),
        GitRef.TreeEntry treeEntry => Combine(10, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, treeEntry.item)),
    };

    /// <summary>
    /// Only a pair of the same case reaches F# generic equality, which receives both items and the
    /// comparer. A pair of different cases, or a null, matches no arm and the switch expression
    /// throws.
    /// </summary>
    internal static bool EqualWithComparer(GitRef @this, GitRef obj, IEqualityComparer comp, Unit unitVar) => (@this, obj) switch
    {
        (GitRef.Repository a, GitRef.Repository b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.Branch a, GitRef.Branch b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.Branches a, GitRef.Branches b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.Commit a, GitRef.Commit b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.Commits a, GitRef.Commits b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.Stash a, GitRef.Stash b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.Stashes a, GitRef.Stashes b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.Worktree a, GitRef.Worktree b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.Worktrees a, GitRef.Worktrees b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.Tree a, GitRef.Tree b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
        (GitRef.TreeEntry a, GitRef.TreeEntry b) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a.item, b.item),
    };

    internal static IEnumerable<FileName> EnumerateFilesRecursive(PathRecursionDepth recursion, IFileProvider self, IEnumerable<FileName> top)
    {
        // For example, tag 0 with item 0 returns top itself, while tag 0 with item 2, or any tag-1
        // value, gets a new RecursiveFileEnumerator.
        if (recursion.Tag != 1 && recursion.item == 0u)
        {
            return top;
        }
        return new RecursiveFileEnumerator(recursion, self, top, null, null, null, null, 0, default(FileName));
    }

    /// <summary>
    /// Builds the enumerator from the path and the ref, with no check of either argument here.
    /// </summary>
    internal static IEnumerable<FileName> ListRefFiles(FilePath localPath, GitRef localRef)
    {
        return new RefFileEnumerator(localPath, localRef, null, 0, default(FileName));
    }

    /// <summary>
    /// Matches case by case like EqualWithComparer but takes no comparer. The items go to the ER
    /// form of F# generic equality, and a mismatched or null pair again matches no arm.
    /// </summary>
    internal static bool Equal(GitRef @this, GitRef obj, Unit unitVar) => (@this, obj) switch
    {
        (GitRef.Repository a, GitRef.Repository b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.Branch a, GitRef.Branch b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.Branches a, GitRef.Branches b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.Commit a, GitRef.Commit b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.Commits a, GitRef.Commits b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.Stash a, GitRef.Stash b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.Stashes a, GitRef.Stashes b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.Worktree a, GitRef.Worktree b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.Worktrees a, GitRef.Worktrees b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.Tree a, GitRef.Tree b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
        (GitRef.TreeEntry a, GitRef.TreeEntry b) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(a.item, b.item),
    };
}
