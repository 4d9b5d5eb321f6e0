using System;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using Serilog;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Apps;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol;

/// <summary>
/// Hosts the Model Context Protocol server over two transports that share the
/// same tools, resources and services: <see cref="startStdioServer"/> serves a
/// client over stdio, and <see cref="startHttpServerAsync"/> serves a client
/// over Streamable HTTP. Both return once the server has been started.
/// </summary>
public static partial class McpHost {

  /// The serializer options used for tool parameter binding.
  internal static JsonSerializerOptions toolSerializerOptions =>
    global::Telemetry.ToolJsonOptionsHolder.ToolOptions;

  /// Registers the MCP tools discoverable at start-up. The free tools are
  /// registered first; each gated group that has tools is then added in its
  /// own <c>WithTools</c> call.
  ///
  /// Shared by <see cref="startStdioServer"/> and <see cref="startHttpServerAsync"/>
  /// so both transports expose the same tool surface.
  internal static IMcpServerBuilder addTools
    ( IMcpServerBuilder b
    ) {
    IMcpServerBuilder b1 =
      b.WithTools((IEnumerable<Type>)McpRegistry.FreeToolTypes, toolSerializerOptions);

    IMcpServerBuilder b2 = b1;
    foreach (McpRegistry.GatedGroup group in McpRegistry.GatedGroups) {
      IMcpServerBuilder b3 = b2;
      // Empty groups are skipped, so each WithTools call carries at least one type. Groups are
      // registered in GatedGroups order after the free tools.
      if (!group.GroupToolTypes.IsEmpty)
        b3 = b3.WithTools((IEnumerable<Type>)group.GroupToolTypes, toolSerializerOptions);

      // Carries the builder forward whether or not this group added anything, so a skipped group
      // leaves the chain unchanged.
      b2 = b3;
      }
    return b2;
    }

  /// Registers the MCP Resources discoverable at start-up. Mirrors
  /// <see cref="addTools"/>: the free resources are wired unconditionally and
  /// each gated group's are added in their own <c>WithResources</c> call when
  /// the group has any.
  ///
  /// Shared by <see cref="startStdioServer"/> and <see cref="startHttpServerAsync"/>
  /// so both transports expose the same Resources surface.
  internal static IMcpServerBuilder addResources
    ( IMcpServerBuilder b
    ) {
    IMcpServerBuilder b1 =
      b.WithResources((IEnumerable<Type>)McpRegistry.FreeResourceTypes);

    IMcpServerBuilder b2 = b1;
    foreach (McpRegistry.GatedGroup group in McpRegistry.GatedGroups) {
      IMcpServerBuilder b3 = b2;
      // Same rule as for tools: a group with no resource types adds no WithResources call.
      if (!group.GroupResourceTypes.IsEmpty)
        b3 = b3.WithResources((IEnumerable<Type>)group.GroupResourceTypes);

      b2 = b3;
      }
    return b2;
    }

  /// Registers the server-wide services shared by both transports: the
  /// workspace, graph, code-graph, licence-info and update-check sources, the
  /// feedback services, the logger and one transient registration per
  /// resource handler type.
  internal static void addServices
    ( IServiceCollection services
    , IMcpWorkspaceProvider workspaceProvider
    , McpGraphServiceProvider graphProvider
    , IMcpCodeGraphProvider codeGraphProvider
    , McpLicenseInfoSource licenseInfo
    , McpUpdateCheckSource updateCheck
    , ILogger logger
    ) {
    // Factory lambdas return the instances passed in, so DI shares them rather than creating its
    // own; the host does not construct them.
    services.AddSingleton<IMcpWorkspaceProvider>
      ( _ => workspaceProvider);

    // Resolve the symbol index of the current snapshot, recording the
    // snapshot's generation with the graph provider on the way.
    services.AddTransient<WorkspaceSymbolIndex>
      ( _ =>
          {
          // With no snapshot available the factory yields null, so consumers of
          // WorkspaceSymbolIndex must handle a missing index. Being transient, each resolution
          // reads the current snapshot and records its generation again.
          if (workspaceProvider.TrySnapshot is { Value: var snapshot }) {
            // The generation is recorded before the index is handed out, so the graph provider has
            // seen every snapshot whose index a tool received.
            graphProvider.RecordGeneration(snapshot);
            return snapshot.SymbolIndex;
            }
          return null;
          });

    services.AddSingleton<McpGraphServiceProvider>(_ => graphProvider);
    services.AddSingleton<IMcpCodeGraphProvider>
      ( _ => codeGraphProvider);
    services.AddSingleton<McpLicenseInfoSource>(_ => licenseInfo);
    services.AddSingleton<McpUpdateCheckSource>(_ => updateCheck);

    services.AddSingleton<IFeedbackThrottle, FeedbackThrottle>();
    services.AddSingleton<IFeedbackSender, FeedbackSender>();

    services.AddSingleton<ILogger>(_ => logger);

    // Resource handler types are resolved from DI, so each route's owner
    // type gets a transient registration.
    foreach (Tuple<string, Type, MethodInfo, FSharpList<string>> route in
             McpMetadata.ResourceRoutes) {
      Type ownerType = route.Item2;
      // One owner type may serve several routes; each route adds another transient registration
      // for the same type.
      services.AddTransient(ownerType);
      }
    }

  /// Builds the MCP server host over standard input/output. The transport
  /// reads JSON-RPC messages from stdin and writes them to stdout, so the host
  /// must not attach a console logger that writes non-protocol data to stdout.
  internal static IHost buildStdioServerCore
    ( IMcpWorkspaceProvider workspaceProvider
    , McpGraphServiceProvider graphProvider
    , IMcpCodeGraphProvider codeGraphProvider
    , McpLicenseProvider lp
    , McpUpdateCheckSource updateCheck
    , McpSchemaValidationConfig validationConfig
    , FSharpOption<Action<IServiceCollection>> configureServices
    , ILogger logger
    ) {
    // The empty builder adds no default providers, which is why stderr logging is attached
    // explicitly; a default console provider would write to stdout.
    var builder = Host.CreateEmptyApplicationBuilder
      ( settings: null);

    // Route ILogger output to stderr. The default console logging provider
    // writes to stdout, where the JSON-RPC transport owns the standard output
    // stream; any logged line there would corrupt the protocol. Logging to
    // stderr keeps it visible without disturbing the transport.
    addStderrConsoleLogging(builder.Logging);

    buildServer
      ( builder.Services
      , t => t.WithStdioServerTransport()
      , workspaceProvider
      , graphProvider
      , codeGraphProvider
      , lp
      , updateCheck
      , validationConfig
      , configureServices
      , logger
      );

    IHost host = builder.Build();

    // Runs after Build because it needs the finished service provider; it must come before the
    // host starts so tools are ready for the first request.
    applyToolPostBuild(host.Services);

    // Stop automatically once the MCP transport's message channel completes
    // (stdin reached EOF).
    IHostApplicationLifetime lifetime =
      host.Services.GetRequiredService<IHostApplicationLifetime>();

    // The transport is resolved only after start, so the hook is attached to the instance that is
    // actually running rather than one resolved during build.
    lifetime.ApplicationStarted.Register
      ( () =>
          {
          ITransport transport =
            host.Services.GetRequiredService<ITransport>();
          // ContinueWith fires however the reader completes, whether EOF, fault or cancellation,
          // so any end of the inbound channel stops the host. TaskScheduler.Default keeps the stop
          // off any captured context.
          transport.MessageReader.Completion.ContinueWith
            ( _ => lifetime.StopApplication()
            , TaskScheduler.Default);
          });

    return host;
    }

  /// Builds the server over the Streamable HTTP transport on an ASP.NET Core
  /// host bound to <paramref name="url"/>, starts it and returns the running
  /// application.
  public static async Task<WebApplication> startHttpServerAsync
    ( IMcpWorkspaceProvider workspaceProvider
    , McpGraphServiceProvider graphProvider
    , string url
    , IMcpCodeGraphProvider codeGraphProvider
    , McpLicenseProvider lp
    , McpUpdateCheckSource updateCheck
    , ILogger logger
    ) {
    // The HTTP entry point always uses default schema validation and no extra service
    // configuration.
    WebApplication app = buildHttpServerCore
      ( workspaceProvider
      , graphProvider
      , url
      , codeGraphProvider
      , lp
      , updateCheck
      , McpSchemaValidationConfigModule.Default
      , FSharpOption<Action<IServiceCollection>>.None
      , logger
      );
    // StartAsync returns once the listener is bound; the caller owns the returned app and its
    // shutdown.
    await app.StartAsync();
    return app;
    }

  /// Builds the server over the standard input/output transport and starts
  /// running it, returning the host. The host stops itself when the
  /// transport's message channel completes (in practice that is when the
  /// client closes its stdin).
  public static IHost startStdioServer
    ( IMcpWorkspaceProvider workspaceProvider
    , McpGraphServiceProvider graphProvider
    , IMcpCodeGraphProvider codeGraphProvider
    , McpLicenseProvider lp
    ) {
    IHost host = buildStdioServer
      ( workspaceProvider
      , graphProvider
      , codeGraphProvider
      , lp
      );

    // RunAsync is not awaited, so this returns as soon as the host starts; shutdown comes from the
    // completion hook registered in buildStdioServerCore, and a fault in the run task is not
    // observed here.
    host.RunAsync();
    return host;
  }
}
