/*
 * Shared helpers for the command-line client: logger setup, environment logging, output and
 * workspace path handling, connecting to the GUI server process, and System.CommandLine
 * validators. Optional results use F# options, with null standing for None. tryConnectPrismAsync
 * first tries a running server and calls LaunchPrism only if that fails. After a launch it retries
 * with a longer timeout, and it rejects a server whose reported version is below 2. createLogger
 * also replaces the global Serilog logger, so it should run before code that logs through the
 * static Log class, and the validators report problems through AddError rather than by throwing.
 */
using System;
using System.IO;
using System.CommandLine;
using System.CommandLine.Parsing;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.License;
using Vallavan.Remoting.Services;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.PrismCmd;

/// <summary>
/// Common functions of Prism For AL command-line client.
/// </summary>
[RequireQualifiedAccess]
public static class Common
{
    /// <summary>
    /// Minimum version of Prism For AL client required, to connect
    /// to and use any version of Prism For AL server.
    /// </summary>
    [Literal]
    public const int MinServerVersion = 2;
        
    /// <summary>
    /// Create logger
    /// </summary>
    /// <param name="logFilePath">Path to log file</param>
    /// <param name="level">Logging level</param>
    public static ILogger createLogger(string logFilePath, LogEventLevel level)
    {
        // Enum.IsDefined guards against a cast integer outside the enum; for example,
        // (LogEventLevel)42 falls back to Information rather than reaching MinimumLevel.Is.
        var logLevel = Enum.IsDefined(level) ? level : LogEventLevel.Information;
        var loggerConfig = new LoggerConfiguration()
            .MinimumLevel.Is(logLevel);

        // A blank or whitespace path builds a logger with no sinks, so every event is discarded.
        // Otherwise events go to a file that rolls over to a new file once it reaches 5,120,000
        // bytes, and at most 6 files are kept.
        var logger = string.IsNullOrWhiteSpace(logFilePath)
            ? loggerConfig.CreateLogger()
            : loggerConfig
                .WriteTo.File(
                    logFilePath,
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                    fileSizeLimitBytes: 5_120_000,
                    rollOnFileSizeLimit: true,
                    retainedFileCountLimit: 6)
                .CreateLogger();

        // Assigning Log.Logger makes the static Serilog Log class write through this same logger,
        // so code that never receives the returned instance still logs to the same place.
        Log.Logger = logger;
        return logger;
    }

    /// <summary>
    /// Log environment information
    /// </summary>
    /// <param name="logger">Logger</param>
    /// <param name="licenseStatus">Prism license status</param>
    public static void logEnvironmentInfo(ILogger logger, PrismLicenseStatus licenseStatus)
    {
        // Any exception while gathering or logging, such as licenseStatus or its
        // ActiveApplicationProfile being null, is logged as a warning instead of escaping to the
        // caller.
        try
        {
            var osVersion = Environment.OSVersion;
            var clrVersion = Environment.Version;
            var bit64 = Environment.Is64BitProcess;
            var targetFw = AppContext.TargetFrameworkName;
            var procCount = Environment.ProcessorCount;
            var ws = Environment.WorkingSet;
            var pageSize = Environment.SystemPageSize;
            var server = System.Runtime.GCSettings.IsServerGC;
            var latency = System.Runtime.GCSettings.LatencyMode;
            var loh = System.Runtime.GCSettings.LargeObjectHeapCompactionMode;
            // The target environment is a fixed value here, not detected at run time.
            var targetEnv = PrismTargetEnvironment.ReleaseMsix;
            
            // An anonymous object bundles the values so they are logged as one DebugInfo property
            // of a single event.
            var info = new
            {
                ClrVersion = clrVersion,
                Bit64 = bit64,
                LargeObjectHeapCompactionMode = loh,
                LatencyMode = latency,
                OsVersion = osVersion,
                ProcessorCount = procCount,
                ServerGc = server,
                PageSize = pageSize,
                TargetEnvironment = targetEnv,
                TargetFramework = targetFw,
                WorkingSet = ws
            };

            logger.Information("{Profile} started:\n{DebugInfo}", licenseStatus.ActiveApplicationProfile.Name, info);
            // Arguments are logged one per line at Debug level, so they appear only when the
            // minimum level is Debug or lower. GetCommandLineArgs includes the program name as its
            // first item.
            logger.Debug("Commandline arguments:\n{Args}", string.Join(Environment.NewLine, Environment.GetCommandLineArgs()));
        }
        catch (Exception ex)
        {
            logger.Warning(ex, "Error logging environment information");
        }
    }
    
    /// <summary>
    /// Returns FileInfo of output file path
    /// </summary>
    /// <param name="filePath">Raw output file path</param>
    /// <param name="defaultFileName">Default file name</param>
    public static FileInfo outputFilePath(string filePath, string defaultFileName)
    {
        // With no path given, a timestamp is inserted before the default name's extension, so
        // report.json becomes report-<yyyyMMddHHmmss local time>.json. Runs in different seconds
        // therefore get different names.
        var path = string.IsNullOrWhiteSpace(filePath)
            ? $"{Path.GetFileNameWithoutExtension(defaultFileName)}-{DateTime.Now.ToString("yyyyMMddHHmmss")}{Path.GetExtension(defaultFileName)}"
            : filePath;

        // GetFullPath resolves a relative path against the current working directory; the file is
        // neither checked nor created here.
        return new FileInfo(Path.GetFullPath(path));
    }

    /// <summary>
    /// Try parsing URI of workspace
    /// </summary>
    public static FSharpOption<Uri> tryParseWorkspace(string workspacePath)
    {
        try
        {
            // Path.GetFullPath throws for null, empty or malformed input, which lands in the catch
            // block below.
            var path = Path.GetFullPath(workspacePath);
            // Both a single file and a directory count as a valid workspace.
            if (File.Exists(path) || Directory.Exists(path))
                return FSharpOption<Uri>.Some(new Uri(Uri.UnescapeDataString(path)));
            
            Console.Error.WriteLine($"Workspace not found: \"{path}\"");
            
            // Returning null is how None of an F# option is represented, so callers see None after
            // the message is written to standard error.
            return null;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine($"Invalid workspace path: \"{workspacePath}\"");
            
            return null;
        }
    }
    
    /// <summary>
    /// Return leaf name (file/directory) of valid workspace path
    /// </summary>
    public static FSharpOption<string> tryWorkspaceLeafName(string workspacePath)
    {
        if (string.IsNullOrWhiteSpace(workspacePath))
            return null;

        // Trailing separators are trimmed first because GetFileName returns an empty string for a
        // path that ends in a separator. For example, C:\ws\app\ gives app, while / trims to an
        // empty string and yields None.
        var trimmed = workspacePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        var leaf = Path.GetFileName(trimmed);
        return string.IsNullOrEmpty(leaf)
            ? null
            : FSharpOption<string>.Some(leaf);
    }

    /// <summary>
    /// Try connect to already running Prism
    /// </summary>
    public static async Task<FSharpOption<RemoteServer>> tryConnectRunningPrismAsync(int timeout)
    {
        var client = new RemotingClient();
        var s = await RemoteServer.ConnectAsync(client, timeout, default);

        // A null result from ConnectAsync is mapped to None, and a server object is wrapped in
        // Some.
        return s is null
            ? null
            : FSharpOption<RemoteServer>.Some(s);
    }

    /// <summary>
    /// Try connect (or start) Prism executable
    /// </summary>
    public static async Task<FSharpOption<RemoteServer>> tryConnectPrismAsync(string prismExe)
    {
        var connected = await connectOrLaunchAsync();
        if (connected is null)
        {
            Console.Out.WriteLine("Unable to connect to Prism For AL GUI process.");
            return null;
        }

        var s = connected.Value;
        var version = await s.GetVersionAsync();
        // Anything below 2 is rejected, and the connection is disposed before None is returned so
        // that the rejected server is not left open.
        if (version < 2)
        {
            s.Dispose();
            Console.Out.WriteLine("Unable to connect to Prism For AL GUI, unsupported version");
            return null;
        }
        return FSharpOption<RemoteServer>.Some(s);

        // Order matters here. A short timeout of 200 probes for an already running server, and
        // only when none answers is the executable launched, followed by a longer timeout of 10000
        // so the new process has time to start accepting connections. If LaunchPrism throws, the
        // exception passes out of tryConnectPrismAsync.
        async Task<FSharpOption<RemoteServer>> connectOrLaunchAsync()
        {
            var running = await tryConnectRunningPrismAsync(200);
            if (running is not null)
                return FSharpOption<RemoteServer>.Some(running.Value);

            if (!LaunchPrism(prismExe))
                return null;

            return await tryConnectRunningPrismAsync(10000);
        }
    }
    
    /// <summary>
    /// Resolves the executable path, starts it as a separate process without waiting for it, and
    /// returns true. A missing file returns false, and a start failure is reported on standard
    /// error and rethrown.
    /// </summary>
    internal static bool LaunchPrism(string prismExe)
    {
        var appWindowsPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "Microsoft",
            "WindowsApps");

        // An explicit prismExe always wins. Without one, the WindowsApps alias under local app
        // data is preferred, and the fallback is VallavanPrism.exe beside this client's own
        // binaries.
        var p = string.IsNullOrWhiteSpace(prismExe)
            ? (Path.Combine(appWindowsPath, "VallavanPrism.exe") is var windowedApp && File.Exists(windowedApp))
                ? windowedApp
                : Path.Combine(AppContext.BaseDirectory, "VallavanPrism.exe")
            : prismExe;
    
        // The chosen path is made absolute so the existence check and the messages refer to one
        // concrete location.
        var executablePath = Path.GetFullPath(p);
        if (!File.Exists(executablePath))
        {
            Console.Error.WriteLine($"File not found: {executablePath}");
        
            return false;
        }

        try
        {
            Console.Out.WriteLine($"Launching executable: {executablePath}");
        
            var startInfo = new ProcessStartInfo(executablePath);
            // ProcessStartInfo.EnvironmentVariables starts as a copy of this process's
            // environment, and SetNonInteractiveEnvironment adjusts that copy before the child is
            // started.
            EnvironmentVariables.SetNonInteractiveEnvironment(startInfo.EnvironmentVariables);
            // The Process handle is discarded; the caller finds out whether the server came up
            // only by reconnecting.
            var _ = Process.Start(startInfo);
            return true;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine($"Unable to launch executable: {executablePath}");

            // A bare throw rethrows with the original stack trace after the path has been printed.
            throw;
        }
    }
    
    /// <summary>
    /// Special configurations for CLI options
    /// </summary>
    [RequireQualifiedAccess]
    public static class Options
    {
        /// <summary>
        /// A new output-file option (--output, -o); each command that writes a file adds its own.
        /// </summary>
        public static Option<string> outputFile() =>
            new Option<string>("--output", "-o") { Description = "Output file" };

        internal static class LogLevelParser
        {
            internal static LogEventLevel Invoke(ArgumentResult _)
            {
                return LogEventLevel.Information;
            }
        }
        
        internal static class PackageCacheValidator
        {
            internal static void Invoke(OptionResult result)
            {
                // Zero tokens mean the option carries no value, and it passes. One token must name
                // an existing directory, resolved relative to the current directory, and more than
                // one token is an error.
                switch (result.Tokens.Count)
                {
                    case 0:
                        return;
                    case 1:
                        var token = result.Tokens[0];
                        if (!Directory.Exists(token.Value))
                            result.AddError($"Package cache directory not found: {token.Value}");
                        return;
                    default:
                        result.AddError("Unexpected multiple tokens for package cache path");
                        return;
                }
            }
        }

        internal static class ExecutableValidator
        {
            internal static void Invoke(OptionResult result)
            {
                // As with the package cache, only a single token is checked, and it must be an
                // existing file; the error message does not include the path.
                switch (result.Tokens.Count)
                {
                    case 0:
                        return;
                    case 1:
                        var token = result.Tokens[0];
                        if (!File.Exists(token.Value))
                        {
                            result.AddError($"Prism for AL executable file not found");
                            return;
                        }                        
                        return;
                    default:
                        result.AddError("Unexpected multiple tokens for Prism for AL executable file");
                        return;
                }
            }
        }

        internal static class ModuleIdValidator
        {
            internal static void Invoke(OptionResult result)
            {
                switch (result.Tokens.Count)
                {
                    case 0:
                        return;
                    case 1:
                        var token = result.Tokens[0];
                        // Guid.TryParse accepts several layouts, for example with or without
                        // hyphens or braces, so any of them passes.
                        if (!Guid.TryParse(token.Value, out _))
                        {
                            result.AddError($"Invalid module ID - not a GUID");
                            return;
                        }                        
                        return;
                    default:
                        result.AddError("Unexpected multiple tokens for module ID (GUID)");
                        return;
                }
            }
        }
    }
    
    /// <summary>
    /// Special configurations for CLI arguments
    /// </summary>
    [RequireQualifiedAccess]
    public static class Arguments
    {
        internal static class WorkspaceValidator
        {
            internal static void Invoke(ArgumentResult result)
            {
                // A single token passes if it is an existing file or directory, the same test
                // tryParseWorkspace applies. Zero tokens pass, and several are an error.
                switch (result.Tokens.Count)
                {
                    case 0:
                        return;
                    case 1:
                        var token = result.Tokens[0];
                        var isFile = File.Exists(token.Value);
                        var isFolder = Directory.Exists(token.Value);
                        if (isFile || isFolder)
                            return;

                        result.AddError("Workspace not found");
                        return;
                    default:
                        result.AddError("Unexpected multiple tokens for workspace");
                        return;
                }
            }
        }

        internal static class ObjectTypeValidator
        {
            internal static void Invoke(ArgumentResult result)
            {
                // Zero tokens pass, and more than one token is rejected before any name is parsed.
                switch (result.Tokens.Count)
                {
                    case 0:
                        return;
                    case 1:
                        var token = result.Tokens[0];
                        // The name must be recognised by Typex_ObjectType.TryParseObjectType, and any
                        // name it returns None for is rejected.
                        if (!Typex_ObjectType.TryParseObjectType(token.Value.AsSpan()).IsSome)
                        {
                            result.AddError($"Unknown object type name");
                            return;
                        }                        
                        return;
                    default:
                        result.AddError("Unexpected multiple tokens for object type name");
                        return;
                }
            }
        }        
    }
}
