using System;
using System.Threading;
using GraphServerAsync;
using Microsoft.Extensions.ObjectPool;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Graph;

/// <summary>
/// What the workspace translator works with: how much detail each declaration gets, the symbol
/// index of the workspace, which objects to translate, the pool of node writers the graph goes to,
/// how wide the pipelines run, where progress goes and how a failing block is handled.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceCodeGraphTranslatorOptions
{
    public WorkspaceCodeGraphTranslatorOptions(
        GraphDetailingOptions graphDetailingOptions,
        WorkspaceSymbolIndex symbolIndex,
        FSharpFunc<QualifiedObjectReference, bool> symbolAdmissibilityFilter,
        ObjectPool<ICodeGraphWriter> createNodeWriter,
        int hoistOptionBurdensomeCap,
        uint degreeOfParallelism,
        IProgress<WorkspaceCodeGraphTranslatorProgress> progress,
        ExceptionHandler<WorkspaceCodeGraphTranslatorBlock> exceptionHandler,
        Serilog.ILogger logger,
        CancellationToken cancellationToken)
    {
        GraphDetailingOptions = graphDetailingOptions;
        SymbolIndex = symbolIndex;
        SymbolAdmissibilityFilter = symbolAdmissibilityFilter;
        CreateNodeWriter = createNodeWriter;
        HoistOptionBurdensomeCap = hoistOptionBurdensomeCap;
        DegreeOfParallelism = degreeOfParallelism;
        Progress = progress;
        ExceptionHandler = exceptionHandler;
        Logger = logger;
        CancellationToken = cancellationToken;
    }

    public GraphDetailingOptions GraphDetailingOptions { get; }
    public WorkspaceSymbolIndex SymbolIndex { get; }
    public FSharpFunc<QualifiedObjectReference, bool> SymbolAdmissibilityFilter { get; }
    public ObjectPool<ICodeGraphWriter> CreateNodeWriter { get; }
    public int HoistOptionBurdensomeCap { get; }
    public uint DegreeOfParallelism { get; }
    public IProgress<WorkspaceCodeGraphTranslatorProgress> Progress { get; }
    public ExceptionHandler<WorkspaceCodeGraphTranslatorBlock> ExceptionHandler { get; }
    public Serilog.ILogger Logger { get; }
    public CancellationToken CancellationToken { get; }

    /// <summary>
    /// Handles nothing itself; the default runner then drops a failure of the object syntax and
    /// name-resolution blocks in a release build and rethrows every other one.
    /// </summary>
    public static ExceptionHandler<WorkspaceCodeGraphTranslatorBlock> DefaultExceptionHandler { get; } =
        new ExceptionHandler<WorkspaceCodeGraphTranslatorBlock>(
            WorkspaceCodeGraphTranslatorHelpers.NeverHandleFilter.AlwaysFalseInstance,
            WorkspaceCodeGraphTranslatorHelpers.RunBlockWithFaultHandling.RethrowRunnerInstance);
}
