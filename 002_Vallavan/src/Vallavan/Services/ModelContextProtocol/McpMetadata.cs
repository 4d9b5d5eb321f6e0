using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol;

/// <summary>
/// What the server offers, read from the attributes of the types McpRegistry registers (free and
/// gated): every tool with its category and every resource with its URI or URI template.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class McpMetadata
{
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolInfo(string name, string title, string description, McpToolCategory category, MethodInfo method)
    {
        public string Name => name;
        public string Title => title;
        public string Description => description;
        public McpToolCategory Category => category;
        public MethodInfo Method => method;
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ResourceInfo(string name, string title, string uri, string mimeType, string description)
    {
        public string Name => name;
        public string Title => title;
        /// <summary>The URI, or the URI template of a templated resource.</summary>
        public string Uri => uri;
        public string MimeType => mimeType;
        public string Description => description;
    }

    internal static FSharpList<Type> allToolTypes =>
        ListModule.Append(McpRegistry.FreeToolTypes, ListModule.Collect(FuncConvert.FromFunc<McpRegistry.GatedGroup, FSharpList<Type>>(g => g.ToolTypes), McpRegistry.GatedGroups));

    internal static FSharpList<Type> allResourceTypes =>
        ListModule.Append(McpRegistry.FreeResourceTypes, ListModule.Collect(FuncConvert.FromFunc<McpRegistry.GatedGroup, FSharpList<Type>>(g => g.ResourceTypes), McpRegistry.GatedGroups));

    internal static string descriptionOf(MemberInfo m) => m.GetCustomAttribute<DescriptionAttribute>()?.Description ?? "";

    public static ToolInfo[] Tools { get; } =
        allToolTypes
            .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            .Select(m => (m, a: m.GetCustomAttribute<global::ModelContextProtocol.Server.McpServerToolAttribute>()))
            .Where(p => p.a != null)
            .Select(p => new ToolInfo(
                p.a.Name ?? p.m.Name,
                p.a.Title ?? p.a.Name ?? p.m.Name,
                descriptionOf(p.m),
                McpToolConstants.Categories.TryFind(p.a.Name ?? p.m.Name) is { } c ? c.Value : McpToolCategory.Workspace,
                p.m))
            .ToArray();

    /// <summary>The tools grouped by category, in the order of the categories.</summary>
    public static Tuple<McpToolCategory, ToolInfo[]>[] ToolsByCategory { get; } =
        Tools.GroupBy(t => t.Category)
            .OrderBy(g => g.Key)
            .Select(g => Tuple.Create(g.Key, g.ToArray()))
            .ToArray();

    /// <summary>
    /// One route per resource method: its URI or URI template, the type that owns it, the method
    /// and the names of the template's variables.
    /// </summary>
    public static FSharpList<Tuple<string, Type, MethodInfo, FSharpList<string>>> ResourceRoutes { get; } =
        ListModule.OfSeq(
            allResourceTypes
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                    .Select(m => (t, m, a: m.GetCustomAttribute<global::ModelContextProtocol.Server.McpServerResourceAttribute>())))
                .Where(p => p.a != null && p.a.UriTemplate != null)
                .Select(p => Tuple.Create(
                    p.a.UriTemplate,
                    p.t,
                    p.m,
                    ListModule.OfSeq(Regex.Matches(p.a.UriTemplate, @"\{\+?([A-Za-z0-9_]+)}").Select(v => v.Groups[1].Value)))));

    public static ResourceInfo[] Resources { get; } =
        ResourceRoutes
            .Select(r => (r, a: r.Item3.GetCustomAttribute<global::ModelContextProtocol.Server.McpServerResourceAttribute>()))
            .Select(p => new ResourceInfo(
                p.a.Name ?? p.r.Item3.Name,
                p.a.Title ?? p.a.Name ?? p.r.Item3.Name,
                p.r.Item1,
                p.a.MimeType,
                descriptionOf(p.r.Item3)))
            .ToArray();

    /// <summary>The method of the tool of that name, or null.</summary>
    internal static MethodInfo toolMethodOf(string toolName) =>
        Tools.FirstOrDefault(t => t.Name == toolName)?.Method;
}
