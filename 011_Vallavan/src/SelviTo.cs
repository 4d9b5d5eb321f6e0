/*
 * Runs the command-line program and draws its logo. main scans argv for an MCP server command or a
 * quiet launch; in that case it loads the license directly, and otherwise it calls rw. For non-MCP
 * runs it records a "cli" host description, builds a System.CommandLine root command and registers
 * the subcommands, adding the developer ones only when that license feature is enabled. It then
 * parses and invokes argv. hsvToColor and renderPrismFrame turn the logo into Spectre markup with
 * a diagonal colour gradient, and printPrismLogo picks plain, gradient or single-colour output.
 * The nested FSharpFunc classes wrap LicenseManager calls as F# function values for the command
 * builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommandDefinitions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class SelviTo {
    /// <summary>
    /// Reading AsciiLogo runs LogoAssets' static constructor first, so the logo is already built
    /// when this initializer reads it.
    /// </summary>
    public static string PrismAscii { get; } = LogoAssets.AsciiLogo;

    /// <summary>
    /// Converts HSV to an RGB colour: h is in degrees and may be any value, because it is wrapped
    /// into 0..360; s and v act as 0..1 fractions, and each channel is clamped and truncated to a
    /// byte. Example h=310, s=0.7, v=0.95: chroma 0.665, sector 5.17, secondary 0.554, offset
    /// 0.285, giving (242, 72, 213).
    /// </summary>
    internal static Spectre.Console.Color hsvToColor(double h, double s, double v)
    {
        double chroma = v * s;
        // The double modulo also wraps negative hues, e.g. h=-30 gives -30, then 330, so sector is
        // 5.5.
        double sector = (h % 360.0 + 360.0) % 360.0 / 60.0;
        // secondary ramps up and down inside each 60-degree sector, e.g. sector 5.17 gives 0.665 *
        // (1 - 0.17) = 0.554.
        double secondary = chroma * (1.0 - Math.Abs(sector % 2.0 - 1.0));
        double red = default(double);
        double green = default(double);
        double blue = default(double);
        // sector lies in [0, 6), so the cast yields 0..5 and the default branch covers sector 5
        // (magenta to red).
        switch ((int)sector)
        {
        case 0:
            red = chroma;
            green = secondary;
            blue = 0.0;
            break;
        case 1:
            red = secondary;
            green = chroma;
            blue = 0.0;
            break;
        case 2:
            red = 0.0;
            green = chroma;
            blue = secondary;
            break;
        case 3:
            red = 0.0;
            green = secondary;
            blue = chroma;
            break;
        case 4:
            red = secondary;
            green = 0.0;
            blue = chroma;
            break;
        default:
            red = chroma;
            green = 0.0;
            blue = secondary;
            break;
        }
        // Adding offset to every channel lifts the largest one to exactly v.
        double offset = v - chroma;
        byte r = (byte)Math.Clamp((red + offset) * 255.0, 0.0, 255.0);
        byte g = (byte)Math.Clamp((green + offset) * 255.0, 0.0, 255.0);
        // red is reused to hold the blue channel; r was computed before this line, so it is
        // unaffected.
        red = blue + offset;
        return new Spectre.Console.Color(r, g, (byte)Math.Clamp(red * 255.0, 0.0, 255.0));
    }

    /// <summary>
    /// Builds Spectre markup for the whole logo. Each non-space character gets its own hex colour
    /// tag, and its hue moves from 310 to 220 along the row+column diagonal. phase shifts the
    /// gradient by that fraction of a cycle, and only its fractional part matters.
    /// </summary>
    internal static string renderPrismFrame(double phase)
    {
        // Both CRLF and bare CR become LF before splitting, so each row of the art becomes exactly
        // one element whatever line endings the literal carries.
        string[] lines = PrismAscii.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n', StringSplitOptions.None);
        int lineCount = lines.Length;
        int[] lineLengths = lines.Select(line => line.Length).ToArray();
        if (lineLengths.Length == 0)
        {
            throw new ArgumentException(LanguagePrimitives.ErrorStrings.InputArrayEmptyString, "array");
        }
        int maxWidth = lineLengths[0];
        for (int k = 1; k < lineLengths.Length; k++)
        {
            if (lineLengths[k] > maxWidth)
            {
                maxWidth = lineLengths[k];
            }
        }
        // The largest col+row is (maxWidth-1)+(lineCount-1) = span-2, so position stays below 1
        // before phase. For example, 50 columns and 20 rows give span 70 and a last position of
        // 68/70.
        int span = maxWidth + lineCount;
        if (span < 1)
        {
            span = 1;
        }

        double diagonal = span;
        StringBuilder stringBuilder = new StringBuilder();
        for (int row = 0; row < lines.Length; row++)
        {
            string text = lines[row];
            int col = 0;
            int last = text.Length - 1;
            // For an empty row last is -1, so the do-while is skipped and only the row separator
            // is written.
            if (last >= col)
            {
                do
                {
                    char c = text[col];
                    // Spaces are written without markup, but col still advances, so the gradient
                    // keeps its place along the row.
                    if (c == ' ')
                    {
                        stringBuilder.Append(' ');
                    }
                    else
                    {
                        double position = ((double)col + (double)row) / diagonal;
                        // C# % keeps the sign of the dividend, so a negative phase can leave a
                        // negative remainder; the next step wraps it, e.g. 0.1 + (-0.25) gives
                        // -0.15, which becomes 0.85.
                        double shifted = (position + phase) % 1.0;
                        if (shifted < 0.0)
                        {
                            shifted += 1.0;
                        }
                        double t = Math.Clamp(shifted, 0.0, 1.0);
                        // The hue runs linearly from 310 at t=0 to 220 at t=1 (t=0.5 gives 265);
                        // saturation 0.7 and value 0.95 stay fixed.
                        Spectre.Console.Color color = hsvToColor(310.0 + (220.0 - 310.0) * t, 0.7, 0.95);
                        // The tag spells the colour as six hex digits, e.g. (242, 72, 213) gives
                        // [#F248D5]. Markup.Escape doubles '[' and ']' so that logo characters
                        // cannot be read as markup.
                        stringBuilder.Append("[" + $"#{color.R:X2}{color.G:X2}{color.B:X2}" + "]" + Spectre.Console.Markup.Escape(c.ToString()) + "[/]");
                    }
                    col++;
                }
                while (col != last + 1);
            }
            // Rows are joined with '\n', and nothing follows the last row.
            if (row < lines.Length - 1)
            {
                stringBuilder.Append('\n');
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Prints plain text when NO_COLOR is set to a non-empty value or the console is not
    /// interactive; that check comes first, so it wins even on a true-colour console. Otherwise it
    /// prints the gradient frame on true-colour consoles and one solid colour elsewhere.
    /// </summary>
    public static void printPrismLogo()
    {
        Spectre.Console.Capabilities capabilities = Spectre.Console.AnsiConsole.Profile.Capabilities;
        bool flag = capabilities.ColorSystem == Spectre.Console.ColorSystem.TrueColor;
        bool interactive = capabilities.Interactive;
        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NO_COLOR")) || !interactive)
        {
            Spectre.Console.AnsiConsole.WriteLine(PrismAscii);
        }
        else if (flag)
        {
            // Draws a single static frame at phase 0. The frame carries no trailing newline, and
            // Markup adds none.
            Spectre.Console.AnsiConsole.Markup(renderPrismFrame(0.0));
        }
        else
        {
            // The text is escaped before it is wrapped in the colour tag, so brackets in the art
            // print literally.
            Spectre.Console.AnsiConsole.MarkupLine("[mediumpurple1]" + Spectre.Console.Markup.Escape(PrismAscii) + "[/]");
        }
    }

    [EntryPoint]
    public static int main(string[] argv)
    {
        LogoAssets.ExitStatus = 0;
        _ = LogoAssets.ExitStatus;
        // Throws ArgumentNullException with the parameter name "array" for a null argv.
        if (argv == null)
        {
            throw new ArgumentNullException("array");
        }
        // The scan stops at the first argument equal to any of the three MCP server command names,
        // wherever it appears in argv.
        bool isMcpServer = false;
        int index = 0;
        while (!isMcpServer && index < argv.Length)
        {
            string text = argv[index];
            isMcpServer = string.Equals(text, "mcp-server-http") || string.Equals(text,
            "mcp-server") || string.Equals(text, "mcp-server-stdio");
            index++;
        }
        // In a quiet run, a failed license load only writes a warning to standard error and
        // start-up goes on; in other runs rw is called instead.
        bool isQuiet = isMcpServer || global::Vallavan.PrismCmd.PackageCache.isQuietLaunch(argv);
        if (isQuiet)
        {
            try
            {
                global::Vallavan.License.LicenseManager.Instance.Load();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("warning: license load failed: " + ex.Message);
            }
        }
        else
        {
            rw(null);
        }
        if (!isMcpServer)
        {
            // firstArgument is the first argument that does not start with '-', or None when every
            // argument is a flag. The two null casts below are F# None values.
            FSharpOption<string> firstArgument = ArrayModule.TryFind<string>(NonFlagArgumentPredicate.Instance, argv);
            global::Vallavan.Workspace.PackageCacheLocks.describeHost(FSharpOption<global::Vallavan.Workspace.PackageCacheLocks.PinHostDescription>.Some(new global::Vallavan.Workspace.PackageCacheLocks.PinHostDescription("cli", firstArgument, (FSharpOption<string>)null, (FSharpOption<int>)null)));
        }
        global::System.CommandLine.RootCommand rootCommand = new global::System.CommandLine.RootCommand("");
        rootCommand.Description = "Vallavan Prism for AL command line interface.\n\n" + global::Vallavan.PrismCmd.PrismCmdExitCodes.helpText;
        IList<global::System.CommandLine.Command> subcommands = ((global::System.CommandLine.Command)rootCommand).Subcommands;
        ICollection<global::System.CommandLine.Command> reportTarget = (ICollection<global::System.CommandLine.Command>)subcommands;
        global::Vallavan.License.LicenseManager instance = global::Vallavan.License.LicenseManager.Instance;
        // The report command receives license checks as an F# function over the shared
        // LicenseManager singleton.
        reportTarget.Add(global::Vallavan.PrismCmd.Report.command(new FeatureCheck(instance)));
        IList<global::System.CommandLine.Command> subcommands2 = ((global::System.CommandLine.Command)rootCommand).Subcommands;
        ICollection<global::System.CommandLine.Command> licenseTarget = (ICollection<global::System.CommandLine.Command>)subcommands2;
        // The license command receives the license file path plus loader, saver and machine-code
        // functions, all bound to the same singleton instance.
        string licenseFilePath = global::Vallavan.License.LicenseManager.Instance.LicenseFilePath;
        instance = global::Vallavan.License.LicenseManager.Instance;
        LicenseLoader load = new LicenseLoader(instance);
        instance = global::Vallavan.License.LicenseManager.Instance;
        LicenseSaver save = new LicenseSaver(instance);
        instance = global::Vallavan.License.LicenseManager.Instance;
        licenseTarget.Add(global::Vallavan.PrismCmd.LicenseStatus.command(licenseFilePath, load, save, new MachineCodeProvider(instance)));
        ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.McpServer.command);
        ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.McpServer.stdioCommand);
        ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.McpSchema.command);
        ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.PackageCache.command);
        ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.Open.command);
        // Developer commands are registered only when LicenseManager reports the Developer feature
        // as enabled at this point; in quiet runs the Load call above has already run.
        if (global::Vallavan.License.LicenseManager.Instance.IsEnabled(global::Vallavan.License.PrismFeature.Developer))
        {
            ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.Play.command);
            ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.Record.command);
            ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.Dump.command);
            ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.Diff.command);
            ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.Verify.command);
            ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(global::Vallavan.PrismCmd.Sweep.command);
            // Any further commands from Developer.commands are appended after the fixed developer
            // commands, in enumeration order.
            using (IEnumerator<global::System.CommandLine.Command> enumerator = ((IEnumerable<global::System.CommandLine.Command>)global::Vallavan.PrismCmd.Developer.commands).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    global::System.CommandLine.Command current = enumerator.Current;
                    ((ICollection<global::System.CommandLine.Command>)((global::System.CommandLine.Command)rootCommand).Subcommands).Add(current);
                }
            }
        }
        ((ICollection<global::System.CommandLine.Option>)((global::System.CommandLine.Command)rootCommand).Options).Add((global::System.CommandLine.Option)global::Vallavan.PrismCmd.Common.Options.outputFile());
        // The value Invoke returns becomes the process exit code; the null configurations make
        // parsing and invocation use their defaults.
        return ((global::System.CommandLine.Command)rootCommand).Parse((IReadOnlyList<string>)argv, (global::System.CommandLine.ParserConfiguration)null).Invoke((global::System.CommandLine.InvocationConfiguration)null);
    }

    /// <summary>
    /// An F# predicate that accepts arguments which do not start with '-'; main uses it to find the
    /// first positional argument.
    /// </summary>
    [Serializable]
    internal sealed class NonFlagArgumentPredicate : FSharpFunc<string, bool>
    {
        /// <summary>
        /// A single shared instance is enough because the predicate holds no state.
        /// </summary>
        internal static readonly NonFlagArgumentPredicate Instance = new NonFlagArgumentPredicate();

        internal NonFlagArgumentPredicate()
        {
        }

        public override bool Invoke(string argument)
        {
            return !argument.StartsWith("-");
        }
    }

    /// <summary>
    /// Wraps LicenseManager.IsEnabled as an F# function so Report.command can check features on
    /// demand.
    /// </summary>
    [Serializable]
    internal sealed class FeatureCheck : FSharpFunc<global::Vallavan.License.PrismFeature, bool>
    {
        private readonly global::Vallavan.License.LicenseManager licenseManager;

        internal FeatureCheck(global::Vallavan.License.LicenseManager licenseManager)
        {
            this.licenseManager = licenseManager;
        }

        public override bool Invoke(global::Vallavan.License.PrismFeature feature)
        {
            return licenseManager.IsEnabled(feature);
        }
    }

    /// <summary>
    /// Each call to Invoke runs LicenseManager.Load again and returns the status it yields.
    /// </summary>
    [Serializable]
    internal sealed class LicenseLoader : FSharpFunc<Unit, global::Vallavan.License.PrismLicenseStatus>
    {
        private readonly global::Vallavan.License.LicenseManager licenseManager;

        internal LicenseLoader(global::Vallavan.License.LicenseManager licenseManager)
        {
            this.licenseManager = licenseManager;
        }

        public override global::Vallavan.License.PrismLicenseStatus Invoke(Unit unitVar)
        {
            return licenseManager.Load();
        }
    }

    /// <summary>
    /// Saves the given license code through LicenseManager.
    /// </summary>
    [Serializable]
    internal sealed class LicenseSaver : FSharpFunc<string, Unit>
    {
        private readonly global::Vallavan.License.LicenseManager licenseManager;

        internal LicenseSaver(global::Vallavan.License.LicenseManager licenseManager)
        {
            this.licenseManager = licenseManager;
        }

        public override Unit Invoke(string licenseCode)
        {
            licenseManager.Save(licenseCode);
            // F# represents the Unit value as null, so returning null is the normal unit result.
            return null;
        }
    }

    /// <summary>
    /// Each call returns LicenseManager.GetLocalMachineCode for the license command.
    /// </summary>
    [Serializable]
    internal sealed class MachineCodeProvider : FSharpFunc<Unit, string>
    {
        private readonly global::Vallavan.License.LicenseManager licenseManager;

        internal MachineCodeProvider(global::Vallavan.License.LicenseManager licenseManager)
        {
            this.licenseManager = licenseManager;
        }

        public override string Invoke(Unit unitVar)
        {
            return licenseManager.GetLocalMachineCode();
        }
    }
}
