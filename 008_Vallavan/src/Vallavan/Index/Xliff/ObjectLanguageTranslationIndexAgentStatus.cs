/*
 * Represents the state of one object's translation index as four cases with tags 0 to 3. Empty,
 * Ready and Disposed are single shared instances that carry nothing. Only Indexing holds data: the
 * CancellationTokenSource and Task<Unit> of the run in progress. A caller that finds Indexing can
 * therefore reach both the token source and the task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Xliff;

/// <summary>Where an object's translation index stands: not built, being built (its token and task), built, or disposed.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ObjectLanguageTranslationIndexAgentStatus
{
    public static class Tags
    {
        public const int Empty = 0;
        public const int Indexing = 1;
        public const int Ready = 2;
        public const int Disposed = 3;
    }

    /// <summary>
    /// Internal, so only this assembly can add cases, and every value is one of the subclasses
    /// below.
    /// </summary>
    internal ObjectLanguageTranslationIndexAgentStatus() { }

    public abstract int Tag { get; }

    public static ObjectLanguageTranslationIndexAgentStatus Empty { get; } = new _Simple(Tags.Empty);
    public static ObjectLanguageTranslationIndexAgentStatus Ready { get; } = new _Simple(Tags.Ready);
    public static ObjectLanguageTranslationIndexAgentStatus Disposed { get; } = new _Simple(Tags.Disposed);
    public static ObjectLanguageTranslationIndexAgentStatus NewIndexing(CancellationTokenSource item1, Task<Unit> item2) => new Indexing(item1, item2);

    public bool IsEmpty => Tag == Tags.Empty;
    public bool IsIndexing => Tag == Tags.Indexing;
    public bool IsReady => Tag == Tags.Ready;
    public bool IsDisposed => Tag == Tags.Disposed;

    /// <summary>
    /// One class serves the three cases without data, which are told apart only by the tag given at
    /// construction.
    /// </summary>
    internal sealed class _Simple : ObjectLanguageTranslationIndexAgentStatus
    {
        readonly int tag;
        internal _Simple(int tag) => this.tag = tag;
        public override int Tag => tag;
    }

    /// <summary>
    /// NewIndexing makes a new instance each time, and its two fields are set once and never
    /// change.
    /// </summary>
    public sealed class Indexing : ObjectLanguageTranslationIndexAgentStatus
    {
        internal readonly CancellationTokenSource item1;
        internal readonly Task<Unit> item2;
        internal Indexing(CancellationTokenSource item1, Task<Unit> item2) { this.item1 = item1; this.item2 = item2; }
        public override int Tag => Tags.Indexing;
        public CancellationTokenSource Item1 => item1;
        public Task<Unit> Item2 => item2;
    }
}
