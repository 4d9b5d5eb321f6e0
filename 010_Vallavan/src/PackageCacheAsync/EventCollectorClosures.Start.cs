/*
 * Starts the collector's inbox, then awaits the reply to a subscribe request as a resumable state
 * machine, storing that reply in Data.Result and completing Data.MethodBuilder with it.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace PackageCacheAsync {
    static partial class EventCollectorClosures {
        internal partial struct StartStateMachine<TEvent, TAcc, TSnapshot> {
            /// <summary>
            /// Starts the collector's mailbox, then waits until the mailbox has subscribed to the
            /// source, so no event raised after the start is missed.
            /// </summary>
            public void MoveNext() {
                try {
                    // 0 is the first entry; when the machine resumes at 1, the start and the post
                    // are skipped and control goes straight to reading the awaiter.
                    if (ResumptionPoint == 0) {
                        resource0 = Collector.inbox;
                        resource0.Start();
                        // No timeout and no cancellation token are given, so the wait lasts until
                        // the mailbox replies.
                        awaiter = FSharpAsync.StartAsTask(resource0.PostAndAsyncReply(SubscribeMessageFactory<TEvent, TSnapshot>.Instance, null), null, null).GetAwaiter();
                        if (!awaiter.IsCompleted) {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    Data.Result = awaiter.GetResult();
                    awaiter = default;
                    ResumptionPoint = -1;
                    Data.MethodBuilder.SetResult(Data.Result);
                }
                catch (Exception error) {
                    // Any failure from Start, from the post or from the reply faults the builder's
                    // task instead of escaping MoveNext.
                    ResumptionPoint = -1;
                    Data.MethodBuilder.SetException(error);
                }
            }
        }
    }
}
