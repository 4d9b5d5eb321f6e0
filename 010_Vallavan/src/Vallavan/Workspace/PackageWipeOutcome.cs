/*
 * Records the result of wiping one cached package as one of five cases. Removed and
 * SkippedConcurrentlyExtracting carry no data and are shared as single instances. The other three
 * carry the local holder names, the cross-process pin owners, or the exception. OfException turns
 * a caught exception into an outcome by handing it to PackageCacheAgents.ClassifyWipeException. No
 * equality or ordering is defined here, so two outcomes compare by reference.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Workspace;

/// <summary>
/// What wiping one package from the cache came to: removed, refused because this process or another holds pins on it, skipped because it is being extracted, or failed.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PackageWipeOutcome
{
    /// <summary>
    /// Case index from 0 to 4, matching the constants in Tags. Payload and ToString branch on it.
    /// </summary>
    internal readonly int _tag;

    internal PackageWipeOutcome(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Removed = 0;
        public const int BlockedLocally = 1;
        public const int BlockedAcrossProcesses = 2;
        public const int SkippedConcurrentlyExtracting = 3;
        public const int Failed = 4;
    }

    /// <summary>
    /// Every Removed outcome is this one object, so a reference check against Removed is enough to
    /// recognise it.
    /// </summary>
    internal static readonly PackageWipeOutcome _unique_Removed = new _Removed();
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PackageWipeOutcome Removed => _unique_Removed;
    public bool IsRemoved => _tag == 0;

    [Serializable]
    public sealed class _Removed : PackageWipeOutcome
    {
        internal _Removed() : base(0) { }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PackageWipeOutcome NewBlockedLocally(FSharpList<string> holders) => new BlockedLocally(holders);
    public bool IsBlockedLocally => _tag == 1;

    [Serializable]
    public sealed class BlockedLocally : PackageWipeOutcome
    {
        internal readonly FSharpList<string> holders;
        internal BlockedLocally(FSharpList<string> holders) : base(1)
        {
            this.holders = holders;
        }
        public FSharpList<string> Holders => holders;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PackageWipeOutcome NewBlockedAcrossProcesses(FSharpList<PackageCacheLocks.PinOwner> owners) => new BlockedAcrossProcesses(owners);
    public bool IsBlockedAcrossProcesses => _tag == 2;

    [Serializable]
    public sealed class BlockedAcrossProcesses : PackageWipeOutcome
    {
        internal readonly FSharpList<PackageCacheLocks.PinOwner> owners;
        internal BlockedAcrossProcesses(FSharpList<PackageCacheLocks.PinOwner> owners) : base(2)
        {
            this.owners = owners;
        }
        public FSharpList<PackageCacheLocks.PinOwner> Owners => owners;
    }

    /// <summary>
    /// Shared like Removed: every skipped-while-extracting outcome is this one instance.
    /// </summary>
    internal static readonly PackageWipeOutcome _unique_SkippedConcurrentlyExtracting = new _SkippedConcurrentlyExtracting();
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PackageWipeOutcome SkippedConcurrentlyExtracting => _unique_SkippedConcurrentlyExtracting;
    public bool IsSkippedConcurrentlyExtracting => _tag == 3;

    [Serializable]
    public sealed class _SkippedConcurrentlyExtracting : PackageWipeOutcome
    {
        internal _SkippedConcurrentlyExtracting() : base(3) { }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static PackageWipeOutcome NewFailed(Exception item) => new Failed(item);
    public bool IsFailed => _tag == 4;

    [Serializable]
    public sealed class Failed : PackageWipeOutcome
    {
        internal readonly Exception item;
        internal Failed(Exception item) : base(4)
        {
            this.item = item;
        }
        public Exception Item => item;
    }

    /// <summary>
    /// Only the three cases that carry data yield a field. The other two yield an empty array, so
    /// ToString prints just the case name.
    /// </summary>
    private object[] Payload => _tag switch
    {
        1 => new object[] { ((BlockedLocally)this).holders },
        2 => new object[] { ((BlockedAcrossProcesses)this).owners },
        4 => new object[] { ((Failed)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Removed", "BlockedLocally", "BlockedAcrossProcesses", "SkippedConcurrentlyExtracting", "Failed" };

    /// <summary>
    /// Payload cases print the case name, a space, and the field's ToString. For example, a Failed
    /// outcome prints "Failed" followed by the exception's text.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));


    /// <summary>The same case as SkippedConcurrentlyExtracting.</summary>
    public static PackageWipeOutcome Extracting => SkippedConcurrentlyExtracting;

    /// <summary>The outcome a failed wipe stands for (pins held here or elsewhere, or a failure).</summary>
    public static PackageWipeOutcome OfException(Exception error) => global::Vallavan.Workspace.PackageCacheAgents.ClassifyWipeException(error);

}
