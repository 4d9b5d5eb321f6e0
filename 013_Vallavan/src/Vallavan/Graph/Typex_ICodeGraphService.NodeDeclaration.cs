using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;

namespace Vallavan.Graph
{
    public static partial class Typex_ICodeGraphService
    {
        /// <summary>The declaration behind a graph node, None when the node has none.</summary>
        public static FSharpAsync<FSharpOption<DeclarationReference>> GetNodeDeclarationAsync(ICodeGraphService @this, int nodeId, WorkspaceSymbolIndex symbols) =>
            GetDeclarationReferenceAsync(@this, nodeId, symbols);
    }
}
