/*
 * Names one of three path comparison modes as a singleton and turns it into a StringComparison or
 * a StringComparer. The Platform mode is resolved against the running operating system on every
 * query. Equality, ordering and hashing use only the stored tag.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// How paths compare: by exact case, ignoring case, or as the platform's file system does
/// (ignoring case on Windows and macOS, by case elsewhere).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class PathComparison : IEquatable<PathComparison>, IStructuralEquatable, IComparable<PathComparison>, IComparable, IStructuralComparable
{
    /// <summary>
    /// 0 is CaseSensitive, 1 is CaseInsensitive and 2 is Platform.
    /// </summary>
    internal readonly int _tag;

    internal PathComparison(int tag) { _tag = tag; }

    public static PathComparison CaseSensitive { get; } = new PathComparison(0);
    public static PathComparison CaseInsensitive { get; } = new PathComparison(1);
    public static PathComparison Platform { get; } = new PathComparison(2);

    public int Tag => _tag;
    /// <summary>
    /// For tags 0 to 2 the two flags are always exact opposites. For example, Platform is
    /// case-sensitive on Linux and case-insensitive on Windows.
    /// </summary>
    public bool IsCaseSensitive => _tag == 0 || (_tag == 2 && !PlatformIgnoresCase);
    public bool IsCaseInsensitive => _tag == 1 || (_tag == 2 && PlatformIgnoresCase);
    public bool IsPlatform => _tag == 2;

    /// <summary>Whether paths compared this way ignore case.</summary>
    public bool IsFileSystemIgnoreCase => IsCaseInsensitive;

    internal static bool PlatformIgnoresCase => OperatingSystem.IsWindows() || OperatingSystem.IsMacOS();

    /// <summary>The string comparison these paths compare by.</summary>
    public StringComparison StringComparison => IsCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

    /// <summary>
    /// Both results are ordinal, so no culture rules apply, and Platform on macOS gives
    /// OrdinalIgnoreCase.
    /// </summary>
    public StringComparer StringComparer => IsCaseInsensitive ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;

    public override string ToString() => _tag switch { 0 => nameof(CaseSensitive), 1 => nameof(CaseInsensitive), _ => nameof(Platform) };

    /// <summary>
    /// Orders by tag, so CaseSensitive comes before CaseInsensitive, which comes before Platform.
    /// Null sorts first, because any instance compares greater than null.
    /// </summary>
    public int CompareTo(PathComparison obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    public int CompareTo(object obj) => CompareTo((PathComparison)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((PathComparison)obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// Equality goes by tag, not by behaviour, so Platform never equals CaseInsensitive, even on
    /// Windows where both ignore case.
    /// </summary>
    public bool Equals(PathComparison obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is PathComparison other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
}
