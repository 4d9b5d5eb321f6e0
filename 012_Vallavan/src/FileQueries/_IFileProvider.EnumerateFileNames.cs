/*
 * Constructor for a lazy sequence of file names under a MemoryEntry down to a recursion depth. It
 * takes the entry, the depth, the child entry in use, the enumerators over the children and their
 * names, and the state and current name.
 */
namespace FileQueries {
  internal static partial class AsyncClosureHost {
    internal sealed partial class EnumerateFileNamesSequence {
      internal EnumerateFileNamesSequence(global::Vallavan.FileSystem.MemoryEntry @this, global::Vallavan.FileSystem.PathRecursionDepth depth, global::Vallavan.FileSystem.MemoryEntry @file, global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.MemoryEntry> @enum, global::System.Collections.Generic.IEnumerator<global::Vallavan.FileSystem.FileName> enum0, int state, global::Vallavan.FileSystem.FileName current) {
        this.@this = @this;
        this.depth = depth;
        this.@file = @file;
        this.@enum = @enum;
        this.enum0 = enum0;
        this.state = state;
        this.current = current;
      }
    }
  }
}
