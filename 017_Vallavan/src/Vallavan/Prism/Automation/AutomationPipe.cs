using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using App.Serialization;
using Microsoft.FSharp.Core;
using Dispatcher = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonElement, Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Threading.Tasks.Task<object>>>>;

namespace Vallavan.Prism.Automation
{
    /// <summary>Client and listener for the Prism automation wire protocol.</summary>
    /// <remarks>Line-delimited JSON over a single named pipe, one connection per request, every exchange under a
    /// timeout. Payloads stay <see cref="T:System.Text.Json.JsonElement"/>.</remarks>
    public static class AutomationPipe
    {
        internal static JsonSerializerOptions options => SerializationDefaults.SharedJsonOptions;

        internal static JsonSerializerOptions WriteOptions => SerializationDefaults.DefaultJsonOptions;

        internal static UTF8Encoding utf8 => SerializationDefaults.Utf8NoBom;

        internal static TimeSpan requestTimeout => SerializationDefaults.DefaultTimeout;

        /// <summary>True when work may start on the calling thread rather than on the thread pool.</summary>
        private static bool CanRunInline() =>
            SynchronizationContext.Current == null && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default);

        /// <summary>Wraps a body as a function of its cancellation token; a token already cancelled yields a cancelled task.</summary>
        private static FSharpFunc<CancellationToken, Task<T>> Cancellable<T>(Func<CancellationToken, Task<T>> body)
        {
            // The choice is made once, when the function is built, so the later call runs inline
            // or on the pool according to the context that built it.
            bool runInline = CanRunInline();
            return FSharpFunc<CancellationToken, Task<T>>.FromConverter(token =>
            {
                // A token already cancelled returns a cancelled task before the body starts, so no
                // pipe is opened for a call that will not be used.
                if (token.IsCancellationRequested)
                    return Task.FromCanceled<T>(token);
                // Running inline only with no synchronization context and the default scheduler
                // keeps the body from being posted back to a UI or custom scheduler.
                return runInline ? body(token) : Task.Run(() => body(token), token);
            });
        }

        /// <summary>One request, one connection: connect to the named pipe, exchange a line of JSON each way, and read back the result. Both windows are bounded by their timeouts, so neither a host that never starts nor one that stops answering can hold this call forever. A timeout of either window is a <see cref="T:System.TimeoutException"/>; the host reporting a failure is an <see cref="T:System.InvalidOperationException"/>, and that failure is not retried.</summary>
        /// <param name="pipeName">The pipe to connect to.</param>
        /// <param name="connectTimeout">How long the connection itself may take before giving up.</param>
        /// <param name="replyTimeout">How long the host may take to answer once connected.</param>
        /// <param name="method">The protocol method to call.</param>
        /// <param name="request">The method's request body.</param>
        public static FSharpFunc<CancellationToken, Task<TResult>> callAsync<TRequest, TResult>(string pipeName, TimeSpan connectTimeout, TimeSpan replyTimeout, string method, TRequest request) =>
            Cancellable<TResult>(async cancellationToken =>
            {
                // The period names the local machine, so this client only ever reaches a pipe on
                // the same computer.
                await using var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);

                try
                {
                    // Connection and reply have separate budgets: a host that is not running fails
                    // here, one that accepts but stalls fails on the reply timer.
                    await pipe.ConnectAsync(connectTimeout, cancellationToken);
                }
                catch (TimeoutException)
                {
                    // The rethrow replaces the framework message with one naming the pipe and the
                    // time allowed.
                    throw new TimeoutException(
                        $"Prism did not accept the connection on pipe '{pipeName}' within {connectTimeout.TotalSeconds} s");
                }

                // Both reader and writer leave the pipe open on disposal, since the pipe is
                // disposed separately by its own using.
                using var reader = new StreamReader(pipe, utf8, false, 4096, true);
                await using var writer = new StreamWriter(pipe, utf8, 4096, true);

                // The request body is turned into a JsonElement first so the envelope carries it
                // untouched whatever its type.
                var envelope = new Request(method, JsonSerializer.SerializeToElement(request, typeof(TRequest), options));
                string line = JsonSerializer.Serialize(envelope, typeof(Request), WriteOptions);

                using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                // One timer covers writing, flushing and reading the answer, so replyTimeout
                // bounds the whole exchange after connecting rather than each step.
                timeout.CancelAfter(replyTimeout);

                string answer;
                try
                {
                    await writer.WriteLineAsync(line.AsMemory(), timeout.Token);
                    await writer.FlushAsync(timeout.Token);

                    answer = await reader.ReadLineAsync(timeout.Token);
                }
                catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
                {
                    throw new TimeoutException(
                        "Prism did not answer '" + method + "' within " + replyTimeout.TotalSeconds.ToString(CultureInfo.InvariantCulture) + " s");
                }

                Response response = JsonSerializer.Deserialize<Response>(answer, WriteOptions);

                // An error from the host is raised as InvalidOperationException and not retried,
                // so handler failures stay separate from timeouts.
                if (response.Error != null)
                    throw new InvalidOperationException(response.Error.Value);

                JsonElement result = response.Result.Value;
                // The result is deserialized from its raw text with the write options, matching
                // how the host serialized it.
                return JsonSerializer.Deserialize<TResult>(result.GetRawText(), WriteOptions);
            });

        /// <summary>Waits, under a cancellation token, until the other end of the pipe goes away. The end of the stream or a failed read cancels <paramref name="gone"/>, so a request still being dispatched for that connection is released.</summary>
        /// <param name="pipe">The open pipe end whose disconnection is being waited for.</param>
        /// <param name="gone">Cancelled when the other end is found to have gone.</param>
        internal static FSharpFunc<CancellationToken, Task<Unit>> watchDisconnection(PipeStream pipe, CancellationTokenSource gone) =>
            Cancellable<Unit>(async token =>
            {
                try
                {
                    // The request line has already been read, so any byte or end of stream here
                    // comes from the client after its request; a count of zero means it closed its
                    // end.
                    int count = await pipe.ReadAsync(new Memory<byte>(new byte[1]), token);
                    if (count == 0)
                        gone.Cancel();
                }
                catch (OperationCanceledException)
                {
                    // The watch was called off; the other end is still there.
                }
                catch (Exception)
                {
                    gone.Cancel();
                }

                return null;
            });

        /// <summary>Exchanges one request line for its response: the line is read from the caller, the dispatch returns the result to report or raises the error to be sent back.</summary>
        /// <param name="dispatch">Routes a request by method to its handler; an exception it raises is reported back in the response.</param>
        /// <param name="pipe">The open server end the connection arrived on.</param>
        internal static FSharpFunc<CancellationToken, Task<Unit>> answerAsync(Dispatcher dispatch, NamedPipeServerStream pipe) =>
            Cancellable<Unit>(async closing =>
            {
                // The session owns the pipe and disposes it on every path, including a request
                // line that never arrives.
                await using (pipe)
                {
                    using var reader = new StreamReader(pipe, utf8, false, 4096, true);
                    await using var writer = new StreamWriter(pipe, utf8, 4096, true);

                    using var waiting = CancellationTokenSource.CreateLinkedTokenSource(closing);
                    // The request line must arrive within the shared request timeout; a client
                    // that connects and sends nothing is dropped when it runs out.
                    waiting.CancelAfter(requestTimeout);

                    string line = await ReadLineAsync(reader, waiting);
                    // A null line covers end of stream, a cancelled read and a timed-out read; in
                    // each case nothing is dispatched and no reply is written.
                    if (line != null)
                    {
                        using var gone = CancellationTokenSource.CreateLinkedTokenSource(closing);
                        using var answered = CancellationTokenSource.CreateLinkedTokenSource(closing);
                        // The watch runs beside the dispatch so that a client hanging up
                        // mid-request cancels gone, which releases the handler and the reply write
                        // below.
                        Task<Unit> watching = watchDisconnection(pipe, gone).Invoke(answered.Token);

                        try
                        {
                            // Handlers receive the gone token, so they are cancelled both when the
                            // host closes and when the client disconnects.
                            Response response = await DispatchAsync(dispatch, line, gone);

                            string reply = JsonSerializer.Serialize(response, typeof(Response), WriteOptions);

                            // The reply is written under gone, so a write to a client that has
                            // left is abandoned rather than blocking.
                            await writer.WriteLineAsync(reply.AsMemory(), gone.Token);
                            await writer.FlushAsync(gone.Token);
                        }
                        finally
                        {
                            // Stopping the watch before awaiting it keeps its pending one-byte
                            // read from outliving the session; without this cancel, the await
                            // below would wait until the client closed its end.
                            answered.Cancel();
                            await watching;
                        }
                    }
                }

                return null;
            });

        /// <summary>Reads the request line; a read that is cancelled or runs out of time yields null.</summary>
        private static async Task<string> ReadLineAsync(StreamReader reader, CancellationTokenSource waiting)
        {
            try
            {
                return await reader.ReadLineAsync(waiting.Token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled or timed-out read is treated like an empty connection; the caller
                // cannot tell them apart.
                return null;
            }
        }

        /// <summary>Parses the request line, routes it to its handler and turns the outcome into a response.</summary>
        private static async Task<Response> DispatchAsync(Dispatcher dispatch, string line, CancellationTokenSource gone)
        {
            try
            {
                Request request = JsonSerializer.Deserialize<Request>(line, options);
                // The dispatcher is curried over method, params and token; InvokeFast applies all
                // three at once.
                object result = await FSharpFunc<string, JsonElement>.InvokeFast<CancellationToken, Task<object>>(dispatch, request.Method, request.Params, gone.Token);

                return new Response(null, FSharpOption<JsonElement>.Some(JsonSerializer.SerializeToElement(result, result?.GetType() ?? typeof(object), options)));
            }
            catch (Exception exn)
            {
                // A single exception wrapped in an AggregateException is unwrapped so the client
                // sees the handler's own message rather than the wrapper's; two or more inner
                // errors keep the aggregate.
                Exception error =
                    exn is AggregateException aggregate && aggregate.InnerExceptions.Count == 1
                        ? aggregate.InnerException
                        : exn;

                // Every failure, from a malformed line to a handler error, becomes an error
                // response instead of escaping, so the client always gets one line back.
                return new Response(FSharpOption<string>.Some(error.Message), null);
            }
        }

        /// <summary>Waits for a client on the pipe; on failure the pipe is disposed and the error returned.</summary>
        private static async Task<Exception> WaitForConnectionAsync(NamedPipeServerStream pipe, CancellationToken closing)
        {
            try
            {
                await pipe.WaitForConnectionAsync(closing);
                return null;
            }
            catch (Exception error)
            {
                // The pipe is disposed here because, after a failed wait, no session will take
                // ownership of it.
                pipe.Dispose();
                return error;
            }
        }

        /// <summary>Answers one connection, reporting any failure instead of letting it escape.</summary>
        private static async Task<Unit> SessionAsync(Dispatcher dispatch, FSharpFunc<Exception, Unit> onError, CancellationToken closing, NamedPipeServerStream pipe)
        {
            try
            {
                await answerAsync(dispatch, pipe).Invoke(closing);
            }
            catch (Exception error)
            {
                onError.Invoke(error);
            }

            return null;
        }

        /// <summary>Serves the protocol on the host's own pipe: one connection per request, until its token cancels.</summary>
        /// <param name="pipeName">The pipe this instance serves.</param>
        /// <param name="dispatch">Routes each request by method to its handler.</param>
        /// <param name="onError">Called when waiting for or answering a connection fails, so such an error never takes the listener down.</param>
        public static FSharpFunc<CancellationToken, Task<Unit>> serve(string pipeName, Dispatcher dispatch, FSharpFunc<Exception, Unit> onError) =>
            Cancellable<Unit>(async closing =>
            {
                while (!closing.IsCancellationRequested)
                {
                    // A fresh server instance is made for each connection, and the maximum
                    // instance count lets a new one listen while earlier sessions are still
                    // answering. CurrentUserOnly limits clients to the same user account.
                    var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly);

                    Exception failure = await WaitForConnectionAsync(pipe, closing);

                    if (failure == null)
                    {
                        // The session is started and not awaited, so the loop goes straight back
                        // to listening; its errors reach onError inside SessionAsync rather than
                        // through this discarded task.
                        _ = CanRunInline()
                            ? SessionAsync(dispatch, onError, closing, pipe)
                            : Task.Run(() => SessionAsync(dispatch, onError, closing, pipe));
                    }
                    else if (!(failure is OperationCanceledException))
                    {
                        onError.Invoke(failure);
                        // The one-second pause keeps a failure that repeats at once, such as an
                        // unavailable pipe name, from spinning this loop; the delay itself ends
                        // early when closing cancels.
                        await Task.Delay(1000, closing);
                    }
                }

                return null;
            });

        [Serializable]
        public sealed class Request : IEquatable<Request>, IStructuralEquatable
        {
            internal string methodName;
            internal JsonElement parameters;

            public string Method => methodName;

            public JsonElement Params => parameters;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Request))]
            public Request(string method, JsonElement @params)
            {
                methodName = method;
                parameters = @params;
            }

            public override string ToString() =>
                $"Request {{ Method = {this.Method}, Params = {this.Params} }}";

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Fields are mixed in reverse declaration order with the golden-ratio constant, so
                // equal requests hash equally under the same comparer.
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, parameters) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((methodName == null ? 0 : methodName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(Request obj, IEqualityComparer comp) =>
                obj != null
                && string.Equals(methodName, obj.methodName)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, parameters, obj.parameters);

            public bool Equals(object obj, IEqualityComparer comp) => obj is Request other && Equals(other, comp);

            public bool Equals(Request obj) =>
                obj != null
                && string.Equals(methodName, obj.methodName)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(parameters, obj.parameters);

            public override bool Equals(object obj) => obj is Request other && Equals(other);
        }

        [Serializable]
        public sealed class Response : IEquatable<Response>, IStructuralEquatable
        {
            internal FSharpOption<string> errorMessage;
            internal FSharpOption<JsonElement> resultPayload;

            public FSharpOption<string> Error => errorMessage;

            public FSharpOption<JsonElement> Result => resultPayload;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Response))]
            public Response(FSharpOption<string> error, FSharpOption<JsonElement> result)
            {
                errorMessage = error;
                resultPayload = result;
            }

            public override string ToString() =>
                $"Response {{ Error = {this.Error}, Result = {this.Result} }}";

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Error and result are combined the same way, so two responses that compare equal
                // also hash equal.
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, resultPayload) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, errorMessage) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(Response obj, IEqualityComparer comp) =>
                obj != null
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, errorMessage, obj.errorMessage)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, resultPayload, obj.resultPayload);

            public bool Equals(object obj, IEqualityComparer comp) => obj is Response other && Equals(other, comp);

            public bool Equals(Response obj) =>
                obj != null
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(errorMessage, obj.errorMessage)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(resultPayload, obj.resultPayload);

            public override bool Equals(object obj) => obj is Response other && Equals(other);
        }
    }
}
