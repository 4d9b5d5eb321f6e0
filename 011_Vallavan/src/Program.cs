/*
 * Chooses the process's role from its command-line arguments. The role is a detached worker test,
 * an inline Java code graph server, a remote agent host, a remote worker host, or otherwise the
 * interactive command-line application. The flags are checked in order, so the first branch whose
 * flag is present runs and later ones are ignored.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Client;
using Serilog;
using Serilog.Sinks.File;
using Spectre.Console;
using Vallavan.Basis;
using Vallavan.Cli;
using Vallavan.Cli.GraphCmd;
using Vallavan.Cli.OmniScanCmd;
using Vallavan.Cli.WorkspaceCmd;
using Vallavan.Copilot;
using Vallavan.Copilot.Server;
using Vallavan.Endor.Rpc;
using Vallavan.Graph;
using Vallavan.Graph.Server;
using Vallavan.Mcp.Server;
using Vallavan.Prism;
using Vallavan.PrismCmd;
using Vallavan.Remoting;
using Vallavan.Remoting.Worker;
using Vallavan.Workspace;
using System;
using System.CommandLine;
using System.Linq;
using System.Text.Json;

if (args.Contains(Vallavan.Endor.Rpc.Args.DetachTestWorkers) == true)
{
  await DetachedWorkerProcessTest.RunAsync();
}
else if (args.Contains(Vallavan.Endor.Rpc.Args.JavaCodeGraphServer) == true)
{
  await GraphServerTest.RunInlineAsync(args);
}
else if (args.Contains("--remote-agent"))
{
  var remoteRunnerArgs = RemoteRunnerArguments.Parse(args);
  await WorkerProcessHost.RunRemoteHostAsync(remoteRunnerArgs);
}
else if (args.Contains(Vallavan.Endor.Rpc.Args.RemoteWorker))
{
  var remoteWorkerStartInfo = RemoteWorkerStartArguments.Parse(args);
  // Parsing happens in two stages: the outer start arguments are parsed first, and the Arguments
  // string they carry is then parsed into the worker host settings.
  var remoteWorkerArgs = RemoteWorkerHostArgs.Parse(remoteWorkerStartInfo.Arguments);

  await RemoteWorkerHost.RunAsync(remoteWorkerArgs);
}

else
{
  var shouldWaitForDebugger = args.Contains(Vallavan.Cli.Args.WaitForDebugger);
  // Blocking on Enter here, before the application is built, lets a debugger attach before any
  // command code runs.
  if (shouldWaitForDebugger)
  {
    Console.WriteLine("Waiting for debugger to attach. Press Enter to continue.");
    Console.ReadLine();
  }

  var application = Cli.CreateApplication();
  var command = application.Build();
  // Parse selects the command that matches the arguments, and InvokeAsync runs it.
  await command.Parse(args).InvokeAsync();
}
