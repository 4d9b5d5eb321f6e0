/*
 * Runs a module agent's asynchronous teardown as a resumable state machine. It finishes in one
 * MoveNext call when DisposeAsync completes at once, or in two when it must be awaited.
 */
using System;
using System.Runtime.CompilerServices;
using Vallavan.Workspace;

namespace PackageCacheAsync
{
    internal static partial class AsyncClosures
    {
        internal partial struct ResumableStateMachine
        {
            /// <summary>
            /// Disposes the module agent's holdings: its extraction is cancelled, its on-disk pin
            /// released, then its work-state event agent disposed (awaited), then its token source.
            /// </summary>
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        @this.packageCancellationTokenSource.Cancel();
                        @this.releaseExtractionPin();
                        awaiter = @this.onWorkStateChanged.DisposeAsync().GetAwaiter();
                        // When disposal is still pending, ResumptionPoint 1 makes the next
                        // MoveNext skip the first block and resume at GetResult.
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    // Rethrows any DisposeAsync failure into the catch, and in that case the token
                    // source is never disposed.
                    awaiter.GetResult();
                    awaiter = default;
                    @this.packageCancellationTokenSource.Dispose();
                    // -1 marks the machine as finished, on success and on failure alike.
                    ResumptionPoint = -1;
                    Data.MethodBuilder.SetResult();
                }
                catch (Exception error)
                {
                    ResumptionPoint = -1;
                    Data.MethodBuilder.SetException(error);
                }
            }
        }
    }
}
