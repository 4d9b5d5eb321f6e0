/*
 * Models workspace startup progress as two closed sets of named values, the startup stages and the
 * two steps of the discovery phase. Each class wraps one integer tag and hands out cached
 * instances for its named values. Equality, hashing, ordering and text all derive from that tag
 * alone, so two objects with the same tag behave as the same value. Stages order by tag, from
 * Initial (0) to Completed (4).
 */
using System;
using System.Collections;

namespace Vallavan.Index;

/// <summary>
/// Defines the workspace startup progress milestones.
/// </summary>
[Serializable]
public sealed class WorkspaceStartupStage
    : IEquatable<WorkspaceStartupStage>,
        IStructuralEquatable,
        IComparable<WorkspaceStartupStage>,
        IComparable,
        IStructuralComparable
{
    /// <summary>
    /// Single source of state: the Is properties, comparison, hashing and ToString all read this
    /// value. Named stages use 0 to 4.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Each named static property returns one of these shared objects. Equality still compares
    /// tags, not references.
    /// </summary>
    private static readonly WorkspaceStartupStage InitialInstance = new(0);
    private static readonly WorkspaceStartupStage DiscoveryInstance = new(1);
    private static readonly WorkspaceStartupStage ResolvingInstance = new(2);
    private static readonly WorkspaceStartupStage IndexingInstance = new(3);
    private static readonly WorkspaceStartupStage CompletedInstance = new(4);

    /// <summary>
    /// Internal, so only code in this assembly can build a stage, including one with a tag outside
    /// 0 to 4.
    /// </summary>
    internal WorkspaceStartupStage(int tag)
    {
        _tag = tag;
    }

    /// <summary>
    /// Defines the initial stage.
    /// </summary>
    public static WorkspaceStartupStage Initial => InitialInstance;

    /// <summary>
    /// These checks test the tag, so any instance carrying tag 0 counts as Initial, not just the
    /// cached one.
    /// </summary>
    public bool IsInitial => Tag == 0;

    /// <summary>
    /// Defines the workspace discovery stage.
    /// </summary>
    public static WorkspaceStartupStage Discovery => DiscoveryInstance;

    public bool IsDiscovery => Tag == 1;

    /// <summary>
    /// Defines the resolving stage.
    /// </summary>
    public static WorkspaceStartupStage Resolving => ResolvingInstance;

    public bool IsResolving => Tag == 2;

    /// <summary>
    /// Defines the indexing stage.
    /// </summary>
    public static WorkspaceStartupStage Indexing => IndexingInstance;

    public bool IsIndexing => Tag == 3;

    /// <summary>
    /// Defines the completed stage.
    /// </summary>
    public static WorkspaceStartupStage Completed => CompletedInstance;

    public bool IsCompleted => Tag == 4;

    public int Tag => _tag;

    public override string ToString()
    {
        // Unnamed tags fall back to their number, for example tag 7 prints "7".
        return _tag switch
        {
            0 => "Initial",
            1 => "Discovery",
            2 => "Resolving",
            3 => "Indexing",
            4 => "Completed",
            _ => _tag.ToString(),
        };
    }

    public int CompareTo(WorkspaceStartupStage obj)
    {
        // A null argument sorts before every stage.
        if (obj is null)
        {
            return 1;
        }

        // The sign of the tag difference gives the order. For example, Initial against Completed
        // is 0 - 4 = -4, so Initial sorts first.
        return _tag == obj._tag ? 0 : _tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
        // A non-stage argument makes the cast throw InvalidCastException. A null passes the cast
        // and yields 1.
        return CompareTo((WorkspaceStartupStage)obj);
    }

    /// <summary>
    /// The comparer argument is ignored, so ordering is always by tag.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        return CompareTo((WorkspaceStartupStage)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // The hash is the tag itself and the comparer is ignored. Equal tags therefore give equal
        // hashes, which matches Equals.
        return _tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(StructuralComparisons.StructuralEqualityComparer);
    }

    public bool Equals(WorkspaceStartupStage obj, IEqualityComparer comp)
    {
        // Ignores the comparer and matches on tag only.
        return obj is not null && _tag == obj._tag;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        // Objects of any other type, and null, are never equal to a stage.
        return obj is WorkspaceStartupStage other && Equals(other, comp);
    }

    public bool Equals(WorkspaceStartupStage obj)
    {
        return obj is not null && _tag == obj._tag;
    }

    public override bool Equals(object obj)
    {
        return obj is WorkspaceStartupStage other && Equals(other);
    }
}

/// <summary>
/// Defines the two stages inside the discovery progress phase.
/// </summary>
[Serializable]
public sealed class WorkspaceDiscoveryPhase
    : IEquatable<WorkspaceDiscoveryPhase>,
        IStructuralEquatable,
        IComparable<WorkspaceDiscoveryPhase>,
        IComparable,
        IStructuralComparable
{
    /// <summary>
    /// Modules is 0 and Packages is 1, so comparing Modules to Packages gives 0 - 1 = -1 and
    /// Modules sorts first.
    /// </summary>
    internal readonly int _tag;

    private static readonly WorkspaceDiscoveryPhase ModulesInstance = new(0);
    private static readonly WorkspaceDiscoveryPhase PackagesInstance = new(1);

    internal WorkspaceDiscoveryPhase(int tag)
    {
        _tag = tag;
    }

    /// <summary>
    /// Defines discovery of modules.
    /// </summary>
    public static WorkspaceDiscoveryPhase Modules => ModulesInstance;

    public bool IsModules => Tag == 0;

    /// <summary>
    /// Defines discovery of packages.
    /// </summary>
    public static WorkspaceDiscoveryPhase Packages => PackagesInstance;

    public bool IsPackages => Tag == 1;

    public int Tag => _tag;

    public override string ToString()
    {
        // Tags other than 0 and 1 print as their number.
        return _tag switch
        {
            0 => "Modules",
            1 => "Packages",
            _ => _tag.ToString(),
        };
    }

    public int CompareTo(WorkspaceDiscoveryPhase obj)
    {
        // As with stages, null sorts before any phase.
        if (obj is null)
        {
            return 1;
        }

        return _tag == obj._tag ? 0 : _tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
        // Throws InvalidCastException for objects that are not phases.
        return CompareTo((WorkspaceDiscoveryPhase)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        return CompareTo((WorkspaceDiscoveryPhase)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // The tag serves as the hash and the comparer is unused, which stays consistent with
        // tag-based Equals.
        return _tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(StructuralComparisons.StructuralEqualityComparer);
    }

    public bool Equals(WorkspaceDiscoveryPhase obj, IEqualityComparer comp)
    {
        return obj is not null && _tag == obj._tag;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is WorkspaceDiscoveryPhase other && Equals(other, comp);
    }

    public bool Equals(WorkspaceDiscoveryPhase obj)
    {
        return obj is not null && _tag == obj._tag;
    }

    public override bool Equals(object obj)
    {
        return obj is WorkspaceDiscoveryPhase other && Equals(other);
    }
}
