/*
 * F# closures and an async state machine for TempPackageCacheHelper. The closures bridge the
 * helper's task-returning methods into F# async. The struct drives DisposeCoreAsync for a
 * ValueTask builder and completes or faults that builder.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace PackageCacheAsync
{
    internal static class TempPackageCacheHelperClosures
    {
        /// <summary>The body of AddPackage: adds the package file and waits for its commit.</summary>
        [Serializable]
        internal sealed class AddPackageStartAsync : FSharpFunc<Unit, FSharpAsync<IPackageCacheModuleAgent>>
        {
            public TempPackageCacheHelper helper;
            public FilePath physicalPath;

            internal AddPackageStartAsync(TempPackageCacheHelper helper, FilePath physicalPath)
            {
                this.helper = helper;
                this.physicalPath = physicalPath;
            }

            /// <summary>
            /// AddPackageAsync is called only when this body runs, and AwaitTask turns its task
            /// into the async result.
            /// </summary>
            public override FSharpAsync<IPackageCacheModuleAgent> Invoke(Unit unitVar) => FSharpAsync.AwaitTask(helper.AddPackageAsync(physicalPath));
        }

        [Serializable]
        internal sealed class AddPackageAdapter : FSharpFunc<FilePath, FSharpAsync<IPackageCacheModuleAgent>>
        {
            public TempPackageCacheHelper helper;

            internal AddPackageAdapter(TempPackageCacheHelper helper)
            {
                this.helper = helper;
            }

            /// <summary>
            /// Lets AddPackage be passed where an F# function from path to async is expected.
            /// </summary>
            public override FSharpAsync<IPackageCacheModuleAgent> Invoke(FilePath physicalPath) => helper.AddPackage(physicalPath);
        }

        /// <summary>The body of LogEvents: attaches the verbose event log.</summary>
        [Serializable]
        internal sealed class SubscribeLoggerAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public TempPackageCacheHelper helper;

            internal SubscribeLoggerAsync(TempPackageCacheHelper helper)
            {
                this.helper = helper;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) => helper.EnsureLoggerAttached();
        }

        /// <summary>The helper's disposal, run by its ValueTask builder.</summary>
        internal struct ResumableTaskStateMachine : IAsyncStateMachine
        {
            public TempPackageCacheHelper Helper;
            public IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder> Data;
            /// <summary>
            /// 0 before starting, 1 while waiting on the dispose task, -1 once finished.
            /// </summary>
            public int ResumptionPoint;
            public TaskAwaiter awaiter;

            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        // If the task is already complete, control falls straight through to
                        // GetResult without suspending.
                        awaiter = Helper.DisposeCoreAsync().GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            // The builder calls MoveNext again when the task completes.
                            // ResumptionPoint is then 1, so the call above is skipped and control
                            // goes to GetResult.
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    // Rethrows a failure of the dispose task so that the catch below faults the
                    // result.
                    awaiter.GetResult();
                    ResumptionPoint = -1;
                    Data.MethodBuilder.SetResult();
                }
                catch (Exception error)
                {
                    // Exceptions from calling DisposeCoreAsync and failures of its task both end
                    // the machine and fault the ValueTask.
                    ResumptionPoint = -1;
                    Data.MethodBuilder.SetException(error);
                }
            }

            public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
        }
    }
}
