namespace Analysis;

using System;
using System.Collections.Generic;
using Vallavan.Services.WorkspaceQuery;

internal static class BonusAccumulator
{
	/// <summary>
	/// Adds a bonus to a symbol's running total, capped at the usage maximum.
	/// </summary>
	internal static void AccumulateBonus(Dictionary<Int32, Int32> bonuses, Int32 symbol, Int32 bonus)
	{
		// When the symbol is missing, TryGetValue leaves current at zero, so the first bonus
		// starts a new total.
		bonuses.TryGetValue(symbol, out var current);
		// The cap applies to the running total, so once it is reached, later bonuses add nothing;
		// a negative bonus still lowers the total.
		bonuses[symbol] = Math.Min(PaletteUsage.maxBonus, bonus + current);
	}
}
