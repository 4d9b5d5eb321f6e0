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

public sealed partial class WorkspaceSymbolIndex
{
    /// <summary>
    /// The module's place in the dependency order: bottom-up puts a module after the modules it
    /// depends on (0 first), top-down reverses that, so the workspace's own apps come first.
    /// A module outside the index sorts last.
    /// </summary>
    public int TopologicalSortOrder(System.Guid moduleId, Vallavan.Index.TopologicalDirection direction)
    {
        if (!moduleTopologyMap.TryGetValue(moduleId, out var order))
            return moduleTopologyMap.Count;
        return direction.IsTopDown ? moduleTopologyMap.Count - 1 - order : order;
    }
}

public sealed partial class WorkspaceSymbolIndex
{
    /// <summary>An object reference whose module is known, formatted as a qualifiable one with that module.</summary>
    public Vallavan.Syntax.IFormattableObjectReference Formattable(QualifiedObjectReference qualifiedObjectRef, [Microsoft.FSharp.Core.OptionalArgument] Microsoft.FSharp.Core.FSharpOption<bool> precise) =>
        Formattable(new QualifiableObjectReference(Microsoft.FSharp.Core.FSharpValueOption<System.Guid>.NewValueSome(qualifiedObjectRef.Module), qualifiedObjectRef.Object), precise);
}
