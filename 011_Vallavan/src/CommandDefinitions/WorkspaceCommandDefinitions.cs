/*
 * Defines the play command: one recording argument checked by Play's validator, a --prism-exe
 * string option and a --headless flag, all bound to Play.PlayCommandHandler. RunCommand is created
 * once, and the other command properties return that same object.
 */
using System.CommandLine;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The `play` command (replays a recording). Play.cs reads the argument and options through
    /// these members.
    /// </summary>
    internal static class WorkspaceCommandDefinitions
    {
        /// <summary>
        /// Static initializers run in order, so this argument and the two options exist before
        /// RunCommand calls Build.
        /// </summary>
        internal static Argument<string> TargetArgument { get; } = new Argument<string>("recording")
        {
            Description = "Recording file written by record",
            Validators = { Play.RecordingArgumentValidator.Invoke },
        };

        /// <summary>
        /// Unlike the --prism-exe option in MainCommands, this one has no validator, so a missing
        /// executable is not caught during parsing.
        /// </summary>
        internal static Option<string> ConfigOption { get; } =
            new Option<string>("--prism-exe") { Description = "Desktop program executable that opens the replayed workspace" };

        internal static Option<bool> CheckOption { get; } = new Option<bool>("--headless")
        {
            Description = "Load the replayed workspace here, without the GUI, and print its module and object counts",
        };

        internal static Command RunCommand { get; } = Build();

        /// <summary>The same command under the other names Play.cs reads.</summary>
        internal static Command BuildCommand => RunCommand;

        /// <summary>
        /// Starts as RunCommand, but assigning to it replaces only this property; RunCommand and
        /// BuildCommand keep the original object.
        /// </summary>
        internal static Command TestCommand { get; set; } = RunCommand;

        static Command Build()
        {
            var cmd = new Command("play", "Replay a recording into a folder and open it in the desktop program, or load it headless");
            cmd.Arguments.Add(TargetArgument);
            cmd.Options.Add(ConfigOption);
            cmd.Options.Add(CheckOption);
            cmd.SetAction(Play.PlayCommandHandler.Invoke);
            return cmd;
        }
    }
}
