/*
 * Holds fixed lists of table manipulations and, in its static constructor, creates the table
 * dispatch and table event equality comparer singletons.
 */
#nullable enable

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace GraphServerAsync
{
	internal static class TableManipulationStatics
	{
		/// <summary>
		/// Built as nested cons cells from the head, so the order is Insert, Modify, Delete,
		/// Create, Rename, and the list is shared by all readers.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly FSharpList<TableManipulation> allManipulations = new FSharpList<TableManipulation>(TableManipulation.Insert, new FSharpList<TableManipulation>(TableManipulation.Modify, new FSharpList<TableManipulation>(TableManipulation.Delete, new FSharpList<TableManipulation>(TableManipulation.Create, new FSharpList<TableManipulation>(TableManipulation.Rename, FSharpList<TableManipulation>.Empty)))));
		/// <summary>
		/// The three row-level manipulations Insert, Modify and Delete, in that order.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly FSharpList<TableManipulation> createUpdateDeleteManipulations = new FSharpList<TableManipulation>(TableManipulation.Insert, new FSharpList<TableManipulation>(TableManipulation.Modify, new FSharpList<TableManipulation>(TableManipulation.Delete, FSharpList<TableManipulation>.Empty)));
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static int initCount;
		/// <summary>
		/// Each comparer instance is stored before its flag is set with Volatile.Write, so a flag
		/// read as 1 means the instance is visible.
		/// </summary>
		static TableManipulationStatics()
		{
			TableManipulationDispatchEqualityComparer.instance = new TableManipulationDispatchEqualityComparer();
			Volatile.Write(ref TableManipulationDispatchEqualityComparer.buj, 1);
			TableFieldDispatchEqualityComparer.instance = new TableFieldDispatchEqualityComparer();
			Volatile.Write(ref TableFieldDispatchEqualityComparer.bum, 1);
			TableEventEqualityComparer.instance = new TableEventEqualityComparer();
			Volatile.Write(ref TableEventEqualityComparer.bup, 1);
			TableFieldEventEqualityComparer.instance = new TableFieldEventEqualityComparer();
			Volatile.Write(ref TableFieldEventEqualityComparer.but, 1);
		}
	}
}
