/*
 * Defines, as F# unions, the messages a suspend/resume source's agent receives and the two states
 * the source can be in. The nullary messages are the shared instances from Suspend, Resume and
 * Dispose, all of the internal Case class, which stores its own tag. Only Yield is built anew on
 * each call, because it carries the reply channel through which the receiver answers with unit.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>What a suspend/resume source's agent is asked: suspend (tag 0), resume (1), a checkpoint waiting to pass (2) or dispose (3).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class SuspendResumeTokenSourceMessage
{
    /// <summary>
    /// Tag 2 has no shared instance here; Yield takes its place.
    /// </summary>
    internal static readonly SuspendResumeTokenSourceMessage _unique_Suspend = new Case(0);
    internal static readonly SuspendResumeTokenSourceMessage _unique_Resume = new Case(1);
    internal static readonly SuspendResumeTokenSourceMessage _unique_Dispose = new Case(3);

    internal SuspendResumeTokenSourceMessage() { }

    public abstract int Tag { get; }

    public static SuspendResumeTokenSourceMessage Suspend => _unique_Suspend;
    public static SuspendResumeTokenSourceMessage Resume => _unique_Resume;
    public static SuspendResumeTokenSourceMessage Dispose => _unique_Dispose;
    public static SuspendResumeTokenSourceMessage NewYield(FSharpAsyncReplyChannel<Unit> item) => new Yield(item);

    [Serializable]
    internal sealed class Case : SuspendResumeTokenSourceMessage
    {
        private readonly int tag;
        internal Case(int tag) => this.tag = tag;
        public override int Tag => tag;
    }

    [Serializable]
    public sealed class Yield : SuspendResumeTokenSourceMessage
    {
        internal readonly FSharpAsyncReplyChannel<Unit> item;
        internal Yield(FSharpAsyncReplyChannel<Unit> item) => this.item = item;
        /// <summary>
        /// Tag 2 is fixed here rather than stored, and the channel can be reached only from within
        /// this assembly.
        /// </summary>
        public override int Tag => 2;
    }
}

/// <summary>The state of a suspend/resume source: active (tag 0) or suspended (tag 1).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class SuspendResumeTokenState
{
    /// <summary>
    /// No equality is overridden, so states compare by reference between these two shared
    /// instances.
    /// </summary>
    private static readonly SuspendResumeTokenState ActiveInstance = new SuspendResumeTokenState(0);
    private static readonly SuspendResumeTokenState SuspendedInstance = new SuspendResumeTokenState(1);

    internal readonly int _tag;

    internal SuspendResumeTokenState(int tag) => this._tag = tag;

    public static SuspendResumeTokenState Active => ActiveInstance;
    public static SuspendResumeTokenState Suspended => SuspendedInstance;
    public int Tag => _tag;
}
