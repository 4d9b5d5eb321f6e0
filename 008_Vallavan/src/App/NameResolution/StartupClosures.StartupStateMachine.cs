/*
 * Awaits DisposeStartupAsync for the stored context and reports the outcome through a value-task
 * method builder. On the first entry to MoveNext the call starts. If it has already finished, the
 * code falls straight through; otherwise the machine parks and is re-entered with ResumptionPoint
 * 1. Any exception, whether thrown when starting or from GetResult, goes to the builder rather
 * than the caller.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Vallavan.Index.Symbol;

namespace App.NameResolution
{
    internal static partial class StartupClosures
    {
        internal struct StartupStateMachineData
        {
            public AsyncValueTaskMethodBuilder MethodBuilder;
        }

        /// <summary>
        /// The disposal of a startup context: cancels nothing, disposes the token source, then the
        /// two event sources one after the other (DisposeStartupAsync), resuming when that finishes.
        /// </summary>
        internal struct StartupStateMachine : IAsyncStateMachine
        {
            public StartupStateMachineData Data;
            public int ResumptionPoint;
            public WorkspaceStartupContext Context;
            public ValueTaskAwaiter awaiter;

            public void MoveNext()
            {
                try
                {
                    // Any value other than 1 is a first entry; on re-entry the awaiter saved in
                    // the field is reused, not restarted.
                    if (ResumptionPoint != 1)
                    {
                        awaiter = DisposeStartupAsync(Context).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }

                    // Reset before GetResult so a finished machine no longer looks resumable.
                    ResumptionPoint = 0;
                    awaiter.GetResult();
                    Data.MethodBuilder.SetResult();
                }
                catch (Exception e)
                {
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
        }
    }
}
