using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using App.Comparison;
using GraphServerAsync;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Graph;

/// <summary>
/// The translator's constructor: the two pipelines (load an object, translate it) for the syntax
/// graph and for name resolution, each as wide as the options allow and cancelled with them.
/// </summary>
public sealed partial class WorkspaceCodeGraphTranslator
{
    /// <summary>Declaration nodes by object symbol and declaration name (case-insensitive), each name's overloads in declaration order with their parameters, for call resolution.</summary>
    internal readonly ConcurrentDictionary<int, IReadOnlyDictionary<string, List<(int Node, ParameterDeclaration Parameters)>>> declarationNames = new();

    /// <summary>Table manipulation nodes written for each table, by dispatch (table, manipulation, run trigger).</summary>
    internal readonly ConcurrentDictionary<TableManipulationDispatch, int> tableManipulations = new();

    /// <summary>The read and the rename node written for each table, by table symbol.</summary>
    internal readonly ConcurrentDictionary<int, int> tableReads = new(), tableRenames = new();

    /// <summary>The database event nodes written for each table, and for each of its fields (by its upper-cased name, as AL names are case-insensitive) the validation and validate event nodes.</summary>
    internal readonly ConcurrentDictionary<TableEvent, int> tableEvents = new();
    internal readonly ConcurrentDictionary<TableFieldDispatch, int> tableFieldValidations = new();
    internal readonly ConcurrentDictionary<TableFieldEvent, int> tableFieldEvents = new();

    /// <summary>The event nodes written for each page's triggers, and for each of its actions and field controls (by its upper-cased name) their events.</summary>
    internal readonly ConcurrentDictionary<PageEvent, int> pageEvents = new();
    internal readonly ConcurrentDictionary<PageFieldEvent, int> pageFieldEvents = new();

    public WorkspaceCodeGraphTranslator(WorkspaceCodeGraphTranslatorOptions options)
    {
        this.options = options;
        phase = WorkspaceCodeGraphTranslatorPhase.Created;
        moduleIndex = FrozenDictionary<Guid, int>.Empty;
        objectIndex = FrozenDictionary<int, int>.Empty;
        typeIndex = FrozenDictionary<TypeId, int>.Empty;
        dotNetIndex = FrozenDictionary<int, FrozenDictionary<string, int>>.Empty;
        builtInFunctionIndex = new Dictionary<TypeId, IReadOnlyDictionary<string, int>>();
        declarationIndices = new ConcurrentDictionary<int, IReadOnlyDictionary<int, int>>();
        translateObjectSyntaxNodesErrors = new ConcurrentDictionary<int, Exception>();
        translateObjectNameResolutionErrors = new ConcurrentDictionary<int, Exception>();
        dataflowSyntaxProgressCounter = new ProgressCounter();
        dataflowSyntaxBlockCompletionCounter = new ProgressCounter();
        dataflowNameResolutionProgressCounter = new ProgressCounter();
        dataflowNameResolutionBlockCompletionCounter = new ProgressCounter();

        var blockOptions = new ExecutionDataflowBlockOptions
        {
            MaxDegreeOfParallelism = (int)Math.Max(1u, options.DegreeOfParallelism),
            CancellationToken = options.CancellationToken,
        };
        var flowExpressionIndices = new ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<int>>>();
        var tableRelationIndices = new ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<TableRelation>>>();
        var linkOptions = new DataflowLinkOptions { PropagateCompletion = true };

        loadObjectForSyntaxGraphBlockName = WorkspaceCodeGraphTranslatorBlock.LoadObjectForSyntax.ToString();
        loadObjectForSyntaxGraphBlock = new TransformBlock<QualifiedObjectReference, ModuleItem<AlObject>>(
            objectRef => WorkspaceTranslationTasks.TranslateObjectAsync(this, blockOptions, objectRef), blockOptions);
        translateObjectSyntaxGraphBlockName = WorkspaceCodeGraphTranslatorBlock.TranslateObjectSyntax.ToString();
        translateObjectSyntaxGraphBlock = new ActionBlock<ModuleItem<AlObject>>(
            alObject => WorkspaceTranslationTasks.IndexObjectAsync(this, declarationIndices, flowExpressionIndices, tableRelationIndices, alObject), blockOptions);
        loadObjectForSyntaxGraphBlock.LinkTo(translateObjectSyntaxGraphBlock, linkOptions);
        handleSyntaxCompletion(loadObjectForSyntaxGraphBlockName, loadObjectForSyntaxGraphBlock);
        handleSyntaxCompletion(translateObjectSyntaxGraphBlockName, translateObjectSyntaxGraphBlock);

        // Name resolution reads every object's declaration nodes, so its objects are posted only
        // once the syntax pipeline has finished.
        loadObjectForNameResolutionGraphBlockName = WorkspaceCodeGraphTranslatorBlock.LoadObjectForNameResolution.ToString();
        loadObjectForNameResolutionGraphBlock = new TransformBlock<QualifiedObjectReference, ModuleItem<AlObject>>(
            objectRef => WorkspaceTranslationTasks.TranslateObjectAltAsync(this, blockOptions, objectRef), blockOptions);
        translateObjectNameResolutionGraphBlockName = WorkspaceCodeGraphTranslatorBlock.TranslateObjectNameResolution.ToString();
        translateObjectNameResolutionGraphBlock = new ActionBlock<ModuleItem<AlObject>>(
            alObject => WorkspaceTranslationTasks.IndexObjectAltAsync(this, declarationIndices, flowExpressionIndices, tableRelationIndices, alObject), blockOptions);
        loadObjectForNameResolutionGraphBlock.LinkTo(translateObjectNameResolutionGraphBlock, linkOptions);
        handleNameResolutionCompletion(loadObjectForNameResolutionGraphBlockName, loadObjectForNameResolutionGraphBlock);
        handleNameResolutionCompletion(translateObjectNameResolutionGraphBlockName, translateObjectNameResolutionGraphBlock);

        startDataflowLazy = new Lazy<Task<WorkspaceCodeGraphIndex>>(startDataflow);
    }

    internal void SetPhase(WorkspaceCodeGraphTranslatorPhase next)
    {
        phase = next;
        options.Progress?.Report(WorkspaceCodeGraphTranslatorProgress.NewPhaseChanged(next));
    }
}
