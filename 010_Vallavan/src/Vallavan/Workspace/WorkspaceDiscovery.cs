/*
 * Records each step of discovering a workspace as one value: a module file read from a workspace
 * folder, a module read from a package file, or one of three markers with no payload for the end
 * of discovery, the end of resolution and a stop. Each module case carries its parse outcome as a
 * Result. A file that fails to parse therefore still yields an event, holding its exception.
 * Consumers branch on Tag or the Is properties, or read the module through TryGetModule,
 * Provenance, TryGetWorkspaceModuleDetail and Descriptor without casting.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// One event of workspace discovery: a module file found in a workspace folder (path, length, time, the package path settings in force, the parsed module or its error, where its properties came from), a package file found (path, length, time, its manifest text, its signature, the package path setting that found it, the module or its error), or the end of discovery, of resolution, or a stop.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class WorkspaceDiscovery
{
    /// <summary>
    /// Case number fixed by each case's constructor. Tags, caseNames and the Payload switch all
    /// index or branch by it, so the three must keep the same order.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so the nested classes below are the only cases, and each passes its own fixed tag.
    /// </summary>
    internal WorkspaceDiscovery(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int WorkspaceModule = 0;
        public const int PackageModule = 1;
        public const int ModuleDiscoveryCompleted = 2;
        public const int ModuleResolutionCompleted = 3;
        public const int Stopped = 4;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static WorkspaceDiscovery NewWorkspaceModule(FilePath item1, long item2, DateTimeOffset item3, FSharpList<PackagePathSettingResolution> item4, FSharpResult<Module, Exception> item5, FSharpOption<ModuleProvenance> item6) => new WorkspaceModule(item1, item2, item3, item4, item5, item6);
    public bool IsWorkspaceModule => _tag == 0;

    [Serializable]
    public sealed class WorkspaceModule : WorkspaceDiscovery
    {
        /// <summary>
        /// These fields are read directly by TryGetModule, Provenance, TryGetWorkspaceModuleDetail
        /// and Descriptor. item5 is the parse result and item6 the optional provenance.
        /// </summary>
        internal readonly FilePath item1;
        internal readonly long item2;
        internal readonly DateTimeOffset item3;
        internal readonly FSharpList<PackagePathSettingResolution> item4;
        internal readonly FSharpResult<Module, Exception> item5;
        internal readonly FSharpOption<ModuleProvenance> item6;
        internal WorkspaceModule(FilePath item1, long item2, DateTimeOffset item3, FSharpList<PackagePathSettingResolution> item4, FSharpResult<Module, Exception> item5, FSharpOption<ModuleProvenance> item6) : base(0)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
            this.item6 = item6;
        }
        public FilePath Item1 => item1;
        public long Item2 => item2;
        public DateTimeOffset Item3 => item3;
        public FSharpList<PackagePathSettingResolution> Item4 => item4;
        public FSharpResult<Module, Exception> Item5 => item5;
        public FSharpOption<ModuleProvenance> Item6 => item6;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static WorkspaceDiscovery NewPackageModule(FilePath item1, long item2, DateTimeOffset item3, FSharpOption<NavxManifestSource> item4, FSharpOption<PackageSignature> item5, PackagePathSettingResolution item6, FSharpResult<Module, Exception> item7) => new PackageModule(item1, item2, item3, item4, item5, item6, item7);
    public bool IsPackageModule => _tag == 1;

    [Serializable]
    public sealed class PackageModule : WorkspaceDiscovery
    {
        /// <summary>
        /// A package module keeps its parse result in item7 and its single package path setting in
        /// item6. A workspace module uses item5 and a list in item4, so code reading the module
        /// must pick the field by case.
        /// </summary>
        internal readonly FilePath item1;
        internal readonly long item2;
        internal readonly DateTimeOffset item3;
        internal readonly FSharpOption<NavxManifestSource> item4;
        internal readonly FSharpOption<PackageSignature> item5;
        internal readonly PackagePathSettingResolution item6;
        internal readonly FSharpResult<Module, Exception> item7;
        internal PackageModule(FilePath item1, long item2, DateTimeOffset item3, FSharpOption<NavxManifestSource> item4, FSharpOption<PackageSignature> item5, PackagePathSettingResolution item6, FSharpResult<Module, Exception> item7) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
            this.item6 = item6;
            this.item7 = item7;
        }
        public FilePath Item1 => item1;
        public long Item2 => item2;
        public DateTimeOffset Item3 => item3;
        public FSharpOption<NavxManifestSource> Item4 => item4;
        public FSharpOption<PackageSignature> Item5 => item5;
        public PackagePathSettingResolution Item6 => item6;
        public FSharpResult<Module, Exception> Item7 => item7;
    }

    /// <summary>
    /// One shared instance serves each case with no payload, and the property below always returns
    /// it. The internal constructor keeps code outside this assembly from making another.
    /// </summary>
    internal static readonly WorkspaceDiscovery _unique_ModuleDiscoveryCompleted = new _ModuleDiscoveryCompleted();
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static WorkspaceDiscovery ModuleDiscoveryCompleted => _unique_ModuleDiscoveryCompleted;
    public bool IsModuleDiscoveryCompleted => _tag == 2;

    [Serializable]
    public sealed class _ModuleDiscoveryCompleted : WorkspaceDiscovery
    {
        internal _ModuleDiscoveryCompleted() : base(2) { }
    }

    internal static readonly WorkspaceDiscovery _unique_ModuleResolutionCompleted = new _ModuleResolutionCompleted();
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static WorkspaceDiscovery ModuleResolutionCompleted => _unique_ModuleResolutionCompleted;
    public bool IsModuleResolutionCompleted => _tag == 3;

    [Serializable]
    public sealed class _ModuleResolutionCompleted : WorkspaceDiscovery
    {
        internal _ModuleResolutionCompleted() : base(3) { }
    }

    internal static readonly WorkspaceDiscovery _unique_Stopped = new _Stopped();
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static WorkspaceDiscovery Stopped => _unique_Stopped;
    public bool IsStopped => _tag == 4;

    [Serializable]
    public sealed class _Stopped : WorkspaceDiscovery
    {
        internal _Stopped() : base(4) { }
    }

    /// <summary>
    /// Builds a fresh array of the case's fields, in declaration order, on every read. The three
    /// marker cases give an empty array.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((WorkspaceModule)this).item1, ((WorkspaceModule)this).item2, ((WorkspaceModule)this).item3, ((WorkspaceModule)this).item4, ((WorkspaceModule)this).item5, ((WorkspaceModule)this).item6 },
        1 => new object[] { ((PackageModule)this).item1, ((PackageModule)this).item2, ((PackageModule)this).item3, ((PackageModule)this).item4, ((PackageModule)this).item5, ((PackageModule)this).item6, ((PackageModule)this).item7 },
        _ => System.Array.Empty<object>(),
    };

    /// <summary>
    /// Indexed by _tag, so its order must match Tags.
    /// </summary>
    private static readonly string[] caseNames = { "WorkspaceModule", "PackageModule", "ModuleDiscoveryCompleted", "ModuleResolutionCompleted", "Stopped" };

    /// <summary>
    /// Stopped prints as "Stopped". A workspace module prints as "WorkspaceModule" followed by each
    /// field's ToString, separated by spaces; a null field, such as a None option, gives an empty
    /// piece.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));


    /// <summary>The module that a module or package discovery holds, when it parsed.</summary>
    public FSharpOption<Module> TryGetModule
    {
        get
        {
            // For the marker cases parsed stays default and is never read, because the next line
            // checks the case before IsOk.
            FSharpResult<Module, Exception> parsed = this is WorkspaceModule w ? w.item5 : this is PackageModule p ? p.item7 : default;
            // Returns None (null) when the event is not a module event or the parse failed. The
            // Error is dropped here, so callers who need the exception must read Item5 or Item7.
            return (this is WorkspaceModule || this is PackageModule) && parsed.IsOk ? FSharpOption<Module>.Some(parsed.ResultValue) : null;
        }
    }

    /// <summary>Where a workspace module's properties came from; None for other discoveries.</summary>
    public FSharpOption<ModuleProvenance> Provenance => this is WorkspaceModule w ? w.item6 : null;

    /// <summary>
    /// Applies <paramref name="f"/> to a workspace module's path, length, time and module; None for a
    /// module that did not parse and for other discoveries.
    /// </summary>
    public FSharpOption<T> TryGetWorkspaceModuleDetail<T>(FSharpFunc<Tuple<FilePath, long, DateTimeOffset, Module>, FSharpOption<T>> f) =>
        this is WorkspaceModule w && w.item5.IsOk ? f.Invoke(Tuple.Create(w.item1, w.item2, w.item3, w.item5.ResultValue)) : null;

    /// <summary>A one-line description: the module (publisher, name, version) or its error, or the event.</summary>
    public string Descriptor
    {
        get
        {
            FSharpResult<Module, Exception> parsed;
            string kind;
            // Picks the parse result and the prefix by case. Marker events return just their case
            // name, for example "ModuleResolutionCompleted".
            if (this is WorkspaceModule w) { parsed = w.item5; kind = "workspace module "; }
            else if (this is PackageModule p) { parsed = p.item7; kind = "package module "; }
            else { return caseNames[_tag]; }
            // A parsed workspace module with publisher A, name B and version 1.0 gives "workspace
            // module A B 1.0". A package module that failed gives "package module error: "
            // followed by the exception's message.
            return kind + (parsed.IsOk
                ? parsed.ResultValue.publisherName + " " + parsed.ResultValue.moduleName + " " + parsed.ResultValue.versionText
                : "error: " + parsed.ErrorValue.Message);
        }
    }

}
