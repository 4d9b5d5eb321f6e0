/*
 * Runs goto-prism-path as a resumable state machine: it parses the workspace, connects to the
 * desktop program, sends a navigate request and maps the reply to an exit code. ResumptionPoint
 * records which await the machine is suspended at, so each MoveNext call skips the blocks already
 * done. Values that must survive a suspension, such as workspaceUri, prism and the awaiters, live
 * in the struct's fields.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Interface.Models.Rpc;
using Vallavan.Remoting.Services;

namespace Vallavan.PrismCmd;

public static partial class Developer
{
    internal partial struct GotoPrismPathStateMachine
    {
        /// <summary>
        /// Sends the path to the desktop program (started when it is not running) for the workspace. As in
        /// the other developer commands, an unparsable workspace or no connection gives
        /// GenericError, and so does any answer but Ok.
        /// </summary>
        public void MoveNext()
        {
            try
            {
                // Point 0 is the first call; points 1 and 2 resume after the connect await and the
                // navigate await.
                if (ResumptionPoint == 0)
                {
                    FSharpOption<Uri> parsed = Common.tryParseWorkspace(workspace);
                    if (parsed is null)
                    {
                        Data.MethodBuilder.SetResult((int)PrismCmdExit.GenericError);
                        return;
                    }
                    workspaceUri = parsed.Value;
                    awaiter0 = Common.tryConnectPrismAsync(prismExe).GetAwaiter();
                    // If the task is still running, the point is stored before
                    // AwaitUnsafeOnCompleted so the continuation re-enters the right block. If the
                    // task has already completed, control falls through to that block in the same
                    // call.
                    if (!awaiter0.IsCompleted)
                    {
                        ResumptionPoint = 1;
                        Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter0, ref this);
                        return;
                    }
                    ResumptionPoint = 1;
                }
                if (ResumptionPoint == 1)
                {
                    FSharpOption<RemoteServer> connected = awaiter0.GetResult();
                    // The awaiter field is cleared once read, so the struct no longer refers to
                    // the completed task.
                    awaiter0 = default;
                    if (connected is null)
                    {
                        Data.MethodBuilder.SetResult((int)PrismCmdExit.GenericError);
                        return;
                    }
                    prism = connected.Value;
                    // The workspace is sent as the string form of the parsed URI, not as the text
                    // that was typed.
                    var request = new RpcNavigateToPrismPathRequest { Workspace = workspaceUri.ToString(), Path = path };
                    // Only this request gets the cancellation token; the connect step above is
                    // started without it.
                    awaiter = prism.NavigateToPrismPathAsync(request, cancellationToken).GetAwaiter();
                    if (!awaiter.IsCompleted)
                    {
                        ResumptionPoint = 2;
                        Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                        return;
                    }
                    ResumptionPoint = 2;
                }
                PrismForALStatus status = awaiter.GetResult();
                awaiter = default;
                PrismCmdExit exitCode = PrismCmdExit.Ok;
                // For example, Busy writes "Prism is busy" to standard error and exits with
                // GenericError; any status without a case here falls to default.
                switch (status)
                {
                    case PrismForALStatus.Ok:
                        break;
                    case PrismForALStatus.Busy:
                        Console.Error.WriteLine("Prism is busy");
                        exitCode = PrismCmdExit.GenericError;
                        break;
                    default:
                        Console.Error.WriteLine("Unknown Prism response");
                        exitCode = PrismCmdExit.GenericError;
                        break;
                }
                Data.MethodBuilder.SetResult((int)exitCode);
            }
            catch (Exception error)
            {
                // An exception faults the returned task instead of producing an exit code.
                Data.MethodBuilder.SetException(error);
            }
        }
    }
}
