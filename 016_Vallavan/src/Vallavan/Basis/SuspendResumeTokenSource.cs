using System;
using System.Threading;
using AgentRuntime;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Cleanup;

namespace Vallavan.Basis;

/// <summary>
/// Lets a long operation be paused and resumed from outside: the operation awaits Token at its
/// checkpoints, which passes at once while the source is active and waits while it is suspended.
/// Suspend, resume and dispose are handled one at a time by the source's agent.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class SuspendResumeTokenSource : IDisposable
{
    internal static int idSeries;

    internal static int initialized;

    internal readonly int id;

    internal SuspendResumeTokenState state = SuspendResumeTokenState.Active;

    internal readonly FSharpEvent<Unit> suspended = new FSharpEvent<Unit>();

    internal readonly FSharpEvent<Unit> resumed = new FSharpEvent<Unit>();

    internal readonly ResourceTracker<SuspendResumeTokenSource> usage = new ResourceTracker<SuspendResumeTokenSource>();

    internal readonly FSharpMailboxProcessor<SuspendResumeTokenSourceMessage> agent;

    public SuspendResumeTokenSource()
    {
        id = Interlocked.Increment(ref idSeries);
        agent = FSharpMailboxProcessor<SuspendResumeTokenSourceMessage>.Start(new AgentClosures.AgentStartClosure(this), null);
    }

    /// <summary>A checkpoint that always passes at once, for operations run without a source.</summary>
    public static FSharpAsync<Unit> ResumedToken => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(AgentClosures.EmptyAsyncClosure.EmptyInstance);

    /// <summary>The checkpoint: passes at once unless the source is suspended, then when it is resumed.</summary>
    public FSharpAsync<Unit> Token => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AgentClosures.PostYieldClosure(this));

    /// <summary>Fires each time the source goes from active to suspended.</summary>
    public IObservable<Unit> Suspended => suspended.Publish;

    /// <summary>Fires each time the source goes from suspended to active.</summary>
    public IObservable<Unit> Resumed => resumed.Publish;

    public bool IsActive => usage.IsUsing && state.Tag == 0;

    public bool IsSuspended => usage.IsUsing && state.Tag == 1;

    public void Suspend() => agent.Post(SuspendResumeTokenSourceMessage.Suspend);

    public void Resume() => agent.Post(SuspendResumeTokenSourceMessage.Resume);

    public void Dispose() => agent.Post(SuspendResumeTokenSourceMessage.Dispose);
}
