using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Carries the options of an object-symbol query over the workspace's <see cref="WorkspaceSymbolIndex"/>.
/// </summary>
[Serializable]
[NoEquality]
[NoComparison]
public sealed class SymbolsQueryOptions {
    /// <summary>
    /// Keeps fields and properties through trimming for readers that reach them by reflection.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
        | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(SymbolsQueryOptions))]
    public SymbolsQueryOptions(
        WorkspaceSymbolIndex symbols,
        Regex query,
        ImmutableArray<SymbolKind> kinds,
        FSharpFunc<int, bool> objectScope,
        bool includeExtensions) {
        this.symbolIndex = symbols;
        this.queryPattern = query;
        this.kindFilter = kinds;
        this.objectScopeFilter = objectScope;
        this.includeExtensionMethods = includeExtensions;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal WorkspaceSymbolIndex symbolIndex;
    public WorkspaceSymbolIndex Symbols => symbolIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Regex queryPattern;
    public Regex Query => queryPattern;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ImmutableArray<SymbolKind> kindFilter;
    public ImmutableArray<SymbolKind> Kinds => kindFilter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpFunc<int, bool> objectScopeFilter;
    public FSharpFunc<int, bool> ObjectScope => objectScopeFilter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool includeExtensionMethods;
    public bool IncludeExtensions => includeExtensionMethods;

    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString() =>
        $"SymbolsQueryOptions {{ Symbols = {this.Symbols}, Query = {this.Query}, Kinds = {this.Kinds}, ObjectScope = {this.ObjectScope}, IncludeExtensions = {this.IncludeExtensions} }}";
}

/// <summary>
/// Carries one object-symbol index hit, pairing the object node with its symbol kind, name, path and optional
/// member match.
/// </summary>
[Serializable]
[NoEquality]
[NoComparison]
public sealed class SymbolsQueryResult {
    /// <summary>
    /// Keeps every field and property available to reflective readers when trimming is on.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
        | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(SymbolsQueryResult))]
    public SymbolsQueryResult(
        ObjectSymbolIndexNode @object,
        SymbolKind kind,
        string name,
        PrismPath path,
        FSharpValueOption<ObjectIndexSearchResult<SymbolContext>> member) {
        this.objectNode = @object;
        this.symbolKind = kind;
        this.symbolName = name;
        this.prismPath = path;
        this.memberMatch = member;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ObjectSymbolIndexNode objectNode;
    public ObjectSymbolIndexNode Object => objectNode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal SymbolKind symbolKind;
    public SymbolKind Kind => symbolKind;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string symbolName;
    public string Name => symbolName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PrismPath prismPath;
    public PrismPath Path => prismPath;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpValueOption<ObjectIndexSearchResult<SymbolContext>> memberMatch;
    public FSharpValueOption<ObjectIndexSearchResult<SymbolContext>> Member => memberMatch;

    /// <summary>
    /// Prints all five fields with their names; Member shows as ValueNone or ValueSome with its
    /// contents.
    /// </summary>
    public override string ToString() =>
        $"SymbolsQueryResult {{ Object = {this.Object}, Kind = {this.Kind}, Name = {this.Name}, Path = {this.Path}, Member = {this.Member} }}";
}
