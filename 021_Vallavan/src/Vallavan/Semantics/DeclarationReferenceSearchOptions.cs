using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics;

/// <summary>
/// What a usage search looks for: the declaration, the object that declares it when known, which
/// objects to search, whether versions of one object count once, and which found links to keep.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DeclarationReferenceSearchOptions
{
    public DeclarationReferenceSearchOptions(DeclarationTarget target, FSharpValueOption<int> objectSymbol, SearchObjectFilter filter, FSharpValueOption<bool> deduplicateByVersion, FSharpFunc<Link, bool> includeLink)
    {
        Target = target;
        ObjectSymbol = objectSymbol;
        Filter = filter;
        DeduplicateByVersion = deduplicateByVersion;
        IncludeLink = includeLink;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public DeclarationTarget Target { get; }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpValueOption<int> ObjectSymbol { get; }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public SearchObjectFilter Filter { get; }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpValueOption<bool> DeduplicateByVersion { get; }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpFunc<Link, bool> IncludeLink { get; }
}
