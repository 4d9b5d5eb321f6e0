/*
 * Holds the function objects and resumable-code steps used when outlining objects. Some test
 * compiled clauses against a node kind, and some turn per-section counts and breakdowns into
 * SectionSummary values. OutlineRequestComputation builds the request's resumable code: an
 * OutlineBodyStep, run by ResumableCodeInvoker, inside a TryWithComputation whose handler is
 * CancellableErrorHandler. Exceptions that are not cancellations become an error result;
 * cancellations are rethrown.
 */
#pragma warning disable CS0219, CS0618
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using OutlineResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>;

namespace Telemetry;

using OutlineCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<OutlineResult, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<OutlineResult>>, OutlineResult>;
using OutlineStateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<OutlineResult, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<OutlineResult>>>;

internal static partial class BodyMatchFilters
{
	/// <summary>
	/// Passes a clause when it has no kind filter, or when its kind set contains NodeKind; a clause
	/// limited to {Table} and tested with Page fails.
	/// </summary>
	[Serializable]
	internal sealed class NodeKindFilter : FSharpFunc<CompiledClause, bool>
	{
		public OutlineMcpData.OutlineNodeKind NodeKind;

		internal NodeKindFilter(OutlineMcpData.OutlineNodeKind nodeKind)
		{
			NodeKind = nodeKind;
		}

		public override bool Invoke(CompiledClause c)
		{
			FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kinds = c.kindsFilter;
			// An F# None option is null at runtime, so null here means the clause has no kind
			// restriction.
			if (kinds is null)
			{
				return true;
			}
			return kinds.Value.Contains(NodeKind);
		}
	}

	/// <summary>
	/// Uses the same test as NodeKindFilter.
	/// </summary>
	[Serializable]
	internal sealed class NodeKindPredicate : FSharpFunc<CompiledClause, bool>
	{
		public OutlineMcpData.OutlineNodeKind NodeKind;

		internal NodeKindPredicate(OutlineMcpData.OutlineNodeKind nodeKind)
		{
			NodeKind = nodeKind;
		}

		public override bool Invoke(CompiledClause c)
		{
			FSharpOption<HashSet<OutlineMcpData.OutlineNodeKind>> kinds = c.kindsFilter;
			if (kinds is null)
			{
				return true;
			}
			return kinds.Value.Contains(NodeKind);
		}
	}

	/// <summary>
	/// Maps a (section, count) pair to a SectionSummary and attaches that section's breakdown from
	/// the shared dictionary when one exists.
	/// </summary>
	[Serializable]
	internal sealed class SectionSummaryMapper : FSharpFunc<KeyValuePair<string, int>, OutlineMcpData.SectionSummary>
	{
		public Dictionary<string, Dictionary<string, int>> breakdowns;

		internal SectionSummaryMapper(Dictionary<string, Dictionary<string, int>> breakdowns)
		{
			this.breakdowns = breakdowns;
		}

		public override OutlineMcpData.SectionSummary Invoke(KeyValuePair<string, int> kv)
		{
			FSharpOption<FSharpMap<string, int>> breakdown;
			// An empty breakdown counts as missing, so ("Fields", 3) with breakdowns {"Fields":
			// {}} yields SectionSummary("Fields", 3, None) rather than an empty map.
			if (breakdowns.TryGetValue(kv.Key, out Dictionary<string, int> value) && value.Count > 0)
			{
				// Copies the mutable dictionary into an immutable F# map, which is ordered by key.
				breakdown = FSharpOption<FSharpMap<string, int>>.Some(MapModule.OfSeq(SeqModule.Map(KeyValueToTuple.Instance, value)));
			}
			else
			{
				breakdown = null;
			}
			return new OutlineMcpData.SectionSummary(kv.Key, kv.Value, breakdown);
		}
	}

	/// <summary>
	/// Stateless, so one shared Instance serves every caller.
	/// </summary>
	[Serializable]
	internal sealed class KeyValueToTuple : FSharpFunc<KeyValuePair<string, int>, Tuple<string, int>>
	{
		internal static readonly KeyValueToTuple Instance = new KeyValueToTuple();

		internal KeyValueToTuple()
		{
		}

		public override Tuple<string, int> Invoke(KeyValuePair<string, int> kv2)
		{
			return new Tuple<string, int>(kv2.Key, kv2.Value);
		}
	}

	/// <summary>
	/// Projects a summary to its section name, for use as a key function.
	/// </summary>
	[Serializable]
	internal sealed class SectionSummaryNameSelector : FSharpFunc<OutlineMcpData.SectionSummary, string>
	{
		internal static readonly SectionSummaryNameSelector Instance = new SectionSummaryNameSelector();

		internal SectionSummaryNameSelector()
		{
		}

		public override string Invoke(OutlineMcpData.SectionSummary s)
		{
			return s.section;
		}
	}

	/// <summary>
	/// Does the same conversion as KeyValueToTuple.
	/// </summary>
	[Serializable]
	internal sealed class KeyValueTupleConverter : FSharpFunc<KeyValuePair<string, int>, Tuple<string, int>>
	{
		internal static readonly KeyValueTupleConverter Instance = new KeyValueTupleConverter();

		internal KeyValueTupleConverter()
		{
		}

		public override Tuple<string, int> Invoke(KeyValuePair<string, int> kv)
		{
			return new Tuple<string, int>(kv.Key, kv.Value);
		}
	}

	/// <summary>
	/// Builds the resumable code only when the state machine runs it, by calling the generator
	/// afresh on each Invoke and running what it returns.
	/// </summary>
	[Serializable]
	internal sealed class ResumableGeneratorWrapper
	{
		public FSharpFunc<Unit, OutlineCode> generator;

		public ResumableGeneratorWrapper(FSharpFunc<Unit, OutlineCode> generator)
		{
			this.generator = generator;
		}

		internal bool Invoke(ref OutlineStateMachine sm)
		{
			// F# unit is null at runtime; the bool result is the step's finished flag from
			// ResumableCode.
			return generator.Invoke(null).Invoke(ref sm);
		}
	}

	/// <summary>
	/// Behaves the same as ResumableGeneratorWrapper.
	/// </summary>
	[Serializable]
	internal sealed class ResumableCodeInvoker
	{
		public FSharpFunc<Unit, OutlineCode> generator;

		public ResumableCodeInvoker(FSharpFunc<Unit, OutlineCode> generator)
		{
			this.generator = generator;
		}

		internal bool Invoke(ref OutlineStateMachine sm)
		{
			return generator.Invoke(null).Invoke(ref sm);
		}
	}

	[Serializable]
	internal sealed class CancellableErrorHandler : FSharpFunc<Exception, OutlineCode>
	{
		internal static readonly CancellableErrorHandler Instance = new CancellableErrorHandler();

		internal CancellableErrorHandler()
		{
		}

		public override OutlineCode Invoke(Exception ex)
		{
			// When Ex.isCancel reports false, the exception becomes an error result, and the
			// returned code hands it to OutlineResultAssigner instead of failing the task.
			if (!Ex.isCancel(ex))
			{
				OutlineResult error = McpErrorModule.ofException<OutlineMcpData.AlOutlineResult>(ex);
				return new OutlineCode(new OutlineResultAssigner(error).Invoke);
			}
			// Rethrows cancellations with their original stack trace; the return below it is never
			// reached and only satisfies the return type.
			ExceptionDispatchInfo.Capture(ex).Throw();
			return null;
		}
	}

	/// <summary>
	/// Runs computation under ResumableCode.TryWithDynamic, which passes any exception it raises to
	/// catchHandler and continues with the code the handler returns.
	/// </summary>
	[Serializable]
	internal sealed class TryWithComputation
	{
		public OutlineCode computation;

		public FSharpFunc<Exception, OutlineCode> catchHandler;

		public TryWithComputation(OutlineCode computation, FSharpFunc<Exception, OutlineCode> catchHandler)
		{
			this.computation = computation;
			this.catchHandler = catchHandler;
		}

		internal bool Invoke(ref OutlineStateMachine sm)
		{
			return Microsoft.FSharp.Core.CompilerServices.ResumableCode.TryWithDynamic(ref sm, computation, catchHandler);
		}
	}

	[Serializable]
	internal sealed class OutlineRequestComputation : FSharpFunc<Unit, OutlineCode>
	{
		public SearchObjectOutlineTool Tool;

		public OutlineMcpData.Request request;

		public System.Threading.CancellationToken ct;

		internal OutlineRequestComputation(SearchObjectOutlineTool tool, OutlineMcpData.Request request, System.Threading.CancellationToken ct)
		{
			Tool = tool;
			this.request = request;
			this.ct = ct;
		}

		public override OutlineCode Invoke(Unit unitVar)
		{
			// The body is wrapped first and the try-with outermost, so exceptions raised by the
			// body reach CancellableErrorHandler.
			FSharpFunc<Unit, OutlineCode> body = new OutlineBodyStep(Tool, request, ct);
			OutlineCode computation = new OutlineCode(new ResumableCodeInvoker(body).Invoke);
			FSharpFunc<Exception, OutlineCode> handler = CancellableErrorHandler.Instance;
			return new OutlineCode(new TryWithComputation(computation, handler).Invoke);
		}
	}
}
