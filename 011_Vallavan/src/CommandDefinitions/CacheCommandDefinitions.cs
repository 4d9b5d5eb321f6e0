/*
 * Defines the `record` command: one workspace argument and four options, each checked by a Record
 * validator or given a Record default, built into a command whose action is
 * Record.RecordCommandHandler. Static initializers run in declaration order, so Build, called from
 * PullCommand, finds every member it adds already created. The members below PullCommand are
 * second names that the Record module reads.
 */
using System.CommandLine;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The `record` command (records a workspace into a replayable recording). The Record module
    /// reads the argument and options through these members.
    /// </summary>
    internal static class CacheCommandDefinitions
    {
        /// <summary>
        /// Uses Record's own workspace validator, not the Common one that the other commands use.
        /// </summary>
        internal static Argument<string> PackageArgument { get; } = new Argument<string>("workspace")
        {
            Description = "Workspace folder or .code-workspace file to record",
            Validators = { Record.WorkspaceArgumentValidator.Invoke },
        };

        internal static Option<string> RegistryOption { get; } = OutputFile();

        internal static Option<string> VersionOption { get; } = new Option<string>("--package-cache")
        {
            Description = "Package cache folder to resolve the workspace's packages from",
            Validators = { Record.PackageCachePathValidator.Invoke },
        };

        internal static Option<string> TimeoutOption { get; } = new Option<string>("--user-settings")
        {
            Description = "AL user settings file to record with the workspace",
            Validators = { Record.UserSettingsPathValidator.Invoke },
        };

        /// <summary>
        /// Without the flag, the default comes from Record.NeverFilter; the description says the
        /// .al sources are recorded only when the flag is given.
        /// </summary>
        internal static Option<bool> ForceUpdateOption { get; } = new Option<bool>("--include-al-sources")
        {
            Description = "Also record the workspace's .al source files",
            DefaultValueFactory = Record.NeverFilter.Invoke,
        };

        /// <summary>
        /// Must stay below the argument and the four options that Build adds.
        /// </summary>
        internal static Command PullCommand { get; } = Build();

        /// <summary>The same command and options, under the other names the Record module reads.</summary>
        internal static Command PushCommand => PullCommand;

        /// <summary>
        /// Get-only aliases such as PushCommand and ChannelOption follow every read; settable ones
        /// such as this one copy the reference once during type initialization.
        /// </summary>
        internal static Command SyncCommand { get; set; } = PullCommand;

        internal static Option<string> CacheDirOption { get; set; } = RegistryOption;

        internal static Option<string> ChannelOption => VersionOption;

        internal static Option<string> MirrorOption { get; set; } = VersionOption;

        internal static Option<string> AuthTokenOption => TimeoutOption;

        internal static Option<string> ProxyOption { get; set; } = TimeoutOption;

        internal static Option<bool> PruneOption { get; set; } = ForceUpdateOption;

        static Option<string> OutputFile()
        {
            var option = Common.Options.outputFile();
            // Only the description changes; the default name is derived from the workspace name
            // with the .prismrec extension.
            option.Description = "Recording file to write (default <workspace name>.prismrec in the current folder)";
            return option;
        }

        static Command Build()
        {
            // Options are registered in this order: output file, package cache, user settings,
            // sources flag.
            var cmd = new Command("record", "Record a workspace (settings, app.json, packages, optionally sources) into one file that play replays");
            cmd.Arguments.Add(PackageArgument);
            cmd.Options.Add(RegistryOption);
            cmd.Options.Add(VersionOption);
            cmd.Options.Add(TimeoutOption);
            cmd.Options.Add(ForceUpdateOption);
            cmd.SetAction(Record.RecordCommandHandler.Invoke);
            return cmd;
        }
    }
}
