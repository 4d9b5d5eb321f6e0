using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>A value that belongs to one module: the module's id and the value.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ModuleItem<T>
{
    internal readonly Guid itemModuleId;
    internal readonly T itemValue;

    public ModuleItem(Guid moduleId, T item)
    {
        itemModuleId = moduleId;
        itemValue = item;
    }

    public Guid ModuleId => itemModuleId;

    internal Guid moduleIdentity => itemModuleId;

    public T Item => itemValue;

    public override string ToString() => itemModuleId + ": " + itemValue;
}
