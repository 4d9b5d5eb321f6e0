/*
 * Starts an asynchronous probe of a workspace URI whose task resolves to an McpInstanceState.
 * probeAsync copies the URI and cancellation token into a struct state machine, gives it a fresh
 * AsyncTaskMethodBuilder, starts it, and returns the builder's task. The struct's fields carry the
 * inputs, the server values and any pending awaiters from one resumption to the next.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Remoting.Interface.Models.Rpc;
using Vallavan.Remoting.Services;

namespace Vallavan.PrismCmd
{
    [RequireQualifiedAccess]
    public static partial class McpProbe
    {
        public const int MinServerVersion = 3;

        public static Task<McpInstanceState> probeAsync(Uri workspaceUri, CancellationToken cancellationToken)
        {
            var stateMachine = default(McpProbeStateMachine);
            stateMachine.workspaceUri = workspaceUri;
            stateMachine.cancellationToken = cancellationToken;
            stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<McpInstanceState>.Create();
            // Start runs the machine on the calling thread until it first suspends, so every input
            // field must be set before this call; passing the struct by ref lets the builder keep
            // the copy that later resumes.
            stateMachine.Data.MethodBuilder.Start<McpProbeStateMachine>(ref stateMachine);
            return stateMachine.Data.MethodBuilder.Task;
        }

        internal partial struct McpProbeStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<McpInstanceState>>
        {
            public TaskStateMachineData<McpInstanceState> Data;
            /// <summary>
            /// Marks which suspension point the next resume continues from, and is exposed
            /// read-only through the resumable interface.
            /// </summary>
            public int ResumptionPoint;
            public Uri workspaceUri;
            public CancellationToken cancellationToken;
            public RemoteServer server;
            public RemoteServer server0;
            /// <summary>
            /// There is one awaiter field per awaited result type (endpoint, int, optional server),
            /// kept as fields so a pending await survives a suspension.
            /// </summary>
            public TaskAwaiter<RpcMcpEndpoint> awaiter;
            public TaskAwaiter<int> awaiter0;
            public TaskAwaiter<FSharpOption<RemoteServer>> awaiter1;

            public void SetStateMachine(IAsyncStateMachine state)
            {
                this.Data.MethodBuilder.SetStateMachine(state);
            }

            int IResumableStateMachine<TaskStateMachineData<McpInstanceState>>.ResumptionPoint
            {
                get
                {
                    return this.ResumptionPoint;
                }
            }

            TaskStateMachineData<McpInstanceState> IResumableStateMachine<TaskStateMachineData<McpInstanceState>>.Data
            {
                get
                {
                    return this.Data;
                }
                set
                {
                    this.Data = value;
                }
            }
        }
    }
}
