using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace GraphServerAsync;

/// <summary>
/// The bodies of the translator's state machines. Each MoveNext starts its step once and resumes
/// when the step's task completes; the steps write the workspace nodes (modules, objects, table
/// manipulations), each object's declaration nodes (syntax pipeline) and the flows between them
/// (name resolution pipeline: calls, record manipulations, event subscriptions).
/// </summary>
internal static partial class WorkspaceCodeGraphTranslatorHelpers
{
    static void Step<TMachine, T>(ref TMachine machine, ref AsyncTaskMethodBuilder<T> builder, ref int resumptionPoint,
        ref TaskAwaiter<T> awaiter, Func<Task<T>> start) where TMachine : IAsyncStateMachine
    {
        try
        {
            if (resumptionPoint == 0)
            {
                awaiter = start().GetAwaiter();
                if (!awaiter.IsCompleted)
                {
                    resumptionPoint = 1;
                    builder.AwaitUnsafeOnCompleted(ref awaiter, ref machine);
                    return;
                }
            }
            resumptionPoint = -1;
            builder.SetResult(awaiter.GetResult());
        }
        catch (Exception ex)
        {
            resumptionPoint = -1;
            builder.SetException(ex);
        }
    }

    static Task<Unit> Done => Task.FromResult<Unit>(null);

    static Task<Unit> Run<TMachine>(TMachine machine, Func<TMachine, Task<Unit>> start) => start(machine);

    internal partial struct TranslateWorkspaceStateMachine
    {
        TaskAwaiter<WorkspaceCodeGraphIndex> indexAwaiter;
        public void MoveNext()
        {
            var self = @this;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref indexAwaiter, () => TranslateWorkspaceAsync(self));
        }
    }

    internal partial struct CollectIncludedObjectsStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this; var included = includedObjects;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () =>
            {
                included.contents = ListModule.OfSeq(self.options.SymbolIndex.ObjectReferences);
                return Done;
            });
        }
    }

    internal partial struct FilterObjectsStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this; var included = includedObjects; var excluded = excludedObjects;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () =>
            {
                var admitted = included.contents.ToLookup(self.options.SymbolAdmissibilityFilter.Invoke);
                included.contents = ListModule.OfSeq(admitted[true]);
                excluded.contents = ListModule.OfSeq(admitted[false]);
                return Done;
            });
        }
    }

    internal partial struct WriteCodeGraphStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this; var w = writer;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () => { WriteWorkspaceNodes(self, w); return Done; });
        }
    }

    internal partial struct CompleteCodeGraphStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this; var w = writer;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () =>
                Run(new FlushCodeGraphStateMachine { @this = self, writer = w }, m => new FlushCodeGraphStateMachineStarter(m).Invoke())
                    .ContinueWith(_ => Run(new CloseCodeGraphStateMachine { @this = self, writer = w }, m => new CloseCodeGraphStateMachineStarter(m).Invoke())).Unwrap());
        }
    }

    internal partial struct FlushCodeGraphStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var w = writer;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () => { w.Flush(); return Done; });
        }
    }

    internal partial struct CloseCodeGraphStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this; var w = writer;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () => { self.options.CreateNodeWriter.Return(w); return Done; });
        }
    }

    internal partial struct DisposeCodeGraphStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var w = writer;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () => { (w as IDisposable)?.Dispose(); return Done; });
        }
    }

    internal partial struct IterateObjectsStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this; var included = includedObjects;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () => IterateObjectsAsync(self, included.contents));
        }
    }

    internal partial struct FinalizeTranslatorStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () => { self.SetPhase(WorkspaceCodeGraphTranslatorPhase.Completing); return Done; });
        }
    }

    internal partial struct ShutdownTranslatorStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () => { self.SetPhase(WorkspaceCodeGraphTranslatorPhase.Completed); return Done; });
        }
    }

    internal partial struct FindIndexStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this; var result = resultIndex;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () =>
            {
                result.contents = FSharpOption<WorkspaceCodeGraphIndex>.Some(BuildIndex(self));
                return Done;
            });
        }
    }

    internal partial struct IndexObjectStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this; var item = alObject; var indices = identifierIndices;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () => { TranslateObjectSyntax(self, indices, item); return Done; });
        }
    }

    internal partial struct NameResolutionIndexStateMachine
    {
        TaskAwaiter<Unit> stepAwaiter;
        public void MoveNext()
        {
            var self = @this; var item = alObject; var indices = identifierIndices;
            Step(ref this, ref Data.MethodBuilder, ref ResumptionPoint, ref stepAwaiter, () => { TranslateObjectNameResolution(self, indices, item); return Done; });
        }
    }

    internal sealed partial class LoadObjectForSyntaxClosure
    {
        internal LoadObjectForSyntaxClosure(QualifiedObjectReference objectRef, WorkspaceCodeGraphTranslator @this) { this.objectRef = objectRef; this.@this = @this; }
    }

    internal sealed partial class LoadObjectForSyntaxSpanClosure
    {
        internal LoadObjectForSyntaxSpanClosure(QualifiedObjectReference objectRef, WorkspaceCodeGraphTranslator @this) { this.objectRef = objectRef; this.@this = @this; }
    }

    internal sealed partial class ContextFreeObjectSymbolLookup
    {
        internal ContextFreeObjectSymbolLookup(QualifiedObjectReference objectRef, WorkspaceCodeGraphTranslator @this) { this.objectRef = objectRef; this.@this = @this; }
    }

    internal sealed partial class LoadObjectForSyntaxTryWith
    {
        internal LoadObjectForSyntaxTryWith(WorkspaceCodeGraphTranslator @this, FSharpAsync<ModuleItem<AlObject>> computation) { this.@this = @this; this.computation = computation; }
    }

    internal sealed partial class LoadObjectForSyntaxExceptionHandler
    {
        internal LoadObjectForSyntaxExceptionHandler(WorkspaceCodeGraphTranslator @this) { this.@this = @this; }
    }

    internal sealed partial class LoadObjectForNameResolutionClosure
    {
        internal LoadObjectForNameResolutionClosure(QualifiedObjectReference objectRef, WorkspaceCodeGraphTranslator @this) { this.objectRef = objectRef; this.@this = @this; }
    }

    internal sealed partial class LoadObjectForNameResolutionSpanClosure
    {
        internal LoadObjectForNameResolutionSpanClosure(QualifiedObjectReference objectRef, WorkspaceCodeGraphTranslator @this) { this.objectRef = objectRef; this.@this = @this; }
    }

    internal sealed partial class NameResolutionObjectSymbolLookup
    {
        internal NameResolutionObjectSymbolLookup(QualifiedObjectReference objectRef, WorkspaceCodeGraphTranslator @this) { this.objectRef = objectRef; this.@this = @this; }
    }

    internal sealed partial class LoadObjectForNameResolutionTryWith
    {
        internal LoadObjectForNameResolutionTryWith(WorkspaceCodeGraphTranslator @this, FSharpAsync<ModuleItem<AlObject>> computation) { this.@this = @this; this.computation = computation; }
    }

    internal sealed partial class LoadObjectForNameResolutionExceptionHandler
    {
        internal LoadObjectForNameResolutionExceptionHandler(WorkspaceCodeGraphTranslator @this) { this.@this = @this; }
    }

    internal sealed partial class ObjectIterationFailure
    {
        /// <summary>Fails the iteration, naming the object it had reached.</summary>
        public override Unit Invoke(Unit unitVar) =>
            throw new InvalidOperationException(
                "Code graph translation failed at object " + (currentObjectRef.contents is { } symbol ? symbol.Value.ToString() : "(none)"), ex);
    }

    static Task<Unit> Start<TMachine>(TMachine machine, Func<TMachine, Task<Unit>> starter) => starter(machine);

    static async Task<WorkspaceCodeGraphIndex> TranslateWorkspaceAsync(WorkspaceCodeGraphTranslator t)
    {
        var included = new FSharpRef<FSharpList<QualifiedObjectReference>>(FSharpList<QualifiedObjectReference>.Empty);
        var excluded = new FSharpRef<FSharpList<QualifiedObjectReference>>(FSharpList<QualifiedObjectReference>.Empty);
        await Start(new CollectIncludedObjectsStateMachine { @this = t, includedObjects = included, excludedObjects = excluded }, m => new CollectIncludedObjectsStateMachineStarter(m).Invoke());
        await Start(new FilterObjectsStateMachine { @this = t, includedObjects = included, excludedObjects = excluded }, m => new FilterObjectsStateMachineStarter(m).Invoke());
        t.objectIndex = included.contents.Select(r => t.options.SymbolIndex.TryContextFreeObjectSymbol(r))
            .Where(s => s.IsSome).Select(s => s.Item).Distinct().ToFrozenDictionary(s => s, _ => -1);
        var writer = t.options.CreateNodeWriter.Get();
        await Start(new WriteCodeGraphStateMachine { @this = t, writer = writer }, m => new WriteCodeGraphStateMachineStarter(m).Invoke());
        await Start(new CompleteCodeGraphStateMachine { @this = t, writer = writer }, m => new CompleteCodeGraphStateMachineStarter(m).Invoke());
        await Start(new IterateObjectsStateMachine { @this = t, includedObjects = included }, m => new IterateObjectsStateMachineStarter(m).Invoke());
        await Start(new FinalizeTranslatorStateMachine { @this = t }, m => new FinalizeTranslatorStateMachineStarter(m).Invoke());
        var result = new FSharpRef<FSharpOption<WorkspaceCodeGraphIndex>>(null);
        await Start(new FindIndexStateMachine { @this = t, resultIndex = result }, m => new FindIndexStateMachineStarter(m).Invoke());
        await Start(new ShutdownTranslatorStateMachine { @this = t }, m => new ShutdownTranslatorStateMachineStarter(m).Invoke());
        return result.contents.Value;
    }

    static async Task<Unit> IterateObjectsAsync(WorkspaceCodeGraphTranslator t, FSharpList<QualifiedObjectReference> objects)
    {
        var admitted = objects.Where(r => t.options.SymbolIndex.TryContextFreeObjectSymbol(r).IsSome).ToList();
        t.SetPhase(WorkspaceCodeGraphTranslatorPhase.TranslatingSyntax);
        foreach (var objectRef in admitted)
        {
            t.dataflowSyntaxProgressCounter.IncrementTotal();
            await t.loadObjectForSyntaxGraphBlock.SendAsync(objectRef, t.options.CancellationToken);
        }
        t.loadObjectForSyntaxGraphBlock.Complete();
        await t.translateObjectSyntaxGraphBlock.Completion;

        t.SetPhase(WorkspaceCodeGraphTranslatorPhase.TranslatingNameResolution);
        foreach (var objectRef in admitted)
        {
            t.dataflowNameResolutionProgressCounter.IncrementTotal();
            await t.loadObjectForNameResolutionGraphBlock.SendAsync(objectRef, t.options.CancellationToken);
        }
        t.loadObjectForNameResolutionGraphBlock.Complete();
        await t.translateObjectNameResolutionGraphBlock.Completion;
        return null;
    }

    static NodeLabel LabelOf(ObjectType type) => Enum.TryParse<NodeLabel>(type.ToString(), out var label) ? label : NodeLabel.Codeunit;

    static int WriteNode(ICodeGraphWriter w, NodeLabel label, string name, FSharpValueOption<int> localKey, string procedureKind = null)
    {
        w.StartWriteNode(label);
        if (name is not null) w.WriteProperty(NodePropertyName.Name, name);
        if (localKey.IsSome) w.WriteProperty(NodePropertyName.LocalKey, localKey.Item);
        if (procedureKind is not null) w.WriteProperty(NodePropertyName.ProcedureKind, procedureKind);
        return w.StopWriteNode();
    }

    /// <summary>A flow as each enabled detail asks for it: the RDF graph's flow, the procedural model's proceduralFlow.</summary>
    static void WriteFlow(WorkspaceCodeGraphTranslator t, ICodeGraphWriter w, int source, int target)
    {
        if (t.options.GraphDetailingOptions.GenerateFlowEdges) WriteEdge(w, source, EdgeLabel.Flow, target);
        if (t.options.GraphDetailingOptions.GenerateProceduralFlowEdges) WriteEdge(w, source, EdgeLabel.ProceduralFlow, target);
    }

    /// <summary>An event publisher (integration, business, internal event) or subscriber procedure.</summary>
    static string ProcedureKindOf(TranslatedDeclaration d) =>
        d.Annotations.Any(a => Extensions.IsPublicEvent(a) || Extensions.IsExternalBusinessEvent(a)) ? NodePropertyValues.ProcedureKind.EventPublisher
        : d.Annotations.Any(Extensions.IsEventSubscriber) ? NodePropertyValues.ProcedureKind.EventSubscriber : null;

    /// <summary>
    /// A declaration's annotation: its node under the declaration, and its string arguments as
    /// literals, each on an actualParameter edge with its 1-based seqNo (Scope('OnPrem')).
    /// </summary>
    static void WriteAnnotation(ICodeGraphWriter w, int declaration, Annotation a)
    {
        var annotation = WriteNode(w, NodeLabel.Annotation, a.Identifier.Name, FSharpValueOption<int>.NewValueSome(a.Identifier.Position.StartIndex));
        WriteEdge(w, declaration, EdgeLabel.Annotation, annotation);
        int seqNo = 0;
        foreach (var argument in a.Arguments.EnumerateArguments())
        {
            seqNo++;
            if (argument is not Expression.String text) continue;
            w.StartWriteNode(NodeLabel.StringLiteral);
            w.WriteProperty(NodePropertyName.StringValue, text.Item.Item1);
            var literal = w.StopWriteNode();
            w.StartWriteEdge(annotation, EdgeLabel.ActualParameter, literal);
            w.WriteProperty(EdgePropertyName.SeqNo, seqNo);
            w.StopWriteEdge();
        }
    }

    static void WriteEdge(ICodeGraphWriter w, int source, EdgeLabel label, int target)
    {
        w.StartWriteEdge(source, label, target);
        w.StopWriteEdge();
    }

    static readonly (ThreeValuedLogic Logic, string Name)[] RunTriggers = { (ThreeValuedLogic.True, "True"), (ThreeValuedLogic.False, "False"), (ThreeValuedLogic.Undefined, "Maybe") };

    /// <summary>The record reads (FindRimdMcpData.RimdOperation.Read).</summary>
    static readonly HashSet<string> RecordReads = new(StringComparer.OrdinalIgnoreCase) { "Get", "Find", "FindFirst", "FindLast", "FindSet", "Count", "IsEmpty", "Next" };

    /// <summary>
    /// The table's node a record method flows to: its read, its rename, the validation of the field
    /// Validate names, the manipulation of a table trigger's function (TableTrigger.TryOfFunctionName)
    /// that its run-trigger argument picks, or Truncate's delete, which runs no trigger (RimdOperation.Delete).
    /// </summary>
    static int? RecordOperation(WorkspaceCodeGraphTranslator t, int table, string method, Expression arguments)
    {
        if (RecordReads.Contains(method)) return t.tableReads.TryGetValue(table, out var read) ? read : null;
        var trigger = TableTrigger.TryOfFunctionName(method)?.Value;
        if (trigger is { IsOnRename: true }) return t.tableRenames.TryGetValue(table, out var rename) ? rename : null;
        if (string.Equals(method, "Validate", StringComparison.OrdinalIgnoreCase))
            return arguments.EnumerateArguments().FirstOrDefault() is Expression.Identifier field
                && t.tableFieldValidations.TryGetValue(new TableFieldDispatch(table, field.Item.Name.ToUpperInvariant()), out var validation) ? validation : null;
        if (trigger is null && !string.Equals(method, "Truncate", StringComparison.OrdinalIgnoreCase)) return null;
        var argument = trigger?.RunTriggerArg(method, arguments.EnumerateArguments())?.Value;
        var runTrigger = argument is null || argument.IsFalseExpression ? ThreeValuedLogic.False
            : argument.IsTrueExpression ? ThreeValuedLogic.True : ThreeValuedLogic.Undefined;
        var manipulation = trigger is null ? TableManipulation.Delete : TableManipulationModule.ofTableTrigger(trigger);
        return t.tableManipulations.TryGetValue(new TableManipulationDispatch(table, manipulation, runTrigger), out var dispatch) ? dispatch : null;
    }

    /// <summary>A field's triggers that Validate runs: a table's or table extension's field's, a field modification's.</summary>
    static readonly HashSet<string> ValidateTriggers = new(StringComparer.OrdinalIgnoreCase) { "OnValidate", "OnBeforeValidate", "OnAfterValidate" };

    /// <summary>
    /// The nodes that run a table's trigger, or a table extension's (TableManipulationModule.ofTableTrigger,
    /// ofTableExtensionTrigger): an insert, modify or delete trigger runs from the run-trigger and
    /// maybe forms of its manipulation, a rename trigger from the rename.
    /// </summary>
    static IEnumerable<int> TriggerDispatches(WorkspaceCodeGraphTranslator t, int table, string trigger)
    {
        var manipulation = TableTrigger.TryOfName(trigger) is { } tableTrigger ? TableManipulationModule.ofTableTrigger(tableTrigger.Value)
            : TableManipulationModule.ofTableExtensionTrigger(TableExtensionTrigger.OfName(trigger));
        if (manipulation == TableManipulation.Rename && t.tableRenames.TryGetValue(table, out var rename)) yield return rename;
        foreach (var logic in new[] { ThreeValuedLogic.True, ThreeValuedLogic.Undefined })
            if (t.tableManipulations.TryGetValue(new TableManipulationDispatch(table, manipulation, logic), out var dispatch)) yield return dispatch;
    }

    /// <summary>
    /// Workspace level: a node per module and per object (modules contain their objects), and
    /// under each table the nodes its reads, insert/modify/delete dispatches, renames and field
    /// validations flow to, and the database event nodes they raise.
    /// </summary>
    static void WriteWorkspaceNodes(WorkspaceCodeGraphTranslator t, ICodeGraphWriter w)
    {
        var index = t.options.SymbolIndex;
        var modules = new Dictionary<Guid, int>();
        var objects = new Dictionary<int, int>();
        foreach (var symbol in t.objectIndex.Keys)
        {
            var moduleId = index.ModuleId(symbol);
            if (!modules.TryGetValue(moduleId, out var moduleNode))
            {
                w.StartWriteNode(NodeLabel.Module);
                w.WriteProperty(NodePropertyName.Id, moduleId);
                modules[moduleId] = moduleNode = w.StopWriteNode();
            }
            w.StartWriteNode(LabelOf(index.Type(symbol)));
            w.WriteProperty(NodePropertyName.Name, index.Name(symbol));
            if (index.Id(symbol).IsSome) w.WriteProperty(NodePropertyName.No, index.Id(symbol).Item);
            var objectNode = objects[symbol] = w.StopWriteNode();
            WriteEdge(w, moduleNode, EdgeLabel.ContainsObject, objectNode);
            if (index.Type(symbol) != ObjectType.Table) continue;
            foreach (var manipulation in TableManipulationModule.createUpdateDelete)
                foreach (var (logic, name) in RunTriggers)
                {
                    var dispatch = WriteNode(w, Enum.Parse<NodeLabel>(manipulation + name + "Dispatch"), manipulation.ToString(), FSharpValueOption<int>.ValueNone);
                    WriteEdge(w, objectNode, EdgeLabel.TableAccess, dispatch);
                    WriteEdge(w, objectNode, EdgeLabel.Dispatcher, dispatch);
                    t.tableManipulations[new TableManipulationDispatch(symbol, manipulation, logic)] = dispatch;
                }
            foreach (var (label, name, nodes) in new[] { (NodeLabel.ReadDispatch, "Read", t.tableReads), (NodeLabel.RenameDispatch, "Rename", t.tableRenames) })
            {
                var dispatch = nodes[symbol] = WriteNode(w, label, name, FSharpValueOption<int>.ValueNone);
                WriteEdge(w, objectNode, EdgeLabel.TableAccess, dispatch);
                WriteEdge(w, objectNode, EdgeLabel.Dispatcher, dispatch);
            }
            // Its database events (DatabaseTriggerEvent): its insert, modify, delete and rename raise theirs whether
            // they run its trigger or not, and the validation of each field (its own or an extension's) the field's.
            int Event(DatabaseTriggerEvent e, IEnumerable<int> raisedBy) =>
                WriteEvent(t, w, objectNode, Typex_DatabaseTriggerEvent.DispatchName(e), Typex_DatabaseTriggerEvent.ToEventName(e), raisedBy);
            foreach (var manipulation in TableManipulationModule.createUpdateDelete.Append(TableManipulation.Rename))
                foreach (var e in new[] { "OnBefore", "OnAfter" }.Select(when => Typex_DatabaseTriggerEvent.ParseEvent(when + manipulation + "Event")))
                    t.tableEvents[new TableEvent(symbol, e)] = Event(e, manipulation == TableManipulation.Rename ? [t.tableRenames[symbol]]
                        : RunTriggers.Select(r => t.tableManipulations[new TableManipulationDispatch(symbol, manipulation, r.Logic)]));
            foreach (var field in index.FindObjectExtensions(symbol).Prepend(symbol).SelectMany(o => index.Object(o).Fields).Select(f => f.Identifier.Name))
            {
                var validation = t.tableFieldValidations[new TableFieldDispatch(symbol, field.ToUpperInvariant())] = WriteNode(w, NodeLabel.TableFieldValidationDispatch, field, FSharpValueOption<int>.ValueNone);
                WriteEdge(w, objectNode, EdgeLabel.Dispatcher, validation);
                foreach (var e in new[] { DatabaseTriggerEvent.OnBeforeValidateEvent, DatabaseTriggerEvent.OnAfterValidateEvent })
                    t.tableFieldEvents[new TableFieldEvent(symbol, field.ToUpperInvariant(), e)] = Event(e, [validation]);
            }
        }
        // The built-in Database.Commit: the node every Commit() call flows to.
        var database = new TypeId("Database");
        t.builtInFunctionIndex = new Dictionary<TypeId, IReadOnlyDictionary<string, int>> { [database] = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) { ["Commit"] = WriteNode(w, NodeLabel.StaticMethod, "Commit", FSharpValueOption<int>.ValueNone) } };
        t.moduleIndex = modules.ToFrozenDictionary();
        t.objectIndex = objects.ToFrozenDictionary();
    }

    /// <summary>An event's dispatch node under its object (a table's database event, a page's event), with a flow from each node raising it.</summary>
    static int WriteEvent(WorkspaceCodeGraphTranslator t, ICodeGraphWriter w, int objectNode, string dispatchName, string eventName, IEnumerable<int> raisedBy)
    {
        var dispatch = WriteNode(w, Enum.Parse<NodeLabel>(dispatchName), eventName, FSharpValueOption<int>.ValueNone);
        WriteEdge(w, objectNode, EdgeLabel.Dispatcher, dispatch);
        foreach (var raise in raisedBy) WriteFlow(t, w, raise, dispatch);
        return dispatch;
    }

    static WorkspaceCodeGraphIndex BuildIndex(WorkspaceCodeGraphTranslator t)
    {
        static FrozenDictionary<K, int> Empty<K>() => FrozenDictionary<K, int>.Empty;
        var table = new TableDispatchIndex(Empty<int>(), t.tableReads.ToFrozenDictionary(), t.tableRenames.ToFrozenDictionary(), t.tableManipulations.ToFrozenDictionary(),
            t.tableFieldValidations.ToFrozenDictionary(), t.tableEvents.ToFrozenDictionary(), t.tableFieldEvents.ToFrozenDictionary());
        var page = new PageDispatchIndex(Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>(),
            Empty<DeclarationNameDispatchKey>(), Empty<DeclarationNameDispatchKey>(), Empty<DeclarationNameDispatchKey>(),
            Empty<DeclarationNameDispatchKey>(), t.pageEvents.ToFrozenDictionary(), t.pageFieldEvents.ToFrozenDictionary());
        var dispatch = new DispatchIndex(t.objectIndex, table, page,
            new ReportDispatchIndex(Empty<int>(), Empty<int>(), Empty<int>(), Empty<DeclarationNameDispatchKey>()),
            new XmlPortDispatchIndex(Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>(), Empty<DeclarationIdDispatchKey>()),
            new QueryDispatchIndex(Empty<int>(), Empty<int>(), Empty<int>(), Empty<int>()), new CodeunitDispatchIndex(Empty<int>()));
        return new WorkspaceCodeGraphIndex(
            t.moduleIndex, t.objectIndex, t.objectIndex.ToFrozenDictionary(p => p.Value, p => p.Key), t.typeIndex, dispatch,
            t.builtInFunctionIndex.ToFrozenDictionary(p => p.Key, p => p.Value.ToFrozenDictionary()),
            t.declarationIndices.ToFrozenDictionary(p => p.Key, p => p.Value.ToFrozenDictionary()),
            t.dotNetIndex, t.translateObjectSyntaxNodesErrors.ToFrozenDictionary(), t.translateObjectNameResolutionErrors.ToFrozenDictionary());
    }

    /// <summary>
    /// A declaration of an object: a procedure, an object trigger, a page action, a field, field
    /// modification, page control, control modification, action modification, report data item, data
    /// item modification, xmlport element or attribute or request page that has triggers, or one of their triggers.
    /// </summary>
    sealed record TranslatedDeclaration(NodeLabel Label, EdgeLabel Edge, Identifier Identifier, TranslatedDeclaration Parent,
        FSharpList<Annotation> Annotations, ParameterDeclaration Parameters, Tuple<FSharpOption<VariableDeclarations>, Statement, System.Collections.Immutable.ImmutableArray<Position>> Body)
    {
        public int LocalKey => Identifier.Position.StartIndex;
    }

    static IEnumerable<TranslatedDeclaration> Declarations(AlObject o)
    {
        var result = new List<TranslatedDeclaration>();
        void Triggers(Property p, TranslatedDeclaration parent)
        {
            switch (p)
            {
                case Property.PropertySequence s: Triggers(s.Item.Item1, parent); Triggers(s.Item.Item2, parent); break;
                case Property.TriggerProperty tp:
                    var tr = tp.Item;
                    result.Add(new TranslatedDeclaration(NodeLabel.Trigger, EdgeLabel.Trigger, tr.Identifier, parent, tr.Annotations, tr.Parameters, tr.body));
                    break;
            }
        }
        void Procedures(ProcedureDeclaration p)
        {
            switch (p)
            {
                case ProcedureDeclaration.ProcedureDeclarationSequence s: Procedures(s.Item.Item1); Procedures(s.Item.Item2); break;
                case ProcedureDeclaration._ProcedureDeclaration d:
                    var header = d.Item.Item1;
                    result.Add(new TranslatedDeclaration(NodeLabel.Procedure, EdgeLabel.Procedure, header.Item3, null, header.Item1, header.Item4,
                        d.Item.Item2 is { } body ? body.Value : null));
                    break;
            }
        }
        void Actions(PageAction a)
        {
            switch (a)
            {
                case PageAction.PageActionSequence s: Actions(s.Item.Item1); Actions(s.Item.Item2); break;
                case PageAction._PageAction pa:
                    switch (pa.Item.Item1)
                    {
                        case ConcretePageAction.RealPageAction r:
                            var action = new TranslatedDeclaration(NodeLabel.PageAction, EdgeLabel.Action, r.Name, null, FSharpList<Annotation>.Empty, null, null);
                            result.Add(action);
                            Triggers(r.Properties, action);
                            break;
                        case ConcretePageAction.PageActionGroup g:
                            Actions(g.Actions);
                            break;
                    }
                    break;
            }
        }
        void Areas(PageActionArea a)
        {
            switch (a)
            {
                case PageActionArea.PageActionAreaSequence s: Areas(s.Item.Item1); Areas(s.Item.Item2); break;
                case PageActionArea._PageActionArea area: Actions(area.Item.Item2); break;
            }
        }
        // A field, field modification, control, control or action modification, data item, data item modification, xmlport element or request page holds its triggers, as an action does.
        void Holder(NodeLabel label, EdgeLabel edge, Identifier name, Property properties)
        {
            var at = result.Count;
            var holder = new TranslatedDeclaration(label, edge, name, null, FSharpList<Annotation>.Empty, null, null);
            Triggers(properties, holder);
            if (result.Count > at) result.Insert(at, holder);
        }
        void Fields(Field f)
        {
            switch (f)
            {
                case Field.FieldSequence s: Fields(s.Item.Item1); Fields(s.Item.Item2); break;
                case Field._Field field: Holder(NodeLabel.Field, EdgeLabel.Field, field.Item.Item1.Item2, field.Item.Item2); break;
                case Field.FieldModification m: Holder(NodeLabel.FieldModification, EdgeLabel.FieldModification, m.Item.Item1, m.Item.Item2); break;
            }
        }
        void Controls(PageControl c)
        {
            foreach (var control in Extensions.ConcreteControls(c))
                switch (control)
                {
                    case ConcretePageControl.FieldControl field: Holder(NodeLabel.FieldControl, EdgeLabel.Control, field.Name, field.Properties); break;
                    case ConcretePageControl.UserControl user: Holder(NodeLabel.UserControl, EdgeLabel.Control, user.Name, user.Properties); break;
                    case ConcretePageControl.PageGroupControl group: Controls(group.Controls); break;
                }
        }
        void ControlAreas(PageControlArea a)
        {
            switch (a)
            {
                case PageControlArea.PageControlAreaSequence s: ControlAreas(s.Item.Item1); ControlAreas(s.Item.Item2); break;
                case PageControlArea._PageControlArea area: Controls(area.Item.Item2); break;
            }
        }
        void ControlChanges(ControlChange c)
        {
            switch (c)
            {
                case ControlChange.ControlChangeSequence s: ControlChanges(s.Item.Item1); ControlChanges(s.Item.Item2); break;
                case ControlChange._ControlChange { Item.Item1: ConcreteControlChange.Add add }: Controls(add.Item.Item3); break;
                case ControlChange._ControlChange { Item.Item1: ConcreteControlChange.Modify m }: Holder(NodeLabel.ModifyControl, EdgeLabel.ControlChange, m.Item.Item1, m.Item.Item2); break;
            }
        }
        void ActionChanges(ActionChange c)
        {
            switch (c)
            {
                case ActionChange.ActionChangeSequence s: ActionChanges(s.Item.Item1); ActionChanges(s.Item.Item2); break;
                case ActionChange._ActionChange { Item.Item1: ConcreteActionChange.Add add }: Actions(add.Item.action); break;
                case ActionChange._ActionChange { Item.Item1: ConcreteActionChange.Modify m }: Holder(NodeLabel.ModifyAction, EdgeLabel.ActionChange, m.Item.name, m.Item.properties); break;
            }
        }
        // A report data item, then the data items nested in it.
        void DataItem(ReportDataItem d)
        {
            Holder(NodeLabel.ReportDataItem, EdgeLabel.DataItem, d.Identifier, d.Properties);
            DataItems(d.Elements);
        }
        void DataItems(ReportDataItemElement e)
        {
            switch (e)
            {
                case ReportDataItemElement.ReportDataItemElementSequence s: DataItems(s.Item.Item1); DataItems(s.Item.Item2); break;
                case ReportDataItemElement.ReportElementCase { Item: ReportElement.DataItem d }: DataItem(d.Item); break;
            }
        }
        // A report extension's added data items and its data item modifications.
        void DataSetChanges(DataSetChange c)
        {
            switch (c)
            {
                case DataSetChange.DataSetChangeSequence s: DataSetChanges(s.Item.Item1); DataSetChanges(s.Item.Item2); break;
                case DataSetChange._DataSetChange { Item.Item1: ConcreteDataSetChange.AddDataItems add }: foreach (var d in Extensions.unpackList(add.Item.Item3)) DataItem(d); break;
                case DataSetChange._DataSetChange { Item.Item1: ConcreteDataSetChange.Modify m }: Holder(NodeLabel.ModifyDataItem, EdgeLabel.DataSetChange, m.Item.Item1, m.Item.Item2); break;
            }
        }
        // An xmlport element or attribute, then the ones nested in it.
        void XmlPortNodes(XmlPortNode n)
        {
            switch (n)
            {
                case XmlPortNode.XmlPortNodeSequence s: XmlPortNodes(s.Item.Item1); XmlPortNodes(s.Item.Item2); break;
                case XmlPortNode._XmlPortNode { Item.Item1: AbstractXmlPortNode.TableElement e }: Holder(NodeLabel.TableElement, EdgeLabel.Node, e.Item.Item1, e.Item.Item4); XmlPortNodes(e.Item.Item3); break;
                case XmlPortNode._XmlPortNode { Item.Item1: AbstractXmlPortNode.TextElement e }: Holder(NodeLabel.TextElement, EdgeLabel.Node, e.Item.Item1, e.Item.Item3); XmlPortNodes(e.Item.Item2); break;
                case XmlPortNode._XmlPortNode { Item.Item1: AbstractXmlPortNode.FieldElement e }: Holder(NodeLabel.FieldElement, EdgeLabel.Node, e.Name, e.Properties); XmlPortNodes(e.Children); break;
                case XmlPortNode._XmlPortNode { Item.Item1: AbstractXmlPortNode.TextAttribute a }: Holder(NodeLabel.TextAttribute, EdgeLabel.Node, a.Item.Item1, a.Item.Item2); break;
                case XmlPortNode._XmlPortNode { Item.Item1: AbstractXmlPortNode.FieldAttribute a }: Holder(NodeLabel.FieldAttribute, EdgeLabel.Node, a.Name, a.Properties); break;
            }
        }

        try { Triggers(Extensions.GetLeadingProperty(o), null); } catch (ArgumentOutOfRangeException) { }
        if (o is AlObject.Table table) Fields(table.Item3.Item2.Item.Item1);
        if (o is AlObject.TableExtension tableExtension) Fields(tableExtension.Item4.Item2.Item.Item1);
        // A page's controls and actions, as a report's or xmlport's request page's (whose own triggers are under its node); a page extension's changes of them, as a report extension's of the request page.
        void PageParts(FSharpOption<PageLayout> layout, FSharpOption<PageActions> actions)
        {
            if (layout is { } l) ControlAreas(l.Value.Item.Item1);
            if (actions is { } a) Areas(a.Value.Item.Item1);
        }
        void PagePartChanges(FSharpOption<PageExtensionLayout> layout, FSharpOption<PageExtensionActions> actions)
        {
            if (layout is { } l) ControlChanges(l.Value.Item);
            if (actions is { } a) ActionChanges(a.Value.Item);
        }
        if (o is AlObject.Page page) PageParts(page.Item3.Item2, page.Item3.Item3);
        if (o is AlObject.PageExtension pageExtension) PagePartChanges(pageExtension.Item4.Item2, pageExtension.Item4.Item3);
        if (((o as AlObject.Report)?.Item3.Item3 ?? (o as AlObject.XmlPort)?.Item3.Item3) is { Value: var requestPage })
        {
            Holder(NodeLabel.RequestPage, EdgeLabel.RequestPage, requestPage.Item5, requestPage.Item1);
            PageParts(requestPage.Item2, requestPage.Item3);
        }
        if (o is AlObject.ReportExtension { Item4.Item3: { Value: var requestPageChanges } })
        {
            Holder(NodeLabel.RequestPage, EdgeLabel.RequestPage, requestPageChanges.Item5, requestPageChanges.Item1);
            PagePartChanges(requestPageChanges.Item2, requestPageChanges.Item3);
        }
        if (o is AlObject.Report { Item3.Item2: { } dataSet }) foreach (var d in Extensions.unpackList(dataSet.Value.Item.Item1)) DataItem(d);
        if (o is AlObject.ReportExtension { Item4.Item2: { } dataSetChanges }) DataSetChanges(dataSetChanges.Value.Item);
        if (o is AlObject.XmlPort { Item3.Item2: { } schema }) XmlPortNodes(schema.Value.Item.Item1);
        if (o is AlObject.PageExtension or AlObject.Table or AlObject.TableExtension or AlObject.Page or AlObject.Report
            or AlObject.ReportExtension or AlObject.Codeunit or AlObject.Query or AlObject.XmlPort or AlObject.Interface)
            Procedures(Extensions.GetProcedure(o));
        return result;
    }

    static int SymbolOf(WorkspaceCodeGraphTranslator t, ModuleItem<AlObject> item) =>
        t.options.SymbolIndex.ContextFreeObjectSymbol(new QualifiedObjectReference(item.ModuleId, item.Item.NameReference));

    /// <summary>
    /// Syntax graph of one object: its declarations under the object node (or, for the trigger of an
    /// action, field, control, data item, xmlport element or request page, under it), recorded by local key and by name
    /// for name resolution (a name's overloads in declaration order, the triggers running the object runs:
    /// its own, its data items', data item modifications' and xmlport elements'; apart, its request page's).
    /// </summary>
    static void TranslateObjectSyntax(WorkspaceCodeGraphTranslator t, ConcurrentDictionary<int, IReadOnlyDictionary<int, int>> indices, ModuleItem<AlObject> item)
    {
        if (item?.Item is null) return;
        var symbol = SymbolOf(t, item);
        var w = t.options.CreateNodeWriter.Get();
        try
        {
            var objectNode = t.objectIndex[symbol];
            var keys = new Dictionary<int, int>();
            var names = new Dictionary<string, List<(int Node, ParameterDeclaration Parameters)>>(StringComparer.OrdinalIgnoreCase);
            var nodes = new Dictionary<TranslatedDeclaration, int>(System.Collections.Generic.ReferenceEqualityComparer.Instance);
            foreach (var d in Declarations(item.Item))
            {
                var node = nodes[d] = WriteNode(w, d.Label, d.Identifier.Name, FSharpValueOption<int>.NewValueSome(d.LocalKey), ProcedureKindOf(d));
                WriteEdge(w, d.Parent is null ? objectNode : nodes[d.Parent], d.Edge, node);
                // A user runs a page action (or an action a page extension modifies) through its dispatch node.
                if (d.Label is NodeLabel.PageAction or NodeLabel.ModifyAction)
                {
                    var dispatch = WriteNode(w, NodeLabel.ActionDispatch, d.Identifier.Name, FSharpValueOption<int>.ValueNone);
                    WriteEdge(w, node, EdgeLabel.Dispatcher, dispatch);
                    WriteFlow(t, w, dispatch, node);
                }
                // A page's trigger, action and field control's OnValidate raise its event (OnOpenPageEvent, OnAfterActionEvent, OnAfterValidateEvent, ...) at its dispatch node.
                if (item.Item is AlObject.Page) foreach (var e in Enum.GetValues<PageTriggerEvent>().Where(e => d.Label == NodeLabel.PageAction ? Typex_PageTriggerEvent.IsActionEvent(e)
                    : d.Label == NodeLabel.Trigger && (d.Parent is { Label: NodeLabel.FieldControl } ? Typex_PageTriggerEvent.IsValidationEvent(e) && d.Identifier.Name.Equals("OnValidate", StringComparison.OrdinalIgnoreCase)
                        : d.Parent is null && Typex_PageTriggerEvent.ToBaseName(e).Equals(d.Identifier.Name, StringComparison.OrdinalIgnoreCase))))
                {
                    var raised = WriteEvent(t, w, objectNode, Typex_PageTriggerEvent.ToDispatchName(e), Typex_PageTriggerEvent.ToEventName(e), [node]);
                    if (Typex_PageTriggerEvent.IsPlainEvent(e)) t.pageEvents[new PageEvent(symbol, e)] = raised;
                    else t.pageFieldEvents[new PageFieldEvent(symbol, (d.Parent ?? d).Identifier.Name.ToUpperInvariant(), e)] = raised;
                }
                foreach (var a in d.Annotations) WriteAnnotation(w, node, a);
                keys[d.LocalKey] = node;
                var name = d.Label == NodeLabel.Procedure ? d.Identifier.Name
                    : d.Label == NodeLabel.Trigger && d.Parent is { Label: NodeLabel.RequestPage } ? RequestPageTriggerKey(d.Identifier.Name)
                    : d.Label == NodeLabel.Trigger && d.Parent is null or { Label: NodeLabel.ReportDataItem or NodeLabel.ModifyDataItem or NodeLabel.TableElement
                        or NodeLabel.TextElement or NodeLabel.FieldElement or NodeLabel.TextAttribute or NodeLabel.FieldAttribute } ? ObjectTriggerKey(d.Identifier.Name) : null;
                if (name is not null) (names.TryGetValue(name, out var overloads) ? overloads : names[name] = new()).Add((node, d.Parameters));
            }
            indices[symbol] = keys;
            t.declarationNames[symbol] = names;
        }
        catch (Exception ex)
        {
            t.translateObjectSyntaxNodesErrors[symbol] = ex;
        }
        finally
        {
            t.options.CreateNodeWriter.Return(w);
            t.dataflowSyntaxProgressCounter.Increment();
            t.options.Progress?.Report(WorkspaceCodeGraphTranslatorProgress.NewSyntaxTranslated(t.dataflowSyntaxProgressCounter.Progress));
        }
    }

    /// <summary>Object triggers (and those of a report's data items, a report extension's data item modifications, an xmlport's elements) are kept beside the procedures under a key no procedure name takes; a request page's under another.</summary>
    static string ObjectTriggerKey(string trigger) => "trigger " + trigger;
    static string RequestPageTriggerKey(string trigger) => "request page " + ObjectTriggerKey(trigger);

    /// <summary>
    /// The triggers a run method runs: running an object runs a codeunit's OnRun, a page's triggers, a report's and its data items',
    /// an xmlport's and its elements', and those of the object's extensions (as a table's manipulations run its extensions' triggers);
    /// a report's Run and RunModal and an xmlport's Run show its request page (and its extensions') too, unless the request window argument
    /// after the object is a literal false (Report.Run(Report::X, false)); RunRequestPage shows it only. Execute, Print, SaveAs…, Import and Export show none.
    /// </summary>
    static IEnumerable<int> ObjectRunTriggers(WorkspaceCodeGraphTranslator t, int symbol, string method, Expression arguments)
    {
        var requestPage = method.ToLowerInvariant() is "run" or "runmodal" or "runrequestpage" && arguments.EnumerateArguments().ElementAtOrDefault(1) is not Expression.False;
        return t.options.SymbolIndex.FindObjectExtensions(symbol).Prepend(symbol).SelectMany(o => t.declarationNames.TryGetValue(o, out var names)
            ? names.Where(n => n.Key.StartsWith(ObjectTriggerKey(""), StringComparison.Ordinal) && !method.Equals("RunRequestPage", StringComparison.OrdinalIgnoreCase)
                || requestPage && n.Key.StartsWith(RequestPageTriggerKey(""), StringComparison.Ordinal)).SelectMany(n => n.Value).Select(n => n.Node) : []);
    }

    /// <summary>
    /// The methods that run an object of each type, called on the type's name with the object first (Report.SaveAs(Report::X, ...))
    /// or on a variable of it (ReleaseCU.Run(Order), PartPort.Import()); RunRequestPage runs a report's request page only.
    /// </summary>
    static readonly Dictionary<ObjectType, HashSet<string>> RunMethods = new()
    {
        [ObjectType.Codeunit] = new(StringComparer.OrdinalIgnoreCase) { "Run" },
        [ObjectType.Page] = new(StringComparer.OrdinalIgnoreCase) { "Run", "RunModal" },
        [ObjectType.Report] = new(StringComparer.OrdinalIgnoreCase) { "Run", "RunModal", "RunRequestPage", "Execute", "Print", "SaveAs", "SaveAsPdf", "SaveAsExcel", "SaveAsWord", "SaveAsHtml", "SaveAsXml" },
        [ObjectType.XmlPort] = new(StringComparer.OrdinalIgnoreCase) { "Run", "Import", "Export" },
    };

    static bool RunsObject(ObjectType type, string method) => RunMethods.TryGetValue(type, out var methods) && methods.Contains(method);

    /// <summary>The object of the type named by Codeunit::X, Report::"X", Page::X, Xmlport::X or by its number.</summary>
    static ObjectReference ObjectArgument(ObjectType type, Expression e) => e switch
    {
        Expression.BinaryOp b when b.Item.Item2 == BinaryOperator.DoubleColon && b.Item.Item3 is Expression.Identifier name =>
            new ObjectReference(type, Reference.NewNameReference(new QualifiedName(System.Collections.Immutable.ImmutableArray.Create(name.Item)))),
        Expression.Integer id => new ObjectReference(type, Reference.NewIdReference(id.Item.Item1)),
        _ => null,
    };

    static void AddVariables(Dictionary<string, (ObjectReference Object, TypeDefinition Type)> scope, VariableDeclaration v)
    {
        switch (v)
        {
            case VariableDeclaration.VariableDeclarationSequence s: AddVariables(scope, s.Item.Item1); AddVariables(scope, s.Item.Item2); break;
            case VariableDeclaration._VariableDeclaration d: AddVariable(scope, d.Item.Item2, d.Item.Item3); break;
        }
    }

    static void AddParameters(Dictionary<string, (ObjectReference Object, TypeDefinition Type)> scope, ParameterDeclaration p)
    {
        switch (p)
        {
            case ParameterDeclaration.ParameterDeclarationSequence s: AddParameters(scope, s.Item.Item1); AddParameters(scope, s.Item.Item2); break;
            case ParameterDeclaration._ParameterDeclaration d: AddVariable(scope, d.Item.Item2, d.Item.Item3); break;
        }
    }

    static void AddVariable(Dictionary<string, (ObjectReference Object, TypeDefinition Type)> scope, Identifier name, TypeDefinition type)
    {
        // A variable of no object type is kept too (without an object), so that its name is no call; its type chooses the overload it is passed to.
        var target = Extensions.TryGetObjectReferenceValue(type);
        scope[name.Name] = (target.IsSome ? target.Item : null, type);
    }

    /// <summary>
    /// Name resolution of one object: a flow from each declaration to what its code calls (the overload
    /// of its own procedures, of procedures of the objects its variables name, that the call takes
    /// (SemanticAnalysis.OverloadIndex); a record's reads, renames and its insert/modify/delete with or
    /// without its trigger, its fields' validations, Commit; the triggers Codeunit.Run, Report.Run,
    /// Page.Run or Xmlport.Run runs, or another run method (RunMethods) on the type's name or a variable of it), from a page action (or action modification) to its trigger, from an interface's
    /// procedure to the same-named procedure of each codeunit implementing it, from each event publisher,
    /// table database event or page event to the subscribers in this object, to a table's triggers from the
    /// manipulations that run them, and to a field's validate triggers from its validation.
    /// </summary>
    static void TranslateObjectNameResolution(WorkspaceCodeGraphTranslator t, ConcurrentDictionary<int, IReadOnlyDictionary<int, int>> indices, ModuleItem<AlObject> item)
    {
        if (item?.Item is null) return;
        var index = t.options.SymbolIndex;
        var symbol = SymbolOf(t, item);
        var w = t.options.CreateNodeWriter.Get();
        try
        {
            if (!indices.TryGetValue(symbol, out var keys) || !(t.options.GraphDetailingOptions.GenerateFlowEdges || t.options.GraphDetailingOptions.GenerateProceduralFlowEdges)) return;
            var globals = new Dictionary<string, (ObjectReference Object, TypeDefinition Type)>(StringComparer.OrdinalIgnoreCase);
            // A report's data items and an xmlport's table elements are records of their tables (a global variable hides one), as name resolution finds them.
            foreach (var r in SemanticAnalysis.DataSetRecords(symbol, index)) AddVariable(globals, r.Identifier, r.Type);
            foreach (var v in Extensions.GetVariableDeclarations(item.Item)) AddVariable(globals, v.Identifier, v.TypeDefinition);
            // The record an object's own code works on, as name resolution binds Rec (a table's, a table
            // extension's extended table, a TableNo codeunit's table, a page's or page extension's source table).
            if (SemanticAnalysis.TryRecTable(symbol, index) is { IsSome: true } record) globals["Rec"] = globals["xRec"] = (index.ObjectReference(record.Item), null);
            // this is the object itself, an xmlport's CurrXMLport likewise, as name resolution binds them (SemanticAnalysis.IsSelf; this.WriteNote() calls the object's own procedure).
            globals["this"] = (index.ObjectReference(symbol), null);
            if (index.Type(symbol) == ObjectType.XmlPort) globals["CurrXMLport"] = globals["this"];
            // The table whose manipulations run this object's triggers: a table's own, a table extension's extended table.
            var triggerTable = item.Item is AlObject.Table ? symbol
                : item.Item is AlObject.TableExtension && Extensions.TryGetExtendedObject(item.Item) is { } extended && index.TryObjectSymbol(symbol, extended.Value) is { IsSome: true } extendedTable ? extendedTable.Item : (int?)null;

            // The overload of the name that a call with the arguments takes (no arguments: the first), declared in the object, its base or
            // an extension of the base the module sees, as name resolution looks members up (SemanticAnalysis.SearchMembers).
            int? Target(int targetSymbol, string name, Expression arguments = null, Func<Expression, FSharpOption<TypeDefinition>> declaredType = null) =>
                SemanticAnalysis.SearchMembers(item.ModuleId, targetSymbol, index, o => t.declarationNames.TryGetValue(o.Symbol, out var names) && names.TryGetValue(name, out var overloads)
                    ? FSharpOption<int>.Some(overloads[SemanticAnalysis.OverloadIndex(overloads.ConvertAll(p => p.Parameters), arguments, declaredType, index, symbol, o.Symbol)].Node) : null)?.Value;
            int? BuiltIn(string type, string name) =>
                t.builtInFunctionIndex.TryGetValue(new TypeId(type), out var members) && members.TryGetValue(name, out var node) ? node : null;

            foreach (var d in Declarations(item.Item))
            {
                var node = keys[d.LocalKey];
                foreach (var a in d.Annotations)
                {
                    var subscription = Extensions.IsEventSubscriber(a) ? Extensions.TryGetEventSubscriberReference(a) : null;
                    if (subscription is null) continue;
                    var publisher = index.TryObjectSymbol(symbol, subscription.Value.ObjectReference);
                    if (publisher.IsSome && Target(publisher.Item, subscription.Value.Identifier.Name) is int publisherNode)
                        WriteFlow(t, w, publisherNode, node);
                    // A table's database event, or a field's validate event, is raised at its dispatch node.
                    else if (publisher.IsSome && Typex_DatabaseTriggerEvent.TryParseEvent(subscription.Value.Identifier.Name) is { IsSome: true } e
                        && (subscription.Value.Field is { } field ? t.tableFieldEvents.TryGetValue(new TableFieldEvent(publisher.Item, field.Value.Name.ToUpperInvariant(), e.Item), out var raised)
                            : t.tableEvents.TryGetValue(new TableEvent(publisher.Item, e.Item), out raised)))
                        WriteFlow(t, w, raised, node);
                    // A page's event, or its action's or field control's, likewise.
                    else if (publisher.IsSome && Typex_PageTriggerEvent.TryParseEarlyEvent(subscription.Value.Identifier.Name) is { IsSome: true } p
                        && (subscription.Value.Field is { } element ? t.pageFieldEvents.TryGetValue(new PageFieldEvent(publisher.Item, element.Value.Name.ToUpperInvariant(), p.Item), out var pageRaised)
                            : t.pageEvents.TryGetValue(new PageEvent(publisher.Item, p.Item), out pageRaised)))
                        WriteFlow(t, w, pageRaised, node);
                }
                if (d.Parent is { Label: NodeLabel.PageAction or NodeLabel.ModifyAction } action) WriteFlow(t, w, keys[action.LocalKey], node);
                if (triggerTable is int table && d.Label == NodeLabel.Trigger && d.Parent is null)
                    foreach (var dispatch in TriggerDispatches(t, table, d.Identifier.Name)) WriteFlow(t, w, dispatch, node);
                if (triggerTable is int validated && d.Parent is { Label: NodeLabel.Field or NodeLabel.FieldModification } holder && ValidateTriggers.Contains(d.Identifier.Name)
                    && t.tableFieldValidations.TryGetValue(new TableFieldDispatch(validated, holder.Identifier.Name.ToUpperInvariant()), out var validation)) WriteFlow(t, w, validation, node);
                var scope = new Dictionary<string, (ObjectReference Object, TypeDefinition Type)>(globals, StringComparer.OrdinalIgnoreCase);
                if (d.Parameters is not null) AddParameters(scope, d.Parameters);
                // An interface's procedure flows to the same-named procedure of each codeunit implementing the interface: the overload a call passing its parameters takes.
                if (item.Item is AlObject.Interface) foreach (var implementation in index.InterfaceImplementations(symbol))
                    Flow(Target(implementation, d.Identifier.Name, Extensions.ParameterDeclarationMeta.OfParameters(d.Parameters).Aggregate(Expression.ExpressionEmpty,
                        (a, p) => Expression.NewExpressionSequence((a, Expression.NewIdentifier(p.Identifier), System.Collections.Immutable.ImmutableArray<Position>.Empty))), DeclaredType));
                if (d.Body is null) continue;
                if (d.Body.Item1 is { } locals) AddVariables(scope, locals.Value.Item.Item2);

                void Flow(int? target) { if (target is int n) WriteFlow(t, w, node, n); }
                // An argument's declared type, as name resolution types it: a variable's or parameter's, a field's of Rec's table (a name no variable) or of a record (Rec."No."),
                // a call's return type (of this object's procedure, else Rec's table's, or the object a chain ends in, with or without parentheses); OverloadIndex types the literals and arithmetic.
                FSharpOption<TypeDefinition> DeclaredType(Expression e) => e switch
                {
                    Expression.Identifier v when scope.TryGetValue(v.Item.Name, out var declared) => declared.Type is not null ? FSharpOption<TypeDefinition>.Some(declared.Type) : null,
                    Expression.Identifier field => FieldType("Rec", field.Item) ?? ResultType(symbol, field.Item, Expression.ExpressionEmpty),
                    Expression.BinaryOp b when b.Item.Item2 == BinaryOperator.Dot && b.Item.Item1 is Expression.Identifier record && b.Item.Item3 is Expression.Identifier field
                        => FieldType(record.Item.Name, field.Item) ?? (Receiver(record) is int on ? ResultType(on, field.Item, Expression.ExpressionEmpty) : null),
                    Expression.Call c => ResultType(symbol, c.Item.Item1, c.Item.Item2)
                        ?? (SemanticAnalysis.TryRecTable(symbol, index) is { IsSome: true } rec ? ResultType(rec.Item, c.Item.Item1, c.Item.Item2) : null),
                    Expression.BinaryOp { Item.Item2: BinaryOperator.Dot, Item.Item3: Expression.Call c } b when Receiver(b.Item.Item1) is int owner => ResultType(owner, c.Item.Item1, c.Item.Item2),
                    _ => null,
                };
                FSharpOption<TypeDefinition> FieldType(string record, Identifier field) =>
                    scope.TryGetValue(record, out var declared) && declared.Object is { Type: ObjectType.Table } table && index.TryObjectSymbol(symbol, table) is { IsSome: true } recordTable
                        ? SemanticAnalysis.FieldType(item.ModuleId, recordTable.Item, field, index) : null;

                // A call of a declaration: the flow, and the call's node (under the caller) naming it.
                void Call(int? target, Identifier name)
                {
                    if (target is not int n) return;
                    WriteFlow(t, w, node, n);
                    var call = WriteNode(w, NodeLabel.Call, name.Name, FSharpValueOption<int>.NewValueSome(name.Position.StartIndex));
                    WriteEdge(w, node, EdgeLabel.Expression, call);
                    WriteEdge(w, call, EdgeLabel.Declaration, n);
                }

                void MemberCall(string variable, Identifier methodName, Expression arguments)
                {
                    var method = methodName.Name;
                    // Codeunit.Run(Codeunit::X) runs X's OnRun trigger, Report.Run, RunModal, SaveAs... (Report::X) X's triggers and
                    // its data items', Page.Run or RunModal(Page::X) X's triggers, Xmlport.Run, Import or Export(Xmlport::X) X's and its elements';
                    // a run of a variable of the type (ReleaseCU.Run(Order), OrderReport.RunModal()) its declared object's (RunMethods),
                    // unless the object declares a procedure of the name, which name resolution binds (Engine.Run(Doc)).
                    if ((Enum.TryParse<ObjectType>(variable, true, out var type) && RunsObject(type, method) ? ObjectArgument(type, arguments.EnumerateArguments().FirstOrDefault())
                        : scope.TryGetValue(variable, out var runner) && runner.Object is { } o && RunsObject(o.Type, method)
                            && !(index.TryObjectSymbol(symbol, o) is { IsSome: true } own && Target(own.Item, method) is not null) ? o : null) is { } runObject && index.TryObjectSymbol(symbol, runObject) is { IsSome: true } run)
                    {
                        foreach (var trigger in ObjectRunTriggers(t, run.Item, method, arguments)) Flow(trigger);
                        return;
                    }
                    if (!scope.TryGetValue(variable, out var declared)) { Flow(BuiltIn(variable, method)); return; }
                    if (declared.Object is { } objectRef && index.TryObjectSymbol(symbol, objectRef) is { IsSome: true } target) ObjectCall(target.Item, methodName, arguments);
                }

                // A call of a member of an object: a record's operation or procedure, another object's procedure.
                void ObjectCall(int target, Identifier methodName, Expression arguments)
                {
                    if (index.Type(target) == ObjectType.Table && RecordOperation(t, target, methodName.Name, arguments) is int operation) Flow(operation);
                    else Call(Target(target, methodName.Name, arguments, DeclaredType), methodName);
                }

                // The object a chain's member is called on, as name resolution scopes it: a variable's, a call's result (the return type of the
                // overload it takes: GetVisit(No).Close(), Mgr.GetVisit(No).Close()), a part control's page (CurrPage.Lines.Page.Refresh()).
                int? Receiver(Expression e)
                {
                    switch (e)
                    {
                        case Expression.Identifier v:
                            return scope.TryGetValue(v.Item.Name, out var declared) && declared.Object is { } objectRef && index.TryObjectSymbol(symbol, objectRef) is { IsSome: true } o ? o.Item : null;
                        case Expression.Call c:
                            return Result(symbol, c.Item.Item1, c.Item.Item2);
                        case Expression.BinaryOp { Item.Item2: BinaryOperator.Dot, Item.Item3: Expression.Call c } b:
                            return Receiver(b.Item.Item1) is int owner ? Result(owner, c.Item.Item1, c.Item.Item2) : null;
                        case Expression.BinaryOp { Item.Item2: BinaryOperator.Dot, Item.Item1: Expression.BinaryOp { Item.Item2: BinaryOperator.Dot, Item.Item1: Expression.Identifier currPage,
                            Item.Item3: Expression.Identifier control }, Item.Item3: Expression.Identifier page } when currPage.Item.Name.Equals("CurrPage", StringComparison.OrdinalIgnoreCase)
                            && page.Item.Name.Equals("Page", StringComparison.OrdinalIgnoreCase):
                            return SemanticAnalysis.TryPartPage(symbol, control.Item, index) is { IsSome: true } part ? part.Item : null;
                        default: return null;
                    }
                }
                int? Result(int owner, Identifier name, Expression arguments) =>
                    SemanticAnalysis.CallResult(item.ModuleId, owner, name, arguments, DeclaredType, index, symbol) is { } result
                    && Extensions.TryGetObjectReferenceValue(result.Value.Type) is { IsSome: true } type
                    && index.TryObjectSymbol(result.Value.Declarer, type.Item) is { IsSome: true } resultObject ? resultObject.Item : null;
                FSharpOption<TypeDefinition> ResultType(int owner, Identifier name, Expression arguments) =>
                    SemanticAnalysis.CallResult(item.ModuleId, owner, name, arguments, DeclaredType, index, symbol) is { } result ? FSharpOption<TypeDefinition>.Some(result.Value.Type) : null;

                void Expr(Expression e)
                {
                    switch (e)
                    {
                        case Expression.BinaryOp b when b.Item.Item2 == BinaryOperator.Dot && b.Item.Item1 is Expression.Identifier v && b.Item.Item3 is Expression.Call c:
                            MemberCall(v.Item.Name, c.Item.Item1, c.Item.Item2);
                            Expr(c.Item.Item2);
                            break;
                        // A member of another chain calls the member of the object the chain ends in, never this object's.
                        case Expression.BinaryOp b when b.Item.Item2 == BinaryOperator.Dot && b.Item.Item3 is Expression.Call c:
                            if (Receiver(b.Item.Item1) is int receiver) ObjectCall(receiver, c.Item.Item1, c.Item.Item2);
                            Expr(b.Item.Item1);
                            Expr(c.Item.Item2);
                            break;
                        // A member written without parentheses (Item.IsEmpty, Item.Modify;, W.Knot;) is its call with no arguments.
                        case Expression.BinaryOp b when b.Item.Item2 == BinaryOperator.Dot && b.Item.Item3 is Expression.Identifier m:
                            if (b.Item.Item1 is Expression.Identifier owner) MemberCall(owner.Item.Name, m.Item, Expression.ExpressionEmpty);
                            else
                            {
                                if (Receiver(b.Item.Item1) is int on) ObjectCall(on, m.Item, Expression.ExpressionEmpty);
                                Expr(b.Item.Item1);
                            }
                            break;
                        // A name without parentheses that is no variable (Knot;, Modify;, exit(IsEmpty)) is its call with no arguments.
                        case Expression.Identifier name when !scope.ContainsKey(name.Item.Name):
                            Expr(Expression.NewCall((name.Item, Expression.ExpressionEmpty, System.Collections.Immutable.ImmutableArray<Position>.Empty)));
                            break;
                        // Option and enum values (Type::Modify) and object names (Codeunit::X) call nothing.
                        case Expression.BinaryOp b when b.Item.Item2 == BinaryOperator.DoubleColon: break;
                        case Expression.Call c:
                            // The object's own procedure, else Rec's table's (Title() on a page over its source table, as name resolution binds it), else a record
                            // method, which without a variable works on Rec (where Rec names a record: not a RecordRef or Variant), else a built-in.
                            var onRec = scope.TryGetValue("Rec", out var rec) && rec.Object is { } recRecord && index.TryObjectSymbol(symbol, recRecord) is { IsSome: true } recTable ? recTable.Item : (int?)null;
                            if ((Target(symbol, c.Item.Item1.Name, c.Item.Item2, DeclaredType) ?? (onRec is int table ? Target(table, c.Item.Item1.Name, c.Item.Item2, DeclaredType) : null)) is int own) Call(own, c.Item.Item1);
                            else if (onRec is int recTableSymbol && RecordOperation(t, recTableSymbol, c.Item.Item1.Name, c.Item.Item2) is int operation) Flow(operation);
                            else Flow(BuiltIn("Database", c.Item.Item1.Name));
                            Expr(c.Item.Item2);
                            break;
                        case Expression.BinaryOp b: Expr(b.Item.Item1); Expr(b.Item.Item3); break;
                        case Expression.UnaryOp u: Expr(u.Item.Item2); break;
                        case Expression.ExpressionSequence s: Expr(s.Item.Item1); Expr(s.Item.Item2); break;
                        case Expression.BracketedExpression br: Expr(br.Item.Item1); break;
                        case Expression.Conditional cd: Expr(cd.Item.Item1); Expr(cd.Item.Item2); Expr(cd.Item.Item3); break;
                        case Expression.ArrayRef ar: Expr(ar.Item.Item1); Expr(ar.Item.Item2); break;
                        case Expression.In i: Expr(i.Item.Item1); Expr(i.Item.Item2); break;
                    }
                }

                void Cases(Case c)
                {
                    switch (c)
                    {
                        case Case.CaseSequence s: Cases(s.Item.Item1); Cases(s.Item.Item2); break;
                        case Case._Case one: Expr(one.Item.Item1); Stmt(one.Item.Item2); break;
                    }
                }

                void Stmt(Statement s)
                {
                    switch (s)
                    {
                        case Statement.StmtSequence q: Stmt(q.Item.Item1); Stmt(q.Item.Item2); break;
                        case Statement.StmtBlock b: Stmt(b.Item.Item1); break;
                        case Statement.StmtIfThen i: Expr(i.Item.Item1); Stmt(i.Item.Item2); break;
                        case Statement.StmtIfThenElse i: Expr(i.Item.Item1); Stmt(i.Item.Item2); Stmt(i.Item.Item3); break;
                        case Statement.StmtCase c:
                            Expr(c.Item.Item1); Cases(c.Item.Item2);
                            if (c.Item.Item3 is CaseElse.Else el) Stmt(el.Item.Item1);
                            break;
                        case Statement.StmtWhile l: Expr(l.Item.Item1); Stmt(l.Item.Item2); break;
                        case Statement.StmtRepeat r: Stmt(r.Item.Item1); Expr(r.Item.Item2); break;
                        case Statement.StmtFor f: Expr(f.Item.Item2); Expr(f.Item.Item4); Stmt(f.Item.Item5); break;
                        case Statement.StmtForEach f: Expr(f.Item.Item2); Stmt(f.Item.Item3); break;
                        case Statement.StmtWith wi: Expr(wi.Item.Item1); Stmt(wi.Item.Item2); break;
                        case Statement.StmtExit x: Expr(x.Item.Item1); break;
                        case Statement.StmtAssign a: Expr(a.Item.Item1); Expr(a.Item.Item3); break;
                        case Statement.StmtExp x: Expr(x.Item); break;
                        case Statement.StmtAssertError ae: Stmt(ae.Item.Item1); break;
                    }
                }

                Stmt(d.Body.Item2);
            }
        }
        catch (Exception ex)
        {
            t.translateObjectNameResolutionErrors[symbol] = ex;
        }
        finally
        {
            t.options.CreateNodeWriter.Return(w);
            t.dataflowNameResolutionProgressCounter.Increment();
            t.options.Progress?.Report(WorkspaceCodeGraphTranslatorProgress.NewNameResolutionTranslated(t.dataflowNameResolutionProgressCounter.Progress));
        }
    }
}
