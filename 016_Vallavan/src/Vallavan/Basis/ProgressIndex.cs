using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// How far a piece of work has come: an index and, once known, the total it runs to.
/// Ordered by index, then by total (unknown first).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ProgressIndex : IEquatable<ProgressIndex>, IComparable<ProgressIndex>, IComparable, System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable
{
    internal readonly uint index;
    internal readonly FSharpValueOption<uint> total;

    public ProgressIndex(uint index, FSharpValueOption<uint> total)
    {
        this.index = index;
        this.total = total;
    }

    public uint Index => index;
    public FSharpValueOption<uint> Total => total;
    public uint TotalOrZero => total.IsSome ? total.Item : 0u;

    public static ProgressIndex Zero { get; } = new ProgressIndex(0u, FSharpValueOption<uint>.ValueNone);

    public static ProgressIndex New(uint index, FSharpOption<uint> total) =>
        new ProgressIndex(index, total is null ? FSharpValueOption<uint>.ValueNone : FSharpValueOption<uint>.NewValueSome(total.Value));

    /// <summary>Done once a known total is reached.</summary>
    public bool HasCompleted => total.IsSome && index >= total.Item;

    /// <summary>The done fraction, 0.0 to 1.0; 0.0 while the total is unknown.</summary>
    public double Percentage =>
        total.IsNone ? 0.0 : total.Item == 0u ? 1.0 : Math.Min(1.0, (double)index / total.Item);

    /// <summary>Percentage as whole percent text, e.g. "42%".</summary>
    public string PercentageString => (Percentage * 100.0).ToString("0", System.Globalization.CultureInfo.InvariantCulture) + "%";

    /// <summary>One step further, same total.</summary>
    public ProgressIndex Increment => new ProgressIndex(index + 1u, total);

    /// <summary>At the total (an unknown total becomes the index reached).</summary>
    public ProgressIndex Completed =>
        total.IsSome ? new ProgressIndex(total.Item, total) : new ProgressIndex(index, FSharpValueOption<uint>.NewValueSome(index));

    /// <summary>Both indices added; the total is known only when both totals are.</summary>
    public ProgressIndex Add(ProgressIndex other) =>
        new ProgressIndex(index + other.index,
            total.IsSome && other.total.IsSome ? FSharpValueOption<uint>.NewValueSome(total.Item + other.total.Item) : FSharpValueOption<uint>.ValueNone);

    /// <summary>n steps further, same total.</summary>
    public ProgressIndex IncrementBy(uint n) => new ProgressIndex(index + n, total);

    public ProgressIndex WithTotal(uint newTotal) => new ProgressIndex(index, FSharpValueOption<uint>.NewValueSome(newTotal));

    public bool Equals(ProgressIndex obj) =>
        obj is not null && index == obj.index && total.IsSome == obj.total.IsSome && (total.IsNone || total.Item == obj.total.Item);

    public override bool Equals(object obj) => obj is ProgressIndex other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(index, total.IsSome ? (long)total.Item : -1L);

    public int CompareTo(ProgressIndex obj)
    {
        if (obj is null) return 1;
        int c = index.CompareTo(obj.index);
        if (c != 0) return c;
        long a = total.IsSome ? total.Item : -1L, b = obj.total.IsSome ? obj.total.Item : -1L;
        return a.CompareTo(b);
    }

    public int CompareTo(object obj) => CompareTo((ProgressIndex)obj);

    /// <summary>The structural forms compare and hash the same way; the comparer is not needed for two integers.</summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((ProgressIndex)obj);
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj);
    public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();

    public override string ToString() => total.IsSome ? $"{index}/{total.Item}" : index.ToString();
}
