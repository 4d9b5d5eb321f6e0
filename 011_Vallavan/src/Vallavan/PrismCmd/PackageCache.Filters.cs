/*
 * Builds the asynchronous load of a shared package cache, where each closure class stands for one
 * step of an F# async workflow. Control runs from AttachAndLoad through the attach computation
 * into SnapshotLoader. SnapshotLoader fans out one projection per module agent through
 * ProjectPackageFactory and runs them in parallel. The projection steps pass the same handle,
 * foreign pin-count snapshot and agent from closure to closure. Filters and FilterPredicate select
 * packages, PackageComparer orders them, and the two format helpers supply and check the --format
 * option value.
 */
namespace Vallavan.PrismCmd {

  using System;
  using System.Collections.Generic;
  using System.CommandLine.Parsing;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using Serilog;
  using Vallavan.FileSystem;
  using Vallavan.Workspace;

  public static partial class PackageCache {

    internal sealed partial class ProjectPackageContinuation : FSharpFunc<long, FSharpAsync<PackageJson>> {
      /// <summary>
      /// State for the continuation that receives the long from the size computation bound in
      /// ProjectPackageAsync. It carries the same handle, pin-count snapshot and agent, so the
      /// projection can finish with them.
      /// </summary>
      internal SharedPackageCacheHandle handle;
      internal IReadOnlyDictionary<string, int> foreignCounts;
      internal IPackageCacheModuleAgent agent;

      internal ProjectPackageContinuation(
        SharedPackageCacheHandle handle,
        IReadOnlyDictionary<string, int> foreignCounts,
        IPackageCacheModuleAgent agent) {
        this.handle = handle;
        this.foreignCounts = foreignCounts;
        this.agent = agent;
      }
    }

    /// <summary>
    /// Async step that runs the size computation first, then passes its long to a
    /// ProjectPackageContinuation built from the same captured state.
    /// </summary>
    internal sealed class ProjectPackageAsync : FSharpFunc<AsyncActivation<PackageJson>, AsyncReturn> {
      internal SharedPackageCacheHandle handle;
      internal IReadOnlyDictionary<string, int> foreignCounts;
      internal IPackageCacheModuleAgent agent;
      /// <summary>
      /// ProjectPackageDelayed sets this to a delayed ComputeSizeAsync, so the size work starts
      /// only when this step is run, not when it is built.
      /// </summary>
      internal FSharpAsync<long> computation;

      internal ProjectPackageAsync(
        SharedPackageCacheHandle handle,
        IReadOnlyDictionary<string, int> foreignCounts,
        IPackageCacheModuleAgent agent,
        FSharpAsync<long> computation) {
        this.handle = handle;
        this.foreignCounts = foreignCounts;
        this.agent = agent;
        this.computation = computation;
      }

      /// <summary>
      /// Bind starts the computation under ctxt and calls the continuation with its result on
      /// success. Exceptions and cancellation go through ctxt and never reach the continuation.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<PackageJson> ctxt) =>
        AsyncPrimitives.Bind<PackageJson, long>(
          ctxt,
          computation,
          new ProjectPackageContinuation(handle, foreignCounts, agent));
    }

    internal sealed class ProjectPackageDelayed : FSharpFunc<Unit, FSharpAsync<PackageJson>> {
      internal SharedPackageCacheHandle handle;
      internal IReadOnlyDictionary<string, int> foreignCounts;
      internal IPackageCacheModuleAgent agent;

      internal ProjectPackageDelayed(
        SharedPackageCacheHandle handle,
        IReadOnlyDictionary<string, int> foreignCounts,
        IPackageCacheModuleAgent agent) {
        this.handle = handle;
        this.foreignCounts = foreignCounts;
        this.agent = agent;
      }

      /// <summary>
      /// Nothing is computed until this is invoked. Delay makes ComputeSizeAsync run each time the
      /// returned async runs, not while the async is being built here.
      /// </summary>
      public override FSharpAsync<PackageJson> Invoke(Unit unitVar) {
        var sizeComputation =
          ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<long>(new ComputeSizeAsync(agent));
        return AsyncPrimitives.MakeAsync<PackageJson>(
          new ProjectPackageAsync(handle, foreignCounts, agent, sizeComputation));
      }
    }

    /// <summary>
    /// Async step that succeeds at once with a PackageJson already in hand, without running any
    /// other computation.
    /// </summary>
    internal sealed class CompletedPackage : FSharpFunc<AsyncActivation<PackageJson>, AsyncReturn> {
      internal PackageJson value;

      internal CompletedPackage(PackageJson value) {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<PackageJson> ctxt) =>
        AsyncActivation<PackageJson>.Success(ctxt, value);
    }

    internal sealed record Filters {
      /// <summary>
      /// An empty list means no cache-key restriction. Each option is None, which is null at
      /// runtime, when that filter was not given.
      /// </summary>
      internal FSharpList<string> cacheKeyFilters;
      internal FSharpOption<string> publisherFilter;
      internal FSharpOption<string> nameFilter;
      internal FSharpOption<string> versionFilter;
      internal FSharpOption<string> moduleIdFilter;
      internal bool pinnedOnlyFlag;

      internal Filters(
        FSharpList<string> cacheKeys,
        FSharpOption<string> publisher,
        FSharpOption<string> name,
        FSharpOption<string> version,
        FSharpOption<string> moduleId,
        bool pinnedOnly) {
        cacheKeyFilters = cacheKeys;
        publisherFilter = publisher;
        nameFilter = name;
        versionFilter = version;
        moduleIdFilter = moduleId;
        pinnedOnlyFlag = pinnedOnly;
      }

      internal FSharpList<string> CacheKeys => cacheKeyFilters;

      internal FSharpOption<string> Publisher => publisherFilter;

      internal FSharpOption<string> Name => nameFilter;

      internal FSharpOption<string> Version => versionFilter;

      internal FSharpOption<string> ModuleId => moduleIdFilter;

      internal bool PinnedOnly => pinnedOnlyFlag;

      /// <summary>
      /// The empty F# list has a null TailOrNull and None is null, so this is true only when no
      /// cache key and no field filter is set. PinnedOnly is not consulted, so a set holding only
      /// the pinned flag still counts as empty.
      /// </summary>
      internal bool IsEmpty =>
        this.CacheKeys.TailOrNull is null
        && this.Publisher is null
        && this.Name is null
        && this.Version is null
        && this.ModuleId is null;
    }

    internal sealed class FilterPredicate : FSharpFunc<PackageJson, bool> {
      internal Filters filters;

      internal FilterPredicate(Filters filters) {
        this.filters = filters;
      }

      /// <summary>
      /// Every condition must hold. An empty key list admits any cache key, each field is checked
      /// by matches against its option, and pinnedOnly keeps only pinned packages. For example,
      /// publisher Some x with pinnedOnly true keeps a package only if matches accepts its
      /// publisher for x and IsPinnedValue is true.
      /// </summary>
      public override bool Invoke(PackageJson package) {
        return ((filters.cacheKeyFilters.TailOrNull is null)
            || ListContainsPackage(package, filters.cacheKeyFilters))
          && matches(package.PublisherValue, filters.publisherFilter)
          && matches(package.NameValue, filters.nameFilter)
          && matches(package.VersionValue, filters.versionFilter)
          && matches(package.ModuleIdValue, filters.moduleIdFilter)
          && (!filters.pinnedOnlyFlag || package.IsPinnedValue);
      }
    }

    internal sealed class PackageComparer : OptimizedClosures.FSharpFunc<PackageJson, PackageJson, int> {
      /// <summary>
      /// Has no state, so one shared instance serves every sort.
      /// </summary>
      internal static readonly PackageComparer Instance = new PackageComparer();

      internal PackageComparer() {
      }

      /// <summary>
      /// Orders by publisher, then name, version, module id and cache key, each compared
      /// case-insensitively by ordinal, and moves to the next field only on a tie. Versions compare
      /// as plain text, so "10.0" sorts before "9.0" because '1' precedes '9'.
      /// </summary>
      public override int Invoke(PackageJson left, PackageJson right) {
        var publisherComparison =
          string.Compare(left.PublisherValue, right.PublisherValue, StringComparison.OrdinalIgnoreCase);
        if (publisherComparison != 0) {
          return publisherComparison;
        } else {
          var nameComparison =
            string.Compare(left.NameValue, right.NameValue, StringComparison.OrdinalIgnoreCase);
          if (nameComparison != 0) {
            return nameComparison;
          } else {
            var versionComparison =
              string.Compare(left.VersionValue, right.VersionValue, StringComparison.OrdinalIgnoreCase);
            if (versionComparison != 0) {
              return versionComparison;
            } else {
              var moduleIdComparison =
                string.Compare(left.ModuleIdValue, right.ModuleIdValue, StringComparison.OrdinalIgnoreCase);
              return
                moduleIdComparison != 0
                  ? moduleIdComparison
                  : string.Compare(left.CacheKeyValue, right.CacheKeyValue, StringComparison.OrdinalIgnoreCase);
            }
          }
        }
      }
    }

    internal static class FormatDefault {
      /// <summary>
      /// Gives the same default text whatever the argument result holds.
      /// </summary>
      internal static string Invoke(ArgumentResult argumentResult) => "text";
    }

    internal static class FormatOptionValidator {
      internal static void Invoke(OptionResult result) {
        // A missing value passes. Any other value must equal text or FormatJson, ignoring case, or
        // AddError records a message on the option result for the parser to report.
        var value = result.GetValueOrDefault<string>();
        if (value is not null
          && !string.Equals(value, "text", StringComparison.OrdinalIgnoreCase)
          && !string.Equals(value, FormatJson, StringComparison.OrdinalIgnoreCase)) {
          result.AddError($"Unsupported --format '{value}'. Use text or json.");
        }
      }
    }

    internal sealed class SnapshotLoader
      : FSharpFunc<
          Tuple<SharedPackageCacheHandle, bool>,
          FSharpAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>>> {
      internal static readonly SnapshotLoader Instance = new SnapshotLoader();

      internal SnapshotLoader() {
      }

      public override FSharpAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>> Invoke(
        Tuple<SharedPackageCacheHandle, bool> handleAndDefault) {
        // Item2 is the flag that passes unchanged into the result tuple, and Item1 is the attached
        // cache handle.
        var isDefault = handleAndDefault.Item2;
        var handle = handleAndDefault.Item1;
        // The foreign pin counts are read once here, so every projection in this load sees the
        // same counts.
        var foreignCounts = handle.Agent.SnapshotForeignPinCounts();
        // Builds one projection async for each agent in handle.Agent.Packages. Nothing runs until
        // the parallel computation is started.
        var tasks =
          ListModule.Map<IPackageCacheModuleAgent, FSharpAsync<PackageJson>>(
            new ProjectPackageFactory(handle, foreignCounts),
            handle.Agent.Packages);
        // Runs the projections concurrently, at most 8 at a time, and the result array keeps the
        // order of the agent list.
        var packages =
          FSharpAsync.Parallel<PackageJson>(tasks, FSharpOption<int>.Some(8));
        // The flag, the handle and the parallel computation go to BindPackagesContinuation, which
        // the returned async runs when it is started.
        return AsyncPrimitives.MakeAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>>(
          new BindPackagesContinuation(isDefault, handle, packages));
      }
    }

    internal sealed class LoadSnapshotContinuation
      : FSharpFunc<
          AsyncActivation<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>>,
          AsyncReturn> {
      internal FSharpAsync<Tuple<SharedPackageCacheHandle, bool>> computation;

      internal LoadSnapshotContinuation(FSharpAsync<Tuple<SharedPackageCacheHandle, bool>> computation) {
        this.computation = computation;
      }

      /// <summary>
      /// Runs the attach computation, then passes its (handle, flag) tuple to SnapshotLoader, whose
      /// async becomes the result of this step.
      /// </summary>
      public override AsyncReturn Invoke(
        AsyncActivation<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>> ctxt) =>
        AsyncPrimitives.Bind<
          Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>,
          Tuple<SharedPackageCacheHandle, bool>>(
          ctxt,
          computation,
          SnapshotLoader.Instance);
    }

    internal sealed class AttachAndLoad
      : FSharpFunc<Unit, FSharpAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>>> {
      internal FSharpOption<FilePath> cachePathOverride;
      internal ILogger logger;

      internal AttachAndLoad(FSharpOption<FilePath> cachePathOverride, ILogger logger) {
        this.cachePathOverride = cachePathOverride;
        this.logger = logger;
      }

      public override FSharpAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>> Invoke(
        Unit unitVar) {
        // Entry of the load. attachAsync gets the optional cache path override and the logger, and
        // the snapshot load follows only after the attach computation yields its tuple.
        var attach = attachAsync(cachePathOverride, logger);
        return AsyncPrimitives.MakeAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>>(
          new LoadSnapshotContinuation(attach));
      }
    }

    /// <summary>
    /// Mapped over the agent list, so each agent gets its own projectAsync computation while all of
    /// them share one handle and one pin-count snapshot.
    /// </summary>
    internal sealed class ProjectPackageFactory : FSharpFunc<IPackageCacheModuleAgent, FSharpAsync<PackageJson>> {
      internal SharedPackageCacheHandle handle;
      internal IReadOnlyDictionary<string, int> foreignCounts;

      internal ProjectPackageFactory(
        SharedPackageCacheHandle handle,
        IReadOnlyDictionary<string, int> foreignCounts) {
        this.handle = handle;
        this.foreignCounts = foreignCounts;
      }

      public override FSharpAsync<PackageJson> Invoke(IPackageCacheModuleAgent agent) =>
        projectAsync(handle, foreignCounts, agent);
    }

    internal sealed partial class LoadResultContinuation
      : FSharpFunc<
          PackageJson[],
          FSharpAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>>> {
      /// <summary>
      /// The flag and handle are held so they can sit beside the projected packages in the (handle,
      /// flag, list) result, since this function receives only the PackageJson array.
      /// </summary>
      internal bool isDefault;
      internal SharedPackageCacheHandle handle;

      internal LoadResultContinuation(bool isDefault, SharedPackageCacheHandle handle) {
        this.isDefault = isDefault;
        this.handle = handle;
      }
    }
  }
}
