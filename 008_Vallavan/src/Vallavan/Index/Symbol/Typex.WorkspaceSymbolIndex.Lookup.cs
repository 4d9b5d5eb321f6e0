using Microsoft.FSharp.Control;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public static partial class Typex_WorkspaceSymbolIndex
{
    /// <summary>The object of a symbol with its body and source text, as LookupObjectAsync.</summary>
    public static FSharpAsync<ObjectLookupResult> __n0b4b47c9e71c7e5cb3625168(WorkspaceSymbolIndex @this, int symbol) => LookupObjectAsync(@this, symbol);
}
