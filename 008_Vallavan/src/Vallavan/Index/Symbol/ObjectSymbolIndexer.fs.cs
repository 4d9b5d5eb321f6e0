/*
 * Builds lazy sequences of index search results for the kinds of page action: real actions, system
 * actions, separators, groups, action references and custom actions. Each factory closure takes a
 * container level, an action identifier and folded accumulators, and returns a sequence object.
 * Each sequence first yields a ConcretePageActionIndex node carrying Some(options.Context) and the
 * identifier. Some then add nested entries: real and system actions yield one NestedTriggerIndex
 * per trigger span taken from the folded properties, and a group splices in its folded child
 * page-action results. Every sequence can be restarted, because GetFreshEnumerator builds a new
 * instance in state 0.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
	internal sealed partial class PageRealActionSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
	{
		/// <summary>
		/// Steps through states 0 → 1 → 3 … → 4, returning 1 when current holds a new item and 0
		/// when done. With two trigger spans, the first call yields the real-action node, the
		/// second opens the enumerator and yields the first NestedTriggerIndex, the third yields
		/// the second, and the fourth finds no more, releases the enumerator and returns 0.
		/// </summary>
		public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
		{
			bool advance;
			switch (state)
			{
			case 1:
				// The enumerator is opened only on the call after the parent node has been
				// yielded, so the node always comes before its nested triggers.
				@enum = ((IEnumerable<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>>)triggersWithRanges).GetEnumerator();
				state = 2;
				advance = true;
				break;
			case 2:
				// State 2 survives a call only if MoveNext threw right after the enumerator was
				// opened; on re-entry it skips advancing and falls through to the cleanup below.
				advance = false;
				break;
			case 3:
				advance = true;
				break;
			case 4:
				// Terminal state, so any further calls keep reporting the end without touching the
				// released enumerator.
				current = null;
				return 0;
			default:
				{
					// Trigger spans are computed once, from the folded property results. The same
					// list supplies both the node's trigger list and the later nested entries, so
					// their order and count match.
					triggersWithRanges = CollectTriggerSpans<SymbolContext>(pacc.Result);
					FSharpList<TriggerSymbolNode<SymbolContext>> triggers = ListModule.Map(TriggerNodeSelector5.Instance, triggersWithRanges);
					state = 1;
					current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageActionIndex(new PageRealActionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), actionId, FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers));
					return 1;
				}
			}
			// State 3 means a trigger was just yielded, so the next call advances again. An empty
			// span list goes straight to cleanup after the node.
			if (advance && @enum.MoveNext())
			{
				Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>> tuple = @enum.Current;
				state = 3;
				current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(tuple.Item1, tuple.Item2);
				return 1;
			}
			// Cleanup disposes the enumerator and drops the list, so a finished sequence holds no
			// references to them.
			state = 4;
			LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
			@enum = null;
			triggersWithRanges = null;
			current = null;
			return 0;
		}

		/// <summary>
		/// Drives the sequence to state 4 and disposes the trigger enumerator if it is open. State
		/// is set to 4 before Dispose, so the loop ends even when Dispose throws. The exception is
		/// kept and rethrown after the loop.
		/// </summary>
		public override void Close()
		{
			Exception error = null;
			while (state != 4)
			{
				try
				{
					if (state == 2 || state == 3)
					{
						state = 4;
						LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
					}
					state = 4;
					current = null;
				}
				catch (Exception ex)
				{
					// A RuntimeWrappedException is unwrapped so that callers see the thrown object
					// itself.
					error = ex is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : ex;
				}
			}
			if ((object)error != null)
			{
				throw error;
			}
		}

		/// <summary>
		/// True only in states 2 and 3, where an open trigger enumerator needs disposing. States 0,
		/// 1 and 4 hold nothing to release.
		/// </summary>
		public override bool CheckClose
		{
			get
			{
				switch (state)
				{
				case 0:
				case 4:
				case 1:
					return false;
				case 2:
				case 3:
					break;
				}
				return true;
			}
		}

		[DebuggerNonUserCode]
		public override ObjectIndexSearchResult<SymbolContext> LastGenerated
		{
			get
			{
				return current;
			}
		}

		/// <summary>
		/// Starts a new run from state 0 with no list or enumerator, so each enumeration recomputes
		/// the trigger spans from pacc.Result.
		/// </summary>
		[DebuggerNonUserCode]
		public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
		{
			return new PageRealActionSequence(options, findTriggersWithRanges, actionId, pacc, null, null, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	/// <summary>
	/// Projects a (trigger, span) pair to its trigger node so that the real-action node lists
	/// triggers without their spans. It has no state, so one shared instance is enough.
	/// </summary>
	[Serializable]
	internal sealed class TriggerNodeSelector5 : FSharpFunc<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>, TriggerSymbolNode<SymbolContext>>
	{
		internal static readonly TriggerNodeSelector5 Instance = new TriggerNodeSelector5();

		[DebuggerNonUserCode]
		internal TriggerNodeSelector5()
		{
		}

		public override TriggerSymbolNode<SymbolContext> Invoke(Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>> tupledArg)
		{
			return tupledArg.Item1;
		}
	}

	/// <summary>
	/// Closure for a separator entry. The container level is ignored and only the identifier
	/// reaches the node.
	/// </summary>
	[Serializable]
	internal sealed class PageIdentifierSearch : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
	{
		public Options options;

		[DebuggerNonUserCode]
		internal PageIdentifierSearch(Options options)
		{
			this.options = options;
		}

		public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier aid)
		{
			// Each call returns a new sequence in state 0, so its single item is built lazily on
			// first MoveNext.
			return new SeparatorActionSequence(options, aid, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	/// <summary>
	/// One-item sequence that yields a single separator node and then ends.
	/// </summary>
	[Serializable]
	internal sealed class SeparatorActionSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
	{
		public Options options;

		public Identifier actionId;

		/// <summary>
		/// State 0 means not started, 1 means the node was yielded, and 2 means finished.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int stateCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ObjectIndexSearchResult<SymbolContext> current;

		public SeparatorActionSequence(Options options, Identifier actionId, int stateCode, ObjectIndexSearchResult<SymbolContext> current)
		{
			this.options = options;
			this.actionId = actionId;
			this.stateCode = stateCode;
			this.current = current;
		}

		/// <summary>
		/// First call yields the separator node and moves to 1. The next call moves to 2 and
		/// returns 0. In state 2 every call returns 0.
		/// </summary>
		public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
		{
			switch (stateCode)
			{
			case 1:
				stateCode = 2;
				break;
			case 2:
				break;
			default:
				stateCode = 1;
				current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageActionIndex(new PageActionSeparatorSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), actionId));
				return 1;
			}
			current = null;
			return 0;
		}

		/// <summary>
		/// Nothing is held open, so closing only jumps to the finished state.
		/// </summary>
		public override void Close()
		{
			stateCode = 2;
		}

		/// <summary>
		/// Every branch returns false, because this sequence never holds a resource that Close must
		/// release.
		/// </summary>
		public override bool CheckClose
		{
			get
			{
				switch (stateCode)
				{
				case 0:
				case 2:
					return false;
				default:
					return false;
				case 1:
					break;
				}
				return false;
			}
		}

		[DebuggerNonUserCode]
		public override ObjectIndexSearchResult<SymbolContext> LastGenerated
		{
			get
			{
				return current;
			}
		}

		[DebuggerNonUserCode]
		public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
		{
			return new SeparatorActionSequence(options, actionId, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	/// <summary>
	/// Closure for an action group. The container level and the folded properties are ignored, so
	/// the group node always gets an empty property list. The folded child page actions are
	/// forwarded so the sequence can emit them.
	/// </summary>
	[Serializable]
	internal sealed class ActionGroupFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
	{
		public Options options;

		[DebuggerNonUserCode]
		internal ActionGroupFactory(Options options)
		{
			this.options = options;
		}

		public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier aid, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paacc)
		{
			return new ActionGroupSequence(options, aid, paacc, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	/// <summary>
	/// Yields the group node, then every result from the folded child page actions, in their order.
	/// </summary>
	[Serializable]
	internal sealed class ActionGroupSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
	{
		public Options options;

		public Identifier actionId;

		/// <summary>
		/// Folded results for the nested page actions. Only its Result is read, and only after the
		/// group node has been yielded.
		/// </summary>
		public Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paacc;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int stateCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ObjectIndexSearchResult<SymbolContext> current;

		public ActionGroupSequence(Options options, Identifier actionId, Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paacc, int stateCode, ObjectIndexSearchResult<SymbolContext> current)
		{
			this.options = options;
			this.actionId = actionId;
			this.paacc = paacc;
			this.stateCode = stateCode;
			this.current = current;
		}

		/// <summary>
		/// State 0 yields the group node, 1 hands over the child results, 2 moves to the finished
		/// state 3, and 3 returns 0.
		/// </summary>
		public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
		{
			switch (stateCode)
			{
			case 1:
				stateCode = 2;
				// Returning 2 gives the base class the sequence in next. The base class yields all
				// of that sequence's items before calling back here in state 2.
				next = paacc.Result;
				return 2;
			case 2:
				stateCode = 3;
				break;
			case 3:
				break;
			default:
				stateCode = 1;
				current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageActionIndex(new PageActionGroupSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), actionId, FSharpList<PropertySymbolNode<SymbolContext>>.Empty));
				return 1;
			}
			current = null;
			return 0;
		}

		public override void Close()
		{
			// Close sets the finished state directly. The spliced child sequence belongs to the
			// base class, not to this object.
			stateCode = 3;
		}

		public override bool CheckClose
		{
			get
			{
				switch (stateCode)
				{
				case 0:
				case 3:
					return false;
				default:
					return false;
				case 1:
				case 2:
					break;
				}
				return false;
			}
		}

		[DebuggerNonUserCode]
		public override ObjectIndexSearchResult<SymbolContext> LastGenerated
		{
			get
			{
				return current;
			}
		}

		[DebuggerNonUserCode]
		public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
		{
			return new ActionGroupSequence(options, actionId, paacc, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	/// <summary>
	/// Closure for an action reference. The container level and the folded properties are ignored,
	/// while the folded referenced identifier is passed on for the node.
	/// </summary>
	[Serializable]
	internal sealed class ActionRefFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
	{
		public Options options;

		[DebuggerNonUserCode]
		internal ActionRefFactory(Options options)
		{
			this.options = options;
		}

		public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier aid, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> ridacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
		{
			return new ActionRefSequence(options, aid, ridacc, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	/// <summary>
	/// One-item sequence that yields an ActionRefSymbolNode and then ends, with the same state
	/// codes as the separator sequence.
	/// </summary>
	[Serializable]
	internal sealed class ActionRefSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
	{
		public Options options;

		public Identifier actionId;

		public Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> ridacc;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int stateCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ObjectIndexSearchResult<SymbolContext> current;

		public ActionRefSequence(Options options, Identifier actionId, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> ridacc, int stateCode, ObjectIndexSearchResult<SymbolContext> current)
		{
			this.options = options;
			this.actionId = actionId;
			this.ridacc = ridacc;
			this.stateCode = stateCode;
			this.current = current;
		}

		public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
		{
			switch (stateCode)
			{
			case 1:
				stateCode = 2;
				break;
			case 2:
				break;
			default:
				stateCode = 1;
				// The referenced identifier comes from ridacc.Source, the source value of the
				// folded identifier, not from its folded Result.
				current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageActionIndex(new ActionRefSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), actionId, ridacc.Source, FSharpList<PropertySymbolNode<SymbolContext>>.Empty));
				return 1;
			}
			current = null;
			return 0;
		}

		public override void Close()
		{
			stateCode = 2;
		}

		public override bool CheckClose
		{
			get
			{
				switch (stateCode)
				{
				case 0:
				case 2:
					return false;
				default:
					return false;
				case 1:
					break;
				}
				return false;
			}
		}

		[DebuggerNonUserCode]
		public override ObjectIndexSearchResult<SymbolContext> LastGenerated
		{
			get
			{
				return current;
			}
		}

		[DebuggerNonUserCode]
		public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
		{
			return new ActionRefSequence(options, actionId, ridacc, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	/// <summary>
	/// Closure for a custom action. Only the identifier is used, so the node always gets an empty
	/// property list and no triggers.
	/// </summary>
	[Serializable]
	internal sealed class CustomActionFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
	{
		public Options options;

		[DebuggerNonUserCode]
		internal CustomActionFactory(Options options)
		{
			this.options = options;
		}

		public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier aid, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
		{
			return new CustomActionSequence(options, aid, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	[Serializable]
	internal sealed class CustomActionSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
	{
		public Options options;

		public Identifier actionId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int stateCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ObjectIndexSearchResult<SymbolContext> current;

		public CustomActionSequence(Options options, Identifier actionId, int stateCode, ObjectIndexSearchResult<SymbolContext> current)
		{
			this.options = options;
			this.actionId = actionId;
			this.stateCode = stateCode;
			this.current = current;
		}

		/// <summary>
		/// State 0 yields the custom-action node and moves to 1, state 1 moves to 2 and ends, and
		/// state 2 keeps returning 0.
		/// </summary>
		public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
		{
			switch (stateCode)
			{
			case 1:
				stateCode = 2;
				break;
			case 2:
				break;
			default:
				stateCode = 1;
				current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageActionIndex(new CustomActionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), actionId, FSharpList<PropertySymbolNode<SymbolContext>>.Empty));
				return 1;
			}
			current = null;
			return 0;
		}

		public override void Close()
		{
			stateCode = 2;
		}

		public override bool CheckClose
		{
			get
			{
				switch (stateCode)
				{
				case 0:
				case 2:
					return false;
				default:
					return false;
				case 1:
					break;
				}
				return false;
			}
		}

		[DebuggerNonUserCode]
		public override ObjectIndexSearchResult<SymbolContext> LastGenerated
		{
			get
			{
				return current;
			}
		}

		[DebuggerNonUserCode]
		public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
		{
			return new CustomActionSequence(options, actionId, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	/// <summary>
	/// Closure for a system action. Unlike the group and custom closures, it passes the folded
	/// properties on, so the sequence can read trigger spans from them.
	/// </summary>
	[Serializable]
	internal sealed class PageActionIdentifierSearch : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
	{
		public Options options;

		public FSharpTypeFunc findTriggersWithRanges;

		[DebuggerNonUserCode]
		internal PageActionIdentifierSearch(Options options, FSharpTypeFunc findTriggersWithRanges)
		{
			this.options = options;
			this.findTriggersWithRanges = findTriggersWithRanges;
		}

		public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier aid, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
		{
			// The list, the enumerator and state start null, null and 0, which is the same start
			// GetFreshEnumerator uses elsewhere.
			return new SystemActionSequence(options, findTriggersWithRanges, aid, pacc, null, null, 0, (ObjectIndexSearchResult<SymbolContext>)null);
		}
	}

	[Serializable]
	internal sealed partial class SystemActionSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
	{
		public Options options;

		public FSharpTypeFunc findTriggersWithRanges;

		public Identifier actionId;

		public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;

		/// <summary>
		/// Null until the first step fills it from pacc.Result. It is cleared again once the
		/// triggers are used up.
		/// </summary>
		public FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> triggersWithRanges;

		/// <summary>
		/// Open only in states 2 and 3. It is disposed and set to null on reaching state 4.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> @enum;

		/// <summary>
		/// State 0 means not started, 1 means the node was yielded, 2 means the enumerator was just
		/// opened, 3 means a trigger was yielded, and 4 means finished.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int state;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public ObjectIndexSearchResult<SymbolContext> current;

		public SystemActionSequence(Options options, FSharpTypeFunc findTriggersWithRanges, Identifier actionId, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> triggersWithRanges, IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> @enum, int state, ObjectIndexSearchResult<SymbolContext> current)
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

		/// <summary>
		/// Same stepping as the real-action sequence, but the first item is a
		/// SystemActionSymbolNode. That node carries the trigger list, followed by one
		/// NestedTriggerIndex per (trigger, span) pair.
		/// </summary>
		public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
		{
			bool advance;
			switch (state)
			{
			case 1:
				// Enumeration starts on the call after the system-action node, so nested triggers
				// always follow their parent entry.
				@enum = ((IEnumerable<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>>)triggersWithRanges).GetEnumerator();
				state = 2;
				advance = true;
				break;
			case 2:
				advance = false;
				break;
			case 3:
				advance = true;
				break;
			case 4:
				current = null;
				return 0;
			default:
				{
					// Spans are read once per run. The mapped list and the nested entries come
					// from the same list, so they agree in order and count.
					triggersWithRanges = CollectTriggerSpans<SymbolContext>(pacc.Result);
					FSharpList<TriggerSymbolNode<SymbolContext>> triggers = ListModule.Map(TriggerNodeSelector6.Instance, triggersWithRanges);
					state = 1;
					current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageActionIndex(new SystemActionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), actionId, FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers));
					return 1;
				}
			}
			// Each yielded trigger keeps its span tuple, so nested results can be placed by
			// position while the parent node keeps only the trigger nodes.
			if (advance && @enum.MoveNext())
			{
				Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>> tuple = @enum.Current;
				state = 3;
				current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(tuple.Item1, tuple.Item2);
				return 1;
			}
			// Reached when the span list is exhausted or when state 2 is re-entered. The
			// enumerator and list are released so the finished sequence keeps nothing alive.
			state = 4;
			LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
			@enum = null;
			triggersWithRanges = null;
			current = null;
			return 0;
		}
	}

	/// <summary>
	/// Same projection as for real actions: keeps the trigger node and drops its span, for the
	/// system-action node's trigger list.
	/// </summary>
	[Serializable]
	internal sealed class TriggerNodeSelector6 : FSharpFunc<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>, TriggerSymbolNode<SymbolContext>>
	{
		internal static readonly TriggerNodeSelector6 Instance = new TriggerNodeSelector6();

		[DebuggerNonUserCode]
		internal TriggerNodeSelector6()
		{
		}

		public override TriggerSymbolNode<SymbolContext> Invoke(Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>> tupledArg)
		{
			return tupledArg.Item1;
		}
	}
}
