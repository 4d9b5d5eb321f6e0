namespace Vallavan.Services.WorkspaceQuery;

using System;
using Vallavan.Index.Symbol;
using Microsoft.FSharp.Core;

public static partial class PaletteObjectSearch
{
	/// <summary>
	/// What an object earns besides its match: its usage bonus (bookmarks, recent use) and the bonus of its
	/// module's nearness to the workspace's own modules.
	/// </summary>
	internal static FSharpFunc<ObjectSymbolIndexNode, Int32> boost(WorkspaceSymbolIndex symbols, PaletteUsage usage)
	{
		var near = PaletteProximity.bonusOf(symbols);
		return FSharpFunc<ObjectSymbolIndexNode, Int32>.FromConverter(node => usage.Bonus(node.Symbol) + near.Invoke(node.ModuleId));
	}
}
