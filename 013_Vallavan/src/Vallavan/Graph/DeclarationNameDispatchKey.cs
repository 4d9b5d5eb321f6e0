using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Keys a dispatch map by an object symbol and a declaration's name (a field or action of that object). Compared structurally, as the
/// frozen dispatch maps key by it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DeclarationNameDispatchKey : IEquatable<DeclarationNameDispatchKey>
{
    internal readonly int _object;
    internal readonly string _name;

    public DeclarationNameDispatchKey(int @object, string name)
    {
        this._object = @object;
        this._name = name;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Object => _object;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name => _name;

    public bool Equals(DeclarationNameDispatchKey obj) => obj is not null && EqualityComparer<int>.Default.Equals(_object, obj._object) && EqualityComparer<string>.Default.Equals(_name, obj._name);

    public override bool Equals(object obj) => obj is DeclarationNameDispatchKey other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(_object, _name);
}
