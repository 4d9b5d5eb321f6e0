/*
 * Helpers behind the Model Context Protocol tools that translate between Prism Path strings,
 * workspace declarations and CodeGraph node ids. Incoming paths are parsed by tryParsePrismPath
 * and resolved to a node by getGraphNodeIdAsync, which falls back from a declaration's own node to
 * its container's node. When a node has no flow, tryNoFlowHintAsync builds an explanation and, for
 * data types, suggests member paths found through hasFlowAsync and flowingMembersAsync. In the
 * other direction, getPrismPathAsync and tryDeclPrismPath build path strings from a source
 * position or from a chain of declarations. The remaining functions turn module, dependency and
 * graph-availability values into MCP response values, and the graph functions mostly treat an
 * absent GraphIndex as "no answer" rather than as an error.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using System.Reflection;
    using System.Text.Json.Serialization;
    using System.Threading;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Vallavan.Basis;
    using Vallavan.Graph;
    using Vallavan.Index.Symbol;
    using Vallavan.License;
    using Vallavan.Semantics;
    using Vallavan.Semantics.PrismPath;
    using Vallavan.Services.ModelContextProtocol.Data;
    using Vallavan.Services.WorkspaceQuery;
    using Vallavan.Syntax;
    using Vallavan.Syntax.PrismPath;
    using Vallavan.Workspace;
    using NodeIdResult = Microsoft.FSharp.Core.FSharpResult<int, System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>>;
    using PathResult = Microsoft.FSharp.Core.FSharpResult<Vallavan.Syntax.PrismPath.PrismPath, Vallavan.Services.ModelContextProtocol.Data.McpError>;

    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class PrismToolServiceHelper
    {
        /// <summary>
        /// Shared builder for the FSharpAsync workflows below; each async function wraps its body
        /// in Delay, so no lookup or graph search runs until the returned async is started.
        /// </summary>
        private static FSharpAsyncBuilder AsyncBuilder => ExtraTopLevelOperators.DefaultAsyncBuilder;

        /// <summary>
        /// Uses reflection to find the public property of T by name and returns the Name from its
        /// JsonPropertyName attribute; when the property is missing or has no such attribute, the
        /// given name is returned unchanged, e.g. a nonexistent "Foo" yields "Foo".
        /// </summary>
        public static string jsonPropertyName<T>(string propertyName) =>
            typeof(T).GetProperty(propertyName) is PropertyInfo property
            && property.GetCustomAttribute<JsonPropertyNameAttribute>()
            is { } attribute
                ? attribute.Name
                : propertyName;

        /// <summary>
        /// Every outcome, including any exception, comes back as a Result, so callers never see a
        /// throw. Parse and validation errors map to InvalidPath, a null path maps to InvalidPath
        /// with a fixed message, and any other exception maps to UnknownError carrying its message.
        /// </summary>
        public static McpData.Result<PrismPath> tryParsePrismPath(string path)
        {
            try
            {
                // Null is rejected before parsing, with the same message and error as the
                // NullReferenceException handler below.
                if (path is null)
                {
                    return McpErrorModule.failureWith<PrismPath>(
                        "A Prism Path is required.",
                        McpError.InvalidPath
                    );
                }

                var normalized = path == "" ? "" : path;
                return McpData.Result<PrismPath>.NewSuccess(
                    PrismPathModule.parseUriString(normalized, true)
                );
            }
            catch (NullReferenceException)
            {
                return McpErrorModule.failureWith<PrismPath>(
                    "A Prism Path is required.",
                    McpError.InvalidPath
                );
            }
            catch (PrismPathParseException e)
            {
                return McpErrorModule.failureWith<PrismPath>(
                    e.Message,
                    McpError.InvalidPath
                );
            }
            catch (PrismPathValidationException e)
            {
                // A validation exception can carry several errors; they are joined into one
                // message, so two errors E1 and E2 become "E1, E2".
                string message = string.Join(", ", e.Errors.Select(x => x.ToString()));
                return McpErrorModule.failureWith<PrismPath>(
                    message,
                    McpError.InvalidPath
                );
            }
            catch (Exception e)
            {
                return McpErrorModule.failureWith<PrismPath>(
                    e.Message,
                    McpError.UnknownError
                );
            }
        }

        /// <summary>
        /// Splits node ids into a tuple of (nodes that may carry flow, nodes that cannot) using
        /// NodeFlowPredicate; List.partition keeps the input order within each half. Each id costs
        /// a linear scan of TypeIndex values.
        /// </summary>
        public static Tuple<FSharpList<int>, FSharpList<int>> partitionNodeIds(
            ICodeGraphService graphService,
            FSharpList<int> nodeIds
        ) =>
            ListModule.Partition(new NodeFlowPredicate(graphService), nodeIds);

        /// <summary>
        /// Finds a graph node for a declaration's container when the declaration has no node of its
        /// own. A data type is looked up in TypeIndex by its TypeId; an object is first resolved to
        /// its context-free symbol, because ObjectIndex is keyed by that value, not by the raw
        /// reference. Any other declaration kind, a missing graph index or an unresolved symbol
        /// gives ValueNone.
        /// </summary>
        internal static FSharpValueOption<int> tryContainerNode(
            DeclarationReference declRef,
            WorkspaceSymbolIndex symbols,
            ICodeGraphService graphService
        )
        {
            if (graphService.GraphIndex is not { Value: var idx })
            {
                return FSharpValueOption<int>.ValueNone;
            }

            switch (declRef)
            {
                // Data type containers
                case DeclarationReference.DataTypeDeclarationReference dtdr:
                    if (idx.TypeIndex.TryGetValue(dtdr.Item1.TypeId, out var dataTypeNodeId))
                    {
                        return FSharpValueOption<int>.NewValueSome(dataTypeNodeId);
                    }
                    return FSharpValueOption<int>.ValueNone;

                case DeclarationReference.ObjectReference objRef:
                    var qualRefResult = symbols.TryContextFreeObjectSymbol(objRef.Item);
                    if (qualRefResult.IsNone)
                    {
                        return FSharpValueOption<int>.ValueNone;
                    }
                    if (idx.ObjectIndex.TryGetValue(qualRefResult.Value, out var objNodeId))
                    {
                        return FSharpValueOption<int>.NewValueSome(objNodeId);
                    }
                    return FSharpValueOption<int>.ValueNone;

                default:
                    return FSharpValueOption<int>.ValueNone;
            }
        }

        /// <summary>
        /// Reports whether a node has any flow in the given direction. It runs FindGraphAsync from
        /// the node with Some(1) and the cancellation token, collects the resulting channel into an
        /// ImmutableArray of GraphSearchStep, and returns true when at least one step came back.
        /// </summary>
        internal static FSharpAsync<bool> hasFlowAsync(
            int nodeId,
            FlowDirection direction,
            ICodeGraphService graphService,
            CancellationToken ct
        ) =>
            AsyncBuilder.Delay(FuncConvert.FromFunc<FSharpAsync<bool>>(() =>
                AsyncBuilder.Bind(
                    ChannelReader.toBlockAsync(
                        graphService.FindGraphAsync(
                            nodeId,
                            direction,
                            FSharpOption<int>.Some(1),
                            null,
                            FSharpOption<CancellationToken>.Some(ct)
                        )
                    ),
                    FuncConvert.FromFunc<ImmutableArray<GraphSearchStep>, FSharpAsync<bool>>(steps =>
                        AsyncBuilder.Return(steps.IsEmpty is false)))));

        /// <summary>
        /// Returns the names of a data type's built-in function nodes that have flow in the given
        /// direction. A type absent from BuiltInFunctionIndex yields an empty list.
        /// </summary>
        internal static FSharpAsync<FSharpList<string>> flowingMembersAsync(
            TypeId typeId,
            FlowDirection direction,
            WorkspaceCodeGraphIndex graphIndex,
            ICodeGraphService graphService,
            CancellationToken ct
        ) =>
            AsyncBuilder.Delay(FuncConvert.FromFunc<FSharpAsync<FSharpList<string>>>(() =>
            {
                if (
                    graphIndex.BuiltInFunctionIndex.TryGetValue(typeId, out var members)
                    == false
                )
                {
                    return AsyncBuilder.Return(FSharpList<string>.Empty);
                }

                // Filled from the loop's continuations. For awaits each hasFlowAsync in turn, so
                // only one continuation adds to the list at a time. Combine turns the list into a
                // sorted F# list only after the loop ends; string comparison there is ordinal, so
                // "Zeta" sorts before "alpha".
                var names = new List<string>();

                return AsyncBuilder.Combine(
                    AsyncBuilder.For(members, FuncConvert.FromFunc<KeyValuePair<string, int>, FSharpAsync<Unit>>(kv =>
                        AsyncBuilder.Bind(
                            hasFlowAsync(kv.Value, direction, graphService, ct),
                            FuncConvert.FromFunc<bool, FSharpAsync<Unit>>(hasFlow =>
                            {
                                if (hasFlow)
                                {
                                    names.Add(kv.Key);
                                    return AsyncBuilder.Zero();
                                }

                                return AsyncBuilder.Zero();
                            })))),
                    AsyncBuilder.Delay(FuncConvert.FromFunc<FSharpAsync<FSharpList<string>>>(() =>
                        AsyncBuilder.Return(ListModule.Sort(SeqModule.ToList(names))))));
            }));

        /// <summary>
        /// Explains why a node has no flow in a direction, or returns None. The checks run in this
        /// order: no graph index gives None; a node with flow gives None; a data type node gives a
        /// type hint, with member suggestions when members flow; an object node gives the object
        /// hint; anything else gives None.
        /// </summary>
        public static FSharpAsync<FSharpOption<string>> tryNoFlowHintAsync(
            int nodeId,
            FlowDirection direction,
            ICodeGraphService graphService,
            CancellationToken ct
        ) =>
            AsyncBuilder.Delay(FuncConvert.FromFunc<FSharpAsync<FSharpOption<string>>>(() =>
            {
                if (graphService.GraphIndex is not { Value: var graphIndex })
                {
                    return AsyncBuilder.Return<FSharpOption<string>>(null);
                }

                return AsyncBuilder.Bind(
                    hasFlowAsync(nodeId, direction, graphService, ct),
                    FuncConvert.FromFunc<bool, FSharpAsync<FSharpOption<string>>>(hasFlow =>
                    {
                        if (hasFlow)
                        {
                            return AsyncBuilder.Return<FSharpOption<string>>(null);
                        }

                        // TypeIndex maps TypeId to node id, so finding the type of a node is a
                        // linear scan that stops at the first entry whose value equals nodeId.
                        var typeIdOption = SeqModule.TryPick(
                            FuncConvert.FromFunc<KeyValuePair<TypeId, int>, FSharpOption<TypeId>>(kv =>
                                kv.Value == nodeId ? FSharpOption<TypeId>.Some(kv.Key) : null),
                            graphIndex.TypeIndex);

                        if (typeIdOption is { Value: var typeId })
                        {
                            // Uses the registered data type's Name, or the TypeId's ToString when
                            // DataTypeIndex does not know the type.
                            var typeName =
                                DataTypeIndex.Instance.TryDataType(typeId) is { Value: var dataType } ? dataType.Name
                                : typeId.ToString();

                            return AsyncBuilder.Bind(
                                flowingMembersAsync(typeId, direction, graphIndex, graphService, ct),
                                FuncConvert.FromFunc<FSharpList<string>, FSharpAsync<FSharpOption<string>>>(flowing =>
                                {
                                    // TailOrNull is null only for the empty list, so this branch
                                    // means neither the type nor any of its built-in members has
                                    // flow.
                                    if (flowing.TailOrNull is null)
                                    {
                                        return AsyncBuilder.Return(FSharpOption<string>.Some(
                                            $"The data type '{typeName}' carries no procedural flow, and none of its members do either in this direction."
                                        ));
                                    }

                                    // Each flowing member becomes a suggested path of the form
                                    // prism:datatype/<type>/<flag>/<name>. For example, type T
                                    // with a static member "M" gives
                                    // prism:datatype/T/staticmethod/M. A member counts as static
                                    // when DataTypeStaticMethods returns anything for that name,
                                    // and also when the type lookup itself fails.
                                    var members = ListModule.Map(FuncConvert.FromFunc<string, string>(name =>
                                    {
                                        bool isStatic =
                                            DataTypeIndex.Instance.TryDataType(typeId) is { Value: var memberDataType }
                                                ? !DataTypeIndex.Instance.DataTypeStaticMethods(memberDataType, name).IsEmpty
                                                : true;
                                        string flag = isStatic ? "staticmethod" : "instancemethod";
                                        return $"prism:datatype/{typeName}/{flag}/{name}";
                                    }), flowing);

                                    return AsyncBuilder.Return(FSharpOption<string>.Some(
                                        $"The data type '{typeName}' carries no procedural flow itself — its members do. Query one of: {string.Join(", ", members)}."
                                    ));
                                }));
                        }

                        // Only membership in ReverseObjectIndex is checked; the hint is fixed text
                        // that points to member paths or to runtime dispatch nodes.
                        if (graphIndex.ReverseObjectIndex.TryGetValue(nodeId, out _))
                        {
                            return AsyncBuilder.Return(FSharpOption<string>.Some(
                                "An object carries no procedural flow itself — its members and runtime dispatch nodes do. Use find_symbols for a member Prism Path, or append '/runtime/<DispatchName>' to this object path (see mcp://vocabulary for the dispatch names)."
                            ));
                        }

                        return AsyncBuilder.Return<FSharpOption<string>>(null);
                    }));
            }));

        /// <summary>
        /// Resolves a parsed Prism Path to a CodeGraph node id. A lookup error becomes InvalidPath
        /// carrying the lookup's message. A runtime node result returns its id directly. A
        /// declaration tries its own node first, then its container's node, and otherwise fails
        /// with DeclarationNotFound and a hint.
        /// </summary>
        public static FSharpAsync<NodeIdResult> getGraphNodeIdAsync(
            PrismPath path,
            WorkspaceSymbolIndex symbols,
            ICodeGraphService graphService
        ) =>
            AsyncBuilder.Delay(FuncConvert.FromFunc<FSharpAsync<NodeIdResult>>(() =>
            {
                var lookup = PrismPathIndexLookup.lookupPrismPath(
                    path,
                    symbols,
                    graphService.GraphIndex
                );

                if (lookup.IsError)
                {
                    return AsyncBuilder.Return(NodeIdResult.NewError(
                        new Tuple<McpError, FSharpOption<string>>(
                            McpError.InvalidPath,
                            FSharpOption<string>.Some(lookup.ErrorValue)
                        )
                    ));
                }

                if (lookup.ResultValue is not PrismPathLookupResult.Declaration decl)
                {
                    // Any lookup result that is not a Declaration is handled as a RuntimeNode and
                    // cast to it.
                    var node = (PrismPathLookupResult.RuntimeNode)lookup.ResultValue;
                    return AsyncBuilder.Return(NodeIdResult.NewOk(node.item));
                }

                var declRef = decl.item;

                var declarationNode = Typex_ICodeGraphService.TryDeclarationNode(graphService, declRef, symbols);
                if (declarationNode.IsSome)
                {
                    return AsyncBuilder.Return(NodeIdResult.NewOk(declarationNode.Value));
                }

                // With this fallback, the caller can receive the id of the enclosing data type or
                // object rather than of the declaration itself.
                var containerNode = tryContainerNode(declRef, symbols, graphService);
                if (containerNode.IsSome)
                {
                    return AsyncBuilder.Return(NodeIdResult.NewOk(containerNode.Value));
                }

                // Data-type and built-in member references get a hint about the graph's detail
                // level, since nodes for those may not be emitted; every other declaration kind is
                // told the graph may be out of date.
                string hint =
                    declRef.Tag == DeclarationReference.Tags.DataTypeBuiltInFunctionDeclarationReference
                    || declRef.Tag == DeclarationReference.Tags.DataTypeDeclarationReference
                        ? """
                          The data type or built-in member exists, but the active CodeGraph has no node for it. Data-type nodes are only emitted for the types the graph's detail level covers.
                          """
                        : "The declaration was found in the workspace but does not have a corresponding CodeGraph node. Ensure the CodeGraph is up-to-date.";

                return AsyncBuilder.Return(NodeIdResult.NewError(
                    new Tuple<McpError, FSharpOption<string>>(
                        McpError.DeclarationNotFound,
                        FSharpOption<string>.Some(hint)
                    )
                ));
            }));

        /// <summary>
        /// Builds the Prism Path of the syntax node found at a character position inside an object.
        /// Loading the object's AST goes through FSharpAsync.Catch, so a load failure becomes
        /// DeclarationNotFound instead of an exception. No node at the position also gives
        /// DeclarationNotFound, and a found node path is rendered with qualified naming.
        /// </summary>
        public static
        FSharpAsync<PathResult>
        getPrismPathAsync(
            int objectSymbol,
            int position,
            WorkspaceSymbolIndex symbols
        ) =>
        AsyncBuilder.Delay(FuncConvert.FromFunc<FSharpAsync<PathResult>>(() =>
            AsyncBuilder.Bind(
                FSharpAsync.Catch(Typex_WorkspaceSymbolIndex.ObjectAstAsync(symbols, objectSymbol)),
                FuncConvert.FromFunc<FSharpChoice<ModuleItem<AlObject>, Exception>, FSharpAsync<PathResult>>(result =>
                {
                    if (result is not FSharpChoice<ModuleItem<AlObject>, Exception>.Choice1Of2 astResult)
                    {
                        return AsyncBuilder.Return(PathResult.NewError(McpError.DeclarationNotFound));
                    }

                    // The object node is fetched through the object's qualified name reference;
                    // its symbol, the position and the loaded AST together locate the node path.
                    var objectNode = Typex_WorkspaceSymbolIndex.ObjectByReference(
                        symbols,
                        symbols.Object(objectSymbol).QualifiedNameReference
                    );

                    var nodePath = PrismPathHelpers.tryNodePathAtPosition(
                        objectNode.Symbol,
                        position,
                        astResult.Item,
                        objectNode
                    );

                    if (nodePath.IsNone)
                    {
                        return AsyncBuilder.Return(PathResult.NewError(McpError.DeclarationNotFound));
                    }

                    return AsyncBuilder.Return(PathResult.NewOk(
                        PrismPathResolution.nodePathToPrismPath(
                            nodePath.Value,
                            QNaming.Qualified,
                            symbols
                        )
                    ));
                }))));

        /// <summary>
        /// Builds a one-step Prism Path that names the object itself, and always returns Ok. The
        /// error type T is left free so the result fits any caller's Result type. The cast from
        /// ObjectType to PrismPathStepKind maps by underlying numeric value.
        /// </summary>
        public static FSharpResult<PrismPath, T> getObjectPrismPath<T>(
            int objectSymbol,
            WorkspaceSymbolIndex symbols
        )
        {
            string name = symbols.Name(objectSymbol);
            ObjectType objectType = symbols.Object(objectSymbol).ObjectType;
            // An object with a namespace is named by the namespace identifiers plus its own name,
            // dot-quoted as one qualified name. The appended Identifier gets an all-zero Position
            // because it is built here, not read from source. An object without a namespace is
            // dot-quoted as a single name.
            string objName = symbols.TryNamespace(objectSymbol) is { Value: QualifiedName ns }
                ? PrismPathNameParser.DotQuoteQualifiedName(
                    new QualifiedName(
                        ns.Identifiers.Add(new Identifier(name, new Position(0, 0, 0, 0)))
                    )
                  )
                : PrismPathNameParser.DotQuoteUnqualifiedName(name);
            return FSharpResult<PrismPath, T>.NewOk(
                new PrismPath(
                    FSharpList<PrismPathStep>.Cons(
                        new PrismPathStep(
                            (PrismPathStepKind)objectType,
                            PrismPathStepValue.NewName(objName)
                        ),
                        FSharpList<PrismPathStep>.Empty
                    )
                )
            );
        }

        /// <summary>
        /// For a procedure (after Localize), returns a single Overload step holding the index of
        /// that overload among same-named procedures, found by name and the identifier's start
        /// offset. Any other declaration, or an overload index that is not found, gives an empty
        /// list.
        /// </summary>
        internal static FSharpList<PrismPathStep> CollectContainerSteps(int objectSymbol, WorkspaceSymbolIndex symbols, DeclarationReference dr)
        {
            if (dr.Localize is DeclarationReference.ProcedureDeclarationReference pdr)
            {
                Identifier ident = pdr.Item.Item3;
                var overloadIndex = symbols.Object(objectSymbol).TryProcedureOverloadIndex(ident.Name, ident.Position.StartIndex);
                if (overloadIndex.IsSome)
                {
                    return FSharpList<PrismPathStep>.Cons(
                        new PrismPathStep(
                            PrismPathStepKind.Overload,
                            PrismPathStepValue.NewIndex(overloadIndex.Value)
                        ),
                        FSharpList<PrismPathStep>.Empty
                    );
                }
                return FSharpList<PrismPathStep>.Empty;
            }
            return FSharpList<PrismPathStep>.Empty;
        }

        /// <summary>
        /// Maps a declaration to the kind and name of its Prism Path step. It returns ValueNone
        /// when the declaration has no symbol kind, when that kind has no Prism Path step kind, or
        /// when the declaration has no identifier.
        /// </summary>
        public static FSharpValueOption<Tuple<PrismPathStepKind, string>> tryDeclPrismPathStep(
            DeclarationReference dr
        )
        {
            var symbolKind = dr.GetSymbolKind();
            var pathKind = symbolKind.IsSome
                ? Typex_SymbolNodes.ToPrismPathStepKind(symbolKind.Value)
                : FSharpValueOption<PrismPathStepKind>.ValueNone;
            if (pathKind.IsNone)
            {
                return FSharpValueOption<Tuple<PrismPathStepKind, string>>.ValueNone;
            }

            if (dr.TryGetIdentifier is not { Value: var identifier })
            {
                return FSharpValueOption<Tuple<PrismPathStepKind, string>>.ValueNone;
            }

            return FSharpValueOption<Tuple<PrismPathStepKind, string>>.NewValueSome(
                new Tuple<PrismPathStepKind, string>(
                    pathKind.Value,
                    identifier.Name
                )
            );
        }

        /// <summary>
        /// Walks declarations innermost-first and prepends each one's steps to acc, so the finished
        /// list reads outermost-first. For [A, B] with an empty acc, A gives [A, A-overload] and
        /// then B gives [B, B-overload, A, A-overload]. The first declaration whose step kind is a
        /// scope ends the walk and discards the rest of the list. A declaration with no step makes
        /// the whole result None.
        /// </summary>
        internal static FSharpOption<FSharpList<PrismPathStep>> CollectPathSteps(int objectSymbol, WorkspaceSymbolIndex symbols, FSharpList<DeclarationReference> remaining, FSharpList<PrismPathStep> acc)
        {
            while (true)
            {
                // TailOrNull is null only for the empty list, meaning every declaration was
                // consumed without reaching a scope step.
                if (remaining.TailOrNull is null)
                {
                    return FSharpOption<FSharpList<PrismPathStep>>.Some(acc);
                }

                var tail = remaining.TailOrNull;
                var dr = remaining.HeadOrDefault;
                var kindAndName = tryDeclPrismPathStep(dr);
                if (kindAndName.IsNone)
                {
                    return null;
                }

                var kind = kindAndName.Value.Item1;
                var step = new PrismPathStep(kind, PrismPathStepValue.NewName(kindAndName.Value.Item2));
                var steps = FSharpList<PrismPathStep>
                    .Cons(step, Operators.op_Append(CollectContainerSteps(objectSymbol, symbols, dr), acc));

                // A kind for which TryIsScope returns None is treated as not a scope, so the walk
                // continues outward.
                var isScope = Typex_PrismPathStepKind.TryIsScope(kind);
                if (isScope.IsSome && isScope.Value)
                {
                    return FSharpOption<FSharpList<PrismPathStep>>.Some(steps);
                }

                acc = steps;
                remaining = tail;
            }
        }

        /// <summary>
        /// Produces the short URI string for a declaration: the object's one-step path followed by
        /// the collected steps. The declaration is put first and the containers are reversed so
        /// that CollectPathSteps sees the innermost declaration first. The result is None when step
        /// collection fails. getObjectPrismPath is instantiated with object because its error side
        /// is never used.
        /// </summary>
        public static FSharpOption<string> tryDeclPrismPath(
            int objectSymbol,
            FSharpList<DeclarationReference> containers,
            DeclarationReference declaration,
            WorkspaceSymbolIndex symbols
        ) =>
            CollectPathSteps(objectSymbol, symbols, FSharpList<DeclarationReference>.Cons(declaration, ListModule.Reverse(containers)), FSharpList<PrismPathStep>.Empty) is { Value: var steps }
            && getObjectPrismPath<object>(
                objectSymbol,
                symbols
            ) is { IsOk: true } objPrismPath
                ? FSharpOption<string>.Some(
                    new PrismPath(Operators.op_Append(objPrismPath.ResultValue.Steps, steps)).Short.ToUriString(false)
                )
                : null;

        /// <summary>
        /// Unwraps the graph service from an Available value. Any other availability throws, with a
        /// message naming the tool-list entry that the readiness filter checks.
        /// </summary>
        internal static ICodeGraphService graphFromAvailability(GraphServiceAvailability availability) =>
            availability is GraphServiceAvailability.Available available
                ? available.item
                : throw new Exception(
                    $"McpReadinessFilter invariant violated: graph-required tool reached body with availability {availability}. Ensure the tool name is listed in McpToolConstants.RequiresCodeGraph."
                );

        /// <summary>
        /// Both package tags map to their own origins; every other ModuleSource tag maps to
        /// Workspace.
        /// </summary>
        public static Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin toMcpModuleOrigin(
            ModuleSource source)
        {
            switch (source.Tag)
            {
                case ModuleSource.Tags.PackageModule:
                    return Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin.Package;
                case ModuleSource.Tags.PackageCacheModule:
                    return Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin.PackageCache;
                default: /* WorkspaceModule */
                    return Vallavan.Services.ModelContextProtocol.Data.McpData.ModuleOrigin.Workspace;
            }
        }

        /// <summary>
        /// With no magic value the dependency is Declared; otherwise the tag chooses Platform or
        /// Propagated, and any other tag maps to Application.
        /// </summary>
        public static Vallavan.Services.ModelContextProtocol.Data.McpData.DependencyOrigin toMcpDependencyOrigin(
            FSharpOption<DependencyMagic> magic)
        {
            if (magic is { Value: var m })
            {
                switch (m.Tag)
                {
                    case DependencyMagic.Tags.PlatformDependency:
                        return Vallavan.Services.ModelContextProtocol.Data.McpData.DependencyOrigin.Platform;
                    case DependencyMagic.Tags.PropagatedDependency:
                        return Vallavan.Services.ModelContextProtocol.Data.McpData.DependencyOrigin.Propagated;
                    default: /* ApplicationDependency */
                        return Vallavan.Services.ModelContextProtocol.Data.McpData.DependencyOrigin.Application;
                }
            }
            return Vallavan.Services.ModelContextProtocol.Data.McpData.DependencyOrigin.Declared;
        }

        /// <summary>
        /// Total count of distinct target modules a module depends on, distinct by <c>Id</c>.
        /// </summary>
        public static int dependencyTargetCount(
            FSharpSet<ModuleDependency> dependencies)
            => dependencies.DistinctBy(dependency => dependency.Id).Count();

        /// <summary>
        /// Classifies a module's source. An unknown module scope or a missing
        /// compilationUnitTypeUsage gives Unknown, a symbol usage gives SymbolsUnavailable, and any
        /// other usage gives AlSource.
        /// </summary>
        public static Vallavan.Services.ModelContextProtocol.Data.McpData.SourceProvenance sourceProvenanceOf(
            WorkspaceSymbolIndex symbols,
            Guid moduleId)
        {
            var scope = symbols.FindModuleScope(moduleId);
            if (scope.IsNone)
            {
                return Vallavan.Services.ModelContextProtocol.Data.McpData.SourceProvenance.Unknown;
            }

            return scope.Value.compilationUnitTypeUsage switch
            {
                null => Vallavan.Services.ModelContextProtocol.Data.McpData.SourceProvenance.Unknown,
                { Value.IsSymbol: true } => Vallavan.Services.ModelContextProtocol.Data.McpData.SourceProvenance.SymbolsUnavailable,
                _ => Vallavan.Services.ModelContextProtocol.Data.McpData.SourceProvenance.AlSource
            };
        }

        internal sealed partial class NodeFlowPredicate : FSharpFunc<int, bool>
        {
            /// <summary>
            /// GraphIndex is read on every Invoke rather than captured, so the predicate uses
            /// whatever index the service holds at call time.
            /// </summary>
            public ICodeGraphService graphService;

            internal NodeFlowPredicate(ICodeGraphService graphService)
            {
                this.graphService = graphService;
            }

            /// <summary>
            /// True for a node that can carry procedural flow: data type and object nodes carry
            /// none themselves (see tryNoFlowHintAsync). Without a graph index every node passes.
            /// </summary>
            public override bool Invoke(int nodeId) =>
                graphService.GraphIndex is not { Value: var idx }
                || !(idx.ReverseObjectIndex.ContainsKey(nodeId) || idx.TypeIndex.Values.Contains(nodeId));
        }
    }
}
