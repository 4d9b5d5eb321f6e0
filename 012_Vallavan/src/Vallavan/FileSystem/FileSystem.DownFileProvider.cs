using System;
using System.Reactive.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Cleanup;

namespace Vallavan.FileSystem
{
  public partial class DownFileProvider
  {
    /// <summary>The inner provider seen from the down path.</summary>
    public DownFileProvider(IFileProvider fileProvider, FilePath downPath)
    {
      this.fileProvider = fileProvider;
      this.downPath = downPath;
      this.descriptor = "Down[" + downPath.item + "]";
      this.usage = new ResourceTracker<DownFileProvider>();
    }

    /// <summary>The inner events under the down path, with paths read relative to it.</summary>
    IObservable<FileProviderEvent> IFileProvider.Observe(FilePath path, PathRecursionDepth recursion)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      var toOutput = new FileQueries.DownFileProviderMappers.InputPathMapper(this);
      return Observable.Select(fileProvider.Observe(resolveInput(path), recursion), e => e.Map(n => FileNameModule.Map(toOutput, n)));
    }
  }
}
