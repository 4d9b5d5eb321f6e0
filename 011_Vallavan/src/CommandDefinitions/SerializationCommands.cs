/*
 * Builds the `mcp-schema` command and two read-only JSON option sets, compact and indented, each
 * copied from the MCP SDK defaults. The settable Active and Json*Option members start out as the
 * indented options, this command and its two output options, and they keep those values unless
 * something reassigns them.
 */
using System.CommandLine;
using System.Text.Json;
using ModelContextProtocol;
using Vallavan.PrismCmd;

namespace CommandDefinitions
{
    /// <summary>
    /// The MCP schema dump, `mcp-schema [--output &lt;file&gt;] [--output-dir &lt;folder&gt;]`, and the JSON
    /// options it writes with (the MCP SDK's, which know the protocol types). McpSchema.cs reads
    /// them through these members.
    /// </summary>
    internal static class SerializationCommands
    {
        internal static JsonSerializerOptions CompactJsonOptions { get; } = Options(false);

        internal static JsonSerializerOptions IndentedJsonOptions { get; } = Options(true);

        internal static JsonSerializerOptions ActiveJsonOptions { get; set; } = IndentedJsonOptions;

        internal static Option<string> JsonPathOption { get; } = new Option<string>("--output", "-o")
        {
            Description = "Write every section into this one JSON file",
        };

        internal static Option<string> JsonOutputOption { get; } = new Option<string>("--output-dir")
        {
            Description = "Write <section>.json and <section>/<name>.json for tools, resources, templates and prompts into this folder",
        };

        /// <summary>
        /// Static initializers run in textual order, so this must stay below both options; moved
        /// above them, Build would add null options.
        /// </summary>
        internal static Command ExportJsonCommand { get; } = Build();

        /// <summary>The same command and options, under the other names McpSchema.cs reads.</summary>
        internal static Command ImportJsonCommand => ExportJsonCommand;

        internal static Command ActiveJsonCommand { get; set; } = ExportJsonCommand;

        internal static Option<string> JsonActiveOption { get; set; } = JsonPathOption;

        internal static Option<string> JsonFormatOption { get; set; } = JsonOutputOption;

        static JsonSerializerOptions Options(bool indented)
        {
            // The copy keeps the SDK's settings and only changes indentation.
            var options = new JsonSerializerOptions(McpJsonUtilities.DefaultOptions) { WriteIndented = indented };
            // Both instances are shared statics, so they are frozen; setting any property on them
            // later throws InvalidOperationException.
            options.MakeReadOnly();
            return options;
        }

        static Command Build()
        {
            var cmd = new Command("mcp-schema", "Write the MCP server's tool, resource, resource template and prompt definitions as JSON (to stdout without an output)");
            cmd.Options.Add(JsonPathOption);
            cmd.Options.Add(JsonOutputOption);
            // The handler runs only when the command line parses to `mcp-schema`.
            cmd.SetAction(McpSchema.CommandHandler.Invoke);
            return cmd;
        }
    }
}
