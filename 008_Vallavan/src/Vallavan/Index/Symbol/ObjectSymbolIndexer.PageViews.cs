/*
 * Builds symbol-index search results for request pages and page views from folded accumulators of
 * properties, layouts, actions and code declarations. SearchResultSequence lazily yields these
 * entries in order: a request-page entry spanning its positions, then its nested triggers,
 * procedures and events with their own spans, then any layout and action results passed in.
 * PageViewFactory is a five-argument F# function. It writes the view's span onto every
 * modify-control result from the layout fold, gathers those controls and returns one page-view
 * entry. Both derive a span from the first position's start and the last position's stop, and both
 * throw when the positions are empty or inverted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol
{
	public static partial class ObjectSymbolIndexer
	{
		/// <summary>
		/// Holds the folded inputs and does all its work during enumeration. Collection and the
		/// position checks therefore run again on each enumeration, and any exception surfaces on
		/// the first MoveNext rather than at construction.
		/// </summary>
		internal sealed class SearchResultSequence : IEnumerable<ObjectIndexSearchResult<SymbolContext>>
		{
			private readonly Options options;
			/// <summary>
			/// Property fold whose Result supplies both the source-table properties and the trigger
			/// nodes with their spans.
			/// </summary>
			private readonly Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
			/// <summary>
			/// An F# None arrives as null, which is how GetEnumerator tests for it. When present,
			/// its results are passed through unchanged after the request page's own entries.
			/// </summary>
			private readonly FSharpOption<
				Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
			> placcOpt;
			private readonly FSharpOption<
				Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
			> paaccOpt;
			/// <summary>
			/// Folded code declarations. Procedure and event nodes, each with its span, are
			/// extracted from its Result.
			/// </summary>
			private readonly Folded<
				Tuple<
					FSharpList<VariableDeclarations>,
					ProcedureDeclaration,
					EventDeclaration,
					ImmutableArray<Position>>,
				IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cacc;
			private readonly Identifier keywordId;
			/// <summary>
			/// Only the first and last entries are read, and together they bound the request page's
			/// range.
			/// </summary>
			private readonly ImmutableArray<Position> pos;

			public SearchResultSequence(
				Options options,
				Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc,
				FSharpOption<
					Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
				> placcOpt,
				FSharpOption<
					Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
				> paaccOpt,
				Folded<
					Tuple<
						FSharpList<VariableDeclarations>,
						ProcedureDeclaration,
						EventDeclaration,
						ImmutableArray<Position>>,
					IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cacc,
				Identifier keywordId,
				ImmutableArray<Position> pos
			)
			{
				this.options = options;
				this.pacc = pacc;
				this.placcOpt = placcOpt;
				this.paaccOpt = paaccOpt;
				this.cacc = cacc;
				this.keywordId = keywordId;
				this.pos = pos;
			}

			public IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetEnumerator()
			{
				// Spans are kept alongside the nodes because the request page stores the bare
				// nodes, while the nested entries yielded later need the spans.
				FSharpList<Tuple<ProcedureSymbolNode<SymbolContext>, (int, int)>> procsWithRanges =
					CollectProcedureSpans<SymbolContext>(cacc.Result);
				FSharpList<ProcedureSymbolNode<SymbolContext>> procedures = ListModule.Map(
					FuncConvert.FromFunc<Tuple<ProcedureSymbolNode<SymbolContext>, (int, int)>, ProcedureSymbolNode<SymbolContext>>(
						entry => entry.Item1
					),
					procsWithRanges
				);
				FSharpList<Tuple<EventSymbolNode<SymbolContext>, (int, int)>> eventsWithRanges =
					CollectEventSpans<SymbolContext>(cacc.Result);
				FSharpList<EventSymbolNode<SymbolContext>> events = ListModule.Map(
					FuncConvert.FromFunc<Tuple<EventSymbolNode<SymbolContext>, (int, int)>, EventSymbolNode<SymbolContext>>(
						entry => entry.Item1
					),
					eventsWithRanges
				);
				// Only properties named SourceTable or SourceTableTemporary are attached to the
				// request page. Other properties in the fold are not.
				FSharpList<PropertySymbolNode<SymbolContext>> sourceTableProperties =
					MatchPropertyByNames(
						FSharpList<string>.Cons(
							"SourceTable",
							FSharpList<string>.Cons("SourceTableTemporary", FSharpList<string>.Empty)
						)
					).Invoke(pacc.Result);
				FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges =
					CollectTriggerSpans<SymbolContext>(pacc.Result);
				FSharpList<TriggerSymbolNode<SymbolContext>> triggerSymbolNodes = ListModule.Map(
					FuncConvert.FromFunc<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>, TriggerSymbolNode<SymbolContext>>(
						entry => entry.Item1
					),
					triggersWithRanges
				);
				// The same trigger, procedure and event nodes appear both inside this node and as
				// separate nested entries below.
				RequestPageSymbolNode<SymbolContext> requestPage = new RequestPageSymbolNode<SymbolContext>(
					FSharpOption<SymbolContext>.Some(options.Context),
					sourceTableProperties,
					triggerSymbolNodes,
					procedures,
					events,
					keywordId
				);
				(int, int)? range;
				// Suppose the first position starts at 10 and the last stops at 50: the range is
				// (10, 50). A first start of 50 with a last stop of 50 throws, because the span
				// must be non-empty. Positions in between are never checked.
				if (pos.Length == 0)
				{
					range = null;
				}
				else
				{
					Position p = pos[0];
					Position p2 = pos[^1];
					int startIndex = p.StartIndex;
					int stopIndex = p2.StopIndex;
					if (startIndex >= stopIndex)
					{
						string text =
							"Invalid positions: start "
							+ startIndex.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture)
							+ " must be less than stop "
							+ stopIndex.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
						throw new Exception(text);
					}

					range = (startIndex, stopIndex);
				}

				// This is reached only for an empty position array, so empty positions always end
				// enumeration with this exception before anything is yielded.
				if (range == null)
				{
					throw new Exception("Unexpected empty positions");
				}

				// Yielded before any nested entry, so a consumer that takes only the first element
				// still gets the page with its full range.
				yield return ObjectIndexSearchResult<SymbolContext>.NewRequestPageIndex(requestPage, range.Value);

				// The triggers, procedures and events are indexed after the page itself.
				foreach (Tuple<TriggerSymbolNode<SymbolContext>, (int, int)> trigger in triggersWithRanges)
				{
					yield return ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
				}

				foreach (Tuple<ProcedureSymbolNode<SymbolContext>, (int, int)> procedure in procsWithRanges)
				{
					yield return ObjectIndexSearchResult<SymbolContext>.NewNestedProcedureIndex(procedure.Item1, procedure.Item2);
				}

				foreach (Tuple<EventSymbolNode<SymbolContext>, (int, int)> eventEntry in eventsWithRanges)
				{
					yield return ObjectIndexSearchResult<SymbolContext>.NewNestedEventIndex(eventEntry.Item1, eventEntry.Item2);
				}

				// Absent layout or action folds are null and contribute nothing. Layout results
				// always precede action results.
				if (placcOpt != null)
				{
					foreach (ObjectIndexSearchResult<SymbolContext> result in placcOpt.Value.Result)
					{
						yield return result;
					}
				}

				if (paaccOpt != null)
				{
					foreach (ObjectIndexSearchResult<SymbolContext> result in paaccOpt.Value.Result)
					{
						yield return result;
					}
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Subclasses OptimizedClosures so F# callers can apply all five arguments in a single
		/// Invoke. The view node it produces always gets an empty property list.
		/// </summary>
		internal sealed class PageViewFactory
			: OptimizedClosures.FSharpFunc<
				ContainerLevel,
				Identifier,
				Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
				FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>,
				ImmutableArray<Position>,
				IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
		{
			private readonly Options options;

			internal PageViewFactory(Options options)
			{
				this.options = options;
			}

			public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(
				ContainerLevel ctx,
				Identifier vid,
				Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc,
				FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> laccOpt,
				ImmutableArray<Position> p
			)
			{
				(int StartIndex, int StopIndex)? tuple;
				// Uses the same span rule as the request page: first StartIndex to last StopIndex,
				// throwing on empty or non-increasing bounds. For example, a first start of 5 with
				// a last stop of 5 fails.
				if (p.Length == 0)
				{
					tuple = null;
				}
				else
				{
					Position p2 = p[0];
					Position p3 = p[^1];
					int startIndex = p2.StartIndex;
					int stopIndex = p3.StopIndex;
					int num = startIndex;
					int num2 = stopIndex;
					if (num >= num2)
					{
						string text =
							"Invalid positions: start "
							+ startIndex.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture)
							+ " must be less than stop "
							+ stopIndex.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
						throw new Exception(text);
					}

					tuple = (startIndex, stopIndex);
				}

				if (tuple == null)
				{
					throw new Exception("Unexpected empty positions");
				}

				(int StartIndex, int StopIndex) tuple2 = tuple.Value;

				FSharpList<ObjectIndexSearchResult<SymbolContext>> empty;
				// Without a layout fold the list is empty and the view gets no controls. Otherwise
				// the layout results are materialized once, so the same node objects are both
				// stamped and collected.
				if (laccOpt == null)
				{
					empty = FSharpList<ObjectIndexSearchResult<SymbolContext>>.Empty;
				}
				else
				{
					Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> item = laccOpt.Value;
					empty = SeqModule.ToList(item.Result);
				}

				FSharpList<ObjectIndexSearchResult<SymbolContext>> list = empty;
				FSharpList<ObjectIndexSearchResult<SymbolContext>> fSharpList = list;
				FSharpList<ObjectIndexSearchResult<SymbolContext>> tailOrNull = fSharpList.TailOrNull;
				// Walks the F# list by hand. Only the empty terminal node has a null tail, so the
				// loop visits every element and stops there.
				while (tailOrNull != null)
				{
					ObjectIndexSearchResult<SymbolContext> headOrDefault = fSharpList.HeadOrDefault;
					if (
						headOrDefault is ObjectIndexSearchResult<SymbolContext>.ModifyControlIndex control
					)
					{
						(int, int) item2 = control.Item2;
						// Each modify-control node gets the enclosing view's range stored as viewRange. This
						// mutates the node in place and must happen before CollectModifyControls.
						control.Item1.viewRange = FSharpValueOption<(int, int)>.NewValueSome(tuple2);
					}

					fSharpList = tailOrNull;
					tailOrNull = fSharpList.TailOrNull;
				}

				// The factory returns a single page-view entry, so layout results reach the caller
				// only through the controls collected here.
				FSharpList<ModifyControlSymbolNode<SymbolContext>> controls =
					CollectModifyControls(list);
				return SeqModule.Singleton(
					ObjectIndexSearchResult<SymbolContext>.NewPageViewIndex(
						new PageViewSymbolNode<SymbolContext>(
							FSharpOption<SymbolContext>.Some(options.Context),
							vid,
							FSharpList<PropertySymbolNode<SymbolContext>>.Empty,
							controls
						),
						tuple2
					)
				);
			}
		}
	}
}
