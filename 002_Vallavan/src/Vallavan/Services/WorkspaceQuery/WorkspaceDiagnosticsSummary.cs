/*
 * Summarizes a workspace's diagnostics as two counts, a translation-issue flag and two lists:
 * unresolved modules and nested-project advisories. The derived counts and flags are recomputed
 * from those five fields on every read. Equality and hashing cover only the five stored fields.
 * Ordering returns early only when this instance has fewer errors; every other case is passed,
 * with the error-count sign, to WorkspaceComparers3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Exposes workspace diagnostics counts so callers can decide whether to enumerate the full unit, unresolved-module,
/// nested-project and runtime-package details.
/// </summary>
[Serializable]
public sealed class WorkspaceDiagnosticsSummary : IEquatable<WorkspaceDiagnosticsSummary>, IStructuralEquatable,
    IComparable<WorkspaceDiagnosticsSummary>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Keeps fields and properties through trimming for reflective readers.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
        | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(WorkspaceDiagnosticsSummary))]
    public WorkspaceDiagnosticsSummary(
        int compilationUnitErrorCount,
        FSharpList<UnresolvedModuleInfo> unresolvedModules,
        int runtimePackageDiscoveryCount,
        bool hasCodeGraphTranslationIssues,
        FSharpList<NestedProjectAdvisoryInfo> nestedProjectAdvisories) {
        // Values are stored unchecked; both lists must be non-null, because the count and flag
        // properties read their Length.
        this.errorTotal = compilationUnitErrorCount;
        this.unresolvedModuleList = unresolvedModules;
        this.packageDiscoveries = runtimePackageDiscoveryCount;
        this.hasTranslationIssues = hasCodeGraphTranslationIssues;
        this.advisoryList = nestedProjectAdvisories;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int errorTotal;
    public int CompilationUnitErrorCount => errorTotal;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<UnresolvedModuleInfo> unresolvedModuleList;
    public FSharpList<UnresolvedModuleInfo> UnresolvedModules => unresolvedModuleList;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int packageDiscoveries;
    public int RuntimePackageDiscoveryCount => packageDiscoveries;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool hasTranslationIssues;
    public bool HasCodeGraphTranslationIssues => hasTranslationIssues;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<NestedProjectAdvisoryInfo> advisoryList;
    public FSharpList<NestedProjectAdvisoryInfo> NestedProjectAdvisories => advisoryList;
    public int UnresolvedModuleCount => this.unresolvedModuleList.Length;
    public int NestedProjectCount => this.advisoryList.Length;
    /// <summary>
    /// Whether the advisories count as issues is decided entirely by WorkspaceComparers3, so a
    /// nonzero NestedProjectCount alone does not set this.
    /// </summary>
    public bool HasNestedProjectIssues => WorkspaceComparers3.ContainsErrorOrWarningAdvisory(this.advisoryList);

    /// <summary>
    /// True if any one signal is present. For example, zero errors and no unresolved modules with a
    /// true translation flag still gives true.
    /// </summary>
    public bool HasDiagnosticIssues =>
        (this.unresolvedModuleList.Length > 0 || this.errorTotal > 0 || this.HasPossibleRuntimePackageIssues ||
         this.hasTranslationIssues)
        || this.HasNestedProjectIssues;

    /// <summary>
    /// Needs both conditions: 2 unresolved modules with 0 discoveries gives false, while 1 and 3
    /// gives true.
    /// </summary>
    public bool HasPossibleRuntimePackageIssues => this.unresolvedModuleList.Length > 0 && this.packageDiscoveries > 0;

    /// <summary>
    /// Also reads every derived property, so building this text calls the advisory check in
    /// WorkspaceComparers3.
    /// </summary>
    public override string ToString() =>
        $"WorkspaceDiagnosticsSummary {{ CompilationUnitErrorCount = {this.CompilationUnitErrorCount}, UnresolvedModules = {this.UnresolvedModules}, RuntimePackageDiscoveryCount = {this.RuntimePackageDiscoveryCount}, HasCodeGraphTranslationIssues = {this.HasCodeGraphTranslationIssues}, NestedProjectAdvisories = {this.NestedProjectAdvisories}, UnresolvedModuleCount = {this.UnresolvedModuleCount}, NestedProjectCount = {this.NestedProjectCount}, HasNestedProjectIssues = {this.HasNestedProjectIssues}, HasDiagnosticIssues = {this.HasDiagnosticIssues}, HasPossibleRuntimePackageIssues = {this.HasPossibleRuntimePackageIssues} }}";

    /// <summary>
    /// Null sorts before this instance. The error counts are reduced to a sign. With 3 errors here
    /// and 5 there, 0 - 1 gives -1, which is returned at once. If this side has more errors or the
    /// counts are equal, the 1 or 0 is passed to WorkspaceComparers3 for the final result.
    /// </summary>
    public int CompareTo(WorkspaceDiagnosticsSummary obj) {
        if (obj is null) {
            return 1;
        }

        int errorComparison = (this.errorTotal > obj.errorTotal ? 1 : 0) - (this.errorTotal < obj.errorTotal ? 1 : 0);
        if (errorComparison < 0) {
            return errorComparison;
        }

        return WorkspaceComparers3.CompareWorkspaceDiagnosticsSummaries(this, obj, errorComparison, null);
    }

    /// <summary>
    /// The cast throws InvalidCastException for other types; null passes through and yields 1.
    /// </summary>
    public int CompareTo(object obj) => this.CompareTo((WorkspaceDiagnosticsSummary)obj);

    /// <summary>
    /// Returns early on fewer errors in the same way; otherwise the supplied comparer goes to the
    /// helper along with the sign.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        WorkspaceDiagnosticsSummary workspaceDiagnosticsSummary = (WorkspaceDiagnosticsSummary)obj;

        if (workspaceDiagnosticsSummary is null) {
            return 1;
        }

        int errorComparison = (this.errorTotal > workspaceDiagnosticsSummary.errorTotal ? 1 : 0)
                              - (this.errorTotal < workspaceDiagnosticsSummary.errorTotal ? 1 : 0);
        if (errorComparison < 0) {
            return errorComparison;
        }

        return WorkspaceComparers3.CompareWorkspaceDiagnosticsSummariesWithComparer(comp, this,
            workspaceDiagnosticsSummary, errorComparison, null);
    }

    /// <summary>
    /// Mixes in the stored fields in reverse declaration order, advisories first and error count
    /// last. The bool adds 1 or 0 and the counts add their own values; derived properties play no
    /// part.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        int hash = 0;
        hash = -1640531527 + (this.advisoryList.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((this.hasTranslationIssues ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.packageDiscoveries + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.unresolvedModuleList.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.errorTotal + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Uses the F# generic equality comparer so both hashes agree.
    /// </summary>
    public sealed override int GetHashCode() => this.GetHashCode(GenericEqualityComparer);

    /// <summary>
    /// The supplied comparer is used only for the two lists; &amp;&amp; stops at the first
    /// mismatch.
    /// </summary>
    public bool Equals(WorkspaceDiagnosticsSummary obj, IEqualityComparer comp) {
        if (obj is null) {
            return false;
        }

        return (this.errorTotal == obj.errorTotal &&
                this.unresolvedModuleList.Equals(obj.unresolvedModuleList, comp) &&
                this.packageDiscoveries == obj.packageDiscoveries &&
                this.hasTranslationIssues == obj.hasTranslationIssues &&
                this.advisoryList.Equals(obj.advisoryList, comp));
    }

    public bool Equals(object obj, IEqualityComparer comp) => obj is WorkspaceDiagnosticsSummary x && this.Equals(x, comp);

    /// <summary>
    /// Compares the lists with F# generic equality instead of a supplied comparer.
    /// </summary>
    public bool Equals(WorkspaceDiagnosticsSummary obj) {
        if (obj is null) {
            return false;
        }

        return (this.errorTotal == obj.errorTotal &&
                HashCompare.GenericEqualityERIntrinsic(this.unresolvedModuleList, obj.unresolvedModuleList) &&
                this.packageDiscoveries == obj.packageDiscoveries &&
                this.hasTranslationIssues == obj.hasTranslationIssues &&
                HashCompare.GenericEqualityERIntrinsic(this.advisoryList, obj.advisoryList));
    }

    /// <summary>
    /// Null or another type gives false instead of throwing.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is WorkspaceDiagnosticsSummary x && this.Equals(x);
}
