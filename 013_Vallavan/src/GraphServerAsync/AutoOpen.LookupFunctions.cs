/*
 * Gives the graph server small F# function objects that look up symbol ids in frozen dictionaries
 * and map node labels to table-manipulation, table-event or page-event dispatch keys. The mappers
 * turn a label into a key bound to a captured table or page id. The index lookups hold a
 * DispatchIndex and a key and probe that index's maps. Every lookup ends in an option:
 * Some/ValueSome with the stored int when the key is present, and None/ValueNone otherwise. The
 * objects hold no state beyond what their constructors capture, so one instance can be invoked
 * many times.
 */
#nullable enable

using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace GraphServerAsync
{
	internal static class LookupFunctions
	{
		/// <summary>
		/// Resolves a declaration by name: the key pairs the captured symbol id with only the Name
		/// of the captured identifier, so identifiers with equal names hit the same entry.
		/// </summary>
		[global::System.Serializable]
		internal sealed class NameLookupFunction : FSharpFunc<FrozenDictionary<DeclarationNameDispatchKey, int>, FSharpValueOption<int>>
		{
			public Identifier @field;
			public int symbolId;
			[DebuggerNonUserCode]
			internal NameLookupFunction(Identifier @field, int symbolId)
			{
				this.@field = @field;
				this.symbolId = symbolId;
			}
			/// <summary>
			/// A missing key gives ValueNone and a present key gives ValueSome with the stored int,
			/// so ValueSome(0) stays distinct from not found.
			/// </summary>
			public override FSharpValueOption<int> Invoke(FrozenDictionary<DeclarationNameDispatchKey, int> dict)
			{
				DeclarationNameDispatchKey key = new DeclarationNameDispatchKey(symbolId, @field.Name);
				FSharpOption<int> tupledArg;
				int value;
				{
					var __ = default(int); value = __;
				}
				FSharpOption<int> f;
				if (((IReadOnlyDictionary<DeclarationNameDispatchKey, int>) dict).TryGetValue(key, out value))
				{
					f = FSharpOption<int>.Some(value);
				}
				else
				{
					// A null FSharpOption is F#'s None, which is what the null test below checks.
					f = null;
				}
				tupledArg = f;
				if (tupledArg is not null)
				{
				}
				else
				{
					return FSharpValueOption<int>.ValueNone;
				}
				FSharpOption<int> osym_ = tupledArg;
				return FSharpValueOption<int>.NewValueSome(osym_.Value);
			}
		}

		/// <summary>
		/// Same lookup as NameLookupFunction, but the key holds the whole Identifier rather than
		/// its name, so equality follows DeclarationIdDispatchKey's comparison of identifiers.
		/// </summary>
		[global::System.Serializable]
		internal sealed class IdLookupFunction : FSharpFunc<FrozenDictionary<DeclarationIdDispatchKey, int>, FSharpValueOption<int>>
		{
			public Identifier @field;
			public int symbolId;
			[DebuggerNonUserCode]
			internal IdLookupFunction(Identifier @field, int symbolId)
			{
				this.@field = @field;
				this.symbolId = symbolId;
			}
			public override FSharpValueOption<int> Invoke(FrozenDictionary<DeclarationIdDispatchKey, int> dict)
			{
				DeclarationIdDispatchKey key = new DeclarationIdDispatchKey(symbolId, @field);
				FSharpOption<int> tupledArg;
				int value;
				{
					var __ = default(int); value = __;
				}
				FSharpOption<int> f;
				if (((IReadOnlyDictionary<DeclarationIdDispatchKey, int>) dict).TryGetValue(key, out value))
				{
					f = FSharpOption<int>.Some(value);
				}
				else
				{
					f = null;
				}
				tupledArg = f;
				if (tupledArg is not null)
				{
				}
				else
				{
					return FSharpValueOption<int>.ValueNone;
				}
				FSharpOption<int> osym_ = tupledArg;
				return FSharpValueOption<int>.NewValueSome(osym_.Value);
			}
		}

		/// <summary>
		/// Maps one symbol id to another through the captured dictionary and returns None for ids
		/// it does not contain.
		/// </summary>
		[global::System.Serializable]
		internal sealed class SymbolLookupFunction : FSharpFunc<int, FSharpOption<int>>
		{
			public FrozenDictionary<int, int> dict;
			[DebuggerNonUserCode]
			internal SymbolLookupFunction(FrozenDictionary<int, int> dict)
			{
				this.dict = dict;
			}
			public override FSharpOption<int> Invoke(int osym)
			{
				int value;
				var __ = default(int); value = __;
				if (((IReadOnlyDictionary<int, int>) dict).TryGetValue(osym, out value))
				{
					return FSharpOption<int>.Some(value);
				}
				return null;
			}
		}

		/// <summary>
		/// Stands in where no symbol map exists: every id resolves to None.
		/// </summary>
		[global::System.Serializable]
		internal sealed class EmptySymbolLookupFunction : FSharpFunc<int, FSharpOption<int>>
		{
			[DebuggerNonUserCode]
			internal EmptySymbolLookupFunction()
			{
			}
			public override FSharpOption<int> Invoke(int _osym)
			{
				return null;
			}
			/// <summary>
			/// Shared instance, so callers need not allocate a new one for each use.
			/// </summary>
			internal static readonly EmptySymbolLookupFunction Instance = new EmptySymbolLookupFunction();
		}

		/// <summary>
		/// Binds a node label to the captured table id and yields an Insert, Modify or Delete
		/// dispatch with a three-valued flag.
		/// </summary>
		[global::System.Serializable]
		internal sealed class TableManipulationMapper : FSharpFunc<NodeLabel, FSharpValueOption<TableManipulationDispatch>>
		{
			public int table;
			[DebuggerNonUserCode]
			internal TableManipulationMapper(int table)
			{
				this.table = table;
			}
			public override FSharpValueOption<TableManipulationDispatch> Invoke(NodeLabel label)
			{
				// Labels are read as offsets from 552, and each group of three consecutive labels
				// is one manipulation with True, False and Undefined in that order; for example
				// label 557 gives offset 5, so Modify with Undefined.
				switch ((int) label - 552)
				{
					case 0:
						return FSharpValueOption<TableManipulationDispatch>.NewValueSome(new TableManipulationDispatch(table, TableManipulation.Insert, ThreeValuedLogic.True));
					case 1:
						return FSharpValueOption<TableManipulationDispatch>.NewValueSome(new TableManipulationDispatch(table, TableManipulation.Insert, ThreeValuedLogic.False));
					case 2:
						return FSharpValueOption<TableManipulationDispatch>.NewValueSome(new TableManipulationDispatch(table, TableManipulation.Insert, ThreeValuedLogic.Undefined));
					case 3:
						return FSharpValueOption<TableManipulationDispatch>.NewValueSome(new TableManipulationDispatch(table, TableManipulation.Modify, ThreeValuedLogic.True));
					case 4:
						return FSharpValueOption<TableManipulationDispatch>.NewValueSome(new TableManipulationDispatch(table, TableManipulation.Modify, ThreeValuedLogic.False));
					case 5:
						return FSharpValueOption<TableManipulationDispatch>.NewValueSome(new TableManipulationDispatch(table, TableManipulation.Modify, ThreeValuedLogic.Undefined));
					case 6:
						return FSharpValueOption<TableManipulationDispatch>.NewValueSome(new TableManipulationDispatch(table, TableManipulation.Delete, ThreeValuedLogic.True));
					case 7:
						return FSharpValueOption<TableManipulationDispatch>.NewValueSome(new TableManipulationDispatch(table, TableManipulation.Delete, ThreeValuedLogic.False));
					case 8:
						return FSharpValueOption<TableManipulationDispatch>.NewValueSome(new TableManipulationDispatch(table, TableManipulation.Delete, ThreeValuedLogic.Undefined));
					// Labels below 552 make the offset negative and labels above 560 exceed 8, so
					// both fall here.
					default:
						return FSharpValueOption<TableManipulationDispatch>.ValueNone;
				}
			}
		}

		/// <summary>
		/// Binds a node label to the captured table id as one of the before/after insert, modify,
		/// delete and rename trigger events.
		/// </summary>
		[global::System.Serializable]
		internal sealed class TableEventMapper : FSharpFunc<NodeLabel, FSharpValueOption<TableEvent>>
		{
			public int table;
			[DebuggerNonUserCode]
			internal TableEventMapper(int table)
			{
				this.table = table;
			}
			public override FSharpValueOption<TableEvent> Invoke(NodeLabel label)
			{
				// Offsets run from 190 in before/after pairs: label 193 gives offset 3, the
				// after-modify event, and any label outside 190 to 197 gives ValueNone.
				switch ((int) label - 190)
				{
					case 0:
						return FSharpValueOption<TableEvent>.NewValueSome(new TableEvent(table, DatabaseTriggerEvent.OnBeforeInsertEvent));
					case 1:
						return FSharpValueOption<TableEvent>.NewValueSome(new TableEvent(table, DatabaseTriggerEvent.OnAfterInsertEvent));
					case 2:
						return FSharpValueOption<TableEvent>.NewValueSome(new TableEvent(table, DatabaseTriggerEvent.OnBeforeModifyEvent));
					case 3:
						return FSharpValueOption<TableEvent>.NewValueSome(new TableEvent(table, DatabaseTriggerEvent.OnAfterModifyEvent));
					case 4:
						return FSharpValueOption<TableEvent>.NewValueSome(new TableEvent(table, DatabaseTriggerEvent.OnBeforeDeleteEvent));
					case 5:
						return FSharpValueOption<TableEvent>.NewValueSome(new TableEvent(table, DatabaseTriggerEvent.OnAfterDeleteEvent));
					case 6:
						return FSharpValueOption<TableEvent>.NewValueSome(new TableEvent(table, DatabaseTriggerEvent.OnBeforeRenameEvent));
					case 7:
						return FSharpValueOption<TableEvent>.NewValueSome(new TableEvent(table, DatabaseTriggerEvent.OnAfterRenameEvent));
					default:
						return FSharpValueOption<TableEvent>.ValueNone;
				}
			}
		}

		/// <summary>
		/// Binds a node label to the captured page id as one of the page trigger events.
		/// </summary>
		[global::System.Serializable]
		internal sealed class PageEventMapper : FSharpFunc<NodeLabel, FSharpValueOption<PageEvent>>
		{
			public int page;
			[DebuggerNonUserCode]
			internal PageEventMapper(int page)
			{
				this.page = page;
			}
			public override FSharpValueOption<PageEvent> Invoke(NodeLabel label)
			{
				// Offsets run from 200 through 208: label 204 gives offset 4, the new-record
				// event, and anything else gives ValueNone.
				switch ((int) label - 200)
				{
					case 0:
						return FSharpValueOption<PageEvent>.NewValueSome(new PageEvent(page, PageTriggerEvent.OnOpenPageEvent));
					case 1:
						return FSharpValueOption<PageEvent>.NewValueSome(new PageEvent(page, PageTriggerEvent.OnClosePageEvent));
					case 2:
						return FSharpValueOption<PageEvent>.NewValueSome(new PageEvent(page, PageTriggerEvent.OnAfterGetCurrRecordEvent));
					case 3:
						return FSharpValueOption<PageEvent>.NewValueSome(new PageEvent(page, PageTriggerEvent.OnAfterGetRecordEvent));
					case 4:
						return FSharpValueOption<PageEvent>.NewValueSome(new PageEvent(page, PageTriggerEvent.OnNewRecordEvent));
					case 5:
						return FSharpValueOption<PageEvent>.NewValueSome(new PageEvent(page, PageTriggerEvent.OnInsertRecordEvent));
					case 6:
						return FSharpValueOption<PageEvent>.NewValueSome(new PageEvent(page, PageTriggerEvent.OnModifyRecordEvent));
					case 7:
						return FSharpValueOption<PageEvent>.NewValueSome(new PageEvent(page, PageTriggerEvent.OnDeleteRecordEvent));
					case 8:
						return FSharpValueOption<PageEvent>.NewValueSome(new PageEvent(page, PageTriggerEvent.OnQueryClosePageEvent));
					default:
						return FSharpValueOption<PageEvent>.ValueNone;
				}
			}
		}

		/// <summary>
		/// Finds the entry for the captured manipulation dispatch in the captured index's table
		/// manipulation map.
		/// </summary>
		[global::System.Serializable]
		internal sealed class TableManipulationIndexLookup : FSharpFunc<int, FSharpOption<int>>
		{
			public DispatchIndex @this;
			public TableManipulationDispatch dispatch;
			internal TableManipulationIndexLookup(DispatchIndex @this, TableManipulationDispatch dispatch)
			{
			    this.@this = @this;
			    this.dispatch = dispatch;
			}
			/// <summary>
			/// The result depends only on the captured index and dispatch, so every int argument
			/// gives the same answer.
			/// </summary>
			public override FSharpOption<int> Invoke(int _arg1)
			{
				IReadOnlyDictionary<TableManipulationDispatch, int> dict = @this.tableIndex.manipulationMap;
				int value;
				{
					var __ = default(int); value = __;
				}
				if (dict.TryGetValue(dispatch, out value))
				{
					return FSharpOption<int>.Some(value);
				}
				return null;
			}
		}

		/// <summary>
		/// Reads the same table manipulation map with the same captured key shape as
		/// TableManipulationIndexLookup.
		/// </summary>
		[global::System.Serializable]
		internal sealed class TableManipulationDispatchIndexLookup : FSharpFunc<int, FSharpOption<int>>
		{
			public DispatchIndex @this;
			public TableManipulationDispatch dispatch;
			internal TableManipulationDispatchIndexLookup(DispatchIndex @this, TableManipulationDispatch dispatch)
			{
			    this.@this = @this;
			    this.dispatch = dispatch;
			}
			public override FSharpOption<int> Invoke(int _arg2)
			{
				IReadOnlyDictionary<TableManipulationDispatch, int> dict = @this.tableIndex.manipulationMap;
				int value;
				{
					var __ = default(int); value = __;
				}
				if (dict.TryGetValue(dispatch, out value))
				{
					return FSharpOption<int>.Some(value);
				}
				return null;
			}
		}

		/// <summary>
		/// Finds the captured table event in the table index's event map and gives None when it is
		/// absent.
		/// </summary>
		[global::System.Serializable]
		internal sealed class TableEventIndexLookup : FSharpFunc<int, FSharpOption<int>>
		{
			public DispatchIndex @this;
			public TableEvent dispatch;
			internal TableEventIndexLookup(DispatchIndex @this, TableEvent dispatch)
			{
			    this.@this = @this;
			    this.dispatch = dispatch;
			}
			public override FSharpOption<int> Invoke(int _arg3)
			{
				IReadOnlyDictionary<TableEvent, int> dict = @this.tableIndex.eventMap;
				int value;
				{
					var __ = default(int); value = __;
				}
				if (dict.TryGetValue(dispatch, out value))
				{
					return FSharpOption<int>.Some(value);
				}
				return null;
			}
		}

		/// <summary>
		/// Looks in the page index's event map rather than the table index, keyed by the captured
		/// page event.
		/// </summary>
		[global::System.Serializable]
		internal sealed class PageEventIndexLookup : FSharpFunc<int, FSharpOption<int>>
		{
			public DispatchIndex @this;
			public PageEvent dispatch;
			internal PageEventIndexLookup(DispatchIndex @this, PageEvent dispatch)
			{
			    this.@this = @this;
			    this.dispatch = dispatch;
			}
			public override FSharpOption<int> Invoke(int _arg4)
			{
				IReadOnlyDictionary<PageEvent, int> dict = @this.pageIndex.EventMap;
				int value;
				{
					var __ = default(int); value = __;
				}
				if (dict.TryGetValue(dispatch, out value))
				{
					return FSharpOption<int>.Some(value);
				}
				return null;
			}
		}
	}
}
