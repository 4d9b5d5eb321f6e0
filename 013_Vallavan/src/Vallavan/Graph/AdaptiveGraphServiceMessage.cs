/*
 * Defines the fixed set of requests that a graph agent accepts. There are fourteen cases, running
 * from Start and Stop through SPARQL queries, node, graph and path searches, and insight lookups,
 * to commit, table and procedure-usage scans. Each case is a nested subclass that keeps its
 * arguments in readonly fields and passes a fixed tag to the abstract base. Because every case
 * constructor is internal, code outside the assembly builds messages only through the New*
 * factories. Every case holds a Reply, and the IAgentMessage.Reply getter switches on the tag to
 * hand that reply out untyped. Each case that answers through a ChannelReader also carries an
 * optional reader stop token.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Immutable;
using Vallavan.Basis;
using Vallavan.License;
using Vallavan.Graph.Sparql;
using App.Comparison;
using System;
using String = System.String;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Graph {
  /// <summary>
  /// Abstract base of the union. FSharp.Core reflection and %A printing find the cases through the
  /// SumType and UnionCase mapping attributes. RequireQualifiedAccess makes F# callers write
  /// AdaptiveGraphServiceMessage.Start rather than a bare Start. LayoutKind.Auto lets the runtime
  /// choose the field order. Implementing IAgentMessage lets an agent reach the reply of any case
  /// through a single interface property.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.SumType)]
  [RequireQualifiedAccess]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [Serializable]
  public abstract class AdaptiveGraphServiceMessage: IEquatable<AdaptiveGraphServiceMessage>, IStructuralEquatable, Vallavan.Basis.Agent.IAgentMessage {
    /// <summary>
    /// Case number, from 0 for Start up to 13 for FindOnPremProcedureUsagesAsync, set once by each
    /// subclass constructor through base(n). Tag, the Is* properties, the Reply switch and both
    /// Equals overloads all read it, so a case class and its number must stay matched whenever a
    /// case is added or reordered.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// DynamicDependency tells the trimmer to keep the fields, properties and nested case types of
    /// this union whenever this constructor is kept. Reflection-based printing and equality reach
    /// those members only through metadata, so trimming them would break %A output.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
    [DebuggerNonUserCode]
    internal AdaptiveGraphServiceMessage(int _tag) {
      // Only case subclasses reach this constructor, because the class is abstract and the
      // constructor is internal. Each subclass passes its own constant; for example, FindNodes
      // passes 3 and FindOnPremProcedureUsagesAsync passes 13.
      this._tag = _tag;
    }
    /// <summary>
    /// Builds tag 0 from a CodeGraphDetail, an IProgress of CodeGraphStartProgressInfo, and a Reply
    /// of Unit. The Unit reply carries no data, so the sender learns only that an answer arrived.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewStart(CodeGraphDetail _detail, IProgress<CodeGraphStartProgressInfo> _progress, Vallavan.Basis.Agent.Reply<Unit> _reply) {
      // The return type is the abstract base, so a caller must test IsStart or match on the case
      // before it can read detail or progress.
      return new AdaptiveGraphServiceMessage.Start(_detail, _progress, _reply);
    }
    /// <summary>
    /// True only when Tag is 0. C# callers can test this before casting to the nested Start class,
    /// which exposes the fields.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStart { [DebuggerNonUserCode] get { return Tag == 0; } }
    /// <summary>
    /// Builds tag 1. Its progress sink takes the plain ProgressInfo type rather than the
    /// Start-specific one, and like Start it answers with Unit.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewStop(IProgress<ProgressInfo> _progress, Vallavan.Basis.Agent.Reply<Unit> _reply) {
      return new AdaptiveGraphServiceMessage.Stop(_progress, _reply);
    }
    /// <summary>
    /// Compares the stored number with 1, not the runtime type, so the answer rests entirely on the
    /// tag passed to base.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStop { [DebuggerNonUserCode] get { return Tag == 1; } }
    /// <summary>
    /// Builds tag 2 from a query string and an FSharpSet of SparqlResultsFormat values that the
    /// sender accepts. Unlike the search cases, it answers with a SparqlResultsStream rather than a
    /// ChannelReader, and it carries no stop token. The factory passes an empty accept set through
    /// unchanged.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewSparqlQuery(string _query, FSharpSet<SparqlResultsFormat> _accept, Vallavan.Basis.Agent.Reply<SparqlResultsStream> _reply) {
      return new AdaptiveGraphServiceMessage.SparqlQuery(_query, _accept, _reply);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSparqlQuery { [DebuggerNonUserCode] get { return Tag == 2; } }
    /// <summary>
    /// Builds tag 3 from an origin int, a FlowDirection, a CodeGraphDetail, an optional limit and
    /// an optional reader stop token. The answer is a ChannelReader of ints that the sender drains.
    /// A limit of None is stored as null, which is how FSharpOption represents None.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindNodes(int _originNode, FlowDirection _direction, CodeGraphDetail _detail, FSharpOption<int> _limit, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken) {
      return new AdaptiveGraphServiceMessage.FindNodes(_originNode, _direction, _detail, _limit, _reply, _readerStopToken);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindNodes { [DebuggerNonUserCode] get { return Tag == 3; } }
    /// <summary>
    /// Builds tag 4 from an FSharpSet of ints and a closure direction. Unlike the other searches it
    /// answers with a whole FSharpSet in one reply rather than a channel, yet it still carries an
    /// optional reader stop token.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindMinimalNodes(FSharpSet<int> _nodeIds, FlowDirection _closureDirection, Vallavan.Basis.Agent.Reply<FSharpSet<int>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken) {
      return new AdaptiveGraphServiceMessage.FindMinimalNodes(_nodeIds, _closureDirection, _reply, _readerStopToken);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindMinimalNodes { [DebuggerNonUserCode] get { return Tag == 4; } }
    /// <summary>
    /// Builds tag 5. Its input is itself a DataStream of ints, so this request consumes a stream
    /// and answers with another one: a ChannelReader of GraphNodePath values.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewContextualizeNodes(DataStream<int> _nodeStream, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphNodePath>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken) {
      return new AdaptiveGraphServiceMessage.ContextualizeNodes(_nodeStream, _reply, _readerStopToken);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsContextualizeNodes { [DebuggerNonUserCode] get { return Tag == 5; } }
    /// <summary>
    /// Builds tag 6. It has the same origin, direction and limit shape as FindNodes, but it takes
    /// an optional maximum depth in place of a CodeGraphDetail. Its channel yields GraphSearchStep
    /// values rather than bare ints. Either option can be None independently of the other.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindGraphAsync(int _originNode, FlowDirection _direction, FSharpOption<int> _limit, FSharpOption<int> _maxDepth, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphSearchStep>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken) {
      return new AdaptiveGraphServiceMessage.FindGraphAsync(_originNode, _direction, _limit, _maxDepth, _reply, _readerStopToken);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindGraphAsync { [DebuggerNonUserCode] get { return Tag == 6; } }
    /// <summary>
    /// Builds tag 7 from a single int base object. It answers with a FrozenDictionary keyed by int
    /// whose values are FrozenSets of Insight, and both frozen collections are read-only once
    /// built.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindImmediateInsightsAsync(int _baseObject, Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) {
      return new AdaptiveGraphServiceMessage.FindImmediateInsightsAsync(_baseObject, _reply);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindImmediateInsightsAsync { [DebuggerNonUserCode] get { return Tag == 7; } }
    /// <summary>
    /// Builds tag 8 from an InsightQuery. It answers with an ImmutableArray of Insight, a flat
    /// sequence rather than the keyed map that tags 7 and 9 return.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindImmediateInsightsSingleAsync(InsightQuery _query, Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> _reply) {
      return new AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync(_query, _reply);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindImmediateInsightsSingleAsync { [DebuggerNonUserCode] get { return Tag == 8; } }
    /// <summary>
    /// Builds tag 9 from an FSharpList of int pairs. The reply has the same
    /// FrozenDictionary-of-FrozenSet shape as tag 7. The factory stores an empty list as given.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindDeclarationInsightsAsync(FSharpList<(int, int)> _declarations, Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) {
      return new AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync(_declarations, _reply);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindDeclarationInsightsAsync { [DebuggerNonUserCode] get { return Tag == 9; } }
    /// <summary>
    /// Builds tag 10 from a from-int, a to-int and a CodeGraphDetail. The ChannelReader hands back
    /// ints in the order the handler writes them, and the optional stop token travels with the
    /// request.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindShortestPathAsync(int _fromNode, int _toNode, CodeGraphDetail _detail, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken) {
      return new AdaptiveGraphServiceMessage.FindShortestPathAsync(_fromNode, _toNode, _detail, _reply, _readerStopToken);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindShortestPathAsync { [DebuggerNonUserCode] get { return Tag == 10; } }
    /// <summary>
    /// Builds tag 11. It carries only an origin int, the reply channel of ints and the optional
    /// stop token, with no limit, direction or detail.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindCommitsAsync(int _originNode, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken) {
      return new AdaptiveGraphServiceMessage.FindCommitsAsync(_originNode, _reply, _readerStopToken);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindCommitsAsync { [DebuggerNonUserCode] get { return Tag == 11; } }
    /// <summary>
    /// Builds tag 12 from an origin int and a table int, both stored unchecked. It answers with a
    /// stream of RimdingAnalysisResult values.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindRimdAsync(int _originNode, int _table, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<RimdingAnalysisResult>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken) {
      return new AdaptiveGraphServiceMessage.FindRimdAsync(_originNode, _table, _reply, _readerStopToken);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindRimdAsync { [DebuggerNonUserCode] get { return Tag == 12; } }
    /// <summary>
    /// Builds tag 13. It is the only case with no input besides its reply and stop token, and its
    /// channel yields OnPremProcedureUsage values.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    [DebuggerNonUserCode]
    public static AdaptiveGraphServiceMessage NewFindOnPremProcedureUsagesAsync(Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<OnPremProcedureUsage>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken) {
      return new AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync(_reply, _readerStopToken);
    }
    /// <summary>
    /// Tag 13 is the last case number in use, so any new case would take 14 and need a matching
    /// branch in the Reply switch.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFindOnPremProcedureUsagesAsync { [DebuggerNonUserCode] get { return Tag == 13; } }
    /// <summary>
    /// Public view of _tag. The Is* properties and the Reply switch read Tag rather than testing
    /// the runtime type, so the number stored at construction decides which branch a value takes.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag { [DebuggerNonUserCode] get { return _tag; } }
    /// <summary>
    /// Backs DebuggerDisplay on the union and on every case class. The nq specifier drops the
    /// surrounding quotes, and the 0.8 part of the format string is the only difference from
    /// ToString.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
      // The PrintfFormat object builds an F# function from AdaptiveGraphServiceMessage to string,
      // and Invoke then applies that function to this instance.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AdaptiveGraphServiceMessage, String>>(new PrintfFormat<FSharpFunc<AdaptiveGraphServiceMessage, String>, Unit, String, String, String>("%+0.8A")).Invoke(this);
    }
    /// <summary>
    /// Formats with %+A through FSharp.Core structured printing. The text is meant for reading and
    /// logging, and nothing in this type parses it back.
    /// </summary>
    public override String ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AdaptiveGraphServiceMessage, String>>(new PrintfFormat<FSharpFunc<AdaptiveGraphServiceMessage, String>, Unit, String, String, AdaptiveGraphServiceMessage>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Delegates to AdaptiveGraphServiceMessageComparison.ComputeHashCode with the caller's
    /// comparer. Hashing under a custom comparer then goes through the same helper family as
    /// Equals(obj, comp).
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      return this == null ? 0 : AdaptiveGraphServiceMessageComparison.ComputeHashCode(comp, this, null);
    }
    /// <summary>
    /// Sealed, so no case class can replace it. It passes FSharp.Core's GenericEqualityComparer to
    /// the comparer overload above.
    /// </summary>
    public sealed override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// The tags are compared before the helper runs, so messages of different cases, such as
    /// FindNodes and FindCommitsAsync, are unequal without any field being inspected. A null obj
    /// gives false.
    /// </summary>
    public bool Equals(AdaptiveGraphServiceMessage obj, IEqualityComparer comp) {
      return this == null ? obj == null : obj != null && _tag == obj._tag && AdaptiveGraphServiceMessageComparison.EqualsWithComparer(this, obj, comp, null);
    }
    /// <summary>
    /// Any argument that is not an AdaptiveGraphServiceMessage gives false, including null, because
    /// the is test fails on null.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      return obj is AdaptiveGraphServiceMessage ? Equals(((AdaptiveGraphServiceMessage)obj), comp) : false;
    }
    /// <summary>
    /// Explicit IAgentMessage implementation, reachable only through the interface. It wraps the
    /// reply of the current case in Some, so code holding only an IAgentMessage can answer the
    /// sender without knowing the case. Every branch below returns Some and none returns None.
    /// </summary>
    FSharpOption<Vallavan.Basis.Agent.IReply> Vallavan.Basis.Agent.IAgentMessage.Reply {
      get {
        // Switches on Tag rather than on type. Each branch downcasts this to the class that owns
        // that tag, and the cast holds because each case constructor passes its own fixed number
        // to base.
        switch (Tag)
        {
          // The default label shares the Start branch, so any tag not matched by cases 1 to 13 is
          // handled as a Start.
          case 0:
          default:
            {
              var _eta_ = ((AdaptiveGraphServiceMessage.Start)this);
              var x = (((AdaptiveGraphServiceMessage.Start)_eta_)._reply);
              // A Reply of Unit is passed where an IReply is expected, so every case's Reply type
              // must be convertible to IReply for this getter to build.
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x);
            }
          // Stop also answers with Unit; its progress field plays no part here, because only the
          // reply is returned.
          case 1:
            {
              var _eta_0 = ((AdaptiveGraphServiceMessage.Stop)this);
              var x_0 = (((AdaptiveGraphServiceMessage.Stop)_eta_0)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_0);
            }
          // The SparqlResultsStream reply goes out untyped like the others, so the receiver must
          // know it holds a SparqlQuery to recover the result type.
          case 2:
            {
              var _eta_1 = ((AdaptiveGraphServiceMessage.SparqlQuery)this);
              var x_1 = (((AdaptiveGraphServiceMessage.SparqlQuery)_eta_1)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_1);
            }
          // For FindNodes only the reply is returned; the limit and the stop token stay on the
          // message for the handler to read.
          case 3:
            {
              var _eta_2 = ((AdaptiveGraphServiceMessage.FindNodes)this);
              var x_2 = (((AdaptiveGraphServiceMessage.FindNodes)_eta_2)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_2);
            }
          // FindMinimalNodes hands out its FSharpSet reply the same way, although that reply is
          // not a channel.
          case 4:
            {
              var _eta_3 = ((AdaptiveGraphServiceMessage.FindMinimalNodes)this);
              var x_3 = (((AdaptiveGraphServiceMessage.FindMinimalNodes)_eta_3)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_3);
            }
          // ContextualizeNodes exposes its GraphNodePath channel reply, while the input DataStream
          // stays on the message.
          case 5:
            {
              var _eta_4 = ((AdaptiveGraphServiceMessage.ContextualizeNodes)this);
              var x_4 = (((AdaptiveGraphServiceMessage.ContextualizeNodes)_eta_4)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_4);
            }
          // FindGraphAsync exposes its GraphSearchStep channel reply here.
          case 6:
            {
              var _eta_5 = ((AdaptiveGraphServiceMessage.FindGraphAsync)this);
              var x_5 = (((AdaptiveGraphServiceMessage.FindGraphAsync)_eta_5)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_5);
            }
          // Tags 7 and 9 both hold a reply of the same FrozenDictionary type, so the Tag is what
          // tells them apart.
          case 7:
            {
              var _eta_6 = ((AdaptiveGraphServiceMessage.FindImmediateInsightsAsync)this);
              var x_6 = (((AdaptiveGraphServiceMessage.FindImmediateInsightsAsync)_eta_6)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_6);
            }
          case 8:
            {
              var _eta_7 = ((AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync)this);
              var x_7 = (((AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync)_eta_7)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_7);
            }
          // FindDeclarationInsightsAsync, tag 9, returns the same reply type as tag 7 above.
          case 9:
            {
              var _eta_8 = ((AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync)this);
              var x_8 = (((AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync)_eta_8)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_8);
            }
          // FindShortestPathAsync shares the ChannelReader-of-int reply type with FindNodes and
          // FindCommitsAsync.
          case 10:
            {
              var _eta_9 = ((AdaptiveGraphServiceMessage.FindShortestPathAsync)this);
              var x_9 = (((AdaptiveGraphServiceMessage.FindShortestPathAsync)_eta_9)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_9);
            }
          case 11:
            {
              var _eta_10 = ((AdaptiveGraphServiceMessage.FindCommitsAsync)this);
              var x_10 = (((AdaptiveGraphServiceMessage.FindCommitsAsync)_eta_10)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_10);
            }
          // FindRimdAsync exposes its RimdingAnalysisResult channel reply here.
          case 12:
            {
              var _eta_11 = ((AdaptiveGraphServiceMessage.FindRimdAsync)this);
              var x_11 = (((AdaptiveGraphServiceMessage.FindRimdAsync)_eta_11)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_11);
            }
          // The last branch, tag 13. A case without a branch would fall into default and be cast
          // as Start.
          case 13:
            {
              var _eta_12 = ((AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync)this);
              var x_12 = (((AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync)_eta_12)._reply);
              return FSharpOption<Vallavan.Basis.Agent.IReply>.Some(x_12);
            }
        }
      }
    }
    /// <summary>
    /// Uses the same tag-first shortcut as the comparer overload, but the field comparison goes to
    /// EqualsStructural with no outside comparer.
    /// </summary>
    public bool Equals(AdaptiveGraphServiceMessage obj) {
      return this == null ? obj == null : obj != null && _tag == obj._tag && AdaptiveGraphServiceMessageComparison.EqualsStructural(this, obj, null);
    }
    /// <summary>
    /// Sealed. A non-message or null argument gives false; otherwise the call goes to the typed
    /// Equals above.
    /// </summary>
    public sealed override bool Equals(object obj) {
      return obj is AdaptiveGraphServiceMessage ? Equals(((AdaptiveGraphServiceMessage)obj)) : false;
    }
    /// <summary>
    /// Tag 0 case. DebuggerTypeProxy swaps in StartDebugView, so the debugger shows named
    /// properties rather than the hidden raw fields.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.StartDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class Start: AdaptiveGraphServiceMessage {
      /// <summary>
      /// DebuggerBrowsable Never hides each raw field in the debugger, leaving the proxy and
      /// DebuggerDisplay to present it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly CodeGraphDetail _detail;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly IProgress<CodeGraphStartProgressInfo> _progress;
      /// <summary>
      /// Reply of Unit. Through IAgentMessage.Reply it is the only part of Start that code without
      /// this concrete type can reach.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<Unit> _reply;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal Start(CodeGraphDetail _detail, IProgress<CodeGraphStartProgressInfo> _progress, Vallavan.Basis.Agent.Reply<Unit> _reply): base(0) {
        this._detail = _detail;
        this._progress = _progress;
        this._reply = _reply;
      }
      /// <summary>
      /// The mapping numbers are the case tag and the field position, 0 and 0 here. They must
      /// follow the constructor parameter order so that reflection-based printing lists the fields
      /// correctly.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public CodeGraphDetail detail { [DebuggerNonUserCode] get { return _detail; } }
      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public IProgress<CodeGraphStartProgressInfo> progress { [DebuggerNonUserCode] get { return _progress; } }
      [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<Unit> reply { [DebuggerNonUserCode] get { return _reply; } }
    }
    /// <summary>
    /// Tag 1 case. It mirrors Start with two fields, a ProgressInfo sink and a Unit reply.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.StopDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class Stop: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly IProgress<ProgressInfo> _progress;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<Unit> _reply;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal Stop(IProgress<ProgressInfo> _progress, Vallavan.Basis.Agent.Reply<Unit> _reply): base(1) {
        this._progress = _progress;
        this._reply = _reply;
      }
      /// <summary>
      /// Field mapping 1, 0: the first field of case 1.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public IProgress<ProgressInfo> progress { [DebuggerNonUserCode] get { return _progress; } }
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<Unit> reply { [DebuggerNonUserCode] get { return _reply; } }
    }
    /// <summary>
    /// Tag 2 case. It holds the query text, the accepted result formats and a SparqlResultsStream
    /// reply.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.SparqlQueryDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class SparqlQuery: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _query;
      /// <summary>
      /// The accepted result formats as an F# set, in which duplicates collapse.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<SparqlResultsFormat> _accept;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<SparqlResultsStream> _reply;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal SparqlQuery(string _query, FSharpSet<SparqlResultsFormat> _accept, Vallavan.Basis.Agent.Reply<SparqlResultsStream> _reply): base(2) {
        this._query = _query;
        this._accept = _accept;
        this._reply = _reply;
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public string query { [DebuggerNonUserCode] get { return _query; } }
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      [DebuggerNonUserCode]
      public FSharpSet<SparqlResultsFormat> accept { [DebuggerNonUserCode] get { return _accept; } }
      [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<SparqlResultsStream> reply { [DebuggerNonUserCode] get { return _reply; } }
    }
    /// <summary>
    /// Tag 3 case, with six fields; the reply and the stop token are the last two.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindNodesDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindNodes: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _originNode;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FlowDirection _direction;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly CodeGraphDetail _detail;
      /// <summary>
      /// The optional cap on results. None is held as null, so code reading it should use
      /// FSharpOption helpers rather than dereference it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<int> _limit;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> _reply;
      /// <summary>
      /// The optional token sent with the request. The message only stores it, so any cancellation
      /// behaviour lives in the handler.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<System.Threading.CancellationToken> _readerStopToken;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindNodes(int _originNode, FlowDirection _direction, CodeGraphDetail _detail, FSharpOption<int> _limit, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken): base(3) {
        this._originNode = _originNode;
        this._direction = _direction;
        this._detail = _detail;
        this._limit = _limit;
        this._reply = _reply;
        this._readerStopToken = _readerStopToken;
      }
      /// <summary>
      /// Mapping 3, 0 marks originNode as the first field of case 3, and the following properties
      /// count up to 3, 5.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public int originNode { [DebuggerNonUserCode] get { return _originNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      [DebuggerNonUserCode]
      public FlowDirection direction { [DebuggerNonUserCode] get { return _direction; } }
      [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
      [DebuggerNonUserCode]
      public CodeGraphDetail detail { [DebuggerNonUserCode] get { return _detail; } }
      [CompilationMapping(SourceConstructFlags.Field, 3, 3)]
      [DebuggerNonUserCode]
      public FSharpOption<int> limit { [DebuggerNonUserCode] get { return _limit; } }
      [CompilationMapping(SourceConstructFlags.Field, 3, 4)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> reply { [DebuggerNonUserCode] get { return _reply; } }
      /// <summary>
      /// Field 3, 5, the last field of FindNodes and the last of the six that the DebugView
      /// mirrors.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 3, 5)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _readerStopToken; } }
    }
    /// <summary>
    /// Tag 4 case. It stores a set of ints, a closure direction, an FSharpSet reply and an optional
    /// stop token.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindMinimalNodesDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindMinimalNodes: AdaptiveGraphServiceMessage {
      /// <summary>
      /// An immutable F# set, so duplicate ids have already collapsed before the message is built.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<int> _nodeIds;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FlowDirection _closureDirection;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<FSharpSet<int>> _reply;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<System.Threading.CancellationToken> _readerStopToken;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindMinimalNodes(FSharpSet<int> _nodeIds, FlowDirection _closureDirection, Vallavan.Basis.Agent.Reply<FSharpSet<int>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken): base(4) {
        this._nodeIds = _nodeIds;
        this._closureDirection = _closureDirection;
        this._reply = _reply;
        this._readerStopToken = _readerStopToken;
      }
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public FSharpSet<int> nodeIds { [DebuggerNonUserCode] get { return _nodeIds; } }
      [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
      [DebuggerNonUserCode]
      public FlowDirection closureDirection { [DebuggerNonUserCode] get { return _closureDirection; } }
      [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply { [DebuggerNonUserCode] get { return _reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 4, 3)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _readerStopToken; } }
    }
    /// <summary>
    /// Tag 5 case. Its input is a stream rather than a fixed collection.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.ContextualizeNodesDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class ContextualizeNodes: AdaptiveGraphServiceMessage {
      /// <summary>
      /// The DataStream of ints to be consumed. This class only keeps the reference and never reads
      /// from it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly DataStream<int> _nodeStream;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphNodePath>> _reply;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<System.Threading.CancellationToken> _readerStopToken;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal ContextualizeNodes(DataStream<int> _nodeStream, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphNodePath>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken): base(5) {
        this._nodeStream = _nodeStream;
        this._reply = _reply;
        this._readerStopToken = _readerStopToken;
      }
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public DataStream<int> nodeStream { [DebuggerNonUserCode] get { return _nodeStream; } }
      [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphNodePath>> reply { [DebuggerNonUserCode] get { return _reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 5, 2)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _readerStopToken; } }
    }
    /// <summary>
    /// Tag 6 case. It is the only case with two optional ints, limit and maxDepth.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindGraphAsyncDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindGraphAsync: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _originNode;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FlowDirection _direction;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<int> _limit;
      /// <summary>
      /// The optional depth bound. As with limit, None is stored as null.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<int> _maxDepth;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphSearchStep>> _reply;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<System.Threading.CancellationToken> _readerStopToken;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindGraphAsync(int _originNode, FlowDirection _direction, FSharpOption<int> _limit, FSharpOption<int> _maxDepth, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphSearchStep>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken): base(6) {
        this._originNode = _originNode;
        this._direction = _direction;
        this._limit = _limit;
        this._maxDepth = _maxDepth;
        this._reply = _reply;
        this._readerStopToken = _readerStopToken;
      }
      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public int originNode { [DebuggerNonUserCode] get { return _originNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
      [DebuggerNonUserCode]
      public FlowDirection direction { [DebuggerNonUserCode] get { return _direction; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 2)]
      [DebuggerNonUserCode]
      public FSharpOption<int> limit { [DebuggerNonUserCode] get { return _limit; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 3)]
      [DebuggerNonUserCode]
      public FSharpOption<int> maxDepth { [DebuggerNonUserCode] get { return _maxDepth; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 4)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphSearchStep>> reply { [DebuggerNonUserCode] get { return _reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 5)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _readerStopToken; } }
    }
    /// <summary>
    /// Tag 7 case, made of an int base object and a keyed insight reply.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindImmediateInsightsAsyncDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindImmediateInsightsAsync: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _baseObject;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindImmediateInsightsAsync(int _baseObject, Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply): base(7) {
        this._baseObject = _baseObject;
        this._reply = _reply;
      }
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public int baseObject { [DebuggerNonUserCode] get { return _baseObject; } }
      [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply { [DebuggerNonUserCode] get { return _reply; } }
    }
    /// <summary>
    /// Tag 8 case, made of an InsightQuery and an ImmutableArray reply.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsyncDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindImmediateInsightsSingleAsync: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly InsightQuery _query;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> _reply;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindImmediateInsightsSingleAsync(InsightQuery _query, Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> _reply): base(8) {
        this._query = _query;
        this._reply = _reply;
      }
      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public InsightQuery query { [DebuggerNonUserCode] get { return _query; } }
      [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> reply { [DebuggerNonUserCode] get { return _reply; } }
    }
    /// <summary>
    /// Tag 9 case, made of declaration pairs and a keyed insight reply.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindDeclarationInsightsAsyncDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindDeclarationInsightsAsync: AdaptiveGraphServiceMessage {
      /// <summary>
      /// Immutable F# list of int tuples; order and duplicates are kept exactly as the sender
      /// supplied them.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<(int, int)> _declarations;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindDeclarationInsightsAsync(FSharpList<(int, int)> _declarations, Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply): base(9) {
        this._declarations = _declarations;
        this._reply = _reply;
      }
      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public FSharpList<(int, int)> declarations { [DebuggerNonUserCode] get { return _declarations; } }
      [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply { [DebuggerNonUserCode] get { return _reply; } }
    }
    /// <summary>
    /// Tag 10 case, made of two endpoint ints, a detail level, a channel reply of ints and an
    /// optional stop token.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindShortestPathAsyncDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindShortestPathAsync: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _fromNode;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _toNode;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly CodeGraphDetail _detail;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> _reply;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<System.Threading.CancellationToken> _readerStopToken;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindShortestPathAsync(int _fromNode, int _toNode, CodeGraphDetail _detail, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken): base(10) {
        this._fromNode = _fromNode;
        this._toNode = _toNode;
        this._detail = _detail;
        this._reply = _reply;
        this._readerStopToken = _readerStopToken;
      }
      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public int fromNode { [DebuggerNonUserCode] get { return _fromNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
      [DebuggerNonUserCode]
      public int toNode { [DebuggerNonUserCode] get { return _toNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 10, 2)]
      [DebuggerNonUserCode]
      public CodeGraphDetail detail { [DebuggerNonUserCode] get { return _detail; } }
      [CompilationMapping(SourceConstructFlags.Field, 10, 3)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> reply { [DebuggerNonUserCode] get { return _reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 10, 4)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _readerStopToken; } }
    }
    /// <summary>
    /// Tag 11 case, the smallest streaming request that has an input: an origin int plus reply and
    /// token.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindCommitsAsyncDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindCommitsAsync: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _originNode;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> _reply;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<System.Threading.CancellationToken> _readerStopToken;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindCommitsAsync(int _originNode, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken): base(11) {
        this._originNode = _originNode;
        this._reply = _reply;
        this._readerStopToken = _readerStopToken;
      }
      [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
      [DebuggerNonUserCode]
      public int originNode { [DebuggerNonUserCode] get { return _originNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> reply { [DebuggerNonUserCode] get { return _reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 11, 2)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _readerStopToken; } }
    }
    /// <summary>
    /// Tag 12 case, made of an origin int, a table int, a RimdingAnalysisResult channel and a
    /// token.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindRimdAsyncDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindRimdAsync: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _originNode;
      /// <summary>
      /// The table as a plain int; this class applies no range check to it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _table;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<RimdingAnalysisResult>> _reply;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<System.Threading.CancellationToken> _readerStopToken;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindRimdAsync(int _originNode, int _table, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<RimdingAnalysisResult>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken): base(12) {
        this._originNode = _originNode;
        this._table = _table;
        this._reply = _reply;
        this._readerStopToken = _readerStopToken;
      }
      [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
      [DebuggerNonUserCode]
      public int originNode { [DebuggerNonUserCode] get { return _originNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
      [DebuggerNonUserCode]
      public int table { [DebuggerNonUserCode] get { return _table; } }
      [CompilationMapping(SourceConstructFlags.Field, 12, 2)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<RimdingAnalysisResult>> reply { [DebuggerNonUserCode] get { return _reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 12, 3)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _readerStopToken; } }
    }
    /// <summary>
    /// Tag 13 case, holding only the reply channel and the stop token.
    /// </summary>
    [DebuggerTypeProxy(typeof(AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsyncDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    [Serializable]
    public class FindOnPremProcedureUsagesAsync: AdaptiveGraphServiceMessage {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<OnPremProcedureUsage>> _reply;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<System.Threading.CancellationToken> _readerStopToken;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      internal FindOnPremProcedureUsagesAsync(Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<OnPremProcedureUsage>> _reply, FSharpOption<System.Threading.CancellationToken> _readerStopToken): base(13) {
        this._reply = _reply;
        this._readerStopToken = _readerStopToken;
      }
      [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<OnPremProcedureUsage>> reply { [DebuggerNonUserCode] get { return _reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _readerStopToken; } }
    }
    /// <summary>
    /// Debugger proxy for Start, named by the DebuggerTypeProxy attribute on that class. It reads
    /// the internal fields directly, so the debugger lists them as named properties.
    /// </summary>
    [SpecialName]
    internal class StartDebugView {
      /// <summary>
      /// The message being displayed. The proxy only reads from it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.Start _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public StartDebugView(AdaptiveGraphServiceMessage.Start obj) {
        _obj = obj;
      }
      /// <summary>
      /// Uses the same 0, 0 mapping as Start.detail, so the proxy presents fields in the same order
      /// as the case itself.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public CodeGraphDetail detail { [DebuggerNonUserCode] get { return _obj._detail; } }
      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public IProgress<CodeGraphStartProgressInfo> progress { [DebuggerNonUserCode] get { return _obj._progress; } }
      [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<Unit> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
    }
    /// <summary>
    /// Debugger proxy for Stop, exposing its two fields as properties.
    /// </summary>
    [SpecialName]
    internal class StopDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.Stop _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public StopDebugView(AdaptiveGraphServiceMessage.Stop obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public IProgress<ProgressInfo> progress { [DebuggerNonUserCode] get { return _obj._progress; } }
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<Unit> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
    }
    /// <summary>
    /// Debugger proxy for SparqlQuery. It shows the query text, the accepted formats and the reply.
    /// </summary>
    [SpecialName]
    internal class SparqlQueryDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.SparqlQuery _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public SparqlQueryDebugView(AdaptiveGraphServiceMessage.SparqlQuery obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public string query { [DebuggerNonUserCode] get { return _obj._query; } }
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      [DebuggerNonUserCode]
      public FSharpSet<SparqlResultsFormat> accept { [DebuggerNonUserCode] get { return _obj._accept; } }
      [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<SparqlResultsStream> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
    }
    /// <summary>
    /// Debugger proxy for FindNodes. It mirrors all six fields, including the optional limit and
    /// stop token.
    /// </summary>
    [SpecialName]
    internal class FindNodesDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindNodes _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindNodesDebugView(AdaptiveGraphServiceMessage.FindNodes obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public int originNode { [DebuggerNonUserCode] get { return _obj._originNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      [DebuggerNonUserCode]
      public FlowDirection direction { [DebuggerNonUserCode] get { return _obj._direction; } }
      [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
      [DebuggerNonUserCode]
      public CodeGraphDetail detail { [DebuggerNonUserCode] get { return _obj._detail; } }
      [CompilationMapping(SourceConstructFlags.Field, 3, 3)]
      [DebuggerNonUserCode]
      public FSharpOption<int> limit { [DebuggerNonUserCode] get { return _obj._limit; } }
      [CompilationMapping(SourceConstructFlags.Field, 3, 4)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 3, 5)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _obj._readerStopToken; } }
    }
    /// <summary>
    /// Debugger proxy for FindMinimalNodes, showing the id set, the closure direction, the reply
    /// and the token.
    /// </summary>
    [SpecialName]
    internal class FindMinimalNodesDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindMinimalNodes _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindMinimalNodesDebugView(AdaptiveGraphServiceMessage.FindMinimalNodes obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public FSharpSet<int> nodeIds { [DebuggerNonUserCode] get { return _obj._nodeIds; } }
      [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
      [DebuggerNonUserCode]
      public FlowDirection closureDirection { [DebuggerNonUserCode] get { return _obj._closureDirection; } }
      [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<FSharpSet<int>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 4, 3)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _obj._readerStopToken; } }
    }
    /// <summary>
    /// Debugger proxy for ContextualizeNodes. It shows the DataStream reference without reading
    /// from the stream.
    /// </summary>
    [SpecialName]
    internal class ContextualizeNodesDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.ContextualizeNodes _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public ContextualizeNodesDebugView(AdaptiveGraphServiceMessage.ContextualizeNodes obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public DataStream<int> nodeStream { [DebuggerNonUserCode] get { return _obj._nodeStream; } }
      [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphNodePath>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 5, 2)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _obj._readerStopToken; } }
    }
    /// <summary>
    /// Debugger proxy for FindGraphAsync, including both optional bounds.
    /// </summary>
    [SpecialName]
    internal class FindGraphAsyncDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindGraphAsync _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindGraphAsyncDebugView(AdaptiveGraphServiceMessage.FindGraphAsync obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public int originNode { [DebuggerNonUserCode] get { return _obj._originNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
      [DebuggerNonUserCode]
      public FlowDirection direction { [DebuggerNonUserCode] get { return _obj._direction; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 2)]
      [DebuggerNonUserCode]
      public FSharpOption<int> limit { [DebuggerNonUserCode] get { return _obj._limit; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 3)]
      [DebuggerNonUserCode]
      public FSharpOption<int> maxDepth { [DebuggerNonUserCode] get { return _obj._maxDepth; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 4)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<GraphSearchStep>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 6, 5)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _obj._readerStopToken; } }
    }
    /// <summary>
    /// Debugger proxy for FindImmediateInsightsAsync, showing the base object and the reply.
    /// </summary>
    [SpecialName]
    internal class FindImmediateInsightsAsyncDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindImmediateInsightsAsync _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindImmediateInsightsAsyncDebugView(AdaptiveGraphServiceMessage.FindImmediateInsightsAsync obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      [DebuggerNonUserCode]
      public int baseObject { [DebuggerNonUserCode] get { return _obj._baseObject; } }
      [CompilationMapping(SourceConstructFlags.Field, 7, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
    }
    /// <summary>
    /// Debugger proxy for FindImmediateInsightsSingleAsync, showing the query and the reply.
    /// </summary>
    [SpecialName]
    internal class FindImmediateInsightsSingleAsyncDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindImmediateInsightsSingleAsyncDebugView(AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public InsightQuery query { [DebuggerNonUserCode] get { return _obj._query; } }
      [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<ImmutableArray<Insight>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
    }
    /// <summary>
    /// Debugger proxy for FindDeclarationInsightsAsync, showing the declaration pairs and the
    /// reply.
    /// </summary>
    [SpecialName]
    internal class FindDeclarationInsightsAsyncDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindDeclarationInsightsAsyncDebugView(AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public FSharpList<(int, int)> declarations { [DebuggerNonUserCode] get { return _obj._declarations; } }
      [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
    }
    /// <summary>
    /// Debugger proxy for FindShortestPathAsync, showing both endpoints, the detail level, the
    /// reply and the token.
    /// </summary>
    [SpecialName]
    internal class FindShortestPathAsyncDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindShortestPathAsync _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindShortestPathAsyncDebugView(AdaptiveGraphServiceMessage.FindShortestPathAsync obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public int fromNode { [DebuggerNonUserCode] get { return _obj._fromNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 10, 1)]
      [DebuggerNonUserCode]
      public int toNode { [DebuggerNonUserCode] get { return _obj._toNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 10, 2)]
      [DebuggerNonUserCode]
      public CodeGraphDetail detail { [DebuggerNonUserCode] get { return _obj._detail; } }
      [CompilationMapping(SourceConstructFlags.Field, 10, 3)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 10, 4)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _obj._readerStopToken; } }
    }
    /// <summary>
    /// Debugger proxy for FindCommitsAsync, showing the origin, the reply and the token.
    /// </summary>
    [SpecialName]
    internal class FindCommitsAsyncDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindCommitsAsync _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindCommitsAsyncDebugView(AdaptiveGraphServiceMessage.FindCommitsAsync obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
      [DebuggerNonUserCode]
      public int originNode { [DebuggerNonUserCode] get { return _obj._originNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 11, 2)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _obj._readerStopToken; } }
    }
    /// <summary>
    /// Debugger proxy for FindRimdAsync, showing the origin, the table, the reply and the token.
    /// </summary>
    [SpecialName]
    internal class FindRimdAsyncDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindRimdAsync _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindRimdAsyncDebugView(AdaptiveGraphServiceMessage.FindRimdAsync obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
      [DebuggerNonUserCode]
      public int originNode { [DebuggerNonUserCode] get { return _obj._originNode; } }
      [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
      [DebuggerNonUserCode]
      public int table { [DebuggerNonUserCode] get { return _obj._table; } }
      [CompilationMapping(SourceConstructFlags.Field, 12, 2)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<RimdingAnalysisResult>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
      [CompilationMapping(SourceConstructFlags.Field, 12, 3)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _obj._readerStopToken; } }
    }
    /// <summary>
    /// Debugger proxy for FindOnPremProcedureUsagesAsync, which has only the reply and the token to
    /// show.
    /// </summary>
    [SpecialName]
    internal class FindOnPremProcedureUsagesAsyncDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync _obj;
      [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AdaptiveGraphServiceMessage))]
      [DebuggerNonUserCode]
      public FindOnPremProcedureUsagesAsyncDebugView(AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync obj) {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
      [DebuggerNonUserCode]
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<OnPremProcedureUsage>> reply { [DebuggerNonUserCode] get { return _obj._reply; } }
      /// <summary>
      /// Mapping 13, 1: the second and last field of the last case.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
      [DebuggerNonUserCode]
      public FSharpOption<System.Threading.CancellationToken> readerStopToken { [DebuggerNonUserCode] get { return _obj._readerStopToken; } }
    }
  }
}
