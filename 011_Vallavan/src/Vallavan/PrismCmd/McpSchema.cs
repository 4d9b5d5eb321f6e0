/*
 * Command-line entry for writing MCP server listings to JSON. The command handler turns the two
 * output options into F# options, runAsync checks the license and then hands off to dumpAsync, and
 * WriteSection, writeFile and safeFileName lay each section out as one combined file plus one file
 * per item. The option, command and serializer-option properties hold no state of their own: they
 * read, and where they have setters write, shared values in SerializationCommands. The nested
 * selector classes are singleton F# function objects that take a Name from each client-side or
 * protocol-level MCP type, matching the getName parameter of WriteSection.
 */
using System;
using System.Collections.Generic;
using CommandDefinitions;
using Microsoft.Extensions.AI;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Client;
using ModelContextProtocol.Protocol;
using Vallavan.License;

namespace Vallavan.PrismCmd;

[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class McpSchema
{
  /// <summary>
  /// Reads through to SerializationCommands on every access, so it reflects whatever that class
  /// holds at the time of the call.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static global::System.Text.Json.JsonSerializerOptions serializerOptions => SerializationCommands.CompactJsonOptions;

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static global::System.Text.Json.JsonSerializerOptions CompactJsonOptions => SerializationCommands.IndentedJsonOptions;

  /// <summary>
  /// The setter writes into SerializationCommands.ActiveJsonOptions, so assigning here changes the
  /// options that every other reader of that shared value sees.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static global::System.Text.Json.JsonSerializerOptions IndentedJsonOptions
  {
    get => SerializationCommands.ActiveJsonOptions;

    set => SerializationCommands.ActiveJsonOptions = value;

  }

  /// <summary>
  /// Creates the whole missing parent directory chain, then writes json and replaces any existing
  /// file. A bare name such as "out.json" has an empty directory part, so nothing is created and
  /// the file lands in the current working directory.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  internal static void writeFile(string path, string json)
  {
    string dir = global::System.IO.Path.GetDirectoryName(path);
    if (!string.IsNullOrEmpty(dir))
    {
      if (!global::System.IO.Directory.Exists(dir))
      {
        global::System.IO.Directory.CreateDirectory(dir);
      }
    }
    global::System.IO.File.WriteAllText(path, json);
  }

  /// <summary>
  /// Replaces each character that the platform forbids in file names with an underscore, one for
  /// one, so the length is kept. For example "a/b" becomes "a_b", since '/' is invalid on both
  /// Windows and Unix.
  /// </summary>
  internal static string safeFileName(string name)
  {
    char[] invalid = global::System.IO.Path.GetInvalidFileNameChars();
    global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder(name.Length);
    for (int index = 0; index < name.Length; index++)
    {
      char c = name[index];
      if (global::System.Array.IndexOf<char>(invalid, c) >= 0)
      {
        sb.Append('_');
      }
      else
      {
        sb.Append(c);
      }
    }
    // An empty name, or one left as only whitespace, becomes "_", so an item with a blank name
    // still gets a usable file name.
    string result = string.IsNullOrWhiteSpace(sb.ToString()) ? "_" : sb.ToString();
    return result;
  }

  /// <summary>
  /// When requireMcpServerLicense returns Some, that value is the exit code and nothing is dumped.
  /// Only a None result lets dumpAsync run.
  /// </summary>
  public static async global::System.Threading.Tasks.Task<int> runAsync(FSharpOption<string> outputPath, FSharpOption<string> outputDir, FSharpFunc<PrismFeature, bool> isEnabled, global::System.IO.TextWriter errors, global::System.Threading.CancellationToken ct)
  {
    FSharpOption<int> licenseResult = McpServer.requireMcpServerLicense(errors, isEnabled);
    if (licenseResult != null)
    {
      return licenseResult.Value;
    }
    return await dumpAsync(outputPath, outputDir, errors, ct);
  }

  /// <summary>
  /// Sends a prompts request only when the server's capabilities advertise prompts. A null
  /// capabilities object or a missing Prompts entry yields an empty array without any round trip.
  /// </summary>
  internal static async global::System.Threading.Tasks.Task<McpClientPrompt[]> listPromptsAsync(McpClient client, ServerCapabilities serverCapabilities, global::System.Threading.CancellationToken ct)
  {
    if (serverCapabilities == null || serverCapabilities.Prompts == null)
    {
      return global::System.Array.Empty<McpClientPrompt>();
    }
    IList<McpClientPrompt> prompts = await client.ListPromptsAsync((global::ModelContextProtocol.RequestOptions)null, ct);
    return global::System.Linq.Enumerable.ToArray(prompts);
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal static class CommandHandler
  {
    /// <summary>
    /// Maps an absent or empty option value to None, so an empty string behaves as if the option
    /// were left out. The shared LicenseCheck instance and standard error complete the arguments to
    /// runAsync.
    /// </summary>
    internal static global::System.Threading.Tasks.Task<int> Invoke(global::System.CommandLine.ParseResult parseResult, global::System.Threading.CancellationToken cancellationToken)
    {
      string pathValue = parseResult.GetValue<string>(OutputPathOption);
      FSharpOption<string> outputPath = string.IsNullOrEmpty(pathValue) ? null : FSharpOption<string>.Some(pathValue);
      string dirValue = parseResult.GetValue<string>(OutputDirOption);
      FSharpOption<string> outputDir = string.IsNullOrEmpty(dirValue) ? null : FSharpOption<string>.Some(dirValue);
      return runAsync(outputPath, outputDir, LicenseCheck.Instance, global::System.Console.Error, cancellationToken);
    }
  }

  /// <summary>
  /// Like the other command and option properties below, this forwards to SerializationCommands.
  /// The ones with setters replace the shared value for every reader.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static global::System.CommandLine.Command command => SerializationCommands.ExportJsonCommand;

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static global::System.CommandLine.Command DumpCommand => SerializationCommands.ImportJsonCommand;

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static global::System.CommandLine.Command ActiveCommand
  {
    get => SerializationCommands.ActiveJsonCommand;

    set => SerializationCommands.ActiveJsonCommand = value;

  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static global::System.CommandLine.Option<string> OutputPathOption => SerializationCommands.JsonPathOption;

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static global::System.CommandLine.Option<string> MutableOutputPathOption
  {
    get => SerializationCommands.JsonActiveOption;

    set => SerializationCommands.JsonActiveOption = value;

  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static global::System.CommandLine.Option<string> OutputDirOption => SerializationCommands.JsonOutputOption;

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static global::System.CommandLine.Option<string> MutableOutputDirOption
  {
    get => SerializationCommands.JsonFormatOption;

    set => SerializationCommands.JsonFormatOption = value;

  }

  /// <summary>
  /// Writes the whole array to dir/sectionName.json, then each item to
  /// dir/sectionName/safe-name.json. The subdirectory is made only when there is at least one item,
  /// so an empty section leaves just the combined file. Items whose sanitized names match write to
  /// the same path, and the later one replaces the earlier. Example: section "tools" with items
  /// named "a/b" and "c" gives tools.json, tools/a_b.json and tools/c.json.
  /// </summary>
  internal static void WriteSection<T>(string dir, string sectionName, T[] items, FSharpFunc<T, string> getName)
  {
    writeFile(global::System.IO.Path.Combine(dir, sectionName + ".json"), serialize(items));
    string itemDir = global::System.IO.Path.Combine(dir, sectionName);
    if (items.Length > 0)
    {
      if (!global::System.IO.Directory.Exists(itemDir))
      {
        global::System.IO.Directory.CreateDirectory(itemDir);
      }
    }
    int index = 0;
    for (;;)
    {
      if (index >= items.Length)
      {
        break;
      }
      T item = items[index];
      writeFile(global::System.IO.Path.Combine(itemDir, safeFileName(getName.Invoke(item)) + ".json"), serialize(item));
      index = index + 1;
    }
  }

  /// <summary>
  /// Asks the shared LicenseManager on each call, so the answer reflects its state when the gate
  /// runs, not when the command was built.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class LicenseCheck : FSharpFunc<PrismFeature, bool>
  {
    internal LicenseCheck()
    {
    }

    public override bool Invoke(PrismFeature feature) => LicenseManager.Instance.IsEnabled(feature);

    /// <summary>
    /// The class is stateless, so one shared object serves every call.
    /// </summary>
    internal static readonly LicenseCheck Instance = new LicenseCheck();
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class LocalhostFilter : FSharpFunc<string, bool>
  {
    internal LocalhostFilter()
    {
    }

    public override bool Invoke(string url)
    => url.Contains("127.0.0.1");

    internal static readonly LocalhostFilter Instance = new LocalhostFilter();
  }

  /// <summary>
  /// The cast routes the read through the AITool base type's Name property.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ToolNameSelector : FSharpFunc<McpClientTool, string>
  {
    internal ToolNameSelector()
    {
    }

    public override string Invoke(McpClientTool tool)
    => ((AITool)tool).Name;

    internal static readonly ToolNameSelector Instance = new ToolNameSelector();
  }

  /// <summary>
  /// Selectors for the client wrapper types, each returning the Name that WriteSection sanitizes
  /// into a per-item file name.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ResourceNameSelector : FSharpFunc<McpClientResource, string>
  {
    internal ResourceNameSelector()
    {
    }

    public override string Invoke(McpClientResource resource)
    => resource.Name;

    internal static readonly ResourceNameSelector Instance = new ResourceNameSelector();
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ResourceTemplateNameSelector : FSharpFunc<McpClientResourceTemplate, string>
  {
    internal ResourceTemplateNameSelector()
    {
    }

    public override string Invoke(McpClientResourceTemplate resourceTemplate)
    => resourceTemplate.Name;

    internal static readonly ResourceTemplateNameSelector Instance = new ResourceTemplateNameSelector();
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class PromptNameSelector : FSharpFunc<McpClientPrompt, string>
  {
    internal PromptNameSelector()
    {
    }

    public override string Invoke(McpClientPrompt prompt)
    => prompt.Name;

    internal static readonly PromptNameSelector Instance = new PromptNameSelector();
  }

  /// <summary>
  /// Counterparts for the raw protocol types Tool, Resource, ResourceTemplate and Prompt, with the
  /// same shape as the client-side selectors above.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ProtocolToolNameSelector : FSharpFunc<Tool, string>
  {
    internal ProtocolToolNameSelector()
    {
    }

    public override string Invoke(Tool tool)
    => tool.Name;

    internal static readonly ProtocolToolNameSelector Instance = new ProtocolToolNameSelector();
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ProtocolResourceNameSelector : FSharpFunc<Resource, string>
  {
    internal ProtocolResourceNameSelector()
    {
    }

    public override string Invoke(Resource resource)
    => resource.Name;

    internal static readonly ProtocolResourceNameSelector Instance = new ProtocolResourceNameSelector();
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ProtocolResourceTemplateNameSelector : FSharpFunc<ResourceTemplate, string>
  {
    internal ProtocolResourceTemplateNameSelector()
    {
    }

    public override string Invoke(ResourceTemplate resourceTemplate)
    => resourceTemplate.Name;

    internal static readonly ProtocolResourceTemplateNameSelector Instance = new ProtocolResourceTemplateNameSelector();
  }

  [CompilationMapping(SourceConstructFlags.Closure)]
  [Serializable]
  internal sealed class ProtocolPromptNameSelector : FSharpFunc<Prompt, string>
  {
    internal ProtocolPromptNameSelector()
    {
    }

    public override string Invoke(Prompt prompt)
    => prompt.Name;

    internal static readonly ProtocolPromptNameSelector Instance = new ProtocolPromptNameSelector();
  }
}
