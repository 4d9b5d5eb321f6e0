/*
 * Represents one clean-up step as one of four closed cases. Each case is a sealed subclass that
 * holds its single item and reports a fixed Tag: 0 Sync (a function on unit), 1 Async, 2
 * Disposable, 3 AsyncDisposable. Callers build values through the New factories and tell the cases
 * apart by Tag or by type. The item fields are internal, so only code in this assembly can read
 * what a step holds.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Cleanup;

/// <summary>
/// One clean-up step: a function to call, an async to run, or a resource to dispose (synchronously
/// or asynchronously).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class DisposeAction
{
    /// <summary>
    /// The internal constructor stops other assemblies from adding cases beyond these four.
    /// </summary>
    internal DisposeAction() { }

    public abstract int Tag { get; }

    /// <summary>
    /// The case index in each mapping attribute matches the Tag that its subclass returns.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DisposeAction NewSync(FSharpFunc<Unit, Unit> item) => new Sync(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DisposeAction NewAsync(FSharpAsync<Unit> item) => new Async(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static DisposeAction NewDisposable(IDisposable item) => new Disposable(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static DisposeAction NewAsyncDisposable(IAsyncDisposable item) => new AsyncDisposable(item);

    [Serializable]
    public sealed class Sync : DisposeAction
    {
        internal readonly FSharpFunc<Unit, Unit> item;
        internal Sync(FSharpFunc<Unit, Unit> item) => this.item = item;
        public override int Tag => 0;
    }

    [Serializable]
    public sealed class Async : DisposeAction
    {
        internal readonly FSharpAsync<Unit> item;
        internal Async(FSharpAsync<Unit> item) => this.item = item;
        public override int Tag => 1;
    }

    [Serializable]
    public sealed class Disposable : DisposeAction
    {
        internal readonly IDisposable item;
        internal Disposable(IDisposable item) => this.item = item;
        public override int Tag => 2;
    }

    [Serializable]
    public sealed class AsyncDisposable : DisposeAction
    {
        internal readonly IAsyncDisposable item;
        internal AsyncDisposable(IAsyncDisposable item) => this.item = item;
        public override int Tag => 3;
    }
}
