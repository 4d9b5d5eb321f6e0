/*
 * Searches each object in a workspace symbol index for references to given declarations, returning
 * the matching links and the objects that could not be searched. findTask combines the token
 * passed to the function from findAsync with the options' token, so either one can stop the run.
 * Objects are taken in ObjectSymbols order, screened by the structural candidate check, loaded
 * asynchronously, searched by FindUsages and filtered through IncludeLink. A failure ends the
 * query unless SkipFailedObjects is set, in which case it is logged and recorded and the loop
 * moves on; a cancellation is never recorded as a skip.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>A usages search: the declarations to find, which objects to search, and how failures are handled.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UsagesQueryOptions
    {
        internal readonly WorkspaceSymbolIndex symbols;
        internal readonly DeclarationReferenceSearchOptions search;
        internal readonly bool skipFailedObjects;
        /// <summary>
        /// Combined with the token given to the returned function; cancelling either one stops the
        /// search at the next object check or during a load.
        /// </summary>
        internal readonly CancellationToken cancellationToken;
        /// <summary>
        /// May be null: the search calls it with a null-conditional call, so a null logger only
        /// suppresses the skip warning.
        /// </summary>
        internal readonly Serilog.ILogger logger;

        /// <summary>
        /// Stores every argument as given; nothing is validated or copied here.
        /// </summary>
        public UsagesQueryOptions(WorkspaceSymbolIndex symbols, DeclarationReferenceSearchOptions search, bool skipFailedObjects, CancellationToken cancellationToken, Serilog.ILogger logger)
        {
            this.symbols = symbols;
            this.search = search;
            this.skipFailedObjects = skipFailedObjects;
            this.cancellationToken = cancellationToken;
            this.logger = logger;
        }

        public WorkspaceSymbolIndex Symbols => symbols;
        public DeclarationReferenceSearchOptions Search => search;
        /// <summary>When set, an object that fails to load or search is reported and skipped instead of failing the query.</summary>
        public bool SkipFailedObjects => skipFailedObjects;
        public CancellationToken CancellationToken => cancellationToken;
        public Serilog.ILogger Logger => logger;
    }

    /// <summary>An object the search could not cover, with the reason.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UsagesQuerySkippedObject
    {
        /// <summary>
        /// The index symbol of the skipped object as enumerated from ObjectSymbols; reason holds
        /// the failing exception's Message.
        /// </summary>
        internal readonly int objectSymbol;
        internal readonly string reason;

        public UsagesQuerySkippedObject(int objectSymbol, string reason)
        {
            this.objectSymbol = objectSymbol;
            this.reason = reason;
        }

        public int ObjectSymbol => objectSymbol;
        public string Reason => reason;
    }

    /// <summary>The usages found, in object order, and the objects that were skipped.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UsagesQueryPipelineResult
    {
        /// <summary>
        /// Links are grouped by object in enumeration order and, within an object, kept in the
        /// order FindUsages yields them; nothing is deduplicated.
        /// </summary>
        internal readonly Link[] usages;
        internal readonly UsagesQuerySkippedObject[] skippedObjects;

        public UsagesQueryPipelineResult(Link[] usages, UsagesQuerySkippedObject[] skippedObjects)
        {
            this.usages = usages;
            this.skippedObjects = skippedObjects;
        }

        public Link[] Usages => usages;
        public UsagesQuerySkippedObject[] SkippedObjects => skippedObjects;
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class UsagesQuery
    {
        /// <summary>
        /// Searches every candidate object (accepted by the filter, parsed without error) for the
        /// target declarations and keeps the links the search accepts.
        /// </summary>
        public static FSharpFunc<CancellationToken, Task<UsagesQueryPipelineResult>> findAsync(UsagesQueryOptions options) =>
            FuncConvert.FromFunc<CancellationToken, Task<UsagesQueryPipelineResult>>(ct => findTask(options, ct));

        static async Task<UsagesQueryPipelineResult> findTask(UsagesQueryOptions options, CancellationToken ct)
        {
            WorkspaceSymbolIndex symbols = options.symbols;
            DeclarationReferenceSearchOptions search = options.search;
            // The linked source is disposed when the method returns, after the loop has stopped
            // using its token.
            using var linked = CancellationTokenSource.CreateLinkedTokenSource(ct, options.cancellationToken);
            var links = new List<Link>();
            var skipped = new List<UsagesQuerySkippedObject>();
            foreach (int symbol in symbols.ObjectSymbols)
            {
                // Checked once per object before any work on it, so a cancellation during the
                // search of one object is seen here on the next iteration.
                linked.Token.ThrowIfCancellationRequested();
                // Objects that fail the structural check are passed over silently and never appear
                // in the skipped list.
                if (!UsageObjectCandidateAnalysis.isStructuralObjectCandidate(symbols, search, symbol))
                    continue;
                // Links are added as they are found, so if an object throws part-way through its
                // search and is then skipped, the links already added for it stay in the result.
                try
                {
                    // The load runs with the linked token, so cancellation during loading surfaces
                    // as OperationCanceledException, which the catch filter below never handles.
                    AlObject body = (await FSharpAsync.StartAsTask(Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(symbols, symbol), null,
                        FSharpOption<CancellationToken>.Some(linked.Token))).Item;
                    // Every object is searched for the same declaration (the search's ObjectSymbol
                    // and Target), together with the loaded body, the object's own symbol and its
                    // module id.
                    var find = new FindUsages.FindUsageOptions(search.ObjectSymbol, search.Target, body, symbol, symbols.ModuleId(symbol), symbols);
                    foreach (Link link in FindUsages.findUsages(find))
                        if (search.IncludeLink.Invoke(link))
                            links.Add(link);
                }
                catch (Exception ex) when (options.skipFailedObjects && ex is not OperationCanceledException)
                {
                    // The warning carries the exception and the object's name as looked up in the
                    // index.
                    options.logger?.Warning(ex, "Usages search skipped object {Object}", symbols.Name(symbol));
                    // Only the exception message is kept in the result, not the exception itself.
                    skipped.Add(new UsagesQuerySkippedObject(symbol, ex.Message));
                }
            }
            // Snapshots both lists into arrays; an empty index or one with no candidates yields
            // two empty arrays.
            return new UsagesQueryPipelineResult([.. links], [.. skipped]);
        }
    }
}
