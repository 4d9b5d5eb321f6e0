/*
 * Five-case union of the translator's phases, with tags 0 to 4 assigned in declaration order from
 * Created to Completed. Each case is one shared instance behind a static property. The Is
 * properties, equality and hashing all look only at the tag, so values with the same tag are
 * interchangeable. ToString uses a name table that must follow the same tag order.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Where the translator stands: created, translating the syntax graph, translating name resolution, writing
/// the graph out, or done.
/// </summary>
[Serializable]
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class WorkspaceCodeGraphTranslatorPhase : IEquatable<WorkspaceCodeGraphTranslatorPhase>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Internal; any value built here must carry a tag from 0 to 4, or ToString will index past
    /// caseNames.
    /// </summary>
    internal WorkspaceCodeGraphTranslatorPhase(int _tag) { this._tag = _tag; }

    public int Tag => _tag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceCodeGraphTranslatorPhase _unique_Created = new WorkspaceCodeGraphTranslatorPhase(0);

    /// <summary>
    /// Always the same object, so phase values from these properties can also be compared by
    /// reference.
    /// </summary>
    public static WorkspaceCodeGraphTranslatorPhase Created { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Created; }

    public bool IsCreated => _tag == 0;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceCodeGraphTranslatorPhase _unique_TranslatingSyntax = new WorkspaceCodeGraphTranslatorPhase(1);

    public static WorkspaceCodeGraphTranslatorPhase TranslatingSyntax { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_TranslatingSyntax; }

    public bool IsTranslatingSyntax => _tag == 1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceCodeGraphTranslatorPhase _unique_TranslatingNameResolution = new WorkspaceCodeGraphTranslatorPhase(2);

    public static WorkspaceCodeGraphTranslatorPhase TranslatingNameResolution { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_TranslatingNameResolution; }

    public bool IsTranslatingNameResolution => _tag == 2;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceCodeGraphTranslatorPhase _unique_Completing = new WorkspaceCodeGraphTranslatorPhase(3);

    public static WorkspaceCodeGraphTranslatorPhase Completing { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get => _unique_Completing; }

    public bool IsCompleting => _tag == 3;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceCodeGraphTranslatorPhase _unique_Completed = new WorkspaceCodeGraphTranslatorPhase(4);

    public static WorkspaceCodeGraphTranslatorPhase Completed { [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get => _unique_Completed; }

    public bool IsCompleted => _tag == 4;

    /// <summary>
    /// Indexed by tag, so the position of each name must match its singleton's tag literal; for
    /// example, Completing is at index 3.
    /// </summary>
    private static readonly string[] caseNames = { "Created", "TranslatingSyntax", "TranslatingNameResolution", "Completing", "Completed" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// The comparer is ignored because the tag is the only state, and null never equals.
    /// </summary>
    public bool Equals(WorkspaceCodeGraphTranslatorPhase obj, IEqualityComparer comp) => obj is not null && _tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is WorkspaceCodeGraphTranslatorPhase other && Equals(other, comp);

    public bool Equals(WorkspaceCodeGraphTranslatorPhase obj) => obj is not null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is WorkspaceCodeGraphTranslatorPhase other && Equals(other);

    public int GetHashCode(IEqualityComparer comp) => _tag;

    /// <summary>
    /// The hash is the tag, 0 to 4, so equal phases hash alike without any seed.
    /// </summary>
    public override int GetHashCode() => _tag;
}
