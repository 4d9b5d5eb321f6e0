using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace.Recorder;

/// <summary>
/// Where a recorded folder sits: inside a plain directory walk, inside a code workspace, inside a
/// module's package cache folder, or in the package cache of the recording itself. It carries
/// whether an app.json was met on the way down and the settings that apply.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class DirectoryContext
{
    internal readonly int _tag;

    internal DirectoryContext(int tag) { _tag = tag; }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DirectoryContext NewDirectory(DirectoryBinding<bool, FilePath, FSharpOption<VsCodeSettings>> item) => new Directory(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DirectoryContext NewWorkspace(WorkspaceBinding<bool, FSharpOption<VsCodeSettings>, WorkspaceDefinition> item) => new Workspace(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static DirectoryContext NewPackageCache(ContextSettingsPair<FSharpOption<DirectoryContext>, FSharpOption<VsCodeSettings>> item) => new PackageCache(item);

    internal static readonly DirectoryContext _unique_PrismPackageCache = new _PrismPackageCache();

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static DirectoryContext PrismPackageCache => _unique_PrismPackageCache;

    public bool IsDirectory => _tag == 0;
    public bool IsWorkspace => _tag == 1;
    public bool IsPackageCache => _tag == 2;
    public bool IsPrismPackageCache => _tag == 3;

    /// <summary>The settings that apply in this context; None in the recording's own package cache.</summary>
    public FSharpOption<VsCodeSettings> Settings => this switch
    {
        Directory d => d.item.Settings,
        Workspace w => w.item.Settings,
        PackageCache p => p.item.Settings,
        _ => null,
    };

    /// <summary>The workspace this context lies in: its own, or the enclosing context's for a package cache.</summary>
    public FSharpOption<WorkspaceDefinition> WorkspaceDefinition => this switch
    {
        Workspace w => FSharpOption<WorkspaceDefinition>.Some(w.item.Workspace),
        PackageCache p => p.item.Context == null ? null : p.item.Context.Value.WorkspaceDefinition,
        _ => null,
    };

    [Serializable]
    public sealed class Directory : DirectoryContext
    {
        internal readonly DirectoryBinding<bool, FilePath, FSharpOption<VsCodeSettings>> item;
        internal Directory(DirectoryBinding<bool, FilePath, FSharpOption<VsCodeSettings>> item) : base(0) { this.item = item; }
        public DirectoryBinding<bool, FilePath, FSharpOption<VsCodeSettings>> Item => item;
    }

    [Serializable]
    public sealed class Workspace : DirectoryContext
    {
        internal readonly WorkspaceBinding<bool, FSharpOption<VsCodeSettings>, WorkspaceDefinition> item;
        internal Workspace(WorkspaceBinding<bool, FSharpOption<VsCodeSettings>, WorkspaceDefinition> item) : base(1) { this.item = item; }
        public WorkspaceBinding<bool, FSharpOption<VsCodeSettings>, WorkspaceDefinition> Item => item;
    }

    [Serializable]
    public sealed class PackageCache : DirectoryContext
    {
        internal readonly ContextSettingsPair<FSharpOption<DirectoryContext>, FSharpOption<VsCodeSettings>> item;
        internal PackageCache(ContextSettingsPair<FSharpOption<DirectoryContext>, FSharpOption<VsCodeSettings>> item) : base(2) { this.item = item; }
        public ContextSettingsPair<FSharpOption<DirectoryContext>, FSharpOption<VsCodeSettings>> Item => item;
    }

    [Serializable]
    public sealed class _PrismPackageCache : DirectoryContext
    {
        internal _PrismPackageCache() : base(3) { }
    }
}

/// <summary>A directory walk's context: whether an app.json was met, the folder, the settings.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DirectoryBinding<TIsAppJsonContext, TPath, TSettings>
{
    public DirectoryBinding(TIsAppJsonContext isAppJsonContext, TPath path, TSettings settings)
    {
        IsAppJsonContext = isAppJsonContext;
        Path = path;
        Settings = settings;
    }

    public TIsAppJsonContext IsAppJsonContext { get; }
    public TPath Path { get; }
    public TSettings Settings { get; }
}

/// <summary>A code workspace's context: whether an app.json was met, the settings, the workspace.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceBinding<TIsAppJsonContext, TSettings, TWorkspace>
{
    public WorkspaceBinding(TIsAppJsonContext isAppJsonContext, TSettings settings, TWorkspace workspace)
    {
        IsAppJsonContext = isAppJsonContext;
        Settings = settings;
        Workspace = workspace;
    }

    public TIsAppJsonContext IsAppJsonContext { get; }
    public TSettings Settings { get; }
    public TWorkspace Workspace { get; }
}

/// <summary>A package cache folder's context: the context it was reached from, and the settings.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ContextSettingsPair<TContext, TSettings>
{
    public ContextSettingsPair(TContext context, TSettings settings)
    {
        Context = context;
        Settings = settings;
    }

    public TContext Context { get; }
    public TSettings Settings { get; }
}
