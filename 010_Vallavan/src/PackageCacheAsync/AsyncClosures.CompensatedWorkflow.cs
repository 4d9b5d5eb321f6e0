/*
 * Runs an F# async computation together with a compensation async, reached whether the computation
 * succeeds, fails or is cancelled. CompensatedWorkflowDelay builds an async that reads the running
 * caller's cancellation token through CancellationTokenBind. That token goes to
 * CompensatedWorkflowForToken, which turns CompensationDispatch.CreateUnitCompensatedWorkflow's
 * result into an async with FromContinuations. UnitCompensatedWorkflow starts the computation
 * under that token with three continuation objects, each built from the same compensation and
 * outer continuations. The error and cancellation handlers tag their exception as a three-way
 * choice and pass it, with the compensation and the caller's continuations, to
 * CompensationDispatch.StartUnitCompensatedAsync.
 */
using System;
using System.Threading;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

using App.PackageCacheMessages;

using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace PackageCacheAsync;

internal static partial class AsyncClosures
{
    /// <summary>
    /// Runs the compensation when the guarded computation fails.
    /// </summary>
    internal sealed class CompensateOnErrorHandler : FSharpFunc<Exception, Unit>
    {
        /// <summary>
        /// Captured at construction. onNext, onError and onCancel are the outer workflow's
        /// continuations, passed through unchanged to the dispatch call together with the failure.
        /// </summary>
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CompensateOnErrorHandler(
                FSharpAsync<Unit> compensation,
                FSharpFunc<Unit, Unit> onNext,
                FSharpFunc<Exception, Unit> onError,
                FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            // The failure is wrapped as the second case of a three-way choice: the first is
            // success (Unit), the third is cancellation. This lets the dispatch tell it apart from
            // the other two outcomes.
            CompensationDispatch.StartUnitCompensatedAsync<Unit, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn),
                onNext, onError, onCancel);
            // F# unit is represented as null in .NET, so null is this function's unit result.
            return null;
        }
    }

    /// <summary>
    /// Runs the compensation when the guarded computation is cancelled.
    /// </summary>
    internal sealed class CompensateOnCancelHandler : FSharpFunc<OperationCanceledException, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CompensateOnCancelHandler(
                FSharpAsync<Unit> compensation,
                FSharpFunc<Unit, Unit> onNext,
                FSharpFunc<Exception, Unit> onError,
                FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            // Same path as the error handler, but the cancellation exception is tagged as the
            // third choice case.
            CompensationDispatch.StartUnitCompensatedAsync<Unit, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Starts the computation with continuations that run the
    /// compensation on success, failure and cancellation alike.
    /// </summary>
    internal sealed class UnitCompensatedWorkflow
        : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        /// <summary>
        /// The computation to guard, its compensation, and the token the computation is started
        /// under.
        /// </summary>
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal UnitCompensatedWorkflow(
                FSharpAsync<Unit> computation,
                FSharpAsync<Unit> compensation,
                CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(
                Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
        {
            // FromContinuations orders the triple as success, exception, cancellation, so the
            // items are read in that order.
            var onNext = continuations.Item1;
            var onError = continuations.Item2;
            var onCancel = continuations.Item3;

            // All three continuation objects share the same compensation and outer continuations.
            // Passing ct as Some runs the computation under the token read by the enclosing
            // workflow, not the default cancellation token.
            FSharpAsync.StartWithContinuations<Unit>(
                computation,
                new ChoiceCompensatingContinuation(compensation, onNext, onError, onCancel),
                new CompensateOnErrorHandler(compensation, onNext, onError, onCancel),
                new CompensateOnCancelHandler(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct));
            // Unit result, represented as null.
            return null;
        }
    }

    /// <summary>
    /// Builds the compensated workflow for the current cancellation token.
    /// </summary>
    internal sealed class CompensatedWorkflowForToken : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CompensatedWorkflowForToken(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken ct)
        {
            // FromContinuations calls the function from CreateUnitCompensatedWorkflow each time
            // the returned async is started, handing it the success, error and cancellation
            // continuations. Every run therefore starts the computation again with the token given
            // here.
            return FSharpAsync.FromContinuations<Unit>(
                CompensationDispatch.CreateUnitCompensatedWorkflow(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Binds the cancellation token computation to its continuation.
    /// </summary>
    internal sealed class CancellationTokenBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        internal CancellationTokenBind(
                FSharpAsync<CancellationToken> computation,
                FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind runs computation, the token read, in the activation ctxt. It then passes the
            // resulting token to binder and continues with the async that binder returns.
            return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed entry to the compensated workflow: reads the current
    /// cancellation token, then runs the computation and its compensation.
    /// </summary>
    internal sealed class CompensatedWorkflowDelay : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CompensatedWorkflowDelay(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// Takes unit as a delay body does, so no token is read until the returned async actually
        /// starts.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken yields the token of whatever runs this async. The
            // compensated workflow therefore inherits the caller's cancellation, not a token fixed
            // when the closure was built.
            return AsyncPrimitives.MakeAsync<Unit>(
                new CancellationTokenBind(
                    FSharpAsync.CancellationToken,
                    new CompensatedWorkflowForToken(computation, compensation)));
        }
    }

    /// <summary>
    /// Handles the outcome of a staged package commit.
    /// </summary>
    internal sealed partial class CommitResultHandler : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        /// <summary>
        /// State captured to handle the boolean outcome of a staged commit: the owning agent, the
        /// package accessor and the channel agent.
        /// </summary>
        public PackageCacheModuleAgent @this;
        public IFileAccessor packageAccessor;
        public Vallavan.Basis.Agent.ChannelAgent<PackageCacheModuleAgentMessage> agent;
    }
}
