using System.Collections.Generic;
using System.Linq;

namespace Vallavan.FileSystem
{
    public static partial class Typex_IFileProvider
    {
        /// <summary>The provider with the other laid over it: a name the other has is served by the other.</summary>
        public static IFileProvider Combine(this IFileProvider provider, IFileProvider overlay) => OverlaidWith(provider, overlay);

        /// <summary>The paths of the files under the path, to the given depth, that match the pattern.</summary>
        public static IEnumerable<FilePath> GetFilesRecursive(this IFileProvider provider, FilePath path, PathRecursionDepth recursion, FilePathPattern pattern) =>
            provider.List(path, recursion).Where(name => name.IsFile && name.Path.Matches(pattern)).Select(name => name.Path);
    }
}
