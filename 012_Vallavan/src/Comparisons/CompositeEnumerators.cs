namespace Comparisons;

using System.Collections.Generic;
using Vallavan.FileSystem;

/// <summary>
/// Enumerators that walk several combined sources as one.
/// </summary>
internal static class CompositeEnumerators {
    /// <summary>
    ///   Returns the entire contents of the combined file system.
    /// </summary>
    internal static IEnumerable<FileName> EnumerateUniqueFiles(CompositeFileProvider @this, PathComparison comparison, HashSet<FileName>? unique, FilePath path, PathRecursionDepth depth) => new FileQueries.ClosureHolder.UniqueFileNameSequence(@this, comparison, unique, path, depth, null, null, null, null, null, null, null, 0, default(FileName));
}
