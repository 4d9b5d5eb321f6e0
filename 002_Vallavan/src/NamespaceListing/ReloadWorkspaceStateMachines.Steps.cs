/*
 * Answers a reload_workspace call by finding or starting a workspace reload and turning the
 * outcome into resumable code for the cancellable task. A request with a reload id looks that
 * reload up, and a request without one asks the provider to reload. The two early outcomes, an
 * unknown id and a refusal, return a finished result right away. Any reload that is found or
 * started goes to HeldReload together with the tool, context, token and progress token.
 */
using Analysis;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Tools;
using ReloadCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>,
    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>,
    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>;

namespace NamespaceListing;

internal static partial class ReloadWorkspaceStateMachines
{
    internal sealed partial class ReloadTaskPair
    {
        public Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
            Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,
            System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>, Unit> task1;
        public ReloadCode task2;
    }

    internal sealed partial class ReloadWorkspaceClosure
    {
        /// <summary>
        /// Joins the reload a reloadId names, or starts (or joins the queued) reload; an unknown id
        /// or a refusal answers at once, otherwise the call is held on the reload.
        /// </summary>
        public override ReloadCode Invoke(Unit unitVar)
        {
            // A missing request is treated as one with neither an id nor a reason, so a bare call
            // starts a reload.
            ReloadWorkspaceMcpData.Request req = request ?? new ReloadWorkspaceMcpData.Request(null, null);
            if (req.Reason != null)
                Tool.logger.Information("reload_workspace requested: {Reason}", req.Reason.Value);
            WorkspaceReload reload;
            if (req.ReloadId != null)
            {
                // An F# None option is null at runtime, so the null check below means that no such
                // reload exists.
                FSharpOption<WorkspaceReload> found = Tool.workspaceProvider.FindReload(req.ReloadId.Value);
                if (found == null)
                    return new ReloadCode(new ReturnValueState(ReloadResponseFactory.UnknownReloadResult(Tool, req.ReloadId.Value)).Invoke);
                reload = found.Value;
            }
            else
            {
                FSharpResult<WorkspaceReload, ReloadRefusal> started = Tool.workspaceProvider.Reload();
                // A refusal ends the call with a result built from the error value, and nothing is
                // held.
                if (started.IsError)
                    return new ReloadCode(new ReturnValueState(ReloadResponseFactory.RefusalResult(started.ErrorValue)).Invoke);
                reload = started.ResultValue;
            }
            return new global::Telemetry.ReloadWorkflows.HeldReload(Tool, ctx, ct, req, progressToken, reload).Run();
        }
    }
}
