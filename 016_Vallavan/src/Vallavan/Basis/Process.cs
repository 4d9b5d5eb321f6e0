/*
 * Describes how a process ended and holds what is needed to track and stop one.
 * ProcessShutdownKind has two cases, Normal with tag 0 and Killed with tag 1, served as shared
 * instances and compared by tag. ProcessToken bundles a process id, a completion task and a
 * cancellation source, and ShutdownAsync passes the token to a shutdown workflow that yields the
 * kind of shutdown. Both types compare by their fields and ignore any comparer passed to the
 * structural overloads.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public sealed class ProcessShutdownKind : IEquatable<ProcessShutdownKind>, IStructuralEquatable, IComparable<ProcessShutdownKind>, IComparable, IStructuralComparable
{
    private static readonly ProcessShutdownKind normal = new ProcessShutdownKind(0);
    private static readonly ProcessShutdownKind killed = new ProcessShutdownKind(1);

    private readonly int tag;

    internal ProcessShutdownKind(int tag)
    {
        this.tag = tag;
    }

    public static ProcessShutdownKind Normal => normal;
    public bool IsNormal => Tag == 0;
    public static ProcessShutdownKind Killed => killed;
    public bool IsKilled => Tag == 1;
    public int Tag => tag;

    public override string ToString() =>
        $"ProcessShutdownKind {{ Tag = {this.Tag} }}";

    public int CompareTo(ProcessShutdownKind obj)
    {
        if (obj == null)
            return 1;
        // Subtracting tags puts Normal before Killed: Killed against Normal gives 1 - 0 = 1. A
        // null argument sorts below any instance.
        return tag - obj.tag;
    }

    /// <summary>
    /// A null object casts to null and gives 1; an object of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ProcessShutdownKind)obj);

    public int CompareTo(object obj, IComparer comp) => CompareTo((ProcessShutdownKind)obj);

    public override int GetHashCode() => tag;

    public int GetHashCode(IEqualityComparer comp) => tag;

    public bool Equals(ProcessShutdownKind obj) => obj != null && tag == obj.tag;

    public bool Equals(ProcessShutdownKind obj, IEqualityComparer comp) => Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ProcessShutdownKind other && Equals(other);

    public override bool Equals(object obj) => obj is ProcessShutdownKind other && Equals(other);
}

[DebuggerDisplay("PID={ProcessId}")]
public sealed class ProcessToken : IEquatable<ProcessToken>, IStructuralEquatable
{
    internal int processId;
    internal Task completion;
    internal CancellationTokenSource cancellation;

    public ProcessToken(int processId, Task completion, CancellationTokenSource cancellation)
    {
        this.processId = processId;
        this.completion = completion;
        this.cancellation = cancellation;
    }

    public int ProcessId => processId;
    public Task Completion => completion;
    public CancellationTokenSource Cancellation => cancellation;

    public override string ToString() =>
        $"ProcessToken {{ ProcessId = {this.ProcessId}, Completion = {this.Completion}, Cancellation = {this.Cancellation} }}";

    /// <summary>
    /// Delay defers the workflow, so nothing runs until the returned async starts; killAfter may be
    /// omitted.
    /// </summary>
    public FSharpAsync<ProcessShutdownKind> ShutdownAsync([OptionalArgument] FSharpOption<TimeSpan> killAfter) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ProcessShutdownKind>(
            new AgentRuntime.ShutdownWorkflows.ShutdownAfterTimeout(this, killAfter));

    public override int GetHashCode()
    {
        unchecked
        {
            int hash = 0;
            // Folds each field into the running hash in turn, starting with cancellation, so the
            // field order matters and a null field adds 0.
            hash = -1640531527 + ((cancellation?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((completion?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (processId + ((hash << 6) + (hash >> 2)));
            return hash;
        }
    }

    public int GetHashCode(IEqualityComparer comp) => GetHashCode();

    /// <summary>
    /// Task and CancellationTokenSource use reference equality, so two tokens match only if they
    /// share the id and the same task and source objects.
    /// </summary>
    public bool Equals(ProcessToken obj) =>
        obj != null
        && processId == obj.processId
        && object.Equals(completion, obj.completion)
        && object.Equals(cancellation, obj.cancellation);

    public bool Equals(ProcessToken obj, IEqualityComparer comp) => Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ProcessToken other && Equals(other);

    public override bool Equals(object obj) => obj is ProcessToken other && Equals(other);
}
