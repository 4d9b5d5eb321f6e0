/*
 * Builds a read-only in-memory provider over a directory tree and gives each instance its own
 * address and descriptor from a shared counter.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Cleanup;

namespace Vallavan.FileSystem
{
  public sealed partial class MemoryFileProvider
  {
    /// <summary>
    /// Shared by all instances. The atomic increment hands out 1, 2, 3 in creation order, so the
    /// first provider created gets id 1 in both its address and its descriptor.
    /// </summary>
    internal static int instanceCount;

    /// <summary>A read-only provider over the directory tree, comparing paths as given.</summary>
    public MemoryFileProvider(MemoryDirectory root, PathComparison comparison)
    {
      this.root = root;
      this.comparison = comparison;
      this.usage = new ResourceTracker<MemoryFileProvider>();
      this.rootDir = MemoryEntry.NewDirectory(root);
      this.created = root.created;
      var id = System.Threading.Interlocked.Increment(ref instanceCount);
      this.resource = new Uri($"memory://{id}/");
      this.descriptor = $"MemoryFileProvider#{id}";
    }
  }
}
