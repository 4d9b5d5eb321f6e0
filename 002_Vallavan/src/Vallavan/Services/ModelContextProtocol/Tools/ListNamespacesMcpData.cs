/*
 * Defines the JSON request and response shapes for a tool that lists namespaces in a workspace.
 * Request holds only optional filters and paging, each as an F# option, so a field the client
 * leaves out can be told apart from one it sends. ListNamespacesResult wraps a page of
 * NamespaceEntry rows together with the counts and note that explain them. Every property fixes
 * its JSON name and order explicitly, and carries a Description string with the wording that
 * describes it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// MCP Data Transfer Objects for the ListNamespaces tool.
/// </summary>
[RequireQualifiedAccess]
public static class ListNamespacesMcpData
{
  /// <summary>
  /// Each wire name is set by JsonPropertyName, so clients send "parentNamespaceName" even though
  /// the C# property is ParentNamespace, and renaming a property does not change the JSON. The
  /// DynamicDependency on the constructor tells the trimmer to keep this record's fields and
  /// properties, so reflection-based JSON handling can still find them. The defaults stated in the
  /// descriptions, recursive true and declaredOnly false, are not set here: an omitted field stays
  /// an empty option.
  /// </summary>
  [Description("Request to list namespaces in the workspace.")]
  [method: DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Request))]
  public sealed record Request(
    [property: Description("Optional: only return child namespaces of this parent namespace. If omitted, returns all namespaces (or root namespaces when recursive is false).")]
    [property: JsonPropertyOrder(0)]
    [property: JsonPropertyName("parentNamespaceName")]
    FSharpOption<string> ParentNamespace,
    [property: Description("Optional: if true, returns all namespaces recursively instead of only direct children. Default is true.")]
    [property: JsonPropertyOrder(1)]
    [property: JsonPropertyName("recursive")]
    FSharpOption<bool> Recursive,
    [property: Description("Optional: if true, returns only declared namespaces (those with objects directly defined in them), excluding inferred parent namespaces. Default is false.")]
    [property: JsonPropertyOrder(2)]
    [property: JsonPropertyName("declaredOnly")]
    FSharpOption<bool> DeclaredOnly,
    [property: Description("Optional: RE2 regular expression filtering namespace names. Not auto-anchored — 'Sales' matches anywhere in the name. A dot is a regex metacharacter, so escape it to match a namespace separator literally: '^Microsoft\\.Sales\\.'.")]
    [property: JsonPropertyOrder(3)]
    [property: JsonPropertyName("nameRegex")]
    FSharpOption<string> NameRegex,
    [property: Description("Optional: filter to a specific module. If omitted, returns namespaces across all modules.")]
    [property: JsonPropertyOrder(4)]
    [property: JsonPropertyName("moduleId")]
    FSharpOption<Guid> ModuleId,
    [property: Description("Optional: paging options (limit and offset).")]
    [property: JsonPropertyOrder(5)]
    [property: JsonPropertyName("paging")]
    FSharpOption<McpPagination.PageOptions> Paging
  );

  /// <summary>
  /// Each row describes one namespace by its full dotted name. IsDeclared separates namespaces that
  /// hold objects directly from those inferred only as parents of declared ones. ChildCount counts
  /// direct children only, not every descendant, so a parent with one child that has two children
  /// reports 1. ModuleIds is an F# list, which keeps the modules contributing to this namespace as
  /// an ordered immutable list.
  /// </summary>
  [Description("A namespace entry with its metadata.")]
  [method: DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NamespaceEntry))]
  public sealed record NamespaceEntry(
    [property: Description("The fully qualified namespace name (e.g. 'Microsoft.Sales.Document').")]
    [property: JsonPropertyOrder(0)]
    [property: JsonPropertyName("name")]
    string Name,
    [property: Description("Whether this namespace is declared (has objects directly defined in it) or inferred (exists only as a parent of declared namespaces).")]
    [property: JsonPropertyOrder(1)]
    [property: JsonPropertyName("isDeclared")]
    bool IsDeclared,
    [property: Description("Number of objects defined in this namespace.")]
    [property: JsonPropertyOrder(2)]
    [property: JsonPropertyName("objectCount")]
    int ObjectCount,
    [property: Description("Number of direct child namespaces.")]
    [property: JsonPropertyOrder(3)]
    [property: JsonPropertyName("childCount")]
    int ChildCount,
    [property: Description("Module identifiers that contribute objects to this namespace.")]
    [property: JsonPropertyOrder(4)]
    [property: JsonPropertyName("moduleIds")]
    FSharpList<Guid> ModuleIds
  );

  /// <summary>
  /// Its counts measure different scopes. Pagination.totalCount is the number of rows matched after
  /// every filter. UnfilteredCount is present only when a filter removed something; for example, 40
  /// namespaces in scope and 12 left after filtering give 40 here and 12 as totalCount.
  /// GlobalObjectCount counts objects that declare no namespace, across the workspace or the chosen
  /// module. The name filters never change that count, which is why Note can explain which scope it
  /// belongs to.
  /// </summary>
  [Description("Result of the list namespaces query.")]
  [method: DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ListNamespacesResult))]
  public sealed record ListNamespacesResult(
    [property: Description("Pagination metadata. 'totalCount' is how many namespaces this query matched, after every filter — the figure that describes the rows returned.")]
    [property: JsonPropertyOrder(0)]
    [property: JsonPropertyName("pagination")]
    McpPagination.PageResult Pagination,
    [property: Description("Namespaces in the traversed scope before 'declaredOnly', 'moduleId' and 'pattern' were applied; present only when one of them removed something. Compare with 'pagination.totalCount' — the filtered total, which drives paging — to judge whether the filters, rather than the workspace, are why the result is small.")]
    [property: JsonPropertyOrder(1)]
    [property: JsonPropertyName("unfilteredCount")]
    FSharpOption<int> UnfilteredCount,
    [property: Description("Objects that declare no namespace at all, counted over the whole workspace — or over the whole module when 'moduleId' is set. 'pattern', 'parentNamespaceName' and 'declaredOnly' narrow the rows but never this figure, so it does not describe the namespaces returned.")]
    [property: JsonPropertyOrder(2)]
    [property: JsonPropertyName("globalObjectCount")]
    int GlobalObjectCount,
    [property: Description("List of namespaces matching the query.")]
    [property: JsonPropertyOrder(3)]
    [property: JsonPropertyName("namespaces")]
    FSharpList<NamespaceEntry> Namespaces,
    [property: Description("Optional informational note. Populated when the 'parentNamespaceName' filter names a namespace that does not exist, when the result is empty but the scope still contains objects in the global scope (typical for older BC versions, or modules that don't declare namespaces), and when a row filter is in play beside a non-zero 'globalObjectCount', to say which scope that count belongs to.")]
    [property: JsonPropertyOrder(4)]
    [property: JsonPropertyName("note")]
    FSharpOption<string> Note
  );
}
