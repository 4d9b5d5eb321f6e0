/*
 * Keeps per-owner-type counters of tracked objects and gives snapshots of four counts as a value
 * type. ResourceCounters<TOwner> holds static counters that are separate for each closed TOwner
 * type. OnNew and OnNewDisposable draw ids from one shared sequence and each raises its own pair
 * of counts with Interlocked calls, while OnDispose lowers only the active count. ResourceMetrics
 * carries four such counts with field-by-field equality, ordering and hashing, and
 * InternalGlobalResource pairs a global resource with a weak list of objects.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using AgentRuntime;

namespace Vallavan.Basis.Cleanup;

/// <summary>
/// Immutable snapshot of four counts. Two values are equal only when all four counts match, and the
/// order is lexicographic over the counts in declaration order.
/// </summary>
[Serializable]
[Struct]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct ResourceMetrics : IEquatable<ResourceMetrics>, IStructuralEquatable, IComparable<ResourceMetrics>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int newCount;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int aliveCount;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int useCount;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int activeCount;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int NewCount
    {
        [DebuggerNonUserCode]
        get => newCount;
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int AliveCount
    {
        [DebuggerNonUserCode]
        get => aliveCount;
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int UseCount
    {
        [DebuggerNonUserCode]
        get => useCount;
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int ActiveCount
    {
        [DebuggerNonUserCode]
        get => activeCount;
    }

    /// <summary>
    /// Stores the counts as given with no range check, so negative values are kept.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ResourceMetrics))]
    public ResourceMetrics(int newCount, int aliveCount, int useCount, int activeCount)
    {
        this.newCount = newCount;
        this.aliveCount = aliveCount;
        this.useCount = useCount;
        this.activeCount = activeCount;
    }

    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ResourceMetrics, string>, Unit, string, string, ResourceMetrics>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares field by field and stops at the first difference; for example (1,9,9,9) sorts
    /// before (2,0,0,0) because newCount decides first.
    /// </summary>
    public int CompareTo(ResourceMetrics obj)
    {
        var a = this.newCount.CompareTo(obj.newCount);
        if (a != 0) return a;
        var b = this.aliveCount.CompareTo(obj.aliveCount);
        if (b != 0) return b;
        var c = this.useCount.CompareTo(obj.useCount);
        if (c != 0) return c;
        return this.activeCount.CompareTo(obj.activeCount);
    }

    public int CompareTo(object obj)
    {
        return CompareTo((ResourceMetrics)obj);
    }

    /// <summary>
    /// The comparer argument is not used, so the result matches CompareTo(ResourceMetrics); a boxed
    /// value of another type makes the cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        ResourceMetrics objTyped = (ResourceMetrics)obj;
        int a = this.newCount.CompareTo(objTyped.newCount);
        if (a != 0) return a;
        int b = this.aliveCount.CompareTo(objTyped.aliveCount);
        if (b != 0) return b;
        int c = this.useCount.CompareTo(objTyped.useCount);
        if (c != 0) return c;
        return this.activeCount.CompareTo(objTyped.activeCount);
    }

    /// <summary>
    /// Folds the counts into one accumulator, from activeCount back to newCount. Each step adds a
    /// fixed constant, the count, and a shifted mix of the running hash. The comparer is ignored,
    /// so equal metrics always hash alike.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + (this.activeCount + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.useCount + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.aliveCount + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.newCount + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Plain integer comparison of all four counts; the comparer plays no part.
    /// </summary>
    public bool Equals(ResourceMetrics obj, global::System.Collections.IEqualityComparer comp)
    {
        return this.newCount == obj.newCount && this.aliveCount == obj.aliveCount && this.useCount == obj.useCount && this.activeCount == obj.activeCount;
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        return obj is ResourceMetrics objTyped && Equals(objTyped, comp);
    }

    public bool Equals(ResourceMetrics obj)
    {
        return this.newCount == obj.newCount && this.aliveCount == obj.aliveCount && this.useCount == obj.useCount && this.activeCount == obj.activeCount;
    }

    public override bool Equals(object obj)
    {
        return obj is ResourceMetrics objTyped && Equals(objTyped);
    }
}

/// <summary>
/// Static fields live per closed generic type, so ResourceCounters&lt;A&gt; and
/// ResourceCounters&lt;B&gt; never share counts or ids.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Sealed]
[AbstractClass]
internal static class ResourceCounters<TOwner>
{
    internal static string typeName;
    /// <summary>
    /// Last id handed out. OnNew and OnNewDisposable both use it, so ids are unique across both for
    /// one TOwner.
    /// </summary>
    internal static int instanceId;
    internal static int newCount;
    internal static int aliveCount;
    internal static int useCount;
    internal static int activeCount;
    internal static IGlobalResource resource;

    /// <summary>
    /// Runs once per TOwner before first use. It computes the printable type name and creates the
    /// tracked resource that both Metrics and Resource return.
    /// </summary>
    static ResourceCounters()
    {
        typeName = TypeNameHelper.prettyPrintType(typeof(TOwner));
        instanceId = 0;
        newCount = 0;
        aliveCount = 0;
        useCount = 0;
        activeCount = 0;
        resource = new TrackerBootstrap.TrackedResource<TOwner>();
    }

    internal static string TypeName
    {
        get { return typeName; }
    }

    /// <summary>
    /// Returns the same object as Resource, seen through its metrics interface.
    /// </summary>
    internal static IGlobalResourceMetrics Metrics
    {
        get { return resource; }
    }

    internal static IGlobalResource Resource
    {
        get { return resource; }
    }

    /// <summary>
    /// Each increment is atomic on its own, but the three are separate steps, so a concurrent
    /// reader may briefly see the id and the counts out of step. The first call returns 1, and
    /// Interlocked.Increment wraps to int.MinValue after int.MaxValue.
    /// </summary>
    internal static int OnNew()
    {
        var id = Interlocked.Increment(ref instanceId);
        _ = Interlocked.Increment(ref newCount);
        _ = Interlocked.Increment(ref aliveCount);
        return id;
    }

    /// <summary>
    /// Counts a disposable instance: useCount grows as a running total and activeCount as the
    /// number not yet disposed, while newCount and aliveCount stay unchanged.
    /// </summary>
    internal static int OnNewDisposable()
    {
        var id = Interlocked.Increment(ref instanceId);
        _ = Interlocked.Increment(ref useCount);
        _ = Interlocked.Increment(ref activeCount);
        return id;
    }

    /// <summary>
    /// Only activeCount drops, because useCount keeps the total ever created; OnNewDisposable
    /// followed by OnDispose leaves useCount at 1 and activeCount at 0.
    /// </summary>
    internal static void OnDispose()
    {
        _ = Interlocked.Decrement(ref activeCount);
    }
}

/// <summary>
/// Pairs a global resource with a weak list of objects, both exposed read-only through properties.
/// </summary>
[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
internal sealed class InternalGlobalResource
{
    internal IGlobalResource resource;
    internal WeakObjectList<object> weakObjects;

    internal IGlobalResource Resource
    {
        get { return resource; }
    }

    internal WeakObjectList<object> WeakObjects
    {
        get { return weakObjects; }
    }
}
