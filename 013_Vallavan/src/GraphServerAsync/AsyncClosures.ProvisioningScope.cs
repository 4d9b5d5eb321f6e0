/*
 * Runs the provisioning part of a start while holding the cancellation registration open. It
 * resets the server's counters, marks the server Provisioning, and translates the workspace into
 * one procedural model through a pool of writers. It then publishes the index, the detail level
 * and the built graph, and only after that marks the server Active and answers.
 */
using System;
using System.Threading;
using Microsoft.Extensions.ObjectPool;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Graph.Procedural;

namespace GraphServerAsync
{
    static partial class AsyncClosures
    {
        internal sealed partial class ProvisioningScope
        {
            /// <summary>
            /// Holds the cancellation registration while the workspace is translated into the
            /// procedural model; the finished graph is stored and the status set Active before the
            /// caller is answered. Counters restart, so counts never add onto an earlier start.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(IDisposable registration)
            {
                var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                // Using disposes the registration when the body ends, whether it succeeds or
                // fails.
                return builder.Using(registration, FuncConvert.FromFunc<IDisposable, FSharpAsync<Unit>>(_ =>
                    builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc<CancellationToken, FSharpAsync<Unit>>(cancellationToken =>
                    {
                        var server = this.@this;
                        // The counters go to zero before any writer can add to them, and
                        // Interlocked makes each reset atomic with respect to other threads.
                        Interlocked.Exchange(ref server.counter.nodeCount, 0);
                        Interlocked.Exchange(ref server.counter.edgeCount, 0);
                        server.status.Set(CodeGraphStatus.Provisioning, null, null);
                        // Ids start at 0 so that they index the model's node array.
                        var model = new ProceduralModelBuilder(new NodeIdGenerator(FSharpOption<int>.Some(-1)));
                        // Every pooled writer shares the same model, counter and logger, so
                        // parallel translation adds to one model and one set of counts.
                        var pool = new DefaultObjectPool<ICodeGraphWriter>(new ProceduralGraphWriterPoolPolicy(model,
                            FSharpOption<CodeGraphCounter>.Some(server.counter), FSharpOption<Serilog.ILogger>.Some(server.options.logger)));
                        // Full detail turns on all three detailing options; otherwise only the
                        // second one is on.
                        var full = this.graphDetail.IsFull;
                        // The filter accepts every object. Parallelism is 2 × processors − 1, but
                        // at least 1, so 4 processors give 7 and 1 processor gives 1. Progress is
                        // wrapped as Provisioning1 and dropped when progress is null, and the
                        // ambient token cancels the translation.
                        var translator = new WorkspaceCodeGraphTranslator(new WorkspaceCodeGraphTranslatorOptions(
                            full ? new GraphDetailingOptions(true, true, true) : new GraphDetailingOptions(false, true, false),
                            server.options.symbolIndex, FuncConvert.FromFunc<Vallavan.Workspace.QualifiedObjectReference, bool>(_ => true), pool, 2,
                            (uint)Math.Max(1, 2 * Environment.ProcessorCount - 1),
                            new Progress<WorkspaceCodeGraphTranslatorProgress>(x => this.progress?.Report(CodeGraphStartProgressInfo.NewProvisioning1(x))),
                            WorkspaceCodeGraphTranslatorOptions.DefaultExceptionHandler, server.options.logger, cancellationToken));
                        // AwaitTask makes the translation's task part of this async, so a failure
                        // or cancellation there skips everything below.
                        return builder.Bind(FSharpAsync.AwaitTask(translator.Translate()), FuncConvert.FromFunc<WorkspaceCodeGraphIndex, FSharpAsync<Unit>>(index =>
                        {
                            // The index is stored before the graph is built, while the status is
                            // still Provisioning.
                            server.codeGraphIndex = FSharpOption<WorkspaceCodeGraphIndex>.Some(index);
                            // Flows into the built-in Database.Commit node are the model's commits.
                            if (index.BuiltInFunctionIndex.TryGetValue(new Vallavan.Syntax.TypeId("Database"), out var database) && database.TryGetValue("Commit", out var commit))
                                model.commitNode = FSharpOption<int>.Some(commit);
                            server.detail = this.graphDetail;
                            // The commit node, when found, was set on the model before this
                            // ToModel call, so the built graph carries it. The declaration indices
                            // come from the same index.
                            server.proceduralGraph = FSharpOption<ProceduralGraph>.Some(new ProceduralGraph(model.ToModel(), index.DeclarationIndices));
                            // Active is set before the reply, so a caller answered with Ok finds
                            // the graph in place.
                            server.status.Set(CodeGraphStatus.Active, null, null);
                            this.reply.Ok(null);
                            return builder.Zero();
                        }));
                    }))));
            }
        }
    }
}
