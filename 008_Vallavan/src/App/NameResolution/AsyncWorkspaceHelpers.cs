/*
 * Looks up one object in a temporary symbol index and loads it, builds a workspace startup context
 * around a temporary package cache, and starts that context so its finished index is paired with
 * the cache. Each step is an F# function object whose fields carry what the next step needs.
 * Bind-style classes run one cold async computation and hand its result to the following step in
 * the same activation. Success-style classes end a chain with a value. Index start-up runs with a
 * compensation computation under the caller's cancellation token, and a resumable struct disposes
 * the cache asynchronously.
 */
namespace App.NameResolution
{
    using System.Collections.Immutable;
    using Serilog;
    using Vallavan.Basis;
    using Vallavan.FileSystem;
    using Vallavan.Syntax;
    using Vallavan.Workspace;

    using Vallavan.Index;
    using Vallavan.Index.Symbol;
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using App.Comparison;
    
    internal static partial class AsyncWorkspaceHelpers
    {
        /// <summary>
        /// Lookup body. Each call finds the single indexed qualified reference that matches oref
        /// and converts it to an object symbol. It returns an async that loads that symbol's module
        /// item and yields the pair (symbol, object).
        /// </summary>
        internal sealed class FindObjectReferenceFunction : FSharpFunc<Unit, FSharpAsync<Tuple<int, AlObject>>>
        {
            /// <summary>
            /// Index whose WorkspaceIndex supplies the candidate references, the symbol lookup and
            /// the module-item loader.
            /// </summary>
            public TempWorkspaceSymbolIndex @this;
            
            /// <summary>
            /// Reference being searched for. Only its object type and the last identifier of its
            /// qualified name take part in matching.
            /// </summary>
            public ObjectReference oref;
            
            /// <summary>
            /// The search and the symbol lookup run synchronously inside Invoke. Only the
            /// module-item load is deferred into the returned async.
            /// </summary>
            public override FSharpAsync<Tuple<int, AlObject>> Invoke(Unit unitVar)
            {
                QualifiedObjectReference qualified;
                // TryExactlyOne gives None both when nothing matches and when two or more
                // references match, so an ambiguous short name is treated like a missing one. For
                // example, two Table references ending in Customer under different qualifiers both
                // pass the filter, so the result is None.
                FSharpOption<QualifiedObjectReference> match = SeqModule.TryExactlyOne<QualifiedObjectReference>(SeqModule.Filter<QualifiedObjectReference>(new MatchesObjectReferenceFilter(oref), this.@this.WorkspaceIndex.ObjectReferences));
                // On None, the F# printf failure helper raises an exception from within Invoke
                // with oref formatted into the message. qualified is assigned a usable value only
                // on the match path.
                if (match != null)
                    qualified = match.Value;
                else
                    qualified = PrintfModule.PrintFormatToStringThenFail<QualifiedObjectReference, QualifiedObjectReference>(new PrintfFormat<QualifiedObjectReference, Unit, string, QualifiedObjectReference, ObjectReference>("Object not found in index: %A%P()", new object[]{(object)oref}, new System.Type[]{typeof(ObjectReference)}));
                // The context-free symbol is the integer handle used both to load the module item
                // and as the first element of the returned pair.
                int objectSymbol = this.@this.WorkspaceIndex.ContextFreeObjectSymbol(qualified);
                // LoadModuleItemAsync only builds a cold computation here. Loading begins when
                // BindObjectSymbol binds it inside the returned async.
                FSharpAsync<ModuleItem<AlObject>> moduleItem = Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(this.@this.WorkspaceIndex, objectSymbol);
                // The chain continues through BindObjectSymbol (await the load), then
                // PairWithObjectSymbol (pair symbol and object), then SuccessWithValue (complete
                // the async).
                return AsyncPrimitives.MakeAsync<Tuple<int, AlObject>>(new BindObjectSymbol(objectSymbol, moduleItem));
            }
        }
        /// <summary>
        /// Predicate for Seq.filter. A qualified reference matches when its object type equals
        /// oref's type and the last identifiers of both qualified names are equal, ignoring case.
        /// </summary>
        internal sealed class MatchesObjectReferenceFilter : FSharpFunc<QualifiedObjectReference, bool>
        {
            /// <summary>
            /// The searched reference, captured once so that the same predicate instance is applied
            /// to every indexed reference.
            /// </summary>
            public ObjectReference oref;
            
            [DebuggerNonUserCode]
            internal MatchesObjectReferenceFilter(ObjectReference oref)
            {
                this.oref = oref;
            }
            
            /// <summary>
            /// Returns false on the first failed test: type mismatch, a candidate without a
            /// qualified name, or a searched reference without a qualified name.
            /// </summary>
            public override bool Invoke(QualifiedObjectReference qoref)
            {
                ObjectReference candidate = qoref.Object;
                // Type is compared first, so two references with the same name but different
                // object types never match.
                if (candidate.Type == oref.Type)
                {
                    FSharpValueOption<QualifiedName> candidateName;
                    ObjectReference candidateObject = qoref.Object;
                    // A candidate with no qualified name cannot match. When oref itself has none,
                    // no candidate matches at all, and both cases fall through to false.
                    candidateName = Typex_Reference.TryGetQualifiedName(candidateObject.Reference);
                    if (candidateName.IsSome)
                    {
                        FSharpValueOption<QualifiedName> searchedName = Typex_Reference.TryGetQualifiedName(oref.Reference);
                        if (searchedName.IsSome)
                        {
                            // The names are fetched again from the same References. Value is read
                            // only after IsSome was confirmed for each of them, so these reads
                            // find a name present.
                            candidateObject = qoref.Object;
                            QualifiedName candidateQualified;
                            FSharpValueOption<QualifiedName> candidateValue = Typex_Reference.TryGetQualifiedName(candidateObject.Reference);
                            candidateQualified = candidateValue.Value;
                            ImmutableArray<Identifier> candidateIdentifiers = candidateQualified.Identifiers;
                            ImmutableArray<Identifier> candidateCount = candidateQualified.Identifiers;
                            // Only the final identifier counts, so qualifiers are ignored.
                            // Sales.Customer and customer both reduce to a last name that compares
                            // equal here.
                            string candidateLast = candidateIdentifiers[candidateCount.Length - 1].Name;
                            QualifiedName searchedQualified;
                            FSharpValueOption<QualifiedName> searchedValue = Typex_Reference.TryGetQualifiedName(oref.Reference);
                            searchedQualified = searchedValue.Value;
                            ImmutableArray<Identifier> searchedIdentifiers = searchedQualified.Identifiers;
                            ImmutableArray<Identifier> searchedCount = searchedQualified.Identifiers;
                            // OrdinalIgnoreCase compares characters without culture rules. For
                            // example, Customer and CUSTOMER match, while names that differ by any
                            // other character do not.
                            return string.Equals(candidateLast, searchedIdentifiers[searchedCount.Length - 1].Name, StringComparison.OrdinalIgnoreCase);
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Continuation that runs after the module item loads. It takes the item's AlObject, pairs
        /// it with the symbol captured at lookup time and returns the pair through
        /// SuccessWithValue.
        /// </summary>
        internal sealed class PairWithObjectSymbol : FSharpFunc<ModuleItem<AlObject>, FSharpAsync<Tuple<int, AlObject>>>
        {
            /// <summary>
            /// Symbol computed before the load started. It is kept here because the loaded module
            /// item supplies only the object.
            /// </summary>
            public int objectSymbol;
            
            [DebuggerNonUserCode]
            internal PairWithObjectSymbol(int objectSymbol)
            {
                this.objectSymbol = objectSymbol;
            }
            
            /// <summary>
            /// Builds a fresh SuccessWithValue per call, so each completion carries the pair from
            /// its own load.
            /// </summary>
            public override FSharpAsync<Tuple<int, AlObject>> Invoke(ModuleItem<AlObject> mi)
            {
                AlObject item = mi.Item;
                Tuple<int, AlObject> pair = new Tuple<int, AlObject>(objectSymbol, item);
                return AsyncPrimitives.MakeAsync<Tuple<int, AlObject>>(new SuccessWithValue(pair));
            }
        }
        /// <summary>
        /// Completes an async activation with a fixed pair, which ends the object-lookup chain with
        /// its value.
        /// </summary>
        internal sealed class SuccessWithValue : FSharpFunc<AsyncActivation<Tuple<int, AlObject>>, AsyncReturn>
        {
            /// <summary>
            /// Pair fixed at construction and reported unchanged on every invocation.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Tuple<int, AlObject> value;
            
            [DebuggerNonUserCode]
            internal SuccessWithValue(Tuple<int, AlObject> value)
            {
                this.value = value;
            }
            
            /// <summary>
            /// Success reports the stored value through the given activation, ending the chain with
            /// no further steps.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Tuple<int, AlObject>> ctxt)
            {
                return AsyncActivation<Tuple<int, AlObject>>.Success(ctxt, value);
            }
        }
        /// <summary>
        /// Runs the module-item load and continues with PairWithObjectSymbol. The same activation
        /// is passed on, so a failed or cancelled load reaches the caller's continuations.
        /// </summary>
        internal sealed class BindObjectSymbol : FSharpFunc<AsyncActivation<Tuple<int, AlObject>>, AsyncReturn>
        {
            public int objectSymbol;
            /// <summary>
            /// Cold load computation from FindObjectReferenceFunction. It starts only when Invoke
            /// binds it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<ModuleItem<AlObject>> computation;
            
            [DebuggerNonUserCode]
            internal BindObjectSymbol(int objectSymbol, FSharpAsync<ModuleItem<AlObject>> computation)
            {
                this.objectSymbol = objectSymbol;
                this.computation = computation;
            }
            
            public override AsyncReturn Invoke(AsyncActivation<Tuple<int, AlObject>> ctxt)
            {
                // Bind runs computation and feeds its result to the continuation. A new
                // PairWithObjectSymbol is created per run, so it carries this step's symbol.
                return AsyncPrimitives.Bind<Tuple<int, AlObject>, ModuleItem<AlObject>>(ctxt, this.computation, new PairWithObjectSymbol(objectSymbol));
            }
        }
        /// <summary>
        /// First step of building a startup context. It creates a temporary package cache, grants
        /// it write access and schedules its agent start before the file provider and the context
        /// are built.
        /// </summary>
        internal sealed class CreatePackageCacheStep : FSharpFunc<Unit, FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>>
        {
            /// <summary>
            /// Workspace source the context will cover. It is passed unchanged along the whole
            /// startup chain.
            /// </summary>
            public WorkspaceSourceRef sourceRef;
            
            /// <summary>
            /// Logger given to the cache helper, the file provider, the parser adapter and the
            /// startup options.
            /// </summary>
            public ILogger logger;
            
            /// <summary>
            /// Optional depth, kept as None until ResolveSourceStep substitutes Transitive.
            /// </summary>
            public FSharpOption<PackageResolutionDepth> packageResolutionDepth;
            
            /// <summary>
            /// Optional object event, forwarded as is to the startup options with no default
            /// substituted.
            /// </summary>
            public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent;
            
            /// <summary>
            /// Optional declaration indexer, forwarded unchanged to the startup options.
            /// </summary>
            public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
            
            /// <summary>
            /// Optional loading mode. None becomes Synchronous in ResolveSourceStep.
            /// </summary>
            public FSharpOption<Synchronicity> loading;
            
            /// <summary>
            /// Optional flag. None becomes false in ResolveSourceStep.
            /// </summary>
            public FSharpOption<bool> isResolvingModulesUsingPackageCache;
            
            /// <summary>
            /// Optional formats. None becomes the default ModuleFormats value in ResolveSourceStep.
            /// </summary>
            public FSharpOption<ModuleFormats> acceptedModuleFormats;
            
            [DebuggerNonUserCode]
            internal CreatePackageCacheStep(WorkspaceSourceRef sourceRef, ILogger logger, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, FSharpOption<Synchronicity> loading, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.packageResolutionDepth = packageResolutionDepth;
                this.onObjectEvent = onObjectEvent;
                this.declarationIndexer = declarationIndexer;
                this.loading = loading;
                this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
                this.acceptedModuleFormats = acceptedModuleFormats;
            }
            
            /// <summary>
            /// Runs synchronously up to building the agent start. The file provider and the context
            /// come later through the bound steps.
            /// </summary>
            public override FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> Invoke(Unit unitVar)
            {
                // The helper is created from a temporary directory with the second argument left
                // null. The same helper instance is returned at the end alongside the context.
                TempPackageCacheHelper cacheHelper = TempPackageCacheHelper.FromTempDirectory(this.logger, null);
                // Write access is granted as a one-element list before the agent start is
                // scheduled.
                cacheHelper.AccessControl.Grant(FSharpList<AccessControl>.Cons(AccessControl.Write, FSharpList<AccessControl>.Empty));
                // StartAsync returns a cold computation. The agent starts when BindCompletionStep
                // binds it, which happens before the file provider is requested.
                FSharpAsync<Unit> agentStart = cacheHelper.Agent.StartAsync();
                // All inputs and the new helper are copied into the next step, because each step
                // holds only its own fields.
                return AsyncPrimitives.MakeAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>(new BindCompletionStep(this.sourceRef, this.logger, this.packageResolutionDepth, this.onObjectEvent, this.declarationIndexer, this.loading, this.isResolvingModulesUsingPackageCache, this.acceptedModuleFormats, cacheHelper, agentStart));
            }
        }
        /// <summary>
        /// Runs after the cache agent start completes. It requests a file provider for the source
        /// and hands it to BindFileProviderStep.
        /// </summary>
        internal sealed class StartPackageCacheStep : FSharpFunc<Unit, FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>>
        {
            public WorkspaceSourceRef sourceRef;
            
            public ILogger logger;
            
            public FSharpOption<PackageResolutionDepth> packageResolutionDepth;
            
            public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent;
            
            public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
            
            public FSharpOption<Synchronicity> loading;
            
            public FSharpOption<bool> isResolvingModulesUsingPackageCache;
            
            public FSharpOption<ModuleFormats> acceptedModuleFormats;
            
            /// <summary>
            /// Cache helper created in CreatePackageCacheStep. Its agent goes into the startup
            /// options, and the helper itself is returned with the context.
            /// </summary>
            public TempPackageCacheHelper packageCacheHelper;
            
            [DebuggerNonUserCode]
            internal StartPackageCacheStep(WorkspaceSourceRef sourceRef, ILogger logger, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, FSharpOption<Synchronicity> loading, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats, TempPackageCacheHelper packageCacheHelper)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.packageResolutionDepth = packageResolutionDepth;
                this.onObjectEvent = onObjectEvent;
                this.declarationIndexer = declarationIndexer;
                this.loading = loading;
                this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
                this.acceptedModuleFormats = acceptedModuleFormats;
                this.packageCacheHelper = packageCacheHelper;
            }
            
            /// <summary>
            /// _arg1 is the unit result of the agent start, so it carries no data.
            /// </summary>
            public override FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> Invoke(Unit _arg1)
            {
                // Two options are passed as None and the last as Some(true), independent of this
                // step's own loading field.
                FSharpAsync<IFileProvider> fileProvider = Typex_WorkspaceSourceRef.ToFileProvider(this.sourceRef, this.logger, (FSharpOption<Synchronicity>)null, (FSharpOption<bool>)null, FSharpOption<bool>.Some(true));
                return AsyncPrimitives.MakeAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>(new BindFileProviderStep(this.sourceRef, this.logger, this.packageResolutionDepth, this.onObjectEvent, this.declarationIndexer, this.loading, this.isResolvingModulesUsingPackageCache, this.acceptedModuleFormats, this.packageCacheHelper, fileProvider));
            }
        }
        /// <summary>
        /// Final step of the startup chain. It turns the file provider and the optional settings
        /// into WorkspaceStartupAgentOptions, wraps them in a WorkspaceStartupContext and returns
        /// it paired with the cache helper.
        /// </summary>
        internal sealed class ResolveSourceStep : FSharpFunc<IFileProvider, FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>>
        {
            public WorkspaceSourceRef sourceRef;
            
            public ILogger logger;
            
            public FSharpOption<PackageResolutionDepth> packageResolutionDepth;
            
            public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent;
            
            public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
            
            public FSharpOption<Synchronicity> loading;
            
            public FSharpOption<bool> isResolvingModulesUsingPackageCache;
            
            public FSharpOption<ModuleFormats> acceptedModuleFormats;
            
            public TempPackageCacheHelper packageCacheHelper;
            
            [DebuggerNonUserCode]
            internal ResolveSourceStep(WorkspaceSourceRef sourceRef, ILogger logger, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, FSharpOption<Synchronicity> loading, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats, TempPackageCacheHelper packageCacheHelper)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.packageResolutionDepth = packageResolutionDepth;
                this.onObjectEvent = onObjectEvent;
                this.declarationIndexer = declarationIndexer;
                this.loading = loading;
                this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
                this.acceptedModuleFormats = acceptedModuleFormats;
                this.packageCacheHelper = packageCacheHelper;
            }
            
            /// <summary>
            /// The context is built here but not started. StartIndexFunction starts it later from
            /// the returned pair.
            /// </summary>
            public override FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> Invoke(IFileProvider fileProvider)
            {
                IFileProvider provider = fileProvider;
                WorkspaceSourceRef source = this.sourceRef;
                WorkspaceStartupContext startupContext;
                // A null FSharpOption is None, so an omitted depth becomes Transitive.
                PackageResolutionDepth defaultDepth = PackageResolutionDepth.Transitive;
                PackageResolutionDepth depth;
                if (this.packageResolutionDepth == null)
                    depth = defaultDepth;
                else
                    depth = this.packageResolutionDepth.Value;
                bool useCache;
                // Module resolution through the package cache stays off unless the caller passes
                // Some(true).
                if (this.isResolvingModulesUsingPackageCache == null)
                    useCache = false;
                else
                    useCache = this.isResolvingModulesUsingPackageCache.Value;
                // Shared stateless resolver that defers to the library's default resolution for
                // every module path.
                DefaultPackageCachePathResolver pathResolver = DefaultPackageCachePathResolver.Instance;
                // No path-setting resolution is supplied. null is None for this option type.
                FSharpOption<PackagePathSettingResolution> pathSetting = null;
                // The options use the helper's own agent, started earlier in the chain, so the
                // context and the returned helper share one cache.
                IPackageCacheAgent cacheAgent = this.packageCacheHelper.Agent;
                ModuleFormats formats;
                // An omitted format set becomes default(ModuleFormats).
                if (this.acceptedModuleFormats == null)
                    formats = default(ModuleFormats);
                else
                    formats = this.acceptedModuleFormats.Value;
                FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> objectEvent = this.onObjectEvent;
                FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> indexer = this.declarationIndexer;
                // An omitted loading mode becomes Synchronous.
                Synchronicity defaultLoading = Synchronicity.Synchronous;
                Synchronicity loadingMode;
                if (this.loading == null)
                    loadingMode = defaultLoading;
                else
                    loadingMode = this.loading.Value;
                // Every value resolved above goes into one options object, together with a parser
                // adapter that uses the same logger as the context.
                startupContext = new WorkspaceStartupContext(new WorkspaceStartupAgentOptions(provider, source, depth, useCache, pathResolver, pathSetting, cacheAgent, formats, objectEvent, indexer, loadingMode, new CompilationUnitParserAdapter(this.logger), this.logger));
                // The helper travels with the context, so the step that finishes the index can
                // attach it to the resulting index.
                Tuple<WorkspaceStartupContext, TempPackageCacheHelper> result = new Tuple<WorkspaceStartupContext, TempPackageCacheHelper>(startupContext, this.packageCacheHelper);
                return AsyncPrimitives.MakeAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>(new SuccessWithStartupContext(result));
            }
        }
        /// <summary>
        /// Awaits the file provider computation and continues with ResolveSourceStep in the same
        /// activation.
        /// </summary>
        internal sealed class BindFileProviderStep : FSharpFunc<AsyncActivation<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>, AsyncReturn>
        {
            public WorkspaceSourceRef sourceRef;
            
            public ILogger logger;
            
            public FSharpOption<PackageResolutionDepth> packageResolutionDepth;
            
            public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent;
            
            public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
            
            public FSharpOption<Synchronicity> loading;
            
            public FSharpOption<bool> isResolvingModulesUsingPackageCache;
            
            public FSharpOption<ModuleFormats> acceptedModuleFormats;
            
            public TempPackageCacheHelper packageCacheHelper;
            /// <summary>
            /// Cold file-provider computation from StartPackageCacheStep. It runs only when Invoke
            /// binds it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<IFileProvider> computation;
            
            [DebuggerNonUserCode]
            internal BindFileProviderStep(WorkspaceSourceRef sourceRef, ILogger logger, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, FSharpOption<Synchronicity> loading, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats, TempPackageCacheHelper packageCacheHelper, FSharpAsync<IFileProvider> computation)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.packageResolutionDepth = packageResolutionDepth;
                this.onObjectEvent = onObjectEvent;
                this.declarationIndexer = declarationIndexer;
                this.loading = loading;
                this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
                this.acceptedModuleFormats = acceptedModuleFormats;
                this.packageCacheHelper = packageCacheHelper;
                this.computation = computation;
            }
            
            /// <summary>
            /// A failure while obtaining the file provider reaches the activation's error path, and
            /// no context is built.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> ctxt)
            {
                return AsyncPrimitives.Bind<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>, IFileProvider>(ctxt, this.computation, new ResolveSourceStep(this.sourceRef, this.logger, this.packageResolutionDepth, this.onObjectEvent, this.declarationIndexer, this.loading, this.isResolvingModulesUsingPackageCache, this.acceptedModuleFormats, this.packageCacheHelper));
            }
        }
        /// <summary>
        /// Awaits the cache agent start and then continues with StartPackageCacheStep. This fixes
        /// the order so the agent start has completed before the file provider is requested.
        /// </summary>
        internal sealed class BindCompletionStep : FSharpFunc<AsyncActivation<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>, AsyncReturn>
        {
            public WorkspaceSourceRef sourceRef;
            
            public ILogger logger;
            
            public FSharpOption<PackageResolutionDepth> packageResolutionDepth;
            
            public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent;
            
            public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
            
            public FSharpOption<Synchronicity> loading;
            
            public FSharpOption<bool> isResolvingModulesUsingPackageCache;
            
            public FSharpOption<ModuleFormats> acceptedModuleFormats;
            
            public TempPackageCacheHelper packageCacheHelper;
            /// <summary>
            /// Agent start computation. Its unit result is ignored by the next step.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            
            [DebuggerNonUserCode]
            internal BindCompletionStep(WorkspaceSourceRef sourceRef, ILogger logger, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, FSharpOption<Synchronicity> loading, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats, TempPackageCacheHelper packageCacheHelper, FSharpAsync<Unit> computation)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.packageResolutionDepth = packageResolutionDepth;
                this.onObjectEvent = onObjectEvent;
                this.declarationIndexer = declarationIndexer;
                this.loading = loading;
                this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
                this.acceptedModuleFormats = acceptedModuleFormats;
                this.packageCacheHelper = packageCacheHelper;
                this.computation = computation;
            }
            
            /// <summary>
            /// Each run builds a fresh StartPackageCacheStep holding the same helper created by
            /// CreatePackageCacheStep.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> ctxt)
            {
                return AsyncPrimitives.Bind<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>, Unit>(ctxt, this.computation, new StartPackageCacheStep(this.sourceRef, this.logger, this.packageResolutionDepth, this.onObjectEvent, this.declarationIndexer, this.loading, this.isResolvingModulesUsingPackageCache, this.acceptedModuleFormats, this.packageCacheHelper));
            }
        }
        /// <summary>
        /// Stateless adapter that exposes PackageCachePathResolvers.Default as an F# function
        /// value. One shared Instance is used.
        /// </summary>
        internal sealed class DefaultPackageCachePathResolver : FSharpFunc<FilePath, FSharpList<PackageCachePathResolution>>
        {
            [DebuggerNonUserCode]
            internal DefaultPackageCachePathResolver()
            {
            }
            
            /// <summary>
            /// Returns the candidate resolutions for the module path exactly as the library default
            /// produces them.
            /// </summary>
            public override FSharpList<PackageCachePathResolution> Invoke(FilePath modulePath)
            {
                return PackageCachePathResolvers.Default(modulePath);
            }
            
            internal static readonly AsyncWorkspaceHelpers.DefaultPackageCachePathResolver Instance = new AsyncWorkspaceHelpers.DefaultPackageCachePathResolver();
        }
        /// <summary>
        /// Adapter from the tupled parser signature the startup options take to defaultParser,
        /// which takes separate arguments. It binds the logger captured at construction.
        /// </summary>
        internal sealed class CompilationUnitParserAdapter : FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile>
        {
            public ILogger logger;
            
            [DebuggerNonUserCode]
            internal CompilationUnitParserAdapter(ILogger logger)
            {
                this.logger = logger;
            }
            
            /// <summary>
            /// Splits the triple into source file, preprocessor symbols and directives, then parses
            /// them with the captured logger.
            /// </summary>
            public override ParsedCompilationUnitFile Invoke(Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>> tupledArg)
            {
                SourceFileInfo sourceFile = tupledArg.Item1;
                FSharpSet<PreprocessorSymbol> symbols = tupledArg.Item2;
                FSharpList<CompilerDirective> directives = tupledArg.Item3;
                return CompilationUnitParsers.defaultParser(this.logger, sourceFile, symbols, directives);
            }
        }
        /// <summary>
        /// Ends the startup chain by completing the activation with the context and cache-helper
        /// pair.
        /// </summary>
        internal sealed class SuccessWithStartupContext : FSharpFunc<AsyncActivation<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Tuple<WorkspaceStartupContext, TempPackageCacheHelper> value;
            
            [DebuggerNonUserCode]
            internal SuccessWithStartupContext(Tuple<WorkspaceStartupContext, TempPackageCacheHelper> value)
            {
                this.value = value;
            }
            
            /// <summary>
            /// Success reports the stored pair through the activation, so whatever bound the
            /// startup computation receives it.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> ctxt)
            {
                return AsyncActivation<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>.Success(ctxt, value);
            }
        }
        /// <summary>
        /// Continuation for a finished startup pair. It starts the context, waits for the context's
        /// completion task and wraps the index with the cache helper. All of this runs with a
        /// compensation computation under the caller's cancellation token.
        /// </summary>
        internal sealed class StartIndexFunction : FSharpFunc<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>, FSharpAsync<TempWorkspaceSymbolIndex>>
        {
            [DebuggerNonUserCode]
            internal StartIndexFunction()
            {
            }
            
            /// <summary>
            /// Item1 is the context and Item2 is the helper from ResolveSourceStep.
            /// </summary>
            public override FSharpAsync<TempWorkspaceSymbolIndex> Invoke(Tuple<WorkspaceStartupContext, TempPackageCacheHelper> _arg3)
            {
                WorkspaceStartupContext indexHelper = _arg3.Item1;
                TempPackageCacheHelper cacheHelper = _arg3.Item2;
                FSharpAsync<TempWorkspaceSymbolIndex> indexComputation;
                // StartAsync is only built here. It runs when ComposeIndexCompletion binds it as
                // the first step of the index computation.
                FSharpAsync<Unit> unitStep = indexHelper.StartAsync();
                // ComposeIndexCompletion receives this StartAsync computation now, before unitStep
                // is reassigned below.
                indexComputation = AsyncPrimitives.MakeAsync<TempWorkspaceSymbolIndex>(new ComposeIndexCompletion(indexHelper, cacheHelper, unitStep));
                // unitStep is reused. The delayed StartIndexHelperFunction built from the same
                // context becomes the compensation passed to CancellableCompensatedIndex.
                unitStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StartIndexHelperFunction(indexHelper));
                // The outer Delay defers reading the cancellation token until the returned
                // computation starts, so the token of the run that executes it is used.
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TempWorkspaceSymbolIndex>(new CancellableCompensatedIndex(indexComputation, unitStep));
            }
            
            internal static readonly AsyncWorkspaceHelpers.StartIndexFunction Instance = new AsyncWorkspaceHelpers.StartIndexFunction();
        }
        /// <summary>
        /// Completes a unit activation. F# represents the unit value as null, which is why null is
        /// passed.
        /// </summary>
        internal sealed class ReturnUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal ReturnUnitSuccess()
            {
            }
            
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
            
            internal static readonly AsyncWorkspaceHelpers.ReturnUnitSuccess Instance = new AsyncWorkspaceHelpers.ReturnUnitSuccess();
        }
        internal sealed partial class StartIndexHelperFunction : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Context this function was built from. StartIndexFunction uses an instance as the
            /// compensation computation.
            /// </summary>
            public WorkspaceStartupContext indexHelper;
            
            [DebuggerNonUserCode]
            internal StartIndexHelperFunction(WorkspaceStartupContext indexHelper)
            {
                this.indexHelper = indexHelper;
            }
        }
        /// <summary>
        /// Handler for a compensation that finished normally. It passes the main computation's
        /// outcome, the compensation's success as case 1, and the three caller continuations to
        /// CompensationContinuations.Complete.
        /// </summary>
        internal sealed class ContinueOnSuccess<TValue, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
        {
            /// <summary>
            /// Outcome of the main computation, captured before the compensation's own result is
            /// known.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TValue, TError, TCancel> compResult;
            
            /// <summary>
            /// Caller's success continuation, handed on unchanged.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TValue, Unit> tupledArg0;
            
            /// <summary>
            /// Caller's error continuation, handed on unchanged.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;
            
            /// <summary>
            /// Caller's cancellation continuation, typed by TCancel.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;
            
            [DebuggerNonUserCode]
            internal ContinueOnSuccess(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }
            
            /// <summary>
            /// The compensation's outcome is case 1 carrying the null unit value. Complete receives
            /// both choices together.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                CompensationContinuations.Complete<TValue, TError, TCancel, Exception, Exception>(this.compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), this.tupledArg0, this.tupledArg1, this.tupledArg2);
                return null;
            }
        }
        /// <summary>
        /// Handler for a compensation that failed. It passes the compensation's exception with the
        /// unchanged main outcome to Complete.
        /// </summary>
        internal sealed class ContinueOnError<TValue, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TValue, TError, TCancel> compResult;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TValue, Unit> tupledArg0;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;
            
            [DebuggerNonUserCode]
            internal ContinueOnError(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }
            
            /// <summary>
            /// The compensation's exception is wrapped as case 2 of its choice.
            /// </summary>
            public override Unit Invoke(Exception exn)
            {
                CompensationContinuations.Complete<TValue, TError, TCancel, Exception, Exception>(this.compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
                return null;
            }
        }
        /// <summary>
        /// Handler for a cancelled compensation. It passes the cancellation exception with the
        /// unchanged main outcome to Complete.
        /// </summary>
        internal sealed class ContinueOnCancel<TValue, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TValue, TError, TCancel> compResult;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TValue, Unit> tupledArg0;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;
            
            [DebuggerNonUserCode]
            internal ContinueOnCancel(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }
            
            /// <summary>
            /// The cancellation is wrapped as case 3, and the last type argument matches
            /// OperationCanceledException.
            /// </summary>
            public override Unit Invoke(OperationCanceledException exn)
            {
                CompensationContinuations.Complete<TValue, TError, TCancel, Exception, OperationCanceledException>(this.compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
                return null;
            }
        }
        /// <summary>
        /// Success handler for the index computation. It packs the index as case 1 and passes it,
        /// with the compensation and the caller's three continuations, to CompensateThenContinue.
        /// </summary>
        internal sealed class SymbolIndexSuccessHandler : FSharpFunc<TempWorkspaceSymbolIndex, Unit>
        {
            /// <summary>
            /// Compensation computation. RunWithCompensation gives the same instance to all three
            /// handlers, so whichever outcome occurs is paired with it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TempWorkspaceSymbolIndex, Unit> onNext;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;
            
            [DebuggerNonUserCode]
            internal SymbolIndexSuccessHandler(FSharpAsync<Unit> compensation, FSharpFunc<TempWorkspaceSymbolIndex, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            
            /// <summary>
            /// x is the finished TempWorkspaceSymbolIndex.
            /// </summary>
            public override Unit Invoke(TempWorkspaceSymbolIndex x)
            {
                CompensationContinuations.CompensateThenContinue<TempWorkspaceSymbolIndex, Exception, OperationCanceledException>(this.compensation, FSharpChoice<TempWorkspaceSymbolIndex, Exception, OperationCanceledException>.NewChoice1Of3(x), this.onNext, this.onError, this.onCancel);
                return null;
            }
        }
        /// <summary>
        /// Error handler for the index computation. It packs the exception as case 2 and passes it,
        /// with the compensation and the caller's continuations, to CompensateThenContinue.
        /// </summary>
        internal sealed class SymbolIndexErrorHandler : FSharpFunc<Exception, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TempWorkspaceSymbolIndex, Unit> onNext;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;
            
            [DebuggerNonUserCode]
            internal SymbolIndexErrorHandler(FSharpAsync<Unit> compensation, FSharpFunc<TempWorkspaceSymbolIndex, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            
            /// <summary>
            /// exn is the failure raised by the index computation, for example from the completion
            /// task.
            /// </summary>
            public override Unit Invoke(Exception exn)
            {
                CompensationContinuations.CompensateThenContinue<TempWorkspaceSymbolIndex, Exception, OperationCanceledException>(this.compensation, FSharpChoice<TempWorkspaceSymbolIndex, Exception, OperationCanceledException>.NewChoice2Of3(exn), this.onNext, this.onError, this.onCancel);
                return null;
            }
        }
        /// <summary>
        /// Cancellation handler for the index computation. It packs the cancellation as case 3 and
        /// passes it, with the compensation and the caller's continuations, to
        /// CompensateThenContinue.
        /// </summary>
        internal sealed class SymbolIndexCancelHandler : FSharpFunc<OperationCanceledException, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TempWorkspaceSymbolIndex, Unit> onNext;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;
            
            [DebuggerNonUserCode]
            internal SymbolIndexCancelHandler(FSharpAsync<Unit> compensation, FSharpFunc<TempWorkspaceSymbolIndex, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            
            /// <summary>
            /// exn is the cancellation raised while the index computation ran under ct.
            /// </summary>
            public override Unit Invoke(OperationCanceledException exn)
            {
                CompensationContinuations.CompensateThenContinue<TempWorkspaceSymbolIndex, Exception, OperationCanceledException>(this.compensation, FSharpChoice<TempWorkspaceSymbolIndex, Exception, OperationCanceledException>.NewChoice3Of3(exn), this.onNext, this.onError, this.onCancel);
                return null;
            }
        }
        /// <summary>
        /// Starts the index computation with the three handlers under a fixed token. Its argument,
        /// a triple of success, error and cancel continuations, has the shape
        /// FSharpAsync.FromContinuations supplies.
        /// </summary>
        internal sealed class RunWithCompensation : FSharpFunc<Tuple<FSharpFunc<TempWorkspaceSymbolIndex, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<TempWorkspaceSymbolIndex> computation;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            
            /// <summary>
            /// Token passed to StartWithContinuations. Cancelling it cancels the index computation
            /// started here.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CancellationToken ct;
            
            [DebuggerNonUserCode]
            internal RunWithCompensation(FSharpAsync<TempWorkspaceSymbolIndex> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }
            
            /// <summary>
            /// The three items are the caller's success, error and cancel continuations, in that
            /// order.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpFunc<TempWorkspaceSymbolIndex, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
            {
                FSharpFunc<TempWorkspaceSymbolIndex, Unit> onNext = tupledArg.Item1;
                FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
                // StartWithContinuations runs the computation on the current thread until its
                // first asynchronous wait, then invokes exactly one handler for the outcome. Each
                // handler carries the same compensation and the caller's three continuations.
                FSharpAsync.StartWithContinuations<TempWorkspaceSymbolIndex>(this.computation, new SymbolIndexSuccessHandler(this.compensation, onNext, onError, onCancel), new SymbolIndexErrorHandler(this.compensation, onNext, onError, onCancel), new SymbolIndexCancelHandler(this.compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(this.ct));
                return null;
            }
        }
        /// <summary>
        /// Binder that receives the current cancellation token. It builds an async from the
        /// continuation function that CompensationContinuations.StartWithCompensation returns for
        /// the computation, the compensation and that token.
        /// </summary>
        internal sealed class WithCompensationFromCancellation : FSharpFunc<CancellationToken, FSharpAsync<TempWorkspaceSymbolIndex>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<TempWorkspaceSymbolIndex> computation;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            
            [DebuggerNonUserCode]
            internal WithCompensationFromCancellation(FSharpAsync<TempWorkspaceSymbolIndex> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }
            
            /// <summary>
            /// ct is the token read by CancellableCompensatedIndex from the running async.
            /// </summary>
            public override FSharpAsync<TempWorkspaceSymbolIndex> Invoke(CancellationToken ct)
            {
                return FSharpAsync.FromContinuations<TempWorkspaceSymbolIndex>(CompensationContinuations.StartWithCompensation(this.computation, this.compensation, ct));
            }
        }
        /// <summary>
        /// Reads the cancellation-token computation and passes the token to the binder within the
        /// same activation.
        /// </summary>
        internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<TempWorkspaceSymbolIndex>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<CancellationToken, FSharpAsync<TempWorkspaceSymbolIndex>> binder;
            
            [DebuggerNonUserCode]
            internal BindCancellationToken(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<TempWorkspaceSymbolIndex>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            
            /// <summary>
            /// Bind keeps the caller's activation, so the compensated index result flows straight
            /// back to it.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<TempWorkspaceSymbolIndex> ctxt)
            {
                return AsyncPrimitives.Bind<TempWorkspaceSymbolIndex, CancellationToken>(ctxt, this.computation, this.binder);
            }
        }
        /// <summary>
        /// Delay body that reads the ambient cancellation token when the computation starts and
        /// binds it to WithCompensationFromCancellation.
        /// </summary>
        internal sealed class CancellableCompensatedIndex : FSharpFunc<Unit, FSharpAsync<TempWorkspaceSymbolIndex>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<TempWorkspaceSymbolIndex> computation;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            
            [DebuggerNonUserCode]
            internal CancellableCompensatedIndex(FSharpAsync<TempWorkspaceSymbolIndex> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }
            
            public override FSharpAsync<TempWorkspaceSymbolIndex> Invoke(Unit unitVar)
            {
                // FSharpAsync.CancellationToken yields the token of the async run that executes
                // this step, not one fixed at construction.
                FSharpAsync<CancellationToken> token = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken, FSharpAsync<TempWorkspaceSymbolIndex>> binder = new WithCompensationFromCancellation(this.computation, this.compensation);
                // A new binder is created per run, holding the same computation and compensation.
                return AsyncPrimitives.MakeAsync<TempWorkspaceSymbolIndex>(new BindCancellationToken(token, binder));
            }
        }
        /// <summary>
        /// Awaits the startup pair and continues with the shared StartIndexFunction instance.
        /// </summary>
        internal sealed class BindStartupContext : FSharpFunc<AsyncActivation<TempWorkspaceSymbolIndex>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> computation;
            
            [DebuggerNonUserCode]
            internal BindStartupContext(FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> computation)
            {
                this.computation = computation;
            }
            
            /// <summary>
            /// The shared StartIndexFunction has no fields, so reusing one instance across runs is
            /// enough.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<TempWorkspaceSymbolIndex> ctxt)
            {
                return AsyncPrimitives.Bind<TempWorkspaceSymbolIndex, Tuple<WorkspaceStartupContext, TempPackageCacheHelper>>(ctxt, this.computation, StartIndexFunction.Instance);
            }
        }
        /// <summary>
        /// Entry for a default symbol index. It builds the startup pair with
        /// WorkspaceSymbolIndexHelper.CreateDefaultAsync and then starts the index from that pair.
        /// </summary>
        internal sealed class CreateDefaultSymbolIndex : FSharpFunc<Unit, FSharpAsync<TempWorkspaceSymbolIndex>>
        {
            public WorkspaceSourceRef sourceRef;
            
            public ILogger logger;
            
            public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent;
            
            public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
            
            [DebuggerNonUserCode]
            internal CreateDefaultSymbolIndex(WorkspaceSourceRef sourceRef, ILogger logger, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.onObjectEvent = onObjectEvent;
                this.declarationIndexer = declarationIndexer;
            }
            
            public override FSharpAsync<TempWorkspaceSymbolIndex> Invoke(Unit unitVar)
            {
                // Only source, logger, event and indexer are supplied. The other four options are
                // passed as None.
                FSharpAsync<Tuple<WorkspaceStartupContext, TempPackageCacheHelper>> startup = WorkspaceSymbolIndexHelper.CreateDefaultAsync(this.sourceRef, this.logger, null, this.onObjectEvent, this.declarationIndexer, null, null, null);
                return AsyncPrimitives.MakeAsync<TempWorkspaceSymbolIndex>(new BindStartupContext(startup));
            }
        }
        /// <summary>
        /// Runs after StartAsync completes. It waits on the context's completion task for the
        /// finished index, then wraps the index with the cache helper.
        /// </summary>
        internal sealed class BuildSymbolIndexFromHelper : FSharpFunc<Unit, FSharpAsync<TempWorkspaceSymbolIndex>>
        {
            public WorkspaceStartupContext indexHelper;
            
            public TempPackageCacheHelper cacheHelper;
            
            [DebuggerNonUserCode]
            internal BuildSymbolIndexFromHelper(WorkspaceStartupContext indexHelper, TempPackageCacheHelper cacheHelper)
            {
                this.indexHelper = indexHelper;
                this.cacheHelper = cacheHelper;
            }
            
            public override FSharpAsync<TempWorkspaceSymbolIndex> Invoke(Unit _arg5)
            {
                // AwaitTask turns the completion task into an async. If that task faults or is
                // cancelled, the failure reaches the activation through BindResetRefCompletion.
                FSharpAsync<ResetRef<WorkspaceSymbolIndex>> completion = FSharpAsync.AwaitTask<ResetRef<WorkspaceSymbolIndex>>(this.indexHelper.completion.Task);
                return AsyncPrimitives.MakeAsync<TempWorkspaceSymbolIndex>(new BindResetRefCompletion(this.cacheHelper, completion));
            }
        }
        /// <summary>
        /// Takes the finished ResetRef, reads its Value and pairs that index with the cache helper
        /// in a TempWorkspaceSymbolIndex.
        /// </summary>
        internal sealed class WrapResetRefIndex : FSharpFunc<ResetRef<WorkspaceSymbolIndex>, FSharpAsync<TempWorkspaceSymbolIndex>>
        {
            public TempPackageCacheHelper cacheHelper;
            
            [DebuggerNonUserCode]
            internal WrapResetRefIndex(TempPackageCacheHelper cacheHelper)
            {
                this.cacheHelper = cacheHelper;
            }
            
            public override FSharpAsync<TempWorkspaceSymbolIndex> Invoke(ResetRef<WorkspaceSymbolIndex> symbolIndex)
            {
                // Value is read once at completion, so the new object holds the index present at
                // that moment.
                TempWorkspaceSymbolIndex index = new TempWorkspaceSymbolIndex(symbolIndex.Value, this.cacheHelper);
                return AsyncPrimitives.MakeAsync<TempWorkspaceSymbolIndex>(new ReturnSymbolIndex(index));
            }
        }
        /// <summary>
        /// Completes the activation with the wrapped index, ending the index chain.
        /// </summary>
        internal sealed class ReturnSymbolIndex : FSharpFunc<AsyncActivation<TempWorkspaceSymbolIndex>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TempWorkspaceSymbolIndex value;
            
            [DebuggerNonUserCode]
            internal ReturnSymbolIndex(TempWorkspaceSymbolIndex value)
            {
                this.value = value;
            }
            
            public override AsyncReturn Invoke(AsyncActivation<TempWorkspaceSymbolIndex> ctxt)
            {
                return AsyncActivation<TempWorkspaceSymbolIndex>.Success(ctxt, value);
            }
        }
        /// <summary>
        /// Awaits the completion computation and continues with WrapResetRefIndex in the same
        /// activation.
        /// </summary>
        internal sealed class BindResetRefCompletion : FSharpFunc<AsyncActivation<TempWorkspaceSymbolIndex>, AsyncReturn>
        {
            public TempPackageCacheHelper cacheHelper;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<ResetRef<WorkspaceSymbolIndex>> computation;
            
            [DebuggerNonUserCode]
            internal BindResetRefCompletion(TempPackageCacheHelper cacheHelper, FSharpAsync<ResetRef<WorkspaceSymbolIndex>> computation)
            {
                this.cacheHelper = cacheHelper;
                this.computation = computation;
            }
            
            public override AsyncReturn Invoke(AsyncActivation<TempWorkspaceSymbolIndex> ctxt)
            {
                return AsyncPrimitives.Bind<TempWorkspaceSymbolIndex, ResetRef<WorkspaceSymbolIndex>>(ctxt, this.computation, new WrapResetRefIndex(this.cacheHelper));
            }
        }
        /// <summary>
        /// First bind of the index computation. It runs the context's StartAsync and only
        /// afterwards waits on the completion task, so the completion is not awaited before the
        /// start has run.
        /// </summary>
        internal sealed class ComposeIndexCompletion : FSharpFunc<AsyncActivation<TempWorkspaceSymbolIndex>, AsyncReturn>
        {
            public WorkspaceStartupContext indexHelper;
            
            public TempPackageCacheHelper cacheHelper;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            
            [DebuggerNonUserCode]
            internal ComposeIndexCompletion(WorkspaceStartupContext indexHelper, TempPackageCacheHelper cacheHelper, FSharpAsync<Unit> computation)
            {
                this.indexHelper = indexHelper;
                this.cacheHelper = cacheHelper;
                this.computation = computation;
            }
            
            public override AsyncReturn Invoke(AsyncActivation<TempWorkspaceSymbolIndex> ctxt)
            {
                // The unit result of StartAsync is dropped. BuildSymbolIndexFromHelper needs only
                // the context and the helper.
                return AsyncPrimitives.Bind<TempWorkspaceSymbolIndex, Unit>(ctxt, this.computation, new BuildSymbolIndexFromHelper(this.indexHelper, this.cacheHelper));
            }
        }
        /// <summary>
        /// Resumable state machine for an async value-task method that disposes a
        /// TempWorkspaceSymbolIndex's package cache helper. ResumptionPoint 0 is the first entry,
        /// and 1 means resuming after the disposal wait.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal struct DisposeIndexStateMachine : IAsyncStateMachine, IResumableStateMachine<IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder>>
        {
            /// <summary>
            /// Builder data. The builder completes or faults the ValueTask handed to the caller.
            /// </summary>
            public IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder> Data;
            
            /// <summary>
            /// Where MoveNext continues. It is set to 1 only when disposal did not finish
            /// synchronously.
            /// </summary>
            public int ResumptionPoint;
            
            /// <summary>
            /// Index whose PackageCacheHelper is disposed.
            /// </summary>
            public TempWorkspaceSymbolIndex @this;
            
            /// <summary>
            /// Awaiter kept across the suspension so the resumed run can read its result.
            /// </summary>
            public ValueTaskAwaiter awaiter;
            
            void IAsyncStateMachine.MoveNext()
            {
                Exception error = null;
                int resumptionPoint = this.ResumptionPoint;
                try
                {
                    bool isCompleted;
                    // On resume, the awaiter stored before suspending is already complete, so the
                    // code goes straight to reading its result.
                    if (resumptionPoint == 1)
                    {
                        isCompleted = true;
                    }
                    else
                    {
                        // Disposal goes through the helper's IAsyncDisposable implementation.
                        ValueTask disposal = ((IAsyncDisposable)this.@this.PackageCacheHelper).DisposeAsync();
                        this.awaiter = disposal.GetAwaiter();
                        isCompleted = this.awaiter.IsCompleted;
                        // When disposal does not finish synchronously, the state is set to 1
                        // before registering, so the next MoveNext does not start a second
                        // disposal.
                        if (!isCompleted)
                        {
                            this.ResumptionPoint = 1;
                        }
                    }
                    if (isCompleted)
                    {
                        // GetResult rethrows any disposal failure. The catch below routes it to
                        // SetException instead of SetResult.
                        this.awaiter.GetResult();
                        // Clearing the awaiter drops its reference once its result has been read.
                        this.awaiter = default(ValueTaskAwaiter);
                        this.Data.MethodBuilder.SetResult();
                    }
                    else
                    {
                        ICriticalNotifyCompletion awaitable = this.awaiter;
                        // The builder is given ref this and calls MoveNext on this state machine
                        // once the awaiter completes.
                        this.Data.MethodBuilder.AwaitUnsafeOnCompleted<ICriticalNotifyCompletion, AsyncWorkspaceHelpers.DisposeIndexStateMachine>(ref awaitable, ref this);
                    }
                }
                catch (Exception exc)
                {
                    // Non-Exception objects thrown from other languages arrive as
                    // RuntimeWrappedException, so the wrapped object is unwrapped before being
                    // reported.
                    object obj = exc is RuntimeWrappedException ? ((RuntimeWrappedException)exc).WrappedException : exc;
                    error = (Exception)obj;
                }
                // Failures are reported once, after the try block, through SetException.
                if (error != null)
                {
                    this.Data.MethodBuilder.SetException(error);
                }
            }
            
            /// <summary>
            /// Forwards the state machine reference to the builder, as the IAsyncStateMachine
            /// contract requires.
            /// </summary>
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine state)
            {
                this.Data.MethodBuilder.SetStateMachine(state);
            }
            
            /// <summary>
            /// Exposes the current resumption point to the resumable-code interface.
            /// </summary>
            int IResumableStateMachine<IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder>>.ResumptionPoint
            {
                get { return this.ResumptionPoint; }
            }
            
            /// <summary>
            /// Gives that interface read and write access to the builder data held in this struct.
            /// </summary>
            IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder> IResumableStateMachine<IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder>>.Data
            {
                get { return this.Data; }
                set { this.Data = value; }
            }
        }
    }
}
