/*
 * Builds, as a chain of F# async closures, the two workflows a package cache agent runs for a
 * request. The start chain adopts the packages found in the cache, prunes empty lock shard
 * directories under the cache root, and then marks the agent Started. The rescan chain drops
 * vanished packages, then adopts new ones, and logs both counts. Each closure holds the agent and
 * the caller's reply, and when it runs it creates the next closure, passing each int result
 * forward through Bind. Both chains run under TryWith, so a failure reaches the caller through
 * reply.Fail instead of escaping the workflow.
 */
using System;

namespace PackageCacheAsync
{
    internal static partial class PackageCacheAgentClosures
    {
        /// <summary>
        /// Error handler for the rescan chain, handed to TryWith by RescanActivation; an exception
        /// from the drop, adopt or report step ends up here.
        /// </summary>
        [System.Serializable]
        internal sealed class RescanFailureHandler : Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>
        {
            /// <summary>
            /// Agent whose logger, options and descriptor the handler reads when reporting the
            /// failure.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            /// <summary>
            /// Reply of the caller that requested the rescan; the handler completes it with Fail so
            /// that caller sees the exception.
            /// </summary>
            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
            /// <summary>
            /// Tracing span of the request; its type allows null, and it is passed to
            /// RecordException unchanged.
            /// </summary>
            public System.Diagnostics.Activity? handleSpan;

            /// <summary>
            /// Returning Some tells TryWith the exception is handled, so the workflow finishes with
            /// unit instead of rethrowing; returning None would let the exception propagate out of
            /// the agent's handling.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(Exception ex)
            {
                // The exception is attached to the span before the log entry is written and before
                // the reply is failed.
                Vallavan.Basis.Typex_OTel.RecordException(handleSpan, ex);

                Vallavan.Basis.Typex_ILogger.ErrorSafely(this.@this.options.logger, ex, "{agent:l} failed rescanning the package cache.", new object[] { this.@this.agentDescriptor });
                
                // Failing the reply releases a waiting caller even though the workflow itself then
                // completes normally.
                reply.Fail(ex);

                return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Activation that runs the delayed drop-then-adopt chain under TryWith with
        /// RescanFailureHandler.
        /// </summary>
        [System.Serializable]
        internal sealed class RescanActivation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            /// <summary>
            /// Reply passed on to the failure handler; the success path completes it in
            /// ReportRescanResult.
            /// </summary>
            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
            public System.Diagnostics.Activity? handleSpan;

            /// <summary>
            /// Delayed async from HandleSpanBody; because it is delayed, an exception thrown while
            /// DropVanishedPackagesStep builds its first async is also inside the TryWith.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            /// <summary>
            /// Each run builds a new failure handler that carries the same agent, reply and span.
            /// </summary>
            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Microsoft.FSharp.Core.Unit>(
                    ctxt,
                    computation,
                    new RescanFailureHandler { @this = this.@this, reply = reply, handleSpan = handleSpan }
                );
            }
        }

        [System.Serializable]
        internal sealed partial class HandleSpanBody : Microsoft.FSharp.Core.FSharpFunc<System.Diagnostics.Activity?, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Agent the rescan acts on; every closure in the chain is given this same reference.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            /// <summary>
            /// Reply for the rescan request, carried down to ReportRescanResult or the failure
            /// handler.
            /// </summary>
            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;

            /// <summary>
            /// Nothing runs here: the method returns Delay(DropVanishedPackagesStep) wrapped in
            /// RescanActivation, and the rescan starts only when the returned async is started.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Diagnostics.Activity? handleSpan)
            {
                var computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(
                    new DropVanishedPackagesStep { @this = this.@this, reply = reply }
                );
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
                    new RescanActivation { @this = this.@this, reply = reply, handleSpan = handleSpan, computation = computation }
                );
            }
        }

        /// <summary>
        /// Second rescan step. It gets the dropped count from BindAdoptScan and only then asks for
        /// the adoption async, so dropping always finishes before adopting starts.
        /// </summary>
        [System.Serializable]
        internal sealed class AdoptScanResults : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;

            /// <summary>
            /// droppedCount is only carried forward. For example, 2 dropped followed by 5 adopted
            /// ends as "5 package(s) adopted, 2 dropped" in ReportRescanResult.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(int droppedCount)
            {
                // Asking for the adoption async happens inside the continuation, so it is still
                // covered by RescanActivation's TryWith.
                var computation = this.@this.adoptScanResultsAsync();
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
                    new BindDroppedCount { @this = this.@this, reply = reply, droppedCount = droppedCount, computation = computation }
                );
            }
        }

        /// <summary>
        /// Final rescan step: logs the adopted and dropped counts, then completes the reply with
        /// Ok.
        /// </summary>
        [System.Serializable]
        internal sealed class ReportRescanResult : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
            /// <summary>
            /// Count returned by dropVanishedPackagesAsync, passed here through AdoptScanResults
            /// and BindDroppedCount.
            /// </summary>
            public int droppedCount;

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(int adoptedCount)
            {
                // Logging comes before reply.Ok, so if logging throws, RescanFailureHandler fails
                // the reply instead.
                this.@this.options.logger.Information<string, int, int>("{agent:l} rescanned the package cache: {adopted} package(s) adopted, {dropped} dropped.", this.@this.agentDescriptor, adoptedCount, droppedCount);
                // F# unit is represented by null here, hence the cast.
                reply.Ok((Microsoft.FSharp.Core.Unit)null);
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Binds the adoption async to ReportRescanResult and keeps droppedCount until the adopted
        /// count arrives.
        /// </summary>
        [System.Serializable]
        internal sealed class BindDroppedCount : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
            public int droppedCount;

            /// <summary>
            /// Adoption async from adoptScanResultsAsync; its int result is the number of packages
            /// adopted.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<int> computation;

            /// <summary>
            /// Bind on the same activation context keeps this step inside the TryWith that
            /// RescanActivation set up.
            /// </summary>
            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, int>(
                    ctxt,
                    computation,
                    new ReportRescanResult { @this = this.@this, reply = reply, droppedCount = droppedCount }
                );
            }
        }

        /// <summary>
        /// Binds the drop async to AdoptScanResults, so adoption waits for the drop result.
        /// </summary>
        [System.Serializable]
        internal sealed class BindAdoptScan : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;

            /// <summary>
            /// Async from dropVanishedPackagesAsync; its int result is the number of packages
            /// dropped.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<int> computation;

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, int>(
                    ctxt,
                    computation,
                    new AdoptScanResults { @this = this.@this, reply = reply }
                );
            }
        }

        /// <summary>
        /// First rescan step, the body that HandleSpanBody delays: it gets the drop async from the
        /// agent and chains adoption after it.
        /// </summary>
        [System.Serializable]
        internal sealed class DropVanishedPackagesStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;

            /// <summary>
            /// Runs when the delayed async is started, not when HandleSpanBody builds it.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                var computation = this.@this.dropVanishedPackagesAsync();
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
                    new BindAdoptScan { @this = this.@this, reply = reply, computation = computation }
                );
            }
        }

        /// <summary>
        /// Entry of the start chain: it opens a debug span named HandleMessage.Start and runs the
        /// rest of the handling inside it.
        /// </summary>
        [System.Serializable]
        internal sealed class HandleMessageStart : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // The span is typed Activity? and may be absent; later steps pass it on without
                // checking.
                var handleSpan = Vallavan.Workspace.PackageCacheAgent.trace.Debug("HandleMessage.Start");
                // Using ties the span to ProcessMessageBody's async, so the span is disposed once
                // that async finishes, on success or after the failure handler has run.
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<System.Diagnostics.Activity?, Microsoft.FSharp.Core.Unit>(
                    handleSpan,
                    new ProcessMessageBody { @this = this.@this, reply = reply }
                );
            }
        }

        /// <summary>
        /// Error handler for the start chain; it differs from RescanFailureHandler only in its log
        /// message.
        /// </summary>
        [System.Serializable]
        internal sealed class ProcessingFailureHandler : Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            /// <summary>
            /// Reply for the start request; it is failed here when scanning or pruning throws, and
            /// in that case MarkStarted never runs, so the state is not set to Started.
            /// </summary>
            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
            public System.Diagnostics.Activity? handleSpan;

            /// <summary>
            /// Some(Zero) marks the exception as handled, so the start workflow ends normally and
            /// the caller learns of the failure only through reply.Fail.
            /// </summary>
            public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(Exception ex)
            {
                Vallavan.Basis.Typex_OTel.RecordException(handleSpan, ex);

                Vallavan.Basis.Typex_ILogger.ErrorSafely(this.@this.options.logger, ex, "{agent:l} failed processing.", new object[] { this.@this.agentDescriptor });
                
                reply.Fail(ex);

                return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Runs the delayed scan-and-start chain under TryWith with ProcessingFailureHandler.
        /// </summary>
        [System.Serializable]
        internal sealed class ProcessingTryWith : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
            public System.Diagnostics.Activity? handleSpan;

            /// <summary>
            /// Delayed ScanForPackages chain built by ProcessMessageBody.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Microsoft.FSharp.Core.Unit>(
                    ctxt,
                    computation,
                    new ProcessingFailureHandler { @this = this.@this, reply = reply, handleSpan = handleSpan }
                );
            }
        }

        /// <summary>
        /// Body that Using calls with the span; it wraps the start chain in its error guard.
        /// </summary>
        [System.Serializable]
        internal sealed class ProcessMessageBody : Microsoft.FSharp.Core.FSharpFunc<System.Diagnostics.Activity?, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;

            /// <summary>
            /// The handler runs inside this body, so it records the exception on the span before
            /// Using disposes the span.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Diagnostics.Activity? handleSpan)
            {
                var computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(
                    new ScanForPackages { @this = this.@this, reply = reply }
                );
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
                    new ProcessingTryWith { @this = this.@this, reply = reply, handleSpan = handleSpan, computation = computation }
                );
            }
        }

        /// <summary>
        /// First start step: logs the scan, gets the adoption async from the agent, and binds its
        /// package count to PruneEmptyShards.
        /// </summary>
        [System.Serializable]
        internal sealed class ScanForPackages : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;

            /// <summary>
            /// Runs when the delayed async is started inside the TryWith, so a throw from
            /// adoptScanResultsAsync itself is also handled by ProcessingFailureHandler.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                this.@this.options.logger.Information<string>("{agent:l} scanning for packages", this.@this.agentDescriptor);

                // Scan
                var computation1 = this.@this.adoptScanResultsAsync();

                // After scan, remove any per-package lock shard directories left empty by that scan, then complete the original reply.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
                    new BindScanResults { @this = this.@this, reply = reply, computation = computation1 }
                );
            }
        }

        /// <summary>
        /// Second start step. It gets the adopted package count, prunes shards synchronously under
        /// the cache root, and then runs MarkStarted.
        /// </summary>
        [System.Serializable]
        internal sealed class PruneEmptyShards : Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;

            /// <summary>
            /// packageCount comes from adoptScanResultsAsync and is passed unchanged to MarkStarted
            /// for its log line.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(int packageCount)
            {
                // Now is started: prune now-empty slice directories, then log how many are in the cache (after prune).
                var pruned = Vallavan.Workspace.PackageCacheLocks.pruneEmptyShards(this.@this.options.cacheRoot);
                // When pruned is 0, no message is logged.
                if (pruned > 0)
                {
                    this.@this.options.logger.Information<string, int>("{agent:l} removed {count} empty lock shard directory(ies).", this.@this.agentDescriptor, pruned);
                }
                // Zero is an empty first step: SequenceStep2 binds it and then runs part2, so the
                // net effect is running MarkStarted.
                var cleanupComputation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

                var startedComputation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(
                    new MarkStarted { @this = this.@this, reply = reply, packageCount = packageCount }
                );
                // The continuation ignores its unit argument and returns the delayed MarkStarted
                // async.
                var part2 = new ConstantContinuation(startedComputation);
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
                    new SequenceStep2(cleanupComputation, part2)
                );
            }
        }

        /// <summary>
        /// Binds the adoption async to PruneEmptyShards, so pruning starts only after the scan has
        /// produced its count.
        /// </summary>
        [System.Serializable]
        internal sealed class BindScanResults : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<int> computation;

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, int>(
                    ctxt,
                    computation,
                    new PruneEmptyShards { @this = this.@this, reply = reply }
                );
            }
        }

        /// <summary>
        /// Continuation that ignores its unit input and returns the same stored async on every
        /// call; it serves as the second half of SequenceStep2.
        /// </summary>
        [System.Serializable]
        internal sealed class ConstantContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Async handed back by Invoke, unchanged.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ConstantContinuation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Runs two unit asyncs in order: first computation1, then the async that part2 returns.
        /// </summary>
        [System.Serializable]
        internal sealed class SequenceStep2 : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

            /// <summary>
            /// Called with unit once computation1 completes; its result decides what runs next.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal SequenceStep2(
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1,
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2
            )
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Binding on the caller's ctxt keeps both halves within the enclosing TryWith and
                // Using.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Last start step: switches the agent to Started, logs the package count and replies Ok.
        /// </summary>
        [System.Serializable]
        internal sealed class MarkStarted : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheAgent @this;

            public Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply;
            /// <summary>
            /// Package count from the adoption scan; it is used only in the log line.
            /// </summary>
            public int packageCount;

            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // The state is written before logging and replying, so a caller that receives Ok
                // finds the agent already Started. This runs only after the scan and the prune
                // have succeeded.
                this.@this.state = Vallavan.Workspace.PackageCacheAgentState.Started;
                this.@this.options.logger.Information<string, int>("{agent:l} found {count} packages and is now started", this.@this.agentDescriptor, packageCount);
                // Unit is null in this form, hence the cast.
                reply.Ok((Microsoft.FSharp.Core.Unit)null);
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [System.Serializable]
        internal sealed partial class HandleMessageFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Agent that handles the captured message.
            /// </summary>
            public Vallavan.Workspace.PackageCacheAgent @this;

            /// <summary>
            /// Message value captured together with the agent in this closure.
            /// </summary>
            public Vallavan.Workspace.PackageCacheAgentMessage msg;
        }
    }
}
