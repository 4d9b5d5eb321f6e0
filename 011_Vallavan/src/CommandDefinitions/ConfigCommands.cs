/*
 * Defines the `open` command: a workspace argument, a file and character offset to locate the
 * definition, and the desktop program to start if needed, all bound to Open.OpenCommandHandler.
 * Static initializers run in declaration order, so Build finds every member already created. The
 * members below ConfigCommand are second names that Open.cs reads.
 */
using System;
using System.CommandLine;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The `open` command: `open &lt;workspace&gt; [--file &lt;path&gt;] [--offset &lt;n&gt;] [--prism-exe &lt;path&gt;]`.
    /// Open.cs reads the argument and options through these members.
    /// </summary>
    internal static class ConfigCommands
    {
        /// <summary>
        /// Checked during parsing by Common.Arguments.WorkspaceValidator.
        /// </summary>
        internal static Argument<string> ConfigPathArgument { get; } = 
            new Argument<string>("workspace")
            {
                Description = "Workspace folder or .code-workspace file",
                Validators = { Common.Arguments.WorkspaceValidator.Invoke },
            };

        internal static Option<string> ConfigKeyOption { get; } =
            new Option<string>("--file") { Description = "Source file to go to the definition in" };

        /// <summary>
        /// Has no default factory or validator, so an absent offset reads as the int default, 0.
        /// </summary>
        internal static Option<int> ConfigLimitOption { get; } =
            new Option<int>("--offset") { Description = "Character offset of the word in the file" };

        /// <summary>
        /// Checked by Common.Options.ExecutableValidator. No alias member points to this option.
        /// </summary>
        internal static Option<string> ConfigValueOption { get; } = 
            new Option<string>("--prism-exe")
            {
                Description = "Desktop program executable to start when it is not running",
                Validators = { Common.Options.ExecutableValidator.Invoke },
            };

        /// <summary>
        /// Must stay below the four members that Build adds.
        /// </summary>
        internal static Command ConfigCommand { get; } = Build();

        /// <summary>The same command and options, under the other names Open.cs reads.</summary>
        internal static Command ConfigAllCommand => ConfigCommand;

        /// <summary>
        /// Settable aliases take the reference once; assigning one later does not change the
        /// command.
        /// </summary>
        internal static Command ConfigActiveCommand { get; set; } = ConfigCommand;

        internal static Option<string> ConfigActiveKeyOption { get; set; } = ConfigKeyOption;

        internal static Option<int> ConfigActiveLimitOption { get; set; } = ConfigLimitOption;

        static Command Build()
        {
            var cmd = new Command("open", "Open the workspace in the desktop program and go to the definition at the file offset");
            cmd.Arguments.Add(ConfigPathArgument);
            cmd.Options.Add(ConfigKeyOption);
            cmd.Options.Add(ConfigLimitOption);
            cmd.Options.Add(ConfigValueOption);
            // Open.OpenCommandHandler reads the parsed values back through these members.
            cmd.SetAction(Open.OpenCommandHandler.Invoke);
            return cmd;
        }
    }
}
