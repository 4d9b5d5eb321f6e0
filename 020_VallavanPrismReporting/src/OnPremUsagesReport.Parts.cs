using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Prism.Reporting;

/// <summary>
/// The pieces of the on-prem usages report that its steps call: the search entry, flattening a
/// graph node with its module, object and declaration, the CSV header and node columns, the
/// compensation (try/finally) helpers and the flat node's comparison and hashing.
/// </summary>
public static partial class OnPremUsagesReport
{
    /// <summary>The CSV header: the usage's columns, the declaration's columns, then the scope.</summary>
    internal static readonly string[] NodeColumns =
        { "ModulePublisher", "ModuleName", "ModuleVersion", "ObjectType", "ObjectName", "DeclarationType", "DeclarationName", "DeclarationPosition", "NodeType", "NodeName", "NodePosition" };

    /// <summary>
    /// Finds the on-prem procedure usages and their context forest; nothing runs until the
    /// returned async is started.
    /// </summary>
    internal static FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> findAsync(ICodeGraphService service, IProgress<ProgressInfo> progress, FSharpAsync<Unit> suspendResume) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FindClosure(service, progress, suspendResume));

    internal static async Task<Unit> WriteHeaderAsync(StreamWriter output, Unit unitVar)
    {
        foreach (string prefix in new[] { "Usage", "Declaration" })
            foreach (string column in NodeColumns)
                await output.WriteAsync(prefix + column + "\t");
        await output.WriteLineAsync("IsObjectScope");
        return null;
    }

    /// <summary>A node's columns, each followed by a tab; absent values are empty columns.</summary>
    internal static Task WriteNodeAsync(StreamWriter output, FlatGraphNode node)
    {
        static string text<T>(FSharpValueOption<T> value) => value.IsSome ? Convert.ToString(value.Item, System.Globalization.CultureInfo.InvariantCulture) : "";
        string[] values =
        {
            node.ModulePublisher, node.ModuleName, node.ModuleVersion, node.ObjectType.ToString(), node.ObjectName,
            node.DeclarationNodeLabel.ToString(), text(node.DeclarationNodeName), text(node.DeclarationNodePosition),
            node.NodeLabel.ToString(), text(node.NodeName), text(node.NodePosition),
        };
        return output.WriteAsync(string.Join("\t", values) + "\t");
    }

    /// <summary>
    /// A graph node with the module, object and member declaration it sits in (its ancestors in
    /// the forest): the declaration is the object's child on the way down to the node, or the
    /// node itself when it is the object's child or has no object above it.
    /// </summary>
    internal static FlatGraphNode flattenNode(WorkspaceSymbolIndex symbols, Forest<int, GraphNode> forest, GraphNode node)
    {
        List<GraphNode> path = new List<GraphNode>();
        Forest.iterTopDownTo(node, FSharpFunc<GraphNode, Unit>.FromConverter(n => { path.Add(n); return null; }), forest);
        GraphNode module = path.Find(n => n.IsModule);
        int objectAt = path.FindIndex(n => n.IsObject);
        GraphNode obj = objectAt >= 0 ? path[objectAt] : null;
        GraphNode declaration = objectAt >= 0 && objectAt + 1 < path.Count ? path[objectAt + 1] : node;
        Guid moduleId = module != null ? module.ModuleId.Item : Guid.Empty;
        FSharpOption<Module> info = symbols.TryGetModule(moduleId);
        int order = symbols.moduleTopologyMap.TryGetValue(moduleId, out int o) ? o : int.MaxValue;
        static FSharpValueOption<string> name(GraphNode n) => n is GraphNode.Generic g ? g.name : n.ObjectName;
        return new FlatGraphNode(order, moduleId, info?.Value.Publisher, info?.Value.Name, info?.Value.Version,
            obj != null ? obj.ObjectType.Item : default, obj != null ? obj.ObjectName.Item : null,
            declaration.Label, name(declaration), declaration.LocalKey, node.Label, name(node), node.LocalKey);
    }

    private static object[] flatFields(FlatGraphNode n) => new object[]
    {
        n.Index, n.Identifier, n.Name, n.FilePath, n.Container, n.ObjectTypeValue, n.ObjectNameValue, n.DeclarationLabel,
        n.DeclarationNameOption, n.DeclarationPositionOption, n.NodeLabelValue, n.NodeNameOption, n.NodePositionOption,
    };

    /// <summary>
    /// Goes on from the topological order (field 0): a later order decides, an equal one hands
    /// over to the other fields in their declared order.
    /// </summary>
    internal static int CompareFlatNodeModuleWith(IComparer comp, FlatGraphNode a, FlatGraphNode b, int byOrder, Unit unitVar)
    {
        if (byOrder != 0)
            return byOrder;
        object[] x = flatFields(a), y = flatFields(b);
        for (int i = 1; i < x.Length; i++)
        {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x[i], y[i]);
            if (c != 0)
                return c;
        }
        return 0;
    }

    internal static int CompareFlatNodeModule(FlatGraphNode a, FlatGraphNode b, int byOrder, Unit unitVar) =>
        CompareFlatNodeModuleWith(LanguagePrimitives.GenericComparer, a, b, byOrder, unitVar);

    /// <summary>Equality of the fields after the object type (fields 6 to 12).</summary>
    internal static bool FlatNodeEqualsWith(FlatGraphNode a, FlatGraphNode b, IEqualityComparer comp, Unit unitVar)
    {
        object[] x = flatFields(a), y = flatFields(b);
        for (int i = 6; i < x.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, x[i], y[i]))
                return false;
        return true;
    }

    /// <summary>Equality of the fields after the module publisher (fields 3 to 12).</summary>
    internal static bool FlatNodeEquals(FlatGraphNode a, FlatGraphNode b, Unit unitVar)
    {
        object[] x = flatFields(a), y = flatFields(b);
        for (int i = 3; i < x.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(x[i], y[i]))
                return false;
        return true;
    }

    /// <summary>F#'s record hash over all fields, the last field first.</summary>
    internal static int GetFlatNodeHashCode(IEqualityComparer comp, FlatGraphNode n, Unit unitVar)
    {
        object[] fields = flatFields(n);
        int num = 0;
        for (int i = fields.Length - 1; i >= 0; i--)
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, fields[i]) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>Runs a computation, then its compensation however it ended (an async try/finally).</summary>
    private static FSharpAsync<Unit> compensated(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation,
        Func<FSharpAsync<Unit>, FSharpAsync<Unit>, CancellationToken, FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>> runner) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.CancellationToken,
            FSharpFunc<CancellationToken, FSharpAsync<Unit>>.FromConverter(ct => FSharpAsync.FromContinuations(runner(computation, compensation, ct))));

    internal sealed class WriterDisposalScope : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> body;
        public FSharpAsync<Unit> closeWriter;

        internal WriterDisposalScope(FSharpAsync<Unit> body, FSharpAsync<Unit> closeWriter)
        {
            this.body = body;
            this.closeWriter = closeWriter;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) => compensated(body, closeWriter, CreateCompensatedRunner);
    }

    internal sealed class StreamDisposalScope : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> writing;
        public FSharpAsync<Unit> closeStream;

        internal StreamDisposalScope(FSharpAsync<Unit> writing, FSharpAsync<Unit> closeStream)
        {
            this.writing = writing;
            this.closeStream = closeStream;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) => compensated(writing, closeStream, CreateCompensatedRunnerPair);
    }

    internal sealed class WriterDisposer : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public StreamWriter writer;

        internal WriterDisposer(StreamWriter writer) => this.writer = writer;

        /// <summary>Flushes the writer into the stream and closes it.</summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            writer.Dispose();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class StreamHolder
    {
        /// <summary>The stream is closed last, after the writer has flushed into it.</summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            stream.Dispose();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>Opens the output and writes the rows once the pause point has passed.</summary>
    internal sealed class BindCsvWrite : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public Options options;
        public ObservableProgressInfo progress;
        public Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray;
        public FSharpAsync<Unit> computation;

        internal BindCsvWrite(Options options, ObservableProgressInfo progress, Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray, FSharpAsync<Unit> computation)
        {
            this.options = options;
            this.progress = progress;
            this.usageXdeclArray = usageXdeclArray;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new CsvWriteStep(options, progress, usageXdeclArray));
    }

    internal sealed partial class FlattenState
    {
        /// <summary>
        /// One (usage, declaration, object scope) triple per usage, each node flattened with its
        /// module, object and declaration; sorting waits for the pause point.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            WorkspaceSymbolIndex symbols = options.Symbols3;
            Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray = new Tuple<FlatGraphNode, FlatGraphNode, bool>[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                ContextualizedGraphUsage usage = results[i];
                usageXdeclArray[i] = new Tuple<FlatGraphNode, FlatGraphNode, bool>(
                    flattenNode(symbols, forest, usage.Usage), flattenNode(symbols, forest, usage.Declaration), usage.IsObjectScope);
            }
            return AsyncPrimitives.MakeAsync<Unit>(new BindSortUsages(options, progress, usageXdeclArray, options.SuspendResume3));
        }
    }

    internal sealed partial class UsageContextualizer
    {
        /// <summary>The usage's two graph nodes as the forest holds them, with its scope.</summary>
        public override ContextualizedGraphUsage Invoke(OnPremProcedureUsage usage) =>
            new ContextualizedGraphUsage(forest.Nodes[usage.Declaration], forest.Nodes[usage.Usage], usage.IsObjectScope);
    }

    internal sealed partial class ScopeWriteStep
    {
        /// <summary>Ends the row with the scope column.</summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> writeScope = FSharpAsync.AwaitTask(output.WriteAsync(isObjectScope ? "true" : "false"));
            return AsyncPrimitives.MakeAsync<Unit>(new NewLineBinder(output, writeScope));
        }
    }

    /// <summary>
    /// Starts the computation under the token and, however it ends, the compensation; the
    /// outcome of both goes to the caller's continuations.
    /// </summary>
    internal class StartWithCompensation2 : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal StartWithCompensation2(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> k)
        {
            FSharpAsync.StartWithContinuations<Unit>(computation,
                FSharpFunc<Unit, Unit>.FromConverter(x => Finish(FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), k)),
                FSharpFunc<Exception, Unit>.FromConverter(e => Finish(FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(e), k)),
                FSharpFunc<OperationCanceledException, Unit>.FromConverter(e => Finish(FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(e), k)),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }

        internal virtual Unit Finish(FSharpChoice<Unit, Exception, OperationCanceledException> result, Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> k)
        {
            StartWithCompensation(compensation, result, k.Item1, k.Item2, k.Item3);
            return null;
        }
    }

    /// <summary>The same runner, ending through StartCompensatedRun.</summary>
    internal sealed class StartWithContinuationsInvoker : StartWithCompensation2
    {
        internal StartWithContinuationsInvoker(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) : base(computation, compensation, ct)
        {
        }

        internal override Unit Finish(FSharpChoice<Unit, Exception, OperationCanceledException> result, Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> k)
        {
            StartCompensatedRun(compensation, result, k.Item1, k.Item2, k.Item3);
            return null;
        }
    }

    /// <summary>
    /// A continuation of the compensation: holds the computation's outcome and the caller's
    /// callbacks, and hands both outcomes to ReportCompensationOutcome.
    /// </summary>
    internal abstract class CompensationOutcome<TIn, T, TError, TCancel> : FSharpFunc<TIn, Unit> where TError : Exception
    {
        public FSharpChoice<T, TError, TCancel> compResult;
        public FSharpFunc<T, Unit> onSuccess;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal CompensationOutcome(FSharpChoice<T, TError, TCancel> compResult, FSharpFunc<T, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        internal abstract FSharpChoice<Unit, Exception, OperationCanceledException> Outcome(TIn value);

        public override Unit Invoke(TIn value)
        {
            ReportCompensationOutcome<T, TError, TCancel, Exception, OperationCanceledException>(compResult, Outcome(value), onSuccess, onError, onCancel);
            return null;
        }
    }

    internal sealed class SuccessChoiceHandler<T, TError, TCancel> : CompensationOutcome<Unit, T, TError, TCancel> where TError : Exception
    {
        internal SuccessChoiceHandler(FSharpChoice<T, TError, TCancel> compResult, FSharpFunc<T, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) : base(compResult, onSuccess, onError, onCancel)
        {
        }

        internal override FSharpChoice<Unit, Exception, OperationCanceledException> Outcome(Unit value) => FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(value);
    }

    internal class ChoiceExceptionHandler<T, TError, TCancel> : CompensationOutcome<Exception, T, TError, TCancel> where TError : Exception
    {
        internal ChoiceExceptionHandler(FSharpChoice<T, TError, TCancel> compResult, FSharpFunc<T, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) : base(compResult, onSuccess, onError, onCancel)
        {
        }

        internal override FSharpChoice<Unit, Exception, OperationCanceledException> Outcome(Exception value) => FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(value);
    }

    internal class ChoiceCancelHandler<T, TError, TCancel> : CompensationOutcome<OperationCanceledException, T, TError, TCancel> where TError : Exception
    {
        internal ChoiceCancelHandler(FSharpChoice<T, TError, TCancel> compResult, FSharpFunc<T, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) : base(compResult, onSuccess, onError, onCancel)
        {
        }

        internal override FSharpChoice<Unit, Exception, OperationCanceledException> Outcome(OperationCanceledException value) => FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(value);
    }

    /// <summary>The failure continuation of StartCompensatedRun (ChoiceContinuation is its success one).</summary>
    internal sealed class ExceptionChoiceHandler<T, TError, TCancel> : ChoiceExceptionHandler<T, TError, TCancel> where TError : Exception
    {
        internal ExceptionChoiceHandler(FSharpChoice<T, TError, TCancel> compResult, FSharpFunc<T, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) : base(compResult, onSuccess, onError, onCancel)
        {
        }
    }

    /// <summary>The cancellation continuation of StartCompensatedRun.</summary>
    internal sealed class CancelChoiceHandler<T, TError, TCancel> : ChoiceCancelHandler<T, TError, TCancel> where TError : Exception
    {
        internal CancelChoiceHandler(FSharpChoice<T, TError, TCancel> compResult, FSharpFunc<T, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) : base(compResult, onSuccess, onError, onCancel)
        {
        }
    }
}
