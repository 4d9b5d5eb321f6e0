/*
 * Turns the outcomes of clearing packages from a shared package cache into JSON report records,
 * and starts the list subcommand from parsed command-line values. ClearPackagesAsyncFactory walks
 * the selected packages one at a time, appending each clearOneAsync result to a list that is
 * copied into an F# list only after the loop ends. ClearedPackageMapper turns one wipe outcome
 * into an outcome string plus pin owners, built by LocalPinOwnerMapper or ForeignPinOwnerMapper.
 * PackageToClearedMapper builds the dry-run record from the package data alone. The three
 * Is...Outcome predicates sort records into removed, failed and skipped groups, and the remaining
 * small function objects chain the async steps with Bind.
 */
using System;
using System.Collections.Generic;
using System.CommandLine;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace Vallavan.PrismCmd;

public static partial class PackageCache
{
    // maps a wipe outcome of a single package onto its json report
    internal sealed partial class ClearedPackageMapper : FSharpFunc<PackageWipeOutcome, FSharpAsync<ClearedPackageJson>>
    {
        /// <summary>
        /// Captures the package being reported and whether it was known, since the wipe outcome
        /// alone carries neither.
        /// </summary>
        internal ClearedPackageMapper(PackageJson package, bool isKnown)
        {
            this.package = package;
            this.isKnown = isKnown;
        }

        /// <summary>
        /// Checks the cases in a fixed order and returns on the first match: local pin,
        /// cross-process pin, failure, concurrent extraction, unknown package, and finally removed.
        /// </summary>
        public override FSharpAsync<ClearedPackageJson> Invoke(PackageWipeOutcome outcome)
        {
            ClearedPackageJson cleared;
            if (outcome is PackageWipeOutcome.BlockedLocally blockedLocally)
            {
                // Each local holder becomes a pin owner through LocalPinOwnerMapper, and the
                // mapped list is turned into an array for the report.
                FSharpList<string> holders = blockedLocally.holders;
                cleared = toClearedPackage(package, "skippedPinned", ArrayModule.OfList(ListModule.Map<string, PinOwnerJson>(LocalPinOwnerMapper.Instance, holders)), null);
            }
            else if (outcome is PackageWipeOutcome.BlockedAcrossProcesses blockedAcrossProcesses)
            {
                FSharpList<PackageCacheLocks.PinOwner> owners = blockedAcrossProcesses.owners;
                cleared = toClearedPackage(package, "skippedPinned", ArrayModule.OfList(ListModule.Map<PackageCacheLocks.PinOwner, PinOwnerJson>(ForeignPinOwnerMapper.Instance, owners)), null);
            }
            else if (outcome is PackageWipeOutcome.Failed failed)
            {
                // Only the exception's message goes into the record; the exception object itself
                // is dropped.
                Exception error = failed.Item;
                cleared = toClearedPackage(package, "failed", Array.Empty<PinOwnerJson>(), error.Message);
            }
            else if (outcome.IsSkippedConcurrentlyExtracting)
            {
                cleared = toClearedPackage(package, "skippedExtracting", Array.Empty<PinOwnerJson>(), null);
            }
            else if (!isKnown)
            {
                cleared = toClearedPackage(package, "notFound", Array.Empty<PinOwnerJson>(), null);
            }
            else
            {
                cleared = toClearedPackage(package, "removed", Array.Empty<PinOwnerJson>(), null);
            }

            // The record is already built, so the returned async does no further work and succeeds
            // at once with it.
            return AsyncPrimitives.MakeAsync(new ReturnClearedPackage(cleared));
        }
    }

    /// <summary>
    /// An async step that runs the wipe computation and then hands its outcome to a
    /// ClearedPackageMapper holding the same package and isKnown flag.
    /// </summary>
    internal sealed class ClearPackageBindStep : FSharpFunc<AsyncActivation<ClearedPackageJson>, AsyncReturn>
    {
        public PackageJson package;
        public bool isKnown;
        public FSharpAsync<PackageWipeOutcome> computation;

        internal ClearPackageBindStep(PackageJson package, bool isKnown, FSharpAsync<PackageWipeOutcome> computation)
        {
            this.package = package;
            this.isKnown = isKnown;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<ClearedPackageJson> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, new ClearedPackageMapper(package, isKnown));
        }
    }

    /// <summary>
    /// An async step that succeeds at once with a value fixed at construction.
    /// </summary>
    internal sealed class ReturnClearedPackage : FSharpFunc<AsyncActivation<ClearedPackageJson>, AsyncReturn>
    {
        public ClearedPackageJson value;

        internal ReturnClearedPackage(ClearedPackageJson value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ClearedPackageJson> ctxt)
        {
            return AsyncActivation<ClearedPackageJson>.Success(ctxt, value);
        }
    }

    // a pin held inside this process
    internal sealed class LocalPinOwnerMapper : FSharpFunc<string, PinOwnerJson>
    {
        internal LocalPinOwnerMapper()
        {
        }

        /// <summary>
        /// Tagged "local"; the holder string fills two of the record's fields, and every other
        /// field is null.
        /// </summary>
        public override PinOwnerJson Invoke(string holder)
        {
            return new PinOwnerJson("local", holder, null, null, null, null, holder, null, null);
        }

        /// <summary>
        /// One shared instance is enough because the mapper holds no state.
        /// </summary>
        internal static readonly LocalPinOwnerMapper Instance = new LocalPinOwnerMapper();
    }

    // a pin held by another process
    internal sealed class ForeignPinOwnerMapper : FSharpFunc<PackageCacheLocks.PinOwner, PinOwnerJson>
    {
        internal ForeignPinOwnerMapper()
        {
        }

        public override PinOwnerJson Invoke(PackageCacheLocks.PinOwner owner)
        {
            // Tagged "foreign"; the remaining fields come from ownerJson.
            return ownerJson("foreign", owner);
        }

        internal static readonly ForeignPinOwnerMapper Instance = new ForeignPinOwnerMapper();
    }

    // dry run: what clearing a package would do
    internal sealed class PackageToClearedMapper : FSharpFunc<PackageJson, ClearedPackageJson>
    {
        internal PackageToClearedMapper()
        {
        }

        /// <summary>
        /// Decides from the package data only, so no wipe is run. A pinned package yields
        /// skippedPinned with its owners; an unpinned one yields wouldRemove.
        /// </summary>
        public override ClearedPackageJson Invoke(PackageJson package)
        {
            string outcome = package.IsPinnedValue ? "skippedPinned" : "wouldRemove";
            // A null owner array becomes an empty one, so the record never carries null pins.
            PinOwnerJson[] pins = package.PinOwnersValue ?? Array.Empty<PinOwnerJson>();
            // The error message slot is always null because nothing was attempted.
            return new ClearedPackageJson(
                package.CacheKeyValue,
                package.PublisherValue,
                package.NameValue,
                package.VersionValue,
                outcome,
                package.SizeInBytesValue,
                pins,
                null);
        }

        internal static readonly PackageToClearedMapper Instance = new PackageToClearedMapper();
    }

    /// <summary>
    /// An async step that succeeds at once with the list given at construction.
    /// </summary>
    internal sealed class ReturnClearedList : FSharpFunc<AsyncActivation<FSharpList<ClearedPackageJson>>, AsyncReturn>
    {
        public FSharpList<ClearedPackageJson> arg;

        internal ReturnClearedList(FSharpList<ClearedPackageJson> arg)
        {
            this.arg = arg;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ClearedPackageJson>> ctxt)
        {
            return AsyncActivation<FSharpList<ClearedPackageJson>>.Success(ctxt, arg);
        }
    }

    // clears the selected packages one after the other and collects their outcomes
    internal sealed class ClearPackagesAsyncFactory : FSharpFunc<Unit, FSharpAsync<FSharpList<ClearedPackageJson>>>
    {
        public SharedPackageCacheHandle handle;
        public FSharpList<PackageJson> selected;

        internal ClearPackagesAsyncFactory(SharedPackageCacheHandle handle, FSharpList<PackageJson> selected)
        {
            this.handle = handle;
            this.selected = selected;
        }

        /// <summary>
        /// Builds one fresh outcomes list per call, so separate runs never add to each other's
        /// results.
        /// </summary>
        public override FSharpAsync<FSharpList<ClearedPackageJson>> Invoke(Unit unitVar)
        {
            var outcomes = new List<ClearedPackageJson>();
            // The async For runs the body for each selected package in turn, so outcomes are
            // appended in the same order as the selection. An empty selection adds nothing.
            FSharpAsync<Unit> clearAll = ExtraTopLevelOperators.DefaultAsyncBuilder.For(selected, new ClearEachPackage(handle, outcomes));
            // Delay postpones copying the list until the loop has run. Copying it here would
            // capture an empty list.
            FSharpAsync<FSharpList<ClearedPackageJson>> collect = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new OutcomesToListThunk(outcomes));
            FSharpFunc<Unit, FSharpAsync<FSharpList<ClearedPackageJson>>> thenCollect = new ReturnComputation(collect);
            // Sequences the two: clear everything first, then collect.
            return AsyncPrimitives.MakeAsync(new BindClearThenCollect(clearAll, thenCollect));
        }
    }

    internal sealed class ClearEachPackage : FSharpFunc<PackageJson, FSharpAsync<Unit>>
    {
        public SharedPackageCacheHandle handle;
        public List<ClearedPackageJson> outcomes;

        internal ClearEachPackage(SharedPackageCacheHandle handle, List<ClearedPackageJson> outcomes)
        {
            this.handle = handle;
            this.outcomes = outcomes;
        }

        public override FSharpAsync<Unit> Invoke(PackageJson package)
        {
            // Gets the clearing computation for one package, then wraps it so its result is
            // appended to the shared list.
            FSharpAsync<ClearedPackageJson> clearing = clearOneAsync(handle, package);
            return AsyncPrimitives.MakeAsync(new ClearOneAndCollect(outcomes, clearing));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the already-built collect computation, serving as the
    /// second half of BindClearThenCollect.
    /// </summary>
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<FSharpList<ClearedPackageJson>>>
    {
        public FSharpAsync<FSharpList<ClearedPackageJson>> computation2;

        internal ReturnComputation(FSharpAsync<FSharpList<ClearedPackageJson>> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FSharpList<ClearedPackageJson>> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    internal sealed class BindClearThenCollect : FSharpFunc<AsyncActivation<FSharpList<ClearedPackageJson>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<FSharpList<ClearedPackageJson>>> part2;

        internal BindClearThenCollect(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FSharpList<ClearedPackageJson>>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ClearedPackageJson>> ctxt)
        {
            // Starts computation1 and passes its unit result to part2 only after it completes.
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    internal sealed class CollectOutcome : FSharpFunc<ClearedPackageJson, FSharpAsync<Unit>>
    {
        public List<ClearedPackageJson> outcomes;

        internal CollectOutcome(List<ClearedPackageJson> outcomes)
        {
            this.outcomes = outcomes;
        }

        public override FSharpAsync<Unit> Invoke(ClearedPackageJson result)
        {
            // Appends without locking; this relies on the For loop running one package at a time,
            // so no two appends overlap.
            outcomes.Add(result);
            // Returns an empty async, which ends this iteration of the loop.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed class ClearOneAndCollect : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public List<ClearedPackageJson> outcomes;
        public FSharpAsync<ClearedPackageJson> computation;

        internal ClearOneAndCollect(List<ClearedPackageJson> outcomes, FSharpAsync<ClearedPackageJson> computation)
        {
            this.outcomes = outcomes;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs one package's clearing and passes the resulting record to CollectOutcome.
            return AsyncPrimitives.Bind(ctxt, computation, new CollectOutcome(outcomes));
        }
    }

    internal sealed class OutcomesToListThunk : FSharpFunc<Unit, FSharpAsync<FSharpList<ClearedPackageJson>>>
    {
        public List<ClearedPackageJson> outcomes;

        internal OutcomesToListThunk(List<ClearedPackageJson> outcomes)
        {
            this.outcomes = outcomes;
        }

        public override FSharpAsync<FSharpList<ClearedPackageJson>> Invoke(Unit unitVar)
        {
            // Snapshots the accumulated records into an immutable F# list at the moment the thunk
            // runs.
            FSharpList<ClearedPackageJson> results = SeqModule.ToList<ClearedPackageJson>(outcomes);
            return AsyncPrimitives.MakeAsync(new ReturnOutcomeList(results));
        }
    }

    internal sealed class ReturnOutcomeList : FSharpFunc<AsyncActivation<FSharpList<ClearedPackageJson>>, AsyncReturn>
    {
        public FSharpList<ClearedPackageJson> value;

        internal ReturnOutcomeList(FSharpList<ClearedPackageJson> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<ClearedPackageJson>> ctxt)
        {
            return AsyncActivation<FSharpList<ClearedPackageJson>>.Success(ctxt, value);
        }
    }

    internal sealed class IsRemovedOutcome : FSharpFunc<ClearedPackageJson, bool>
    {
        internal IsRemovedOutcome()
        {
        }

        public override bool Invoke(ClearedPackageJson r)
        {
            // Counts both a real removal and the dry-run wouldRemove, so the same tally works in
            // either mode. Comparisons are ordinal and case-sensitive.
            return string.Equals(r.outcome, "removed") || string.Equals(r.outcome, "wouldRemove");
        }

        internal static readonly IsRemovedOutcome Instance = new IsRemovedOutcome();
    }

    internal sealed class IsFailedOutcome : FSharpFunc<ClearedPackageJson, bool>
    {
        internal IsFailedOutcome()
        {
        }

        public override bool Invoke(ClearedPackageJson r)
        {
            // Only the failed outcome matches.
            return string.Equals(r.outcome, "failed");
        }

        internal static readonly IsFailedOutcome Instance = new IsFailedOutcome();
    }

    internal sealed class IsSkippedOutcome : FSharpFunc<ClearedPackageJson, bool>
    {
        internal IsSkippedOutcome()
        {
        }

        public override bool Invoke(ClearedPackageJson r)
        {
            // notFound counts as skipped. Together the three predicates place each outcome string
            // built in this file in exactly one group.
            return string.Equals(r.outcome, "skippedPinned")
                || string.Equals(r.outcome, "skippedExtracting")
                || string.Equals(r.outcome, "notFound");
        }

        internal static readonly IsSkippedOutcome Instance = new IsSkippedOutcome();
    }

    internal static class ListCommandHandler
    {
        /// <summary>
        /// Reads the command's option values and forwards them to listAsync; the cancellation token
        /// is not passed on.
        /// </summary>
        internal static Task<int> Invoke(ParseResult parseResult, CancellationToken _cancellationToken)
        {
            // Text read from ModeOption goes through optionalText, which yields an F# option whose
            // None is represented by null.
            FSharpOption<string> cachePathText = optionalText(parseResult.GetValue<string>(ModeOption));
            // When text is present, it is made absolute against the current directory and wrapped
            // as a single-segment FilePath. Otherwise no path override is passed.
            FSharpOption<FilePath> cachePathOverride = cachePathText != null
                ? FSharpOption<FilePath>.Some(FilePath.New(new string[] { Path.GetFullPath(cachePathText.Value) }))
                : null;

            Filters filters = toFilters(
                parseResult.GetValue<string[]>(TagsOption),
                parseResult.GetValue<string>(OutputOption),
                parseResult.GetValue<string>(CachePathOption),
                parseResult.GetValue<string>(PublisherOption),
                parseResult.GetValue<string>(NameOption),
                parseResult.GetValue<bool>(VerboseOption));

            // listAsync's task becomes the command's result; its int is the exit code.
            return listAsync(
                cachePathOverride,
                filters,
                parseResult.GetValue<string>(FormatOption),
                parseResult.GetValue<bool>(DryRunOption),
                parseResult.GetValue<string>(StateOption));
        }
    }
}
