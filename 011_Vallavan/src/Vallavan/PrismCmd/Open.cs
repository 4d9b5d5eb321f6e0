/*
 * Sends a go-to-definition request to a running Prism instance from the command line. The handler
 * reads the workspace, file, offset and executable path from the parse result and passes them to
 * openWorkspaceAsync, which builds an ObjectDefinition, connects and prints the returned status.
 * Each command and option property returns a shared member of ConfigCommands, and the setters
 * replace that member, so both classes see the same instances.
 */
namespace Vallavan.PrismCmd;

using System;
using System.CommandLine;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using CommandDefinitions;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Services;

[RequireQualifiedAccess]
public static class Open
{
    /// <summary>
    /// Returns PrismCmdExit.Ok as an int unless the workspace cannot be parsed or no server
    /// connection is made, both of which give GenericError. The status printed from the server does
    /// not change the exit code.
    /// </summary>
    public static async System.Threading.Tasks.Task<int> openWorkspaceAsync(string workspace, string file, int offset, string prismExe, System.Threading.CancellationToken cancellationToken)
    {
        PrismCmdExit exitCode = PrismCmdExit.Ok;
        FSharpOption<Uri> maybeUri;
        // Any failure resolving the file is swallowed and leaves the file URI unset instead of
        // aborting the request. For example, a null path makes GetFullPath throw.
        try
        {
            string absoluteFile = Path.GetFullPath(file);
            maybeUri = FSharpOption<Uri>.Some(new Uri(Uri.UnescapeDataString(absoluteFile)));
        }
        catch (Exception)
        {
            // Null is how F# represents None, so this is the "no file" case checked when FileUri
            // is assigned.
            maybeUri = null;
        }

        FSharpOption<Uri> matchValue = Common.tryParseWorkspace(workspace);
        if (matchValue is null)
        {
            exitCode = PrismCmdExit.GenericError;
        }
        else
        {
            // The workspace URI goes into the constructor, and the offset and file URI are filled
            // in afterwards. FileUri stays null when the path could not be turned into a URI.
            ObjectDefinition objDef = new ObjectDefinition(matchValue.Value, (Uri)null, 0);
            objDef.WordOffset = offset;
            objDef.FileUri = !(maybeUri is null) ? maybeUri.Value : null;
            // The cancellation token is not passed to the connection attempt, only to the
            // definition request.
            FSharpOption<RemoteServer> remoteServer = await Common.tryConnectPrismAsync(prismExe);
            if (remoteServer is null)
            {
                exitCode = PrismCmdExit.GenericError;
            }
            else
            {
                PrismForALStatus result = await remoteServer.Value.GotoDefinitionAsync(objDef, cancellationToken);
                Console.Out.WriteLine(result);
            }
        }

        return (int)exitCode;
    }

    public static System.CommandLine.Command command
    {
        get
        {
            return ConfigCommands.ConfigCommand;
        }
    }

    internal static System.CommandLine.Command OpenCommand
    {
        get
        {
            return ConfigCommands.ConfigAllCommand;
        }
    }

    internal static System.CommandLine.Command DefaultCommand
    {
        get
        {
            return ConfigCommands.ConfigActiveCommand;
        }
        // Assigning here replaces ConfigCommands.ConfigActiveCommand, so the new command is seen
        // through both names.
        set
        {
            ConfigCommands.ConfigActiveCommand = value;
        }
    }

    internal static System.CommandLine.Argument<string> WorkspaceArgument
    {
        get
        {
            return ConfigCommands.ConfigPathArgument;
        }
    }

    internal static System.CommandLine.Option<string> FileOption
    {
        get
        {
            return ConfigCommands.ConfigKeyOption;
        }
    }

    internal static System.CommandLine.Option<string> AliasOption
    {
        get
        {
            return ConfigCommands.ConfigActiveKeyOption;
        }
        set
        {
            ConfigCommands.ConfigActiveKeyOption = value;
        }
    }

    internal static System.CommandLine.Option<int> OffsetOption
    {
        get
        {
            return ConfigCommands.ConfigLimitOption;
        }
    }

    internal static System.CommandLine.Option<int> TimeoutOption
    {
        get
        {
            return ConfigCommands.ConfigActiveLimitOption;
        }
        set
        {
            ConfigCommands.ConfigActiveLimitOption = value;
        }
    }

    internal static System.CommandLine.Option<string> PrismExeOption
    {
        get
        {
            return ConfigCommands.ConfigValueOption;
        }
    }

    internal static class OpenCommandHandler
    {
        /// <summary>
        /// The null-forgiving operators only silence warnings, so a value the parser did not supply
        /// still arrives as null.
        /// </summary>
        internal static System.Threading.Tasks.Task<int> Invoke(System.CommandLine.ParseResult parseResult, System.Threading.CancellationToken cancellationToken)
        {
            string workspace;
            string file;
            int offset;
            string prismExe;
            workspace = parseResult.GetValue<string>(Open.WorkspaceArgument)!;
            file = parseResult.GetValue<string>(Open.FileOption)!;
            offset = parseResult.GetValue<int>(Open.OffsetOption);
            prismExe = parseResult.GetValue<string>(Open.PrismExeOption)!;
            return Open.openWorkspaceAsync(workspace, file, offset, prismExe, cancellationToken);
        }
    }
}
