/*
 * Defines two immutable records that Model Context Protocol clients receive: one describes the
 * loaded AL workspace, and the other describes the latest workspace reload. Each class sets
 * internal fields once in its constructor and exposes them through read-only properties. The
 * JsonPropertyName and Description attributes on those properties fix the serialized names and the
 * schema text. Both classes provide value equality and hashing over every field, plus ordering, so
 * instances can serve as dictionary keys or be sorted. The workspace record hands part of its
 * ordering to an external comparer helper.
 */
namespace Vallavan.Services.ModelContextProtocol.Resources;

using System;
using System.Collections;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

/// <summary>Information about the currently loaded AL workspace.</summary>
[Description("Information about the currently loaded AL workspace.")]
public sealed class WorkspaceInfo : IEquatable<WorkspaceInfo>, IStructuralEquatable, IComparable<WorkspaceInfo>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Nothing in this class writes these fields after construction, so an instance's hash and
    /// equality stay stable.
    /// </summary>
    internal string path;
    internal int objectCount;
    internal int moduleCount;
    internal int namespaceCount;
    internal DateTime snapshotTimestamp;

    /// <summary>
    /// No argument is checked. A null path is accepted: hashing treats it as 0, and ordinal
    /// comparison puts it before any non-null path.
    /// </summary>
    public WorkspaceInfo(string path, int objectCount, int moduleCount, int namespaceCount, DateTime snapshotTimestamp)
    {
        this.path = path;
        this.objectCount = objectCount;
        this.moduleCount = moduleCount;
        this.namespaceCount = namespaceCount;
        this.snapshotTimestamp = snapshotTimestamp;
    }

    [Description("Workspace path on disk.")]
    [JsonPropertyName("path")]
    public string Path => path;

    [Description("Number of AL objects in the workspace.")]
    [JsonPropertyName("objectCount")]
    public int ObjectCount => objectCount;

    [Description("Number of modules (apps) in the workspace.")]
    [JsonPropertyName("moduleCount")]
    public int ModuleCount => moduleCount;

    [Description("Number of namespaces in the workspace.")]
    [JsonPropertyName("namespaceCount")]
    public int NamespaceCount => namespaceCount;

    /// <summary>
    /// The constructor does not convert the value to UTC. DateTime equality compares ticks only, so
    /// two values that differ only in Kind count as equal.
    /// </summary>
    [Description("When the workspace metadata snapshot was taken (UTC).")]
    [JsonPropertyName("snapshotTimestamp")]
    public DateTime SnapshotTimestamp => snapshotTimestamp;

    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString() =>
        $"WorkspaceInfo {{ Path = {this.Path}, ObjectCount = {this.ObjectCount}, ModuleCount = {this.ModuleCount}, NamespaceCount = {this.NamespaceCount}, SnapshotTimestamp = {this.SnapshotTimestamp} }}";

    /// <summary>
    /// Paths are compared ordinally first. A negative result returns at once, while a zero or
    /// positive result goes to CompareWorkspaceTail together with both instances. A null argument
    /// sorts first, so the method returns 1.
    /// </summary>
    public int CompareTo(WorkspaceInfo obj)
    {
        if (obj is null)
        {
            return 1;
        }

        int result = string.CompareOrdinal(path, obj.path);
        if (result < 0)
        {
            return result;
        }

        return global::Analysis.WorkspaceComparers.CompareWorkspaceTail(this, obj, result, null);
    }

    /// <summary>
    /// Any argument that is not a WorkspaceInfo throws InvalidCastException. A null argument casts
    /// cleanly and reaches the return of 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((WorkspaceInfo)obj);

    /// <summary>
    /// This uses the same path prefix as the typed overload, but it hands off to CompareWorkspace
    /// instead of CompareWorkspaceTail. It passes null where comp could go.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (WorkspaceInfo)obj;
        if (other is null)
        {
            return 1;
        }

        int result = string.CompareOrdinal(path, other.path);
        if (result < 0)
        {
            return result;
        }

        return global::Analysis.WorkspaceComparers.CompareWorkspace(this, other, result, null);
    }

    /// <summary>
    /// Folds one value into a running hash by adding it to shifted copies of the hash plus a
    /// constant. For example, Mix(0, 5) = -1640531527 + 5 = -1640531522. Overflow wraps in the
    /// default unchecked context.
    /// </summary>
    private static int Mix(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

    /// <summary>
    /// Fields are mixed in reverse declaration order, starting from 0, and a null path contributes
    /// 0. String hashes in .NET are randomized per process, so these values should not be stored
    /// across runs.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, snapshotTimestamp));
        hash = Mix(hash, namespaceCount);
        hash = Mix(hash, moduleCount);
        hash = Mix(hash, objectCount);
        hash = Mix(hash, path is null ? 0 : path.GetHashCode());
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Returns the same result as Equals(WorkspaceInfo) whatever comparer is given.
    /// </summary>
    public bool Equals(WorkspaceInfo obj, IEqualityComparer comp) => Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) => obj is WorkspaceInfo other && Equals(other, comp);

    /// <summary>
    /// string.Equals compares paths ordinally and case-sensitively, and two null paths count as
    /// equal.
    /// </summary>
    public bool Equals(WorkspaceInfo obj) =>
        obj is not null
        && string.Equals(path, obj.path)
        && objectCount == obj.objectCount
        && moduleCount == obj.moduleCount
        && namespaceCount == obj.namespaceCount
        && DateTime.Equals(snapshotTimestamp, obj.snapshotTimestamp);

    public override bool Equals(object obj) => obj is WorkspaceInfo other && Equals(other);
}

/// <summary>The most recent reload_workspace reload.</summary>
[Description("The most recent reload_workspace reload.")]
public sealed class WorkspaceReloadInfo : IEquatable<WorkspaceReloadInfo>, IStructuralEquatable, IComparable<WorkspaceReloadInfo>, IComparable, IStructuralComparable
{
    internal int reloadId;
    internal McpData.ReloadState state;
    internal FSharpOption<string> error;

    public WorkspaceReloadInfo(int reloadId, McpData.ReloadState state, FSharpOption<string> error)
    {
        this.reloadId = reloadId;
        this.state = state;
        this.error = error;
    }

    [Description("The reloadId reload_workspace answered for it.")]
    [JsonPropertyOrder(0)]
    [JsonPropertyName("reloadId")]
    public int ReloadId => reloadId;

    [Description("'running' until the reload installs the new symbol index or fails.")]
    [JsonPropertyOrder(1)]
    [JsonPropertyName("state")]
    public McpData.ReloadState State => state;

    [Description("Why the reload failed. Present only when state is 'failed'.")]
    [JsonPropertyOrder(2)]
    [JsonPropertyName("error")]
    public FSharpOption<string> Error => error;

    public override string ToString() =>
        $"WorkspaceReloadInfo {{ ReloadId = {this.ReloadId}, State = {this.State}, Error = {this.Error} }}";

    public int CompareTo(WorkspaceReloadInfo obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((WorkspaceReloadInfo)obj);

    public int CompareTo(object obj, IComparer comp) => CompareTo((WorkspaceReloadInfo)obj, comp);

    /// <summary>
    /// Orders by reloadId, then by the numeric enum value of state, then by error using F# generic
    /// comparison with comp. For example, reloadId 3 against 5 gives a negative result whatever the
    /// states are.
    /// </summary>
    private int CompareTo(WorkspaceReloadInfo other, IComparer comp)
    {
        if (other is null)
        {
            return 1;
        }

        int result = reloadId.CompareTo(other.reloadId);
        if (result != 0)
        {
            return result;
        }

        result = ((int)state).CompareTo((int)other.state);
        if (result != 0)
        {
            return result;
        }

        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, error, other.error);
    }

    private static int Mix(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

    /// <summary>
    /// Error is mixed first, then state, then reloadId, the reverse of the constructor order.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, error));
        hash = Mix(hash, (int)state);
        hash = Mix(hash, reloadId);
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The comparer is applied only to error; reloadId and state are compared directly.
    /// </summary>
    public bool Equals(WorkspaceReloadInfo obj, IEqualityComparer comp) =>
        obj is not null
        && reloadId == obj.reloadId
        && state == obj.state
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, error, obj.error);

    public bool Equals(object obj, IEqualityComparer comp) => obj is WorkspaceReloadInfo other && Equals(other, comp);

    /// <summary>
    /// F# equivalence-relation equality on the option treats None as equal to None and compares
    /// contained strings by value.
    /// </summary>
    public bool Equals(WorkspaceReloadInfo obj) =>
        obj is not null
        && reloadId == obj.reloadId
        && state == obj.state
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(error, obj.error);

    public override bool Equals(object obj) => obj is WorkspaceReloadInfo other && Equals(other);
}
