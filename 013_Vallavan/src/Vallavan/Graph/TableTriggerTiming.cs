/*
 * Two-case union with one shared instance per case, compared and hashed by tag alone. The tag is 0
 * for Before and 1 for After, so the structural and plain Equals and GetHashCode always agree.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Whether a table trigger runs before or after its operation.
/// </summary>
[Serializable]
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class TableTriggerTiming : IEquatable<TableTriggerTiming>, IStructuralEquatable
{
    public static class Tags
    {
        public const int Before = 0;
        public const int After = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Internal, so instances beyond the two singletons can exist inside the assembly; they still
    /// equal the singleton with the same tag.
    /// </summary>
    internal TableTriggerTiming(int _tag) { this._tag = _tag; }

    public int Tag => _tag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TableTriggerTiming _unique_Before = new TableTriggerTiming(Tags.Before);

    public static TableTriggerTiming Before { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Before; }

    public bool IsBefore => _tag == Tags.Before;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TableTriggerTiming _unique_After = new TableTriggerTiming(Tags.After);

    public static TableTriggerTiming After { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_After; }

    public bool IsAfter => _tag == Tags.After;

    /// <summary>
    /// Any tag other than Before prints as "After".
    /// </summary>
    public override string ToString() => IsBefore ? "Before" : "After";

    /// <summary>
    /// The comparer is ignored because the tag is the only state.
    /// </summary>
    public bool Equals(TableTriggerTiming obj, IEqualityComparer comp) => obj is not null && _tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is TableTriggerTiming other && Equals(other, comp);

    public bool Equals(TableTriggerTiming obj) => obj is not null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is TableTriggerTiming other && Equals(other);

    public int GetHashCode(IEqualityComparer comp) => _tag;

    /// <summary>
    /// The hash is the tag itself, 0 or 1, with no per-process seed, so it is stable between runs.
    /// </summary>
    public override int GetHashCode() => _tag;
}
