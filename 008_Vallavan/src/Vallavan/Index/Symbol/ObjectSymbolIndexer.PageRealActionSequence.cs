/*
 * Holds the fields of two nested indexer types: the iteration state of the page action sequence
 * and the options of the permission dispatcher. PageRealActionSequence keeps its inputs, the list
 * of triggers with ranges, the enumerator over that list, a state number and the current result as
 * public mutable fields. Its constructor sets all of them at once.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
	/// <summary>
	/// The inputs and iteration state of the page action sequence whose state machine is in
	/// ObjectSymbolIndexer.fs.cs (the same shape as SystemActionSequence).
	/// </summary>
	internal sealed partial class PageRealActionSequence
	{
		public Options options;
		public FSharpTypeFunc findTriggersWithRanges;
		public Identifier actionId;
		public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
		public FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> triggersWithRanges;
		/// <summary>
		/// The enumerator is stored beside state and current, so the sequence's position lives in
		/// these fields rather than in locals.
		/// </summary>
		public IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> @enum;
		public int state;
		public ObjectIndexSearchResult<SymbolContext> current;

		public PageRealActionSequence(Options options, FSharpTypeFunc findTriggersWithRanges, Identifier actionId, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> triggersWithRanges, IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> @enum, int state, ObjectIndexSearchResult<SymbolContext> current)
		{
			this.options = options;
			this.findTriggersWithRanges = findTriggersWithRanges;
			this.actionId = actionId;
			this.pacc = pacc;
			this.triggersWithRanges = triggersWithRanges;
			this.@enum = @enum;
			this.state = state;
			this.current = current;
		}
	}
}

public static partial class ObjectSymbolIndexer
{
	internal sealed partial class PermissionIndexDispatcher
	{
		/// <summary>
		/// Read-only, set once by the constructor.
		/// </summary>
		internal readonly Options options;

		internal PermissionIndexDispatcher(Options options) => this.options = options;
	}
}
