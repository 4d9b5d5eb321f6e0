/*
 * Holds an optional earlier WorkspaceMetrics and a required current one, and gives the pair
 * structural equality, hashing, ordering and %+A printing. Each operation looks at Previous first
 * and then at Current, delegating Current's work to the comparer-taking overloads of
 * WorkspaceMetrics.
 */
#nullable disable
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ReloadSummary : IEquatable<ReloadSummary>, IStructuralEquatable, IComparable<ReloadSummary>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<WorkspaceMetrics> previousMetrics;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal WorkspaceMetrics currentMetrics;

    /// FSharpOption`1
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpOption<WorkspaceMetrics> Previous
    {
        [DebuggerNonUserCode]
        get
        {
            return previousMetrics;
        }
    }

    /// WorkspaceMetrics
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public WorkspaceMetrics Current
    {
        [DebuggerNonUserCode]
        get
        {
            return currentMetrics;
        }
    }

    /// <summary>
    /// Stores both values unchanged. Current is not null-checked; a null current makes GetHashCode
    /// throw NullReferenceException, and makes CompareTo and Equals throw once Previous matches.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReloadSummary))]
    public ReloadSummary(FSharpOption<WorkspaceMetrics> previous, WorkspaceMetrics current)
    {
        this.previousMetrics = previous;
        this.currentMetrics = current;
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ReloadSummary, string>, Unit, string, string, ReloadSummary>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A null argument sorts below this instance (result 1). Previous is compared with the generic
    /// comparer, under which an absent option sorts before a present one. Only on a tie does
    /// Current decide, via WorkspaceMetrics.CompareTo(object, IComparer).
    /// </summary>
    public int CompareTo(ReloadSummary obj)
    {
        if (obj == null)
        {
            return 1;
        }
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<WorkspaceMetrics>>(LanguagePrimitives.GenericComparer, this.previousMetrics, obj.previousMetrics);
        return num >= 0 ? (num > 0 ? num : this.currentMetrics.CompareTo((object)obj.currentMetrics, LanguagePrimitives.GenericComparer)) : num;
    }

    public int CompareTo(object obj)
    {
        return this.CompareTo((ReloadSummary)obj);
    }

    /// <summary>
    /// Like the typed overload, but comp is used both for the option comparison and for Current's
    /// comparison. The cast throws on a wrong argument type.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        ReloadSummary reloadSummary = (ReloadSummary)obj;
        if (reloadSummary == null)
        {
            return 1;
        }
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<WorkspaceMetrics>>(comp, this.previousMetrics, reloadSummary.previousMetrics);
        return num >= 0 ? (num > 0 ? num : this.currentMetrics.CompareTo((object)reloadSummary.currentMetrics, comp)) : num;
    }

    /// <summary>
    /// Hashes Current first, then mixes in Previous with the same shift-and-add step
    /// WorkspaceMetrics uses. Because the order matters, the same two snapshots with their roles
    /// swapped generally hash differently.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int num = 0;
        num = -1640531527 + (currentMetrics.GetHashCode(comp) + (num << 6) + (num >> 2));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<WorkspaceMetrics>>(comp, this.previousMetrics) + (num << 6) + (num >> 2));
        return num;
    }

    public sealed override int GetHashCode()
    {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Null gives false. Previous must match under comp before Current is checked with the same
    /// comp.
    /// </summary>
    public bool Equals(ReloadSummary obj, IEqualityComparer comp)
    {
        if (obj == null)
        {
            return false;
        }
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<WorkspaceMetrics>>(comp, this.previousMetrics, obj.previousMetrics) ? this.currentMetrics.Equals(obj.currentMetrics, comp) : false;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is ReloadSummary a && this.Equals(a, comp);
    }

    public bool Equals(ReloadSummary obj)
    {
        if (obj == null)
        {
            return false;
        }
        // Previous uses equivalence-relation equality, and Current uses its own typed Equals. The
        // && short-circuits, so Current is never examined once Previous differs.
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<WorkspaceMetrics>>(this.previousMetrics, obj.previousMetrics) && this.currentMetrics.Equals(obj.currentMetrics);
    }

    public sealed override bool Equals(object obj)
    {
        return obj is ReloadSummary a && this.Equals(a);
    }
}
