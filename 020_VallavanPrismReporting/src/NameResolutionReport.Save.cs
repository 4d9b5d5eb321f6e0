/*
 * Resolves the names used inside one object by folding over its syntax tree with the default
 * name-resolution combiners, except for two expression slots that are replaced by index-backed
 * resolvers. It also exposes async save entry points that each wrap a workflow object in a delayed
 * F# async. The remaining helpers come in three parallel sets, each with a dispatcher, a runner
 * and a factory. A runner starts a compensation async with continuation objects that carry the
 * computation's result and its success, error and cancel callbacks. A dispatcher decides which
 * callback receives the combined outcome, and a factory builds a function that takes the three
 * continuations from a computation, a compensation and a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        internal static IEnumerable<NameResolutionResult> resolveObjectNames(Guid moduleId, AlObject no, WorkspaceSymbolIndex index, FSharpFunc<DeclarationReference, bool> accept) {
          // The object's symbol id comes from the module id and the object's name reference, and
          // is shared by the default combiners and both resolvers so that every handler works on
          // the same object.
          int onoID = index.ExactlyOneObjectSymbol(new QualifiedObjectReference(moduleId, no.NameReference));
          Combiners<NodePath, IEnumerable<NameResolutionResult>> defaults = nameResolutionCombinersFor(moduleId, onoID);
          ExpCombiners<NodePath, IEnumerable<NameResolutionResult>> exp = defaults.ExpCombiners;
          // Each combiner group is taken unchanged from the defaults except the expression group.
          // That group is rebuilt in the same constructor order with the fourth and eighth slots
          // replaced by resolvers over the index and filter; any reordering here would put
          // handlers in the wrong slots.
          Combiners<NodePath, IEnumerable<NameResolutionResult>> folderOptions = new Combiners<NodePath, IEnumerable<NameResolutionResult>>(
            defaults.StmtCombiners,
            new ExpCombiners<NodePath, IEnumerable<NameResolutionResult>>(
              exp.fExpressionEmpty,
              exp.fIdentifierSequence,
              exp.fExpressionSequence,
              new DeclarationResolver(index, accept, onoID),
              exp.fQualifiedName,
              exp.fBigInt,
              exp.fBracketedExp,
              new ExpressionSymbolResolver(index, accept, onoID),
              exp.fDate,
              exp.fDateTime,
              exp.fFalse,
              exp.fInt,
              exp.fUnaryOp,
              exp.fBinaryOp,
              exp.fConditional,
              exp.fArrayRef,
              exp.fIn,
              exp.fReal,
              exp.fString,
              exp.fTime,
              exp.fTrue
            ),
            defaults.CodeCombiners,
            defaults.PropertyCombiners,
            defaults.PageCombiners,
            defaults.ReportCombiners,
            defaults.TableCombiners,
            defaults.QueryCombiners,
            defaults.XmlPortCombiners,
            defaults.EnumCombiners,
            defaults.DotNetCombiners,
            defaults.ObjectCombiners
          );

          // Paths start at the object's metadata step, so each result path is rooted at this
          // module and symbol id.
          NodePath pathRoot = NodePath.NewTop(new ObjectMetadataStep(moduleId, onoID));

          // The fold recurses fully with no system fields and starts from an empty result. Its
          // context builder adds expressions but not statements to references and adds symbols to
          // the path, with the index supplied so they can be looked up.
          IEnumerable<NameResolutionResult> result = Folder.Folder.FoldObject(
            no,
            pathRoot,
            NodePathContextBuilder.enm(
              new NodePathContextBuilder.NodePathContextBuilderOptions(
                addExpressionToReference: true,
                addStmtToReference: false,
                addSymbolNodePathStepToPath: false,
                addSymbolToPath: true,
                index: FSharpOption<WorkspaceSymbolIndex>.Some(index),
                onPathChanged: null
              )
            ),
            RecursionControlModule.FullyRecursive,
            SystemFields.None,
            Enumerable.Empty<NameResolutionResult>(),
            folderOptions
          );

          return result;
        }

        /// <summary>
        /// Delay defers building the workflow object's computation until the returned async is run.
        /// Each run asks the workflow afresh, and nothing is written when the method itself is
        /// called.
        /// </summary>
        public static FSharpAsync<Unit> saveAsync(Options options)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OptionsAsyncWorkflow(options));
        }

        /// <summary>
        /// Uses the same deferral as saveAsync, with the CSV write step as the body.
        /// </summary>
        public static FSharpAsync<Unit> saveCsvFileAsync(CsvFileOptions options)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CsvReportWriteStep(options));
        }

        /// <summary>
        /// Same deferral, but the body is the CSV workflow object instead of the plain write step.
        /// </summary>
        public static FSharpAsync<Unit> saveSortedCsvFileAsync(CsvFileOptions options)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CsvReportWorkflow(options));
        }

        public static FSharpAsync<Unit> saveXmlFileAsync(XmlFileOptions options)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new XmlReportWorkflow(options));
        }

        public static FSharpAsync<Unit> saveSqlAsync(SqlOptions options)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SaveReportWorkflow(options));
        }

        /// <summary>
        /// The compensation's outcome takes precedence and is checked first. Its cancellation is
        /// reported to n as an error wrapping the cancellation exception. Its failure goes to n as
        /// well: if the computation also failed, both exceptions go in one AggregateException with
        /// the computation's first; otherwise the computation's result, even a success, is dropped.
        /// For example, a computation failing with E1 and a compensation failing with E2 gives n an
        /// AggregateException of E1 then E2. Only after the compensation succeeds does the
        /// computation's own result choose k, n or the cancel callback.
        /// </summary>
        internal static void DispatchCompensatedOutcome<a, b, c, d, e>(FSharpChoice<a, b, c> tupledArg0, FSharpChoice<Unit, d, e> tupledArg1, FSharpFunc<a, Unit> k, FSharpFunc<Exception, Unit> n, FSharpFunc<c, Unit> tupledArg2) where b: Exception where d: Exception where e: Exception {
            switch (tupledArg1) {
                case FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled:
                    n.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                    return;
                case FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed:
                    if (tupledArg0 is FSharpChoice<a, b, c>.Choice2Of3 bothFailed) {
                        n.Invoke(new AggregateException(new Exception[] { bothFailed.Item, compensationFailed.Item }));
                    } else {
                        n.Invoke(compensationFailed.Item);
                    }
                    return;
            }
            // Reached only when the compensation returned its success case, so the computation's
            // result alone now decides which callback runs.
            switch (tupledArg0) {
                case FSharpChoice<a, b, c>.Choice2Of3 computationFailed:
                    n.Invoke(computationFailed.Item);
                    return;
                case FSharpChoice<a, b, c>.Choice3Of3 computationCancelled:
                    // A cancelled computation goes to the cancel callback, not to n, unlike a
                    // cancelled compensation.
                    tupledArg2.Invoke(computationCancelled.Item);
                    return;
                case FSharpChoice<a, b, c>.Choice1Of3 computationSucceeded:
                    k.Invoke(computationSucceeded.Item);
                    return;
            }
        }

        internal static void RunCompensatedAsync<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2) where b: Exception {
            // The compensation is started with continuation objects that each hold the
            // computation's result and the three callbacks. The null cancellation-token option
            // means the default token is used, not one tied to the computation.
            FSharpAsync.StartWithContinuations<Unit>(compensation, new ResultBranch<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new ExceptionBranch<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new CancellationBranch<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), null);
        }

        /// <summary>
        /// Returns a function that takes a tuple of success, error and cancel continuations. The
        /// object built here holds the computation, the compensation and the token until that
        /// function is called.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) {
            return new AsyncStartWithContinuations(computation, compensation, ct);
        }

        /// <summary>
        /// Applies the same precedence as DispatchCompensatedOutcome. A compensation's cancellation
        /// or failure wins, both failures are aggregated with the computation's first, and only a
        /// successful compensation lets the computation's result pick k, n or the cancel callback.
        /// </summary>
        internal static void DispatchCompensatedResult<a, b, c, d, e>(FSharpChoice<a, b, c> tupledArg0, FSharpChoice<Unit, d, e> tupledArg1, FSharpFunc<a, Unit> k, FSharpFunc<Exception, Unit> n, FSharpFunc<c, Unit> tupledArg2) where b: Exception where d: Exception where e: Exception {
            switch (tupledArg1) {
                case FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled:
                    n.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                    return;
                case FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed:
                    if (tupledArg0 is FSharpChoice<a, b, c>.Choice2Of3 bothFailed) {
                        n.Invoke(new AggregateException(new Exception[] { bothFailed.Item, compensationFailed.Item }));
                    } else {
                        n.Invoke(compensationFailed.Item);
                    }
                    return;
            }
            switch (tupledArg0) {
                case FSharpChoice<a, b, c>.Choice2Of3 computationFailed:
                    n.Invoke(computationFailed.Item);
                    return;
                case FSharpChoice<a, b, c>.Choice3Of3 computationCancelled:
                    tupledArg2.Invoke(computationCancelled.Item);
                    return;
                case FSharpChoice<a, b, c>.Choice1Of3 computationSucceeded:
                    k.Invoke(computationSucceeded.Item);
                    return;
            }
        }

        internal static void RunCompensatedAsyncChoice<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2) where b: Exception {
            // Starts the compensation like RunCompensatedAsync, but with this set's success, error
            // and cancel dispatch objects, again under the default cancellation token.
            FSharpAsync.StartWithContinuations<Unit>(compensation, new SuccessDispatch<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new ErrorDispatch<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new CancelDispatch<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), null);
        }

        /// <summary>
        /// Builds the same tuple-of-continuations function shape as CreateCompensatedWorkflow,
        /// backed by a different runner object holding the same three inputs.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedWorkflowLazy(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) {
            return new RunWithContinuations(computation, compensation, ct);
        }

        /// <summary>
        /// Uses the same ordering again. The compensation's cancellation becomes an error for n,
        /// its failure is aggregated with a computation failure or reported alone, and only a
        /// successful compensation lets the computation's result pick a callback.
        /// </summary>
        internal static void DispatchCompensatedChoice<a, b, c, d, e>(FSharpChoice<a, b, c> tupledArg0, FSharpChoice<Unit, d, e> tupledArg1, FSharpFunc<a, Unit> k, FSharpFunc<Exception, Unit> n, FSharpFunc<c, Unit> tupledArg2) where b: Exception where d: Exception where e: Exception {
            switch (tupledArg1) {
                case FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled:
                    n.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                    return;
                case FSharpChoice<Unit, d, e>.Choice2Of3 compensationFailed:
                    if (tupledArg0 is FSharpChoice<a, b, c>.Choice2Of3 bothFailed) {
                        n.Invoke(new AggregateException(new Exception[] { bothFailed.Item, compensationFailed.Item }));
                    } else {
                        n.Invoke(compensationFailed.Item);
                    }
                    return;
            }
            switch (tupledArg0) {
                case FSharpChoice<a, b, c>.Choice2Of3 computationFailed:
                    n.Invoke(computationFailed.Item);
                    return;
                case FSharpChoice<a, b, c>.Choice3Of3 computationCancelled:
                    tupledArg2.Invoke(computationCancelled.Item);
                    return;
                case FSharpChoice<a, b, c>.Choice1Of3 computationSucceeded:
                    k.Invoke(computationSucceeded.Item);
                    return;
            }
        }

        internal static void RunCompensatedAsyncWithCancel<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2) where b: Exception {
            // Starts the compensation with this set's success, exception and cancellation branch
            // objects, again under the default cancellation token.
            FSharpAsync.StartWithContinuations<Unit>(compensation, new SuccessBranch<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new ExceptionBranch2<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new CancellationBranch2<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), null);
        }

        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedWorkflowTracked(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) {
            // Returns the same function shape as the other two factories, holding the computation,
            // compensation and token until continuations are supplied.
            return new RunWithContinuations2(computation, compensation, ct);
        }
    }
}
