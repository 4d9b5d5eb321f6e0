using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using App.NameResolution;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>
/// A workspace's symbol index loaded with a package cache of its own in a temporary folder;
/// disposing it disposes that cache.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class TempWorkspaceSymbolIndex : IAsyncDisposable
{
    internal readonly WorkspaceSymbolIndex workspaceIndex;
    internal readonly TempPackageCacheHelper packageCacheHelper;

    public TempWorkspaceSymbolIndex(WorkspaceSymbolIndex workspaceIndex, TempPackageCacheHelper packageCacheHelper)
    {
        this.workspaceIndex = workspaceIndex;
        this.packageCacheHelper = packageCacheHelper;
    }

    public WorkspaceSymbolIndex WorkspaceIndex => workspaceIndex;

    public TempPackageCacheHelper PackageCacheHelper => packageCacheHelper;

    /// <summary>
    /// Loads the workspace with the default startup (transitive packages, synchronous loading)
    /// and waits for its index; the startup context is completed afterwards whatever the outcome.
    /// </summary>
    public static FSharpAsync<TempWorkspaceSymbolIndex> CreateDefaultAsync(WorkspaceSourceRef sourceRef, ILogger logger, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObjectEvent, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AsyncWorkspaceHelpers.CreateDefaultSymbolIndex(sourceRef, logger, onObjectEvent, declarationIndexer));

    /// <summary>
    /// The one object of the reference's type whose name ends in the reference's last identifier,
    /// with its context-free symbol; fails when there is none or more than one.
    /// </summary>
    public FSharpAsync<Tuple<int, AlObject>> FindObjectReferenceAsync(ObjectReference oref) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AsyncWorkspaceHelpers.FindObjectReferenceFunction { @this = this, oref = oref });

    ValueTask IAsyncDisposable.DisposeAsync()
    {
        AsyncWorkspaceHelpers.DisposeIndexStateMachine machine = default;
        machine.@this = this;
        machine.Data.MethodBuilder = AsyncValueTaskMethodBuilder.Create();
        machine.Data.MethodBuilder.Start(ref machine);
        return machine.Data.MethodBuilder.Task;
    }
}
