/*
 * Builds the paged or summary outline result for one searched object, and provides the helpers
 * that result path uses. SearchObjectContinuation receives the filtered trees and sorts them by
 * section. It counts their leaves, slices out one page, and then takes one of two paths. The
 * summary path returns at once. The other path starts a procedure-insights lookup and hands its
 * awaiter to OutlineBuilderClosure. OutlinePageFilter does the slicing by walking the trees with a
 * shared position counter. The remaining closures either wrap F# lists into hash sets or forward a
 * tree to filterTree.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using OutlineResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>;
using OutlineCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>;
using ProcedureInsights = Microsoft.FSharp.Core.FSharpOption<System.Collections.Frozen.FrozenDictionary<int, Vallavan.Services.WorkspaceQuery.ProcedureInsightMetrics>>;
using PrismPath = Vallavan.Syntax.PrismPath.PrismPath;

namespace Telemetry;

internal static partial class BodyMatchFilters
{
	/// <summary>
	/// A Regex with an empty pattern matches at position 0 of any input, so it passes every string
	/// through.
	/// </summary>
	internal static readonly Regex EmptyRegex;

	internal static int Counter;

	static BodyMatchFilters()
	{
		// Both regexes are assigned before the guard write below.
		EmptyRegex = new Regex(string.Empty);
		SearchObjectOutlineTool.matchAllMembers = new Regex(".*", RegexOptions.CultureInvariant);
		// Volatile.Write has release semantics, so any thread that reads InitGuard with a volatile
		// read also sees the regex assignments made above it.
		Volatile.Write(ref SearchObjectOutlineTool.InitGuard, 14);
	}

	/// <summary>
	/// A two-argument F# closure that continues an outline search once the filtered trees are
	/// ready. Its fields hold the request state that the rest of the search needs.
	/// </summary>
	[Serializable]
	internal sealed class SearchObjectContinuation : OptimizedClosures.FSharpFunc<FSharpList<OutlineTree>, FSharpOption<string>, OutlineCode>
	{
		public SearchObjectOutlineTool Tool;
		public CancellationToken ct;
		public int objectSymbol;
		public McpObjectKind mcpObjectKind;
		public string objectName;
		public PageRange<int, int> paging;
		public bool isSummary;
		/// <summary>
		/// This list is shared and mutated. The advisory is appended to it here, and it is then
		/// copied into the result with SeqModule.ToList.
		/// </summary>
		public List<string> messages;
		public FSharpList<CompiledClause> compiledClauses;
		public bool showGlobalVars;
		public Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes;

		internal SearchObjectContinuation(
			SearchObjectOutlineTool tool,
			CancellationToken ct,
			int objectSymbol,
			McpObjectKind mcpObjectKind,
			string objectName,
			PageRange<int, int> paging,
			bool isSummary,
			List<string> messages,
			FSharpList<CompiledClause> compiledClauses,
			bool showGlobalVars,
			Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes)
		{
			this.Tool = tool;
			this.ct = ct;
			this.objectSymbol = objectSymbol;
			this.mcpObjectKind = mcpObjectKind;
			this.objectName = objectName;
			this.paging = paging;
			this.isSummary = isSummary;
			this.messages = messages;
			this.compiledClauses = compiledClauses;
			this.showGlobalVars = showGlobalVars;
			this.clauseMatchIndexes = clauseMatchIndexes;
		}

		public override OutlineCode Invoke(FSharpList<OutlineTree> finalTrees, FSharpOption<string> bodyFilterAdvisory)
		{
			// An F# None option is represented as null, so the advisory is added only when one was
			// produced.
			if (bodyFilterAdvisory != null)
			{
				messages.Add(bodyFilterAdvisory.Value);
			}

			// Sorting first gives counting and slicing the same tree order, so the leaf positions
			// in the page window match the total count.
			FSharpList<OutlineTree> sortedTrees = ListModule.SortBy<OutlineTree, int>(SectionOrderSelector.Instance, finalTrees);
			// The same host set is passed to both countLeaves and sliceLeaves, so trigger events
			// under hosted fields are handled the same way in both.
			HashSet<string> hosts = AlOutlineWriter.triggerHosts(sortedTrees);

			int totalLeaves = 0;
			foreach (OutlineTree tree in sortedTrees)
			{
				// checked makes an overflowing total throw OverflowException instead of wrapping
				// to a negative count.
				totalLeaves = checked(totalLeaves + SearchObjectOutlineTool.countLeaves(hosts, tree));
			}

			FSharpList<OutlineTree> pageTrees = SearchObjectOutlineTool.sliceLeaves(paging.Offset, paging.Limit, hosts, sortedTrees);

			// The summary path reports every leaf as unpaged with an empty text body. It never
			// starts the insights lookup.
			if (isSummary)
			{
				OutlineMcpData.OutlineSummaryResult summary = SearchObjectOutlineTool.buildSummary(mcpObjectKind, objectName, hosts, sortedTrees);
				OutlineResult summaryResult = OutlineResult.NewSuccess(
					new OutlineMcpData.AlOutlineResult(
						McpPagination.unpaged(totalLeaves),
						"",
						FSharpOption<OutlineMcpData.OutlineSummaryResult>.Some(summary),
						SeqModule.ToList<string>(messages)));
				return new OutlineCode(new ResultStateHolder(summaryResult).Invoke);
			}

			// objectPath stays None when the path lookup fails; the outline is still built, only
			// without a path.
			FSharpOption<PrismPath> objectPath = null;
			FSharpResult<PrismPath, object> pathResult = PrismToolServiceHelper.getObjectPrismPath<object>(objectSymbol, Tool.symbols);
			if (pathResult.IsOk)
			{
				objectPath = FSharpOption<PrismPath>.Some(pathResult.ResultValue.Short);
			}

			// Insights are fetched only when at least one compiled clause selects code nodes.
			bool selectsCode = OutlineQueryHelpers.AnyClauseSelectsCodeNodes(compiledClauses);

			Task<ProcedureInsights> insightsTask;
			if (selectsCode)
			{
				// The struct state machine must get a created builder before Start runs. Start
				// executes synchronously up to the first await, and the Task is read from the
				// builder only after Start.
				InsightsStateMachine machine = default;
				machine.Tool = Tool;
				machine.ct = ct;
				machine.objectSymbol = objectSymbol;
				machine.Data.MethodBuilder = AsyncTaskMethodBuilder<ProcedureInsights>.Create();
				machine.Data.MethodBuilder.Start(ref machine);
				insightsTask = machine.Data.MethodBuilder.Task;
			}
			else
			{
				// A completed task holding None lets both branches go through the same awaiter and
				// continuation path.
				insightsTask = Task.FromResult<ProcedureInsights>(null);
			}

			TaskAwaiter<ProcedureInsights> awaiter = insightsTask.GetAwaiter();
			// The builder closure receives the precomputed total, the page slice and the
			// selectsCode flag, so none of them are recomputed after the await.
			FSharpFunc<ProcedureInsights, OutlineCode> continuation = new OutlineBuilderClosure(
				Tool,
				objectSymbol,
				mcpObjectKind,
				objectName,
				paging,
				messages,
				compiledClauses,
				showGlobalVars,
				clauseMatchIndexes,
				totalLeaves,
				pageTrees,
				objectPath,
				selectsCode);
			return new OutlineCode(new AwaitResumeStep(awaiter, continuation).Invoke);
		}
	}

	/// <summary>
	/// A chooser passed to ListModule.Choose that keeps only the leaves whose running position
	/// falls in [offset, offset + limit). It recurses into containers by passing itself. Both pos
	/// and onPage are mutated during the walk, so each instance serves a single slicing pass.
	/// </summary>
	[Serializable]
	internal sealed class OutlinePageFilter : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
	{
		public int offset;
		public int limit;
		public HashSet<string> hosts;
		public FSharpRef<int> pos;
		public HashSet<string> onPage;

		internal OutlinePageFilter(int offset, int limit, HashSet<string> hosts, FSharpRef<int> pos, HashSet<string> onPage)
		{
			this.offset = offset;
			this.limit = limit;
			this.hosts = hosts;
			this.pos = pos;
			this.onPage = onPage;
		}

		public override FSharpOption<OutlineTree> Invoke(OutlineTree tree)
		{
			switch (tree)
			{
				case OutlineTree.Field field:
					// Fields and controls each take one position. When kept, their name is
					// recorded in onPage.
					return TakeLeaf(tree, field.Item.fieldName);

				case OutlineTree.Control control:
					return TakeLeaf(tree, control.Item.controlName);

				// A trigger event on a hosted field takes no position of its own. It is kept only
				// if its host's leaf has already been placed on the page, which means the host
				// must come earlier in the walk.
				case OutlineTree.TriggerEvent trigger when trigger.Item.fieldNameOption != null && hosts.Contains(trigger.Item.fieldNameOption.Value):
					return onPage.Contains(trigger.Item.fieldNameOption.Value) ? FSharpOption<OutlineTree>.Some(tree) : null;

				case OutlineTree.Action action:
				{
					// An action with a leaf shape and no children counts as one leaf. Any other
					// action is kept only when some child survives.
					if (action.shape.IsLeaf && action.children.IsEmpty)
					{
						return TakeLeaf(tree, action.name);
					}
					FSharpList<OutlineTree> children = FilterChildren(action.children);
					if (children.IsEmpty)
					{
						return null;
					}
					if (action.shape.IsLeaf)
					{
						// A leaf-shaped action that has surviving children is recorded as on the
						// page without taking a position itself.
						onPage.Add(action.name);
					}
					return FSharpOption<OutlineTree>.Some(OutlineTree.NewAction(action.name, action.shape, children, action.source));
				}

				case OutlineTree.GlobalVars globalVars:
				{
					// Each variable takes one position. For example, with pos 8, 5 vars, offset 10
					// and limit 4, first = 2 and last = min(5, 6) = 5. Vars 2 to 4 (positions 10
					// to 12) are kept and pos becomes 13.
					FSharpList<Tuple<string, string>> vars = globalVars.Item;
					int start = pos.contents;
					// The counter advances by the full variable count even when none of the
					// variables are shown, so later leaves keep correct positions.
					pos.contents = pos.contents + vars.Length;
					int first = Math.Max(0, offset - start);
					int last = Math.Min(vars.Length, offset + limit - start);
					if (last <= first)
					{
						return null;
					}
					return FSharpOption<OutlineTree>.Some(
						OutlineTree.NewGlobalVars(ListModule.Take(last - first, ListModule.Skip(first, vars))));
				}

				case OutlineTree.Section section:
				{
					// Containers take no position. They are dropped when no child survives, so
					// empty sections never reach the page.
					FSharpList<OutlineTree> children = FilterChildren(section.children);
					if (children.IsEmpty)
					{
						return null;
					}
					return FSharpOption<OutlineTree>.Some(OutlineTree.NewSection(section.kind, children));
				}

				case OutlineTree.ControlGroup group:
				{
					FSharpList<OutlineTree> children = FilterChildren(group.children);
					if (children.IsEmpty)
					{
						return null;
					}
					return FSharpOption<OutlineTree>.Some(OutlineTree.NewControlGroup(group.name, group.groupKind, children, group.source));
				}

				case OutlineTree.FieldBlock block:
				{
					FSharpList<OutlineTree> children = FilterChildren(block.children);
					if (children.IsEmpty)
					{
						return null;
					}
					return FSharpOption<OutlineTree>.Some(OutlineTree.NewFieldBlock(block.field, children));
				}

				case OutlineTree.DataItem dataItem:
				{
					FSharpList<OutlineTree> children = FilterChildren(dataItem.children);
					if (children.IsEmpty)
					{
						return null;
					}
					return FSharpOption<OutlineTree>.Some(OutlineTree.NewDataItem(dataItem.name, dataItem.tableName, children, dataItem.source));
				}

				case OutlineTree.ChangeSection change:
				{
					FSharpList<OutlineTree> children = FilterChildren(change.children);
					if (children.IsEmpty)
					{
						return null;
					}
					return FSharpOption<OutlineTree>.Some(OutlineTree.NewChangeSection(change.verb, change.anchor, children, change.source));
				}

				default:
					// Any other node is a single leaf. It takes a position but is not recorded in
					// onPage.
					return NextPosition() ? FSharpOption<OutlineTree>.Some(tree) : null;
			}
		}

		/// <summary>
		/// Post-increments the counter. With offset 10 and limit 5, positions 10 to 14 return true
		/// and every other position returns false.
		/// </summary>
		private bool NextPosition()
		{
			int position = pos.contents;
			pos.contents = pos.contents + 1;
			return position >= offset && position < offset + limit;
		}

		private FSharpOption<OutlineTree> TakeLeaf(OutlineTree tree, string name)
		{
			if (!NextPosition())
			{
				return null;
			}
			onPage.Add(name);
			return FSharpOption<OutlineTree>.Some(tree);
		}

		private FSharpList<OutlineTree> FilterChildren(FSharpList<OutlineTree> children)
		{
			// Passing this as the chooser makes nested children share the same counter and onPage
			// set.
			return ListModule.Choose<OutlineTree, OutlineTree>(this, children);
		}
	}

	/// <summary>
	/// An F# type function whose Specialize returns a list-to-HashSet converter for the requested
	/// element type. A single instance is shared through Instance.
	/// </summary>
	[Serializable]
	internal sealed class HashSetFactory : FSharpTypeFunc
	{
		internal HashSetFactory()
		{
		}

		public override object Specialize<T>()
		{
			return new ToHashSetFunc<T>(this);
		}

		internal static readonly HashSetFactory Instance = new HashSetFactory();
	}

	[Serializable]
	internal sealed class ToHashSetFunc<T> : FSharpFunc<IEnumerable<T>, HashSet<T>>
	{
		public HashSetFactory Factory;

		internal ToHashSetFunc(HashSetFactory factory)
		{
			Factory = factory;
		}

		public override HashSet<T> Invoke(IEnumerable<T> lst)
		{
			return OutlineQueryHelpers.CreateHashSet<T>(lst);
		}
	}

	/// <summary>
	/// Fixed-type converter that turns a list of procedure accesses into a HashSet, for
	/// set-membership checks.
	/// </summary>
	[Serializable]
	internal sealed class ProcedureAccessSetFunc : FSharpFunc<FSharpList<McpProcedureAccess>, HashSet<McpProcedureAccess>>
	{
		internal ProcedureAccessSetFunc()
		{
		}

		public override HashSet<McpProcedureAccess> Invoke(FSharpList<McpProcedureAccess> accesses)
		{
			return OutlineQueryHelpers.CreateHashSet<McpProcedureAccess>(accesses);
		}

		internal static readonly ProcedureAccessSetFunc Instance = new ProcedureAccessSetFunc();
	}

	/// <summary>
	/// Fixed-type converter that turns a list of field classes into a HashSet.
	/// </summary>
	[Serializable]
	internal sealed class FieldClassSetFunc : FSharpFunc<FSharpList<McpFieldClass>, HashSet<McpFieldClass>>
	{
		internal FieldClassSetFunc()
		{
		}

		public override HashSet<McpFieldClass> Invoke(FSharpList<McpFieldClass> fieldClasses)
		{
			return OutlineQueryHelpers.CreateHashSet<McpFieldClass>(fieldClasses);
		}

		internal static readonly FieldClassSetFunc Instance = new FieldClassSetFunc();
	}

	/// <summary>
	/// Binds the name pattern, the optional kind set, the property filter and the global-vars flag,
	/// so filterTree can be applied as a one-argument chooser.
	/// </summary>
	[Serializable]
	internal sealed class OutlineFilterFunc : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
	{
		public Regex pattern;
		public FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter;
		public PropFilter PropertyFilter;
		public bool showGlobalVars;

		internal OutlineFilterFunc(Regex pattern, FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter, PropFilter propertyFilter, bool showGlobalVars)
		{
			this.pattern = pattern;
			this.kindsFilter = kindsFilter;
			this.PropertyFilter = propertyFilter;
			this.showGlobalVars = showGlobalVars;
		}

		public override FSharpOption<OutlineTree> Invoke(OutlineTree tree)
		{
			return SearchObjectOutlineTool.filterTree(pattern, kindsFilter, PropertyFilter, showGlobalVars, tree);
		}
	}

	/// <summary>
	/// Holds the same captured state as OutlineFilterFunc and does the same forwarding to
	/// filterTree.
	/// </summary>
	[Serializable]
	internal sealed class OutlineFilterCopy : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
	{
		public Regex pattern;
		public FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter;
		public PropFilter PropertyFilter;
		public bool showGlobalVars;

		internal OutlineFilterCopy(Regex pattern, FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kindsFilter, PropFilter propertyFilter, bool showGlobalVars)
		{
			this.pattern = pattern;
			this.kindsFilter = kindsFilter;
			this.PropertyFilter = propertyFilter;
			this.showGlobalVars = showGlobalVars;
		}

		public override FSharpOption<OutlineTree> Invoke(OutlineTree tree)
		{
			return SearchObjectOutlineTool.filterTree(pattern, kindsFilter, PropertyFilter, showGlobalVars, tree);
		}
	}
}
