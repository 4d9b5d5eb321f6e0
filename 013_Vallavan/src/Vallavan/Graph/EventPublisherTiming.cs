/*
 * A two-case union of singletons, Before and After, told apart only by the integer tag from Tags.
 * It supports equality and hashing but no ordering.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Whether an event publisher fires before or after the table operation it belongs to.
/// </summary>
[Serializable]
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class EventPublisherTiming : IEquatable<EventPublisherTiming>, IStructuralEquatable
{
    /// <summary>
    /// The case numbers are constants, so they can be used as labels in a switch on Tag.
    /// </summary>
    public static class Tags
    {
        public const int Before = 0;
        public const int After = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    internal EventPublisherTiming(int _tag) { this._tag = _tag; }

    public int Tag => _tag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly EventPublisherTiming _unique_Before = new EventPublisherTiming(Tags.Before);

    public static EventPublisherTiming Before { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Before; }

    public bool IsBefore => _tag == Tags.Before;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly EventPublisherTiming _unique_After = new EventPublisherTiming(Tags.After);

    public static EventPublisherTiming After { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_After; }

    public bool IsAfter => _tag == Tags.After;

    /// <summary>
    /// Any tag other than Tags.Before prints as After.
    /// </summary>
    public override string ToString() => IsBefore ? "Before" : "After";

    public bool Equals(EventPublisherTiming obj, IEqualityComparer comp) => obj is not null && _tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is EventPublisherTiming other && Equals(other, comp);

    /// <summary>
    /// Equality compares tags, so a value made through the internal constructor equals the
    /// singleton with the same tag. Null is never equal.
    /// </summary>
    public bool Equals(EventPublisherTiming obj) => obj is not null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is EventPublisherTiming other && Equals(other);

    public int GetHashCode(IEqualityComparer comp) => _tag;

    /// <summary>
    /// The tag is the hash: 0 for Before and 1 for After.
    /// </summary>
    public override int GetHashCode() => _tag;
}
