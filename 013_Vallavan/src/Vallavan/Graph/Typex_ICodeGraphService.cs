/*
 * Extension methods over ICodeGraphService that read per-symbol error records from the graph
 * index, map navigation keys to node ids, and build F# async workflows that turn node ids into a
 * forest of contextual graph paths. Declaration lookup runs as a chain: node id, then a
 * NodeContext built from ContextualizeNodesAsync and toForest, then a semantic reference, then a
 * declaration reference. FindFlowsAsync wraps FindFlowsBody in a traced span; the body accepts an
 * in-memory block of ids or a channel stream, caps the ids by an optional limit and reports the
 * uncapped total. Each public async member is wrapped in Builder.Delay, so no work starts until
 * the returned FSharpAsync runs.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Text.Json;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;

namespace Vallavan.Graph
{
    [AutoOpen]
    public static partial class Typex_ICodeGraphService
    {
        /// <summary>
        /// Expression-bodied, so the options are read from the global code graph service on every
        /// access rather than captured once.
        /// </summary>
        internal static JsonSerializerOptions defaultJsonSerializerOptions =>
            Globals.CodeGraphServices.ICodeGraphService.JsonOptions;

        /// <summary>
        /// The async workflows below are composed by hand through this builder's Delay, Bind, Using
        /// and Return instead of through computation expression syntax.
        /// </summary>
        private static FSharpAsyncBuilder Builder => ExtraTopLevelOperators.DefaultAsyncBuilder;

        /// <summary>
        /// Converts a C# delegate into an F# function value so it can be passed to the builder
        /// methods.
        /// </summary>
        private static FSharpFunc<T, TResult> Fn<T, TResult>(Func<T, TResult> f) =>
            FSharpFunc<T, TResult>.FromConverter(x => f(x));

        /// <summary>
        /// Returns F# None, which is null, when the service has no graph index yet or no syntax
        /// error is recorded for the symbol.
        /// </summary>
        public static FSharpOption<Exception> TryGetSymbolFault(this ICodeGraphService @this, int symbol)
        {
            var graphIndex = @this.GraphIndex;
            if (graphIndex == null)
                return null;
            if (graphIndex.Value.ObjectSyntaxErrors.TryGetValue(symbol, out var error))
                return FSharpOption<Exception>.Some(error);
            return null;
        }

        /// <summary>
        /// Same lookup as TryGetSymbolFault, but against the semantic error table.
        /// </summary>
        public static FSharpOption<Exception> TryGetSymbolDiagnostic(this ICodeGraphService @this, int symbol)
        {
            var graphIndex = @this.GraphIndex;
            if (graphIndex == null)
                return null;
            if (graphIndex.Value.ObjectSemanticErrors.TryGetValue(symbol, out var error))
                return FSharpOption<Exception>.Some(error);
            return null;
        }

        /// <summary>
        /// The key's object reference must resolve to a context-free object symbol in the symbol
        /// index; otherwise the result is ValueNone and the overload taking a symbol and local key
        /// is never reached.
        /// </summary>
        public static FSharpValueOption<int> ResolveNavigationSymbol(
            this ICodeGraphService @this,
            NavigationKey key,
            WorkspaceSymbolIndex symbols)
        {
            var objectSymbol = symbols.TryContextFreeObjectSymbol(key.ObjectReference);
            if (!objectSymbol.IsValueSome)
                return FSharpValueOption<int>.ValueNone;
            return ResolveNavigationSymbol(@this, objectSymbol.Item, key.LocalKey);
        }

        /// <summary>
        /// Contextualizes a one-element block holding nodeId, collects the resulting paths into an
        /// array, folds them into a forest and anchors a NodeContext on nodeId.
        /// </summary>
        public static FSharpAsync<NodeContext> GetNodeContextAsync(this ICodeGraphService @this, int nodeId) =>
            Builder.Delay(Fn((Unit unitVar) =>
                Builder.Bind(FSharpAsync.CancellationToken, Fn((CancellationToken cancellationToken) =>
                {
                    // The token comes from the running async workflow, so cancelling the workflow
                    // also reaches the contextualization stream.
                    var results =
                        Vallavan.Basis.ChannelReader.toBlockAsync<GraphNodePath>(
                            @this.ContextualizeNodesAsync(
                                DataStream<int>.NewBlock(ImmutableArray.Create(nodeId)),
                                FSharpOption<CancellationToken>.Some(cancellationToken)));

                    return Builder.Bind(results, Fn((ImmutableArray<GraphNodePath> ctxNodePaths) =>
                    {
                        var forest = GraphNodePaths.toForest(ctxNodePaths);
                        return Builder.Return(NodeContext.FromForest(nodeId, forest));
                    }));
                }))));

        /// <summary>
        /// Builds the node's context first, then asks that context for the semantic reference.
        /// </summary>
        public static FSharpAsync<FSharpOption<SemanticReference>> TrySemanticReferenceAsync(
            this ICodeGraphService @this,
            int nodeId,
            WorkspaceSymbolIndex symbols) =>
            Builder.Delay(Fn((Unit unitVar) =>
                Builder.Bind(
                    GetNodeContextAsync(@this, nodeId),
                    Fn((NodeContext ctx) => ctx.TrySemanticReferenceAsync(symbols)))));

        /// <summary>
        /// A missing semantic reference short-circuits to None; otherwise the conversion to a
        /// declaration reference runs synchronously inside Return.
        /// </summary>
        public static FSharpAsync<FSharpOption<DeclarationReference>> GetDeclarationReferenceAsync(
            this ICodeGraphService @this,
            int nodeId,
            WorkspaceSymbolIndex symbols) =>
            Builder.Delay(Fn((Unit unitVar) =>
                Builder.Bind(
                    TrySemanticReferenceAsync(@this, nodeId, symbols),
                    Fn((FSharpOption<SemanticReference> semanticReference) =>
                        semanticReference == null
                            ? Builder.Return<FSharpOption<DeclarationReference>>(null)
                            : Builder.Return(semanticReference.Value.TryDeclarationReference(symbols))))));

        /// <summary>
        /// When the key resolves to no node id, this returns None without querying the graph.
        /// </summary>
        public static FSharpAsync<FSharpOption<DeclarationReference>> GetDeclarationReferenceAsync(
            this ICodeGraphService @this,
            NavigationKey key,
            WorkspaceSymbolIndex symbols) =>
            Builder.Delay(Fn((Unit unitVar) =>
            {
                var nodeId = ResolveNavigationSymbol(@this, key, symbols);
                if (nodeId.IsValueSome)
                    return GetDeclarationReferenceAsync(@this, nodeId.Item, symbols);
                return Builder.Return<FSharpOption<DeclarationReference>>(null);
            }));

        /// <summary>
        /// Opens an info-level span tagged with the service id; the node count is tagged only for
        /// block input, because a channel's length is unknown in advance. Using disposes the span
        /// once the body's workflow completes.
        /// </summary>
        public static FSharpAsync<FindFlowsResultSet> FindFlowsAsync(
            this ICodeGraphService @this,
            DataStream<int> idStream,
            [OptionalArgument] FSharpOption<int> limit) =>
            Builder.Delay(Fn((Unit unitVar) =>
                Builder.Using(
                    Tracers.atrace(nameof(Typex_ICodeGraphService)).Info("ToFindFlowsResultSetAsync"),
                    Fn((Activity span) =>
                    {
                        span.Set("service.id", @this.Id);

                        if (idStream.IsBlock)
                            span.Set("node_count", idStream._block.Length);

                        return FindFlowsBody(@this, idStream, limit);
                    }))));

        private static FSharpAsync<FindFlowsResultSet> FindFlowsBody(
            ICodeGraphService @this,
            DataStream<int> idStream,
            FSharpOption<int> limit)
        {
            // Block input: with 10 ids and a limit of 3, count is 3, the first 3 ids are
            // contextualized and the unlimited total of 10 is still reported. Math.Min keeps the
            // slice in range when the limit exceeds the length, and no cancellation token is
            // passed on this path.
            if (idStream.IsBlock)
            {
                var ids = idStream._block;
                var unlimitedTotal = ids.Length;
                var count = limit != null ? Math.Min(limit.Value, unlimitedTotal) : unlimitedTotal;
                var flowNodeIds = ids.Slice(0, count);

                // context the graph nodes into a forest to find their contextual paths in the graph
                var contextPaths =
                    Vallavan.Basis.ChannelReader.toBlockAsync<GraphNodePath>(
                        @this.ContextualizeNodesAsync(DataStream<int>.NewBlock(flowNodeIds), null));

                return Builder.Bind(contextPaths, Fn((ImmutableArray<GraphNodePath> paths) =>
                    Builder.Return(new FindFlowsResultSet(GraphNodePaths.toForest(paths), flowNodeIds, unlimitedTotal))));
            }

            // Channel input: the source ids are copied into a new unbounded channel through an
            // identity mapping, with the limit passed along to the transfer.
            var originalFindFlowsStream = idStream._reader;
            var resultChannel = System.Threading.Channels.Channel.CreateUnbounded<int>();

            var transfer =
                Vallavan.Basis.Channel.transferAsync<int, int>(
                    originalFindFlowsStream,
                    resultChannel.Writer,
                    Fn((int id) => FSharpOption<int>.Some(id)),
                    limit);

            // Starting the transfer as a child lets it feed the channel while
            // ContextualizeNodesAsync reads from the other end, instead of running first.
            return Builder.Bind(
                FSharpAsync.StartChild(transfer, null),
                Fn((FSharpAsync<Vallavan.Basis.Channel.TranferMetrics> transferAsync) =>
                {
                    // context the graph nodes into a forest to find their contextual paths in the graph
                    var dataStream = DataStream<int>.NewChannel(resultChannel.Reader);
                    var contextPaths =
                        Vallavan.Basis.ChannelReader.toBlockAsync<GraphNodePath>(
                            @this.ContextualizeNodesAsync(dataStream, null));

                    return Builder.Bind(contextPaths, Fn((ImmutableArray<GraphNodePath> paths) =>
                    {
                        var forest = GraphNodePaths.toForest(paths);
                        // The child's metrics are awaited only after the paths are collected;
                        // their Total becomes the reported total, and the forest's node keys stand
                        // in for the flow ids.
                        return Builder.Bind(transferAsync, Fn((Vallavan.Basis.Channel.TranferMetrics transferMetrics) =>
                            Builder.Return(new FindFlowsResultSet(forest, forest.Nodes.Keys, transferMetrics.Total))));
                    }));
                }));
        }

        /// <summary>
        /// Maps a global declaration reference to its graph node id. matchValue must be Some,
        /// because an F# None is null and reading its Value would throw.
        /// </summary>
        internal static FSharpValueOption<int> TryDeclarationNodeLookup(
            WorkspaceSymbolIndex symbols,
            DeclarationReference globalDeclRef,
            FSharpOption<WorkspaceCodeGraphIndex> matchValue,
            Unit unitVar)
        {
            var index = matchValue.Value;

            // Built-in functions of data types are found in two steps, first by type id and then
            // by function name; a miss at either step gives ValueNone.
            if (globalDeclRef is DeclarationReference.DataTypeBuiltInFunctionDeclarationReference builtInReferenceInfo)
            {
                var builtIn = builtInReferenceInfo.Item2;
                var typeId = builtInReferenceInfo.Item1.TypeId;
                if (!index.BuiltInDeclarations.TryGetValue(typeId, out var builtInDecl))
                    return FSharpValueOption<int>.ValueNone;
                if (builtInDecl.TryGetValue(builtIn.Name, out var nodeId))
                    return FSharpValueOption<int>.NewValueSome(nodeId);
                return FSharpValueOption<int>.ValueNone;
            }

            // Every other reference needs an object reference whose context-free qualified name
            // resolves; if either is missing, the result is ValueNone.
            var objectRef = globalDeclRef.TryObjectRef;
            if (objectRef == null)
                return FSharpValueOption<int>.ValueNone;

            var qualifiedName = symbols.TryContextFreeObjectSymbol(objectRef.Value);
            if (!qualifiedName.IsValueSome)
                return FSharpValueOption<int>.ValueNone;

            // The localized reference, the dispatch indexer and the local declaration map are
            // handed to NodeLookup.tryDeclarationNode, which returns the result.
            var localRef = globalDeclRef.Localize;
            var indexer = index.Dispatch;
            var localMap = index.LocalDeclarations;
            return NodeLookup.tryDeclarationNode<FrozenDictionary<int, int>>(indexer, localMap, qualifiedName.Item, localRef);
        }
    }
}
