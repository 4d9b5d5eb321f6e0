using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// Identifies a built-in AL data type by its name (Record, Page, Codeunit ...). Names compare
/// without case, as AL does; ToString gives the name (the code graph dumps key by it).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TypeId : IEquatable<TypeId>
{
    internal readonly string name;

    public TypeId(string name)
    {
        this.name = name;
    }

    public string Name => name;

    public bool Equals(TypeId other) =>
        other is not null && string.Equals(name, other.name, StringComparison.OrdinalIgnoreCase);

    public override bool Equals(object obj) => obj is TypeId other && Equals(other);

    public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(name);

    public override string ToString() => name;
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class TypeIdModule
{
    public static string typeName(TypeId typeId) => typeId.name;
}
