using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>
/// What the reports write of a graph node: an indexed (symbolic) node answers from the index, a
/// syntactic node only from what its reference says.
/// </summary>
public static partial class Typex_WorkspaceSymbolIndex
{
    /// <summary>The id of the app (module) declaring the object; a syntactic node has none.</summary>
    public static FSharpOption<Guid> GetAppId(WorkspaceSymbolIndex @this, ObjectGraphNode node) =>
        node is ObjectGraphNode.Symbolic { item: var symbol } ? FSharpOption<Guid>.Some(@this.ModuleId(symbol)) : null;

    public static ObjectType GetObjectType(WorkspaceSymbolIndex @this, ObjectGraphNode node) => node switch
    {
        ObjectGraphNode.Symbolic { item: var symbol } => @this.Type(symbol),
        ObjectGraphNode.Syntactic { item: var reference } => reference.Type,
        _ => throw new ArgumentOutOfRangeException(nameof(node)),
    };

    public static FSharpValueOption<string> GetObjectName(WorkspaceSymbolIndex @this, ObjectGraphNode node) =>
        node is ObjectGraphNode.Symbolic { item: var symbol }
            ? FSharpValueOption<string>.NewValueSome(@this.Name(symbol))
            : TryGetLastIdentifierName(@this, node);

    /// <summary>The object id: an indexed object's id, or the id a reference by id names.</summary>
    public static FSharpValueOption<int> GetObjectId(WorkspaceSymbolIndex @this, ObjectGraphNode node) => node switch
    {
        ObjectGraphNode.Symbolic { item: var symbol } => @this.Id(symbol),
        ObjectGraphNode.Syntactic { item: var reference } when reference.Reference.IsIdReference =>
            FSharpValueOption<int>.NewValueSome(reference.Reference.id),
        _ => FSharpValueOption<int>.ValueNone,
    };

    public static string FormatNode(WorkspaceSymbolIndex @this, ObjectGraphNode node, ObjectReferenceFormat format) =>
        format.ToString(@this.Formattable(node, null));

    /// <summary>The object's module and parsed body, read when the async runs.</summary>
    public static FSharpAsync<ModuleItem<AlObject>> ObjectSymbolInfo(WorkspaceSymbolIndex @this, int symbol) =>
        LoadModuleItemAsync(@this, symbol);

    /// <summary>The unqualified name (last identifier) of the node's object.</summary>
    public static FSharpValueOption<Identifier> TryGetObjectIdentifier(WorkspaceSymbolIndex @this, ObjectGraphNode node) =>
        TryGetLastIdentifier(@this, node);

    /// <summary>The namespace the node's object is declared in, as far as the index knows it.</summary>
    public static NamespaceLookupResult<NamespaceName> LookupNamespace(WorkspaceSymbolIndex @this, ObjectGraphNode node) =>
        node is ObjectGraphNode.Symbolic { item: var symbol }
            ? @this.TryNamespaceName(symbol) is { Value: var ns }
                ? NamespaceLookupResult<NamespaceName>.NewNamespace(ns)
                : NamespaceLookupResult<NamespaceName>.Global
            : NamespaceLookupResult<NamespaceName>.Unknown;
}
