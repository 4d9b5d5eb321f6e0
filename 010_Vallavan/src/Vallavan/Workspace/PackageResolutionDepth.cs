/*
 * Represents the four resolution depths as shared instances told apart by an integer tag, so
 * equality, hashing and ordering all come down to comparing tags. Tags run from 0 to 3, from the
 * narrowest reach to the widest, so CompareTo ranks depths by how far they reach. TryParse maps
 * text back to a depth by matching it against the case-name table. That table's order must
 * therefore stay in step with the tags.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// How far dependency resolution reaches beyond the workspace: its own modules only, their direct dependencies, also dependencies that those propagate, or every transitive dependency.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class PackageResolutionDepth : IEquatable<PackageResolutionDepth>, IStructuralEquatable, IComparable<PackageResolutionDepth>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Case index from 0 to 3. ToString uses it directly as an index into caseNames, so the two
    /// must stay aligned.
    /// </summary>
    internal readonly int _tag;

    internal PackageResolutionDepth(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Each case is built once when the type initialises. Equality never relies on reference
    /// identity, because TryParse returns fresh instances.
    /// </summary>
    internal static readonly PackageResolutionDepth _unique_WorkspaceOnly = new PackageResolutionDepth(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PackageResolutionDepth WorkspaceOnly => _unique_WorkspaceOnly;
    public bool IsWorkspaceOnly => _tag == 0;
    internal static readonly PackageResolutionDepth _unique_DirectDependencies = new PackageResolutionDepth(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PackageResolutionDepth DirectDependencies => _unique_DirectDependencies;
    public bool IsDirectDependencies => _tag == 1;
    internal static readonly PackageResolutionDepth _unique_PropagatedDependencies = new PackageResolutionDepth(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PackageResolutionDepth PropagatedDependencies => _unique_PropagatedDependencies;
    public bool IsPropagatedDependencies => _tag == 2;
    /// <summary>The same depth as PropagatedDependencies: the workspace, the packages it names, and what those propagate (the name the playback callers use).</summary>
    public static PackageResolutionDepth WorkspaceToPackageAndPropagated => _unique_PropagatedDependencies;
    internal static readonly PackageResolutionDepth _unique_Transitive = new PackageResolutionDepth(3);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PackageResolutionDepth Transitive => _unique_Transitive;
    public bool IsTransitive => _tag == 3;

    public int Tag => _tag;

    public static class Tags
    {
        public const int WorkspaceOnly = 0;
        public const int DirectDependencies = 1;
        public const int PropagatedDependencies = 2;
        public const int Transitive = 3;
    }

    /// <summary>
    /// Index i holds the name of tag i, so caseNames[2] is "PropagatedDependencies". ToString and
    /// TryParse both depend on this order.
    /// </summary>
    private static readonly string[] caseNames = { "WorkspaceOnly", "DirectDependencies", "PropagatedDependencies", "Transitive" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// Equal exactly when the tags match, so a parsed depth equals the shared instance even though
    /// they are different objects.
    /// </summary>
    public bool Equals(PackageResolutionDepth obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is PackageResolutionDepth other && Equals(other);
    /// <summary>
    /// The comparer is ignored because the tag is the only state there is to compare.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;
    /// <summary>
    /// Null sorts before every depth. Otherwise tags decide: DirectDependencies (1) against
    /// Transitive (3) gives a negative result.
    /// </summary>
    public int CompareTo(PackageResolutionDepth obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);
    /// <summary>
    /// A non-null object of another type makes the cast throw InvalidCastException. Null passes the
    /// cast and sorts first.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((PackageResolutionDepth)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((PackageResolutionDepth)obj);

    /// <summary>
    /// The depth named by <paramref name="text"/> (a case name, ignoring case); ValueNone for null
    /// or an unknown name.
    /// </summary>
    public static FSharpValueOption<PackageResolutionDepth> TryParse(string text)
    {
        // The null test sits in the loop condition, so null text skips the loop and falls through
        // to ValueNone.
        for (int i = 0; text != null && i < caseNames.Length; i++)
        {
            // The input is trimmed before matching, so " transitive " matches case 3. An empty or
            // blank string matches no name.
            if (string.Equals(caseNames[i], text.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                // Builds a new instance instead of returning the shared one. Equals compares tags,
                // so only a reference comparison can tell the two apart.
                return FSharpValueOption<PackageResolutionDepth>.NewValueSome(new PackageResolutionDepth(i));
            }
        }
        return FSharpValueOption<PackageResolutionDepth>.ValueNone;
    }

}
