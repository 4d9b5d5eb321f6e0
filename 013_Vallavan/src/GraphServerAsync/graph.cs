/*
 * Resolves a graph node context to an optional semantic reference, and then to an optional
 * declaration reference, as chains of F# async steps. ReferenceResolutionStep picks one of three
 * branches. A link without a local key gives an object-reference declaration at once. A link with
 * a local key loads the workspace object, with any failure caught, and searches it for a node
 * path. A node with no link but with label 251 and a name tries a name-based declaration lookup.
 * Each branch writes into one shared FSharpRef cell, which is read only after the lookup step
 * finishes. Separately, TryOf maps a block of node labels to operation kinds.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace GraphServerAsync
{
    /// <summary>
    /// Each nested FSharpFunc subclass is one async step or continuation, and holds what that step
    /// needs in public fields set by its constructor.
    /// </summary>
    internal static class LinkResolution
    {

        /// <summary>
        /// When invoked with unit, builds the async that resolves the node; no lookup runs until
        /// that async is started.
        /// </summary>
        [Serializable]
        internal sealed class ReferenceResolutionStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<SemanticReference>>>
        {
            /// <summary>
            /// Node whose Link, label and name decide which resolution branch is taken.
            /// </summary>
            public NodeContext @this;

            /// <summary>
            /// Index that supplies the logger, the context-free object symbol and the workspace
            /// object load.
            /// </summary>
            public WorkspaceSymbolIndex symbols;
            internal ReferenceResolutionStep(NodeContext @this, WorkspaceSymbolIndex symbols)
            {
                this.@this = @this;
                this.symbols = symbols;
            }

            public override FSharpAsync<FSharpOption<SemanticReference>> Invoke(Unit unitVar)
            {
                // Shared result cell, starting as None (null). The branches below may fill it, and
                // ResultReader reads it at the end, so any branch that fills nothing makes the
                // whole async return None.
                var result = new FSharpRef<FSharpOption<SemanticReference>>(null);
                var logger = symbols.Logger;
                FSharpAsync<Unit> lookup;
                FSharpOption<Link> linkOption = this.@this.Link;
                if (linkOption is not null)
                {
                    Link link = linkOption.Value;
                    FSharpValueOption<int> localKey = link.LocalKey;
                    // Tag 0 is ValueNone, so the link has no local key. The declaration is then
                    // built from the object reference alone, with no async work needed.
                    if (localKey.Tag == 0)
                    {
                        DeclarationReference declaration = DeclarationReference.NewObjectReference(link.ObjectReference);
                        result.contents = FSharpOption<SemanticReference>.Some(SemanticReference.NewDeclaration(declaration));
                        // An empty async, so the final bind still has a first computation to run,
                        // whichever branch was taken.
                        lookup = DefaultAsyncBuilder.Zero();
                    }
                    else
                    {
                        QualifiedObjectReference objectReference = link.ObjectReference;
                        Guid sourceModuleId = objectReference.Module;
                        // The same symbol is used both to fetch the workspace object and for the
                        // later node-path search.
                        int sourceObjectSymbol = symbols.ContextFreeObjectSymbol(objectReference);
                        // Catch turns a failed load into Choice2Of2 instead of faulting the chain.
                        // NodePathContinuation then treats that outcome as "no result".
                        FSharpAsync<FSharpChoice<ModuleItem<AlObject>, Exception>> computation = FSharpAsync.Catch<ModuleItem<AlObject>>(symbols.WorkspaceObject(sourceObjectSymbol));
                        // Only builds the lookup. The load and the search run when the outer bind
                        // runs this step.
                        lookup = AsyncPrimitives.MakeAsync<Unit>(new SearchLinkAsync(symbols, result, logger, link, sourceModuleId, sourceObjectSymbol, computation));
                    }
                }
                else
                {
                    NodeContext unknownForm = this.@this;
                    FSharpValueOption<NodeLabel> nodeLabel = unknownForm.label;
                    FSharpValueOption<string> text = unknownForm.name;
                    // Both value options must have Tag 1 (ValueSome), and the label must equal 251
                    // exactly. Any other node leaves the cell as None.
                    if (nodeLabel.Tag == 1 && nodeLabel.Item == (NodeLabel)251 && text.Tag == 1)
                    {
                        string name = text.Item;
                        // The identifier is built from the name alone, with an all-zero position.
                        Identifier symbol = new Identifier(name, new Position(0, 0, 0, 0));
                        // Synchronous lookup. A None result leaves the cell empty.
                        FSharpOption<DeclarationReference> declarationOption = SemanticAnalysis.tryFindDeclaration(symbol);
                        if (declarationOption is not null)
                        {
                            DeclarationReference value = declarationOption.Value;
                            result.contents = FSharpOption<SemanticReference>.Some(SemanticReference.NewDeclaration(value));
                        }
                    }
                    lookup = DefaultAsyncBuilder.Zero();
                }
                // Delay postpones ResultReader until the bound step runs, which is after lookup
                // has written the cell. Reading it here, at build time, would return None for the
                // async path-search branch.
                FSharpAsync<FSharpOption<SemanticReference>> readResult = DefaultAsyncBuilder.Delay<FSharpOption<SemanticReference>>(new ResultReader(result));
                FSharpFunc<Unit, FSharpAsync<FSharpOption<SemanticReference>>> part2 = new ReturnComputation(readResult);
                // Runs lookup first, then part2, which hands back readResult, so the returned
                // async ends with the cell's value.
                return AsyncPrimitives.MakeAsync<FSharpOption<SemanticReference>>(new BindAsyncStep(lookup, part2));
            }
        }

        /// <summary>
        /// Ignores its unit input and returns the stored computation, which lets a ready-made async
        /// serve as the continuation of a bind.
        /// </summary>
        [Serializable]
        internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<FSharpOption<SemanticReference>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<SemanticReference>> computation2;

            [DebuggerNonUserCode]
            internal ReturnComputation(FSharpAsync<FSharpOption<SemanticReference>> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<FSharpOption<SemanticReference>> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Async body that sequences a unit computation before a continuation that produces the
        /// optional semantic reference.
        /// </summary>
        [Serializable]
        internal sealed class BindAsyncStep : FSharpFunc<AsyncActivation<FSharpOption<SemanticReference>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<FSharpOption<SemanticReference>>> part2;

            [DebuggerNonUserCode]
            internal BindAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FSharpOption<SemanticReference>>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<SemanticReference>> ctxt)
            {
                // Bind runs computation1 in the given activation and calls part2 only on success.
                // An exception or cancellation in computation1 goes to ctxt, and part2 is skipped.
                return AsyncPrimitives.Bind(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Continuation for the caught object load. It stores a node path in the shared cell when
        /// one is found.
        /// </summary>
        [Serializable]
        internal sealed class NodePathContinuation : FSharpFunc<FSharpChoice<ModuleItem<AlObject>, Exception>, FSharpAsync<Unit>>
        {
            public WorkspaceSymbolIndex symbols;

            public FSharpRef<FSharpOption<SemanticReference>> result;

            public ILogger logger;

            public Link link;

            public Guid sourceModuleId;

            public int sourceObjectSymbol;

            [DebuggerNonUserCode]
            internal NodePathContinuation(WorkspaceSymbolIndex symbols, FSharpRef<FSharpOption<SemanticReference>> result, ILogger logger, Link link, Guid sourceModuleId, int sourceObjectSymbol)
            {
                this.symbols = symbols;
                this.result = result;
                this.logger = logger;
                this.link = link;
                this.sourceModuleId = sourceModuleId;
                this.sourceObjectSymbol = sourceObjectSymbol;
            }

            public override FSharpAsync<Unit> Invoke(FSharpChoice<ModuleItem<AlObject>, Exception> choice)
            {
                // Choice2Of2 carries the caught exception. It is dropped here without logging, and
                // the result stays None.
                if (choice is not FSharpChoice<ModuleItem<AlObject>, Exception>.Choice1Of2 loaded)
                {
                    return DefaultAsyncBuilder.Zero();
                }
                ModuleItem<AlObject> item = loaded.Item;
                AlObject alObject = item.Item;
                // Searches the loaded object for the node path of the link, using the source
                // module id and object symbol. None means no path was found.
                FSharpOption<NodePath> path = LinkContextSearch.nodePath(link, sourceModuleId, alObject, sourceObjectSymbol, symbols, logger);
                if (path is null)
                {
                    return DefaultAsyncBuilder.Zero();
                }
                NodePath value = path.Value;
                // This write is what ResultReader later returns, as a path reference rather than a
                // declaration.
                result.contents = FSharpOption<SemanticReference>.Some(SemanticReference.NewPath(value));
                return DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Async body that binds the caught load to a NodePathContinuation. It carries every
        /// captured value through so the continuation can run the search.
        /// </summary>
        [Serializable]
        internal sealed class SearchLinkAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceSymbolIndex symbols;

            public FSharpRef<FSharpOption<SemanticReference>> result;

            public ILogger logger;

            public Link link;

            public Guid sourceModuleId;

            public int sourceObjectSymbol;
            /// <summary>
            /// Already wrapped in Catch, so this computation itself reports failure as Choice2Of2
            /// and does not throw.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpChoice<ModuleItem<AlObject>, Exception>> computation;

            [DebuggerNonUserCode]
            internal SearchLinkAsync(WorkspaceSymbolIndex symbols, FSharpRef<FSharpOption<SemanticReference>> result, ILogger logger, Link link, Guid sourceModuleId, int sourceObjectSymbol, FSharpAsync<FSharpChoice<ModuleItem<AlObject>, Exception>> computation)
            {
                this.symbols = symbols;
                this.result = result;
                this.logger = logger;
                this.link = link;
                this.sourceModuleId = sourceModuleId;
                this.sourceObjectSymbol = sourceObjectSymbol;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, new NodePathContinuation(symbols, result, logger, link, sourceModuleId, sourceObjectSymbol));
            }
        }

        /// <summary>
        /// Reads the shared cell when invoked, not when constructed, so it sees any value written
        /// by earlier steps.
        /// </summary>
        [Serializable]
        internal sealed class ResultReader : FSharpFunc<Unit, FSharpAsync<FSharpOption<SemanticReference>>>
        {
            public FSharpRef<FSharpOption<SemanticReference>> result;

            [DebuggerNonUserCode]
            internal ResultReader(FSharpRef<FSharpOption<SemanticReference>> result)
            {
                this.result = result;
            }

            public override FSharpAsync<FSharpOption<SemanticReference>> Invoke(Unit unitVar)
            {
                // Snapshot of the cell at this moment. Later writes would not change what is
                // returned.
                var value = result.contents;
                return AsyncPrimitives.MakeAsync(new ReturnOptionValue(value));
            }
        }

        /// <summary>
        /// Completes the activation with a fixed optional value, which turns a plain value into an
        /// async result.
        /// </summary>
        [Serializable]
        internal sealed class ReturnOptionValue : FSharpFunc<AsyncActivation<FSharpOption<SemanticReference>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<SemanticReference> value;

            [DebuggerNonUserCode]
            internal ReturnOptionValue(FSharpOption<SemanticReference> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<SemanticReference>> ctxt)
            {
                return AsyncActivation<FSharpOption<SemanticReference>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Turns an optional semantic reference into an optional declaration reference, using the
        /// symbol index.
        /// </summary>
        [Serializable]
        internal sealed class TryDeclarationReferenceStep : FSharpFunc<FSharpOption<SemanticReference>, FSharpAsync<FSharpOption<DeclarationReference>>>
        {
            public WorkspaceSymbolIndex symbols;

            [DebuggerNonUserCode]
            internal TryDeclarationReferenceStep(WorkspaceSymbolIndex symbols)
            {
                this.symbols = symbols;
            }

            public override FSharpAsync<FSharpOption<DeclarationReference>> Invoke(FSharpOption<SemanticReference> semanticReference)
            {
                FSharpOption<DeclarationReference> value;
                // A None input ends at once with None and never touches the index.
                if (semanticReference is null)
                {
                    value = null;
                    return AsyncPrimitives.MakeAsync(new DeclarationReferenceValue(value));
                }
                SemanticReference reference = semanticReference.Value;
                // The conversion itself may still return None, for example when the reference
                // cannot be mapped.
                value = reference.TryDeclarationReference(symbols);
                // DeclarationReferenceResult and DeclarationReferenceValue both complete with the
                // value they hold. Each of the two branches above uses its own one.
                return AsyncPrimitives.MakeAsync(new DeclarationReferenceResult(value));
            }
        }

        /// <summary>
        /// Async body that runs the semantic-reference computation, then passes its result to
        /// TryDeclarationReferenceStep.
        /// </summary>
        [Serializable]
        internal sealed class DeclarationReferenceBind : FSharpFunc<AsyncActivation<FSharpOption<DeclarationReference>>, AsyncReturn>
        {
            public WorkspaceSymbolIndex symbols;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<SemanticReference>> computation;

            [DebuggerNonUserCode]
            internal DeclarationReferenceBind(WorkspaceSymbolIndex symbols, FSharpAsync<FSharpOption<SemanticReference>> computation)
            {
                this.symbols = symbols;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DeclarationReference>> ctxt)
            {
                // If computation faults or is cancelled, TryDeclarationReferenceStep is not
                // invoked.
                return AsyncPrimitives.Bind(ctxt, computation, new TryDeclarationReferenceStep(symbols));
            }
        }

        /// <summary>
        /// Deferred entry point. TrySemanticReferenceAsync is called only when this step is
        /// invoked, not when it is built.
        /// </summary>
        [Serializable]
        internal sealed class TrySemanticReferenceStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<DeclarationReference>>>
        {
            public NodeContext @this;

            public WorkspaceSymbolIndex symbols;
            internal TrySemanticReferenceStep(NodeContext @this, WorkspaceSymbolIndex symbols)
            {
                this.@this = @this;
                this.symbols = symbols;
            }

            public override FSharpAsync<FSharpOption<DeclarationReference>> Invoke(Unit unitVar)
            {
                // Builds the semantic-reference async for this node. The bind below chains the
                // declaration conversion after it.
                FSharpAsync<FSharpOption<SemanticReference>> computation = @this.TrySemanticReferenceAsync(symbols);
                return AsyncPrimitives.MakeAsync(new DeclarationReferenceBind(symbols, computation));
            }
        }

        /// <summary>
        /// Completes with the value it holds, here always None from the empty-input branch.
        /// </summary>
        [Serializable]
        internal sealed class DeclarationReferenceValue : FSharpFunc<AsyncActivation<FSharpOption<DeclarationReference>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<DeclarationReference> value;

            [DebuggerNonUserCode]
            internal DeclarationReferenceValue(FSharpOption<DeclarationReference> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DeclarationReference>> ctxt)
            {
                return AsyncActivation<FSharpOption<DeclarationReference>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Completes with whatever TryDeclarationReference returned, which may be Some or None.
        /// </summary>
        [Serializable]
        internal sealed class DeclarationReferenceResult : FSharpFunc<AsyncActivation<FSharpOption<DeclarationReference>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<DeclarationReference> value;

            [DebuggerNonUserCode]
            internal DeclarationReferenceResult(FSharpOption<DeclarationReference> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<DeclarationReference>> ctxt)
            {
                return AsyncActivation<FSharpOption<DeclarationReference>>.Success(ctxt, value);
            }
        }
    }
}

namespace Vallavan.Graph
{
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class RimdOperationsModule
    {
        /// <summary>
        /// Subtracts 551 and maps offsets 0 to 10 to an operation. For example, 551 gives 0 and
        /// Read, 553 gives 2 and Insert, 556 gives 5 and Modify, 559 gives 8 and Delete, and 561
        /// gives 10 and Rename. A label below 551 gives a negative offset, and one above 561 gives
        /// an offset over 10; both fall to default and return ValueNone.
        /// </summary>
        public static FSharpValueOption<RimdOperations> TryOf(NodeLabel nodeLabel)
        {
            switch ((int)nodeLabel - 551)
            {
                case 0:
                    return FSharpValueOption<RimdOperations>.NewValueSome(RimdOperations.Read);
                case 1:
                case 2:
                case 3:
                    return FSharpValueOption<RimdOperations>.NewValueSome(RimdOperations.Insert);
                case 4:
                case 5:
                case 6:
                    return FSharpValueOption<RimdOperations>.NewValueSome(RimdOperations.Modify);
                case 7:
                case 8:
                case 9:
                    return FSharpValueOption<RimdOperations>.NewValueSome(RimdOperations.Delete);
                case 10:
                    return FSharpValueOption<RimdOperations>.NewValueSome(RimdOperations.Rename);
                default:
                    return FSharpValueOption<RimdOperations>.ValueNone;
            }
        }
    }
}
