using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// How deep a listing goes: DownTo n goes n directory levels below the one listed (DownTo 0:
/// its direct entries only); Infinity, also called Bottom, goes all the way down.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public readonly struct PathRecursionDepth : IEquatable<PathRecursionDepth>, IComparable<PathRecursionDepth>, IComparable, System.Collections.IStructuralComparable
{
    public static class Tags
    {
        public const int DownTo = 0;
        public const int Infinity = 1;
    }

    internal readonly int _tag;
    internal readonly uint item;

    private PathRecursionDepth(int tag, uint item)
    {
        _tag = tag;
        this.item = item;
    }

    public int Tag => _tag;
    public uint Item => item;
    public bool IsDownTo => _tag == Tags.DownTo;
    public bool IsInfinity => _tag == Tags.Infinity;

    public static PathRecursionDepth NewDownTo(uint item) => new PathRecursionDepth(Tags.DownTo, item);
    public static PathRecursionDepth Infinity => new PathRecursionDepth(Tags.Infinity, 0u);
    public static PathRecursionDepth Bottom => Infinity;

    /// <summary>One level less to go below the next directory down.</summary>
    public PathRecursionDepth Up => _tag == Tags.Infinity || item == 0u ? this : NewDownTo(item - 1u);

    public bool Equals(PathRecursionDepth obj) => _tag == obj._tag && item == obj.item;
    public bool Equals(PathRecursionDepth obj, System.Collections.IEqualityComparer comp) => Equals(obj);
    public override bool Equals(object obj) => obj is PathRecursionDepth other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(_tag, item);
    public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();
    /// <summary>DownTo before Infinity; DownTo levels by their count.</summary>
    public int CompareTo(PathRecursionDepth obj)
    {
        int c = _tag.CompareTo(obj._tag);
        return c != 0 ? c : item.CompareTo(obj.item);
    }
    public int CompareTo(object obj) => CompareTo((PathRecursionDepth)obj);
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((PathRecursionDepth)obj);
    public override string ToString() => _tag == Tags.Infinity ? "Bottom" : $"DownTo {item}";
}
