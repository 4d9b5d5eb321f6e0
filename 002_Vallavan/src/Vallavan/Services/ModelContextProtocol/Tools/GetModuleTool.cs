using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Vallavan.Services.ModelContextProtocol.Data;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Implements the <c>get_module</c> MCP tool, which returns detailed metadata for a single module (app) keyed by
/// its application identifier, wrapped in the MCP result envelope.
/// </summary>
[McpServerToolType]
public sealed class GetModuleTool
  {
  /// <summary>
  /// Gets the shared workspace symbol index, which resolves the application identifier to its module.
  /// </summary>
  internal WorkspaceSymbolIndex symbols = default!;

  /// <summary>
  /// Gets detailed metadata for a single module by its application identifier.
  /// </summary>
  [McpServerTool(Name = "get_module", OpenWorld = false, Idempotent = true, Destructive = false, ReadOnly = true, IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNC42OTY4NCA1LjAzOTU4QzQuNDQzMDMgNC45MzA4IDQuMTQ5MDkgNS4wNDgzOCA0LjA0MDMxIDUuMzAyMTlDMy45MzE1MyA1LjU1NjAxIDQuMDQ5MTEgNS44NDk5NSA0LjMwMjkyIDUuOTU4NzJMNy40OTk4OCA3LjMyODg1VjEwLjQ5OTJDNy40OTk4OCAxMC43NzUzIDcuNzIzNzQgMTAuOTk5MiA3Ljk5OTg4IDEwLjk5OTJDOC4yNzYwMyAxMC45OTkyIDguNDk5ODggMTAuNzc1MyA4LjQ5OTg4IDEwLjQ5OTJWNy4zMjg4NUwxMS42OTY4IDUuOTU4NzJDMTEuOTUwNyA1Ljg0OTk1IDEyLjA2ODIgNS41NTYwMSAxMS45NTk1IDUuMzAyMTlDMTEuODUwNyA1LjA0ODM4IDExLjU1NjcgNC45MzA4IDExLjMwMjkgNS4wMzk1OEw3Ljk5OTg4IDYuNDU1MTdMNC42OTY4NCA1LjAzOTU4Wk05LjA3Njk0IDEuMzc3N0M4LjM4MzczIDEuMTExMDggNy42MTYyNyAxLjExMTA4IDYuOTIzMDYgMS4zNzc3TDEuOTYxNTMgMy4yODU5OEMxLjM4MjI0IDMuNTA4NzggMSA0LjA2NTM0IDEgNC42ODZWMTEuMzEyNEMxIDExLjkzMzEgMS4zODIyNCAxMi40ODk2IDEuOTYxNTMgMTIuNzEyNEw2LjkyMzA2IDE0LjYyMDdDNy42MTYyNyAxNC44ODczIDguMzgzNzMgMTQuODg3MyA5LjA3Njk0IDE0LjYyMDdMMTQuMDM4NSAxMi43MTI0QzE0LjYxNzggMTIuNDg5NiAxNSAxMS45MzMxIDE1IDExLjMxMjRWNC42ODZDMTUgNC4wNjUzNCAxNC42MTc4IDMuNTA4NzggMTQuMDM4NSAzLjI4NTk4TDkuMDc2OTQgMS4zNzc3Wk03LjI4MjA0IDIuMzExMDRDNy43NDQxOCAyLjEzMzMgOC4yNTU4MiAyLjEzMzMgOC43MTc5NiAyLjMxMTA0TDEzLjY3OTUgNC4yMTkzMkMxMy44NzI2IDQuMjkzNTkgMTQgNC40NzkxMSAxNCA0LjY4NlYxMS4zMTI0QzE0IDExLjUxOTMgMTMuODcyNiAxMS43MDQ4IDEzLjY3OTUgMTEuNzc5MUw4LjcxNzk2IDEzLjY4NzRDOC4yNTU4MiAxMy44NjUxIDcuNzQ0MTggMTMuODY1MSA3LjI4MjA0IDEzLjY4NzRMMi4zMjA1MSAxMS43NzkxQzIuMTI3NDEgMTEuNzA0OCAyIDExLjUxOTMgMiAxMS4zMTI0VjQuNjg2QzIgNC40NzkxMSAyLjEyNzQxIDQuMjkzNTkgMi4zMjA1MSA0LjIxOTMyTDcuMjgyMDQgMi4zMTEwNFoiIGZpbGw9IiNDOEM2QzQiLz48L3N2Zz4=", UseStructuredContent = true)]
  [Description("Gets detailed metadata for a single module (app) by its identifier (a GUID such as " +
    "'5c702935-f674-4d2e-bfef-a584912ada04' — module names are not accepted). At the default " +
    "detailLevel 'standard' it returns core metadata, the resolved direct dependencies, counts of " +
    "objects and direct dependencies, and whether the module carries AL source or only symbol " +
    "metadata (sourceProvenance); detailLevel 'full' adds every remaining app.json " +
    "(or NavxManifest.xml) property. Use list_modules first to discover module identifiers, then use " +
    "this tool to drill into a specific module.")]
  public Task<Result<GetModuleMcpData.ModuleDetail>> GetModuleAsync(
    GetModuleMcpData.Request request, CancellationToken ct)
    => Result.wrap(GetModuleMcpData.GetModuleAsync(symbols, request, ct));

  public GetModuleTool(WorkspaceSymbolIndex symbols) => this.symbols = symbols;

  static FSharpOption<string> opt(string s) => string.IsNullOrEmpty(s) ? null : FSharpOption<string>.Some(s);

  static FSharpOption<string> uri(FSharpOption<Uri> u) => u == null ? null : FSharpOption<string>.Some(u.Value.ToString());

  static FSharpOption<FSharpList<T>> list<T>(IEnumerable<T> xs) => FSharpOption<FSharpList<T>>.Some(ListModule.OfSeq(xs));

  internal static GetModuleMcpData.DirectoryAppPropsEntry toDirectoryAppPropsEntry(string path, DirectoryAppProps props) =>
    new(path,
      ListModule.OfSeq(props.Variables.OrderBy(v => v.Key, StringComparer.Ordinal).Select(v => new GetModuleMcpData.AppVariableEntry(v.Key, v.Value.ToString()))),
      ListModule.OfSeq(props.Properties.Properties.Select(p => new GetModuleMcpData.AppPropertyEntry(p.ToString(), props.Properties.Item(p).ToString())).OrderBy(p => p.Name, StringComparer.Ordinal)));

  /// <summary>
  /// Standard carries the core metadata and the resolved dependencies; full adds every remaining
  /// manifest property and the directory props.
  /// </summary>
  internal GetModuleMcpData.ModuleDetail toDetail(Module m, int objectCount, FSharpOption<ModuleOrigin> origin, SourceProvenance provenance, GetModuleMcpData.DetailLevel detailLevel, FSharpOption<GetModuleMcpData.DirectoryAppPropsEntry> props)
  {
    bool full = detailLevel == GetModuleMcpData.DetailLevel.Full;
    FSharpOption<T> f<T>(FSharpOption<T> x) => full ? x : null;
    var dependencies = m.Dependencies
      .Select(d => new GetModuleMcpData.ModuleDependencyEntry(d.Id, d.Name, d.Publisher, d.Version,
        symbols.TryGetModule(d.Id) is { Value: var target } ? target.CompatibilityId : null,
        PrismToolServiceHelper.toMcpDependencyOrigin(d.Magic)));
    return new GetModuleMcpData.ModuleDetail(
      m.Id, m.Name, m.Publisher, m.Version, opt(m.Brief), m.Description, m.Application, m.Platform,
      objectCount,
      PrismToolServiceHelper.dependencyTargetCount(m.Dependencies),
      m.Dependencies.Count(d => d.Magic == null),
      origin, provenance,
      list(dependencies),
      f(list(m.IdRanges.Select(r => new GetModuleMcpData.IdRangeEntry(r.From, r.To)))),
      f(m.Runtime),
      f(m.Target == null ? null : FSharpOption<string>.Some(m.Target.Value is ModuleTarget.Other other ? other.Item : m.Target.Value.ToString())),
      f(m.PropagateDependencies),
      f(list(m.InternalsVisibleTo.Select(v => new GetModuleMcpData.InternalsVisibleToEntry(v.Id, v.Name, v.Publisher)))),
      f(list(m.PreprocessorSymbols.Select(p => p.Item))),
      f(m.ShowMyCode),
      f(m.ResourceExposurePolicy == null ? null : FSharpOption<GetModuleMcpData.ResourceExposurePolicyEntry>.Some(new GetModuleMcpData.ResourceExposurePolicyEntry(
        m.ResourceExposurePolicy.Value.AllowDebugging, m.ResourceExposurePolicy.Value.AllowDownloadingSource, m.ResourceExposurePolicy.Value.IncludeSourceInSymbolFile))),
      f(list(m.Features)),
      f(m.CompatibilityId),
      f(uri(m.ContextSensitiveHelpUrl)), f(uri(m.HelpBaseUrl)), f(uri(m.Eula)), f(uri(m.PrivacyStatement)), f(uri(m.Help)), f(uri(m.Url)),
      f(m.Logo),
      f(list(m.Screenshots)), f(list(m.SupportedLocales)),
      f(m.ApplicationInsightsKey), f(m.ApplicationInsightsConnectionString),
      f(list(m.KeyVaultUrls)), f(list(m.SuppressWarnings)),
      f(m.Test),
      f(m.Source == null ? null : FSharpOption<GetModuleMcpData.SourceEntry>.Some(new GetModuleMcpData.SourceEntry(uri(m.Source.Value.RepositoryUrl), m.Source.Value.Commit))),
      f(m.Build == null ? null : FSharpOption<GetModuleMcpData.BuildEntry>.Some(new GetModuleMcpData.BuildEntry(m.Build.Value.By, uri(m.Build.Value.Url),
        m.Build.Value.Timestamp == null ? null : FSharpOption<string>.Some(m.Build.Value.Timestamp.Value.ToString("o", CultureInfo.InvariantCulture)), m.Build.Value.CompilerVersion))),
      f(list(m.AlternateIds)), f(list(m.ResourceFolders)),
      f(props));
  }
  }
