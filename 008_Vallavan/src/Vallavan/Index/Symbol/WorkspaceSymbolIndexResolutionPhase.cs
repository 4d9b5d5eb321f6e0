/*
 * Models the four index resolution phases as four shared instances tagged 0 to 3, and the tag is
 * also the phase's run position. Equality, hashing, ordering and the printed name all read only
 * the tag, so sorting a set of phases gives ModuleTopology, ModuleScopes, ObjectUsages,
 * ObjectTopology.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Symbol;

/// <summary>The phases of resolving a workspace symbol index, compared by the order they run in.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class WorkspaceSymbolIndexResolutionPhase : IEquatable<WorkspaceSymbolIndexResolutionPhase>, IComparable<WorkspaceSymbolIndexResolutionPhase>, IComparable, System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable
{
    public static class Tags
    {
        public const int ModuleTopology = 0;
        public const int ModuleScopes = 1;
        public const int ObjectUsages = 2;
        public const int ObjectTopology = 3;
    }

    /// <summary>
    /// Private, so the four static instances are the only values that exist, and tag equality and
    /// reference equality therefore agree.
    /// </summary>
    WorkspaceSymbolIndexResolutionPhase(int tag) => Tag = tag;

    public int Tag { get; }

    public static WorkspaceSymbolIndexResolutionPhase ModuleTopology { get; } = new(Tags.ModuleTopology);
    public static WorkspaceSymbolIndexResolutionPhase ModuleScopes { get; } = new(Tags.ModuleScopes);
    public static WorkspaceSymbolIndexResolutionPhase ObjectUsages { get; } = new(Tags.ObjectUsages);
    public static WorkspaceSymbolIndexResolutionPhase ObjectTopology { get; } = new(Tags.ObjectTopology);

    /// <summary>The position of the phase in a resolution run.</summary>
    public int ExecutionOrder => Tag;

    /// <summary>
    /// Any phase compared to null gives 1, so null sorts first. Otherwise the tags decide:
    /// ModuleScopes against ObjectUsages is 1.CompareTo(2), which is -1.
    /// </summary>
    public int CompareTo(WorkspaceSymbolIndexResolutionPhase other) => other is null ? 1 : Tag.CompareTo(other.Tag);

    /// <summary>
    /// A null argument reaches the typed overload as null and gives 1. An object of another type
    /// makes the cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((WorkspaceSymbolIndexResolutionPhase)obj);

    public bool Equals(WorkspaceSymbolIndexResolutionPhase other) => other is not null && Tag == other.Tag;

    public override bool Equals(object obj) => Equals(obj as WorkspaceSymbolIndexResolutionPhase);

    public override int GetHashCode() => Tag;

    /// <summary>
    /// The comparer arguments are ignored here and in the two members below, so the tag alone
    /// decides.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((WorkspaceSymbolIndexResolutionPhase)obj);
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj);
    public int GetHashCode(System.Collections.IEqualityComparer comp) => Tag;

    public override string ToString() => Tag switch
    {
        Tags.ModuleTopology => "ModuleTopology",
        Tags.ModuleScopes => "ModuleScopes",
        Tags.ObjectUsages => "ObjectUsages",
        _ => "ObjectTopology",
    };
}
