/*
 * Defines the `package-cache` parent command with its `list` and `clear` subcommands, plus one
 * shared JsonSerializerOptions for their JSON output. AddSelection adds the same seven selection
 * option instances (cache path, cache key, publisher, name, version, module id, format) to both
 * subcommands; each subcommand then adds its own options. Static initializers run in declaration
 * order, so every option exists before BuildList and BuildClear run, and both subcommands exist
 * before BuildPackageCache adds them. Most members after ServeCommand are second names for the
 * same objects.
 */
using System.CommandLine;
using System.Text.Json;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The `package-cache` command with its `list` and `clear` subcommands, and the JSON options
    /// their output is written with. PackageCache reads them through these members; both
    /// subcommands share the cache path, filter and format options.
    /// </summary>
    internal static class CoreCommandDefinitions
    {
        /// <summary>camelCase property names, indented; F# lists are written as arrays.</summary>
        internal static JsonSerializerOptions JsonOptions { get; } = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            WriteIndented = true,
        };

        /// <summary>
        /// Both JSON names return the one shared instance. Changing a property on it affects every
        /// name, and System.Text.Json refuses changes once the options have been used.
        /// </summary>
        internal static JsonSerializerOptions JsonWriteOptions => JsonOptions;

        internal static JsonSerializerOptions JsonReadOptions { get; set; } = JsonOptions;

        internal static Option<string> NameOption { get; } = new Option<string>("--cache-path")
        {
            Description = "Package cache folder to use instead of the shared one",
        };

        /// <summary>
        /// With AllowMultipleArgumentsPerToken, `--cache-key a b` gives two keys, the same as
        /// repeating the option.
        /// </summary>
        internal static Option<string[]> TagsOption { get; } = new Option<string[]>("--cache-key")
        {
            Description = "Only the package with this cache key (repeatable)",
            AllowMultipleArgumentsPerToken = true,
        };

        /// <summary>
        /// Only filters for publisher, name, version and module id are plain strings; the
        /// description says the publisher and name checks ignore case.
        /// </summary>
        internal static Option<string> ConfigFileOption { get; } =
            new Option<string>("--publisher") { Description = "Only packages of this publisher (case-insensitive)" };

        internal static Option<string> HostOption { get; } =
            new Option<string>("--name") { Description = "Only packages with this name (case-insensitive)" };

        internal static Option<string> TokenOption { get; } =
            new Option<string>("--version") { Description = "Only packages of this version" };

        internal static Option<string> ProfileOption { get; } =
            new Option<string>("--module-id") { Description = "Only packages with this module id" };

        internal static Option<bool> VerboseOption { get; } =
            new Option<bool>("--pinned") { Description = "Only packages that are pinned" };

        /// <summary>
        /// The default comes from PackageCache.FormatDefault and the check from
        /// PackageCache.FormatOptionValidator, so only the formats that validator accepts pass
        /// parsing.
        /// </summary>
        internal static Option<string> OutputPathOption { get; } = new Option<string>("--format")
        {
            Description = "Output format: text or json",
            DefaultValueFactory = PackageCache.FormatDefault.Invoke,
            Validators = { PackageCache.FormatOptionValidator.Invoke },
        };

        internal static Option<bool> NoColorOption { get; } =
            new Option<bool>("--verbose") { Description = "Show the pin holders and the commit details" };

        internal static Option<string> TagOption { get; } = OutputFile();

        /// <summary>
        /// Settable, but BuildClear has already added the original instance by the time anyone
        /// could assign a new one.
        /// </summary>
        internal static Option<bool> ForceOption { get; set; } =
            new Option<bool>("--all") { Description = "Select every package in the cache" };

        internal static Option<bool> JsonOutputOption { get; } =
            new Option<bool>("--dry-run") { Description = "Show what would be removed without removing anything" };

        /// <summary>
        /// "-y" is a short alias, so `-y` and `--yes` set the same flag.
        /// </summary>
        internal static Option<bool> QuietOption { get; set; } =
            new Option<bool>("--yes", "-y") { Description = "Remove without asking for confirmation" };

        /// <summary>
        /// Must stay below AddSelection's options and the three list-only options.
        /// </summary>
        internal static Command ListenCommand { get; } = BuildList();

        internal static Command StopCommand { get; set; } = BuildClear();

        /// <summary>
        /// Must stay below ListenCommand and StopCommand, which BuildPackageCache adds as
        /// subcommands.
        /// </summary>
        internal static Command ServeCommand { get; } = BuildPackageCache();

        /// <summary>The same commands and options, under the other names PackageCache reads.</summary>
        internal static Command LogsCommand => ListenCommand;

        internal static Command ExportCommand { get; set; } = StopCommand;

        internal static Command InitCommand => ListenCommand;

        internal static Command UpdateCommand { get; set; } = StopCommand;

        internal static Option<string> ScopeOption => TokenOption;

        internal static Option<string[]> ExcludePatternsOption => TagsOption;

        internal static Option<string> LevelOption => HostOption;

        internal static Option<string> FormatOption => OutputPathOption;

        internal static Option<string> EnvironmentOption => ProfileOption;

        internal static Option<string> WorkspaceOption => NameOption;

        internal static Option<bool> DryRunOption => JsonOutputOption;

        /// <summary>
        /// ShowDetailsOption and RecursiveOption both copy the reference to --all once.
        /// </summary>
        internal static Option<bool> ShowDetailsOption { get; set; } = ForceOption;

        internal static Option<bool> WatchOption => QuietOption;

        internal static Option<bool> SilentOption { get; set; } = QuietOption;

        internal static Option<bool> RecursiveOption { get; set; } = ForceOption;

        internal static Option<string> ThemeOption => OutputPathOption;

        static Option<string> OutputFile()
        {
            var option = Common.Options.outputFile();
            option.Description = "Also write the JSON result to this file";
            return option;
        }

        /// <summary>
        /// Both subcommands receive these same instances, so a change to one selection option
        /// applies to list and clear alike.
        /// </summary>
        static void AddSelection(Command cmd)
        {
            cmd.Options.Add(NameOption);
            cmd.Options.Add(TagsOption);
            cmd.Options.Add(ConfigFileOption);
            cmd.Options.Add(HostOption);
            cmd.Options.Add(TokenOption);
            cmd.Options.Add(ProfileOption);
            cmd.Options.Add(OutputPathOption);
        }

        static Command BuildList()
        {
            var cmd = new Command("list", "List the packages in the package cache");
            // Shared selection options first, then the list-only flags and the output file.
            AddSelection(cmd);
            cmd.Options.Add(VerboseOption);
            cmd.Options.Add(NoColorOption);
            cmd.Options.Add(TagOption);
            cmd.SetAction(PackageCache.ListCommandHandler.Invoke);
            return cmd;
        }

        static Command BuildClear()
        {
            // Shared selection options first, then --all, --dry-run and --yes.
            var cmd = new Command("clear", "Remove packages from the package cache; pinned packages are skipped");
            AddSelection(cmd);
            cmd.Options.Add(ForceOption);
            cmd.Options.Add(JsonOutputOption);
            cmd.Options.Add(QuietOption);
            cmd.SetAction(PackageCache.ClearCommandHandler.Invoke);
            return cmd;
        }

        static Command BuildPackageCache()
        {
            // Has no action of its own; only its subcommands run handlers.
            var cmd = new Command("package-cache", "Show or clear the shared cache of .app symbol packages");
            cmd.Subcommands.Add(ListenCommand);
            cmd.Subcommands.Add(StopCommand);
            return cmd;
        }
    }
}
