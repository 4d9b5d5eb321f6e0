using System;
using System.CommandLine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Serilog.Events;
using Spectre.Console;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace Vallavan.PrismCmd;

public static partial class PackageCache
{
    internal static string serialize<T>(T value) => System.Text.Json.JsonSerializer.Serialize(value, JsonWriteOptions);

    /// <summary>The list entry without its pin holders and commit details (non-verbose output).</summary>
    internal static PackageJson compact(PackageJson package) =>
        new PackageJson(package.CacheKeyValue, package.PublisherValue, package.NameValue, package.VersionValue, package.ModuleIdValue,
            package.StateValue, package.SizeInBytesValue, package.IsPinnedValue, package.LocalPinCountValue, package.ForeignPinCountValue, null, null);

    /// <summary>The clear record of a package whose wipe was tried; only a removal reclaims its size.</summary>
    internal static ClearedPackageJson toClearedPackage(PackageJson package, string outcome, PinOwnerJson[] pinOwners, string error) =>
        new ClearedPackageJson(package.CacheKeyValue, package.PublisherValue, package.NameValue, package.VersionValue, outcome,
            package.SizeInBytesValue, pinOwners, error);

    /// <summary>
    /// The selection from the option values; blank texts select nothing, and a missing
    /// --cache-key list is an empty one.
    /// </summary>
    internal static Filters toFilters(string[] cacheKeys, string publisher, string name, string version, string moduleId, bool pinnedOnly) =>
        new Filters(
            ListModule.OfSeq((cacheKeys ?? Array.Empty<string>()).Where(k => !string.IsNullOrWhiteSpace(k))),
            optionalText(publisher), optionalText(name), optionalText(version), optionalText(moduleId), pinnedOnly);

    internal sealed partial class ProjectPackageContinuation
    {
        /// <summary>
        /// The list entry of one cached package: its module's identity, its state, the measured
        /// size, the pins held in this process (by holder) and by other processes (by count), and
        /// its commit record.
        /// </summary>
        public override FSharpAsync<PackageJson> Invoke(long size)
        {
            var module = agent.Module;
            var cacheKey = agent.LocalPath.Name;
            var holders = handle.Agent.TryGetPinHolders(agent.LocalPath);
            int localCount = holders.Length;
            // The counts are keyed, as the pin files are named, by the package's folder name.
            int foreignCount = foreignCounts.TryGetValue(agent.LocalPath.LastNameAsPath.Name, out var n) ? n : 0;
            PinOwnerJson[] owners = ListModule.ToArray(ListModule.Map(LocalPinOwnerMapper.Instance, holders));
            CommitJson commit = null;
            if (agent.Commit != null)
            {
                var c = agent.Commit.Value;
                commit = new CommitJson(
                    c.Version?.ToString(),
                    c.CreatedAt.ToString("o", CultureInfo.InvariantCulture),
                    c.CommittedAt.ToString("o", CultureInfo.InvariantCulture),
                    c.Sequence,
                    c.Revision,
                    c.Signature is PackageSignature.Hash hash ? hash.Item : null);
            }
            var package = new PackageJson(
                cacheKey, module.Publisher, module.Name, module.Version, module.Id.ToString(), stateOf(agent), size,
                localCount + foreignCount > 0, localCount, foreignCount, owners, commit);
            return AsyncPrimitives.MakeAsync(new CompletedPackage(package));
        }
    }

    internal static class ClearCommandHandler
    {
        internal static Task<int> Invoke(ParseResult parseResult, CancellationToken _cancellationToken)
        {
            FSharpOption<string> cachePathText = optionalText(parseResult.GetValue<string>(ModeOption));
            FSharpOption<FilePath> cachePathOverride = cachePathText != null
                ? FSharpOption<FilePath>.Some(FilePath.New(new string[] { Path.GetFullPath(cachePathText.Value) }))
                : null;
            Filters filters = toFilters(
                parseResult.GetValue<string[]>(TagsOption),
                parseResult.GetValue<string>(OutputOption),
                parseResult.GetValue<string>(CachePathOption),
                parseResult.GetValue<string>(PublisherOption),
                parseResult.GetValue<string>(NameOption),
                false);
            return clearAsync(
                cachePathOverride,
                filters,
                parseResult.GetValue<bool>(ClearAllOption),
                parseResult.GetValue<bool>(DryRunOption2),
                parseResult.GetValue<bool>(YesOption),
                parseResult.GetValue<string>(FormatOption));
        }
    }

    /// <summary>
    /// Clears the selection: --all or at least one filter must choose the packages. A dry run
    /// only reports; otherwise the removal is confirmed (or --yes given) and each package is
    /// wiped, pinned ones are skipped. Exit Ok, PackageCacheClearAborted when not confirmed, or
    /// PackageCacheClearIncomplete when a selected package stayed.
    /// </summary>
    internal static async Task<int> clearCoreAsync(FSharpOption<FilePath> cachePathOverride, Filters filters, bool clearAll, bool dryRun, bool assumeYes, string format)
    {
        bool asJson = isJson(format);
        if (clearAll == !filters.IsEmpty)
        {
            Console.Error.WriteLine(clearAll
                ? "--all selects every package; leave out the filters, or leave out --all."
                : "Select the packages to clear with --cache-key, --publisher, --name, --version or --module-id, or pass --all.");
            return (int)PrismCmdExit.GenericError;
        }
        var logger = Common.createLogger("", LogEventLevel.Warning);
        var read = await FSharpAsync.StartImmediateAsTask(readCacheAsync(cachePathOverride, logger), null);
        var handle = read.Item1;
        try
        {
            FSharpList<PackageJson> selected = clearAll ? read.Item3 : select(filters, read.Item3);
            string root = cachePathOverride != null
                ? cachePathOverride.Value.Name
                : SharedPackageCache.resolveDefaultRoot(logger).Item1.Name;

            FSharpList<ClearedPackageJson> outcomes;
            if (dryRun)
            {
                outcomes = ListModule.Map(PackageToClearedMapper.Instance, selected);
            }
            else
            {
                if (!selected.IsEmpty && !confirm(assumeYes, selected.Length, asJson))
                {
                    return (int)PrismCmdExit.PackageCacheClearAborted;
                }
                outcomes = await FSharpAsync.StartImmediateAsTask(
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ClearPackagesAsyncFactory(handle, selected)), null);
            }

            int removed = ListModule.Filter(IsRemovedOutcome.Instance, outcomes).Length;
            int skipped = ListModule.Filter(IsSkippedOutcome.Instance, outcomes).Length;
            int failed = ListModule.Filter(IsFailedOutcome.Instance, outcomes).Length;
            long reclaimed = ListModule.Filter(IsRemovedOutcome.Instance, outcomes).Sum(o => o.sizeInBytes);
            var result = new ClearResultJson(OutputVersion, root, read.Item2, dryRun, selected.Length, removed, skipped, failed, reclaimed, outcomes);
            if (asJson)
                Console.Out.WriteLine(serialize(result));
            else
                renderClear(result);
            return !dryRun && removed < selected.Length ? (int)PrismCmdExit.PackageCacheClearIncomplete : (int)PrismCmdExit.Ok;
        }
        finally
        {
            // Stopping the cache releases the pins this run took on the packages it read, whichever
            // way the run ends.
            await FSharpAsync.StartAsTask(handle.Agent.StopAsync(), null, null);
        }
    }

    /// <summary>
    /// The clear as a resumable state machine: it starts the clear and completes with its exit
    /// code; an exception is printed and gives GenericError.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal struct ListAsyncStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<int>>
    {
        public TaskStateMachineData<int> Data;
        public int ResumptionPoint;
        public FSharpOption<FilePath> cachePathOverride;
        public Filters filters;
        public bool clearAll;
        public bool dryRun;
        public bool assumeYes;
        public string format;
        public TaskAwaiter<int> awaiter;

        public void MoveNext()
        {
            try
            {
                if (ResumptionPoint != 1)
                {
                    awaiter = clearCoreAsync(cachePathOverride, filters, clearAll, dryRun, assumeYes, format).GetAwaiter();
                    if (!awaiter.IsCompleted)
                    {
                        ResumptionPoint = 1;
                        Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                        return;
                    }
                }
                int code;
                try
                {
                    code = awaiter.GetResult();
                }
                catch (Exception error)
                {
                    AnsiConsole.WriteException(error, ExceptionFormats.ShortenEverything | ExceptionFormats.ShowLinks);
                    code = (int)PrismCmdExit.GenericError;
                }
                awaiter = default;
                Data.MethodBuilder.SetResult(code);
            }
            catch (Exception failure)
            {
                Data.MethodBuilder.SetException(failure);
            }
        }

        public void SetStateMachine(IAsyncStateMachine state) => Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<int>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<int> IResumableStateMachine<TaskStateMachineData<int>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }
}
