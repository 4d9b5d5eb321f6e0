using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>A value that belongs to one module: the module's id and the value.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ModuleItem<T>
{
    internal readonly Guid csw;
    internal readonly T csx;

    public ModuleItem(Guid moduleId, T item)
    {
        csw = moduleId;
        csx = item;
    }

    public Guid ModuleId => csw;

    internal Guid moduleIdentity => csw;

    public T Item => csx;

    public override string ToString() => csw + ": " + csx;
}
