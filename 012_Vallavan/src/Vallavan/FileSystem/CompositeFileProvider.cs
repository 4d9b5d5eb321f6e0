/*
 * Presents an ordered list of file providers as one provider. Exists, TryGet and OpenRead stop at
 * the first provider in list order that yields a value. List enumerates across the providers with
 * a name set built from the combined path comparison, and Observe merges every provider's event
 * stream. Move and Delete run against several providers and collect their exceptions, rethrowing
 * one with its original stack or wrapping several in an AggregateException. The file operations
 * first call the usage tracker's guard with the descriptor, and all but List then check the name
 * filter before any provider is touched.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Threading.Tasks;

namespace Vallavan.FileSystem
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Reactive.Linq;
  using System.Runtime.CompilerServices;
  using System.Runtime.ExceptionServices;
  using System.Threading.Tasks;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Basis;
  using Basis.Cleanup;
  using Serilog;
  using FileQueries;
  using Comparisons;

  public sealed partial class CompositeFileProvider : IFileProvider, IAsyncDisposable, IFileProviderOwner
  {
    /// <summary>
    /// Names the filter rejects are reported as missing by Exists, TryGet and OpenRead, and are
    /// skipped without error by Move and Delete.
    /// </summary>
    internal FileNameFilter filter;
    internal Uri address;
    internal string descriptor;
    internal ResourceTracker<CompositeFileProvider> usage;
    /// <summary>
    /// List order is priority order: tryFind and firstOf return the earliest provider's result, and
    /// AddProvider appends, so a newly added provider has the lowest priority.
    /// </summary>
    internal FSharpList<IFileProvider> providers;

    /// Add a file provider at the end of the provider list.
    public void AddProvider(IFileProvider fileProvider) =>
      providers = Operators.op_Append(providers, FSharpList<IFileProvider>.Cons(fileProvider, FSharpList<IFileProvider>.Empty));

    /// <summary>
    /// The provider is wrapped by UpFileProvider.New together with the path, and the wrapper is
    /// appended like any other provider.
    /// </summary>
    public void AddProvider(IFileProvider fileProvider, FilePath path) =>
      AddProvider(UpFileProvider.New(fileProvider, path));

    /// Clear all providers.
    public void ClearProviders() =>
      providers = FSharpList<IFileProvider>.Empty;

    /// The file provider instance itself.
    public IFileProvider Provider => this;

    /// <summary>
    /// Disposal runs through the usage tracker with a closure over this composite, the same tracker
    /// whose guard the file operations call.
    /// </summary>
    ValueTask IAsyncDisposable.DisposeAsync() =>
      usage.DisposeAsync(new ClosureHolder.AsyncDisposeProvidersFunction(this), null);

    Uri IFileProvider.Address => address;

    /// <summary>
    /// If the closure accepts any provider the result is case-sensitive, so one case-sensitive
    /// provider among three makes the whole composite case-sensitive; an empty list gives
    /// case-insensitive.
    /// </summary>
    PathComparison IFileProvider.Comparison =>
      SeqModule.Exists<IFileProvider>(ClosureHolder.CaseSensitiveComparisonFilter.Instance, providers)
        ? PathComparison.CaseSensitive
        : PathComparison.CaseInsensitive;

    /// <summary>
    /// The label counts providers with the invariant culture, so three providers give
    /// "Composite[N=3]"; child infos follow list order.
    /// </summary>
    FileProviderInfo IFileProvider.Info =>
      new (
        GetType(),
        "Composite[N=" + providers.Length.ToString(null, CultureInfo.InvariantCulture) + "]",
        ((IFileProvider)this).Address,
        ((IFileProvider)this).Comparison,
        default,
        default,
        ListModule.Map<IFileProvider, FileProviderInfo>(ClosureHolder.ProviderInfoSelector.Instance, providers));

    /// <summary>
    /// Observe calls neither the guard nor the filter, and the merged stream carries events from
    /// every provider.
    /// </summary>
    IObservable<FileProviderEvent> IFileProvider.Observe(FilePath path, PathRecursionDepth recursion) =>
      Observable.Merge(
        SeqModule.Map<IFileProvider, IObservable<FileProviderEvent>>(
          new ClosureHolder.ObserveProviderFunction(path, recursion),
          providers));

    IEnumerable<FileName> IFileProvider.List(FilePath path, PathRecursionDepth depth)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      var comparison = ((IFileProvider)this).Comparison;
      // The set's equality follows the composite comparison, so under case-insensitive comparison
      // "a.txt" and "A.TXT" from different providers are equal.
      var set = new HashSet<FileName>(FileNameEqualityComparer.New(FilePathEqualityComparer.New(comparison)));
      return CompositeEnumerators.EnumerateUniqueFiles(this, comparison, set, path, depth);
    }

    bool IFileProvider.Exists(FileName fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      // Only whether tryFind yields a value is tested; the bool inside that value is never read.
      return
        accepts(fileName) &&
        tryFind<bool>(new ClosureHolder.FileExistsValueOption(fileName)) != null;
    }

    FSharpOption<FileSystemInfo> IFileProvider.TryGet(FileName fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      return accepts(fileName)
        ? tryFind<FileSystemInfo>(new ClosureHolder.TryGetFileInfoFunction(fileName))
        : default;
    }

    Stream IFileProvider.OpenRead(FileName fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      if (accepts(fileName))
      {
        // The first provider that yields a stream wins, and later providers are not asked.
        var stream = tryFind<Stream>(new ClosureHolder.OpenReadStreamFunction(fileName));
        if (stream != null)
          return stream.Value;
      }
      // A name the filter rejects and a name no provider can open raise the same exception.
      throw new Exception($"File not found {fileName}");
    }

    void IFileProvider.Move(FileName sourceFileName, FilePath targetFilePath)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      var targetFileName = sourceFileName.With(targetFilePath);
      // If the filter rejects either the source or the target name, the move is silently skipped.
      if (accepts(sourceFileName) && accepts(targetFileName))
      {
        var errors = FSharpList<Exception>.Empty;
        // Every provider that holds the source is moved, not just the first, and one provider
        // failing does not stop the rest.
        foreach (var provider in providers)
          if (provider.Exists(sourceFileName))
            try
            {
              provider.Move(sourceFileName, targetFilePath);
            }
            catch (Exception ex)
            {
              // Cons prepends, so the list is reversed below to report errors in provider order.
              errors = FSharpList<Exception>.Cons(ex, errors);
            }
        if (errors.Length == 1)
          ExceptionDispatchInfo.Capture(errors.Head).Throw();
        else if (errors.Length > 1)
          throw new AggregateException(
            "Could not move file.",
            ListModule.ToArray(ListModule.Reverse(errors)));
      }
    }

    void IFileProvider.Delete(FileName fileName, PathRecursionDepth recursion)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      if (accepts(fileName))
      {
        var errors = FSharpList<Exception>.Empty;
        // Unlike Move, Delete is sent to every provider without checking Exists first.
        foreach (var provider in providers)
          try
          {
            provider.Delete(fileName, recursion);
          }
          catch (Exception ex)
          {
            errors = FSharpList<Exception>.Cons(ex, errors);
          }
        if (errors.Length == 1)
          ExceptionDispatchInfo.Capture(errors.Head).Throw();
        else if (errors.Length > 1)
          throw new AggregateException(
            "Could not delete file.",
            ListModule.ToArray(ListModule.Reverse(errors)));
      }
    }

    FSharpOption<IFileProvider> IFileProvider.TryAlias(FileName fileName)
    {
      usage.Guard(FSharpOption<string>.Some(descriptor));
      // Only directory names alias; the result is a DownFileProvider over this composite at that
      // directory's path.
      if (accepts(fileName) && fileName.IsDirectory)
        return FSharpOption<IFileProvider>.Some(new DownFileProvider(this, fileName._directoryPath));
      return default;
    }

    internal bool accepts(FileName fileName) =>
      filter.item.Invoke(fileName);
    
    /// <summary>
    /// TryHead takes the first element of the sequence built from the mapping and the providers, or
    /// none when it is empty.
    /// </summary>
    internal FSharpOption<T> tryFind<T>(FSharpFunc<IFileProvider, FSharpValueOption<T>> mapping) =>
      SeqModule.TryHead<T>(new ClosureHolder.MappedFileSequence<T>(mapping, providers, null, 0, default(T)));

    /// <summary>
    /// The map is lazy, so only the first provider is evaluated and its result is returned whatever
    /// it is; an empty provider list gives none.
    /// </summary>
    internal FSharpOption<T> firstOf<T>(FSharpFunc<IFileProvider, T> mapping) =>
      SeqModule.TryHead<T>(SeqModule.Map<IFileProvider, T>(mapping, providers));
    
    /// <summary>
    /// Distinct drops any provider that the proximity sequence yields more than once.
    /// </summary>
    internal IEnumerable<IFileProvider> providersSortedByProximity(FileName fileName) =>
      SeqModule.Distinct<IFileProvider>(new ClosureHolder.ProximitySortedProvidersSequence(this, fileName, null, 0, null));
  }
}
