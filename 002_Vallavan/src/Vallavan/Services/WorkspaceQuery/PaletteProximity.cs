namespace Vallavan.Services.WorkspaceQuery;

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Vallavan.Index.Symbol;
using Telemetry;

using Microsoft.FSharp.Core;

/// <summary>
/// The scoring bonus a palette candidate earns for its module's distance from the one just edited.
/// </summary>
[RequireQualifiedAccess]
public static partial class PaletteProximity
{
	internal static System.Int32[] bonusByDistance
	{
		get => PaletteData.ScoreWeights;
	}

	internal static ConditionalWeakTable<WorkspaceSymbolIndex, Dictionary<Guid, Int32>> distancesBySymbols
	{
		get => PaletteData.SymbolIdCache;
	}

	/// <summary>
	/// The bonus of a module by its distance; modules too far away or unknown earn none.
	/// </summary>
	[Serializable]
	internal sealed class DistanceBonusFunction : FSharpFunc<Guid, Int32>
	{
		public Dictionary<Guid, Int32> distances;

		internal DistanceBonusFunction(Dictionary<Guid, Int32> distances)
		{
			this.distances = distances;
		}

		public override Int32 Invoke(Guid moduleId)
		{
			// Distances at or beyond the table's length earn nothing, as do modules missing from
			// the map; a negative stored distance would throw.
			if (distances.TryGetValue(moduleId, out var distance) && distance < bonusByDistance.Length)
			{
				return bonusByDistance[distance];
			}

			return 0;
		}
	}
}
