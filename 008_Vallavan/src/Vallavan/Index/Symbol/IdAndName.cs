/*
 * Pairs an object id with its name as an immutable value compared by both parts.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Symbol;

/// <summary>An object's id (-1 when it has none) and its unique name.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class IdAndName : IEquatable<IdAndName>
{
    /// <summary>
    /// No checks: an id of -1 and a null name are both accepted.
    /// </summary>
    public IdAndName(int id, string name) { Id = id; Name = name; }

    public int Id { get; }

    public string Name { get; }

    /// <summary>
    /// Names are compared ordinally, so ids 5 and "Item" do not match ids 5 and "ITEM". A null
    /// other is never equal.
    /// </summary>
    public bool Equals(IdAndName other) => other is not null && Id == other.Id && string.Equals(Name, other.Name, StringComparison.Ordinal);

    public override bool Equals(object obj) => obj is IdAndName other && Equals(other);

    /// <summary>
    /// Combines the same two parts that Equals compares, so equal values hash alike within one
    /// process. HashCode.Combine is seeded per process, so the values must not be stored.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Id, Name);
}
