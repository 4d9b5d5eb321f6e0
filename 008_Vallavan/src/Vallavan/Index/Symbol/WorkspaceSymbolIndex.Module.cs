using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public sealed partial class WorkspaceSymbolIndex
{
    /// <summary>The module (app) that declares the object symbol.</summary>
    public Module Module(int symbol) => modulesByGuid[ModuleId(symbol)];
}
