using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Where the package cache agent is in its life: made but not started, started, or stopped.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class PackageCacheAgentState : IEquatable<PackageCacheAgentState>, IStructuralEquatable
{
    internal readonly int _tag;

    internal PackageCacheAgentState(int tag)
    {
        _tag = tag;
    }

    internal static readonly PackageCacheAgentState _unique_Initial = new PackageCacheAgentState(0);
    internal static readonly PackageCacheAgentState _unique_Started = new PackageCacheAgentState(1);
    internal static readonly PackageCacheAgentState _unique_Stopped = new PackageCacheAgentState(2);

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PackageCacheAgentState Initial => _unique_Initial;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PackageCacheAgentState Started => _unique_Started;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PackageCacheAgentState Stopped => _unique_Stopped;

    public int Tag => _tag;

    /// <summary>
    /// Start is taken only by an agent that was never started; once stopped, the agent takes no
    /// message at all; in between every other message is taken.
    /// </summary>
    public bool CanProcess(PackageCacheAgentMessage msg)
    {
        if (msg.IsStart)
        {
            return _tag == 0;
        }
        return _tag != 2;
    }

    public override string ToString() => _tag switch { 0 => "Initial", 1 => "Started", _ => "Stopped" };

    public bool Equals(PackageCacheAgentState obj) => obj is not null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is PackageCacheAgentState other && Equals(other);

    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

    public override int GetHashCode() => _tag;

    public int GetHashCode(IEqualityComparer comp) => _tag;
}
