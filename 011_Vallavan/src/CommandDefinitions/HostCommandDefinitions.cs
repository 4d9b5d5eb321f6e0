/*
 * Defines the `verify` command, which checks a canonical dump folder against its manifest: one
 * positional folder, an output file, a format with a default from Verify, and a quiet flag, bound
 * to Verify.VerifyCommandHandler. Static initializers run in declaration order, so Build finds
 * each member already created. The members below StatusCommand are second names for the same
 * objects that Verify.cs reads.
 */
using System.CommandLine;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The `verify` command (integrity check of a canonical dump). Verify.cs reads the argument and
    /// options through these members.
    /// </summary>
    internal static class HostCommandDefinitions
    {
        /// <summary>
        /// The only positional argument, and it has no validator here.
        /// </summary>
        internal static Argument<string> HostArgument { get; } =
            new Argument<string>("dump-dir") { Description = "Root folder of the canonical dump" };

        internal static Option<string> CertPathOption { get; } = OutputFile();

        /// <summary>
        /// The default comes from Verify.DefaultFormatProvider; no validator is attached.
        /// </summary>
        internal static Option<string> KeyPathOption { get; } = new Option<string>("--format")
        {
            Description = "Output format: text or json",
            DefaultValueFactory = Verify.DefaultFormatProvider.Invoke,
        };

        /// <summary>
        /// "-q" is a short alias of --quiet.
        /// </summary>
        internal static Option<bool> HttpOnlyOption { get; } =
            new Option<bool>("--quiet", "-q") { Description = "Print only the failed checks" };

        /// <summary>
        /// Must stay below the argument and the three options that Build adds.
        /// </summary>
        internal static Command StatusCommand { get; } = Build();

        /// <summary>The same command, argument and options, under the other names Verify.cs reads.</summary>
        internal static Command StartCommand => StatusCommand;

        internal static Command RestartCommand { get; set; } = StatusCommand;

        internal static Argument<string> PortArgument => HostArgument;

        internal static Option<string> BindAddressOption => KeyPathOption;

        internal static Option<string> LogFileOption { get; set; } = CertPathOption;

        /// <summary>
        /// act is one more name for the --quiet option, copied once like the other settable
        /// aliases.
        /// </summary>
        internal static Option<bool> act { get; set; } = HttpOnlyOption;

        static Option<string> OutputFile()
        {
            var option = Common.Options.outputFile();
            option.Description = "Write the report to this file instead of standard output";
            return option;
        }

        static Command Build()
        {
            var cmd = new Command("verify", "Check the integrity of a canonical dump against its manifest");
            cmd.Arguments.Add(HostArgument);
            cmd.Options.Add(CertPathOption);
            cmd.Options.Add(KeyPathOption);
            cmd.Options.Add(HttpOnlyOption);
            // Verify.VerifyCommandHandler reads the parsed values back through these members.
            cmd.SetAction(Verify.VerifyCommandHandler.Invoke);
            return cmd;
        }
    }
}
