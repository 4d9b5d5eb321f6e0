using System;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;

namespace App.NameResolution;

/// <summary>
/// Runs a computation, then a compensation whatever the outcome, and only then reports the
/// computation's outcome (see XliffDocumentSnapshot.DispatchCompensationOutcome for the rules).
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class CompensationContinuations
{
    /// <summary>The body for FSharpAsync.FromContinuations: starts the computation under ct.</summary>
    internal static FSharpFunc<Tuple<FSharpFunc<TempWorkspaceSymbolIndex, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> StartWithCompensation(
        FSharpAsync<TempWorkspaceSymbolIndex> computation, FSharpAsync<Unit> compensation, CancellationToken ct) =>
        new AsyncWorkspaceHelpers.RunWithCompensation(computation, compensation, ct);

    /// <summary>
    /// Starts the compensation with no token, so it still runs after a cancel, carrying the
    /// computation's outcome to Complete.
    /// </summary>
    internal static void CompensateThenContinue<TValue, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TValue, TError, TCancel> compResult,
        FSharpFunc<TValue, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception =>
        FSharpAsync.StartWithContinuations(compensation,
            new AsyncWorkspaceHelpers.ContinueOnSuccess<TValue, TError, TCancel>(compResult, onNext, onError, onCancel),
            new AsyncWorkspaceHelpers.ContinueOnError<TValue, TError, TCancel>(compResult, onNext, onError, onCancel),
            new AsyncWorkspaceHelpers.ContinueOnCancel<TValue, TError, TCancel>(compResult, onNext, onError, onCancel),
            FSharpOption<CancellationToken>.None);

    /// <summary>Reports the computation's outcome, or the compensation's failure, once.</summary>
    internal static void Complete<TValue, TError, TCancel, TCompError, TCompCancel>(FSharpChoice<TValue, TError, TCancel> compResult,
        FSharpChoice<Unit, TCompError, TCompCancel> compensationOutcome, FSharpFunc<TValue, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception where TCompError : Exception where TCompCancel : Exception =>
        Vallavan.Workspace.XliffDocumentSnapshot.DispatchCompensationOutcome(compResult, compensationOutcome, onNext, onError, onCancel);
}
