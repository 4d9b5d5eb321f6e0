using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Graph;

/// <summary>
/// Keys a dispatch map by an object symbol and the declaration's whole identifier. Compared structurally, as the
/// frozen dispatch maps key by it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DeclarationIdDispatchKey : IEquatable<DeclarationIdDispatchKey>
{
    internal readonly int _object;
    internal readonly Identifier _identifier;

    public DeclarationIdDispatchKey(int @object, Identifier identifier)
    {
        this._object = @object;
        this._identifier = identifier;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Object => _object;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Identifier Identifier => _identifier;

    public bool Equals(DeclarationIdDispatchKey obj) => obj is not null && EqualityComparer<int>.Default.Equals(_object, obj._object) && EqualityComparer<Identifier>.Default.Equals(_identifier, obj._identifier);

    public override bool Equals(object obj) => obj is DeclarationIdDispatchKey other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(_object, _identifier);
}
