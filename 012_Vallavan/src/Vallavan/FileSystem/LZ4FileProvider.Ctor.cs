using System;
using System.Collections.Generic;
using K4os.Compression.LZ4;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem
{
  public sealed partial class LZ4FileProvider
  {
    /// <summary>Compresses at the level what is written through it to the inner provider.</summary>
    public LZ4FileProvider(IFileProvider fs, LZ4Level level)
    {
      this.fs = fs;
      this.level = level;
    }

    // Everything but the content of the streams is the inner provider's.
    Uri IFileProvider.Address => fs.Address;
    PathComparison IFileProvider.Comparison => fs.Comparison;
    FileProviderInfo IFileProvider.Info => fs.Info;
    IObservable<FileProviderEvent> IFileProvider.Observe(FilePath p, PathRecursionDepth mode) => fs.Observe(p, mode);
    IEnumerable<FileName> IFileProvider.List(FilePath p, PathRecursionDepth mode) => fs.List(p, mode);
    bool IFileProvider.Exists(FileName p) => fs.Exists(p);
    FSharpOption<FileSystemInfo> IFileProvider.TryGet(FileName p) => fs.TryGet(p);
    void IFileProvider.Move(FileName p, FilePath p1) => fs.Move(p, p1);
    void IFileProvider.Delete(FileName p, PathRecursionDepth mode) => fs.Delete(p, mode);
    void IFileProvider.Create(FileName p) => fs.Create(p);
    FSharpOption<IFileProvider> IFileProvider.TryAlias(FileName p) => fs.TryAlias(p);
  }
}
