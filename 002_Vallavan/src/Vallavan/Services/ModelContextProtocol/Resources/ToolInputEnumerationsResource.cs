/*
 * Builds a markdown page, once, from reflection over this assembly. It takes the public enums in
 * the Data namespace that carry at least one JsonStringEnumMemberName field and orders them by
 * ordinal type name. Each enum becomes a heading, its optional Description and a value table. The
 * resource method only returns the cached text, so enum changes show up only after a new process
 * starts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json.Serialization;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    /// <summary>
    /// The allowed values of the tools' enumerated inputs at mcp://tools/input-enumerations: one
    /// section per enum of the MCP data types (anchor <c>e-</c> + its name without the Mcp prefix,
    /// lower case, as the tool guide links them), each value with its wire name and description.
    /// </summary>
    [global::ModelContextProtocol.Server.McpServerResourceType]
    public sealed class ToolInputEnumerationsResource
    {
        [global::ModelContextProtocol.Server.McpServerResource(
            UriTemplate = "mcp://tools/input-enumerations",
            Name = McpResourceConstants.ToolInputEnumerations,
            Title = "Tool Input Enumerations",
            MimeType = "text/markdown")]
        [Description("The allowed values of every enumerated tool input, with what each value means.")]
        public string GetToolInputEnumerations() => contents.Value;

        /// <summary>
        /// With the default Lazy mode, render runs at most once even when several requests arrive
        /// together, and later reads reuse the same string.
        /// </summary>
        internal static readonly Lazy<string> contents = new Lazy<string>(render);

        internal static string render()
        {
            var text = new StringBuilder("# Tool input enumerations\n");
            // Enums that have no field with a wire-name attribute are left out, so purely internal
            // enums in that namespace never appear on the page.
            var enums = typeof(ToolInputEnumerationsResource).Assembly.GetTypes()
                .Where(t => t.IsEnum && t.IsPublic && t.Namespace == "Vallavan.Services.ModelContextProtocol.Data"
                            && t.GetFields(BindingFlags.Public | BindingFlags.Static).Any(f => f.GetCustomAttribute<JsonStringEnumMemberNameAttribute>() != null))
                .OrderBy(t => t.Name, StringComparer.Ordinal);
            foreach (Type t in enums)
            {
                // For example, McpObjectKind becomes ObjectKind and then the heading "##
                // e-objectkind". A name without the prefix is only lower-cased.
                string name = t.Name.StartsWith("Mcp", StringComparison.Ordinal) ? t.Name.Substring(3) : t.Name;
                text.Append("\n## e-").Append(name.ToLowerInvariant()).Append('\n');
                string about = t.GetCustomAttribute<DescriptionAttribute>()?.Description;
                if (about != null)
                    text.Append('\n').Append(about).Append('\n');
                text.Append("\n| value | meaning |\n|---|---|\n");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    // A field without a wire-name attribute falls back to its C# field name.
                    string wire = f.GetCustomAttribute<JsonStringEnumMemberNameAttribute>()?.Name ?? f.Name;
                    string meaning = f.GetCustomAttribute<DescriptionAttribute>()?.Description ?? "";
                    // Pipes in a description are escaped so they do not split the table cell. The
                    // wire name is written unescaped inside backticks.
                    text.Append("| `").Append(wire).Append("` | ").Append(meaning.Replace("|", "\\|")).Append(" |\n");
                }
            }
            return text.ToString();
        }
    }
}
