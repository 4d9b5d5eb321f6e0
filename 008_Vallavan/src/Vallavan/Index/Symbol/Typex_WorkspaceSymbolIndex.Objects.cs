using Microsoft.FSharp.Control;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public static partial class Typex_WorkspaceSymbolIndex
{
    /// <summary>The object's module and parsed body (its syntax tree), read when the async runs.</summary>
    public static FSharpAsync<ModuleItem<AlObject>> ObjectAstAsync(WorkspaceSymbolIndex @this, int symbol) =>
        LoadModuleItemAsync(@this, symbol);

    /// <summary>The object's module and parsed body, read when the async runs (prism path resolution loads it).</summary>
    public static FSharpAsync<ModuleItem<AlObject>> LoadObjectAsync(WorkspaceSymbolIndex @this, int symbol) =>
        LoadModuleItemAsync(@this, symbol);

    /// <summary>The indexed object a qualified reference names; throws when the index has none.</summary>
    public static ObjectSymbolIndexNode ObjectByReference(WorkspaceSymbolIndex @this, QualifiedObjectReference objectRef) =>
        @this.Object(@this.ContextFreeObjectSymbol(objectRef));
}
