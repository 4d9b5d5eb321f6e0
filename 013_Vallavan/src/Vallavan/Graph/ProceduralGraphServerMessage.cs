/*
 * Defines the requests an agent can receive for the procedural code graph. The type is an abstract
 * message with an integer tag and one nested subclass for each request kind. Callers build a
 * message through a New* factory, the subclass constructor stamps its fixed tag through the base
 * constructor, and handlers branch on Tag or an Is* property before casting to read the fields.
 * Every case carries a reply object, and the agent layer reaches it through the explicit
 * IAgentMessage.Reply property without knowing the concrete case. Equality and hashing compare
 * tags first and then call ProceduralGraphMessageOps, and the nested debug view classes give the
 * debugger a flat view of each case.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks.Dataflow;
using App.Comparison;
using Serilog;
using Vallavan.Basis;
using Vallavan.Index;
using Vallavan.License;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Path = System.IO.Path;

namespace Vallavan.Graph {
/// <summary>
/// The constructor is internal, so code outside this assembly cannot add cases. The thirteen nested
/// classes below, tags 0 to 12, are the cases that Tag, the Is* properties and the Reply switch
/// know about.
/// </summary>
[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ProceduralGraphServerMessage : IEquatable<ProceduralGraphServerMessage>, IStructuralEquatable, Vallavan.Basis.Agent.IAgentMessage {
	/// <summary>
	/// Holds the case number, 0 to 12, matching the Tags constants. It is hidden from the debugger
	/// because Tag shows the same value, and Equals compares it before looking at any other field.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly int _tag;

	/// <summary>
	/// Only subclass constructors call this, and each passes its own fixed number. If a subclass
	/// passed a number that does not match its Tags constant, the Is* properties would answer
	/// wrongly and the Reply switch would cast to the wrong subclass.
	/// </summary>
	internal ProceduralGraphServerMessage(int _tag) {
		this._tag = _tag;
	}

	/// <summary>
	/// The result is typed as the base class, so callers hold the union type and not the case. The
	/// reply is a Reply&lt;Unit&gt;; Unit carries no data, so this reply can only signal that the
	/// request finished or failed.
	/// </summary>
	public static ProceduralGraphServerMessage NewStart(CodeGraphDetail _detail, IProgress<CodeGraphStartProgressInfo> _progress, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> _reply) =>
		new Start(_detail, _progress, _reply);

	/// <summary>
	/// Each Is* property compares Tag with a literal that must equal the number its subclass passes
	/// to base. For example, a message from NewFindNodes has tag 2, so IsFindNodes is true and the
	/// other twelve Is* properties are false.
	/// </summary>
	public bool IsStart => Tag == 0;

	/// <summary>
	/// Takes the same kind of data-free reply as Start, but reports progress as ProgressInfo rather
	/// than CodeGraphStartProgressInfo, and takes no detail.
	/// </summary>
	public static ProceduralGraphServerMessage NewStop(IProgress<ProgressInfo> _progress, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> _reply) =>
		new Stop(_progress, _reply);

	public bool IsStop => Tag == 1;

	/// <summary>
	/// limit and readerStopToken are F# options, and None is represented as null in .NET, so a C#
	/// caller passes null for "not given". The reply yields a ChannelReader&lt;int&gt;, so results
	/// arrive as a stream of ints rather than as one value.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindNodes(int _originNode, FlowDirection _direction, CodeGraphDetail _detail, Microsoft.FSharp.Core.FSharpOption<int> _limit, Vallavan.Basis.Agent.Reply<ChannelReader<int>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) =>
		new FindNodes(_originNode, _direction, _detail, _limit, _reply, _readerStopToken);

	public bool IsFindNodes => Tag == 2;

	/// <summary>
	/// This request replies with a whole FSharpSet rather than a channel. It still carries the
	/// optional token, which is stored like in the streaming cases.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindMinimalNodes(Microsoft.FSharp.Collections.FSharpSet<int> _nodeIds, FlowDirection _closureDirection, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Collections.FSharpSet<int>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) =>
		new FindMinimalNodes(_nodeIds, _closureDirection, _reply, _readerStopToken);

	public bool IsFindMinimalNodes => Tag == 3;

	/// <summary>
	/// Both sides of this request are sequences: the input arrives as a DataStream&lt;int&gt;, and
	/// the output is a channel of GraphNodePath.
	/// </summary>
	public static ProceduralGraphServerMessage NewContextualizeNodes(DataStream<int> _nodeStream, Vallavan.Basis.Agent.Reply<ChannelReader<GraphNodePath>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) =>
		new ContextualizeNodes(_nodeStream, _reply, _readerStopToken);

	public bool IsContextualizeNodes => Tag == 4;

	/// <summary>
	/// This is the only case that carries both limit and maxDepth. They are separate options, so
	/// either one can be None on its own.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindGraphAsync(int _originNode, FlowDirection _direction, Microsoft.FSharp.Core.FSharpOption<int> _limit, Microsoft.FSharp.Core.FSharpOption<int> _maxDepth, Vallavan.Basis.Agent.Reply<ChannelReader<GraphSearchStep>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) =>
		new FindGraphAsync(_originNode, _direction, _limit, _maxDepth, _reply, _readerStopToken);

	public bool IsFindGraphAsync => Tag == 5;

	/// <summary>
	/// The reply is a FrozenDictionary keyed by int, with a FrozenSet of Insight for each key. This
	/// case has no token field.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindImmediateInsightsAsync(int _baseObject, Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) =>
		new FindImmediateInsightsAsync(_baseObject, _reply);

	public bool IsFindImmediateInsightsAsync => Tag == 6;

	/// <summary>
	/// Takes one InsightQuery and replies with an ImmutableArray, rather than the keyed dictionary
	/// used by the other two insight requests.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindImmediateInsightsSingleAsync(InsightQuery _query, Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> _reply) =>
		new FindImmediateInsightsSingleAsync(_query, _reply);

	public bool IsFindImmediateInsightsSingleAsync => Tag == 7;

	/// <summary>
	/// declarations is an F# list of int pairs. An empty F# list is the FSharpList.Empty value, not
	/// null.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindDeclarationInsightsAsync(Microsoft.FSharp.Collections.FSharpList<(int, int)> _declarations, Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) =>
		new FindDeclarationInsightsAsync(_declarations, _reply);

	public bool IsFindDeclarationInsightsAsync => Tag == 8;

	/// <summary>
	/// Carries two node ids and a detail level, and replies with a channel of ints.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindShortestPathAsync(int _fromNode, int _toNode, CodeGraphDetail _detail, Vallavan.Basis.Agent.Reply<ChannelReader<int>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) =>
		new FindShortestPathAsync(_fromNode, _toNode, _detail, _reply, _readerStopToken);

	public bool IsFindShortestPathAsync => Tag == 9;

	/// <summary>
	/// Only an origin node id is sent. The reply is a channel of ints, like FindNodes and
	/// FindShortestPathAsync.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindCommitsAsync(int _originNode, Vallavan.Basis.Agent.Reply<ChannelReader<int>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) =>
		new FindCommitsAsync(_originNode, _reply, _readerStopToken);

	public bool IsFindCommitsAsync => Tag == 10;

	/// <summary>
	/// Carries an origin node id and a second int, table, and replies with a channel of
	/// RimdingAnalysisResult.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindRimdAsync(int _originNode, int _table, Vallavan.Basis.Agent.Reply<ChannelReader<RimdingAnalysisResult>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) =>
		new FindRimdAsync(_originNode, _table, _reply, _readerStopToken);

	public bool IsFindRimdAsync => Tag == 11;

	/// <summary>
	/// This is the only request that carries no query data; it holds just the reply and the
	/// optional token.
	/// </summary>
	public static ProceduralGraphServerMessage NewFindOnPremProcedureUsages(Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) =>
		new FindOnPremProcedureUsages(_reply, _readerStopToken);

	public bool IsFindOnPremProcedureUsages => Tag == 12;

	/// <summary>
	/// Read-only view of _tag. It is the value that switch statements and the Is* properties test.
	/// </summary>
	public int Tag => _tag;
	/// <summary>
	/// Because these are const, they can be used as case labels, as in switch (msg.Tag) { case
	/// Tags.FindNodes: ... }. Each value must equal the number that the matching subclass
	/// constructor passes to base.
	/// </summary>
	public static class Tags {
		public const int Start = 0;
		public const int Stop = 1;
		public const int FindNodes = 2;
		public const int FindMinimalNodes = 3;
		public const int ContextualizeNodes = 4;
		public const int FindGraphAsync = 5;
		public const int FindImmediateInsightsAsync = 6;
		public const int FindImmediateInsightsSingleAsync = 7;
		public const int FindDeclarationInsightsAsync = 8;
		public const int FindShortestPathAsync = 9;
		public const int FindCommitsAsync = 10;
		public const int FindRimdAsync = 11;
		public const int FindOnPremProcedureUsages = 12;
	}

	/// <summary>
	/// The debugger display uses the F# "%+0.8A" format, which caps the printed depth and width, so
	/// large node sets or lists stay readable in the watch window.
	/// </summary>
	internal object __DebugDisplay() =>
		Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<ProceduralGraphServerMessage, string>>(
			new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<ProceduralGraphServerMessage, string>, Microsoft.FSharp.Core.Unit, string, string, ProceduralGraphServerMessage>("%+0.8A")).Invoke(this);

	/// <summary>
	/// Prints only the case name and none of the fields. For example, every FindNodes message
	/// prints "ProceduralGraphServerMessage.FindNodes" whatever its origin node, so use the
	/// debugger display to see contents.
	/// </summary>
	public override string ToString() =>
		$"ProceduralGraphServerMessage.{this.GetType().Name}";

	/// <summary>
	/// Structural hash using a comparer chosen by the caller. The work is done by
	/// ProceduralGraphMessageOps.GetMessageHashCode, which receives the comparer, this message and
	/// null.
	/// </summary>
	public int GetHashCode(IEqualityComparer comp) =>
		ProceduralGraphMessageOps.GetMessageHashCode(comp, this, null);

	/// <summary>
	/// Sealed, so no case can override it and disagree with Equals. It uses the F#
	/// GenericEqualityComparer as the default comparer, which keeps dictionary and set lookups on
	/// messages consistent with structural equality.
	/// </summary>
	public sealed override int GetHashCode() =>
		GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

	/// <summary>
	/// Comparer-aware equality, reached through IStructuralEquatable or directly.
	/// </summary>
	public bool Equals(ProceduralGraphServerMessage obj, IEqualityComparer comp) {
		// Null, or a different case, is rejected before any field is read. For example, comparing
		// a Start with a Stop returns false at this point, so the helper below only ever sees two
		// messages of the same case.
		if (obj == null || _tag != obj._tag) {
			return false;
		}
		// Field-by-field comparison of two messages of the same case, passing the caller's
		// comparer along.
		return ProceduralGraphMessageOps.MessagesEqualWithComparer(this, obj, comp, null);
	}

	/// <summary>
	/// Any argument that is not a message, including null, fails the pattern test and gives false.
	/// </summary>
	public bool Equals(object obj, IEqualityComparer comp) =>
		obj is ProceduralGraphServerMessage other && Equals(other, comp);

	/// <summary>
	/// Explicit interface implementation, so this property is visible only through an IAgentMessage
	/// reference. It lets the agent layer reach the reply of any case without writing its own cast
	/// for each subclass.
	/// </summary>
	Microsoft.FSharp.Core.FSharpOption<Vallavan.Basis.Agent.IReply> Vallavan.Basis.Agent.IAgentMessage.Reply {
		get {
			Vallavan.Basis.Agent.IReply reply;
			// Each branch casts this to the subclass chosen by the tag, reads its reply, and
			// upcasts it to IReply. The cast succeeds only while each tag and its subclass agree.
			switch (Tag) {
			case 1:
				reply = (Vallavan.Basis.Agent.IReply)((Stop)this).reply;
				break;
			case 2:
				reply = (Vallavan.Basis.Agent.IReply)((FindNodes)this).reply;
				break;
			case 3:
				reply = (Vallavan.Basis.Agent.IReply)((FindMinimalNodes)this).reply;
				break;
			case 4:
				reply = (Vallavan.Basis.Agent.IReply)((ContextualizeNodes)this).reply;
				break;
			case 5:
				reply = (Vallavan.Basis.Agent.IReply)((FindGraphAsync)this).reply;
				break;
			case 6:
				reply = (Vallavan.Basis.Agent.IReply)((FindImmediateInsightsAsync)this).reply;
				break;
			case 7:
				reply = (Vallavan.Basis.Agent.IReply)((FindImmediateInsightsSingleAsync)this).reply;
				break;
			case 8:
				reply = (Vallavan.Basis.Agent.IReply)((FindDeclarationInsightsAsync)this).reply;
				break;
			case 9:
				reply = (Vallavan.Basis.Agent.IReply)((FindShortestPathAsync)this).reply;
				break;
			case 10:
				reply = (Vallavan.Basis.Agent.IReply)((FindCommitsAsync)this).reply;
				break;
			case 11:
				reply = (Vallavan.Basis.Agent.IReply)((FindRimdAsync)this).reply;
				break;
			case 12:
				reply = (Vallavan.Basis.Agent.IReply)((FindOnPremProcedureUsages)this).reply;
				break;
			// Tag 0 (Start) is handled here rather than by its own branch. A new case added
			// without a branch above would also land here, and its cast to Start would throw
			// InvalidCastException.
			default:
				reply = (Vallavan.Basis.Agent.IReply)((Start)this).reply;
				break;
			}
			// Always returns Some and never None, because every case in this union has a reply
			// field. Whether that reply is itself non-null depends only on what the factory was
			// given.
			return Microsoft.FSharp.Core.FSharpOption<Vallavan.Basis.Agent.IReply>.Some(reply);
		}
	}

	/// <summary>
	/// Typed IEquatable equality. It uses the same tag check as the comparer overload, then calls
	/// MessagesEqual with no comparer.
	/// </summary>
	public bool Equals(ProceduralGraphServerMessage obj) {
		if (obj == null || _tag != obj._tag) {
			return false;
		}
		return ProceduralGraphMessageOps.MessagesEqual(this, obj, null);
	}

	/// <summary>
	/// Sealed, like GetHashCode, so the object overload and the hash stay consistent across all
	/// cases. A non-message or null argument gives false.
	/// </summary>
	public sealed override bool Equals(object obj) =>
		obj is ProceduralGraphServerMessage other && Equals(other);

	/// <summary>
	/// Tag 0. Its fields are hidden from the debugger, and StartDebugView shows them instead, under
	/// names without the underscore.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(StartDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class Start : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly CodeGraphDetail _detail;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly IProgress<CodeGraphStartProgressInfo> _progress;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> _reply;

		/// <summary>
		/// base(0) must stay 0, because IsStart, Tags.Start and the default branch of the Reply
		/// switch all rely on it.
		/// </summary>
		internal Start(CodeGraphDetail _detail, IProgress<CodeGraphStartProgressInfo> _progress, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> _reply) : base(0) {
			this._detail = _detail;
			this._progress = _progress;
			this._reply = _reply;
		}

		/// <summary>
		/// Public names match the factory parameters without their underscore; handlers read the
		/// fields through these.
		/// </summary>
		public CodeGraphDetail detail => _detail;
		public IProgress<CodeGraphStartProgressInfo> progress => _progress;
		public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply => _reply;
	}

	/// <summary>
	/// Tag 1. Same shape as Start, without detail and with a ProgressInfo reporter.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(StopDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class Stop : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly IProgress<ProgressInfo> _progress;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> _reply;

		/// <summary>
		/// base(1) pairs this subclass with Tags.Stop and with the case 1 branch of the Reply
		/// switch.
		/// </summary>
		internal Stop(IProgress<ProgressInfo> _progress, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> _reply) : base(1) {
			this._progress = _progress;
			this._reply = _reply;
		}

		public IProgress<ProgressInfo> progress => _progress;
		public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply => _reply;
	}

	/// <summary>
	/// Tag 2. Six readonly fields, each shown by FindNodesDebugView.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindNodesDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindNodes : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _originNode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FlowDirection _direction;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly CodeGraphDetail _detail;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<int> _limit;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<ChannelReader<int>> _reply;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken;

		/// <summary>
		/// Stores the arguments as given, with no checks. An unknown node id or a negative limit
		/// passes through unchanged.
		/// </summary>
		internal FindNodes(int _originNode, FlowDirection _direction, CodeGraphDetail _detail, Microsoft.FSharp.Core.FSharpOption<int> _limit, Vallavan.Basis.Agent.Reply<ChannelReader<int>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) : base(2) {
			this._originNode = _originNode;
			this._direction = _direction;
			this._detail = _detail;
			this._limit = _limit;
			this._reply = _reply;
			this._readerStopToken = _readerStopToken;
		}

		public int originNode => _originNode;
		public FlowDirection direction => _direction;
		public CodeGraphDetail detail => _detail;
		/// <summary>
		/// null here means the F# None, meaning no limit was given.
		/// </summary>
		public Microsoft.FSharp.Core.FSharpOption<int> limit => _limit;
		public Vallavan.Basis.Agent.Reply<ChannelReader<int>> reply => _reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _readerStopToken;
	}

	/// <summary>
	/// Tag 3. It carries a set of node ids and a closure direction rather than a single origin
	/// node.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindMinimalNodesDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindMinimalNodes : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Collections.FSharpSet<int> _nodeIds;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FlowDirection _closureDirection;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Collections.FSharpSet<int>> _reply;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken;

		/// <summary>
		/// The set is stored as given, and it may be empty.
		/// </summary>
		internal FindMinimalNodes(Microsoft.FSharp.Collections.FSharpSet<int> _nodeIds, FlowDirection _closureDirection, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Collections.FSharpSet<int>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) : base(3) {
			this._nodeIds = _nodeIds;
			this._closureDirection = _closureDirection;
			this._reply = _reply;
			this._readerStopToken = _readerStopToken;
		}

		public Microsoft.FSharp.Collections.FSharpSet<int> nodeIds => _nodeIds;
		public FlowDirection closureDirection => _closureDirection;
		public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Collections.FSharpSet<int>> reply => _reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _readerStopToken;
	}

	/// <summary>
	/// Tag 4. It is the only case whose input is a stream rather than plain values.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(ContextualizeNodesDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class ContextualizeNodes : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly DataStream<int> _nodeStream;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<ChannelReader<GraphNodePath>> _reply;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken;

		/// <summary>
		/// Keeps a reference to the stream; nothing is read from it here.
		/// </summary>
		internal ContextualizeNodes(DataStream<int> _nodeStream, Vallavan.Basis.Agent.Reply<ChannelReader<GraphNodePath>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) : base(4) {
			this._nodeStream = _nodeStream;
			this._reply = _reply;
			this._readerStopToken = _readerStopToken;
		}

		public DataStream<int> nodeStream => _nodeStream;
		public Vallavan.Basis.Agent.Reply<ChannelReader<GraphNodePath>> reply => _reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _readerStopToken;
	}

	/// <summary>
	/// Tag 5. Its reply channel yields GraphSearchStep values rather than bare node ids.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindGraphAsyncDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindGraphAsync : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _originNode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly FlowDirection _direction;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<int> _limit;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<int> _maxDepth;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<ChannelReader<GraphSearchStep>> _reply;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken;

		/// <summary>
		/// base(5) pairs this subclass with Tags.FindGraphAsync and the case 5 branch of the Reply
		/// switch.
		/// </summary>
		internal FindGraphAsync(int _originNode, FlowDirection _direction, Microsoft.FSharp.Core.FSharpOption<int> _limit, Microsoft.FSharp.Core.FSharpOption<int> _maxDepth, Vallavan.Basis.Agent.Reply<ChannelReader<GraphSearchStep>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) : base(5) {
			this._originNode = _originNode;
			this._direction = _direction;
			this._limit = _limit;
			this._maxDepth = _maxDepth;
			this._reply = _reply;
			this._readerStopToken = _readerStopToken;
		}

		public int originNode => _originNode;
		public FlowDirection direction => _direction;
		public Microsoft.FSharp.Core.FSharpOption<int> limit => _limit;
		/// <summary>
		/// null means the F# None, meaning no depth bound was given.
		/// </summary>
		public Microsoft.FSharp.Core.FSharpOption<int> maxDepth => _maxDepth;
		public Vallavan.Basis.Agent.Reply<ChannelReader<GraphSearchStep>> reply => _reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _readerStopToken;
	}

	/// <summary>
	/// Tag 6. It has no readerStopToken field, but the Reply switch still reaches its reply.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindImmediateInsightsAsyncDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindImmediateInsightsAsync : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _baseObject;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply;

		internal FindImmediateInsightsAsync(int _baseObject, Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) : base(6) {
			this._baseObject = _baseObject;
			this._reply = _reply;
		}

		public int baseObject => _baseObject;
		public Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply => _reply;
	}

	/// <summary>
	/// Tag 7. It carries a single InsightQuery object rather than ids.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindImmediateInsightsSingleAsyncDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindImmediateInsightsSingleAsync : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly InsightQuery _query;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> _reply;

		internal FindImmediateInsightsSingleAsync(InsightQuery _query, Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> _reply) : base(7) {
			this._query = _query;
			this._reply = _reply;
		}

		public InsightQuery query => _query;
		public Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> reply => _reply;
	}

	/// <summary>
	/// Tag 8. The pair list is held as given, with no check for duplicate pairs.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindDeclarationInsightsAsyncDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindDeclarationInsightsAsync : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Collections.FSharpList<(int, int)> _declarations;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply;

		internal FindDeclarationInsightsAsync(Microsoft.FSharp.Collections.FSharpList<(int, int)> _declarations, Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) : base(8) {
			this._declarations = _declarations;
			this._reply = _reply;
		}

		public Microsoft.FSharp.Collections.FSharpList<(int, int)> declarations => _declarations;
		public Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply => _reply;
	}

	/// <summary>
	/// Tag 9. fromNode and toNode may be equal; nothing here prevents it.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindShortestPathAsyncDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindShortestPathAsync : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _fromNode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _toNode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly CodeGraphDetail _detail;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<ChannelReader<int>> _reply;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken;

		/// <summary>
		/// base(9) pairs this subclass with Tags.FindShortestPathAsync and the case 9 branch of the
		/// Reply switch.
		/// </summary>
		internal FindShortestPathAsync(int _fromNode, int _toNode, CodeGraphDetail _detail, Vallavan.Basis.Agent.Reply<ChannelReader<int>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) : base(9) {
			this._fromNode = _fromNode;
			this._toNode = _toNode;
			this._detail = _detail;
			this._reply = _reply;
			this._readerStopToken = _readerStopToken;
		}

		public int fromNode => _fromNode;
		public int toNode => _toNode;
		public CodeGraphDetail detail => _detail;
		public Vallavan.Basis.Agent.Reply<ChannelReader<int>> reply => _reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _readerStopToken;
	}

	/// <summary>
	/// Tag 10. It carries only an origin node id, a reply and the optional token.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindCommitsAsyncDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindCommitsAsync : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _originNode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<ChannelReader<int>> _reply;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken;

		internal FindCommitsAsync(int _originNode, Vallavan.Basis.Agent.Reply<ChannelReader<int>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) : base(10) {
			this._originNode = _originNode;
			this._reply = _reply;
			this._readerStopToken = _readerStopToken;
		}

		public int originNode => _originNode;
		public Vallavan.Basis.Agent.Reply<ChannelReader<int>> reply => _reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _readerStopToken;
	}

	/// <summary>
	/// Tag 11. table is a plain int, stored as given.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindRimdAsyncDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindRimdAsync : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _originNode;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _table;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<ChannelReader<RimdingAnalysisResult>> _reply;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken;

		/// <summary>
		/// base(11) pairs this subclass with Tags.FindRimdAsync and the case 11 branch of the Reply
		/// switch.
		/// </summary>
		internal FindRimdAsync(int _originNode, int _table, Vallavan.Basis.Agent.Reply<ChannelReader<RimdingAnalysisResult>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) : base(11) {
			this._originNode = _originNode;
			this._table = _table;
			this._reply = _reply;
			this._readerStopToken = _readerStopToken;
		}

		public int originNode => _originNode;
		public int table => _table;
		public Vallavan.Basis.Agent.Reply<ChannelReader<RimdingAnalysisResult>> reply => _reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _readerStopToken;
	}

	/// <summary>
	/// Tag 12. It carries only a reply and the optional token.
	/// </summary>
	[Serializable]
	[DebuggerTypeProxy(typeof(FindOnPremProcedureUsagesDebugView))]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public class FindOnPremProcedureUsages : ProceduralGraphServerMessage {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> _reply;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken;

		/// <summary>
		/// base(12) is the highest tag. A new case would take 13 and would need its own branch in
		/// the Reply switch.
		/// </summary>
		internal FindOnPremProcedureUsages(Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> _reply, Microsoft.FSharp.Core.FSharpOption<CancellationToken> _readerStopToken) : base(12) {
			this._reply = _reply;
			this._readerStopToken = _readerStopToken;
		}

		public Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply => _reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _readerStopToken;
	}

	/// <summary>
	/// The debugger builds this proxy from a Start through the DebuggerTypeProxy attribute and
	/// shows these properties in place of the hidden fields. Each view reads the internal fields
	/// directly, so a field added to a case stays invisible in the debugger until a matching
	/// property is added here.
	/// </summary>
	internal class StartDebugView {
		/// <summary>
		/// Hidden so the watch window shows only the projected properties, not the wrapped message
		/// a second time.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Start _obj;

		public StartDebugView(Start obj) {
			_obj = obj;
		}

		public CodeGraphDetail detail => _obj._detail;
		public IProgress<CodeGraphStartProgressInfo> progress => _obj._progress;
		public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply => _obj._reply;
	}

	/// <summary>
	/// Proxy for Stop, mirroring its two fields.
	/// </summary>
	internal class StopDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Stop _obj;

		public StopDebugView(Stop obj) {
			_obj = obj;
		}

		public IProgress<ProgressInfo> progress => _obj._progress;
		public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply => _obj._reply;
	}

	/// <summary>
	/// Proxy for FindNodes, mirroring all six of its fields in the same order.
	/// </summary>
	internal class FindNodesDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindNodes _obj;

		public FindNodesDebugView(FindNodes obj) {
			_obj = obj;
		}

		public int originNode => _obj._originNode;
		public FlowDirection direction => _obj._direction;
		public CodeGraphDetail detail => _obj._detail;
		public Microsoft.FSharp.Core.FSharpOption<int> limit => _obj._limit;
		public Vallavan.Basis.Agent.Reply<ChannelReader<int>> reply => _obj._reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _obj._readerStopToken;
	}

	/// <summary>
	/// Proxy for FindMinimalNodes; the set shows as the F# set it is.
	/// </summary>
	internal class FindMinimalNodesDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindMinimalNodes _obj;

		public FindMinimalNodesDebugView(FindMinimalNodes obj) {
			_obj = obj;
		}

		public Microsoft.FSharp.Collections.FSharpSet<int> nodeIds => _obj._nodeIds;
		public FlowDirection closureDirection => _obj._closureDirection;
		public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Collections.FSharpSet<int>> reply => _obj._reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _obj._readerStopToken;
	}

	/// <summary>
	/// Proxy for ContextualizeNodes. It shows the stream object itself and does not enumerate it.
	/// </summary>
	internal class ContextualizeNodesDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ContextualizeNodes _obj;

		public ContextualizeNodesDebugView(ContextualizeNodes obj) {
			_obj = obj;
		}

		public DataStream<int> nodeStream => _obj._nodeStream;
		public Vallavan.Basis.Agent.Reply<ChannelReader<GraphNodePath>> reply => _obj._reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _obj._readerStopToken;
	}

	/// <summary>
	/// Proxy for FindGraphAsync, including both limit and maxDepth.
	/// </summary>
	internal class FindGraphAsyncDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindGraphAsync _obj;

		public FindGraphAsyncDebugView(FindGraphAsync obj) {
			_obj = obj;
		}

		public int originNode => _obj._originNode;
		public FlowDirection direction => _obj._direction;
		public Microsoft.FSharp.Core.FSharpOption<int> limit => _obj._limit;
		public Microsoft.FSharp.Core.FSharpOption<int> maxDepth => _obj._maxDepth;
		public Vallavan.Basis.Agent.Reply<ChannelReader<GraphSearchStep>> reply => _obj._reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _obj._readerStopToken;
	}

	/// <summary>
	/// Proxy for FindImmediateInsightsAsync, showing the base object id and its reply.
	/// </summary>
	internal class FindImmediateInsightsAsyncDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindImmediateInsightsAsync _obj;

		public FindImmediateInsightsAsyncDebugView(FindImmediateInsightsAsync obj) {
			_obj = obj;
		}

		public int baseObject => _obj._baseObject;
		public Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply => _obj._reply;
	}

	/// <summary>
	/// Proxy for FindImmediateInsightsSingleAsync, showing the query and its reply.
	/// </summary>
	internal class FindImmediateInsightsSingleAsyncDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindImmediateInsightsSingleAsync _obj;

		public FindImmediateInsightsSingleAsyncDebugView(FindImmediateInsightsSingleAsync obj) {
			_obj = obj;
		}

		public InsightQuery query => _obj._query;
		public Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> reply => _obj._reply;
	}

	/// <summary>
	/// Proxy for FindDeclarationInsightsAsync, showing the pair list and its reply.
	/// </summary>
	internal class FindDeclarationInsightsAsyncDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindDeclarationInsightsAsync _obj;

		public FindDeclarationInsightsAsyncDebugView(FindDeclarationInsightsAsync obj) {
			_obj = obj;
		}

		public Microsoft.FSharp.Collections.FSharpList<(int, int)> declarations => _obj._declarations;
		public Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply => _obj._reply;
	}

	/// <summary>
	/// Proxy for FindShortestPathAsync, showing both endpoints and the detail level.
	/// </summary>
	internal class FindShortestPathAsyncDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindShortestPathAsync _obj;

		public FindShortestPathAsyncDebugView(FindShortestPathAsync obj) {
			_obj = obj;
		}

		public int fromNode => _obj._fromNode;
		public int toNode => _obj._toNode;
		public CodeGraphDetail detail => _obj._detail;
		public Vallavan.Basis.Agent.Reply<ChannelReader<int>> reply => _obj._reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _obj._readerStopToken;
	}

	/// <summary>
	/// Proxy for FindCommitsAsync, mirroring its three fields.
	/// </summary>
	internal class FindCommitsAsyncDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindCommitsAsync _obj;

		public FindCommitsAsyncDebugView(FindCommitsAsync obj) {
			_obj = obj;
		}

		public int originNode => _obj._originNode;
		public Vallavan.Basis.Agent.Reply<ChannelReader<int>> reply => _obj._reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _obj._readerStopToken;
	}

	/// <summary>
	/// Proxy for FindRimdAsync, showing the origin node, the table value, the reply and the token.
	/// </summary>
	internal class FindRimdAsyncDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindRimdAsync _obj;

		public FindRimdAsyncDebugView(FindRimdAsync obj) {
			_obj = obj;
		}

		public int originNode => _obj._originNode;
		public int table => _obj._table;
		public Vallavan.Basis.Agent.Reply<ChannelReader<RimdingAnalysisResult>> reply => _obj._reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _obj._readerStopToken;
	}

	/// <summary>
	/// Proxy for FindOnPremProcedureUsages, the case with the fewest fields.
	/// </summary>
	internal class FindOnPremProcedureUsagesDebugView {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FindOnPremProcedureUsages _obj;

		public FindOnPremProcedureUsagesDebugView(FindOnPremProcedureUsages obj) {
			_obj = obj;
		}

		/// <summary>
		/// Only the reply and the token exist to show, since this request carries no query data.
		/// </summary>
		public Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply => _obj._reply;
		public Microsoft.FSharp.Core.FSharpOption<CancellationToken> readerStopToken => _obj._readerStopToken;
	}
}

}
