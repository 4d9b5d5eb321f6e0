/*
 * Builds the F# closure objects a package cache agent uses to turn caller requests into mailbox
 * messages and to run its rescan and release flows as async workflows. Each message mapper holds
 * the request arguments; when PostAndAsyncReply hands it a reply channel, it packs both into one
 * PackageCacheAgentMessage case. For rescan and release, a Delay or Using body posts the message
 * and a Bind step awaits the reply and then ends with unit. The release path also wraps this in a
 * try-with that logs and swallows failures. PackageReleaseStateMachine is the task-based entry
 * that lets a handle release its pin at most once.
 */
#pragma warning disable 8629

using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Agent = Vallavan.Basis.Agent;

namespace PackageCacheAsync
{
    internal static partial class PackageCacheAgentClosures
    {
        [Serializable]
        internal sealed partial class EmptyAsyncContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            /// <summary>
            /// Shared single instance; the continuation holds no state.
            /// </summary>
            internal static readonly EmptyAsyncContinuation Instance = new EmptyAsyncContinuation();

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Completes the activation at once with unit, which F# represents as null, so no
                // work runs before the next continuation.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        /// <summary>
        /// Continuation handed to Bind: it ignores the bound computation's unit result and yields
        /// an async that succeeds immediately.
        /// </summary>
        [Serializable]
        internal sealed class CreateSucceedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            internal static readonly CreateSucceedAsync Instance = new CreateSucceedAsync();

            internal CreateSucceedAsync()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _)
            {
                return AsyncPrimitives.MakeAsync<Unit>(EmptyAsyncContinuation.Instance);
            }
        }

        /// <summary>
        /// Runs the captured computation and then finishes through CreateSucceedAsync, so the
        /// workflow completes only after that computation does; a failure in it is not caught here.
        /// </summary>
        [Serializable]
        internal sealed class BindComputation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;

            internal BindComputation2(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, CreateSucceedAsync.Instance);
            }
        }

        /// <summary>
        /// Stateless mapper: given the reply channel created by a post-and-reply call, it wraps
        /// that channel in a Stop message.
        /// </summary>
        [Serializable]
        internal sealed class ToStopMessage : FSharpFunc<Agent.Reply<Unit>, PackageCacheAgentMessage>
        {
            internal static readonly ToStopMessage Instance = new ToStopMessage();

            internal ToStopMessage()
            {
            }

            public override PackageCacheAgentMessage Invoke(Agent.Reply<Unit> item)
            {
                return PackageCacheAgentMessage.NewStop(item);
            }
        }

        /// <summary>
        /// Delayed body of the rescan workflow; nothing is traced or posted until the async is
        /// started.
        /// </summary>
        [Serializable]
        internal sealed class RescanAsyncBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public PackageCacheAgent @this;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Using disposes the activity when RescanActivityBody's async completes or fails,
                // so the trace spans the whole post-and-reply round trip.
                Activity activity = PackageCacheAgent.trace.Info("RescanAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(activity, new RescanActivityBody(@this));
            }
        }

        /// <summary>
        /// Same immediate unit completion, used by the rescan chain.
        /// </summary>
        [Serializable]
        internal sealed class SucceedWithUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            internal static readonly SucceedWithUnitStep Instance = new SucceedWithUnitStep();

            internal SucceedWithUnitStep()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        /// <summary>
        /// Continuation for BindSucceedStep; it replaces the awaited result with an
        /// already-finished unit async.
        /// </summary>
        [Serializable]
        internal sealed class CreateSucceedStepAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            internal static readonly CreateSucceedStepAsync CompleteUnitAsync = new CreateSucceedStepAsync();

            internal CreateSucceedStepAsync()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _)
            {
                return AsyncPrimitives.MakeAsync<Unit>(SucceedWithUnitStep.Instance);
            }
        }

        /// <summary>
        /// Bind-then-finish step used by RescanActivityBody to await the Rescan reply.
        /// </summary>
        [Serializable]
        internal sealed class BindSucceedStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;

            internal BindSucceedStep(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, CreateSucceedStepAsync.CompleteUnitAsync);
            }
        }

        [Serializable]
        internal sealed partial class RescanActivityBody : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            public PackageCacheAgent @this;

            public override FSharpAsync<Unit> Invoke(Activity activity)
            {
                // The activity argument is only held open by Using and is not read here. The post
                // uses the ambient token from Agent.AgentCancellation; the release path passes
                // null instead.
                FSharpAsync<Unit> reply = @this.PostAndAsyncReply<Unit>(ToRescanMessage.Instance, Agent.AgentCancellation.AmbientPostToken);
                // Binding the reply makes the returned async complete only once the Rescan message
                // has been answered.
                return AsyncPrimitives.MakeAsync<Unit>(new BindSucceedStep(reply));
            }
        }

        /// <summary>
        /// Stateless mapper that builds the Rescan message around the reply channel.
        /// </summary>
        [Serializable]
        internal sealed class ToRescanMessage : FSharpFunc<Agent.Reply<Unit>, PackageCacheAgentMessage>
        {
            internal static readonly ToRescanMessage Instance = new ToRescanMessage();

            internal ToRescanMessage()
            {
            }

            public override PackageCacheAgentMessage Invoke(Agent.Reply<Unit> item)
            {
                return PackageCacheAgentMessage.NewRescan(item);
            }
        }

        /// <summary>
        /// Holds the GetOrAdd arguments until PostAndAsyncReply supplies a channel for the
        /// resulting module agent.
        /// </summary>
        [Serializable]
        internal sealed class GetOrAddMessageMapper : FSharpFunc<Agent.Reply<IPackageCacheModuleAgent>, PackageCacheAgentMessage>
        {
            public IFileAccessor package;
            /// <summary>
            /// Optional module definition and package signature are forwarded as they are; None
            /// stays None.
            /// </summary>
            public FSharpOption<Module> moduleDefinitionOpt;
            public FSharpOption<PackageSignature> packageSignatureOpt;

            internal GetOrAddMessageMapper(IFileAccessor package, FSharpOption<Module> moduleDefinitionOpt, FSharpOption<PackageSignature> packageSignatureOpt)
            {
                this.package = package;
                this.moduleDefinitionOpt = moduleDefinitionOpt;
                this.packageSignatureOpt = packageSignatureOpt;
            }

            public override PackageCacheAgentMessage Invoke(Agent.Reply<IPackageCacheModuleAgent> reply)
            {
                return PackageCacheAgentMessage.NewGetOrAdd(package, moduleDefinitionOpt, packageSignatureOpt, reply);
            }
        }

        /// <summary>
        /// Acquire request with no holder; the reply is an option, so a lookup may answer None.
        /// </summary>
        [Serializable]
        internal sealed class AcquirePackageMessageMapper : FSharpFunc<Agent.Reply<FSharpOption<IPackageCachePackageHandle>>, PackageCacheAgentMessage>
        {
            public FilePath path;

            internal AcquirePackageMessageMapper(FilePath path)
            {
                this.path = path;
            }

            public override PackageCacheAgentMessage Invoke(Agent.Reply<FSharpOption<IPackageCachePackageHandle>> reply)
            {
                // null is F#'s representation of None for the holder option, so this message
                // carries no holder.
                return PackageCacheAgentMessage.NewAcquirePackage(path, null, reply);
            }
        }

        /// <summary>
        /// Acquire request that names a holder alongside the path.
        /// </summary>
        [Serializable]
        internal sealed class AcquirePackageWithHolderMapper : FSharpFunc<Agent.Reply<FSharpOption<IPackageCachePackageHandle>>, PackageCacheAgentMessage>
        {
            public FilePath path;
            public string holder;

            internal AcquirePackageWithHolderMapper(FilePath path, string holder)
            {
                this.path = path;
                this.holder = holder;
            }

            public override PackageCacheAgentMessage Invoke(Agent.Reply<FSharpOption<IPackageCachePackageHandle>> reply)
            {
                // Some wraps holder unconditionally, so a null holder string still yields Some
                // rather than None.
                return PackageCacheAgentMessage.NewAcquirePackage(path, FSharpOption<string>.Some(holder), reply);
            }
        }

        /// <summary>
        /// Per-path wipe, unlike ToWipeCleanMessage, which carries no path.
        /// </summary>
        [Serializable]
        internal sealed class WipeCleanPackageMapper : FSharpFunc<Agent.Reply<Unit>, PackageCacheAgentMessage>
        {
            public FilePath path;

            internal WipeCleanPackageMapper(FilePath path)
            {
                this.path = path;
            }

            public override PackageCacheAgentMessage Invoke(Agent.Reply<Unit> reply)
            {
                return PackageCacheAgentMessage.NewWipeCleanPackage(path, reply);
            }
        }

        /// <summary>
        /// Stateless mapper that builds the path-less WipeClean message.
        /// </summary>
        [Serializable]
        internal sealed class ToWipeCleanMessage : FSharpFunc<Agent.Reply<Unit>, PackageCacheAgentMessage>
        {
            internal static readonly ToWipeCleanMessage Instance = new ToWipeCleanMessage();

            internal ToWipeCleanMessage()
            {
            }

            public override PackageCacheAgentMessage Invoke(Agent.Reply<Unit> item)
            {
                return PackageCacheAgentMessage.NewWipeClean(item);
            }
        }

        [Serializable]
        internal sealed partial class ReleaseFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public PackageCacheAgent @this;
            public FilePath localPath;

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex)
            {
                // ErrorSafely logs with the agent descriptor and only the path's Name, not its
                // full location.
                Typex_ILogger.ErrorSafely(@this.options.logger, ex, "{agent:l} failed to release pin on {path}.", new object[] { @this.agentDescriptor, localPath.Name });
                // Returning Some marks the exception as handled. Because the handler is the empty
                // Zero workflow, every release failure ends as a normal unit completion and is not
                // raised to the caller.
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        [Serializable]
        internal sealed partial class TryWithReleaseBody : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public PackageCacheAgent @this;
            public FilePath localPath;
            public FSharpAsync<Unit> computation;

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new ReleaseFailureHandler(@this, localPath));
            }
        }

        /// <summary>
        /// Builds the guarded release workflow for one path and optional holder.
        /// </summary>
        [Serializable]
        internal sealed class ReleasePackageBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public PackageCacheAgent @this;
            public FilePath localPath;
            public FSharpOption<string> holder;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Delay defers PostReleaseBody until the try-with starts it, so an exception
                // thrown while posting is raised inside the protected region and caught by
                // ReleaseFailureHandler.
                FSharpAsync<Unit> release = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PostReleaseBody(@this, localPath, holder));
                return AsyncPrimitives.MakeAsync<Unit>(new TryWithReleaseBody(@this, localPath, release));
            }
        }

        /// <summary>
        /// Immediate unit completion used by the release chain.
        /// </summary>
        [Serializable]
        internal sealed class SucceedWithUnitTail : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            internal static readonly SucceedWithUnitTail Instance = new SucceedWithUnitTail();

            internal SucceedWithUnitTail()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        /// <summary>
        /// Continuation for BindSucceedTail; it ends the release workflow with unit once the reply
        /// has arrived.
        /// </summary>
        [Serializable]
        internal sealed class CreateSucceedTailAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            internal static readonly CreateSucceedTailAsync Instance = new CreateSucceedTailAsync();

            internal CreateSucceedTailAsync()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _)
            {
                return AsyncPrimitives.MakeAsync<Unit>(SucceedWithUnitTail.Instance);
            }
        }

        /// <summary>
        /// Bind-then-finish step that awaits the ReleasePackage reply.
        /// </summary>
        [Serializable]
        internal sealed class BindSucceedTail : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;

            internal BindSucceedTail(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, CreateSucceedTailAsync.Instance);
            }
        }

        [Serializable]
        internal sealed partial class PostReleaseBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public PackageCacheAgent @this;
            public FilePath localPath;
            public FSharpOption<string> holder;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Posts ReleasePackage with null in the argument where the rescan path passes the
                // ambient post token.
                FSharpAsync<Unit> reply = @this.PostAndAsyncReply<Unit>(new ToReleaseMessage(localPath, holder), null);
                return AsyncPrimitives.MakeAsync<Unit>(new BindSucceedTail(reply));
            }
        }

        /// <summary>
        /// Carries the path and the holder option through unchanged, None or Some, together with
        /// the reply channel.
        /// </summary>
        [Serializable]
        internal sealed class ToReleaseMessage : FSharpFunc<Agent.Reply<Unit>, PackageCacheAgentMessage>
        {
            public FilePath localPath;
            public FSharpOption<string> holder;

            internal ToReleaseMessage(FilePath localPath, FSharpOption<string> holder)
            {
                this.localPath = localPath;
                this.holder = holder;
            }

            public override PackageCacheAgentMessage Invoke(Agent.Reply<Unit> reply)
            {
                return PackageCacheAgentMessage.NewReleasePackage(localPath, holder, reply);
            }
        }

        /// <summary>
        /// Releases a handle's pin at most once and does not throw; a repeated call returns at
        /// once, and a failure is logged.
        /// </summary>
        internal static async ValueTask PackageReleaseStateMachine(PackageCachePackageHandle handle)
        {
            // Atomically sets disposed to 1 and reads the prior value, so with two concurrent
            // callers exactly one sees 0 and goes on. The flag stays 1 even if the release below
            // fails, so the release is not retried.
            if (Interlocked.Exchange(ref handle.disposed, 1) != 0)
            {
                return;
            }

            try
            {
                // StartImmediateAsTask runs the F# async on the current thread until its first
                // asynchronous wait, then exposes it as a Task. Null is None for the cancellation
                // token option, so no token is passed.
                await FSharpAsync.StartImmediateAsTask<Unit>(handle.agent.PostReleaseAsync(handle.localPath, handle.holder), null);
            }
            catch (Exception ex)
            {
                // The exception is logged with the path name and swallowed, so disposing a handle
                // does not throw.
                Typex_ILogger.ErrorSafely(handle.logger, ex, "PackageCachePackageHandle: failed releasing pin on {path}.", new object[] { handle.localPath.Name });
            }
        }
    }
}
