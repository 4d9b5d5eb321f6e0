/*
 * Constructors for two lazy sequences over a CompositeFileProvider. Each takes every value its
 * enumeration needs, plus an enumeration state and a current item. The first yields file names. It
 * holds the comparison, the unique set of names, the path and depth, the set of unique directories
 * at that depth and the provider in use. It also holds the enumerator for the provider loop and
 * the enumerators for the nested path and name loops. The second yields the providers for a file
 * name in proximity order and needs only one enumerator.
 */
namespace FileQueries {
  internal static partial class ClosureHolder {
    internal sealed partial class UniqueFileNameSequence {
      internal UniqueFileNameSequence(global::Vallavan.FileSystem.CompositeFileProvider @this, global::Vallavan.FileSystem.PathComparison comparison, global::System.Collections.Generic.HashSet<global::Vallavan.FileSystem.FileName> unique, global::Vallavan.FileSystem.FilePath path, global::Vallavan.FileSystem.PathRecursionDepth depth, global::System.Collections.Generic.HashSet<global::Vallavan.FileSystem.FilePath> uniqueDirectoriesAtDepth, global::Vallavan.FileSystem.IFileProvider provider, global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.IFileProvider> @enum, global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FilePath> enum0, global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FilePath> enum1, global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FilePath> enum2, global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FileName> enum3, int state, global::Vallavan.FileSystem.FileName current) {
        this.@this = @this;
        this.comparison = comparison;
        this.unique = unique;
        this.path = path;
        this.depth = depth;
        this.uniqueDirectoriesAtDepth = uniqueDirectoriesAtDepth;
        this.provider = provider;
        this.@enum = @enum;
        this.enum0 = enum0;
        this.enum1 = enum1;
        this.enum2 = enum2;
        this.enum3 = enum3;
        // state records where the enumeration stands, and current holds the item it yields.
        this.state = state;
        this.current = current;
      }
    }
  }
}
namespace FileQueries {
  internal static partial class ClosureHolder {
    internal sealed partial class ProximitySortedProvidersSequence {
      internal ProximitySortedProvidersSequence(global::Vallavan.FileSystem.CompositeFileProvider @this, global::Vallavan.FileSystem.FileName fileName, global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.IFileProvider> @enum, int state, global::Vallavan.FileSystem.IFileProvider current) {
        this.@this = @this;
        this.fileName = fileName;
        this.@enum = @enum;
        this.state = state;
        this.current = current;
      }
    }
  }
}
