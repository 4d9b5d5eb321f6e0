namespace Vallavan.Services.WorkspaceQuery;

using System;
using System.Collections.Generic;
using System.Linq;
using Vallavan.Index.Symbol;
using Microsoft.FSharp.Core;

public static partial class PaletteProximity
{
	/// <summary>
	/// The bonus by module for one index: its distances are worked out once per index and kept with it.
	/// </summary>
	public static FSharpFunc<Guid, Int32> bonusOf(WorkspaceSymbolIndex symbols) =>
		new DistanceBonusFunction(distancesBySymbols.GetValue(symbols, distancesOf));

	/// <summary>
	/// How many dependency steps each module lies from the workspace's own (source) modules, which are at
	/// distance 0; breadth first, so each module keeps its shortest distance.
	/// </summary>
	internal static Dictionary<Guid, Int32> distancesOf(WorkspaceSymbolIndex symbols)
	{
		var distances = new Dictionary<Guid, Int32>();
		var queue = new Queue<Guid>();
		foreach (var module in symbols.AllModules.Where(module => symbols.TryGetModuleSource(module.Id) is { Value.IsWorkspace: true }))
		{
			if (distances.TryAdd(module.Id, 0)) queue.Enqueue(module.Id);
		}

		while (queue.Count > 0)
		{
			var id = queue.Dequeue();
			if (symbols.TryGetModule(id) is not { } module) continue;
			foreach (var dependency in module.Value.Dependencies)
			{
				if (distances.TryAdd(dependency.Id, distances[id] + 1)) queue.Enqueue(dependency.Id);
			}
		}

		return distances;
	}
}
