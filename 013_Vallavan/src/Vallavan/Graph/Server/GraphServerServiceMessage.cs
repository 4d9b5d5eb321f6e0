/*
 * Defines the closed set of requests a graph server agent accepts: one abstract message type with
 * fourteen nested case classes, each marked by an integer tag from 0 to 13 that its constructor
 * fixes. Callers build messages through the static New... factories, which pass their arguments
 * unchanged into the matching case constructor. The receiver tells cases apart through Tag or the
 * Is... properties and reads the payload through each case's properties. Every case carries a
 * Reply, and the explicit IAgentMessage.Reply getter picks it out by tag so agent code can reach
 * it without knowing the case. Equality and hashing compare tags first and hand field comparison
 * to GraphServerMessageOps, while paired debug-view classes shape what a debugger shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.License;
using Vallavan.Graph;
using Vallavan.Graph.Sparql;
using App.Comparison;
namespace Vallavan.Graph.Server {
/// <summary>
/// Marked as an F# sum type with RequireQualifiedAccess, so F# code must name cases in full, as
/// GraphServerServiceMessage.Start and so on. The CompilationMapping attributes on the factories
/// and case properties give each case its index and each field its position, which F# reflection
/// reads to see this as a union. The DebuggerDisplay string calls __DebugDisplay with the nq
/// specifier, so the debugger shows the formatted text without surrounding quotes. LayoutKind.Auto
/// lets the runtime choose field order, so nothing here may depend on memory layout.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
[Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
[System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public abstract class GraphServerServiceMessage : System.IEquatable<GraphServerServiceMessage>, System.Collections.IStructuralEquatable, Vallavan.Basis.Agent.IAgentMessage {
    /// <summary>
    /// Records which case an instance is: 0 Start, 1 Stop, 2 SparqlQuery, 3 FindNodes, 4
    /// FindMinimalNodes, 5 ContextualizeNodes, 6 FindGraphAsync, 7 and 8 the immediate insight
    /// requests, 9 FindDeclarationInsightsAsync, 10 FindShortestPathAsync, 11 FindCommitsAsync, 12
    /// FindRimdAsync, 13 FindOnPremProcedureUsages. It is readonly and set once by the base
    /// constructor, so a message cannot change case after it is built. Equality, Tag, every Is...
    /// property and the Reply switch all branch on this value.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Internal, so only code in this assembly can derive a case, and each nested case constructor
    /// shown chains here with a literal tag equal to its UnionCase index. The DynamicDependency
    /// attribute tells the trimmer to keep this type's fields, properties and nested types, which
    /// reflection-based printing and the debug views reach at run time; removing it could strip
    /// members that nothing references statically.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal GraphServerServiceMessage(int _tag) {
        // Stored before the derived constructor assigns its own fields, so the tag is already
        // valid while the payload fields are being set.
        this._tag = _tag;
    }
    /// <summary>
    /// Builds case 0. The arguments go into the Start constructor in the same order, and come back
    /// as Start.detail, Start.progress and Start.reply. The reply is typed Reply&lt;Unit&gt;, so
    /// Unit is the only value it can carry. The progress sink takes CodeGraphStartProgressInfo, a
    /// different type from the ProgressInfo that Stop's sink takes, so the two sinks cannot be
    /// swapped.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewStart(CodeGraphDetail _detail, System.IProgress<CodeGraphStartProgressInfo> _progress, Reply<Unit> _reply) {
        return new GraphServerServiceMessage.Start(_detail, _progress, _reply);
    }
    /// <summary>
    /// True exactly when Tag is 0. Like every Is... property it tests the tag and not the runtime
    /// type, so it agrees with the Reply switch, which also decides by tag. Hidden from the
    /// debugger's browse view so expanding a message does not list fourteen booleans.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsStart {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            // Example: a message built by NewStart has tag 0, so this returns true and every other
            // Is... property returns false.
            return this.Tag == 0;
        }
    }
    /// <summary>
    /// Builds case 1 from a progress sink for ProgressInfo and a Reply&lt;Unit&gt;. Unlike Start it
    /// carries no CodeGraphDetail, so it has only two fields.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewStop(System.IProgress<ProgressInfo> _progress, Reply<Unit> _reply) {
        return new GraphServerServiceMessage.Stop(_progress, _reply);
    }
    /// <summary>
    /// True only for tag 1; the Reply switch handles this case through its first numbered branch.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsStop {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 1;
        }
    }
    /// <summary>
    /// Builds case 2 from query text, a set of accepted SparqlResultsFormat values and a reply
    /// typed to carry a SparqlResultsStream. The accept argument is an FSharpSet, so each format
    /// appears at most once and iteration follows sorted order; a caller listing the same format
    /// twice hands over one entry. The query string is stored as given, with no check here for null
    /// or empty text.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewSparqlQuery(string _query, FSharpSet<Vallavan.Graph.Sparql.SparqlResultsFormat> _accept, Reply<Vallavan.Graph.Sparql.SparqlResultsStream> _reply) {
        return new GraphServerServiceMessage.SparqlQuery(_query, _accept, _reply);
    }
    /// <summary>
    /// True only for tag 2; a receiver that sees this can cast to SparqlQuery and read query,
    /// accept and reply.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsSparqlQuery {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 2;
        }
    }
    /// <summary>
    /// Builds case 3 from six values in the order of FindNodes' field indices 0 to 5. Two of them
    /// are F# options: limit, where None leaves it unset and Some n supplies n, and
    /// readerStopToken, where None means no token was given. The reply is typed to carry a
    /// ChannelReader&lt;int&gt;, so the requester gets a reader to consume ints from as they are
    /// written, not a finished collection.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindNodes(int _originNode, Vallavan.License.FlowDirection _direction, CodeGraphDetail _detail, FSharpOption<int> _limit, Reply<ChannelReader<int>> _reply, FSharpOption<CancellationToken> _readerStopToken) {
        return new GraphServerServiceMessage.FindNodes(_originNode, _direction, _detail, _limit, _reply, _readerStopToken);
    }
    /// <summary>
    /// True only for tag 3; FindNodes shares the name originNode with cases 6, 11 and 12, but each
    /// stores it in its own class, so the cast must match the tag.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindNodes {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 3;
        }
    }
    /// <summary>
    /// Builds case 4. Unlike the other node queries its reply carries a whole FSharpSet&lt;int&gt;
    /// rather than a ChannelReader, yet it still takes an optional readerStopToken. The input ids
    /// are an FSharpSet too, so duplicates are gone before the message exists: ids gathered from 7,
    /// 2, 7 arrive as {2; 7}.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindMinimalNodes(FSharpSet<int> _nodeIds, Vallavan.License.FlowDirection _closureDirection, Reply<FSharpSet<int>> _reply, FSharpOption<CancellationToken> _readerStopToken) {
        return new GraphServerServiceMessage.FindMinimalNodes(_nodeIds, _closureDirection, _reply, _readerStopToken);
    }
    /// <summary>
    /// True only for tag 4; the Reply switch casts to FindMinimalNodes in its case 4 branch.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindMinimalNodes {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 4;
        }
    }
    /// <summary>
    /// Builds case 5. Input is a DataStream&lt;int&gt; rather than a fixed set and output is a
    /// ChannelReader&lt;GraphNodePath&gt;, so both the request data and the result are streams of
    /// values.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewContextualizeNodes(DataStream<int> _nodeStream, Reply<ChannelReader<GraphNodePath>> _reply, FSharpOption<CancellationToken> _readerStopToken) {
        return new GraphServerServiceMessage.ContextualizeNodes(_nodeStream, _reply, _readerStopToken);
    }
    /// <summary>
    /// True only for tag 5.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsContextualizeNodes {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 5;
        }
    }
    /// <summary>
    /// Builds case 6. It takes two int options, limit at field index 2 and maxDepth at index 3;
    /// both have the type FSharpOption&lt;int&gt;, so swapping the two arguments still compiles and
    /// would silently exchange their meanings. Results are typed as GraphSearchStep values read
    /// through a ChannelReader.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindGraphAsync(int _originNode, Vallavan.License.FlowDirection _direction, FSharpOption<int> _limit, FSharpOption<int> _maxDepth, Reply<ChannelReader<GraphSearchStep>> _reply, FSharpOption<CancellationToken> _readerStopToken) {
        return new GraphServerServiceMessage.FindGraphAsync(_originNode, _direction, _limit, _maxDepth, _reply, _readerStopToken);
    }
    /// <summary>
    /// True only for tag 6; FindGraphAsync differs from FindNodes by having maxDepth and no
    /// CodeGraphDetail.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindGraphAsync {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 6;
        }
    }
    /// <summary>
    /// Builds case 7 from one int and a reply typed to carry a FrozenDictionary from int keys to
    /// FrozenSet&lt;Insight&gt; values; both frozen collections are read-only once built, so a
    /// requester cannot add to them. Tag 8 instead takes an InsightQuery and gets a flat
    /// ImmutableArray, and tag 9 shares this reply type but takes a list of declarations. None of
    /// the three insight cases carries a readerStopToken.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindImmediateInsightsAsync(int _baseObject, Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) {
        return new GraphServerServiceMessage.FindImmediateInsightsAsync(_baseObject, _reply);
    }
    /// <summary>
    /// True only for tag 7.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindImmediateInsightsAsync {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 7;
        }
    }
    /// <summary>
    /// Builds case 8 from an InsightQuery and a reply typed to carry ImmutableArray&lt;Insight&gt;;
    /// unlike tags 7 and 9 the result has no int keys, just one array of insights.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindImmediateInsightsSingleAsync(InsightQuery _query, Reply<ImmutableArray<Insight>> _reply) {
        return new GraphServerServiceMessage.FindImmediateInsightsSingleAsync(_query, _reply);
    }
    /// <summary>
    /// True only for tag 8.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindImmediateInsightsSingleAsync {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 8;
        }
    }
    /// <summary>
    /// Builds case 9 from an FSharpList of (int, int) value tuples. Being a list rather than a set,
    /// it keeps the caller's order and any repeated pairs: [(1, 2); (1, 2)] stays two entries. The
    /// reply type is the same keyed frozen dictionary as tag 7.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindDeclarationInsightsAsync(FSharpList<System.ValueTuple<int, int>> _declarations, Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) {
        return new GraphServerServiceMessage.FindDeclarationInsightsAsync(_declarations, _reply);
    }
    /// <summary>
    /// True only for tag 9.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindDeclarationInsightsAsync {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 9;
        }
    }
    /// <summary>
    /// Builds case 10 from two node ids, a CodeGraphDetail, a reply and an optional token. fromNode
    /// is field 0 and toNode field 1, both int, so passing them in swapped order compiles. The
    /// reply type, a ChannelReader&lt;int&gt;, is shared with tags 3 and 11.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 10)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindShortestPathAsync(int _fromNode, int _toNode, CodeGraphDetail _detail, Reply<ChannelReader<int>> _reply, FSharpOption<CancellationToken> _readerStopToken) {
        return new GraphServerServiceMessage.FindShortestPathAsync(_fromNode, _toNode, _detail, _reply, _readerStopToken);
    }
    /// <summary>
    /// True only for tag 10.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindShortestPathAsync {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 10;
        }
    }
    /// <summary>
    /// Builds case 11 from a single origin id; like the other streaming cases it replies with a
    /// ChannelReader, here of ints, and takes an optional readerStopToken.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 11)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindCommitsAsync(int _originNode, Reply<ChannelReader<int>> _reply, FSharpOption<CancellationToken> _readerStopToken) {
        return new GraphServerServiceMessage.FindCommitsAsync(_originNode, _reply, _readerStopToken);
    }
    /// <summary>
    /// True only for tag 11.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindCommitsAsync {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 11;
        }
    }
    /// <summary>
    /// Builds case 12 from an origin id and an int table, replying with a ChannelReader of
    /// RimdingAnalysisResult values. Both inputs are int, so their order in the call matters and is
    /// not checked by the type system.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 12)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindRimdAsync(int _originNode, int _table, Reply<ChannelReader<RimdingAnalysisResult>> _reply, FSharpOption<CancellationToken> _readerStopToken) {
        return new GraphServerServiceMessage.FindRimdAsync(_originNode, _table, _reply, _readerStopToken);
    }
    /// <summary>
    /// True only for tag 12.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindRimdAsync {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 12;
        }
    }
    /// <summary>
    /// Builds case 13, the only case whose payload is just a reply and an optional token with no
    /// request data; results are typed as OnPremProcedureUsage values read from a ChannelReader.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 13)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static GraphServerServiceMessage NewFindOnPremProcedureUsages(Reply<ChannelReader<OnPremProcedureUsage>> _reply, FSharpOption<CancellationToken> _readerStopToken) {
        return new GraphServerServiceMessage.FindOnPremProcedureUsages(_reply, _readerStopToken);
    }
    /// <summary>
    /// True only for tag 13, the highest tag in use.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFindOnPremProcedureUsages {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this.Tag == 13;
        }
    }
    /// <summary>
    /// Public read of _tag. For the fourteen case classes shown the values run from 0 to 13; any
    /// switch over Tag must cover all of them or pick a default, as the Reply getter does by
    /// treating its default as Start.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get {
            return this._tag;
        }
    }
    /// <summary>
    /// Called by the DebuggerDisplay attributes on the base type and on every case class, so the
    /// debugger shows each message as F# structured text. It builds a printf function from the
    /// format "%+0.8A" through ExtraTopLevelOperators.PrintFormatToString and invokes it on this
    /// instance. SpecialName and the internal modifier keep it out of ordinary callers' view.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal object __DebugDisplay() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GraphServerServiceMessage, string>>(new PrintfFormat<FSharpFunc<GraphServerServiceMessage, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    /// <summary>
    /// Formats with "%+A", the same structured printing as the debug display but without the 0 flag
    /// and .8 precision used there, so logged text and debugger text can differ in layout. Each
    /// case inherits this override; none of the case classes shown defines its own.
    /// </summary>
    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GraphServerServiceMessage, string>>(new PrintfFormat<FSharpFunc<GraphServerServiceMessage, string>, Unit, string, string, GraphServerServiceMessage>("%+A")).Invoke(this);
    }
    /// <summary>
    /// IStructuralEquatable hashing: delegates to GraphServerMessageOps.GetMessageHashCode with the
    /// caller's comparer, this message and null, passing the comparer through unchanged.
    /// GetHashCode() below reaches this overload with the F# generic equality comparer.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if(this != null) {
            return GraphServerMessageOps.GetMessageHashCode(comp, this, null);
        }
        else {
            return 0;
        }
    }
    /// <summary>
    /// Sealed, so no case can replace hashing and every message hashes through the comparer
    /// overload with LanguagePrimitives.GenericEqualityComparer. It must stay consistent with
    /// Equals, because messages placed in hash sets or used as dictionary keys must hash alike
    /// whenever they compare equal.
    /// </summary>
    public sealed override int GetHashCode() {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Structural equality for IStructuralEquatable. Messages with different tags are unequal
    /// without any field being read: a Start (tag 0) and a Stop (tag 1) compare false even when
    /// they hold the same reply object. Only when the tags match does
    /// GraphServerMessageOps.MessagesEqualWithComparer decide, receiving the comparer unchanged; a
    /// null obj gives false.
    /// </summary>
    public bool Equals(GraphServerServiceMessage obj, System.Collections.IEqualityComparer comp) {
        if(this != null) {
            if(obj != null) {
                // Reads the raw _tag fields of both messages; Tag returns the same value, so
                // either form gives the same result.
                int thisTag = this._tag;
                int otherTag = obj._tag;
                if(thisTag == otherTag) {
                    return GraphServerMessageOps.MessagesEqualWithComparer(this, obj, comp, null);
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
        else {
            return obj == null;
        }
    }
    /// <summary>
    /// Object overload of the structural Equals: an obj that is not a GraphServerServiceMessage,
    /// null included, gives false through the as-cast; otherwise it forwards to the typed overload
    /// with the same comparer.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        GraphServerServiceMessage other = obj as GraphServerServiceMessage;
        if(other != null) {
            return this.Equals(other, comp);
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// Explicit IAgentMessage implementation, reachable only through an IAgentMessage reference. It
    /// selects the case's _reply by tag, casts it to IReply and wraps it in Some, so every message
    /// reports a reply and no path returns None. Each case stores its reply under the same name
    /// _reply but with a different generic type, which is why each branch first casts this to its
    /// own case class.
    /// </summary>
    FSharpOption<IReply> Vallavan.Basis.Agent.IAgentMessage.Reply {
        get {
            IReply reply;
            // Tags 1 to 13 have labels; tag 0 has none and falls to default. A new case class
            // needs a label here, or its instances would reach the Start cast in the default
            // branch and throw InvalidCastException.
            switch(this.Tag) {
                case 1: {
                    reply = (IReply)((GraphServerServiceMessage.Stop)this)._reply;
                    break;
                }
                case 2: {
                    reply = (IReply)((GraphServerServiceMessage.SparqlQuery)this)._reply;
                    break;
                }
                case 3: {
                    reply = (IReply)((GraphServerServiceMessage.FindNodes)this)._reply;
                    break;
                }
                case 4: {
                    reply = (IReply)((GraphServerServiceMessage.FindMinimalNodes)this)._reply;
                    break;
                }
                case 5: {
                    reply = (IReply)((GraphServerServiceMessage.ContextualizeNodes)this)._reply;
                    break;
                }
                case 6: {
                    reply = (IReply)((GraphServerServiceMessage.FindGraphAsync)this)._reply;
                    break;
                }
                case 7: {
                    reply = (IReply)((GraphServerServiceMessage.FindImmediateInsightsAsync)this)._reply;
                    break;
                }
                case 8: {
                    reply = (IReply)((GraphServerServiceMessage.FindImmediateInsightsSingleAsync)this)._reply;
                    break;
                }
                case 9: {
                    reply = (IReply)((GraphServerServiceMessage.FindDeclarationInsightsAsync)this)._reply;
                    break;
                }
                case 10: {
                    reply = (IReply)((GraphServerServiceMessage.FindShortestPathAsync)this)._reply;
                    break;
                }
                case 11: {
                    reply = (IReply)((GraphServerServiceMessage.FindCommitsAsync)this)._reply;
                    break;
                }
                case 12: {
                    reply = (IReply)((GraphServerServiceMessage.FindRimdAsync)this)._reply;
                    break;
                }
                case 13: {
                    reply = (IReply)((GraphServerServiceMessage.FindOnPremProcedureUsages)this)._reply;
                    break;
                }
                // Handles tag 0. Example: NewStart(d, p, r) builds a Start whose base tag is 0, so
                // no numbered label matches and this branch returns r as the IReply.
                default: {
                    reply = (IReply)((GraphServerServiceMessage.Start)this)._reply;
                    break;
                }
            }
            // Wraps the chosen reply in Some on every path; the switch assigns reply in every
            // branch, so it is never left unset here.
            return FSharpOption<IReply>.Some(reply);
        }
    }
    /// <summary>
    /// Typed IEquatable equality, the overload that EqualityComparer&lt;T&gt;.Default and so
    /// generic collections call. It follows the same tag rule as the comparer overload, but field
    /// comparison goes to GraphServerMessageOps.MessagesEqual, which receives no comparer, only the
    /// two messages and null.
    /// </summary>
    public bool Equals(GraphServerServiceMessage obj) {
        if(this != null) {
            if(obj != null) {
                int thisTag = this._tag;
                int otherTag = obj._tag;
                // Tags match, so both messages are the same case class and the field-by-field
                // comparison can treat them alike.
                if(thisTag == otherTag) {
                    return GraphServerMessageOps.MessagesEqual(this, obj, null);
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
        else {
            return obj == null;
        }
    }
    /// <summary>
    /// Sealed object override; a non-message or null argument gives false, otherwise the typed
    /// Equals decides. Sealing keeps every case on the same tag-first rule.
    /// </summary>
    public sealed override bool Equals(object obj) {
        GraphServerServiceMessage other = obj as GraphServerServiceMessage;
        if(other != null) {
            return this.Equals(other);
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// Case 0. Payload is a CodeGraphDetail, a progress sink for CodeGraphStartProgressInfo and a
    /// Reply&lt;Unit&gt;; its debugger view is StartDebugView. The class is public but its
    /// constructor is internal, so code outside this assembly gets instances only through NewStart.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.StartDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class Start : GraphServerServiceMessage {
        /// <summary>
        /// Field index 0 of case 0; read by the detail property and by StartDebugView.detail.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly CodeGraphDetail _detail;
        /// <summary>
        /// Holds the sink only; nothing in this type calls Report on it, so progress values come
        /// from whatever code handles the message.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly System.IProgress<CodeGraphStartProgressInfo> _progress;
        /// <summary>
        /// The object the IAgentMessage.Reply getter returns for tag 0, through the default branch
        /// of its switch.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<Unit> _reply;
        /// <summary>
        /// Chains to base(0) before storing the fields; 0 must agree with UnionCase 0 on NewStart
        /// and with the default branch of the Reply switch. Like every case constructor here it is
        /// internal and keeps the base type's members for the trimmer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal Start(CodeGraphDetail _detail, System.IProgress<CodeGraphStartProgressInfo> _progress, Reply<Unit> _reply) : 
                base(0) {
            this._detail = _detail;
            this._progress = _progress;
            this._reply = _reply;
        }
        /// <summary>
        /// Field(0, 0) marks this as field 0 of case 0. Each case property is named as the factory
        /// parameter without its leading underscore, and its Field index follows the parameter
        /// order.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CodeGraphDetail detail {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._detail;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public System.IProgress<CodeGraphStartProgressInfo> progress {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._progress;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<Unit> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
    }
    /// <summary>
    /// Case 1: a progress sink typed IProgress&lt;ProgressInfo&gt;, not Start's
    /// CodeGraphStartProgressInfo, and a Reply&lt;Unit&gt;; no detail is carried.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.StopDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class Stop : GraphServerServiceMessage {
        /// <summary>
        /// Field index 0 of case 1; ProgressInfo differs from the type Start's sink reports, so
        /// handlers of the two cases cannot share one sink instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly System.IProgress<ProgressInfo> _progress;
        /// <summary>
        /// Returned as IReply by the case 1 branch of the Reply switch.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<Unit> _reply;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal Stop(System.IProgress<ProgressInfo> _progress, Reply<Unit> _reply) : 
                base(1) {
            this._progress = _progress;
            this._reply = _reply;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public System.IProgress<ProgressInfo> progress {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._progress;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<Unit> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
    }
    /// <summary>
    /// Case 2: the query text, the accepted result formats and a reply typed to carry a
    /// SparqlResultsStream.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.SparqlQueryDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class SparqlQuery : GraphServerServiceMessage {
        /// <summary>
        /// The raw string passed to NewSparqlQuery; nothing in this type parses or checks it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string _query;
        /// <summary>
        /// An immutable FSharpSet, so the accepted formats cannot change after the message is
        /// built; the type also allows an empty set.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpSet<Vallavan.Graph.Sparql.SparqlResultsFormat> _accept;
        /// <summary>
        /// Returned by the case 2 branch of the Reply switch.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<Vallavan.Graph.Sparql.SparqlResultsStream> _reply;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SparqlQuery(string _query, FSharpSet<Vallavan.Graph.Sparql.SparqlResultsFormat> _accept, Reply<Vallavan.Graph.Sparql.SparqlResultsStream> _reply) : 
                base(2) {
            this._query = _query;
            this._accept = _accept;
            this._reply = _reply;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string query {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._query;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpSet<Vallavan.Graph.Sparql.SparqlResultsFormat> accept {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._accept;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<Vallavan.Graph.Sparql.SparqlResultsStream> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
    }
    /// <summary>
    /// Case 3, one of the two six-field cases along with FindGraphAsync. It holds an origin id, a
    /// direction, a CodeGraphDetail, an optional limit, a reply carrying a ChannelReader&lt;int&gt;
    /// and an optional token.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindNodesDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindNodes : GraphServerServiceMessage {
        /// <summary>
        /// Field index 0; the same name appears on tags 6, 11 and 12, each as its own field of its
        /// own class.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _originNode;
        /// <summary>
        /// Uses Vallavan.License.FlowDirection, the type FindGraphAsync uses for direction and
        /// FindMinimalNodes for closureDirection.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Vallavan.License.FlowDirection _direction;
        /// <summary>
        /// The same CodeGraphDetail type that Start and FindShortestPathAsync carry.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly CodeGraphDetail _detail;
        /// <summary>
        /// None when the caller gave no limit, Some n otherwise; this type does not check n, so
        /// Some 0 or a negative value is stored as given.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<int> _limit;
        /// <summary>
        /// Carries a ChannelReader&lt;int&gt;, so results are read one int at a time as the writing
        /// side produces them rather than arriving as one collection.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<ChannelReader<int>> _reply;
        /// <summary>
        /// An optional CancellationToken; None means no token was supplied, and Some of a default
        /// CancellationToken is a different value from None.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<CancellationToken> _readerStopToken;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindNodes(int _originNode, Vallavan.License.FlowDirection _direction, CodeGraphDetail _detail, FSharpOption<int> _limit, Reply<ChannelReader<int>> _reply, FSharpOption<CancellationToken> _readerStopToken) : 
                base(3) {
            this._originNode = _originNode;
            this._direction = _direction;
            this._detail = _detail;
            this._limit = _limit;
            this._reply = _reply;
            this._readerStopToken = _readerStopToken;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int originNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._originNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Vallavan.License.FlowDirection direction {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._direction;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CodeGraphDetail detail {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._detail;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<int> limit {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._limit;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 4)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<int>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 5)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Case 4: a set of node ids, a closure direction, a reply that carries a whole
    /// FSharpSet&lt;int&gt;, and an optional token.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindMinimalNodesDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindMinimalNodes : GraphServerServiceMessage {
        /// <summary>
        /// An immutable FSharpSet of ids; an empty set is a valid value and is stored as given.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpSet<int> _nodeIds;
        /// <summary>
        /// FlowDirection under the name closureDirection, at field index 1.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Vallavan.License.FlowDirection _closureDirection;
        /// <summary>
        /// Carries a whole FSharpSet&lt;int&gt;, so the result arrives at once, unlike the
        /// ChannelReader replies of tags 3, 5, 6 and 10 to 13.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<FSharpSet<int>> _reply;
        /// <summary>
        /// Optional token, as on the streaming cases, even though this case replies with a set
        /// rather than a reader.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<CancellationToken> _readerStopToken;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindMinimalNodes(FSharpSet<int> _nodeIds, Vallavan.License.FlowDirection _closureDirection, Reply<FSharpSet<int>> _reply, FSharpOption<CancellationToken> _readerStopToken) : 
                base(4) {
            this._nodeIds = _nodeIds;
            this._closureDirection = _closureDirection;
            this._reply = _reply;
            this._readerStopToken = _readerStopToken;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpSet<int> nodeIds {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._nodeIds;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Vallavan.License.FlowDirection closureDirection {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._closureDirection;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<FSharpSet<int>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Case 5: a DataStream&lt;int&gt; in and a ChannelReader&lt;GraphNodePath&gt; out, with an
    /// optional token.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.ContextualizeNodesDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class ContextualizeNodes : GraphServerServiceMessage {
        /// <summary>
        /// Holds a reference to the input DataStream&lt;int&gt;; the message itself never reads
        /// from it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly DataStream<int> _nodeStream;
        /// <summary>
        /// Carries a ChannelReader&lt;GraphNodePath&gt;, the only case whose stream elements are
        /// GraphNodePath.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<ChannelReader<GraphNodePath>> _reply;
        /// <summary>
        /// Optional token at field index 2.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<CancellationToken> _readerStopToken;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ContextualizeNodes(DataStream<int> _nodeStream, Reply<ChannelReader<GraphNodePath>> _reply, FSharpOption<CancellationToken> _readerStopToken) : 
                base(5) {
            this._nodeStream = _nodeStream;
            this._reply = _reply;
            this._readerStopToken = _readerStopToken;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DataStream<int> nodeStream {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._nodeStream;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<GraphNodePath>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Case 6. Unlike FindNodes it has no CodeGraphDetail but adds maxDepth, and it streams
    /// GraphSearchStep values instead of plain ints.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindGraphAsyncDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindGraphAsync : GraphServerServiceMessage {
        /// <summary>
        /// Origin id at field index 0, the same position as on FindNodes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _originNode;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Vallavan.License.FlowDirection _direction;
        /// <summary>
        /// Optional limit at field index 2; None leaves it unset and Some n is stored without a
        /// range check.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<int> _limit;
        /// <summary>
        /// Optional depth bound at field index 3, directly after limit and of the same type.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<int> _maxDepth;
        /// <summary>
        /// Carries a ChannelReader&lt;GraphSearchStep&gt;.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<ChannelReader<GraphSearchStep>> _reply;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<CancellationToken> _readerStopToken;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindGraphAsync(int _originNode, Vallavan.License.FlowDirection _direction, FSharpOption<int> _limit, FSharpOption<int> _maxDepth, Reply<ChannelReader<GraphSearchStep>> _reply, FSharpOption<CancellationToken> _readerStopToken) : 
                base(6) {
            this._originNode = _originNode;
            this._direction = _direction;
            this._limit = _limit;
            this._maxDepth = _maxDepth;
            this._reply = _reply;
            this._readerStopToken = _readerStopToken;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int originNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._originNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Vallavan.License.FlowDirection direction {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._direction;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<int> limit {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._limit;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<int> maxDepth {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._maxDepth;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 4)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<GraphSearchStep>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 5)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Case 7, one of three insight cases (tags 7, 8 and 9); it carries no cancellation token.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindImmediateInsightsAsyncDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindImmediateInsightsAsync : GraphServerServiceMessage {
        /// <summary>
        /// The single int input of case 7, at field index 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _baseObject;
        /// <summary>
        /// Carries a FrozenDictionary from int to FrozenSet&lt;Insight&gt;, the same reply type as
        /// tag 9.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindImmediateInsightsAsync(int _baseObject, Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) : 
                base(7) {
            this._baseObject = _baseObject;
            this._reply = _reply;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int baseObject {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._baseObject;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
    }
    /// <summary>
    /// Case 8: one InsightQuery in, one ImmutableArray&lt;Insight&gt; out.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindImmediateInsightsSingleAsyncDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindImmediateInsightsSingleAsync : GraphServerServiceMessage {
        /// <summary>
        /// An InsightQuery; SparqlQuery also has a field named _query, but of type string, and the
        /// two belong to different classes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly InsightQuery _query;
        /// <summary>
        /// Carries an ImmutableArray&lt;Insight&gt;, a flat result with no keys.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<ImmutableArray<Insight>> _reply;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindImmediateInsightsSingleAsync(InsightQuery _query, Reply<ImmutableArray<Insight>> _reply) : 
                base(8) {
            this._query = _query;
            this._reply = _reply;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public InsightQuery query {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._query;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ImmutableArray<Insight>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
    }
    /// <summary>
    /// Case 9: a list of (int, int) pairs in and a keyed frozen dictionary of insights out.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindDeclarationInsightsAsyncDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindDeclarationInsightsAsync : GraphServerServiceMessage {
        /// <summary>
        /// An FSharpList of value tuples, so order and duplicates are kept as the caller gave them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpList<System.ValueTuple<int, int>> _declarations;
        /// <summary>
        /// Same reply type as case 7, so the two cases' results can be handled by the same code.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindDeclarationInsightsAsync(FSharpList<System.ValueTuple<int, int>> _declarations, Reply<FrozenDictionary<int, FrozenSet<Insight>>> _reply) : 
                base(9) {
            this._declarations = _declarations;
            this._reply = _reply;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpList<System.ValueTuple<int, int>> declarations {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._declarations;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
    }
    /// <summary>
    /// Case 10: two node ids, a CodeGraphDetail, a reply carrying a ChannelReader&lt;int&gt; and an
    /// optional token.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindShortestPathAsyncDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindShortestPathAsync : GraphServerServiceMessage {
        /// <summary>
        /// Start id at field index 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _fromNode;
        /// <summary>
        /// End id at field index 1; being the same type as fromNode, a swapped pair is not caught
        /// by the compiler.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _toNode;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly CodeGraphDetail _detail;
        /// <summary>
        /// Carries a ChannelReader&lt;int&gt;, the same reply type as cases 3 and 11.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<ChannelReader<int>> _reply;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<CancellationToken> _readerStopToken;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindShortestPathAsync(int _fromNode, int _toNode, CodeGraphDetail _detail, Reply<ChannelReader<int>> _reply, FSharpOption<CancellationToken> _readerStopToken) : 
                base(10) {
            this._fromNode = _fromNode;
            this._toNode = _toNode;
            this._detail = _detail;
            this._reply = _reply;
            this._readerStopToken = _readerStopToken;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int fromNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._fromNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int toNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._toNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CodeGraphDetail detail {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._detail;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<int>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 4)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Case 11: an origin id, a reply carrying a ChannelReader&lt;int&gt; and an optional token.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindCommitsAsyncDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindCommitsAsync : GraphServerServiceMessage {
        /// <summary>
        /// Origin id at field index 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _originNode;
        /// <summary>
        /// Returned by the case 11 branch of the Reply switch.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<ChannelReader<int>> _reply;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<CancellationToken> _readerStopToken;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindCommitsAsync(int _originNode, Reply<ChannelReader<int>> _reply, FSharpOption<CancellationToken> _readerStopToken) : 
                base(11) {
            this._originNode = _originNode;
            this._reply = _reply;
            this._readerStopToken = _readerStopToken;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int originNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._originNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<int>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Case 12: an origin id, an int table, a reply carrying a
    /// ChannelReader&lt;RimdingAnalysisResult&gt; and an optional token.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindRimdAsyncDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindRimdAsync : GraphServerServiceMessage {
        /// <summary>
        /// Origin id at field index 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _originNode;
        /// <summary>
        /// An int at field index 1, stored without any check.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _table;
        /// <summary>
        /// Carries a ChannelReader of RimdingAnalysisResult values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<ChannelReader<RimdingAnalysisResult>> _reply;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<CancellationToken> _readerStopToken;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindRimdAsync(int _originNode, int _table, Reply<ChannelReader<RimdingAnalysisResult>> _reply, FSharpOption<CancellationToken> _readerStopToken) : 
                base(12) {
            this._originNode = _originNode;
            this._table = _table;
            this._reply = _reply;
            this._readerStopToken = _readerStopToken;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int originNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._originNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int table {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._table;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<RimdingAnalysisResult>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Case 13: only a reply carrying a ChannelReader&lt;OnPremProcedureUsage&gt; and an optional
    /// token, with no request data.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(GraphServerServiceMessage.FindOnPremProcedureUsagesDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class FindOnPremProcedureUsages : GraphServerServiceMessage {
        /// <summary>
        /// Field index 0 of case 13, since no input precedes it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly Reply<ChannelReader<OnPremProcedureUsage>> _reply;
        /// <summary>
        /// Optional token at field index 1.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<CancellationToken> _readerStopToken;
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FindOnPremProcedureUsages(Reply<ChannelReader<OnPremProcedureUsage>> _reply, FSharpOption<CancellationToken> _readerStopToken) : 
                base(13) {
            this._reply = _reply;
            this._readerStopToken = _readerStopToken;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<OnPremProcedureUsage>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._readerStopToken;
            }
        }
    }
    /// <summary>
    /// The debugger builds this in place of a Start, as named by the DebuggerTypeProxy attribute on
    /// Start. It keeps the message in _obj and exposes each payload field as a property, reading
    /// the internal fields directly rather than through Start's properties. The property names and
    /// Field mappings match Start's, so the expanded view lists detail, progress and reply.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class StartDebugView {
        /// <summary>
        /// Hidden from the browse view so only the payload properties appear when the proxy is
        /// expanded.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.Start _obj;
        /// <summary>
        /// Receives the Start being inspected and only stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public StartDebugView(GraphServerServiceMessage.Start obj) {
            this._obj = obj;
        }
        /// <summary>
        /// Field(0, 0) repeats the mapping on Start.detail; the two must stay in step if fields are
        /// reordered.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CodeGraphDetail detail {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._detail;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public System.IProgress<CodeGraphStartProgressInfo> progress {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._progress;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<Unit> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for Stop, exposing progress and reply from the stored message.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class StopDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.Stop _obj;
        /// <summary>
        /// Receives the Stop being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public StopDebugView(GraphServerServiceMessage.Stop obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public System.IProgress<ProgressInfo> progress {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._progress;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<Unit> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for SparqlQuery, exposing query, accept and reply.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class SparqlQueryDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.SparqlQuery _obj;
        /// <summary>
        /// Receives the SparqlQuery being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SparqlQueryDebugView(GraphServerServiceMessage.SparqlQuery obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string query {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._query;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpSet<Vallavan.Graph.Sparql.SparqlResultsFormat> accept {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._accept;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<Vallavan.Graph.Sparql.SparqlResultsStream> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindNodes, exposing all six fields under the same names and Field indices
    /// as the case.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindNodesDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindNodes _obj;
        /// <summary>
        /// Receives the FindNodes being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindNodesDebugView(GraphServerServiceMessage.FindNodes obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int originNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._originNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Vallavan.License.FlowDirection direction {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._direction;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CodeGraphDetail detail {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._detail;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<int> limit {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._limit;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 4)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<int>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 5)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindMinimalNodes, exposing its four fields.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindMinimalNodesDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindMinimalNodes _obj;
        /// <summary>
        /// Receives the FindMinimalNodes being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindMinimalNodesDebugView(GraphServerServiceMessage.FindMinimalNodes obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpSet<int> nodeIds {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._nodeIds;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Vallavan.License.FlowDirection closureDirection {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._closureDirection;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<FSharpSet<int>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for ContextualizeNodes; the stream and reader are shown as references,
    /// without reading them.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class ContextualizeNodesDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.ContextualizeNodes _obj;
        /// <summary>
        /// Receives the ContextualizeNodes being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ContextualizeNodesDebugView(GraphServerServiceMessage.ContextualizeNodes obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DataStream<int> nodeStream {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._nodeStream;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<GraphNodePath>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindGraphAsync, exposing its six fields including limit and maxDepth.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindGraphAsyncDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindGraphAsync _obj;
        /// <summary>
        /// Receives the FindGraphAsync being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindGraphAsyncDebugView(GraphServerServiceMessage.FindGraphAsync obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int originNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._originNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Vallavan.License.FlowDirection direction {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._direction;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<int> limit {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._limit;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<int> maxDepth {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._maxDepth;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 4)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<GraphSearchStep>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 5)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindImmediateInsightsAsync, exposing baseObject and reply.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindImmediateInsightsAsyncDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindImmediateInsightsAsync _obj;
        /// <summary>
        /// Receives the FindImmediateInsightsAsync being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindImmediateInsightsAsyncDebugView(GraphServerServiceMessage.FindImmediateInsightsAsync obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int baseObject {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._baseObject;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindImmediateInsightsSingleAsync, exposing query and reply.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindImmediateInsightsSingleAsyncDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindImmediateInsightsSingleAsync _obj;
        /// <summary>
        /// Receives the FindImmediateInsightsSingleAsync being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindImmediateInsightsSingleAsyncDebugView(GraphServerServiceMessage.FindImmediateInsightsSingleAsync obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public InsightQuery query {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._query;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ImmutableArray<Insight>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindDeclarationInsightsAsync, exposing declarations and reply.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindDeclarationInsightsAsyncDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindDeclarationInsightsAsync _obj;
        /// <summary>
        /// Receives the FindDeclarationInsightsAsync being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindDeclarationInsightsAsyncDebugView(GraphServerServiceMessage.FindDeclarationInsightsAsync obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpList<System.ValueTuple<int, int>> declarations {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._declarations;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindShortestPathAsync, exposing its five fields.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindShortestPathAsyncDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindShortestPathAsync _obj;
        /// <summary>
        /// Receives the FindShortestPathAsync being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindShortestPathAsyncDebugView(GraphServerServiceMessage.FindShortestPathAsync obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int fromNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._fromNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int toNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._toNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CodeGraphDetail detail {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._detail;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<int>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 4)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindCommitsAsync, exposing originNode, reply and readerStopToken.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindCommitsAsyncDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindCommitsAsync _obj;
        /// <summary>
        /// Receives the FindCommitsAsync being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindCommitsAsyncDebugView(GraphServerServiceMessage.FindCommitsAsync obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int originNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._originNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<int>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindRimdAsync, exposing originNode, table, reply and readerStopToken.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindRimdAsyncDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindRimdAsync _obj;
        /// <summary>
        /// Receives the FindRimdAsync being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindRimdAsyncDebugView(GraphServerServiceMessage.FindRimdAsync obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int originNode {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._originNode;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int table {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._table;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 2)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<RimdingAnalysisResult>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 3)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._readerStopToken;
            }
        }
    }
    /// <summary>
    /// Debugger proxy for FindOnPremProcedureUsages, exposing only reply and readerStopToken since
    /// the case holds nothing else.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FindOnPremProcedureUsagesDebugView {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal GraphServerServiceMessage.FindOnPremProcedureUsages _obj;
        /// <summary>
        /// Receives the FindOnPremProcedureUsages being inspected and stores it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphServerServiceMessage))]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FindOnPremProcedureUsagesDebugView(GraphServerServiceMessage.FindOnPremProcedureUsages obj) {
            this._obj = obj;
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 0)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Reply<ChannelReader<OnPremProcedureUsage>> reply {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._reply;
            }
        }
        /// <summary>
        /// Field(13, 1), the last field mapping of the highest case; a new case would take tag 14
        /// and its own proxy class.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 1)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FSharpOption<CancellationToken> readerStopToken {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return this._obj._readerStopToken;
            }
        }
    }
}
}
