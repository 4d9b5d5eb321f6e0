/*
 * Turns an HTTP response into a SparqlResultsStream, and turns a SPARQL query into an asynchronous
 * sequence of JSON-deserialized results, using small function objects that the F# async and
 * AsyncSeq builders chain together. For a response, ProcessResponseDelayFunc reads the body stream
 * and BindResultsStream passes it to ParseResultsClosure. That closure first records the media
 * type in a shared reference cell, with any exception swallowed, and only then wraps the stream
 * with the recorded format. For a query, ExecuteSparqlQuery awaits the results stream,
 * UsingResultsStream ties its disposal to the enumeration, and CollectSparqlJsonItems re-emits
 * each deserialized item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using FSharp.Control;
using Vallavan.Graph.Sparql;
using Vallavan.Graph.Server;

namespace GraphServerAsync
{
  internal static partial class ClientStatics
  {
    internal sealed partial class ProcessResponseDelayFunc : FSharpFunc<Unit, FSharpAsync<SparqlResultsStream>>
    {
      /// <summary>
      /// Only captures the token and response; nothing is read from the response until Invoke runs.
      /// </summary>
      internal ProcessResponseDelayFunc(CancellationToken cancellationToken, HttpResponseMessage responseMessage)
      {
        this.cancellationToken = cancellationToken;
        this.responseMessage = responseMessage;
      }

      public override FSharpAsync<SparqlResultsStream> Invoke(Unit unitVar)
      {
        // The body read starts when Invoke is called, that is when the delayed async is started,
        // and the captured token can cancel it.
        FSharpAsync<Stream> computation = FSharpAsync.AwaitTask<Stream>(responseMessage.Content.ReadAsStreamAsync(cancellationToken));
        // The stream task is awaited inside BindResultsStream, which hands the stream to
        // ParseResultsClosure together with this same response so its headers can be inspected.
        return AsyncPrimitives.MakeAsync<SparqlResultsStream>(new ClientStatics.BindResultsStream(responseMessage, computation));
      }
    }

    [Serializable]
    internal sealed class ParseResultsClosure : FSharpFunc<Stream, FSharpAsync<SparqlResultsStream>>
    {
      public HttpResponseMessage responseMessage;

      internal ParseResultsClosure(HttpResponseMessage responseMessage)
      {
        this.responseMessage = responseMessage;
      }

      public override FSharpAsync<SparqlResultsStream> Invoke(Stream stream)
      {
        // Reference cell starting as None; DetectResultsFormat writes it and CreateResultsStream
        // reads it, so both closures must be given this one instance.
        FSharpRef<FSharpOption<SparqlResultsFormat>> resultsFormat = new FSharpRef<FSharpOption<SparqlResultsFormat>>((FSharpOption<SparqlResultsFormat>)null);
        FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ClientStatics.DetectResultsFormat(responseMessage, resultsFormat));
        // Any exception during detection is swallowed, for example a NullReferenceException when
        // the response carries no Content-Type header. The cell then stays None and the results
        // stream is still produced.
        FSharpAsync<Unit> computation2 = AsyncPrimitives.MakeAsync<Unit>(new ClientStatics.ExceptionSuppressor(computation1));
        // Delayed so that the cell is read only after detection has finished; reading
        // resultsFormat.contents here, eagerly, would always see the initial None.
        FSharpAsync<SparqlResultsStream> part2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<SparqlResultsStream>(new ClientStatics.CreateResultsStream(stream, resultsFormat));
        FSharpFunc<Unit, FSharpAsync<SparqlResultsStream>> part1 = new ClientStatics.ReturnComputation(part2);
        // Runs the guarded detection to completion first, then continues with the stream
        // construction through ReturnComputation.
        return AsyncPrimitives.MakeAsync<SparqlResultsStream>(new ClientStatics.SequenceComputation(computation2, part1));
      }
    }

    [Serializable]
    internal sealed class BindResultsStream : FSharpFunc<AsyncActivation<SparqlResultsStream>, AsyncReturn>
    {
      public HttpResponseMessage responseMessage;

      public FSharpAsync<Stream> computation;

      internal BindResultsStream(HttpResponseMessage responseMessage, FSharpAsync<Stream> computation)
      {
        this.responseMessage = responseMessage;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<SparqlResultsStream> ctxt)
      {
        // Awaits the body stream, then continues with ParseResultsClosure on it, completing ctxt
        // with whatever SparqlResultsStream that closure produces.
        return AsyncPrimitives.Bind<SparqlResultsStream, Stream>(ctxt, computation, new ClientStatics.ParseResultsClosure(responseMessage));
      }
    }

    [Serializable]
    internal sealed class IgnoreExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
      /// <summary>
      /// The handler keeps no state, so a single shared instance serves every ExceptionSuppressor.
      /// </summary>
      internal static readonly IgnoreExceptionHandler Instance = new IgnoreExceptionHandler();

      internal IgnoreExceptionHandler()
      {
      }

      /// <summary>
      /// Handles every exception alike by returning Some of an empty unit computation, so the
      /// surrounding try-with completes normally; returning None would instead let the exception
      /// propagate.
      /// </summary>
      public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
      {
        return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
      }
    }

    [Serializable]
    internal sealed class ExceptionSuppressor : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation;

      internal ExceptionSuppressor(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        // Runs computation inside a try-with whose handler turns any failure into a normal unit
        // result.
        return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ClientStatics.IgnoreExceptionHandler.Instance);
      }
    }

    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<SparqlResultsStream>>
    {
      public FSharpAsync<SparqlResultsStream> computation2;

      internal ReturnComputation(FSharpAsync<SparqlResultsStream> computation2)
      {
        this.computation2 = computation2;
      }

      public override FSharpAsync<SparqlResultsStream> Invoke(Unit unitVar0)
      {
        // Ignores the unit result of the previous step and continues with the captured
        // computation.
        return computation2;
      }
    }

    [Serializable]
    internal sealed class SequenceComputation : FSharpFunc<AsyncActivation<SparqlResultsStream>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation1;

      public FSharpFunc<Unit, FSharpAsync<SparqlResultsStream>> part2;

      internal SequenceComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<SparqlResultsStream>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override AsyncReturn Invoke(AsyncActivation<SparqlResultsStream> ctxt)
      {
        // Runs computation1 first and, once it completes, lets part2 supply the computation that
        // produces the final result.
        return AsyncPrimitives.Bind<SparqlResultsStream, Unit>(ctxt, computation1, part2);
      }
    }

    [Serializable]
    internal sealed class DetectResultsFormat : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public HttpResponseMessage responseMessage;

      /// <summary>
      /// The same cell that CreateResultsStream reads; this closure is the only writer.
      /// </summary>
      public FSharpRef<FSharpOption<SparqlResultsFormat>> resultsFormat;

      internal DetectResultsFormat(HttpResponseMessage responseMessage, FSharpRef<FSharpOption<SparqlResultsFormat>> resultsFormat)
      {
        this.responseMessage = responseMessage;
        this.resultsFormat = resultsFormat;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        MediaTypeHeaderValue contentType = responseMessage.Content.Headers.ContentType;
        // Stores whatever TryParse returns for the media type; if the header is missing, reading
        // MediaType throws and the cell keeps None.
        resultsFormat.contents = SparqlResultsFormat.TryParse(contentType.MediaType);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    [Serializable]
    internal sealed class CreateResultsStream : FSharpFunc<Unit, FSharpAsync<SparqlResultsStream>>
    {
      public Stream stream;

      public FSharpRef<FSharpOption<SparqlResultsFormat>> resultsFormat;

      internal CreateResultsStream(Stream stream, FSharpRef<FSharpOption<SparqlResultsFormat>> resultsFormat)
      {
        this.stream = stream;
        this.resultsFormat = resultsFormat;
      }

      public override FSharpAsync<SparqlResultsStream> Invoke(Unit unitVar)
      {
        // The format may be None when detection threw or TryParse found no match; the stream is
        // wrapped either way.
        SparqlResultsStream sparqlStream = new SparqlResultsStream(stream, resultsFormat.contents);
        return AsyncPrimitives.MakeAsync<SparqlResultsStream>(new ClientStatics.ReturnResultsStream(sparqlStream));
      }
    }

    [Serializable]
    internal sealed class ReturnResultsStream : FSharpFunc<AsyncActivation<SparqlResultsStream>, AsyncReturn>
    {
      public SparqlResultsStream value;

      internal ReturnResultsStream(SparqlResultsStream value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<SparqlResultsStream> ctxt)
      {
        // Completes at once with the already built stream; there is nothing further to await.
        return AsyncActivation<SparqlResultsStream>.Success(ctxt, value);
      }
    }

    [Serializable]
    internal sealed class DeserializeJsonStream<TResult> : FSharpFunc<CancellationToken, IAsyncEnumerable<TResult>>
    {
      public SparqlResultsStream sparqlStream;

      public FSharpOption<JsonSerializerOptions> serializerOptions;

      internal DeserializeJsonStream(SparqlResultsStream sparqlStream, FSharpOption<JsonSerializerOptions> serializerOptions)
      {
        this.sparqlStream = sparqlStream;
        this.serializerOptions = serializerOptions;
      }

      public override IAsyncEnumerable<TResult> Invoke(CancellationToken cancellationToken)
      {
        // An F# None option is represented as null, so this branch handles the case where no
        // options were supplied.
        if ((object)serializerOptions == null)
        {
          // Passing null options makes the serializer use its defaults; items of TResult are read
          // lazily from byn as the sequence is enumerated, and the token can cancel that.
          return JsonSerializer.DeserializeAsyncEnumerable<TResult>(sparqlStream.byn, (JsonSerializerOptions)null, cancellationToken);
        }
        FSharpOption<JsonSerializerOptions> clo = serializerOptions;
        return JsonSerializer.DeserializeAsyncEnumerable<TResult>(sparqlStream.byn, clo.Value, cancellationToken);
      }
    }

    [Serializable]
    internal sealed class DeserializeAsyncSequence<TResult> : FSharpFunc<Unit, IAsyncEnumerable<TResult>>
    {
      public SparqlResultsStream sparqlStream;

      public FSharpOption<JsonSerializerOptions> serializerOptions;

      internal DeserializeAsyncSequence(SparqlResultsStream sparqlStream, FSharpOption<JsonSerializerOptions> serializerOptions)
      {
        this.sparqlStream = sparqlStream;
        this.serializerOptions = serializerOptions;
      }

      public override IAsyncEnumerable<TResult> Invoke(Unit unitVar)
      {
        // FSharpAsync.CancellationToken yields the token of the async computation that enumerates
        // this sequence, so cancelling the enumeration also cancels deserialization.
        return AsyncSeqExtensions.asyncSeq.Bind<CancellationToken, TResult>(FSharpAsync.CancellationToken, new ClientStatics.DeserializeJsonStream<TResult>(sparqlStream, serializerOptions));
      }
    }

    [Serializable]
    internal sealed class CollectSparqlJsonItems<TResult> : FSharpFunc<SparqlResultsStream, IAsyncEnumerable<TResult>>
    {
      public FSharpOption<JsonSerializerOptions> serializerOptions;

      internal CollectSparqlJsonItems(FSharpOption<JsonSerializerOptions> serializerOptions)
      {
        this.serializerOptions = serializerOptions;
      }

      public override IAsyncEnumerable<TResult> Invoke(SparqlResultsStream sparqlStream)
      {
        // Collecting each item into a one-element sequence yields the same items in the same
        // order, re-emitting the deserialized results through AsyncSeq.
        return AsyncSeq.collect<TResult, TResult>(ClientStatics.SingletonSequence<TResult>.Instance, SparqlHttpClient.DeserializeSparqlJsonStreamAsync<TResult>(sparqlStream, serializerOptions));
      }
    }

    [Serializable]
    internal sealed class UsingResultsStream<TResult> : FSharpFunc<SparqlResultsStream, IAsyncEnumerable<TResult>>
    {
      public FSharpOption<JsonSerializerOptions> serializerOptions;

      internal UsingResultsStream(FSharpOption<JsonSerializerOptions> serializerOptions)
      {
        this.serializerOptions = serializerOptions;
      }

      public override IAsyncEnumerable<TResult> Invoke(SparqlResultsStream sparqlStream)
      {
        // Using disposes the SparqlResultsStream when enumeration ends, fails or is stopped early,
        // so the stream stays open only while items are being read.
        return AsyncSeqExtensions.asyncSeq.Using<SparqlResultsStream, TResult>(sparqlStream, new ClientStatics.CollectSparqlJsonItems<TResult>(serializerOptions));
      }
    }

    [Serializable]
    internal sealed class ExecuteSparqlQuery<TResult> : FSharpFunc<Unit, IAsyncEnumerable<TResult>>
    {
      public SparqlHttpClient @this;

      public string query;

      public FSharpOption<JsonSerializerOptions> serializerOptions;

      public override IAsyncEnumerable<TResult> Invoke(Unit unitVar)
      {
        // Awaits the results stream for the query with a JSON accept, then yields its items
        // through UsingResultsStream. No constructor sets @this, query or serializerOptions, so
        // they must be assigned before Invoke.
        return AsyncSeqExtensions.asyncSeq.Bind<SparqlResultsStream, TResult>(this.@this.ExecuteSparqlAcceptJsonAsync(query), new ClientStatics.UsingResultsStream<TResult>(serializerOptions));
      }
    }

    [Serializable]
    internal sealed class SingletonSequence<TResult> : FSharpFunc<TResult, IAsyncEnumerable<TResult>>
    {
      /// <summary>
      /// Stateless, so one shared instance exists per TResult.
      /// </summary>
      internal static readonly SingletonSequence<TResult> Instance = new SingletonSequence<TResult>();

      internal SingletonSequence()
      {
      }

      public override IAsyncEnumerable<TResult> Invoke(TResult result)
      {
        // Wraps one item as a sequence of exactly one element, which collect then flattens.
        return AsyncSeq.singleton<TResult>(result);
      }
    }
  }
}
