using System;
using System.Threading;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Cleanup;

/// <summary>
/// A clean-up step with the tag that names it in logs and errors, and the synchronization context
/// it must run on (null: any thread).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TaggedDisposeAction<T>
{
    internal readonly T tag;

    internal readonly DisposeAction action;

    internal readonly SynchronizationContext originalContext;

    public TaggedDisposeAction(T tag, DisposeAction action, SynchronizationContext context)
    {
        this.tag = tag;
        this.action = action;
        this.originalContext = context;
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public DisposeAction Action => action;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public SynchronizationContext Context => originalContext;
}
