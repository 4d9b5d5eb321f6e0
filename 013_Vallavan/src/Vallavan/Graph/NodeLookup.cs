using Microsoft.FSharp.Core;
using System.Collections.Generic;
using Vallavan.Semantics;

namespace Vallavan.Graph;

/// <summary>Finding the graph node of a declaration from the code graph index.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class NodeLookup
{
    /// <summary>
    /// The node of a localized declaration of the object, from the object's declaration index
    /// keyed by the local key (the start of the declaration's identifier); ValueNone when the
    /// object or the key has none. The dispatch index holds no declarations, only the dispatch
    /// nodes of record operations and events, so it is not consulted.
    /// </summary>
    public static FSharpValueOption<int> tryDeclarationNode<TLocal>(DispatchIndex dispatch, IReadOnlyDictionary<int, TLocal> localDeclarations, int objectSymbol, DeclarationReference localRef)
        where TLocal : IReadOnlyDictionary<int, int>
    {
        if (localRef.TryGetIdentifier is not { Value: var identifier })
            return FSharpValueOption<int>.ValueNone;
        return localDeclarations.TryGetValue(objectSymbol, out var declarations)
            && declarations.TryGetValue(identifier.Position.StartIndex, out var node)
                ? FSharpValueOption<int>.NewValueSome(node)
                : FSharpValueOption<int>.ValueNone;
    }
}
