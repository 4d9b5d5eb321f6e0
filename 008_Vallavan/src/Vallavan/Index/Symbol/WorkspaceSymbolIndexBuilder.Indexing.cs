using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using App.NameResolution;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Graph;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public sealed partial class WorkspaceSymbolIndexBuilder
{
    /// <summary>Set to 2 by IndexSupport's static setup once the trace is assigned.</summary>
    internal static int staticInitializationStage;

    /// <summary>
    /// An empty, mutable builder over the workspace being streamed in. File paths compare the way
    /// the workspace's file provider compares them; object references compare by the workspace's
    /// comparer.
    /// </summary>
    public WorkspaceSymbolIndexBuilder(WorkspaceSymbolIndexBuilderOptions options)
    {
        this.options = options;
        logger = options.logger;
        IWorkspaceSnapshot workspace = options.workspaceFileScope;
        descriptor = workspace.Discovery?.Descriptor ?? workspace.Path.Name;
        filePathEqComparer = FilePathEqualityComparer.New(workspace.FileProvider.Comparison);
        maxNamedFailedCompilationUnits = 100;
        maxErrorMessageLength = 500;
        namedFailedCompilationUnits = new List<(FileStamp, Exception)>();
        objectNodes = new List<ObjectSymbolIndexNode>();
        compilationUnitModuleRelationship = new Dictionary<FilePath, Guid>(filePathEqComparer);
        compilationUnitsByFilePath = new Dictionary<FilePath, CompilationUnitInfo>(filePathEqComparer);
        indexFileErrorByFilePath = new Dictionary<FilePath, Exception>(filePathEqComparer);
        modulesByGuid = new Dictionary<Guid, Module>();
        objectTopologyMap = new Dictionary<int, int>();
        moduleDependencyGraph = new MutableDirectedLabeledGraph<Guid, DependsOn>(null);
        objectNodesByQualifiableRef = new MultiMap<QualifiableObjectReference, int>(EqualityComparer<QualifiableObjectReference>.Default);
        objectNodesByQualifiedRef = new MultiMap<QualifiedObjectReference, int>(
            workspace.ObjectReferenceEqualityComparer ?? EqualityComparer<QualifiedObjectReference>.Default);
        dotNetTypesByName = new MultiMap<string, DotNetTypeSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        objectNameByTranslationHash = new Dictionary<string, string>();
        compilationUnitFilesByFilePath = new Dictionary<FilePath, CompilationUnitFile>(filePathEqComparer);
        compilationUnitFilesByObject = new Dictionary<int, CompilationUnitFile>();
        moduleFilesByGuid = new Dictionary<Guid, ModuleFile>();
        moduleScopes = new Dictionary<Guid, ModuleSymbolIndexBuilder>();
        namespaces = new NamespaceSymbolIndexBuilder();
        ambiguousObjectDependencyResultsTemp = new Dictionary<int, ImmutableArray<ObjectDependencyResult>>();
        var self = new FSharpRef<WorkspaceSymbolIndexBuilder>(this);
        objectGraphBuilder = new ObjectDependencyGraphBuilder(new ObjectDependencyGraphBuilderOptions(
            ObjectGraphNodeEqualityComparer.New(null), ObjectReferenceEqualityComparer.Instance,
            new IndexSupport.FormattableObjectSelector(self)));
        compilationUnitsByObject = new Dictionary<int, CompilationUnitInfo>();
        objectInfoBySymbol = new Dictionary<int, AlObjectInfo>();
        moduleTopologyMap = new Dictionary<Guid, int>();
        incomingPotentialTwoStepUsages = new Dictionary<int, HashSet<int>>();
        lookupPageIdUsage = new Dictionary<int, HashSet<int>>();
        objectsUsingPageRun0 = new HashSet<int>();
        databaseFieldTriggerEvents = new Dictionary<int, FSharpList<FieldDependency>>();
        pageFieldTriggerEvents = new Dictionary<int, FSharpList<FieldDependency>>();
        objectsWithPotentialEnumReferences = new Dictionary<string, HashSet<int>>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Registers a module file. A module whose app.json did not load is recorded as the file's
    /// error; a loaded one gets its scope builder and an edge to every module it depends on.
    /// </summary>
    internal void AddModuleFile(ModuleFile moduleFile)
    {
        if (moduleFile.Module.IsError)
        {
            indexFileErrorByFilePath[moduleFile.Filestamp.Path] = moduleFile.Module.ErrorValue;
            return;
        }

        Module module = moduleFile.Module.ResultValue;
        modulesByGuid[module.Id] = module;
        moduleFilesByGuid[module.Id] = moduleFile;
        if (!moduleScopes.ContainsKey(module.Id))
        {
            FSharpOption<CompilationUnitTypeUsage> typeUsage =
                options.workspaceFileScope.ModuleMap is { } map && map.TryGetValue(module.Id, out IWorkspaceModule scanned)
                    ? scanned.CompilationUnitTypeUsage
                    : null;
            moduleScopes[module.Id] = new ModuleSymbolIndexBuilder(module, typeUsage);
        }

        foreach (ModuleDependency dependency in module.Dependencies)
            moduleDependencyGraph.Add(module.Id, default, dependency.Id);
    }

    /// <summary>
    /// A compilation unit that did not parse: counted, kept by name up to the limit, logged. File
    /// errors are keyed by the workspace path (Filestamp.Path), under which their readers look.
    /// </summary>
    internal void AddFailedCompilationUnit(FileStamp filestamp, Exception error)
    {
        failedCompilationUnitCount++;
        if (namedFailedCompilationUnits.Count < maxNamedFailedCompilationUnits)
            namedFailedCompilationUnits.Add((filestamp, error));
        indexFileErrorByFilePath[filestamp.Path] = error;
        logFailedCompilationUnit(filestamp, error);
    }

    /// <summary>The objects of one file that failed to index, recorded as one error of that file.</summary>
    internal void AddObjectErrors(FileStamp filestamp, List<SymbolIndexingException> errors)
    {
        FSharpList<SymbolIndexingException> list = ListModule.OfSeq(errors);
        string message = SymbolIndexingException.ToMessage(list)?.Value ?? "";
        var error = new SymbolIndexingException(message, errors.Count == 1 ? errors[0] : new AggregateException(errors));
        indexFileErrorByFilePath[filestamp.Path] = error;
        logger.Warning("Left objects of {Path} out of the workspace: {Error}", filestamp.PhysicalOrVirtualPath.Name, message);
    }

    /// <summary>
    /// Indexes the declarations of one object: runs the declaration indexer over its body, builds
    /// the object's node from the result and files the object under its references, its module's
    /// declared namespace and the workspace namespaces.
    /// </summary>
    internal void IndexDeclarations(AlObject source, int objectSymbol, CompilationUnitInfo compilationUnit, FilePath location, Guid moduleId)
    {
        ObjectReference nameRef = source.NameReference;
        var qualifiedNameRef = new QualifiedObjectReference(moduleId, nameRef);
        FSharpOption<ObjectReference> baseObjectRef = Extensions.TryGetExtendedObject(source);
        var nodeOptions = new ObjectSymbolIndexNodeOptions(moduleId, compilationUnit.Namespace, compilationUnit.NamespaceName,
            nameRef, qualifiedNameRef, source.Name, source.Id, baseObjectRef, location, false, null);

        var indexerOptions = new ObjectSymbolIndexer.Options(source, SymbolContext.NewObject(qualifiedNameRef),
            IndexSupport.NonContainerLevelFilter.Instance);
        ObjectSymbolIndexResult result = options.declarationIndexer is { Value: var indexer }
            ? indexer.Invoke(indexerOptions)
            : ObjectSymbolIndexer.index(indexerOptions);

        var node = new ObjectSymbolIndexNode(objectSymbol, nodeOptions, result);
        objectNodes[objectSymbol] = node;
        foreach (DotNetTypeSymbolNode<SymbolContext> dotNetType in node.data.DotNetTypeMap.Values)
            AddDotNetType(dotNetType);

        objectNodesByQualifiedRef.Add(qualifiedNameRef, objectSymbol);
        objectNodesByQualifiableRef.Add(new QualifiableObjectReference(FSharpValueOption<Guid>.NewValueSome(moduleId), nameRef), objectSymbol);
        var unqualifiedName = new ObjectReference(nameRef.Type, Typex_Reference.ToUnqualifiedReference(nameRef.Reference));
        objectNodesByQualifiableRef.Add(new QualifiableObjectReference(FSharpValueOption<Guid>.ValueNone, unqualifiedName), objectSymbol);
        if (source.IdReference is { Value: var idRef })
        {
            objectNodesByQualifiedRef.Add(new QualifiedObjectReference(moduleId, idRef), objectSymbol);
            objectNodesByQualifiableRef.Add(new QualifiableObjectReference(FSharpValueOption<Guid>.NewValueSome(moduleId), idRef), objectSymbol);
            objectNodesByQualifiableRef.Add(new QualifiableObjectReference(FSharpValueOption<Guid>.ValueNone, idRef), objectSymbol);
        }

        namespaces.AddObject(compilationUnit.NamespaceName, moduleId, objectSymbol);
        if (moduleScopes.TryGetValue(moduleId, out ModuleSymbolIndexBuilder scope) && compilationUnit.NamespaceName is { Value: var ns })
            scope.AddDeclaredNamespace(ns);
    }

    /// <summary>
    /// Collects what the object uses. The results are resolved to object symbols in the
    /// ObjectUsages phase, once every object of the workspace is known.
    /// </summary>
    internal void IndexUsages(AlObject source, int objectSymbol)
    {
        var results = new List<ObjectDependencyResult>();
        ObjectDependencyIndexer.BuildResults(source, results);
        ambiguousObjectDependencyResultsTemp[objectSymbol] = results.ToImmutableArray();
    }
}
