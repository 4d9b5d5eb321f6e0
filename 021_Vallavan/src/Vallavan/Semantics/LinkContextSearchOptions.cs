using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Semantics;

/// <summary>
/// The links found in one object and what LinkContextSearch.links needs to place them in that
/// object's syntax: its module, its syntax, its symbol and the index.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class LinkContextSearchOptions
{
    public LinkContextSearchOptions(FSharpList<Link> links, Guid module, AlObject @object, int referencePosition, WorkspaceSymbolIndex doc, ILogger logger)
    {
        Links = links;
        Module = module;
        Object = @object;
        ReferencePosition = referencePosition;
        Doc = doc;
        Logger = logger;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<Link> Links { get; }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Guid Module { get; }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public AlObject Object { get; }

    /// <summary>The symbol of the object the links were found in.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int ReferencePosition { get; }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public WorkspaceSymbolIndex Doc { get; }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public ILogger Logger { get; }
}
