/*
 * Flattens a file container into every content entry beneath it, then narrows that to file
 * references. The walk is lazy, pre-order and recursive, and its output is filtered by entry name
 * with a case-insensitive invariant comparer.
 */
using System.Collections;
using System.Collections.Generic;

namespace Vallavan.Workspace.Recorder;

using System;
using Vallavan.Basis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_IFileContainer
{

  public static IEnumerable<DataTypes.DirectoryContent> DistinctDirectoryContents(DataTypes.IFileContainer a)
  {

    IEnumerable<DataTypes.DirectoryContent> recursive()
    {
      foreach (var content in a.Contents)
      {
        // --- Yield the current one ---
        yield return content;

        // Each entry's descendants follow it immediately, so a directory comes before its
        // contents; the nested call also applies the name filter at each level.
        foreach (var nested in DistinctDirectoryContents(content))
          yield return nested;

      }
    }

    // Names are compared with InvariantCultureIgnoreCase, so "App.al" and "app.al" count as the
    // same key.
    return Vallavan.Basis.Seq.distinctByWithComparer<string, DataTypes.DirectoryContent>(
        StringComparer.InvariantCultureIgnoreCase,
        ContentNameSelector.Instance,
        recursive());
  }

  public static IEnumerable<DataTypes.FileRef> FileRefs(DataTypes.IFileContainer a)
  {
    // Directory and cache-path entries are dropped here, but the file refs nested inside them were
    // already brought in by the walk.
    return SeqModule.Choose<DataTypes.DirectoryContent, DataTypes.FileRef>(FileRefSelector.Instance, DistinctDirectoryContents(a));
  }

  internal sealed class ContentNameSelector : FSharpFunc<DataTypes.DirectoryContent, string>
  {
    internal static readonly ContentNameSelector Instance = new ContentNameSelector();

    internal ContentNameSelector()
    {
    }

    public override string Invoke(DataTypes.DirectoryContent x)
    {
      return x.Name;
    }
  }

  internal sealed class FileRefSelector : FSharpFunc<DataTypes.DirectoryContent, FSharpOption<DataTypes.FileRef>>
  {
    internal static readonly FileRefSelector Instance = new FileRefSelector();

    internal FileRefSelector()
    {
    }

    public override FSharpOption<DataTypes.FileRef> Invoke(DataTypes.DirectoryContent item)
    {
      if (item is DataTypes.DirectoryContent.FileRef fileRef)
      {
        return FSharpOption<DataTypes.FileRef>.Some(fileRef.item);
      }
      return null;
    }
  }

}
