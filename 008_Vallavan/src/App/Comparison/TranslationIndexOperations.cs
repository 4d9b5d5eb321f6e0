/*
 * Completes a workspace translation-index request once each object agent it waits on is ready,
 * counting down a shared value in pending. StartTranslationIndexCreation is called per object
 * agent and either signals at once or registers a one-time handler that signals later.
 * SignalObjectIndexCompletion decrements the count and finishes the request on the last signal.
 */
using static Vallavan.FSharpRuntimeHelpers;
using Aether;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Syntax;

#nullable disable

#pragma warning disable CS0660
#pragma warning disable CS0661
#pragma warning disable FS1182
#pragma warning disable FS3370
#pragma warning disable FS3534
namespace App.Comparison {

static internal class TranslationIndexOperations
{
internal static void SignalObjectIndexCompletion(global::Vallavan.Index.Xliff.WorkspaceLanguageTranslationIndexAgent @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Index.Xliff.ObjectLanguageTranslationKey> keys, global::Microsoft.FSharp.Core.FSharpRef<int> pending, global::Microsoft.FSharp.Core.Unit unitVar1797) {
// Because the decrement is atomic, only the call that takes pending from 1 to 0 gets through, so
// the log, reply and event happen once per request. If pending starts at 3, the third signal is
// the one that completes.
if (System.Threading.Interlocked.Decrement(ref pending.__n2098b98d10a868cb929947c5) == 0)
{
@this.logger.Debug<int>("Notifying {Count} language translation index result(s)", keys.Length);
reply.Ok((global::Microsoft.FSharp.Core.Unit)null);
@this.objectTranslationIndexCreated.Trigger(keys);
}
}

internal static void StartTranslationIndexCreation(global::Vallavan.Index.Xliff.WorkspaceLanguageTranslationIndexAgent @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Index.Xliff.ObjectLanguageTranslationKey> keys, global::Microsoft.FSharp.Core.FSharpRef<int> pending, global::Vallavan.Index.Xliff.ObjectLanguageTranslationIndexAgent objectAgent) {
if (objectAgent.IsReady)
{
SignalObjectIndexCompletion(@this, reply, keys, pending, null);
return;
}

// Runs when the object agent raises its translation-validated event; the context argument is
// ignored.
Func<global::Driver.DriverValidationContext, global::System.Threading.Tasks.Task> handler = delegate(global::Driver.DriverValidationContext _)
{
SignalObjectIndexCompletion(@this, reply, keys, pending, null);
return global::System.Threading.Tasks.Task.CompletedTask;
};

Func<global::System.Threading.Tasks.Task> awaitReadiness = delegate
{
global::Vallavan.Index.OneTimeHandlerExtension.once<global::Driver.DriverValidationContext>(objectAgent.anonObject_DriverLanguageTranslationValidated, handler, null, null, (global::Microsoft.FSharp.Core.Unit)null);
return global::System.Threading.Tasks.Task.CompletedTask;
};

// Subscribes directly when there is no synchronization context and the default scheduler is
// current. Otherwise the subscription is queued on the thread pool with Task.Run and is not
// awaited.
if (System.Threading.SynchronizationContext.Current == null && object.ReferenceEquals(global::System.Threading.Tasks.TaskScheduler.Current, global::System.Threading.Tasks.TaskScheduler.Default))
{
awaitReadiness();
}
else
{
global::System.Threading.Tasks.Task.Run(awaitReadiness);
}
}
}
}
