using Microsoft.FSharp.Control;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public sealed partial class WorkspaceSymbolIndex
{
    /// <summary>The object's module and syntax tree, read and parsed from its source when the async runs.</summary>
    public FSharpAsync<ModuleItem<AlObject>> WorkspaceObject(int symbol) =>
        Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(this, symbol);
}
