/*
 * Produces the MCP schema by running the server in-process and reading it back through an MCP
 * client, so the output matches what a connected client sees. It builds the host with new
 * providers, a Warning-level logger, a license source that yields None and a NotChecked update
 * source. It then starts the host, connects over HTTP, lists each kind of item sorted by ordinal
 * name, and serializes them as indented JSON. The host is stopped in a finally and disposed by
 * await using, whatever happens after it starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Client;
using ModelContextProtocol.Protocol;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.PrismCmd;

public static partial class McpSchema
{
  /// <summary>
  /// All JSON output, to a file or to stdout, goes through this helper and its IndentedJsonOptions.
  /// </summary>
  internal static string serialize<T>(T value) => global::System.Text.Json.JsonSerializer.Serialize(value, IndentedJsonOptions);

  /// <summary>
  /// Starts the MCP server on a free 127.0.0.1 port with no workspace, lists its tools, resources,
  /// resource templates and prompts as a client sees them, and writes their protocol definitions:
  /// per section and item under outputDir, all together into outputPath, or to stdout when
  /// neither is given.
  /// </summary>
  public static async global::System.Threading.Tasks.Task<int> dumpAsync(FSharpOption<string> outputPath, FSharpOption<string> outputDir, global::System.IO.TextWriter errors, global::System.Threading.CancellationToken ct)
  {
    var logger = Common.createLogger("", Serilog.Events.LogEventLevel.Warning);
    var graphProvider = new McpGraphServiceProvider();
    // Port 0 in the URL lets the operating system choose a free port; the port actually used is
    // known only after StartAsync.
    var app = McpHost.buildHttpServerCore(
      new McpWorkspaceProvider(), graphProvider, "http://127.0.0.1:0", new McpCodeGraphProvider(graphProvider),
      new McpLicenseProvider(FSharpFunc<Unit, FSharpOption<string>>.FromConverter(_ => null), LicenseCheck.Instance),
      McpUpdateCheckSource.NotChecked, McpSchemaValidationConfigModule.Default, null, logger);
    await using (app)
    {
      await app.StartAsync(ct);
      try
      {
        // Reads the bound addresses from the server feature and takes the first one
        // LocalhostFilter accepts; First throws if none does.
        var addresses = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses;
        var url = addresses.First(LocalhostFilter.Instance.Invoke);
        var transport = new HttpClientTransport(new HttpClientTransportOptions { Endpoint = new Uri(url) });
        await using McpClient client = await McpClient.CreateAsync(transport, null, null, ct);
        // Each list is sorted by name with ordinal comparison, so repeated dumps give the same
        // order regardless of culture. It is then reduced to the protocol objects that get
        // serialized.
        Tool[] tools = (await client.ListToolsAsync((global::ModelContextProtocol.RequestOptions)null, ct)).OrderBy(ToolNameSelector.Instance.Invoke, StringComparer.Ordinal).Select(t => t.ProtocolTool).ToArray();
        Resource[] resources = (await client.ListResourcesAsync((global::ModelContextProtocol.RequestOptions)null, ct)).OrderBy(ResourceNameSelector.Instance.Invoke, StringComparer.Ordinal).Select(r => r.ProtocolResource).ToArray();
        ResourceTemplate[] templates = (await client.ListResourceTemplatesAsync((global::ModelContextProtocol.RequestOptions)null, ct)).OrderBy(ResourceTemplateNameSelector.Instance.Invoke, StringComparer.Ordinal).Select(r => r.ProtocolResourceTemplate).ToArray();
        Prompt[] prompts = (await listPromptsAsync(client, client.ServerCapabilities, ct)).OrderBy(PromptNameSelector.Instance.Invoke, StringComparer.Ordinal).Select(p => p.ProtocolPrompt).ToArray();

        // outputDir and outputPath are independent: if both are given, both are written, and
        // stdout is used only when neither is given.
        if (outputDir != null)
        {
          string dir = global::System.IO.Path.GetFullPath(outputDir.Value);
          WriteSection(dir, "tools", tools, ProtocolToolNameSelector.Instance);
          WriteSection(dir, "resources", resources, ProtocolResourceNameSelector.Instance);
          WriteSection(dir, "resourceTemplates", templates, ProtocolResourceTemplateNameSelector.Instance);
          WriteSection(dir, "prompts", prompts, ProtocolPromptNameSelector.Instance);
          // Status messages go to errors, which keeps stdout free for the JSON.
          errors.WriteLine("MCP schema written to: " + dir);
        }
        // The combined document has four top-level keys, one per section, each holding its sorted
        // array.
        var all = new Dictionary<string, object>
        {
          ["tools"] = tools,
          ["resources"] = resources,
          ["resourceTemplates"] = templates,
          ["prompts"] = prompts,
        };
        if (outputPath != null)
        {
          writeFile(global::System.IO.Path.GetFullPath(outputPath.Value), serialize(all));
          errors.WriteLine("MCP schema written to: " + global::System.IO.Path.GetFullPath(outputPath.Value));
        }
        else if (outputDir == null)
        {
          global::System.Console.Out.WriteLine(serialize(all));
        }
        return 0;
      }
      finally
      {
        // Stopping uses CancellationToken.None, so the server still shuts down after ct has been
        // cancelled.
        await app.StopAsync(global::System.Threading.CancellationToken.None);
      }
    }
  }
}
