/*
 * Lists and clears entries of a shared package cache for the package-cache command. Cache entries
 * are projected into JSON records, filtered and sorted, then either rendered as console output or
 * written as JSON. The F# Async helpers only wrap computation objects in Delay, so no cache work
 * runs until the returned async is started, and it runs again on each start. listAsync and
 * clearAsync instead start struct state machines at once and hand back their Task<int>. The JSON
 * settings, commands and options are not stored here: every property reads CoreCommandDefinitions,
 * and each setter writes back to it.
 */
namespace Vallavan.PrismCmd
{
    using System;
    using System.Collections.Generic;
    using System.CommandLine;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text.Json;
    using System.Threading.Tasks;
    using CommandDefinitions;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Spectre.Console;
    using Vallavan.FileSystem;
    using Vallavan.Workspace;

    [RequireQualifiedAccess]
    public static partial class PackageCache
    {
        internal const int OutputVersion = 1;

        /// <summary>
        /// Compared case-insensitively by isJson and isQuietLaunch, so "JSON" and "Json" select the
        /// same format.
        /// </summary>
        internal const string FormatJson = "json";

        /// <summary>
        /// Returns the CoreCommandDefinitions instance itself rather than a copy of its settings.
        /// </summary>
        internal static JsonSerializerOptions serializerOptions
        {
            get { return CoreCommandDefinitions.JsonOptions; }
        }

        internal static JsonSerializerOptions JsonWriteOptions
        {
            get { return CoreCommandDefinitions.JsonWriteOptions; }
        }

        internal static JsonSerializerOptions JsonReadOptions
        {
            get { return CoreCommandDefinitions.JsonReadOptions; }
            // Replaces the read options for every caller of
            // CoreCommandDefinitions.JsonReadOptions, not only this class.
            set { CoreCommandDefinitions.JsonReadOptions = value; }
        }

        internal static FSharpAsync<Tuple<SharedPackageCacheHandle, bool>> attachAsync(FSharpOption<FilePath> cachePathOverride, Serilog.ILogger logger)
        {
            // The OpenCacheAsync object is built now with its arguments, but Delay postpones its
            // body until the async runs.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<SharedPackageCacheHandle, bool>>(
                new OpenCacheAsync(cachePathOverride, logger));
        }

        /// <summary>
        /// Checks the flags in a fixed order and returns the label for the first match; any work
        /// state that is none of the four checked ones reports "ready".
        /// </summary>
        internal static string stateOf(IPackageCacheModuleAgent agent)
        {
            var state = agent.WorkState;
            if (state.IsInitial) return "initial";
            if (state.IsProcessingPackage) return "extracting";
            if (state.IsFailed) return "failed";
            if (state.IsStopped) return "stopped";
            return "ready";
        }

        internal static PinOwnerJson ownerJson(string scope, PackageCacheLocks.PinOwner owner)
        {
            // Absent F# options are represented as null, so each ?.Value turns a missing field
            // into a JSON null. StartedUtc uses the "o" round-trip format with the invariant
            // culture, so the timestamp text does not depend on the machine's locale.
            return new PinOwnerJson(
                scope,
                owner.Summary,
                owner.Host?.Value,
                owner.ProcessName?.Value,
                owner.ProcessId?.Value,
                owner.Port?.Value,
                owner.Workspace?.Value,
                owner.Mode?.Value,
                owner.StartedUtc?.Value.ToString("o", CultureInfo.InvariantCulture));
        }

        internal static PinOwnerJson localOwnerJson(string holder)
        {
            // Uses scope "local" and puts the holder in both the summary and the workspace slots;
            // every other field is null.
            return new PinOwnerJson("local", holder, null, null, null, null, holder, null, null);
        }

        internal static FSharpAsync<PackageJson> projectAsync(SharedPackageCacheHandle handle,
            IReadOnlyDictionary<string, int> foreignCounts,
            IPackageCacheModuleAgent agent)
        {
            // Deferred like attachAsync; the per-package projection runs only when the returned
            // async is run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<PackageJson>(
                new ProjectPackageDelayed(handle, foreignCounts, agent));
        }

        internal static bool matches(string value, FSharpOption<string> expected)
        {
            // A null option is F# None, meaning no filter was given, so every value matches.
            if (expected == null)
            {
                return true;
            }
            // Ordinal and case-insensitive, so "ABC" matches an expected "abc", but no
            // culture-specific folding is applied.
            return string.Equals(value, expected.Value, StringComparison.OrdinalIgnoreCase);
        }

        internal static FSharpList<PackageJson> select(Filters filters, FSharpList<PackageJson> packages)
        {
            // List.filter keeps the relative order of the packages it retains.
            return ListModule.Filter(new FilterPredicate(filters), packages);
        }

        internal static FSharpList<PackageJson> ordered(FSharpList<PackageJson> packages)
        {
            // List.sortWith is stable, so packages that PackageComparer rates equal keep their
            // incoming order.
            return ListModule.SortWith(PackageComparer.Instance, packages);
        }

        internal static string formatBytes(long bytes)
        {
            // Divides by 1024 until the value is below 1024 or the last unit is reached. For
            // example, 1536 gives 1.5 after one step and prints "1.5 KB". Anything beyond the TB
            // range stays in TB, such as "2048.0 TB".
            var units = new[] { "B", "KB", "MB", "GB", "TB" };
            double value = bytes;
            int unit = 0;
            while (value >= 1024.0 && unit < units.Length - 1)
            {
                value = value / 1024.0;
                unit = unit + 1;
            }
            // Keep byte counts exact and format larger units with one decimal place.
            if (unit == 0)
            {
                // Negative counts never enter the loop and also end up here, printed unchanged,
                // such as "-5 B".
                return bytes.ToString(CultureInfo.InvariantCulture) + " B";
            }
            return value.ToString("F1", CultureInfo.InvariantCulture) + " " + units[unit];
        }

        internal static void renderList(ListResultJson result, bool verbose)
        {
            var table = new Table();
            table.Border = TableBorder.Rounded;
            table.AddColumn("Publisher");
            table.AddColumn("Name");
            table.AddColumn("Version");
            table.AddColumn(new TableColumn("Size").RightAligned());
            table.AddColumn("State");
            table.AddColumn(new TableColumn("Pins").RightAligned());
            // The header is added only when verbose, and the matching cell is added under the same
            // flag further down, so every row has as many cells as the table has columns.
            if (verbose)
            {
                table.AddColumn("Held by");
            }
            foreach (var p in result.PackagesValue)
            {
                int localCount = p.LocalPinCountValue;
                int foreignCount = p.ForeignPinCountValue;
                string pins;
                // Builds the pin text from the two counts. Zero of both gives "-", only local pins
                // give "2", only peer pins give "3 (peer)", and 2 local with 1 peer gives "2 + 1
                // (peer)".
                if (localCount == 0 && foreignCount == 0)
                {
                    pins = "-";
                }
                else if (foreignCount == 0)
                {
                    pins = localCount.ToString(CultureInfo.InvariantCulture);
                }
                else if (localCount == 0)
                {
                    pins = foreignCount.ToString(CultureInfo.InvariantCulture) + " (peer)";
                }
                else
                {
                    pins = localCount.ToString(CultureInfo.InvariantCulture) + " + " + foreignCount.ToString(CultureInfo.InvariantCulture) + " (peer)";
                }
                // Publisher, name, version and owner summaries are escaped because the cells are
                // parsed as Spectre markup, where a bracket in the text would start a tag. The
                // size, state and pin cells are added as they are.
                var cells = new List<string>
                {
                    Markup.Escape(p.PublisherValue),
                    Markup.Escape(p.NameValue),
                    Markup.Escape(p.VersionValue),
                    formatBytes(p.SizeInBytesValue),
                    p.StateValue,
                    pins
                };
                if (verbose)
                {
                    // A null owner list leaves the cell empty, and several owners are joined with
                    // "; ".
                    var owners = p.PinOwnersValue == null
                        ? ""
                        : string.Join("; ", p.PinOwnersValue.Select(o => Markup.Escape(o.summaryValue)));
                    cells.Add(owners);
                }
                table.AddRow(cells.ToArray());
            }
            AnsiConsole.Write(table);
            // The path is escaped so that brackets in it cannot close the surrounding [grey] tag
            // early.
            AnsiConsole.MarkupLine(
                "[grey]" + result.PackageCountValue.ToString(CultureInfo.InvariantCulture)
                + " package(s), " + formatBytes(result.TotalSizeInBytesValue)
                + ", " + result.PinnedCountValue.ToString(CultureInfo.InvariantCulture)
                + " pinned. Cache: " + Markup.Escape(result.CachePathValue) + "[/]");
        }

        internal static void renderClear(ClearResultJson result)
        {
            // Writes through WriteLine, which does not parse markup, so the package fields are
            // printed without escaping.
            foreach (var p in result.packages)
            {
                string owners;
                // The " - held by" suffix appears only when at least one owner is listed.
                if (p.pinOwners == null || p.pinOwners.Length == 0)
                {
                    owners = "";
                }
                else
                {
                    owners = " - held by " + string.Join("; ", p.pinOwners.Select(o => o.summaryValue));
                }
                AnsiConsole.WriteLine(p.outcome + ": " + p.publisher + " " + p.name + " " + p.version + owners);
            }
            // With dryRun2 set, the summary reads "would remove" and the removed and reclaimed
            // figures describe the planned deletion.
            var verb = result.dryRun2 ? "would remove" : "removed";
            AnsiConsole.MarkupLine(
                "[grey]" + result.selectedCount.ToString(CultureInfo.InvariantCulture)
                + " selected, " + result.removedCount.ToString(CultureInfo.InvariantCulture)
                + " " + verb
                + ", " + result.skippedCount.ToString(CultureInfo.InvariantCulture)
                + " skipped, " + result.failedCount.ToString(CultureInfo.InvariantCulture)
                + " failed, " + formatBytes(result.reclaimedBytes) + " reclaimed.[/]");
        }

        /// <summary>
        /// --yes skips every check. Otherwise a prompt is shown only on an interactive console with
        /// input that is not redirected and output that is not JSON. In every other case the method
        /// writes the refusal to stderr, where it stays out of any JSON on stdout, and returns
        /// false. The prompt's default answer is false, so just pressing Enter also declines.
        /// </summary>
        internal static bool confirm(bool assumeYes, int count, bool asJson)
        {
            if (assumeYes)
            {
                return true;
            }
            if (asJson || Console.IsInputRedirected || !AnsiConsole.Profile.Capabilities.Interactive)
            {
                Console.Error.WriteLine("Refusing to delete " + count.ToString(CultureInfo.InvariantCulture) + " package(s) without confirmation. Re-run with --yes.");
                return false;
            }
            return AnsiConsole.Confirm("Delete " + count.ToString(CultureInfo.InvariantCulture) + " package(s) from the cache?", false);
        }

        internal static bool isJson(string value)
        {
            return string.Equals(value, FormatJson, StringComparison.OrdinalIgnoreCase);
        }

        internal static FSharpOption<string> optionalText(string value)
        {
            // Null, empty and whitespace-only text become None. Any other text is wrapped as it
            // is, without trimming, so "  abc " keeps its spaces.
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }
            return FSharpOption<string>.Some(value);
        }

        internal static FSharpAsync<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>> readCacheAsync(FSharpOption<FilePath> cachePathOverride, Serilog.ILogger logger)
        {
            // Deferred: attaching to the cache and loading its package list both happen inside the
            // async when it runs.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<SharedPackageCacheHandle, bool, FSharpList<PackageJson>>>(
                new AttachAndLoad(cachePathOverride, logger));
        }

        internal static Task<int> listAsync(FSharpOption<FilePath> cachePathOverride, Filters filters, string format, bool verbose, string outputFile)
        {
            // The arguments are copied into the struct before Start, because Start takes it by
            // reference and runs MoveNext at once, synchronously, until the first await that is
            // not yet complete. The builder must exist before Start, because its Task is what is
            // returned.
            var machine = default(ListPackagesStateMachine);
            machine.cachePathOverride = cachePathOverride;
            machine.filters = filters;
            machine.format = format;
            machine.verbose = verbose;
            machine.outputFile = outputFile;
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<int>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            return machine.Data.MethodBuilder.Task;
        }

        internal static FSharpAsync<ClearedPackageJson> clearOneAsync(SharedPackageCacheHandle handle, PackageJson package)
        {
            // Each call covers one package, and nothing is removed until the returned async is
            // run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ClearedPackageJson>(
                new ClearPackageComputation(handle, package));
        }

        internal static Task<int> clearAsync(FSharpOption<FilePath> cachePathOverride, Filters filters, bool clearAll, bool dryRun, bool assumeYes, string format)
        {
            // Same start-up sequence as listAsync, with the clear arguments copied into a separate
            // state machine struct.
            var machine = default(ListAsyncStateMachine);
            machine.cachePathOverride = cachePathOverride;
            machine.filters = filters;
            machine.clearAll = clearAll;
            machine.dryRun = dryRun;
            machine.assumeYes = assumeYes;
            machine.format = format;
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<int>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            return machine.Data.MethodBuilder.Task;
        }

        public static bool isQuietLaunch(string[] argv)
        {
            // Returns true only when a package-cache token is present and some argument equals
            // "json" or "--format=json", ignoring case. So "--format json" as two tokens matches
            // through the bare "json", and a bare "json" anywhere on the line counts as well.
            if (ArgsContainToken(argv, "package-cache"))
            {
                return Array.Exists(argv, arg =>
                    string.Equals(arg, FormatJson, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(arg, "--format=json", StringComparison.OrdinalIgnoreCase));
            }
            // Without a package-cache token, the JSON arguments are not examined at all.
            return false;
        }

        /// <summary>
        /// This accessor and the ones after it each return the CoreCommandDefinitions member named
        /// in its own body, whatever the property itself is called. To see how a command or option
        /// is defined, follow that member.
        /// </summary>
        public static Command command
        {
            get { return CoreCommandDefinitions.ServeCommand; }
        }

        internal static Command ListCommand
        {
            get { return CoreCommandDefinitions.ListenCommand; }
        }

        internal static Command ClearCommand
        {
            get { return CoreCommandDefinitions.StopCommand; }
            // The setter swaps the command object shared with CoreCommandDefinitions, so anything
            // that reads either name afterwards gets the new one.
            set { CoreCommandDefinitions.StopCommand = value; }
        }

        internal static Command InfoCommand
        {
            get { return CoreCommandDefinitions.LogsCommand; }
        }

        internal static Command PruneCommand
        {
            get { return CoreCommandDefinitions.ExportCommand; }
            set { CoreCommandDefinitions.ExportCommand = value; }
        }

        internal static Option<string> FormatOption
        {
            get { return CoreCommandDefinitions.OutputPathOption; }
        }

        internal static Option<string[]> TagsOption
        {
            get { return CoreCommandDefinitions.TagsOption; }
        }

        internal static Option<string> OutputOption
        {
            get { return CoreCommandDefinitions.ConfigFileOption; }
        }

        internal static Option<string> CachePathOption
        {
            get { return CoreCommandDefinitions.HostOption; }
        }

        internal static Option<string> PublisherOption
        {
            get { return CoreCommandDefinitions.TokenOption; }
        }

        internal static Option<string> NameOption
        {
            get { return CoreCommandDefinitions.ProfileOption; }
        }

        internal static Option<bool> VerboseOption
        {
            get { return CoreCommandDefinitions.VerboseOption; }
        }

        /// <summary>
        /// Reads and writes go to CoreCommandDefinitions.QuietOption, so an assignment here also
        /// changes what that member returns.
        /// </summary>
        internal static Option<bool> YesOption
        {
            get { return CoreCommandDefinitions.QuietOption; }
            set { CoreCommandDefinitions.QuietOption = value; }
        }

        internal static Option<bool> DryRunOption
        {
            get { return CoreCommandDefinitions.NoColorOption; }
        }

        internal static Option<bool> ClearAllOption
        {
            get { return CoreCommandDefinitions.ForceOption; }
            // Writes through to CoreCommandDefinitions.ForceOption, the member every later read of
            // this property returns.
            set { CoreCommandDefinitions.ForceOption = value; }
        }

        internal static Option<string> ModeOption
        {
            get { return CoreCommandDefinitions.NameOption; }
        }

        internal static Option<string> StateOption
        {
            get { return CoreCommandDefinitions.TagOption; }
        }

        internal static Command ShowCommand
        {
            get { return CoreCommandDefinitions.InitCommand; }
        }

        internal static Command RemoveCommand
        {
            get { return CoreCommandDefinitions.UpdateCommand; }
            // Writes through to CoreCommandDefinitions.UpdateCommand, and this property holds no
            // copy of its own.
            set { CoreCommandDefinitions.UpdateCommand = value; }
        }

        internal static Option<string> VersionOption
        {
            get { return CoreCommandDefinitions.ScopeOption; }
        }

        internal static Option<string[]> HeldByOption
        {
            get { return CoreCommandDefinitions.ExcludePatternsOption; }
        }

        internal static Option<string> ScopeOption
        {
            get { return CoreCommandDefinitions.LevelOption; }
        }

        internal static Option<string> SortOption
        {
            get { return CoreCommandDefinitions.FormatOption; }
        }

        internal static Option<string> FilterTextOption
        {
            get { return CoreCommandDefinitions.EnvironmentOption; }
        }

        internal static Option<string> ExportOption
        {
            get { return CoreCommandDefinitions.WorkspaceOption; }
        }

        internal static Option<bool> JsonOption
        {
            get { return CoreCommandDefinitions.DryRunOption; }
        }

        internal static Option<bool> ForceOption
        {
            get { return CoreCommandDefinitions.ShowDetailsOption; }
            // Writes through to CoreCommandDefinitions.ShowDetailsOption, which is also what the
            // getter returns.
            set { CoreCommandDefinitions.ShowDetailsOption = value; }
        }

        internal static Option<bool> NoPromptOption
        {
            // Returns CoreCommandDefinitions.WatchOption, with no setter, so this option can only
            // be replaced through that class.
            get { return CoreCommandDefinitions.WatchOption; }
        }
    }
}
