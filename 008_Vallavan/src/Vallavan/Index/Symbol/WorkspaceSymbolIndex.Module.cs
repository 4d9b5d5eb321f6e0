using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public sealed partial class WorkspaceSymbolIndex
{
    /// <summary>The module (app) that declares the object symbol.</summary>
    public Module Module(int symbol) => modulesByGuid[ModuleId(symbol)];
}

public sealed partial class WorkspaceSymbolIndex
{
    /// <summary>The module with that id as its text (publisher, name, version), or the bare id when the index lacks it.</summary>
    public string ModuleDescriptor(System.Guid moduleId) =>
        modulesByGuid.TryGetValue(moduleId, out Module? module) ? module.ToString() : moduleId.ToString();
}
