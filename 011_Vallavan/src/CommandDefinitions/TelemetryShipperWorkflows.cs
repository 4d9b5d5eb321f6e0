/*
 * Runs the CLI's background telemetry loop as a chain of asynchronous workflows built from small
 * function objects, and later shuts it down. CollectionWorkflow waits for the first-collection
 * delay and then hands off to CollectionLoop. While the collector is not disabled by the server,
 * that loop runs CollectOnceWorkflow: one collection attempt whose exceptions are discarded,
 * followed by a sleep of the service-requested or default interval. The static constructor writes
 * the timing values onto CliTelemetryShipper and raises its Revision after each one, and every
 * workflow that reads a timing value first checks Revision through EnsureInitialized.
 * ShutdownStateMachine awaits the collector's shutdown, then disposes the collector and the
 * shipper's cancellation source.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.PrismCmd;
using Vallavan.Services.FeatureTelemetry;
using AsyncBuilder = Microsoft.FSharp.Control.FSharpAsyncBuilder;

namespace CommandDefinitions
{
    /// <summary>
    /// Timing defaults and async workflows that drive telemetry collection and shipping
    /// for the Prism CLI process.
    /// </summary>
    internal static class TelemetryShipperWorkflows
    {
        internal static readonly string UserConfigPath;
        internal static int initFlag;

        static TelemetryShipperWorkflows()
        {
            UserConfigPath = Path.Join(PrismEnv.LocalApplicationDataMirrorPath, "user.config");
            #region Timing Coordination
            // Time between the start of the CLI process and the first collection of data.
            CliTelemetryShipper.firstCollectionDelay = TimeSpan.FromSeconds(60);
            // Revision records how far the timing setup has got: 2 once firstCollectionDelay is
            // set, then 3, 4 and 5 after each following field. Because the write is volatile, a
            // thread that reads Revision with Volatile.Read and sees the new number also sees the
            // field written before it.
            Volatile.Write(ref CliTelemetryShipper.Revision, 2);

            // Time between the end of one collection iteration and the start of the next.
            // Note that this is subject to the value requested by the service, if any. If
            // collection is disabled by the service, another iteration will never be started.
            CliTelemetryShipper.collectionInterval = TimeSpan.FromMinutes(3);
            Volatile.Write(ref CliTelemetryShipper.Revision, 3);

            // Time that the shipper will allow to collect one instance of telemetry data. If
            // that iteration doesn't complete by this time, it will be cancelled. This shouldn't
            // ever occur unless there's a severe networking problem or connectivity to the
            // service has failed, but it's here so that memory or file handles don't
            // run out if the service has problems with connections.
            CliTelemetryShipper.collectionTimeout = TimeSpan.FromSeconds(60);
            Volatile.Write(ref CliTelemetryShipper.Revision, 4);

            // Time that the shipper will allow for telemetry collection to complete after
            // shutdown is requested.
            CliTelemetryShipper.shutdownTimeout = TimeSpan.FromSeconds(10);
            Volatile.Write(ref CliTelemetryShipper.Revision, 5);
            #endregion
        }

        /// <summary>
        /// Guards reads of the timing fields. Each caller passes the Revision at which the field it
        /// needs was written; for example, CollectWithTimeout passes 4 because collectionTimeout is
        /// set just before Revision becomes 4. If static setup has not reached that point,
        /// FailStaticInit raises an error instead of letting the caller read an unset TimeSpan.
        /// </summary>
        static void EnsureInitialized(int revision)
        {
            if (Volatile.Read(ref CliTelemetryShipper.Revision) < revision)
            {
                LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            }
        }

        /// <summary>
        /// Keeps collecting until the service disables collection.
        /// </summary>
        internal sealed class CollectionLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FeatureTelemetryCollector collector;

            internal CollectionLoop(FeatureTelemetryCollector collector)
            {
                this.collector = collector;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                AsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                // While checks IsCollectionEnabled before every pass, including the first, so a
                // collector already disabled by the server runs no collection at all. Delay makes
                // each pass call CollectOnceWorkflow again, building a fresh iteration each time.
                return builder.While(new IsCollectionEnabled(collector), builder.Delay(new CollectOnceWorkflow(collector)));
            }
        }

        /// <summary>
        /// Sequencing step: runs computation, then passes its unit result to binder and continues
        /// with the async that binder returns. The workflows below use it to chain two steps.
        /// </summary>
        internal sealed class BindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;
            public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

            internal BindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Waits for the initial delay, then runs the collection loop.
        /// </summary>
        internal sealed class CollectionWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FeatureTelemetryCollector collector;

            internal CollectionWorkflow(FeatureTelemetryCollector collector)
            {
                this.collector = collector;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                // Needs Revision 2, the point at which firstCollectionDelay has been written.
                EnsureInitialized(2);
                FSharpAsync<Unit> initialDelay = FSharpAsync.Sleep(CliTelemetryShipper.firstCollectionDelay);
                // With the defaults, the loop starts only when the 60-second sleep completes, so
                // the first collection begins about a minute after this workflow starts.
                return AsyncPrimitives.MakeAsync<Unit>(new BindContinuation(initialDelay, new CollectionLoop(collector)));
            }
        }

        internal sealed class IsCollectionEnabled : FSharpFunc<Unit, bool>
        {
            public FeatureTelemetryCollector collector;

            internal IsCollectionEnabled(FeatureTelemetryCollector collector)
            {
                this.collector = collector;
            }

            public override bool Invoke(Unit unit)
            {
                // Read afresh on each loop check, so if the collector becomes disabled during an
                // iteration, the loop ends before the next one.
                return !collector.IsDisabledByServer;
            }
        }

        /// <summary>
        /// Ignores any exception raised by a collection iteration.
        /// </summary>
        internal sealed class SwallowExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            /// <summary>
            /// A single shared instance is enough because the handler holds no state.
            /// </summary>
            internal static readonly SwallowExceptionHandler ExceptionHandlerInstance = new SwallowExceptionHandler();

            internal SwallowExceptionHandler()
            {
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception exception)
            {
                // Returns Some with an empty workflow for every exception. The failure therefore
                // counts as handled, and the iteration goes on to its sleep; nothing is logged or
                // rethrown here.
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Runs computation so that any exception it raises goes to SwallowExceptionHandler.
        /// </summary>
        internal sealed class TryWithHandler : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;

            internal TryWithHandler(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, SwallowExceptionHandler.ExceptionHandlerInstance);
            }
        }

        /// <summary>
        /// Binder that ignores its unit argument and returns the prebuilt computation; it continues
        /// with the sleep step after collection.
        /// </summary>
        internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation;

            internal ReturnComputation(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                return computation;
            }
        }

        /// <summary>
        /// One iteration: collect (ignoring failures), then sleep until the next iteration.
        /// </summary>
        internal sealed class CollectOnceWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FeatureTelemetryCollector collector;

            internal CollectOnceWorkflow(FeatureTelemetryCollector collector)
            {
                this.collector = collector;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                AsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                // Only the collection step sits inside the try-with. The sleep step is outside it,
                // so an error while choosing the interval or sleeping is not swallowed and
                // propagates out of the loop.
                FSharpAsync<Unit> collect = AsyncPrimitives.MakeAsync<Unit>(new TryWithHandler(builder.Delay(new CollectWithTimeout(collector))));
                FSharpAsync<Unit> sleep = builder.Delay(new SleepIntervalWorkflow(collector));
                // Order within one iteration is collect, then sleep. With the defaults and no
                // service interval, the loop runs collect, a 3-minute sleep, the enabled check,
                // collect again, and so on.
                return AsyncPrimitives.MakeAsync<Unit>(new BindContinuation(collect, new ReturnComputation(sleep)));
            }
        }

        internal sealed class CompletedActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            internal static readonly CompletedActivation SuccessActivationInstance = new CompletedActivation();

            internal CompletedActivation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Completes the activation successfully with the unit value, which is null.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        /// <summary>
        /// Binder that discards its argument and yields an already-completed workflow, ending a
        /// chain after its first step.
        /// </summary>
        internal sealed class CompletedComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            internal static readonly CompletedComputation CompletedComputationInstance = new CompletedComputation();

            internal CompletedComputation()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                return AsyncPrimitives.MakeAsync<Unit>(CompletedActivation.SuccessActivationInstance);
            }
        }

        internal sealed class CollectWithTimeout : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FeatureTelemetryCollector collector;

            internal CollectWithTimeout(FeatureTelemetryCollector collector)
            {
                this.collector = collector;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                // Needs Revision 4, reached once collectionTimeout has been written.
                EnsureInitialized(4);
                // CollectAsync receives the timeout and its result is discarded through Ignore;
                // what happens when the timeout passes is decided inside the collector.
                FSharpAsync<Unit> collect = FSharpAsync.Ignore(collector.CollectAsync(CliTelemetryShipper.collectionTimeout));
                return AsyncPrimitives.MakeAsync<Unit>(new BindContinuation(collect, CompletedComputation.CompletedComputationInstance));
            }
        }

        /// <summary>
        /// Sleeps for the interval requested by the service, or the default interval.
        /// </summary>
        internal sealed class SleepIntervalWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FeatureTelemetryCollector collector;

            internal SleepIntervalWorkflow(FeatureTelemetryCollector collector)
            {
                this.collector = collector;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                // A null option means the service requested no interval. Example: None gives the
                // default 3-minute sleep, while Some of 10 minutes gives a 10-minute sleep.
                FSharpOption<TimeSpan> requested = collector.ServiceRequestedCollectionInterval;
                // Needs Revision 3, reached once collectionInterval has been written; the check
                // runs before the default can be read.
                EnsureInitialized(3);
                TimeSpan interval = requested == null ? CliTelemetryShipper.collectionInterval : requested.Value;
                FSharpAsync<Unit> sleep = FSharpAsync.Sleep(interval);
                return AsyncPrimitives.MakeAsync<Unit>(new BindContinuation(sleep, CompletedComputation.CompletedComputationInstance));
            }
        }

        /// <summary>
        /// Shuts the collector down within the shutdown timeout, then releases the
        /// collector and the cancellation source.
        /// </summary>
        internal struct ShutdownStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
        {
            public TaskStateMachineData<Unit> Data;
            /// <summary>
            /// Zero on first entry; 1 means MoveNext is resuming after the shutdown task finished.
            /// </summary>
            public int ResumptionPoint;
            public CliTelemetryShipper shipper;
            public TaskAwaiter<Unit> awaiter;

            public void MoveNext()
            {
                try
                {
                    // On resumption this block is skipped, and execution continues at GetResult
                    // with the stored awaiter.
                    if (ResumptionPoint != 1)
                    {
                        // Needs Revision 5, reached once shutdownTimeout has been written.
                        EnsureInitialized(5);
                        FSharpAsync<Unit> shutdown = shipper.collector.ShutdownAsync(CliTelemetryShipper.shutdownTimeout);
                        // Started with null options and a null cancellation token, so the
                        // shipper's own cancellation source is not passed to the shutdown.
                        Task<Unit> task = FSharpAsync.StartAsTask(shutdown, null, null);
                        awaiter = task.GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            // If the task is still running, record resumption point 1 and register
                            // this struct as the continuation. MoveNext returns now and is called
                            // again when the task finishes.
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }

                    // GetResult rethrows a shutdown failure, which the catch hands to the builder;
                    // in that case the two Dispose calls are not reached.
                    awaiter.GetResult();
                    ((IDisposable)shipper.collector).Dispose();
                    // The cancellation source is disposed after the collector, as the last cleanup
                    // step.
                    shipper.cancellation.Dispose();
                    // Clearing the awaiter drops the reference to the finished task before the
                    // result is published.
                    awaiter = default(TaskAwaiter<Unit>);
                    Data.MethodBuilder.SetResult(Data.Result);
                }
                catch (Exception exception)
                {
                    // Any exception from starting, awaiting or disposing faults the returned task
                    // instead of escaping MoveNext.
                    Data.MethodBuilder.SetException(exception);
                }
            }

            public void SetStateMachine(IAsyncStateMachine state)
            {
                // Part of the IAsyncStateMachine contract: it forwards the boxed copy of this
                // struct to the builder.
                Data.MethodBuilder.SetStateMachine(state);
            }

            int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => ResumptionPoint;

            TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
            {
                get => Data;
                set => Data = value;
            }
        }
    }
}
