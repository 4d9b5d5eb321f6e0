using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    public static partial class Typex_ICodeGraphService
    {
        /// <summary>
        /// The node of the declaration with the local key in the object of the symbol; none when no
        /// graph index is loaded or the object has no such declaration.
        /// </summary>
        public static FSharpValueOption<int> ResolveNavigationSymbol(this ICodeGraphService @this, int objectSymbol, int localKey) =>
            @this.GraphIndex is { Value: var index }
            && index.DeclarationIndices.TryGetValue(objectSymbol, out var declarations)
            && declarations.TryGetValue(localKey, out var node)
                ? FSharpValueOption<int>.NewValueSome(node)
                : FSharpValueOption<int>.ValueNone;
    }
}
