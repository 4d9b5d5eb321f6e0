using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.Basis;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using ILogger = Serilog.ILogger;

namespace Vallavan.Services.ModelContextProtocol;

public static partial class McpHost {

  /// Registers the MCP server on <paramref name="services"/>: the shared services, the tools and
  /// resources of McpRegistry, the transport that <paramref name="transport"/> adds, and the
  /// request filters (exception, licence, readiness, schema validation, telemetry, cache hints).
  internal static IMcpServerBuilder buildServer
    ( IServiceCollection services
    , Func<IMcpServerBuilder, IMcpServerBuilder> transport
    , IMcpWorkspaceProvider workspaceProvider
    , McpGraphServiceProvider graphProvider
    , IMcpCodeGraphProvider codeGraphProvider
    , McpLicenseProvider lp
    , McpUpdateCheckSource updateCheck
    , McpSchemaValidationConfig validationConfig
    , FSharpOption<Action<IServiceCollection>> configureServices
    , ILogger logger
    ) {
    if (configureServices != null)
      configureServices.Value(services);

    var licenseInfo = new McpLicenseInfoSource(FuncConvert.FromFunc(() => McpRegistry.buildLicenseInfo(lp)));
    addServices(services, workspaceProvider, graphProvider, codeGraphProvider, licenseInfo, updateCheck, logger);
    services.AddSingleton(lp);
    services.AddSingleton(TimeProvider.System);

    // A telemetry session records tool and resource use: the caller's, else the server's own
    // (the host service drains it into the usage summary when it stops the server).
    McpTelemetrySession session =
      services.Select(d => d.ImplementationInstance).OfType<McpTelemetrySession>().FirstOrDefault();
    if (session == null)
      services.AddSingleton(session = new McpTelemetrySession());
    services.AddSingleton(new Lazy<FSharpOption<McpTelemetrySession>>
      ( () => session == null ? null : FSharpOption<McpTelemetrySession>.Some(session)));
    services.AddSingleton(new Lazy<FSharpList<Tuple<Regex, string, string, Type, MethodInfo, FSharpList<string>>>>
      ( () => ListModule.OfSeq(McpMetadata.ResourceRoutes.Select(route =>
          Tuple.Create(uriTemplateRegex(route.Item1), route.Item1, resourceNameOf(route.Item3), route.Item2, route.Item3, route.Item4)))));

    IMcpServerBuilder b =
      services.AddMcpServer(options =>
        options.ServerInfo = new Implementation { Name = "prism-mcp", Title = PrismEnv.ProductName, Version = PrismEnv.ProductVersion });
    b = transport(b);
    b = addTools(b);
    b = addResources(b);

    // The exception filter is the outermost call filter, so every later failure becomes an error
    // result.
    b = b.WithRequestFilters(McpExceptionFilter.Install);
    b = b.WithRequestFilters(f => f.AddCallToolFilter(licenseFilter(lp)));
    b = McpReadinessFilter.apply(workspaceProvider, codeGraphProvider, b);
    b = McpSchemaValidation.apply(validationConfig, b);
    if (session != null)
      b = McpTelemetryFilters.apply(session, b);
    b = b.WithRequestFilters(McpCacheHintFilter.McpCacheFilterRegistration.Invoke);
    return b;
    }

  /// Rejects a call to a tool whose licence feature is not enabled, before the tool runs.
  internal static McpRequestFilter<CallToolRequestParams, CallToolResult> licenseFilter(McpLicenseProvider lp) {
    FSharpMap<string, PrismFeature> featureByTool = McpRegistry.buildToolFeatureMap();
    return next => (ctx, ct) => {
      string toolName = ctx.Params?.Name ?? "";
      FSharpOption<PrismFeature> feature = featureByTool.TryFind(toolName);
      if (feature != null && !lp.IsEnabled(feature.Value))
        return new ValueTask<CallToolResult>(McpFailureEnvelope.buildDetailed
          ( new McpErrorModule.Retry(true, null, FSharpOption<string>.Some(Resources.McpResourceConstants.Uris.LicenseStatus))
          , McpError.FeatureNotLicensed
          , "Tool '" + toolName + "' needs the licensed feature '" + feature.Value + "', which the current licence does not enable."
            + " | pollUri: " + Resources.McpResourceConstants.Uris.LicenseStatus));
      return next(ctx, ct);
      };
    }

  /// A regex that matches the URIs of a URI template: each {name} (or {+name}) becomes a named
  /// group of one path segment (or of the rest of the path).
  internal static Regex uriTemplateRegex(string uriTemplate) {
    string pattern = Regex.Replace
      ( Regex.Escape(uriTemplate).Replace(@"\{", "{")
      , @"\{(\+?)([A-Za-z0-9_]+)}"
      , m => m.Groups[1].Value == "+" ? "(?<" + m.Groups[2].Value + ">.+)" : "(?<" + m.Groups[2].Value + ">[^/]+)");
    return new Regex("^" + pattern + "$", RegexOptions.CultureInvariant);
    }

  internal static string resourceNameOf(MethodInfo method) =>
    method.GetCustomAttribute<McpServerResourceAttribute>()?.Name ?? method.Name;

  /// Builds the server over the Streamable HTTP transport on an ASP.NET Core host bound to
  /// <paramref name="url"/>; requests whose Host or Origin is not a loopback name get 403.
  internal static WebApplication buildHttpServerCore
    ( IMcpWorkspaceProvider workspaceProvider
    , McpGraphServiceProvider graphProvider
    , string url
    , IMcpCodeGraphProvider codeGraphProvider
    , McpLicenseProvider lp
    , McpUpdateCheckSource updateCheck
    , McpSchemaValidationConfig validationConfig
    , FSharpOption<Action<IServiceCollection>> configureServices
    , ILogger logger
    ) {
    WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
    builder.Logging.ClearProviders();
    builder.WebHost.UseUrls(url);
    buildServer
      ( builder.Services
      , t => t.WithHttpTransport()
      , workspaceProvider
      , graphProvider
      , codeGraphProvider
      , lp
      , updateCheck
      , validationConfig
      , configureServices
      , logger
      );
    WebApplication app = builder.Build();
    applyToolPostBuild(app.Services);
    app.Use(McpLoopbackGuard.OriginCheckMiddleware.Invoke);
    app.MapMcp();
    return app;
    }

  /// Builds the server over standard input/output with default schema validation.
  internal static IHost buildStdioServer
    ( IMcpWorkspaceProvider workspaceProvider
    , McpGraphServiceProvider graphProvider
    , IMcpCodeGraphProvider codeGraphProvider
    , McpLicenseProvider lp
    ) =>
    buildStdioServerCore
      ( workspaceProvider
      , graphProvider
      , codeGraphProvider
      , lp
      , McpUpdateCheckSource.NotChecked
      , McpSchemaValidationConfigModule.Default
      , FSharpOption<Action<IServiceCollection>>.None
      , Serilog.Log.Logger
      );

  /// Sends every log line to standard error; standard output belongs to the protocol.
  internal static void addStderrConsoleLogging(ILoggingBuilder logging) {
    logging.ClearProviders();
    logging.AddConsole(o => o.LogToStandardErrorThreshold = LogLevel.Trace);
    }

  /// Rewrites the schemas the SDK derived for each tool into the shape the tools document:
  /// the input schema from the request type, the output schema as the result envelope of the
  /// tool's result type.
  internal static void applyToolPostBuild(IServiceProvider services) {
    if (!McpSchemaTransform.Enabled)
      return;
    foreach (McpServerTool tool in services.GetServices<McpServerTool>()) {
      MethodInfo method = McpMetadata.toolMethodOf(tool.ProtocolTool.Name);
      if (method == null)
        continue;
      Type input = method.GetParameters()
        .Select(p => p.ParameterType)
        .FirstOrDefault(t => t != typeof(CancellationToken) && !typeof(IServiceProvider).IsAssignableFrom(t)
          && t != typeof(McpServer) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(RequestContext<>)));
      Type output = method.ReturnType.IsGenericType && method.ReturnType.GetGenericTypeDefinition() == typeof(Task<>)
        ? method.ReturnType.GetGenericArguments()[0]
        : method.ReturnType;
      tool.ProtocolTool.InputSchema = input == null
        ? McpSchemaTransform.transformInputNoArgs(tool.ProtocolTool.InputSchema)
        : McpSchemaTransform.transformInputWithType(input, tool.ProtocolTool.InputSchema);
      if (tool.ProtocolTool.OutputSchema.HasValue)
        tool.ProtocolTool.OutputSchema = McpSchemaPipeline.TransformWithSignature
          ( FSharpOption<Tuple<FSharpOption<Type>, FSharpOption<Type>>>.Some
              (Tuple.Create(input == null ? null : FSharpOption<Type>.Some(input), FSharpOption<Type>.Some(output)))
          , tool.ProtocolTool.OutputSchema.Value);
      }
    }
}
