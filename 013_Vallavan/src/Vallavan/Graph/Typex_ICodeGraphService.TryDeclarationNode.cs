using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;

namespace Vallavan.Graph
{
    public static partial class Typex_ICodeGraphService
    {
        /// <summary>
        /// The graph node of a declaration: a data type's built-in member through the built-in
        /// function index, any other declaration through its object's declaration index, keyed by
        /// the start of the declaration's identifier. ValueNone when no graph index is loaded or
        /// the graph has no node for it.
        /// </summary>
        public static FSharpValueOption<int> TryDeclarationNode(
            ICodeGraphService graphService,
            DeclarationReference declRef,
            WorkspaceSymbolIndex symbols)
        {
            if (graphService.GraphIndex is not { Value: var index })
                return FSharpValueOption<int>.ValueNone;

            if (declRef.Localize is DeclarationReference.DataTypeBuiltInFunctionDeclarationReference builtIn)
                return index.BuiltInFunctionIndex.TryGetValue(builtIn.Item1.TypeId, out var members)
                    && members.TryGetValue(builtIn.Item2.Name, out var memberNode)
                        ? FSharpValueOption<int>.NewValueSome(memberNode)
                        : FSharpValueOption<int>.ValueNone;

            if (declRef.TryObjectRef is not { Value: var objectRef }
                || symbols.TryContextFreeObjectSymbol(objectRef) is not { IsValueSome: true, Item: var objectSymbol }
                || declRef.TryGetIdentifier is not { Value: var identifier })
                return FSharpValueOption<int>.ValueNone;

            return index.DeclarationIndices.TryGetValue(objectSymbol, out var declarations)
                && declarations.TryGetValue(identifier.Position.StartIndex, out var node)
                    ? FSharpValueOption<int>.NewValueSome(node)
                    : FSharpValueOption<int>.ValueNone;
        }
    }
}
