/*
 * Creates and registers a module agent for a newly added package, and takes pins on cached
 * packages, by chaining small F# async closures that each hold the state of one step. On the
 * new-package path, NewPackageAgentStep builds the agent, stores it in the owning
 * PackageCacheAgent's map keyed by the last name of its local path, and starts it.
 * ReplyAndNotifyNewPackage then answers the caller, launches a detached watcher over the agent's
 * completion, and raises a creation event. Through DelayedAwaitCompletion, TryWipeFailedPackage
 * and WipeFailedPackageHandler, that watcher wipes the package when awaiting completion throws
 * before the agent reached Ready. On the pin path, PinPackageStep raises the pin count and holder
 * list of a known package, then hands off to AcquirePinAsync; both paths replace maps held on the
 * shared PackageCacheAgent rather than editing them in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Agent = Vallavan.Basis.Agent;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace PackageCacheAsync {
    internal static partial class PackageCacheAgentClosures {
        internal sealed partial class NewPackageAgentStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// Captures everything needed to create the module agent. moduleDefinitionOpt is a ref
            /// cell whose contents are read only when Invoke runs, so it may be filled after this
            /// closure is built but must hold Some by then.
            /// </summary>
            public NewPackageAgentStep(PackageCacheAgent @this, Agent.Reply<IPackageCacheModuleAgent> reply, IFileAccessor packageAccessor, FSharpOption<PackageSignature> signature, FilePath pathToPackageDirectory, IFileProvider restrictedProvider, FSharpRef<FSharpOption<Module>> moduleDefinitionOpt) {
                this.@this = @this;
                this.reply = reply;
                this.packageAccessor = packageAccessor;
                this.signature = signature;
                this.pathToPackageDirectory = pathToPackageDirectory;
                this.restrictedProvider = restrictedProvider;
                this.moduleDefinitionOpt = moduleDefinitionOpt;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // Reads moduleDefinitionOpt.contents.Value at run time; if the cell still holds
                // None, this line throws before any agent is created or registered.
                InitialPackageCacheModuleState initialState = InitialPackageCacheModuleState.NewPackage(new InitialPackageOptions(this.restrictedProvider, this.packageAccessor, this.pathToPackageDirectory, this.moduleDefinitionOpt.contents.Value, this.signature, this.@this.options.logger));
                IPackageCacheModuleAgent newInstance = this.@this.options.createModuleAgent.Invoke(initialState);
                // Registers the agent before starting it, keyed by the last name of its local
                // path, which is the same key PinPackageStep and the wipe handler use. Add returns
                // a new map that replaces the field.
                this.@this.packageAgentsByFilePath = this.@this.packageAgentsByFilePath.Add(newInstance.LocalPath.LastNameAsPath, newInstance);
                // StartAsync only yields an async computation here; nothing runs until
                // BindNewInstanceStep binds it.
                FSharpAsync<Unit> computation = newInstance.StartAsync();
                // The returned async runs the start computation and, once it completes, runs
                // ReplyAndNotifyNewPackage.
                return AsyncPrimitives.MakeAsync<Unit>(new BindNewInstanceStep(this.@this, this.reply, newInstance, computation));
            }
        }

        /// <summary>
        /// Continuation that runs after the new agent has started: it replies to the requester,
        /// sets up failure cleanup, then raises the creation event.
        /// </summary>
        [Serializable]
        internal sealed class ReplyAndNotifyNewPackage : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public PackageCacheAgent @this;
            public Agent.Reply<IPackageCacheModuleAgent> reply;
            public IPackageCacheModuleAgent newInstance;

            public ReplyAndNotifyNewPackage(PackageCacheAgent @this, Agent.Reply<IPackageCacheModuleAgent> reply, IPackageCacheModuleAgent newInstance) {
                this.@this = @this;
                this.reply = reply;
                this.newInstance = newInstance;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit) {
                // Replies first, so the requester receives the agent before the completion watcher
                // is even created.
                this.reply.Ok(this.newInstance);
                // Starts the completion watcher as a detached task that is not awaited, so this
                // step does not wait for the agent's whole lifetime, and failures of the agent are
                // handled inside the watcher rather than here.
                Task<Unit> task = FSharpAsync.StartAsTask<Unit>(DefaultAsyncBuilder.Delay<Unit>(new DelayedAwaitCompletion(this.@this, this.newInstance)), null, null);
                // Raising the event is awaited through BindUnitSuccess, so this continuation
                // finishes only when TriggerAsync's computation does.
                FSharpAsync<Unit> computation = this.@this.onEvent.TriggerAsync(PackageCacheAgentEvent.NewCreatedPackage(this.newInstance), null);
                return AsyncPrimitives.MakeAsync<Unit>(new BindUnitSuccess(computation));
            }
        }

        /// <summary>
        /// Binds the agent's start computation to ReplyAndNotifyNewPackage, which gives the
        /// start-then-reply order.
        /// </summary>
        [Serializable]
        internal sealed class BindNewInstanceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public PackageCacheAgent @this;
            public Agent.Reply<IPackageCacheModuleAgent> reply;
            public IPackageCacheModuleAgent newInstance;
            /// <summary>
            /// Holds the StartAsync computation of newInstance, which has not yet run.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            public BindNewInstanceStep(PackageCacheAgent @this, Agent.Reply<IPackageCacheModuleAgent> reply, IPackageCacheModuleAgent newInstance, FSharpAsync<Unit> computation) {
                this.@this = @this;
                this.reply = reply;
                this.newInstance = newInstance;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, this.computation, new ReplyAndNotifyNewPackage(this.@this, this.reply, this.newInstance));
            }
        }

        /// <summary>
        /// Exception handler for the completion watcher. It returns Some for every exception, so
        /// every exception raised while awaiting the agent's completion is handled here and does
        /// not leave the try.
        /// </summary>
        [Serializable]
        internal sealed class WipeFailedPackageHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
            public PackageCacheAgent @this;
            public IPackageCacheModuleAgent newInstance;

            public WipeFailedPackageHandler(PackageCacheAgent @this, IPackageCacheModuleAgent newInstance) {
                this.@this = @this;
                this.newInstance = newInstance;
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
                // Logs before checking state, so the error is written even when the agent had
                // reached Ready and nothing is wiped.
                this.@this.options.logger.Error("Package cache module agent failed or was cancelled so wiping from package cache...");
                FSharpAsync<Unit> defaultValue;
                // Wipes only when the agent is not in the Ready state; an agent whose completion
                // throws after it became Ready keeps its cache entry.
                if (!this.newInstance.WorkState.Equals(PackageCacheModuleAgentState.Ready, GenericEqualityComparer)) {
                    // Calls back through the self reference held in a ref cell, so the wipe goes
                    // through the agent's own WipeCleanPackageAsync operation instead of editing
                    // packageAgentsByFilePath here.
                    IPackageCacheAgent packageCacheAgent = IntrinsicFunctions.CheckThis<PackageCacheAgent>(this.@this.self.contents);
                    IPackageCacheAgent packageCacheAgent2 = packageCacheAgent;
                    FilePath key = this.newInstance.LocalPath;
                    // Uses the same last-name key that NewPackageAgentStep registered the agent
                    // under.
                    FSharpAsync<Unit> computation = packageCacheAgent2.WipeCleanPackageAsync(key.LastNameAsPath);
                    // Runs the wipe and then completes with unit through EmptySuccessAsyncClosure.
                    defaultValue = AsyncPrimitives.MakeAsync<Unit>(new BindEmptySuccess(computation));
                }
                else {
                    // Ready agents get an empty computation, so the handler still returns Some and
                    // the exception is absorbed.
                    defaultValue = DefaultAsyncBuilder.Zero();
                }
                return FSharpOption<FSharpAsync<Unit>>.Some(defaultValue);
            }
        }

        /// <summary>
        /// Wraps the delayed completion wait in a try-with, so that exceptions raised while
        /// awaiting reach WipeFailedPackageHandler.
        /// </summary>
        [Serializable]
        internal sealed class TryWipeFailedPackage : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public PackageCacheAgent @this;
            public IPackageCacheModuleAgent newInstance;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            public TryWipeFailedPackage(PackageCacheAgent @this, IPackageCacheModuleAgent newInstance, FSharpAsync<Unit> computation) {
                this.@this = @this;
                this.newInstance = newInstance;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.TryWith(ctxt, this.computation, new WipeFailedPackageHandler(this.@this, this.newInstance));
            }
        }

        /// <summary>
        /// Awaits the module agent's Completion task and discards its PackageCommit result.
        /// </summary>
        [Serializable]
        internal sealed class AwaitAgentCompletion2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public IPackageCacheModuleAgent newInstance;

            [DebuggerNonUserCode]
            internal AwaitAgentCompletion2(IPackageCacheModuleAgent newInstance) {
                this.newInstance = newInstance;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // The cast to IProcessAgent<PackageCommit> throws InvalidCastException if the
                // instance does not implement that interface. Because this body runs under Delay
                // inside TryWipeFailedPackage's try, that error also reaches the wipe handler.
                FSharpAsync<Unit> computation = FSharpAsync.Ignore<PackageCommit>(FSharpAsync.AwaitTask<PackageCommit>(((IProcessAgent<PackageCommit>)this.newInstance).Completion));
                return AsyncPrimitives.MakeAsync<Unit>(new BindThenReturnUnit(computation));
            }
        }

        /// <summary>
        /// Runs a computation, then completes with unit through the shared ReturnUnitAsyncClosure
        /// instance.
        /// </summary>
        [Serializable]
        internal sealed class BindThenReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindThenReturnUnit(FSharpAsync<Unit> computation) {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, this.computation, ReturnUnitAsyncClosure.UnitAsyncReturn);
            }
        }

        /// <summary>
        /// Stateless continuation kept as one static instance; it maps unit to an async that
        /// completes at once with unit.
        /// </summary>
        [Serializable]
        internal sealed class ReturnUnitAsyncClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
            internal static readonly ReturnUnitAsyncClosure UnitAsyncReturn = new ReturnUnitAsyncClosure();

            [DebuggerNonUserCode]
            internal ReturnUnitAsyncClosure() {
            }

            public override FSharpAsync<Unit> Invoke(Unit unit) {
                return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitClosure.UnitSuccess);
            }
        }

        /// <summary>
        /// Stateless step that signals success with null, which is how F# represents unit at run
        /// time.
        /// </summary>
        [Serializable]
        internal sealed class ReturnUnitClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            internal static readonly ReturnUnitClosure UnitSuccess = new ReturnUnitClosure();

            [DebuggerNonUserCode]
            internal ReturnUnitClosure() {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        [Serializable]
        internal sealed partial class DelayedAwaitCompletion : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// Owner whose logger and self reference the wipe handler uses.
            /// </summary>
            public PackageCacheAgent @this;
            /// <summary>
            /// Agent whose Completion is watched and which is wiped if awaiting that completion
            /// fails before the agent is Ready.
            /// </summary>
            public IPackageCacheModuleAgent newInstance;

            /// <summary>
            /// Runs when the detached task starts, and builds a fresh try-with pipeline around the
            /// delayed completion wait on each call.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay<Unit>(new AwaitAgentCompletion2(this.newInstance));
                return AsyncPrimitives.MakeAsync<Unit>(new TryWipeFailedPackage(this.@this, this.newInstance, computation));
            }
        }

        /// <summary>
        /// Same behaviour as ReturnUnitClosure; it is the final step after a wipe.
        /// </summary>
        [Serializable]
        internal sealed class EmptySuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            internal static readonly EmptySuccessReturn EmptySuccess = new EmptySuccessReturn();

            [DebuggerNonUserCode]
            internal EmptySuccessReturn() {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        /// <summary>
        /// Singleton continuation that BindEmptySuccess uses to finish with unit.
        /// </summary>
        [Serializable]
        internal sealed class EmptySuccessAsyncClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
            internal static readonly EmptySuccessAsyncClosure Instance = new EmptySuccessAsyncClosure();

            [DebuggerNonUserCode]
            internal EmptySuccessAsyncClosure() {
            }

            public override FSharpAsync<Unit> Invoke(Unit unit) {
                return AsyncPrimitives.MakeAsync<Unit>(EmptySuccessReturn.EmptySuccess);
            }
        }

        /// <summary>
        /// Runs a computation and then completes with unit; WipeFailedPackageHandler wraps the wipe
        /// with it.
        /// </summary>
        [Serializable]
        internal sealed class BindEmptySuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindEmptySuccess(FSharpAsync<Unit> computation) {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, this.computation, EmptySuccessAsyncClosure.Instance);
            }
        }

        /// <summary>
        /// Final success step with unit for the BindUnitSuccess chain.
        /// </summary>
        [Serializable]
        internal sealed class UnitSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            internal static readonly UnitSuccessReturn UnitSuccessInstance = new UnitSuccessReturn();

            [DebuggerNonUserCode]
            internal UnitSuccessReturn() {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        /// <summary>
        /// Singleton continuation that BindUnitSuccess uses to finish with unit.
        /// </summary>
        [Serializable]
        internal sealed class UnitSuccessAsyncClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
            internal static readonly UnitSuccessAsyncClosure UnitAsyncInstance = new UnitSuccessAsyncClosure();

            [DebuggerNonUserCode]
            internal UnitSuccessAsyncClosure() {
            }

            public override FSharpAsync<Unit> Invoke(Unit unit) {
                return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessReturn.UnitSuccessInstance);
            }
        }

        /// <summary>
        /// Runs a computation and then completes with unit; ReplyAndNotifyNewPackage wraps the
        /// event trigger with it.
        /// </summary>
        [Serializable]
        internal sealed class BindUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindUnitSuccess(FSharpAsync<Unit> computation) {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, this.computation, UnitSuccessAsyncClosure.UnitAsyncInstance);
            }
        }

        /// <summary>
        /// Handles a pin request. It checks that the package is known, increments its pin count,
        /// records the holder name, then continues into AcquirePinAsync with the new count.
        /// </summary>
        [Serializable]
        internal sealed class PinPackageStep : FSharpFunc<Activity, FSharpAsync<Unit>> {
            public PackageCacheAgent @this;
            public Agent.Reply<FSharpOption<IPackageCachePackageHandle>> reply;
            public FilePath packagePath;
            public FSharpOption<string> holder;

            public PinPackageStep(PackageCacheAgent @this, Agent.Reply<FSharpOption<IPackageCachePackageHandle>> reply, FilePath packagePath, FSharpOption<string> holder) {
                this.@this = @this;
                this.reply = reply;
                this.packagePath = packagePath;
                this.holder = holder;
            }

            public override FSharpAsync<Unit> Invoke(Activity activity) {
                // Pins are keyed by the last name of the path, matching the keys in
                // packageAgentsByFilePath, so two paths with the same last name share one count.
                FilePath key = this.packagePath.LastNameAsPath;
                // An unknown package gets a warning and a None reply, because null is None for
                // FSharpOption; no count or holder list is changed.
                if (this.@this.packageAgentsByFilePath.TryGetValue(key, out var _) == false) {
                    this.@this.options.logger.Warning("{agent:l} cannot acquire pin for unknown package: {path}.", this.@this.agentDescriptor, this.packagePath.Name);
                    this.reply.Ok(null);
                    return DefaultAsyncBuilder.Zero();
                }

                // An absent count becomes 1, and an existing count of 2 becomes 3.
                int? existingCount = (this.@this.pinCounts.TryGetValue(key, out var count)) ? new int?(count) : null;
                int newCount = ((existingCount != null) ? (existingCount.GetValueOrDefault() + 1) : 1);
                // SetItem returns a new map that is stored back, so the count is updated before
                // any holder bookkeeping or AcquirePinAsync runs.
                this.@this.pinCounts = this.@this.pinCounts.SetItem(key, newCount);
                FSharpAsync<Unit> defaultValue;
                // Only named pins are recorded in pinHolders; an anonymous pin, where holder is
                // None, raises the count only.
                if (this.holder != null) {
                    string text = this.holder.Value;
                    IReadOnlyDictionary<FilePath, FSharpList<string>> pinHolders = this.@this.pinHolders;
                    FSharpList<string> holderList = null;
                    FSharpOption<FSharpList<string>> existingHolders = ((pinHolders.TryGetValue(key, out holderList)) ? new FSharpOption<FSharpList<string>>(holderList) : null);
                    FSharpList<string> currentHolders = (((object)existingHolders == null) ? FSharpList<string>.Empty : existingHolders.Value);
                    FSharpList<string> tail = FSharpList<string>.Cons(text, FSharpList<string>.Empty);
                    // Appends the holder at the end, which keeps request order. A holder that pins
                    // twice appears twice: ["a"] followed by another pin from "a" gives ["a";
                    // "a"].
                    this.@this.pinHolders = this.@this.pinHolders.SetItem(key, Operators.op_Append(currentHolders, tail));
                    defaultValue = DefaultAsyncBuilder.Zero();
                }
                else {
                    defaultValue = DefaultAsyncBuilder.Zero();
                }
                FSharpAsync<Unit> computation = defaultValue;
                // AcquirePinAsync receives newCount, the value already written to pinCounts,
                // together with the key and the holder.
                FSharpAsync<Unit> computation2 = DefaultAsyncBuilder.Delay<Unit>(new AcquirePinAsync(this.@this, this.reply, this.holder, key, newCount));
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ComputationPassThrough(computation2);
                // Sequences the holder step before pin acquisition; both branches above yield
                // Zero, so the bookkeeping has already happened synchronously by this point.
                return AsyncPrimitives.MakeAsync<Unit>(new SequencedComputation(computation, part2));
            }
        }

        /// <summary>
        /// Adapts a ready computation into a continuation that ignores its unit input.
        /// </summary>
        [Serializable]
        internal sealed class ComputationPassThrough : FSharpFunc<Unit, FSharpAsync<Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ComputationPassThrough(FSharpAsync<Unit> computation2) {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
                return this.computation2;
            }
        }

        [Serializable]
        internal sealed partial class AcquirePinAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public PackageCacheAgent @this;
            public Agent.Reply<FSharpOption<IPackageCachePackageHandle>> reply;
            public FSharpOption<string> holder;
            /// <summary>
            /// The last-name key already used for pinCounts and pinHolders.
            /// </summary>
            public FilePath key;
            /// <summary>
            /// The pin count after this request's increment, for example 1 for a first pin.
            /// </summary>
            public int newCount;
        }

        /// <summary>
        /// Runs computation1, then the computation that part2 returns; PinPackageStep uses it to
        /// order holder bookkeeping before pin acquisition.
        /// </summary>
        [Serializable]
        internal sealed class SequencedComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [DebuggerNonUserCode]
            internal SequencedComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
            }
        }
    }
}
