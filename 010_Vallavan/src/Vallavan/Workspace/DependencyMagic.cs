/*
 * Represents the three reasons a dependency can be added, with one shared instance per case that
 * differs from the others only by an integer tag. Equality, hashing, comparison and ToString all
 * read that tag, so any two references to the same case are equal and cases sort System,
 * Application, Propagated. Callers get instances through the static case properties, then test
 * them with the Is properties or switch on Tag against the Tags constants.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Why a dependency was added rather than declared: the platform (System) dependency every module has, the dependency on the application, or one propagated from another module.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class DependencyMagic : IEquatable<DependencyMagic>, IStructuralEquatable, IComparable<DependencyMagic>, IComparable, IStructuralComparable
{
    /// <summary>
    /// ToString uses this as the index into caseNames, so it must stay within 0 to 2.
    /// </summary>
    internal readonly int _tag;

    internal DependencyMagic(int _tag)
    {
        this._tag = _tag;
    }

    internal static readonly DependencyMagic _unique_System = new DependencyMagic(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DependencyMagic System => _unique_System;
    public bool IsSystem => _tag == 0;
    internal static readonly DependencyMagic _unique_Application = new DependencyMagic(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DependencyMagic Application => _unique_Application;
    public bool IsApplication => _tag == 1;
    internal static readonly DependencyMagic _unique_Propagated = new DependencyMagic(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static DependencyMagic Propagated => _unique_Propagated;
    public bool IsPropagated => _tag == 2;

    public int Tag => _tag;

    public static class Tags
    {
        public const int System = 0;
        public const int Application = 1;
        public const int Propagated = 2;
        /// <summary>
        /// These aliases carry the same numbers as System, Application and Propagated, so a switch
        /// on Tag may use either name for a case.
        /// </summary>
        public const int PlatformDependency = 0;
        public const int ApplicationDependency = 1;
        public const int PropagatedDependency = 2;
    }

    private static readonly string[] caseNames = { "System", "Application", "Propagated" };

    public override string ToString() => caseNames[_tag];

    public bool Equals(DependencyMagic obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is DependencyMagic other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// A null argument counts as smaller than any case, giving 1; otherwise the tags compare
    /// numerically, so Propagated (2) against System (0) gives a positive result.
    /// </summary>
    public int CompareTo(DependencyMagic obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    /// <summary>
    /// A non-null argument of another type makes the cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((DependencyMagic)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((DependencyMagic)obj);


}
