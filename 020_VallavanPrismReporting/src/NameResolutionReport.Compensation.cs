using System;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
    /// <summary>The compensation completed: the core result goes on as it ended.</summary>
    [Serializable]
    internal sealed class ChoiceSuccessHandler<TCore, TCompensation, TCommand> : FSharpFunc<Unit, Unit> where TCompensation : Exception
    {
        public FSharpChoice<TCore, TCompensation, TCommand> compResult;
        public FSharpFunc<TCore, Unit> k;
        public FSharpFunc<Exception, Unit> n;
        public FSharpFunc<TCommand, Unit> c;

        internal ChoiceSuccessHandler(FSharpChoice<TCore, TCompensation, TCommand> compResult, FSharpFunc<TCore, Unit> k, FSharpFunc<Exception, Unit> n, FSharpFunc<TCommand, Unit> c)
        {
            this.compResult = compResult;
            this.k = k;
            this.n = n;
            this.c = c;
        }

        public override Unit Invoke(Unit unitVar)
        {
            RouteCompensatedOutcome(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(null), k, n, c);
            return null;
        }
    }

    /// <summary>The compensation failed: its error is routed with the core result.</summary>
    [Serializable]
    internal sealed class ChoiceErrorHandler<TCore, TCompensation, TCommand> : FSharpFunc<Exception, Unit> where TCompensation : Exception
    {
        public FSharpChoice<TCore, TCompensation, TCommand> compResult;
        public FSharpFunc<TCore, Unit> k;
        public FSharpFunc<Exception, Unit> n;
        public FSharpFunc<TCommand, Unit> c;

        internal ChoiceErrorHandler(FSharpChoice<TCore, TCompensation, TCommand> compResult, FSharpFunc<TCore, Unit> k, FSharpFunc<Exception, Unit> n, FSharpFunc<TCommand, Unit> c)
        {
            this.compResult = compResult;
            this.k = k;
            this.n = n;
            this.c = c;
        }

        public override Unit Invoke(Exception error)
        {
            RouteCompensatedOutcome(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(error), k, n, c);
            return null;
        }
    }

    /// <summary>The compensation was cancelled: routed as an unexpected cancellation.</summary>
    [Serializable]
    internal sealed class CancelledContinuation<TCore, TCompensation, TCommand> : FSharpFunc<OperationCanceledException, Unit> where TCompensation : Exception
    {
        public FSharpChoice<TCore, TCompensation, TCommand> compResult;
        public FSharpFunc<TCore, Unit> k;
        public FSharpFunc<Exception, Unit> n;
        public FSharpFunc<TCommand, Unit> c;

        internal CancelledContinuation(FSharpChoice<TCore, TCompensation, TCommand> compResult, FSharpFunc<TCore, Unit> k, FSharpFunc<Exception, Unit> n, FSharpFunc<TCommand, Unit> c)
        {
            this.compResult = compResult;
            this.k = k;
            this.n = n;
            this.c = c;
        }

        public override Unit Invoke(OperationCanceledException cancellation)
        {
            RouteCompensatedOutcome(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(cancellation), k, n, c);
            return null;
        }
    }

    /// <summary>
    /// Runs the computation under ct, keeps how it ended (result, error or cancellation), then runs
    /// the compensation and hands both outcomes on to the caller's continuations.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedComputation : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal CompensatedComputation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
        {
            (FSharpFunc<Unit, Unit> k, FSharpFunc<Exception, Unit> n, FSharpFunc<OperationCanceledException, Unit> c) = continuations;
            FSharpAsync<Unit> compensation = this.compensation;
            void Then(FSharpChoice<Unit, Exception, OperationCanceledException> result) =>
                RunWithCompensation(compensation, result, k, n, c);
            FSharpAsync.StartWithContinuations(computation,
                FuncConvert.FromAction<Unit>(_ => Then(FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(null))),
                FuncConvert.FromAction<Exception>(e => Then(FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(e))),
                FuncConvert.FromAction<OperationCanceledException>(e => Then(FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(e))),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }
}
