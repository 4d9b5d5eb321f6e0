/*
 * Collects the declaration references of an AL object, schedules report jobs as F# asyncs, and
 * routes the joint outcome of a computation and a follow-up compensation async to one of three
 * callbacks. findObjectDeclarationReferences resolves the object's symbol and builds a root path.
 * It then swaps a few collector factories into the default context-sequence combiners and folds
 * the object with them. The save methods only wrap job objects in a delayed async, so no work
 * starts until the caller runs the result. The Run methods start the compensation async and pass
 * the earlier result and the three callbacks to its continuation handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using DeclarationReferences = System.Collections.Generic.IEnumerable<Vallavan.Semantics.DeclarationReference>;

namespace Vallavan.Prism.Reporting {

  [CompilationMapping(SourceConstructFlags.Module)]
  [RequireQualifiedAccess]
  public static partial class DeclarationUsagesReport {
    internal static IEnumerable<DeclarationReference> findObjectDeclarationReferences(Guid moduleId, AlObject no, WorkspaceSymbolIndex symbols) {
      // The qualified reference pairs the module id with the object's name reference, so the
      // symbol lookup is scoped to that module.
      QualifiedObjectReference objectReference = new QualifiedObjectReference(moduleId, no.NameReference);
      int objectSymbol = symbols.ExactlyOneObjectSymbol(objectReference);
      // The resolved symbol id and moduleId together form the first step of the root path that the
      // fold starts from.
      NodePath root = NodePath.NewTop(new ObjectMetadataStep(moduleId, objectSymbol));
      // The defaults fill every combiner slot; the code below replaces only a few of them and
      // keeps the rest.
      Combiners<NodePath, DeclarationReferences> defaults = SuperCombiner.ContextSeqCombiners<NodePath, DeclarationReference>(root);

      CodeCombiners<NodePath, DeclarationReferences> code = defaults.CodeCombiners;
      // Rebuilds the code combiners positionally. Three slots get UsageClosureFactory,
      // ParameterUsageCollector and DeclarationReferenceFactory.Instance, and the first two of
      // these share the symbol index. All other slots are copied from the defaults, so the
      // argument order must match the constructor exactly.
      CodeCombiners<NodePath, DeclarationReferences> codeCombiners = new CodeCombiners<NodePath, DeclarationReferences>(
        code.fVariableDeclarationEmpty,
        code.fVariableDeclarationSequence,
        new UsageClosureFactory(symbols),
        code.fVariableDeclarations,
        code.fVariableDeclarationsList,
        code.fParameterDeclarationEmpty,
        code.fParameterDeclarationSequence,
        new ParameterUsageCollector(symbols),
        code.fProcedureBody,
        code.fReturnType,
        code.fProcedureHeader,
        code.fProcedureDeclarationEmpty,
        code.fProcedureDeclarationSequence,
        DeclarationReferenceFactory.Instance,
        code.fEventHeader,
        code.fEventDeclarationEmpty,
        code.fEventDeclarationSequence,
        code.fEventDeclaration,
        code.fCode,
        code.fTypeDotNet,
        code.fTypeOption,
        code.fOptionValue,
        code.fOptionValues,
        code.fTypeArray,
        code.fTypeDictionary,
        code.fTypeList,
        code.fTypeDefault,
        code.fAnnotation,
        code.fAnnotations);

      TableCombiners<NodePath, DeclarationReferences> table = defaults.TableCombiners;
      // The table combiners are rebuilt the same positional way. Two slots are replaced by the
      // PropertyAccessFactory and FieldDeclarationFactory singletons, and the rest stay as the
      // defaults.
      TableCombiners<NodePath, DeclarationReferences> tableCombiners = new TableCombiners<NodePath, DeclarationReferences>(
        table.fKeyEmpty,
        table.fKeySequence,
        PropertyAccessFactory.Instance,
        table.fKeys,
        table.fFieldSequence,
        FieldDeclarationFactory.Instance,
        table.fSystemField,
        table.fSystemFields,
        table.fFieldModification,
        table.fFields,
        table.fFieldGroupEmpty,
        table.fFieldGroupSequence,
        table.fFieldGroup,
        table.fFieldGroupModification,
        table.fFieldGroups);

      // Only the code and table groups are customised. Every other group is passed through from
      // the defaults in the constructor's positional order.
      Combiners<NodePath, DeclarationReferences> combiners = new Combiners<NodePath, DeclarationReferences>(
        defaults.StmtCombiners,
        defaults.ExpCombiners,
        codeCombiners,
        defaults.PropertyCombiners,
        defaults.PageCombiners,
        defaults.ReportCombiners,
        tableCombiners,
        defaults.QueryCombiners,
        defaults.XmlPortCombiners,
        defaults.EnumCombiners,
        defaults.DotNetCombiners,
        defaults.ObjectCombiners);

      // The symbol index also goes to the context builder, wrapped in an F# option, so the builder
      // and the factories work against the same index.
      NodePathContextBuilder.NodePathContextBuilderOptions builderOptions = new NodePathContextBuilder.NodePathContextBuilderOptions(
        true, false, false, true, FSharpOption<WorkspaceSymbolIndex>.Some(symbols), null);

      // Folds the whole object from the root with RecursionControlModule.NoAl and
      // SystemFields.None, starting from an empty sequence that the combiners extend.
      return Folder.Folder.FoldAlObject<NodePath, DeclarationReferences>(
        no,
        root,
        NodePathContextBuilder.enm(builderOptions),
        RecursionControlModule.NoAl,
        SystemFields.None,
        SeqModule.Empty<DeclarationReference>(),
        combiners);
    }

    /// <summary>
    /// Delay defers the work: the job object runs only when the returned async is started, and
    /// again on each start.
    /// </summary>
    public static FSharpAsync<Unit> saveAsync(Options options)
      => DefaultAsyncBuilder.Delay<Unit>(new OptionsComputationClosure(options));

    public static FSharpAsync<Unit> saveCsvFileAsync(CsvOptions options)
      => DefaultAsyncBuilder.Delay<Unit>(new CsvReportJob(options));

    public static FSharpAsync<Unit> saveXmlFileAsync(XmlOptions options)
      => DefaultAsyncBuilder.Delay<Unit>(new SaveXmlReportAction(options));

    /// <summary>
    /// Calls exactly one callback for each pair of outcomes. A cancelled compensation always
    /// becomes an error that wraps its exception, whatever the main result was. A failed
    /// compensation replaces a main success or cancellation and is aggregated with a main failure.
    /// The main result is reported unchanged only when the compensation succeeded.
    /// </summary>
    internal static void DispatchOutcome<TResult, TError, TCancel, TCompError, TCompCancel>(
      FSharpChoice<TResult, TError, TCancel> result,
      FSharpChoice<Unit, TCompError, TCompCancel> compensationResult,
      FSharpFunc<TResult, Unit> onSuccess,
      FSharpFunc<Exception, Unit> onError,
      FSharpFunc<TCancel, Unit> onCancel)
      where TError : Exception where TCompError : Exception where TCompCancel : Exception {
      switch (result) {
        case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
          switch (compensationResult) {
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed:
              // Both failures are kept. For example, a main IOException and a compensation
              // InvalidOperationException reach onError as one AggregateException holding them in
              // that order.
              onError.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
              return;
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled:
              onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
              return;
            default:
              // The compensation succeeded, so the original failure is passed on unwrapped.
              onError.Invoke(failed.Item);
              return;
          }
        case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
          switch (compensationResult) {
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed:
              onError.Invoke(compensationFailed.Item);
              return;
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled:
              onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
              return;
            default:
              // A main cancellation reaches onCancel only when the compensation itself completed
              // normally.
              onCancel.Invoke(cancelled.Item);
              return;
          }
        default:
          // Any result that is neither Choice2Of3 nor Choice3Of3 is treated as Choice1Of3 by a
          // direct cast.
          FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded = (FSharpChoice<TResult, TError, TCancel>.Choice1Of3)result;
          switch (compensationResult) {
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed:
              onError.Invoke(compensationFailed.Item);
              return;
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled:
              onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
              return;
            default:
              onSuccess.Invoke(succeeded.Item);
              return;
          }
      }
    }

    /// <summary>
    /// Starts the compensation without waiting for it. Each of its three continuation handlers
    /// receives the earlier result and the caller's callbacks, so the pair of outcomes can be
    /// dispatched whichever way the compensation ends.
    /// </summary>
    internal static void RunWithCompensation<TResult, TError, TCancel>(
      FSharpAsync<Unit> compensation,
      FSharpChoice<TResult, TError, TCancel> compResult,
      FSharpFunc<TResult, Unit> onSuccess,
      FSharpFunc<Exception, Unit> onError,
      FSharpFunc<TCancel, Unit> onCancel)
      where TError : Exception {
      // Passing null for the F# option token means None, so the default cancellation token
      // applies.
      FSharpAsync.StartWithContinuations<Unit>(
        compensation,
        new CompensationSuccessHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
        new CompensationErrorHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
        new CompensationCancelHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
        null);
    }

    /// <summary>
    /// The returned function takes the success, exception and cancellation continuations as one
    /// tuple, which is the shape FSharpAsync.FromContinuations accepts. The token ct is captured
    /// alongside both asyncs.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedComputation(
      FSharpAsync<Unit> computation,
      FSharpAsync<Unit> compensation,
      CancellationToken ct)
      => new CompensatedAsync(computation, compensation, ct);

    /// <summary>
    /// Applies the same outcome table as DispatchOutcome, case for case, including the wrapping of
    /// a cancelled compensation as an error.
    /// </summary>
    internal static void DispatchOutcomeChecked<TResult, TError, TCancel, TCompError, TCompCancel>(
      FSharpChoice<TResult, TError, TCancel> result,
      FSharpChoice<Unit, TCompError, TCompCancel> compensationResult,
      FSharpFunc<TResult, Unit> onSuccess,
      FSharpFunc<Exception, Unit> onError,
      FSharpFunc<TCancel, Unit> onCancel)
      where TError : Exception where TCompError : Exception where TCompCancel : Exception {
      switch (result) {
        case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
          switch (compensationResult) {
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed:
              onError.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
              return;
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled:
              onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
              return;
            default:
              onError.Invoke(failed.Item);
              return;
          }
        case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
          switch (compensationResult) {
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed:
              onError.Invoke(compensationFailed.Item);
              return;
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled:
              onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
              return;
            default:
              onCancel.Invoke(cancelled.Item);
              return;
          }
        default:
          FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded = (FSharpChoice<TResult, TError, TCancel>.Choice1Of3)result;
          switch (compensationResult) {
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed:
              onError.Invoke(compensationFailed.Item);
              return;
            case FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled:
              onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
              return;
            default:
              onSuccess.Invoke(succeeded.Item);
              return;
          }
      }
    }

    /// <summary>
    /// Starts the compensation exactly as RunWithCompensation does, with the same three handler
    /// types and the default token.
    /// </summary>
    internal static void RunWithCompensationHandlers<TResult, TError, TCancel>(
      FSharpAsync<Unit> compensation,
      FSharpChoice<TResult, TError, TCancel> compResult,
      FSharpFunc<TResult, Unit> onSuccess,
      FSharpFunc<Exception, Unit> onError,
      FSharpFunc<TCancel, Unit> onCancel)
      where TError : Exception {
      FSharpAsync.StartWithContinuations<Unit>(
        compensation,
        new CompensationSuccessHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
        new CompensationErrorHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
        new CompensationCancelHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
        null);
    }
  }
}
