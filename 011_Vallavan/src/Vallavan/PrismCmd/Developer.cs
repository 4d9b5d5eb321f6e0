/*
 * Implements developer subcommands that send requests to a running Prism remoting server and turn
 * the outcome into a process exit code. Each command handler class reads its arguments and options
 * from a System.CommandLine ParseResult through Developer's static properties, which forward to
 * members of MainCommands. It then calls one of the async report or close methods. Report methods
 * parse the workspace, resolve an output file, build a request model, connect through
 * Common.tryConnectPrismAsync and await the remote call, while close methods connect with
 * RemoteServer.ConnectAsync and map the returned PrismForALStatus. Failures before the remote call
 * return GenericError, and exceptions from Guid parsing or the remote call fault the returned task
 * instead.
 */
using CommandDefinitions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Services;
using System;
using System.Collections.Generic;
using System.CommandLine;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.PrismCmd;

[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Developer
{
    /// <summary>
    /// Returns Ok only when the workspace parses, Prism is reachable and the remote call completes
    /// without throwing; a thrown call faults the task rather than producing an exit code.
    /// </summary>
    public static async Task<int> generateFindObjectUsagesReportAsync(string workspace, string moduleId, string objectTypeName, string objectName, string prismExe, string outputFile, CancellationToken cancellationToken)
    {
        // Starts as Ok and is lowered to GenericError by either failed step; those two failures
        // return normally without throwing.
        PrismCmdExit exitCode = PrismCmdExit.Ok;
        // An F# None arrives as null, so the null test below is the unparseable-workspace case;
        // nothing is printed here for it.
        FSharpOption<Uri> workspaceUri = Common.tryParseWorkspace(workspace);
        if (workspaceUri is null)
        {
            exitCode = PrismCmdExit.GenericError;
        }
        else
        {
            FileInfo fileInfo = Common.outputFilePath(outputFile, "find-object-usages.txt");
            Uri outputFileUri = new Uri(fileInfo.FullName);
            // Null or empty is sent as Guid.Empty. Any other text must be a valid GUID: "abc"
            // throws FormatException, which faults the returned task before Prism is contacted.
            Guid moduleIdGuid = string.IsNullOrEmpty(moduleId) ? Guid.Empty : Guid.Parse(moduleId);
            FindObjectUsagesRequest findObjectUsagesRequest = new FindObjectUsagesRequest(workspaceUri.Value, outputFileUri, moduleIdGuid, objectTypeName, objectName);
            // Connecting happens only after the request is fully built, so a bad module id fails
            // without touching Prism.
            FSharpOption<RemoteServer> prism = await Common.tryConnectPrismAsync(prismExe);
            if (prism is null)
            {
                exitCode = PrismCmdExit.GenericError;
            }
            else
            {
                // Only this remote call receives the cancellation token; the connection attempt
                // above takes none.
                await prism.Value.FindObjectUsagesAsync(findObjectUsagesRequest, cancellationToken);
                // Printed only after the awaited call returns, so a call that throws leaves no
                // success message.
                Console.Out.WriteLine($"Results saved to: {fileInfo.FullName}");
            }
        }
        // Only Ok or GenericError can reach this point from this method.
        return (int)exitCode;
    }

    /// <summary>
    /// Follows the same steps as generateFindObjectUsagesReportAsync, differing only in the default
    /// file name immediate-insights.csv and in sending an ImmediateInsightsRequest through
    /// ImmediateInsightsAsync.
    /// </summary>
    public static async Task<int> generateImmediateInsightsReportAsync(string workspace, string moduleId, string objectTypeName, string objectName, string prismExe, string outputFile, CancellationToken cancellationToken)
    {
        PrismCmdExit exitCode = PrismCmdExit.Ok;
        FSharpOption<Uri> workspaceUri = Common.tryParseWorkspace(workspace);
        if (workspaceUri is null)
        {
            exitCode = PrismCmdExit.GenericError;
        }
        else
        {
            FileInfo fileInfo = Common.outputFilePath(outputFile, "immediate-insights.csv");
            Uri outputFileUri = new Uri(fileInfo.FullName);
            // Same rule as the other report: null or empty becomes Guid.Empty, and malformed text
            // throws FormatException.
            Guid moduleIdGuid = string.IsNullOrEmpty(moduleId) ? Guid.Empty : Guid.Parse(moduleId);
            ImmediateInsightsRequest immediateInsightsRequest = new ImmediateInsightsRequest(workspaceUri.Value, outputFileUri, moduleIdGuid, objectTypeName, objectName);
            FSharpOption<RemoteServer> prism = await Common.tryConnectPrismAsync(prismExe);
            if (prism is null)
            {
                exitCode = PrismCmdExit.GenericError;
            }
            else
            {
                await prism.Value.ImmediateInsightsAsync(immediateInsightsRequest, cancellationToken);
                Console.Out.WriteLine($"Results saved to: {fileInfo.FullName}");
            }
        }
        return (int)exitCode;
    }

    /// <summary>
    /// Workspace-wide variant with no module or object selection, so the request carries only the
    /// workspace and output URIs.
    /// </summary>
    public static async Task<int> generateWorkspaceDiagnosticsReportAsync(string workspace, string prismExe, string outputFile, CancellationToken cancellationToken)
    {
        PrismCmdExit exitCode = PrismCmdExit.Ok;
        FSharpOption<Uri> workspaceUri = Common.tryParseWorkspace(workspace);
        if (workspaceUri is null)
        {
            exitCode = PrismCmdExit.GenericError;
        }
        else
        {
            // workspace-diagnostics.txt is the default name passed to Common.outputFilePath.
            FileInfo fileInfo = Common.outputFilePath(outputFile, "workspace-diagnostics.txt");
            Uri outputFileUri = new Uri(fileInfo.FullName);
            WorkspaceDiagnosticsRequest workspaceDiagnosticsRequest = new WorkspaceDiagnosticsRequest(workspaceUri.Value, outputFileUri);
            FSharpOption<RemoteServer> prism = await Common.tryConnectPrismAsync(prismExe);
            if (prism is null)
            {
                exitCode = PrismCmdExit.GenericError;
            }
            else
            {
                await prism.Value.WorkspaceDiagnosticsAsync(workspaceDiagnosticsRequest, cancellationToken);
                Console.Out.WriteLine($"Results saved to: {fileInfo.FullName}");
            }
        }
        return (int)exitCode;
    }

    /// <summary>
    /// Closes one workspace in an already running Prism. It takes no Prism executable and calls
    /// RemoteServer.ConnectAsync directly, so it prints its own error when that returns null.
    /// </summary>
    public static async Task<int> closeWorkspaceAsync(string workspace, CancellationToken cancellationToken)
    {
        PrismCmdExit exitCode = PrismCmdExit.Ok;
        FSharpOption<Uri> parsedWorkspace = Common.tryParseWorkspace(workspace);
        if (parsedWorkspace is null)
        {
            exitCode = PrismCmdExit.GenericError;
        }
        else
        {
            Uri workspaceUri = parsedWorkspace.Value;
            // Passes 200 and default(CancellationToken), so the caller's token cannot cancel the
            // connection attempt, only the close request below.
            RemoteServer prism = await RemoteServer.ConnectAsync(new RemotingClient(), 200, default(CancellationToken));
            if (prism is null)
            {
                Console.Error.WriteLine("Could not connect to Prism");
                exitCode = PrismCmdExit.GenericError;
            }
            else
            {
                // The workspace is sent as its Uri.ToString() text rather than as a Uri object,
                // unlike the report requests.
                PrismForALStatus status = await prism.CloseWorkspaceAsync(workspaceUri.ToString(), cancellationToken);
                // Only Ok keeps the exit code at Ok. Busy, and any other status, write a message
                // to stderr and give GenericError.
                switch (status)
                {
                    case PrismForALStatus.Ok:
                        break;
                    case PrismForALStatus.Busy:
                        Console.Error.WriteLine("Prism is busy");
                        exitCode = PrismCmdExit.GenericError;
                        break;
                    default:
                        Console.Error.WriteLine("Unknown Prism response");
                        exitCode = PrismCmdExit.GenericError;
                        break;
                }
            }
        }
        return (int)exitCode;
    }

    /// <summary>
    /// Asks a running Prism to shut down. It takes no cancellation token, so neither the connect
    /// nor the CloseAsync call can be cancelled from the command line.
    /// </summary>
    public static async Task<int> closePrismAsync()
    {
        PrismCmdExit exitCode = PrismCmdExit.Ok;
        RemoteServer prism = await RemoteServer.ConnectAsync(new RemotingClient(), 200, default(CancellationToken));
        if (prism is null)
        {
            Console.Error.WriteLine("Could not connect to Prism");
            exitCode = PrismCmdExit.GenericError;
        }
        else
        {
            // The status is mapped the same way as in closeWorkspaceAsync: anything but Ok becomes
            // GenericError with a stderr message.
            PrismForALStatus status = await prism.CloseAsync();
            switch (status)
            {
                case PrismForALStatus.Ok:
                    break;
                case PrismForALStatus.Busy:
                    Console.Error.WriteLine("Prism is busy");
                    exitCode = PrismCmdExit.GenericError;
                    break;
                default:
                    Console.Error.WriteLine("Unknown Prism response");
                    exitCode = PrismCmdExit.GenericError;
                    break;
            }
        }
        return (int)exitCode;
    }

    /// <summary>
    /// Builds its task by hand. It copies the arguments into a fresh GotoPrismPathStateMachine and
    /// creates the builder, then Start runs the machine on the calling thread until its first await
    /// that does not complete at once.
    /// </summary>
    public static Task<int> gotoPrismPathAsync(string workspace, string path, string prismExe, CancellationToken cancellationToken)
    {
        GotoPrismPathStateMachine stateMachine = default(GotoPrismPathStateMachine);
        stateMachine.workspace = workspace;
        stateMachine.path = path;
        stateMachine.prismExe = prismExe;
        stateMachine.cancellationToken = cancellationToken;
        // Must be set before Start, because the machine reports its result and suspensions through
        // this builder.
        stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<int>.Create();
        stateMachine.Data.MethodBuilder.Start(ref stateMachine);
        // Read after Start returns, so this is the task the builder completes whether the machine
        // finished synchronously or suspended.
        return stateMachine.Data.MethodBuilder.Task;
    }

    /// <summary>
    /// Forwards to MainCommands.RootSubcommands. Like every property below, it reads the current
    /// MainCommands value on each access rather than caching it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<Command> commands => MainCommands.RootSubcommands;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static List<Command> CommandList => MainCommands.SubcommandList;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Command FindObjectUsagesCommand => MainCommands.RootCommand;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> FindObjectUsagesWorkspaceArgument => MainCommands.InputArgument;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> FindObjectUsagesObjectTypeNameArgument => MainCommands.SourceArgument;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> FindObjectUsagesObjectNameArgument => MainCommands.TargetArgument;

    /// <summary>
    /// One of three properties here with a setter. Assigning it replaces
    /// MainCommands.ExtraArgument, so every reader of either name sees the new argument.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> FindObjectUsagesModuleIdArgument
    {
        get => MainCommands.ExtraArgument;
        set => MainCommands.ExtraArgument = value;
    }

    /// <summary>
    /// FindObjectUsagesCommandHandler reads the module id from this option, not from
    /// FindObjectUsagesModuleIdArgument.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> FindObjectUsagesModuleIdOption => MainCommands.VerboseOption;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> FindObjectUsagesPrismExeOption => MainCommands.QuietOption;

    /// <summary>
    /// Supplies the outputFile value that Common.outputFilePath receives for the find-object-usages
    /// report.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> FindObjectUsagesOutputFileOption => MainCommands.OutputOption;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Command ImmediateInsightsCommand => MainCommands.ListCommand;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> ImmediateInsightsWorkspaceArgument => MainCommands.ListFilterArgument;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> ImmediateInsightsObjectTypeNameArgument => MainCommands.ListSortArgument;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> ImmediateInsightsObjectNameArgument => MainCommands.ListLimitArgument;

    /// <summary>
    /// Assigning it replaces MainCommands.ListExtraArgument for all readers.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> ImmediateInsightsModuleIdArgument
    {
        get => MainCommands.ListExtraArgument;
        set => MainCommands.ListExtraArgument = value;
    }

    /// <summary>
    /// ImmediateInsightsCommandHandler takes the module id from this option, not from
    /// ImmediateInsightsModuleIdArgument.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> ImmediateInsightsModuleIdOption => MainCommands.ListFormatOption;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> ImmediateInsightsPrismExeOption => MainCommands.ListOutputOption;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> ImmediateInsightsOutputFileOption => MainCommands.ListStyleOption;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Command CloseWorkspaceCommand => MainCommands.ReportCommand;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> CloseWorkspaceWorkspaceArgument => MainCommands.ReportPathArgument;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Command WorkspaceDiagnosticsCommand => MainCommands.ExportCommand;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> WorkspaceDiagnosticsWorkspaceArgument => MainCommands.ExportPathArgument;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> WorkspaceDiagnosticsPrismExeOption => MainCommands.ExportFormatOption;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> WorkspaceDiagnosticsOutputFileOption => MainCommands.ExportOutputOption;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Command GotoPrismPathCommand => MainCommands.ValidateCommand;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> GotoPrismPathWorkspaceArgument => MainCommands.ValidatePathArgument;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> GotoPrismPathPathArgument => MainCommands.ValidateRulesArgument;

    /// <summary>
    /// Assigning it replaces MainCommands.ValidateExtraArgument. GotoPrismPathCommandHandler reads
    /// prismExe from GotoPrismPathPrismExeOption instead of this argument.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Argument<string> GotoPrismPathPrismExeArgument
    {
        get => MainCommands.ValidateExtraArgument;
        set => MainCommands.ValidateExtraArgument = value;
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Option<string> GotoPrismPathPrismExeOption => MainCommands.ValidateStrictOption;

    /// <summary>
    /// The handler for this command ignores the parse result entirely.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Command ClosePrismCommand => MainCommands.ServeCommand;

    internal partial struct GotoPrismPathStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<int>>
    {
        /// <summary>
        /// Holds the AsyncTaskMethodBuilder&lt;int&gt; that owns the result task;
        /// gotoPrismPathAsync fills it before calling Start.
        /// </summary>
        public TaskStateMachineData<int> Data;

        /// <summary>
        /// Records where execution resumes after a suspension; it is zero in the
        /// default-initialised struct that gotoPrismPathAsync creates.
        /// </summary>
        public int ResumptionPoint;

        /// <summary>
        /// workspace, path, prismExe and cancellationToken are the method arguments, copied in
        /// before Start.
        /// </summary>
        public string workspace;

        public string path;

        public string prismExe;

        public CancellationToken cancellationToken;

        /// <summary>
        /// workspaceUri and prism are kept as fields so their values survive an await, since a
        /// suspended struct keeps no stack locals.
        /// </summary>
        public Uri workspaceUri;

        public RemoteServer prism;

        /// <summary>
        /// There is one awaiter field per awaited result type: awaiter for a PrismForALStatus
        /// result and awaiter0 for the optional RemoteServer from connecting.
        /// </summary>
        public TaskAwaiter<PrismForALStatus> awaiter;

        public TaskAwaiter<FSharpOption<RemoteServer>> awaiter0;

        /// <summary>
        /// Forwards to the builder so it can track the boxed copy of this struct once the machine
        /// first suspends.
        /// </summary>
        public void SetStateMachine(IAsyncStateMachine state)
        {
            Data.MethodBuilder.SetStateMachine(state);
        }

        int IResumableStateMachine<TaskStateMachineData<int>>.ResumptionPoint => ResumptionPoint;

        /// <summary>
        /// Lets code written against IResumableStateMachine read and replace the builder data
        /// through the interface.
        /// </summary>
        TaskStateMachineData<int> IResumableStateMachine<TaskStateMachineData<int>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [Serializable]
    internal static class FindObjectUsagesCommandHandler
    {
        /// <summary>
        /// Reads each value through Developer's properties and passes them straight on. For an
        /// absent option, GetValue returns the symbol's configured default or null, so a missing
        /// module id reaches the report as null and becomes Guid.Empty.
        /// </summary>
        internal static Task<int> Invoke(ParseResult parseResult, CancellationToken cancellationToken)
        {
            string workspace = parseResult.GetValue<string>(Developer.FindObjectUsagesWorkspaceArgument);
            string moduleId = parseResult.GetValue<string>(Developer.FindObjectUsagesModuleIdOption);
            string objectTypeName = parseResult.GetValue<string>(Developer.FindObjectUsagesObjectTypeNameArgument);
            string objectName = parseResult.GetValue<string>(Developer.FindObjectUsagesObjectNameArgument);
            string prismExe = parseResult.GetValue<string>(Developer.FindObjectUsagesPrismExeOption);
            // Passed on even when null; generateFindObjectUsagesReportAsync hands it to
            // Common.outputFilePath with its own default name.
            string outputFile = parseResult.GetValue<string>(Developer.FindObjectUsagesOutputFileOption);
            return generateFindObjectUsagesReportAsync(workspace, moduleId, objectTypeName, objectName, prismExe, outputFile, cancellationToken);
        }
    }

    [Serializable]
    internal static class ImmediateInsightsCommandHandler
    {
        internal static Task<int> Invoke(ParseResult parseResult, CancellationToken cancellationToken)
        {
            string workspace = parseResult.GetValue<string>(Developer.ImmediateInsightsWorkspaceArgument);
            string moduleId = parseResult.GetValue<string>(Developer.ImmediateInsightsModuleIdOption);
            string objectTypeName = parseResult.GetValue<string>(Developer.ImmediateInsightsObjectTypeNameArgument);
            string objectName = parseResult.GetValue<string>(Developer.ImmediateInsightsObjectNameArgument);
            string prismExe = parseResult.GetValue<string>(Developer.ImmediateInsightsPrismExeOption);
            string outputFile = parseResult.GetValue<string>(Developer.ImmediateInsightsOutputFileOption);
            // The same argument order as generateImmediateInsightsReportAsync expects: module id
            // comes second, before the type and object names.
            return generateImmediateInsightsReportAsync(workspace, moduleId, objectTypeName, objectName, prismExe, outputFile, cancellationToken);
        }
    }

    [Serializable]
    internal static class CloseWorkspaceCommandHandler
    {
        /// <summary>
        /// Uses only the workspace argument, because closing a workspace has no Prism executable
        /// option.
        /// </summary>
        internal static Task<int> Invoke(ParseResult parseResult, CancellationToken cancellationToken)
        {
            string workspace = parseResult.GetValue<string>(Developer.CloseWorkspaceWorkspaceArgument);
            return closeWorkspaceAsync(workspace, cancellationToken);
        }
    }

    [Serializable]
    internal static class WorkspaceDiagnosticsCommandHandler
    {
        internal static Task<int> Invoke(ParseResult parseResult, CancellationToken cancellationToken)
        {
            string workspace = parseResult.GetValue<string>(Developer.WorkspaceDiagnosticsWorkspaceArgument);
            string prismExe = parseResult.GetValue<string>(Developer.WorkspaceDiagnosticsPrismExeOption);
            string outputFile = parseResult.GetValue<string>(Developer.WorkspaceDiagnosticsOutputFileOption);
            // No module id or object names are read for this command.
            return generateWorkspaceDiagnosticsReportAsync(workspace, prismExe, outputFile, cancellationToken);
        }
    }

    [Serializable]
    internal static class GotoPrismPathCommandHandler
    {
        internal static Task<int> Invoke(ParseResult parseResult, CancellationToken cancellationToken)
        {
            string workspace = parseResult.GetValue<string>(Developer.GotoPrismPathWorkspaceArgument);
            string path = parseResult.GetValue<string>(Developer.GotoPrismPathPathArgument);
            string prismExe = parseResult.GetValue<string>(Developer.GotoPrismPathPrismExeOption);
            // The Prism executable comes from the option, while the workspace and path come from
            // positional arguments.
            return gotoPrismPathAsync(workspace, path, prismExe, cancellationToken);
        }
    }

    [Serializable]
    internal static class ClosePrismCommandHandler
    {
        /// <summary>
        /// Both parameters are ignored, so the command line's cancellation token never reaches
        /// closePrismAsync.
        /// </summary>
        internal static Task<int> Invoke(ParseResult parseResult, CancellationToken cancellationToken)
        {
            return closePrismAsync();
        }
    }
}
