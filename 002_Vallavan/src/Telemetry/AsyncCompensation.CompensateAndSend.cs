/*
 * Two kinds of asynchronous plumbing are built here as F# function objects: compensation wrappers,
 * and a telemetry upload pipeline. In the first, CompensatedComputation reads the ambient
 * cancellation token and binds it into CancellableComputation, which builds the async from
 * continuations. StartWithCompensation runs the computation with StartWithContinuations and routes
 * its success, error and cancellation into helpers that take the compensation and the caller's
 * three callbacks. In the second, TelemetrySender optionally opens an HttpClient, wraps
 * telemetryStream as JSON content, POSTs it, and hands the response to TelemetryResponseHandler.
 * The sendCount, sendAttemptCount and collectionId ref cells are passed by reference through every
 * step, so every increment is visible to whoever created them.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading;
using Vallavan.Basis;
using Microsoft.FSharp.Core;

namespace Telemetry
{
  internal static partial class AsyncCompensation
  {
    internal sealed partial class CompensatingErrorHandler : FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Stores the compensation and the caller's success, error and cancel callbacks, so that a
      /// later failure can be forwarded along with all of them.
      /// </summary>
      [DebuggerNonUserCode]
      internal CompensatingErrorHandler(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
      {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }
      /// <summary>
      /// Runs when the wrapped computation throws. It tags the exception as the second case of the
      /// three-way choice, so StartCompensated can tell an error apart from a success or a
      /// cancellation.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(System.Exception exn)
      {
        Analysis.AsyncWorkflows.StartCompensated(compensation, FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
        // Returning null is how an F# unit result is represented at runtime, so it is the normal
        // "done" value here.
        return null;
      }
    }
    /// <summary>
    /// Counterpart of CompensatingErrorHandler for cancellation: it receives the
    /// OperationCanceledException and forwards it as the third choice case, with the same
    /// compensation and callbacks.
    /// </summary>
    internal sealed class CompensatingCancelHandler : FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;
      [DebuggerNonUserCode]
      internal CompensatingCancelHandler(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> onError, FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
      {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }
      /// <summary>
      /// The cancellation is passed on as data rather than rethrown, so StartCompensated decides
      /// what runs after the compensation.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(System.OperationCanceledException exn)
      {
        Analysis.AsyncWorkflows.StartCompensated(compensation, FSharpChoice<Microsoft.FSharp.Core.Unit, System.Exception, System.OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
        return null;
      }
    }
    /// <summary>
    /// Takes the (success, error, cancel) tuple that async-from-continuations supplies. Its field
    /// ct is the token the computation will run under.
    /// </summary>
    internal sealed class StartWithCompensation : FSharpFunc<System.Tuple<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public System.Threading.CancellationToken ct;
      [DebuggerNonUserCode]
      internal StartWithCompensation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, System.Threading.CancellationToken ct)
      {
        this.computation = computation;
        this.compensation = compensation;
        this.ct = ct;
      }
      /// <summary>
      /// Unpacks the tuple once, so the continuation and both handlers all share the same three
      /// callbacks.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(System.Tuple<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>, FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>> tupledArg)
      {
        FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> item = tupledArg.Item1;
        FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit> item2 = tupledArg.Item2;
        FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit> item3 = tupledArg.Item3;
        // The success, error and cancel paths each get their own compensating wrapper, so the
        // compensation is involved whichever way the computation ends. Passing ct as Some means
        // cancelling that token cancels this run.
        Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations(computation, new AsyncCompensation.CompensatedContinuation(compensation, item, item2, item3), new AsyncCompensation.CompensatingErrorHandler(compensation, item, item2, item3), new AsyncCompensation.CompensatingCancelHandler(compensation, item, item2, item3), FSharpOption<System.Threading.CancellationToken>.Some(ct));
        return null;
      }
    }
    /// <summary>
    /// Captures the computation and its compensation until the current cancellation token is known.
    /// </summary>
    internal sealed class CancellableComputation : FSharpFunc<System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      [DebuggerNonUserCode]
      internal CancellableComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation)
      {
        this.computation = computation;
        this.compensation = compensation;
      }
      /// <summary>
      /// Builds the async only once a token is supplied, so continuation setup from
      /// BuildContinuations sees the same token the surrounding workflow runs under.
      /// </summary>
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Threading.CancellationToken ct)
      {
        return Microsoft.FSharp.Control.FSharpAsync.FromContinuations(Analysis.AsyncWorkflows.BuildContinuations(computation, compensation, ct));
      }
    }
    /// <summary>
    /// Binds a token-producing async to a binder that turns the token into the next async; ctxt
    /// carries the running workflow's continuations.
    /// </summary>
    internal sealed class BindCancellationToken : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
      [DebuggerNonUserCode]
      internal BindCancellationToken(Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> computation, FSharpFunc<System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }
      /// <summary>
      /// Bind runs computation under ctxt, then calls binder with its result on the same
      /// activation, so cancellation and error routing carry through.
      /// </summary>
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
      }
    }
    /// <summary>
    /// Entry point of the compensation chain: invoking it with unit yields an async that first
    /// reads the ambient token and then runs the compensated computation.
    /// </summary>
    internal sealed class CompensatedComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      [DebuggerNonUserCode]
      internal CompensatedComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> compensation)
      {
        this.computation = computation;
        this.compensation = compensation;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // Async.CancellationToken yields the token of whatever workflow eventually runs this
        // async, not a token fixed when the async is built.
        Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> cancellationToken = Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
        FSharpFunc<System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new AsyncCompensation.CancellableComputation(computation, compensation);
        // MakeAsync wraps the bind step as an async value. Nothing runs until that async is
        // started or awaited.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncCompensation.BindCancellationToken(cancellationToken, binder));
      }
    }
    /// <summary>
    /// Ignores its unit argument and always returns the same stored async, which makes it usable as
    /// the second half of a bind.
    /// </summary>
    internal sealed class ReturnComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
      [DebuggerNonUserCode]
      internal ReturnComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
      {
        this.computation2 = computation2;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        return computation2;
      }
    }
    /// <summary>
    /// Sequences computation1 then the async produced by part2. If computation1 fails or is
    /// cancelled, part2 is never invoked.
    /// </summary>
    internal sealed class ChainFirstStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
      [DebuggerNonUserCode]
      internal ChainFirstStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
      }
    }
    /// <summary>
    /// Same shape as ReturnComputation: a constant function from unit to the stored computation2.
    /// </summary>
    internal sealed class ResumeComputation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2;
      [DebuggerNonUserCode]
      internal ResumeComputation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2)
      {
        this.computation2 = computation2;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        return computation2;
      }
    }
    /// <summary>
    /// Sequencing step used by TelemetrySender: the upload (or the no-op) runs first, then the step
    /// from part2.
    /// </summary>
    internal sealed class ChainSecondStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2;
      [DebuggerNonUserCode]
      internal ChainSecondStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation1, part2);
      }
    }
    /// <summary>
    /// Top of the telemetry send. Its fields hold the shared ref cells, the collector, the events
    /// being sent and the serialized payload stream.
    /// </summary>
    internal sealed class TelemetrySender : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public Serilog.ILogger logger;
      public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;
      public Vallavan.Services.FeatureTelemetry.UsageCounts counts;
      /// <summary>
      /// sendCount is a shared ref cell. Only a delayed step built from it is created here, and
      /// that step runs after the send completes.
      /// </summary>
      public FSharpRef<int> sendCount;
      /// <summary>
      /// Incremented in TelemetryContentPoster before the POST is awaited, so it counts attempts,
      /// including ones that later fail.
      /// </summary>
      public FSharpRef<int> sendAttemptCount;
      public FSharpRef<System.Ulid> collectionId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;
      public System.Collections.Immutable.ImmutableArray<Vallavan.Services.FeatureTelemetry.TelemetryEvent> eventsToCollect;
      /// <summary>
      /// Payload to upload. It becomes the body of the StreamContent, and disposing that content at
      /// the end of its Using also disposes this stream, so the stream serves one send only.
      /// </summary>
      public MemoryStream telemetryStream;
      internal TelemetrySender(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, FSharpRef<int> sendCount, FSharpRef<int> sendAttemptCount, FSharpRef<System.Ulid> collectionId, Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, System.Collections.Immutable.ImmutableArray<Vallavan.Services.FeatureTelemetry.TelemetryEvent> eventsToCollect, MemoryStream telemetryStream)
      {
        this.logger = logger;
        this.pending = pending;
        this.counts = counts;
        this.sendCount = sendCount;
        this.sendAttemptCount = sendAttemptCount;
        this.collectionId = collectionId;
        this.@this = @this;
        this.eventsToCollect = eventsToCollect;
        this.telemetryStream = telemetryStream;
      }
      /// <summary>
      /// Chooses between a real upload and a no-op, then chains the sendCount step after it. Trace:
      /// with sending enabled and the POST throwing, Bind skips the sendCount step; with sending
      /// disabled, the no-op succeeds and the sendCount step still runs.
      /// </summary>
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> item;
        // The environment flag is read each time Invoke runs, not once at construction.
        if (EnvironmentVariables.SendTelemetry)
        {
          // CreateHttpClient is called right here, when Invoke runs. Using then disposes the
          // client when the inner send finishes, fails or is cancelled.
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<System.Net.Http.HttpClient, Microsoft.FSharp.Core.Unit>(Vallavan.Services.VallavanSite.Current.CreateHttpClient("Telemetry"), new AsyncCompensation.TelemetryHttpClientSender(logger, pending, counts, sendAttemptCount, collectionId, this.@this, eventsToCollect, telemetryStream));
          item = computation;
        }
        else
        {
          // The warning is logged each time this send is built while the flag is off, and the
          // async result is an empty Zero.
          logger.Warning("Telemetry send is disabled via an environment variable");
          item = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // Delay defers building the step from sendCount until the chain reaches it, so that step
        // runs only after item completes successfully.
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation3 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new AsyncCompensation.IncrementSendCount(sendCount));
        FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new AsyncCompensation.ResumeComputation(computation3);
        // Runs item first, then computation3 by way of the constant thunk.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncCompensation.ChainSecondStep(item, part2));
      }
    }
    /// <summary>
    /// Receives the HttpClient opened by TelemetrySender and wraps the payload stream as request
    /// content.
    /// </summary>
    internal sealed class TelemetryHttpClientSender : FSharpFunc<System.Net.Http.HttpClient, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public Serilog.ILogger logger;
      public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;
      public Vallavan.Services.FeatureTelemetry.UsageCounts counts;
      public FSharpRef<int> sendAttemptCount;
      public FSharpRef<System.Ulid> collectionId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;
      public System.Collections.Immutable.ImmutableArray<Vallavan.Services.FeatureTelemetry.TelemetryEvent> eventsToCollect;
      public MemoryStream telemetryStream;
      internal TelemetryHttpClientSender(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, FSharpRef<int> sendAttemptCount, FSharpRef<System.Ulid> collectionId, Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, System.Collections.Immutable.ImmutableArray<Vallavan.Services.FeatureTelemetry.TelemetryEvent> eventsToCollect, MemoryStream telemetryStream)
      {
        this.logger = logger;
        this.pending = pending;
        this.counts = counts;
        this.sendAttemptCount = sendAttemptCount;
        this.collectionId = collectionId;
        this.@this = @this;
        this.eventsToCollect = eventsToCollect;
        this.telemetryStream = telemetryStream;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Net.Http.HttpClient client)
      {
        // StreamContent reads telemetryStream from its current position, so the stream must
        // already be positioned at the start of the payload.
        System.Net.Http.StreamContent item = new System.Net.Http.StreamContent(telemetryStream);
        // Using scopes the content to the post-and-handle chain, disposing it (and so the stream)
        // afterwards, whatever the outcome.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<System.Net.Http.StreamContent, Microsoft.FSharp.Core.Unit>(item, new AsyncCompensation.TelemetryContentPoster(logger, pending, counts, sendAttemptCount, collectionId, this.@this, eventsToCollect, client));
      }
    }
    /// <summary>
    /// Holds the same shared state plus the client, and performs the actual POST.
    /// </summary>
    internal sealed class TelemetryContentPoster : FSharpFunc<System.Net.Http.StreamContent, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public Serilog.ILogger logger;
      public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;
      public Vallavan.Services.FeatureTelemetry.UsageCounts counts;
      public FSharpRef<int> sendAttemptCount;
      public FSharpRef<System.Ulid> collectionId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;
      public System.Collections.Immutable.ImmutableArray<Vallavan.Services.FeatureTelemetry.TelemetryEvent> eventsToCollect;
      public System.Net.Http.HttpClient client;
      internal TelemetryContentPoster(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, FSharpRef<int> sendAttemptCount, FSharpRef<System.Ulid> collectionId, Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, System.Collections.Immutable.ImmutableArray<Vallavan.Services.FeatureTelemetry.TelemetryEvent> eventsToCollect, System.Net.Http.HttpClient client)
      {
        this.logger = logger;
        this.pending = pending;
        this.counts = counts;
        this.sendAttemptCount = sendAttemptCount;
        this.collectionId = collectionId;
        this.@this = @this;
        this.eventsToCollect = eventsToCollect;
        this.client = client;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Net.Http.StreamContent content)
      {
        // Marks the body as JSON. This header is set on the content, not on the client, so it
        // applies to this request only.
        content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
        // The attempt counter moves before the request is awaited. For example, one failed and one
        // successful send leave sendAttemptCount at 2.
        sendAttemptCount.contents++;
        // PostAsync is called right here, so the request starts as soon as Invoke runs. AwaitTask
        // only waits on the already running task.
        Microsoft.FSharp.Control.FSharpAsync<System.Net.Http.HttpResponseMessage> a = Microsoft.FSharp.Control.FSharpAsync.AwaitTask<System.Net.Http.HttpResponseMessage>(client.PostAsync(Vallavan.Services.VallavanSite.Current.TelemetryCreate, content));
        // The pending response async is handed to SendTelemetryContinuation together with the
        // shared state.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncCompensation.SendTelemetryContinuation(logger, pending, counts, sendAttemptCount, collectionId, this.@this, eventsToCollect, a));
      }
    }
    /// <summary>
    /// Handles the HTTP response: it stamps the collector's last request time, optionally records
    /// outbound activity, then hands off to ResponseProcessor.
    /// </summary>
    internal sealed class TelemetryResponseHandler : FSharpFunc<System.Net.Http.HttpResponseMessage, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public Serilog.ILogger logger;
      public Vallavan.Services.FeatureTelemetry.PendingTelemetry pending;
      public Vallavan.Services.FeatureTelemetry.UsageCounts counts;
      public FSharpRef<int> sendAttemptCount;
      public FSharpRef<System.Ulid> collectionId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this;
      public System.Collections.Immutable.ImmutableArray<Vallavan.Services.FeatureTelemetry.TelemetryEvent> eventsToCollect;
      internal TelemetryResponseHandler(Serilog.ILogger logger, Vallavan.Services.FeatureTelemetry.PendingTelemetry pending, Vallavan.Services.FeatureTelemetry.UsageCounts counts, FSharpRef<int> sendAttemptCount, FSharpRef<System.Ulid> collectionId, Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollector @this, System.Collections.Immutable.ImmutableArray<Vallavan.Services.FeatureTelemetry.TelemetryEvent> eventsToCollect)
      {
        this.logger = logger;
        this.pending = pending;
        this.counts = counts;
        this.sendAttemptCount = sendAttemptCount;
        this.collectionId = collectionId;
        this.@this = @this;
        this.eventsToCollect = eventsToCollect;
      }
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(System.Net.Http.HttpResponseMessage response)
      {
        // The timestamp is set for every response, before any status code is looked at, using
        // local time with its offset.
        this.@this.lastServiceCollectionRequestTimestamp = FSharpOption<System.DateTimeOffset>.Some(System.DateTimeOffset.Now);
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> item;
        // Exists stops at the first event matching IsPingEventFilter. On an empty eventsToCollect
        // it returns false.
        var exists = Microsoft.FSharp.Collections.SeqModule.Exists<Vallavan.Services.FeatureTelemetry.TelemetryEvent>(
          AsyncCompensation.IsPingEventFilter.Instance,
          eventsToCollect);
        // Both branches produce the same Zero async. The only difference between them is the
        // recording side effect in the else branch.
        if (exists)
        {
          item = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          // Runs only when no event matches the filter, so an empty batch is also recorded as
          // FeatureUsage. The call happens while the handler is being built, not when the returned
          // async runs.
          Vallavan.Services.OutboundActivity.@record(Vallavan.Services.RecordedFlow.FeatureUsage);
          item = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = item;
        // ResponseProcessor gets the response along with all the shared state. Delay defers its
        // work until after the preceding no-op step.
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation3 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new AsyncCompensation.ResponseProcessor(logger, pending, counts, sendAttemptCount, collectionId, this.@this, eventsToCollect, response));
        FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> part2 = new AsyncCompensation.ConstantAsyncThunk(computation3);
        // Sequences the Zero step and then the deferred response processing as one async for the
        // caller.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new AsyncCompensation.BindDeferredStep(computation2, part2));
      }
    }
  }
}
