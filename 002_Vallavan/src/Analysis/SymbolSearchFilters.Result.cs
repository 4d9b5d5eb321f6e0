namespace Analysis
{
	using System;
	using System.Collections.Immutable;
	using System.Linq;
	using Microsoft.FSharp.Collections;
	using Microsoft.FSharp.Core;
	using Vallavan.Services.ModelContextProtocol.Data;
	using Vallavan.Services.ModelContextProtocol.Tools;

	internal static partial class SymbolSearchFilters
	{
		/// <summary>
		/// The find_symbols answer from every match: rows in symbol order, one page of them (default
		/// 50 rows), none at the 'metrics' level, the total count always. No match gives the message
		/// that names the filters in effect; a page that leaves rows behind gives the hint to read on
		/// or narrow the search.
		/// </summary>
		internal static McpData.Result<SymbolMcpData.FindSymbolsResult> ToFindSymbolsResult(SymbolMcpData.Request request, FSharpOption<FSharpSet<Guid>> acceptedModuleIds, FSharpOption<FSharpSet<McpData.ModuleOrigin>> acceptedModuleOrigins, FSharpOption<Vallavan.Syntax.NamespaceName> acceptedNamespaceName, ImmutableArray<SymbolMcpData.Symbol> hits)
		{
			var range = McpPagination.resolveWith(SymbolMcpData.DefaultLimit, request.paging);
			int total = hits.Length;
			bool metricsOnly = request.level is { Value: InsightMcpData.InsightLevel.Metrics };
			var page = metricsOnly
				? ImmutableArray<SymbolMcpData.Symbol>.Empty
				: hits.Sort(SymbolMcpData.CompareSymbols).Skip(range.Offset).Take(range.Limit).ToImmutableArray();
			bool hasMore = !metricsOnly && range.Offset + page.Length < total;
			var pagination = new McpPagination.PageResult(total, range.Limit, range.Offset, hasMore);
			string message = total == 0 ? BuildNoMatchMessage(request, acceptedModuleIds, acceptedModuleOrigins, acceptedNamespaceName, null) : null;
			FSharpOption<string> hint = null;
			if (hasMore)
			{
				bool scoped = request.kinds != null || request.eventRole != null || acceptedModuleIds != null || acceptedModuleOrigins != null || acceptedNamespaceName != null || request.objectsRegex != null;
				hint = FSharpOption<string>.Some(
					"Returned " + page.Length + " of " + total + " matches. Read on with paging.offset=" + (range.Offset + page.Length)
					+ (scoped ? "." : ", or narrow the search with kinds, objectsRegex or moduleOrigins=['Workspace']."));
			}
			else if (total == 0 && request.kinds is { Value: var kinds } && ContainsEventKind(kinds, kinds) && request.eventRole == null)
			{
				hint = FSharpOption<string>.Some("kinds 'Event' finds event declarations; publishers and subscribers are procedures: use eventRole instead.");
			}
			return McpData.Result<SymbolMcpData.FindSymbolsResult>.NewSuccess(new SymbolMcpData.FindSymbolsResult(pagination, message, page, hint));
		}
	}
}
