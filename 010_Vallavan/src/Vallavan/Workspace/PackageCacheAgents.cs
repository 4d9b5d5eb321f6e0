/*
 * Disposes a package handle asynchronously for a pin scope, logging a failed release instead of
 * passing it on. It also exposes queries that pick the ready modules of a package cache agent
 * whose commit version is below a given version. It supplies structural hashing and equality for
 * package cache agent events and module failures, and maps exceptions raised while wiping a
 * package to a wipe outcome. The release routine is a resumable state machine started by a runner
 * object. The module queries drain a lazy enumerator into an immutable array, so the agent's
 * package list is enumerated once per call.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Channels;
using System.Threading.Tasks;
using FSharp.Control;
using global::IcedTasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Serilog;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    /// <summary>
    /// Holds the release routine for a handle that the log message calls a late-arriving pin, split
    /// into a state machine and a runner that starts it.
    /// </summary>
    internal static class WorkspaceAgents
    {
        /// <summary>
        /// Awaits handle.DisposeAsync() and completes with unit. A disposal error is caught, logged
        /// through PinScope's logger and treated as done, so the task succeeds. Only if the logging
        /// call itself throws does the outer catch fault the task. PinScope and handle must be
        /// filled in before the runner starts it.
        /// </summary>
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal struct PinReleaseStateMachine : IAsyncStateMachine, IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<Unit>>
        {
            /// <summary>
            /// Carries the method builder and the unit result; the runner assigns a fresh builder
            /// to its local copy before starting.
            /// </summary>
            public global::Microsoft.FSharp.Control.TaskStateMachineData<Unit> Data;

            /// <summary>
            /// 0 on the first call to MoveNext, 1 once the disposal await has suspended, so the
            /// next call reads the awaiter's result instead of calling DisposeAsync a second time.
            /// </summary>
            public int ResumptionPoint;

            /// <summary>
            /// Scope whose logger receives the release failure.
            /// </summary>
            public Vallavan.Workspace.PackageCachePinScope PinScope;

            /// <summary>
            /// Handle whose DisposeAsync is awaited; the file name of its LocalPath is the only
            /// detail placed in the log entry.
            /// </summary>
            public Vallavan.Workspace.IPackageCachePackageHandle handle;

            /// <summary>
            /// Kept as a field so the awaiter survives from the call that suspends to the call that
            /// resumes.
            /// </summary>
            public ValueTaskAwaiter awaiter;

            public void MoveNext()
            {
                // Read once up front; the branch below tests this local copy, not the field that
                // this same call may update.
                int resumptionPoint = this.ResumptionPoint;
                try
                {
                    bool completed;
                    try
                    {
                        bool ready;
                        // Resumption path: the awaited disposal has finished, so only its result
                        // remains to be observed.
                        if (resumptionPoint == 1)
                        {
                            ready = true;
                        }
                        else
                        {
                            // First run: start the disposal; a ValueTask that has already finished
                            // lets the method complete synchronously without scheduling a
                            // continuation.
                            this.awaiter = this.handle.DisposeAsync().GetAwaiter();
                            ready = this.awaiter.IsCompleted;
                            if (!ready)
                            {
                                // Recorded before scheduling, because the continuation may run on
                                // another thread as soon as AwaitUnsafeOnCompleted is called and
                                // must resume at point 1.
                                this.ResumptionPoint = 1;
                            }
                        }

                        if (ready)
                        {
                            // GetResult rethrows a disposal failure here, sending it to the catch
                            // below; the stored awaiter is reset afterwards.
                            this.awaiter.GetResult();
                            this.awaiter = default(ValueTaskAwaiter);
                        }
                        else
                        {
                            // Passes this struct by reference so the builder can box it and call
                            // MoveNext again when disposal completes; completed stays false, so no
                            // result is set yet.
                            this.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref this.awaiter, ref this);
                        }

                        completed = ready;
                    }
                    catch (Exception error)
                    {
                        // A failed release is logged with the handle's file name and then counts
                        // as finished, so the task succeeds rather than faulting.
                        Vallavan.Basis.Typex_ILogger.LogErrorSafely(
                            this.PinScope.logger,
                            error,
                            "PackageCachePinScope failed to release late-arriving pin {path}.",
                            new object[] { this.handle.LocalPath.Name });
                        completed = true;
                    }

                    if (completed)
                    {
                        // Reached on both the success path and the logged-failure path;
                        // Data.Result is the unit value.
                        this.Data.MethodBuilder.SetResult(this.Data.Result);
                    }
                }
                catch (Exception error)
                {
                    // Only failures outside the disposal, such as the logging call throwing, fault
                    // the task.
                    this.Data.MethodBuilder.SetException(error);
                }
            }

            /// <summary>
            /// Forwards the boxed copy of the state machine to the builder unchanged.
            /// </summary>
            public void SetStateMachine(IAsyncStateMachine state)
            {
                this.Data.MethodBuilder.SetStateMachine(state);
            }

            int IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<Unit>>.ResumptionPoint
            {
                get { return this.ResumptionPoint; }
            }

            /// <summary>
            /// Exposes Data so resumable code can read and replace the builder and result.
            /// </summary>
            global::Microsoft.FSharp.Control.TaskStateMachineData<Unit> IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<Unit>>.Data
            {
                get { return this.Data; }
                set { this.Data = value; }
            }
        }

        /// <summary>
        /// Starts the release routine on demand from a stored template of the state machine.
        /// </summary>
        [global::System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PinReleaseRunner
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public WorkspaceAgents.PinReleaseStateMachine StateMachine;

            /// <summary>
            /// sm should already carry PinScope and handle; its Data is overwritten on the copy
            /// each time Invoke runs.
            /// </summary>
            public PinReleaseRunner(WorkspaceAgents.PinReleaseStateMachine sm)
            {
                this.StateMachine = sm;
            }

            /// <summary>
            /// Copies the template into a local, gives it a new builder and starts it, so each call
            /// starts its own run over the same handle and the stored template is left untouched.
            /// Start runs MoveNext synchronously up to the first incomplete await, so a disposal
            /// that finishes at once yields an already completed task.
            /// </summary>
            internal Task<Unit> Invoke()
            {
                WorkspaceAgents.PinReleaseStateMachine stateMachine = this.StateMachine;
                // The builder must be set on the local copy before Start, because the returned
                // Task is read from that same builder.
                stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
                stateMachine.Data.MethodBuilder.Start(ref stateMachine);
                return stateMachine.Data.MethodBuilder.Task;
            }
        }

    }
}

namespace Vallavan.Workspace
{
    [global::Microsoft.FSharp.Core.AutoOpenAttribute]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class Typex_IPackageCacheAgent
    {
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new[] { 1, 2 })]
        public static ImmutableArray<Vallavan.Workspace.IPackageCacheModuleAgent> FindModulesBefore(Vallavan.Workspace.IPackageCacheAgent @this, global::System.Version version, FSharpFunc<Vallavan.Workspace.IPackageCacheModuleAgent, bool> predicate)
        {
            return ImmutableArray.CreateRange<Vallavan.Workspace.IPackageCacheModuleAgent>((IEnumerable<Vallavan.Workspace.IPackageCacheModuleAgent>) new Typex_IPackageCacheAgent.ReadyModuleEnumerator(@this, version, predicate, null, 0, null));
        }

        /// <summary>
        /// Same query with a predicate that accepts every module, so only readiness, the presence
        /// of a commit and the version bound decide.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new[] { 1, 1 })]
        public static ImmutableArray<Vallavan.Workspace.IPackageCacheModuleAgent> ListModulesBefore(Vallavan.Workspace.IPackageCacheAgent @this, global::System.Version version)
        {
            // The shared AlwaysTruePredicate instance avoids a new closure per call.
            return FindModulesBefore(@this, version, Typex_IPackageCacheAgent.AlwaysTruePredicate.Instance);
        }

        [System.Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class ReadyModuleEnumerator : GeneratedSequenceBase<Vallavan.Workspace.IPackageCacheModuleAgent>
        {
            public Vallavan.Workspace.IPackageCacheAgent @this;

            public System.Version version;

            public FSharpFunc<Vallavan.Workspace.IPackageCacheModuleAgent, bool> predicate;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public IEnumerator<Vallavan.Workspace.IPackageCacheModuleAgent> @enum;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public int StepIndex;

            /// <summary>
            /// Module exposed through LastGenerated after GenerateNext returns 1; cleared when the
            /// sequence ends.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.IPackageCacheModuleAgent current;

            /// <summary>
            /// Returns 1 after storing the next matching module in current, or 0 once the sequence
            /// is exhausted; the next argument is never assigned.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<Vallavan.Workspace.IPackageCacheModuleAgent> next)
            {
                bool iterating;
                switch (this.StepIndex)
                {
                    // A call that returns normally never leaves the state at 1, since the loop
                    // below either yields (state 2) or ends (state 3); entering here skips the
                    // loop and finishes.
                    case 1:
                        iterating = false;
                        break;
                    case 2:
                        iterating = true;
                        break;
                    // Already finished: every further call keeps returning 0.
                    case 3:
                        this.current = null;
                        return 0;
                    default:
                        // First call: the package list is read here, not when the query was built.
                        this.@enum = ((IEnumerable<Vallavan.Workspace.IPackageCacheModuleAgent>)this.@this.Packages).GetEnumerator();
                        this.StepIndex = 1;
                        iterating = true;
                        break;
                }

                if (iterating)
                {
                    while (this.@enum.MoveNext())
                    {
                        Vallavan.Workspace.IPackageCacheModuleAgent value = this.@enum.Current;
                        // The predicate runs only for Ready modules because && short-circuits, so
                        // a predicate with side effects sees only those.
                        if (value.WorkState.Equals(Vallavan.Workspace.PackageCacheModuleAgentState.Ready, LanguagePrimitives.GenericEqualityComparer) && this.predicate.Invoke(value))
                        {
                            FSharpOption<Vallavan.Workspace.PackageCommit> commit = value.Commit;
                            if (commit != null)
                            {
                                Vallavan.Workspace.PackageCommitVersion commitVersion = commit.Value.CommitVersion;
                                // An At commit supplies its own version; any other commit version
                                // kind is compared as PrismCommitVersions.AtOrBefore_2_1.
                                global::System.Version committedVersion = commitVersion is Vallavan.Workspace.PackageCommitVersion.At
                                    ? ((Vallavan.Workspace.PackageCommitVersion.At)commitVersion).item
                                    : PrismCommitVersions.AtOrBefore_2_1;
                                // Strict comparison: with version 3.0, a commit at 2.9 is yielded
                                // and a commit at exactly 3.0 is not.
                                if (LanguagePrimitives.HashCompare.GenericLessThanIntrinsic<global::System.Version>(committedVersion, this.version))
                                {
                                    // State 2 makes the next call resume this same while loop at
                                    // the enumerator's following element.
                                    this.StepIndex = 2;
                                    this.current = value;
                                    return 1;
                                }
                            }
                        }
                    }
                }

                // The state is set to 3 before disposing, so a throwing Dispose still leaves the
                // sequence finished.
                this.StepIndex = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<Vallavan.Workspace.IPackageCacheModuleAgent>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }

            /// <summary>
            /// Ends the sequence early, disposing the inner enumerator if it was opened; a Dispose
            /// exception is held and rethrown once the state is 3.
            /// </summary>
            public override void Close()
            {
                Exception arg = null;
                // The state becomes 3 before Dispose runs, so the loop ends after one pass even
                // when Dispose throws.
                while (this.StepIndex != 3)
                {
                    try
                    {
                        // In state 0 no enumerator was opened, so there is nothing to dispose.
                        if (this.StepIndex != 0)
                        {
                            this.StepIndex = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<Vallavan.Workspace.IPackageCacheModuleAgent>>(this.@enum);
                        }

                        this.StepIndex = 3;
                        this.current = null;
                    }
                    catch (Exception error)
                    {
                        arg = error;
                    }
                }

                if (arg != null)
                {
                    throw arg;
                }
            }

            /// <summary>
            /// True only in states 1 and 2, where an inner enumerator is open and Close has to
            /// dispose it.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.StepIndex)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override Vallavan.Workspace.IPackageCacheModuleAgent LastGenerated
            {
                get { return this.current; }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override IEnumerator<Vallavan.Workspace.IPackageCacheModuleAgent> GetFreshEnumerator()
            {
                return new Typex_IPackageCacheAgent.ReadyModuleEnumerator(this.@this, this.version, this.predicate, null, 0, null);
            }
        }

        /// <summary>
        /// Predicate used by ListModulesBefore; it accepts every module.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AlwaysTruePredicate : FSharpFunc<Vallavan.Workspace.IPackageCacheModuleAgent, bool>
        {
            /// <summary>
            /// Single shared instance, created by the static constructor.
            /// </summary>
            internal static readonly Typex_IPackageCacheAgent.AlwaysTruePredicate Instance;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AlwaysTruePredicate()
            {
            }

            public override bool Invoke(Vallavan.Workspace.IPackageCacheModuleAgent _arg1)
            {
                return true;
            }

            static AlwaysTruePredicate()
            {
                Typex_IPackageCacheAgent.AlwaysTruePredicate.Instance = new Typex_IPackageCacheAgent.AlwaysTruePredicate();
            }
        }
    }
}

namespace Vallavan.Workspace
{
    internal static partial class PackageCacheAgents
    {
        /// <summary>
        /// Hashes an event from its case tag and fields. Each field is folded in as result =
        /// -1640531527 + (fieldHash + (result &lt;&lt; 6) + (result &gt;&gt; 2)), starting from the
        /// tag, and overflow wraps under C#'s default unchecked arithmetic. Cases without a listed
        /// field hash to their tag.
        /// </summary>
        internal static int HashEvent(IEqualityComparer comp, Vallavan.Workspace.PackageCacheAgentEvent @this, Unit unitVar)
        {
            int tag = @this._tag;
            int result = 0;
            switch (@this.Tag)
            {
                case 0:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage fc = (Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage)(object)@this;
                        result = 0;
                        // With result starting at 0 both shifts add nothing, so the hash is
                        // -1640531527 plus the module's hash.
                        result = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Vallavan.Workspace.IPackageCacheModuleAgent>(comp, fc.item) + ((result << 6) + (result >> 2)));
                        return result;
                    }
                
                case 1:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage ce = (Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage)(object)@this;
                        result = 1;
                        // Starting at 1, (1 << 6) + (1 >> 2) = 64, so the hash is -1640531527 +
                        // moduleHash + 64; FoundPackage and CreatedPackage for the same module
                        // always hash differently.
                        result = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Vallavan.Workspace.IPackageCacheModuleAgent>(comp, ce.item) + ((result << 6) + (result >> 2)));
                        return result;
                    }
                
                case 2:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage cb = (Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage)(object)@this;
                        result = 2;
                        // The item's own GetHashCode(comp) is used; tag 2 adds (2 << 6) + (2 >> 2)
                        // = 128.
                        result = -1640531527 + (cb.item.GetHashCode(comp) + ((result << 6) + (result >> 2)));
                        return result;
                    }
                
                case 3:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed cc = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed)(object)@this;
                        result = 3;
                        // The exception (item2) is folded in before item1, so swapping these two
                        // lines changes every hash of this case; the start value 3 contributes
                        // 192.
                        result = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Exception>(comp, cc.item2) + ((result << 6) + (result >> 2)));
                        result = -1640531527 + (cc.item1.GetHashCode(comp) + ((result << 6) + (result >> 2)));
                        return result;
                    }
                
                case 4:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected cd = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected)(object)@this;
                        result = 4;
                        // The reason string uses its own GetHashCode, not comp, and a null reason
                        // contributes 0; the start value 4 adds 256 + 1 = 257.
                        result = -1640531527 + (((cd._reason == null) ? 0 : cd._reason.GetHashCode()) + ((result << 6) + (result >> 2)));
                        result = -1640531527 + (cd.item1.GetHashCode(comp) + ((result << 6) + (result >> 2)));
                        return result;
                    }
                
                default:
                    return tag;
            }
        }

        internal static bool AreEventsEqualWith(Vallavan.Workspace.PackageCacheAgentEvent @this, Vallavan.Workspace.PackageCacheAgentEvent obj, IEqualityComparer comp, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 0:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage fc = (Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage)(object)@this;
                        Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage b = (Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage)(object)obj;
                        // Modules are compared through comp rather than by a direct Equals call.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Vallavan.Workspace.IPackageCacheModuleAgent>(comp, fc.item, b.item);
                    }
                
                case 1:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage ce = (Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage)(object)@this;
                        Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage b = (Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage)(object)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Vallavan.Workspace.IPackageCacheModuleAgent>(comp, ce.item, b.item);
                    }
                
                case 2:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage cb = (Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage)(object)@this;
                        Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage b = (Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage)(object)obj;
                        // The item's own Equals(object, IEqualityComparer) decides, with comp
                        // passed through.
                        return cb.item.Equals((object)b.item, comp);
                    }
                
                case 3:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed cc = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed)(object)@this;
                        Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed b = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed)(object)obj;
                        return cc.item1.Equals((object)b.item1, comp)
                            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Exception>(comp, cc.item2, b.item2);
                    }
                
                case 4:
                    {
                        Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected cd = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected)(object)@this;
                        Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected b = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected)(object)obj;
                        // Reasons are compared as ordinal strings, ignoring comp; two null reasons
                        // are equal.
                        return cd.item1.Equals((object)b.item1, comp)
                            && string.Equals(cd._reason, b._reason);
                    }
                
                default:
                    // Cases with no listed fields and the same tag are equal.
                    return true;
            }
        }

        /// <summary>
        /// Hashes a module failure from its tag and the exception it carries, with the same folding
        /// step as HashEvent; tags 1 to 4 add 64, 128, 192 and 257 to -1640531527 + exceptionHash.
        /// </summary>
        internal static int HashModuleFailure(IEqualityComparer comp, Vallavan.Workspace.PackageCacheModuleAgentFailure @this, Unit unitVar)
        {
            int result = 0;
            switch (@this.Tag)
            {
                case 1:
                    {
                        Vallavan.Workspace.PackageCacheModuleAgentFailure.OpenPackageError cc = (Vallavan.Workspace.PackageCacheModuleAgentFailure.OpenPackageError)(object)@this;
                        result = 1;
                        result = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Exception>(comp, cc.item) + ((result << 6) + (result >> 2)));
                        return result;
                    }
                
                case 2:
                    {
                        Vallavan.Workspace.PackageCacheModuleAgentFailure.ParsePackageManifestError cd = (Vallavan.Workspace.PackageCacheModuleAgentFailure.ParsePackageManifestError)(object)@this;
                        result = 2;
                        result = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Exception>(comp, cd.item) + ((result << 6) + (result >> 2)));
                        return result;
                    }
                
                case 3:
                    {
                        Vallavan.Workspace.PackageCacheModuleAgentFailure.CachePollutionError ce2 = (Vallavan.Workspace.PackageCacheModuleAgentFailure.CachePollutionError)(object)@this;
                        result = 3;
                        result = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Exception>(comp, ce2.item) + ((result << 6) + (result >> 2)));
                        return result;
                    }
                
                case 4:
                    {
                        Vallavan.Workspace.PackageCacheModuleAgentFailure.PackageCommitError cf = (Vallavan.Workspace.PackageCacheModuleAgentFailure.PackageCommitError)(object)@this;
                        result = 4;
                        result = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Exception>(comp, cf.item) + ((result << 6) + (result >> 2)));
                        return result;
                    }
                
                // Tag 0 and any tag not listed above are read as Unknown; with result 0 the hash
                // is -1640531527 plus the exception's hash.
                case 0:
                default:
                    {
                        Vallavan.Workspace.PackageCacheModuleAgentFailure.Unknown ce = (Vallavan.Workspace.PackageCacheModuleAgentFailure.Unknown)(object)@this;
                        result = 0;
                        result = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Exception>(comp, ce.item) + ((result << 6) + (result >> 2)));
                        return result;
                    }
            }
        }

        /// <summary>
        /// Maps an exception from a package wipe to an outcome. A pinned in-use error gives
        /// BlockedLocally, an in-use error without pins gives Extracting, and cross-process
        /// ownership gives BlockedAcrossProcesses. An aggregate takes the first accepted outcome of
        /// its inner exceptions, and anything else is Failed.
        /// </summary>
        internal static Vallavan.Workspace.PackageWipeOutcome ClassifyWipeException(global::System.Exception error)
        {
            // Maps each inner exception of an aggregate to an outcome; used only in the
            // AggregateException branch.
            FSharpFunc<global::System.Exception, Vallavan.Workspace.PackageWipeOutcome> blocking = global::Vallavan.Workspace.PackageCacheAgents.WipeOutcomeMapper.Instance;
            // Fallback for an aggregate: if no inner outcome is accepted, the aggregate itself is
            // reported as Failed. Built eagerly, though only that branch uses it.
            Vallavan.Workspace.PackageWipeOutcome thisException = Vallavan.Workspace.PackageWipeOutcome.NewFailed(error);
            if (error is Vallavan.Workspace.PackageInUseException)
            {
                Vallavan.Workspace.PackageInUseException pie = (Vallavan.Workspace.PackageInUseException)(object)error;
                // A pinCount of 1 or more reports the holders; 0 or less gives Extracting, and the
                // holders are not reported.
                if (pie.pinCount > 0)
                {
                    return Vallavan.Workspace.PackageWipeOutcome.NewBlockedLocally(pie.holders);
                }
                return Vallavan.Workspace.PackageWipeOutcome.Extracting;
            }
            else if (error is Vallavan.Workspace.PackageBusyAcrossProcessesException)
            {
                Vallavan.Workspace.PackageBusyAcrossProcessesException bape = (Vallavan.Workspace.PackageBusyAcrossProcessesException)(object)error;
                return Vallavan.Workspace.PackageWipeOutcome.NewBlockedAcrossProcesses(bape.owners);
            }
            else if (error is global::System.AggregateException)
            {
                global::System.AggregateException ex = (global::System.AggregateException)(object)error;
                // Seq.map is lazy and Seq.tryFind stops at the first outcome that
                // FailureOutcomeFilter accepts, so inner exceptions after that one are never
                // mapped.
                FSharpOption<Vallavan.Workspace.PackageWipeOutcome> outcome = SeqModule.TryFind<Vallavan.Workspace.PackageWipeOutcome>(global::Vallavan.Workspace.PackageCacheAgents.FailureOutcomeFilter.Instance, SeqModule.Map<global::System.Exception, Vallavan.Workspace.PackageWipeOutcome>(blocking, (IEnumerable<global::System.Exception>)ex.InnerExceptions));
                // No accepted outcome, including an aggregate with no inner exceptions, falls back
                // to Failed with the aggregate as its error.
                return (outcome != null) ? ((FSharpOption<Vallavan.Workspace.PackageWipeOutcome>)outcome).Value : thisException;
            }
            else
            {
                // Any other exception is reported as Failed and keeps the original exception.
                return Vallavan.Workspace.PackageWipeOutcome.NewFailed(error);
            }
        }

        internal static bool AreEventsEqual(Vallavan.Workspace.PackageCacheAgentEvent @this, Vallavan.Workspace.PackageCacheAgentEvent obj, Unit unitVar)
        {
            int tag = @this._tag;
            int otherTag = obj._tag;
            if (tag == otherTag)
            {
                switch (@this.Tag)
                {
                    case 0:
                        {
                            Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage fc = (Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage)(object)@this;
                            Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage fd = (Vallavan.Workspace.PackageCacheAgentEvent.FoundPackage)(object)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Vallavan.Workspace.IPackageCacheModuleAgent>(fc.item, fd.item);
                        }
                    
                    case 1:
                        {
                            Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage ce = (Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage)(object)@this;
                            Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage ce2 = (Vallavan.Workspace.PackageCacheAgentEvent.CreatedPackage)(object)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Vallavan.Workspace.IPackageCacheModuleAgent>(ce.item, ce2.item);
                        }
                    
                    case 2:
                        {
                            Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage cb = (Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage)(object)@this;
                            Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage cb2 = (Vallavan.Workspace.PackageCacheAgentEvent.WipedCleanPackage)(object)obj;
                            // Uses the item's parameterless Equals, unlike AreEventsEqualWith,
                            // which passes a comparer.
                            return cb.item.Equals(cb2.item);
                        }
                    
                    case 3:
                        {
                            Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed result = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed)(object)@this;
                            Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed result2 = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageFailed)(object)obj;
                            return result.item1.Equals(result2.item1)
                                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Exception>(result.item2, result2.item2);
                        }
                    
                    case 4:
                        {
                            Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected cd = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected)(object)@this;
                            Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected cd2 = (Vallavan.Workspace.PackageCacheAgentEvent.WipeCleanPackageRejected)(object)obj;
                            // Ordinal comparison of reasons: two nulls are equal, while a null and
                            // a non-null reason are not.
                            return cd.item1.Equals(cd2.item1)
                                && (string.Equals(cd._reason, cd2._reason));
                        }
                    
                    default:
                        return true;
                }
            }
            // Different cases never compare equal, whatever their fields.
            return false;
        }
    }
}
