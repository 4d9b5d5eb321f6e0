/*
 * Four-case union naming the translator's dataflow stages, with tags 0 to 3. Each case is a single
 * shared instance exposed by a static property. Equality and hashing use only the tag, so any two
 * values with the same tag are interchangeable, whichever instance they are. ToString reads the
 * name from an array indexed by tag.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// The dataflow block of the translator in which a failure happened; the exception handler decides by it
/// whether the failure is dropped or rethrown.
/// </summary>
[Serializable]
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class WorkspaceCodeGraphTranslatorBlock : IEquatable<WorkspaceCodeGraphTranslatorBlock>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Internal, so the singletons are the usual values; any value built here must use a tag from 0
    /// to 3, because ToString indexes caseNames by it.
    /// </summary>
    internal WorkspaceCodeGraphTranslatorBlock(int _tag) { this._tag = _tag; }

    public int Tag => _tag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceCodeGraphTranslatorBlock _unique_LoadObjectForSyntax = new WorkspaceCodeGraphTranslatorBlock(0);

    /// <summary>
    /// Returns the one shared instance, so reference and tag comparisons agree for values taken
    /// from these properties.
    /// </summary>
    public static WorkspaceCodeGraphTranslatorBlock LoadObjectForSyntax { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_LoadObjectForSyntax; }

    public bool IsLoadObjectForSyntax => _tag == 0;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceCodeGraphTranslatorBlock _unique_TranslateObjectSyntax = new WorkspaceCodeGraphTranslatorBlock(1);

    public static WorkspaceCodeGraphTranslatorBlock TranslateObjectSyntax { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_TranslateObjectSyntax; }

    public bool IsTranslateObjectSyntax => _tag == 1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceCodeGraphTranslatorBlock _unique_LoadObjectForNameResolution = new WorkspaceCodeGraphTranslatorBlock(2);

    public static WorkspaceCodeGraphTranslatorBlock LoadObjectForNameResolution { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_LoadObjectForNameResolution; }

    public bool IsLoadObjectForNameResolution => _tag == 2;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WorkspaceCodeGraphTranslatorBlock _unique_TranslateObjectNameResolution = new WorkspaceCodeGraphTranslatorBlock(3);

    public static WorkspaceCodeGraphTranslatorBlock TranslateObjectNameResolution { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get => _unique_TranslateObjectNameResolution; }

    public bool IsTranslateObjectNameResolution => _tag == 3;

    /// <summary>
    /// Entries must stay in tag order: index 0 is LoadObjectForSyntax and index 3 is
    /// TranslateObjectNameResolution, matching the literals the singletons are created with.
    /// </summary>
    private static readonly string[] caseNames = { "LoadObjectForSyntax", "TranslateObjectSyntax", "LoadObjectForNameResolution", "TranslateObjectNameResolution" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// The comparer is unused because the tag is the whole state, and null never equals.
    /// </summary>
    public bool Equals(WorkspaceCodeGraphTranslatorBlock obj, IEqualityComparer comp) => obj is not null && _tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is WorkspaceCodeGraphTranslatorBlock other && Equals(other, comp);

    public bool Equals(WorkspaceCodeGraphTranslatorBlock obj) => obj is not null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is WorkspaceCodeGraphTranslatorBlock other && Equals(other);

    public int GetHashCode(IEqualityComparer comp) => _tag;

    /// <summary>
    /// The hash equals the tag, 0 to 3, which keeps it consistent with tag-only equality and stable
    /// from run to run.
    /// </summary>
    public override int GetHashCode() => _tag;
}
