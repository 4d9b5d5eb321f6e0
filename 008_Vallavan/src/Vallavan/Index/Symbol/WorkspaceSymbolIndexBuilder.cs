/*
 * Collects a workspace's objects, compilation units and modules into mutable maps and multimaps,
 * which symbol resolution then reads. Files enter through AddAsync, which packs them into a state
 * machine; StartInBackground runs its starter inline or on the thread pool, and per-object
 * indexing follows the same pattern. Field trigger events are gathered per table and per page
 * without duplicate field and kind pairs, and module dependencies come from a search of the module
 * graph. Clear empties the collected data but keeps counters and recorded resolution phases.
 * Failed compilation units are logged with a line and column recovered from the file text when
 * that file still exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using App.Comparison;
using App.NameResolution;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.ALParser.Common;
using Vallavan.Basis;
using Vallavan.Basis.Graph;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>The builder for a symbol index created internally from a client workspace or a mutable
/// <see cref="Workspace.Module"/>.</summary>
[Serializable]
[Resource(ResourceOptions.Api)]
public sealed partial class WorkspaceSymbolIndexBuilder
{
    /// <summary>Allows detection of server requests against a hydrated index while another request
    /// is in progress.</summary>
    internal NonInterleavingScope mutationScope = new();
    internal static Trace<WorkspaceSymbolIndexBuilder> trace = new();
    internal readonly WorkspaceSymbolIndexBuilderOptions options;
    internal readonly string descriptor;
    internal readonly ILogger logger;
    /// <summary>
    /// Starts true; once it is false, assertMutable throws on every call.
    /// </summary>
    internal bool isMutable = true;
    internal IEqualityComparer<FilePath> filePathEqComparer;
    /// <summary>
    /// IsResolutionCompleted is true only when this set holds every union case of the phase type.
    /// </summary>
    internal HashSet<
      WorkspaceSymbolIndexResolutionPhase
    > resolutionCompletions = [];
    /// <summary>Count of workspace files visited during indexing. Zero indicates the index
    /// construction did not go through the expected route, fatal for index queries.</summary>
    internal int tryAddWorkspaceFileCount;
    internal int emptyFilePathCompilationUnitCount;
    internal int compilationUnitCount;
    internal int failedCompilationUnitCount;
    internal int maxNamedFailedCompilationUnits;
    internal List<(FileStamp, Exception)> namedFailedCompilationUnits;
    /// <summary>
    /// Length to which parse and error messages are cut before logFailedCompilationUnit writes
    /// them.
    /// </summary>
    internal int maxErrorMessageLength;
    /// <summary>
    /// The reference multimaps store integer indexes into this list, and TryExactlyOneObjectNode
    /// uses such an index to fetch the node.
    /// </summary>
    internal List<ObjectSymbolIndexNode> objectNodes;
    internal Dictionary<FilePath, Guid> compilationUnitModuleRelationship;
    internal Dictionary<FilePath, CompilationUnitInfo> compilationUnitsByFilePath;
    internal Dictionary<FilePath, Exception> indexFileErrorByFilePath;
    internal Dictionary<Guid, Module> modulesByGuid;
    internal Dictionary<int, int> objectTopologyMap;
    internal MutableDirectedLabeledGraph<Guid, DependsOn> moduleDependencyGraph;
    /// <summary>
    /// A key may map to several node indexes. TryExactlyOneObjectNode looks keys up through
    /// TryExactlyOneValue and yields none when that returns null.
    /// </summary>
    internal IMultiMap<
      QualifiableObjectReference, int
    > objectNodesByQualifiableRef;
    internal IMultiMap<
      QualifiedObjectReference, int
    > objectNodesByQualifiedRef;
    /// <summary>
    /// Keyed by the name of the reference identifier that AddDotNetType derives; nodes without such
    /// an identifier are never added.
    /// </summary>
    internal IMultiMap<
      string, DotNetTypeSymbolNode<SymbolContext>
    > dotNetTypesByName;
    internal Dictionary<string, string> objectNameByTranslationHash;
    internal Dictionary<FilePath, CompilationUnitFile> compilationUnitFilesByFilePath;
    internal Dictionary<int, CompilationUnitFile> compilationUnitFilesByObject;
    internal Dictionary<Guid, ModuleFile> moduleFilesByGuid;
    internal Dictionary<Guid, ModuleSymbolIndexBuilder> moduleScopes;
    internal NamespaceSymbolIndexBuilder namespaces;
    internal Dictionary<
      int, ImmutableArray<ObjectDependencyResult>
    > ambiguousObjectDependencyResultsTemp;
    internal ObjectDependencyGraphBuilder objectGraphBuilder;
    internal Dictionary<int, CompilationUnitInfo> compilationUnitsByObject;
    internal Dictionary<int, AlObjectInfo> objectInfoBySymbol;
    internal Dictionary<Guid, int> moduleTopologyMap;
    internal Dictionary<int, HashSet<int>> incomingPotentialTwoStepUsages;
    internal Dictionary<int, HashSet<int>> lookupPageIdUsage;
    internal HashSet<int> objectsUsingPageRun0;
    /// <summary>
    /// Per table, a list of distinct field and dependency kind pairs built by
    /// AddDatabaseFieldTriggerEvent, newest first.
    /// </summary>
    internal Dictionary<
      int, FSharpList<FieldDependency>
    > databaseFieldTriggerEvents;
    internal Dictionary<int, FSharpList<FieldDependency>> pageFieldTriggerEvents;
    internal Dictionary<string, HashSet<int>> objectsWithPotentialEnumReferences;
    public int ObjectCount =>
      this.objectNodes.Count;
    /// <summary>
    /// Empties the per-object, per-file and per-module maps and the reference multimaps. The
    /// counters, resolutionCompletions, namespaces and dotNetTypesByName are left untouched.
    /// </summary>
    public void Clear()
    {
      this.objectNodes.Clear();
      this.objectNodesByQualifiableRef.Clear();
      this.objectNodesByQualifiedRef.Clear();
      this.compilationUnitModuleRelationship.Clear();
      this.compilationUnitsByFilePath.Clear();
      this.indexFileErrorByFilePath.Clear();
      this.namedFailedCompilationUnits.Clear();
      this.modulesByGuid.Clear();
      this.objectTopologyMap.Clear();
      this.compilationUnitFilesByFilePath.Clear();
      this.compilationUnitFilesByObject.Clear();
      this.moduleFilesByGuid.Clear();
      this.moduleScopes.Clear();
      this.ambiguousObjectDependencyResultsTemp.Clear();
      this.compilationUnitsByObject.Clear();
      this.objectInfoBySymbol.Clear();
      this.moduleTopologyMap.Clear();
      this.incomingPotentialTwoStepUsages.Clear();
      this.lookupPageIdUsage.Clear();
      this.objectsUsingPageRun0.Clear();
      this.databaseFieldTriggerEvents.Clear();
      this.pageFieldTriggerEvents.Clear();
      this.objectsWithPotentialEnumReferences.Clear();
      this.objectNameByTranslationHash.Clear();
    }
    /// <summary>
    /// Returns the task from IndexWorkspaceFileAsync. When StartInBackground runs the work inline,
    /// part of it may already have run on the caller's thread before the task comes back.
    /// </summary>
    public Task AddAsync(WorkspaceFile file,
                         FSharpList<AlObject> bodies) =>
      this.IndexWorkspaceFileAsync(file, bodies);
    /// <summary>Starts the work inline when no synchronization context or custom scheduler is
    /// active, otherwise on the thread pool.</summary>
    static Task<Unit> StartInBackground(Func<Task<Unit>> start) =>
      SynchronizationContext.Current is null &&
      ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default)
        ? start()
        : Task.Run(start);
    /// <summary>
    /// The state machine carries the builder, the file and the parsed object bodies. Its starter's
    /// Invoke is passed to StartInBackground, which decides whether it begins inline or through
    /// Task.Run.
    /// </summary>
    internal Task IndexWorkspaceFileAsync(WorkspaceFile file,
                                          FSharpList<AlObject> bodies)
    {
      var stateMachine = new IndexSupport.IndexWorkspaceFileStateMachine { @this = this, file = file, bodies = bodies };
      return StartInBackground(new IndexSupport.IndexWorkspaceFileStarter(stateMachine).Invoke);
    }
    internal Task IndexObjectAsync(AlObject body,
                                   AlObjectInfo navObjectInfo,
                                   CompilationUnitInfo compilationUnit,
                                   CompilationUnitFile compilationUnitFile)
    {
      // Same pattern as IndexWorkspaceFileAsync, for a single object body and its compilation
      // unit.
      var stateMachine = new IndexSupport.ObjectNavigationStateMachine
      {
        @this = this, body = body, navObjectInfo = navObjectInfo,
        compilationUnit = compilationUnit, compilationUnitFile = compilationUnitFile,
      };
      return StartInBackground(new IndexSupport.ObjectNavigationStarter(stateMachine).Invoke);
    }
    internal Task IndexObjectDeclarationsAndUsagesAsync(
      AlObject source, AlObjectInfo navObjectInfo, CompilationUnitInfo compilationUnit,
      FilePath location, Guid moduleId, CompilationUnitFile compilationUnitFile)
    {
      // Same pattern again, carrying the file location and module id needed to index one object's
      // declarations and usages.
      var stateMachine = new IndexSupport.IndexObjectSymbolsStateMachine
      {
        @this = this, source = source, navObjectInfo = navObjectInfo, compilationUnit = compilationUnit,
        location = location, moduleId = moduleId, compilationUnitFile = compilationUnitFile,
      };
      return StartInBackground(new IndexSupport.IndexObjectSymbolsStarter(stateMachine).Invoke);
    }
    public int TryAddWorkspaceFileCount
    {
      get
      {
        return this.tryAddWorkspaceFileCount;
      }
    }
    public int EmptyFilePathCompilationUnitCount =>
        this.emptyFilePathCompilationUnitCount;
    public
    void AssertNonZeroTryAddWorkspaceFileCount()
    {
      // The field's note calls a zero count fatal for index queries, so this throws rather than
      // let queries run against an index built by another route.
      if (this.TryAddWorkspaceFileCount == 0)
      {
        throw new Exception(
          $"Zero attempts to add workspace files to the workspace symbol index");
      }
    }
    /// <summary>
    /// Reflection lists every case of the phase union. Adding a case to that union keeps this false
    /// until that phase is also recorded in resolutionCompletions.
    /// </summary>
    public bool IsResolutionCompleted =>
      Basis.Reflection.getAllUnionCases<WorkspaceSymbolIndexResolutionPhase>()
           .All(phase => this.resolutionCompletions.Contains(phase));
    internal void AddDotNetType(DotNetTypeSymbolNode<SymbolContext> node)
    {
      // TryReferenceId derives the identifier from the node's identifier, alias and type
      // expression. A none result, which is null in C#, skips the node.
      FSharpOption<Identifier> typeId = DotNetTypeSymbolNode<SymbolContext>.
        TryReferenceId(identifier: node.identifier,
                       alias: node.alias,
                       typeExpression: node.typeExpression);
      if (typeId is not { } nonNullTypeId) return;
      // Because this is a multimap, several types that share a name are all kept.
      this.dotNetTypesByName.Add(key: nonNullTypeId.Value.Name, value: node);
    }
    internal void AddDatabaseFieldTriggerEvent(int table, string field,
                                               ObjectDependencyKind dependencyType)
    {
      // The first event for a table starts a one-element list.
      if (!databaseFieldTriggerEvents.TryGetValue(
           table, out FSharpList<FieldDependency> eventsForTable))
      {
        databaseFieldTriggerEvents[table] =
          FSharpList<FieldDependency>.Cons(
            new FieldDependency(dependencyType, field),
            FSharpList<FieldDependency>.Empty);
        return;
      }
      // A field already recorded with the same kind is not added again. New pairs go to the head
      // of the list, so it runs newest first.
      if (SymbolResolutionHelpers.HasFieldDependency(
            field, dependencyType, eventsForTable))
      {
        return;
      }
      databaseFieldTriggerEvents[table] =
        FSharpList<FieldDependency>.Cons(
          new FieldDependency(dependencyType, field),
          eventsForTable);
    }
    internal void AddPageFieldTriggerEvent(int page, string field,
                                           ObjectDependencyKind dependencyType)
    {
      // Same shape as the table version, but duplicates are checked with ContainsFieldDependency.
      if (!pageFieldTriggerEvents.TryGetValue(page,
                                              out FSharpList<FieldDependency> fieldEvents))
      {
        pageFieldTriggerEvents[page] =
          FSharpList<FieldDependency>.Cons(
            new FieldDependency(dependencyType, field),
            FSharpList<FieldDependency>.Empty);
        return;
      }
      if (SymbolResolutionHelpers.ContainsFieldDependency(
            field, dependencyType, fieldEvents))
      {
        return;
      }
      pageFieldTriggerEvents[page] =
        FSharpList<FieldDependency>.Cons(
          new FieldDependency(dependencyType, field), fieldEvents);
    }
    /// <summary>
    /// An unknown guid yields none, which is null in C#.
    /// </summary>
    internal FSharpOption<Module> TryGetModule(Guid moduleId)
    {
      if (this.modulesByGuid.TryGetValue(moduleId, out Module? module))
        return FSharpOption<Module>.Some(module);
      return null;
    }
    internal FSharpOption<ObjectSymbolIndexNode> TryExactlyOneObjectNode(
      QualifiableObjectReference qualifiableObjectRef)
    {
      if (this.objectNodesByQualifiableRef.TryExactlyOneValue(qualifiableObjectRef) is not
          { } objectNodeId)
      {
        return null;
      }
      return FSharpOption<ObjectSymbolIndexNode>.Some(this.objectNodes[objectNodeId.Value]);
    }
    /// <summary>
    /// Wraps the module in a formatter, or yields none when the guid is not in modulesByGuid.
    /// </summary>
    internal FSharpOption<IFormattableModuleReference> Formattable(Guid moduleId)
    {
      FSharpOption<Module> optionalModule = TryGetModule(moduleId);
      if (optionalModule is not { } module) return null;
      return FSharpOption<IFormattableModuleReference>.Some(
        new IndexSupport.ModuleReferenceFormatter(module.Value));
    }
    internal IFormattableObjectReference Formattable(ObjectGraphNode node,
      [Microsoft.FSharp.Core.OptionalArgument] FSharpOption<bool> precise)
    {
      // Only symbolic nodes need the builder to be formatted. Any other node is cast to Syntactic,
      // so a node of a third kind would throw InvalidCastException.
      switch (node)
      {
        case ObjectGraphNode.Symbolic symbolic:
          return SymbolResolutionHelpers.CreateFormattableObjectReference(this, precise,
                                                                          symbolic.item);
        default:
          return SymbolResolutionHelpers.CreateFormattableReference(
            precise, ((ObjectGraphNode.Syntactic)node).item);
      }
    }
    internal ImmutableHashSet<Guid> ModuleDependencies(Guid moduleId)
    {
      // SearchFrom walks the module dependency graph from moduleId. The Object of each result
      // triple is a reached module, and the set collapses duplicates.
      var result = this.moduleDependencyGraph.SearchFrom(moduleId);
      var ids = result.Select(triple => triple.Object);
      return ImmutableHashSet.CreateRange(ids);
    }
    internal void assertMutable()
    {
      if (isMutable) return;
      throw new
        Exception("Builder has completed work and is now immutable.");
    }
    internal (int line, int column) lineAndColumn(string text, int offset)
    {
      var position = offset < text.Length ? offset : text.Length;
      int lineNum = 1;
      int startOfLineOffset = 0;
      for (int i = 0; i < position; i = i + 1)
      {
        if (text[i] is '\n')
        {
          lineNum = lineNum + 1;
          startOfLineOffset = i + 1;
        }
      }
      return (lineNum, position - startOfLineOffset + 1);
    }
    internal void logFailedCompilationUnit(FileStamp filestamp, Exception error)
    {
      FilePath path = filestamp.PhysicalOrVirtualPath;
      string file = path.Name;
      // Only parse exceptions with a non-empty error list (non-null TailOrNull) get a position.
      // Every other error falls through to the plain message at the end.
      if (error is AlParseException { ParseErrors: { TailOrNull: { }, Head: { } head } parseException })
      {
        int offset = head.Position();
        string location;
        try
        {
          // The workspace scope's provider gains its module providers only when the scan ends,
          // after the files are indexed; the discovery's provider holds the workspace's files.
          var fileProvider = options.workspaceFileScope.Discovery?.FileProvider ?? options.workspaceFileScope.FileProvider;
          // If the file still exists, its current text turns the offset into a line and column.
          // Otherwise the raw character offset is reported, noting that the file has changed.
          location = fileProvider.Exists(FileName.NewFile(filestamp.Path)) switch
          {
            true => lineAndColumn(text: fileProvider.ReadAllText(filestamp.Path),
                                  offset: offset) is (var line, var column) ?
              $"line {line.ToString(CultureInfo.InvariantCulture)}, column {column.ToString(CultureInfo.InvariantCulture)}" :
              null!,
            false => $"character {offset.ToString(CultureInfo.InvariantCulture)} of a version that has changed since"
          };
        }
        catch (Exception)
        {
          // Any failure while checking or reading the file still logs the bare character offset
          // instead of losing the warning.
          location = $"character {offset.ToString(CultureInfo.InvariantCulture)}";
        }
        // The doubled braces in the interpolated string reach Serilog as {Path}, {Position} and so
        // on, so these become structured properties. The :o format writes the last-modified time
        // as a round-trip timestamp.
        logger.Warning(messageTemplate:
                       $"Left {{Path}} out of the workspace: it does not parse at {{Position}}: {{ParseError}}. The parsed file had {{Length}} bytes, last written {{LastWritten:o}}.",
                       file,
                       location, Typex_String.Truncate(head.ShortMessage(), maxErrorMessageLength),
                       filestamp.Length, filestamp.LastModified);
        return;
      }
      // Errors without a parse position log only the file name and the truncated exception
      // message.
      logger.Warning(messageTemplate: $"Left {{Path}} out of the workspace: {{Error}}",
                     file, Typex_String.Truncate(error.Message, maxErrorMessageLength));
    }
}
