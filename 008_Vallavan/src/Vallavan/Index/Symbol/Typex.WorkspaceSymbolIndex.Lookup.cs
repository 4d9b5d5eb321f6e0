using Microsoft.FSharp.Control;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public static partial class Typex_WorkspaceSymbolIndex
{
    /// <summary>The object of a symbol with its body and source text, as LookupObjectAsync.</summary>
    public static FSharpAsync<ObjectLookupResult> LookupObjectWithSourceAsync(WorkspaceSymbolIndex @this, int symbol) => LookupObjectAsync(@this, symbol);
}
