/*
 * Defines two tagged types about when work runs. The non-generic Synchronicity is a two-mode
 * setting, Synchronous or Asynchronous, with equality and hashing by tag. The generic
 * Synchronicity<T> carries a step's outcome: Sync holds a finished value, and Async holds an
 * FSharpAsync<T> that has not run yet. A caller must check the case and then either read the value
 * or start the async. The generic type defines no equality, so its instances compare by reference.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace Vallavan.Workspace;

/// <summary>
/// Whether file work runs on the calling thread (Synchronous) or is handed to the thread pool (Asynchronous).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class Synchronicity : IEquatable<Synchronicity>, IStructuralEquatable
{
    internal readonly int _tag;

    internal Synchronicity(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Synchronous is tag 0 and Asynchronous is tag 1. Both instances are built once and shared.
    /// </summary>
    internal static readonly Synchronicity _unique_Synchronous = new Synchronicity(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Synchronicity Synchronous => _unique_Synchronous;
    public bool IsSynchronous => _tag == 0;
    internal static readonly Synchronicity _unique_Asynchronous = new Synchronicity(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Synchronicity Asynchronous => _unique_Asynchronous;
    public bool IsAsynchronous => _tag == 1;

    public int Tag => _tag;

    public static class Tags
    {
        public const int Synchronous = 0;
        public const int Asynchronous = 1;
    }

    /// <summary>
    /// Index i holds the name of tag i, which ToString relies on.
    /// </summary>
    private static readonly string[] caseNames = { "Synchronous", "Asynchronous" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// Equal only when the tags match. Null is never equal.
    /// </summary>
    public bool Equals(Synchronicity obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is Synchronicity other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;

}

/// <summary>
/// The result of a step that may finish at once (Sync, with the value) or later (Async, with the work still to run).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class Synchronicity<T>
{
    /// <summary>
    /// 0 for Sync, 1 for Async. Payload and ToString branch on it.
    /// </summary>
    internal readonly int _tag;

    internal Synchronicity(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Sync = 0;
        public const int Async = 1;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static Synchronicity<T> NewSync(T item) => new Sync(item);
    public bool IsSync => _tag == 0;

    [Serializable]
    public sealed class Sync : Synchronicity<T>
    {
        internal readonly T item;
        internal Sync(T item) : base(0)
        {
            this.item = item;
        }
        public T Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static Synchronicity<T> NewAsync(FSharpAsync<T> item) => new Async(item);
    public bool IsAsync => _tag == 1;

    [Serializable]
    public sealed class Async : Synchronicity<T>
    {
        internal readonly FSharpAsync<T> item;
        internal Async(FSharpAsync<T> item) : base(1)
        {
            this.item = item;
        }
        public FSharpAsync<T> Item => item;
    }

    /// <summary>
    /// Each case yields its single field. The empty branch is never reached with tags 0 and 1.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((Sync)this).item },
        1 => new object[] { ((Async)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Sync", "Async" };

    /// <summary>
    /// An Async prints the computation object's ToString, not its result, because nothing here runs
    /// the work.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));


}
