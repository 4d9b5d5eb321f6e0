/*
 * Lists the licensable features as an F# union of 22 nullary cases, each a shared instance whose
 * tag, from 0 to 21, drives everything else. Equality, hashing and ordering all go by tag, so sets
 * and maps of features keep them in Tags order. The IsX properties each test a single tag, and
 * ToString reads the name at that tag's index in names. The static sets All and AllEndUser gather
 * every real feature and every end-user feature.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>
/// The features a licence can enable (src\License\PrismFeature.fs). A union of nullary cases: one
/// shared instance per case, equality and order by tag. Cases that find usages carry
/// <see cref="FindUsagesFeatureAttribute"/> on their getter, where F# reflection reads case
/// attributes. <see cref="Any"/> is a query ("any find-usages feature"), not a feature of its own.
/// </summary>
[Serializable]
[DebuggerDisplay("{ToString(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class PrismFeature : IEquatable<PrismFeature>, IStructuralEquatable, IComparable<PrismFeature>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The tag values fix the order of features in comparisons and sorted sets, so renumbering them
    /// changes that order. Each value must equal the matching UnionCase attribute number and the
    /// index of its name in names.
    /// </summary>
    public static class Tags
    {
        public const int Developer = 0;
        public const int OfflineUsage = 1;
        public const int FindParameterUsages = 2;
        public const int FindVariableUsages = 3;
        public const int FindObjectUsages = 4;
        public const int FindNamespaceToNamespaceObjectUsages = 5;
        public const int FindObjectUsings = 6;
        public const int McpFindReferences = 7;
        public const int FindShortestPath = 8;
        public const int CodeGraph = 9;
        public const int CopyObjectSourceCodeToClipboard = 10;
        public const int ExploreWorkspaceDetails = 11;
        public const int ModuleDependencyGraph = 12;
        public const int SolutionMetricsReport = 13;
        public const int ObjectDependenciesReport = 14;
        public const int CategorizedObjectUsagesReport = 15;
        public const int UnreferencedObjectsReport = 16;
        public const int OnPremUsagesReport = 17;
        public const int DeclarationUsagesReport = 18;
        public const int NameResolutionReport = 19;
        public const int ParseErrorsReport = 20;
        public const int Any = 21;
    }

    /// <summary>
    /// The constructor sets this field once, and every comparison, hash and name lookup reads only
    /// this field.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// The constructor is internal, so new instances come only from this assembly; the shared
    /// _unique_ fields are the ones handed out.
    /// </summary>
    internal PrismFeature(int tag)
    {
        _tag = tag;
    }

    /// <summary>
    /// Tag exposes the same values as the Tags constants, so callers can switch on it.
    /// </summary>
    public int Tag => _tag;

    /// <summary>
    /// Each case repeats one pattern: a static instance built from its Tags value, a getter
    /// carrying the UnionCase number, and an IsX test on the tag.
    /// </summary>
    internal static readonly PrismFeature _unique_Developer = new(Tags.Developer);
    public static PrismFeature Developer { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Developer; }
    /// <summary>
    /// The IsX tests compare tags, so they hold for any instance with that tag, not only for the
    /// shared one.
    /// </summary>
    public bool IsDeveloper => _tag == Tags.Developer;
    internal static readonly PrismFeature _unique_OfflineUsage = new(Tags.OfflineUsage);
    public static PrismFeature OfflineUsage { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_OfflineUsage; }
    public bool IsOfflineUsage => _tag == Tags.OfflineUsage;
    internal static readonly PrismFeature _unique_FindParameterUsages = new(Tags.FindParameterUsages);
    /// <summary>
    /// Of all the cases, only FindParameterUsages, FindVariableUsages, FindObjectUsages and
    /// FindNamespaceToNamespaceObjectUsages carry FindUsagesFeature. FindObjectUsings and
    /// McpFindReferences do not, so code that picks features by that attribute passes them over.
    /// </summary>
    public static PrismFeature FindParameterUsages { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] [FindUsagesFeature] get => _unique_FindParameterUsages; }
    public bool IsFindParameterUsages => _tag == Tags.FindParameterUsages;
    internal static readonly PrismFeature _unique_FindVariableUsages = new(Tags.FindVariableUsages);
    public static PrismFeature FindVariableUsages { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] [FindUsagesFeature] get => _unique_FindVariableUsages; }
    public bool IsFindVariableUsages => _tag == Tags.FindVariableUsages;
    internal static readonly PrismFeature _unique_FindObjectUsages = new(Tags.FindObjectUsages);
    public static PrismFeature FindObjectUsages { [CompilationMapping(SourceConstructFlags.UnionCase, 4)] [FindUsagesFeature] get => _unique_FindObjectUsages; }
    public bool IsFindObjectUsages => _tag == Tags.FindObjectUsages;
    internal static readonly PrismFeature _unique_FindNamespaceToNamespaceObjectUsages = new(Tags.FindNamespaceToNamespaceObjectUsages);
    public static PrismFeature FindNamespaceToNamespaceObjectUsages { [CompilationMapping(SourceConstructFlags.UnionCase, 5)] [FindUsagesFeature] get => _unique_FindNamespaceToNamespaceObjectUsages; }
    public bool IsFindNamespaceToNamespaceObjectUsages => _tag == Tags.FindNamespaceToNamespaceObjectUsages;
    internal static readonly PrismFeature _unique_FindObjectUsings = new(Tags.FindObjectUsings);
    public static PrismFeature FindObjectUsings { [CompilationMapping(SourceConstructFlags.UnionCase, 6)] get => _unique_FindObjectUsings; }
    public bool IsFindObjectUsings => _tag == Tags.FindObjectUsings;
    internal static readonly PrismFeature _unique_McpFindReferences = new(Tags.McpFindReferences);
    public static PrismFeature McpFindReferences { [CompilationMapping(SourceConstructFlags.UnionCase, 7)] get => _unique_McpFindReferences; }
    public bool IsMcpFindReferences => _tag == Tags.McpFindReferences;
    internal static readonly PrismFeature _unique_FindShortestPath = new(Tags.FindShortestPath);
    public static PrismFeature FindShortestPath { [CompilationMapping(SourceConstructFlags.UnionCase, 8)] get => _unique_FindShortestPath; }
    public bool IsFindShortestPath => _tag == Tags.FindShortestPath;
    internal static readonly PrismFeature _unique_CodeGraph = new(Tags.CodeGraph);
    public static PrismFeature CodeGraph { [CompilationMapping(SourceConstructFlags.UnionCase, 9)] get => _unique_CodeGraph; }
    public bool IsCodeGraph => _tag == Tags.CodeGraph;
    internal static readonly PrismFeature _unique_CopyObjectSourceCodeToClipboard = new(Tags.CopyObjectSourceCodeToClipboard);
    public static PrismFeature CopyObjectSourceCodeToClipboard { [CompilationMapping(SourceConstructFlags.UnionCase, 10)] get => _unique_CopyObjectSourceCodeToClipboard; }
    public bool IsCopyObjectSourceCodeToClipboard => _tag == Tags.CopyObjectSourceCodeToClipboard;
    internal static readonly PrismFeature _unique_ExploreWorkspaceDetails = new(Tags.ExploreWorkspaceDetails);
    public static PrismFeature ExploreWorkspaceDetails { [CompilationMapping(SourceConstructFlags.UnionCase, 11)] get => _unique_ExploreWorkspaceDetails; }
    public bool IsExploreWorkspaceDetails => _tag == Tags.ExploreWorkspaceDetails;
    internal static readonly PrismFeature _unique_ModuleDependencyGraph = new(Tags.ModuleDependencyGraph);
    public static PrismFeature ModuleDependencyGraph { [CompilationMapping(SourceConstructFlags.UnionCase, 12)] get => _unique_ModuleDependencyGraph; }
    public bool IsModuleDependencyGraph => _tag == Tags.ModuleDependencyGraph;
    internal static readonly PrismFeature _unique_SolutionMetricsReport = new(Tags.SolutionMetricsReport);
    public static PrismFeature SolutionMetricsReport { [CompilationMapping(SourceConstructFlags.UnionCase, 13)] get => _unique_SolutionMetricsReport; }
    public bool IsSolutionMetricsReport => _tag == Tags.SolutionMetricsReport;
    internal static readonly PrismFeature _unique_ObjectDependenciesReport = new(Tags.ObjectDependenciesReport);
    public static PrismFeature ObjectDependenciesReport { [CompilationMapping(SourceConstructFlags.UnionCase, 14)] get => _unique_ObjectDependenciesReport; }
    public bool IsObjectDependenciesReport => _tag == Tags.ObjectDependenciesReport;
    internal static readonly PrismFeature _unique_CategorizedObjectUsagesReport = new(Tags.CategorizedObjectUsagesReport);
    public static PrismFeature CategorizedObjectUsagesReport { [CompilationMapping(SourceConstructFlags.UnionCase, 15)] get => _unique_CategorizedObjectUsagesReport; }
    public bool IsCategorizedObjectUsagesReport => _tag == Tags.CategorizedObjectUsagesReport;
    internal static readonly PrismFeature _unique_UnreferencedObjectsReport = new(Tags.UnreferencedObjectsReport);
    public static PrismFeature UnreferencedObjectsReport { [CompilationMapping(SourceConstructFlags.UnionCase, 16)] get => _unique_UnreferencedObjectsReport; }
    public bool IsUnreferencedObjectsReport => _tag == Tags.UnreferencedObjectsReport;
    internal static readonly PrismFeature _unique_OnPremUsagesReport = new(Tags.OnPremUsagesReport);
    public static PrismFeature OnPremUsagesReport { [CompilationMapping(SourceConstructFlags.UnionCase, 17)] get => _unique_OnPremUsagesReport; }
    public bool IsOnPremUsagesReport => _tag == Tags.OnPremUsagesReport;
    internal static readonly PrismFeature _unique_DeclarationUsagesReport = new(Tags.DeclarationUsagesReport);
    public static PrismFeature DeclarationUsagesReport { [CompilationMapping(SourceConstructFlags.UnionCase, 18)] get => _unique_DeclarationUsagesReport; }
    public bool IsDeclarationUsagesReport => _tag == Tags.DeclarationUsagesReport;
    internal static readonly PrismFeature _unique_NameResolutionReport = new(Tags.NameResolutionReport);
    public static PrismFeature NameResolutionReport { [CompilationMapping(SourceConstructFlags.UnionCase, 19)] get => _unique_NameResolutionReport; }
    public bool IsNameResolutionReport => _tag == Tags.NameResolutionReport;
    internal static readonly PrismFeature _unique_ParseErrorsReport = new(Tags.ParseErrorsReport);
    public static PrismFeature ParseErrorsReport { [CompilationMapping(SourceConstructFlags.UnionCase, 20)] get => _unique_ParseErrorsReport; }
    public bool IsParseErrorsReport => _tag == Tags.ParseErrorsReport;
    /// <summary>
    /// Any takes the last tag, 21, so it sorts after every feature and is left out of All.
    /// </summary>
    internal static readonly PrismFeature _unique_Any = new(Tags.Any);
    public static PrismFeature Any { [CompilationMapping(SourceConstructFlags.UnionCase, 21)] get => _unique_Any; }
    public bool IsAny => _tag == Tags.Any;

    /// <summary>
    /// Static initializers run in textual order, so this array and the All and AllEndUser sets
    /// below are built after every _unique_ field; moving them above those fields would fill them
    /// with nulls. All holds the 21 cases with tags 0 to 20. AllEndUser is a new set of 20 without
    /// Developer, which leaves All as it was, since F# sets are immutable.
    /// </summary>
    internal static readonly string[] names =
    {
        nameof(Developer), nameof(OfflineUsage), nameof(FindParameterUsages), nameof(FindVariableUsages), nameof(FindObjectUsages), nameof(FindNamespaceToNamespaceObjectUsages), nameof(FindObjectUsings), nameof(McpFindReferences), nameof(FindShortestPath), nameof(CodeGraph), nameof(CopyObjectSourceCodeToClipboard), nameof(ExploreWorkspaceDetails), nameof(ModuleDependencyGraph), nameof(SolutionMetricsReport), nameof(ObjectDependenciesReport), nameof(CategorizedObjectUsagesReport), nameof(UnreferencedObjectsReport), nameof(OnPremUsagesReport), nameof(DeclarationUsagesReport), nameof(NameResolutionReport), nameof(ParseErrorsReport), nameof(Any)
    };

    /// <summary>Every feature (every case but <see cref="Any"/>).</summary>
    public static FSharpSet<PrismFeature> All { get; } = new(new[]
    {
        Developer, OfflineUsage, FindParameterUsages, FindVariableUsages,
        FindObjectUsages, FindNamespaceToNamespaceObjectUsages, FindObjectUsings, McpFindReferences,
        FindShortestPath, CodeGraph, CopyObjectSourceCodeToClipboard, ExploreWorkspaceDetails,
        ModuleDependencyGraph, SolutionMetricsReport, ObjectDependenciesReport, CategorizedObjectUsagesReport,
        UnreferencedObjectsReport, OnPremUsagesReport, DeclarationUsagesReport, NameResolutionReport,
        ParseErrorsReport
    });

    /// <summary>The features of end-user editions: all but <see cref="Developer"/>.</summary>
    public static FSharpSet<PrismFeature> AllEndUser { get; } = SetModule.Remove(Developer, All);

    /// <summary>
    /// Looks the tag up in names; for example, tag 13 gives SolutionMetricsReport.
    /// </summary>
    public override string ToString() => names[_tag];

    /// <summary>
    /// A null argument gives 1, so null sorts before every feature; otherwise the tags are
    /// compared, so Developer (0) against Any (21) gives -1. F# sets built from features use this
    /// order through the comparer overload.
    /// </summary>
    public int CompareTo(PrismFeature obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);

    /// <summary>
    /// A null object casts to null and gives 1, while an object of another type makes the cast
    /// throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((PrismFeature)obj);

    /// <summary>
    /// The comparer is ignored, and the order is by tag only.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((PrismFeature)obj);

    /// <summary>
    /// The same tag means equal, and null never equals a feature.
    /// </summary>
    public bool Equals(PrismFeature obj) => obj is not null && _tag == obj._tag;

    /// <summary>
    /// The comparer overloads ignore comp, so structural equality and plain equality always agree.
    /// </summary>
    public bool Equals(PrismFeature obj, IEqualityComparer comp) => Equals(obj);

    /// <summary>
    /// The as operator turns an object of another type into null, which then compares unequal
    /// instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as PrismFeature);

    public override bool Equals(object obj) => Equals(obj as PrismFeature);

    public int GetHashCode(IEqualityComparer comp) => _tag;

    /// <summary>
    /// The hash is the tag, which is unique per case, so equal features hash alike and distinct
    /// features never collide.
    /// </summary>
    public override int GetHashCode() => _tag;
}
