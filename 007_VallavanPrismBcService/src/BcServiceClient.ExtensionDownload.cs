/*
 * Builds the download address for an extension's development package and runs an F# async pipeline
 * that fetches it and saves the body to disk. The pipeline is made of hand-built F# closures: each
 * FSharpFunc keeps its captured values as public fields, and its Invoke links to the next step
 * through AsyncPrimitives Bind, TryWith or Delay. The flow runs from ExtensionInstaller to
 * DownloadPackageStep. It then goes through CancellationTokenBinder, GetStreamStep and
 * StreamResponseBinder to StreamResponseHandler, which chooses a file name and hands off to
 * SaveTryWrapper and CopyToFileStep. HTTP, timeout and connection failures become exceptions
 * carrying failMsg. Save failures are logged first, then rethrown wrapped.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using Dbg = System.Diagnostics;
using MFSharp = Microsoft.FSharp.Core;
using MControl = Microsoft.FSharp.Control;
using MColl = Microsoft.FSharp.Collections;
using MCExt = Microsoft.FSharp.Core.ExtraTopLevelOperators;
using FileName = Vallavan.FileSystem.FileName;
using FilePath = Vallavan.FileSystem.FilePath;
using FSIFileProvider = Vallavan.FileSystem.Typex_IFileProvider;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        internal sealed partial class ExtensionInstaller : MFSharp.FSharpFunc<MFSharp.Unit, MControl.FSharpAsync<MFSharp.Unit>>
        {
            /// <summary>
            /// Nothing is fetched when this is called. It only builds the request URI and returns
            /// an async that, once started, binds an empty step to the delayed download.
            /// </summary>
            public override MControl.FSharpAsync<MFSharp.Unit> Invoke(MFSharp.Unit unitVar)
            {
                // UriBuilder lets the query be rewritten while keeping the base address's scheme,
                // host and path.
                UriBuilder uriBuilder = new UriBuilder(serviceInfo.DevPackagesUrl);
                // This separator goes between the encoded pairs, never before the first or after
                // the last.
                string text = "&";
                // Pairs keep their array order. For example, id X, display name "Demo Tool" and
                // publisher P give "appId=X&appName=Demo%20Tool&publisher=P".
                string query = MFSharp.StringModule.Concat(text,
                    MColl.SeqModule.Map(QueryPairFormatter.Instance,
                        MColl.ListModule.OfArray(new Tuple<string, string>[]
                        {
                            new Tuple<string, string>("appId", extension.Id.ToString()),
                            new Tuple<string, string>("appName", extension.DisplayName),
                            new Tuple<string, string>("publisher", extension.Publisher)
                        })));
                // A query already present on DevPackagesUrl is kept, and the new pairs are
                // appended after an "&". With no query, the new pairs become the whole query.
                if (!string.IsNullOrEmpty(uriBuilder.Query))
                {
                    uriBuilder.Query = uriBuilder.Query + "&" + query;
                }
                else
                {
                    uriBuilder.Query = query;
                }
                // Zero is an async that completes at once with unit. It serves as the first half
                // of the bind below.
                MControl.FSharpAsync<MFSharp.Unit> dependencyQuery = MCExt.DefaultAsyncBuilder.Zero();
                // Delay defers building the DownloadPackageStep async until the composed workflow
                // actually runs, so the request, token and response all belong to that run.
                MControl.FSharpAsync<MFSharp.Unit> computation2 = MCExt.DefaultAsyncBuilder.Delay(
                    new DownloadPackageStep(@this, fileProvider, client, extension, uriBuilder));
                // ReturnComputation2 is the bind's continuation. It ignores the unit from Zero and
                // yields the delayed download.
                MFSharp.FSharpFunc<MFSharp.Unit, MControl.FSharpAsync<MFSharp.Unit>> part2 = new ReturnComputation2(computation2);
                // When started, BindStep runs Zero in the caller's async context and then
                // continues into the download, so cancellation and errors flow to whoever runs
                // this async.
                return MControl.AsyncPrimitives.MakeAsync(
                    new BindStep(dependencyQuery, part2));
            }
        }

        /// <summary>
        /// Turns one (key, value) tuple into a "key=value" query fragment. For example, ("appName",
        /// "Demo Tool") becomes "appName=Demo%20Tool". A null key or value makes EscapeDataString
        /// throw.
        /// </summary>
        [Serializable]
        internal sealed class QueryPairFormatter : MFSharp.FSharpFunc<Tuple<string, string>, string>
        {
            [Dbg.DebuggerNonUserCode]
            internal QueryPairFormatter()
            {
            }

            public override string Invoke(Tuple<string, string> tupledArg)
            {
                string item = tupledArg.Item1;
                string item2 = tupledArg.Item2;
                // Both sides are escaped, so an '&' or '=' inside a name cannot split or merge
                // pairs. For example, "a&b" becomes "a%26b".
                return System.Uri.EscapeDataString(item) + "=" + System.Uri.EscapeDataString(item2);
            }

            /// <summary>
            /// The formatter holds no state, so this single instance is shared by every map call.
            /// </summary>
            internal static readonly QueryPairFormatter Instance = new QueryPairFormatter();
        }

        /// <summary>
        /// A continuation that always returns the computation it was built with, whatever unit it
        /// receives.
        /// </summary>
        [Serializable]
        internal sealed class ReturnComputation2 : MFSharp.FSharpFunc<MFSharp.Unit, MControl.FSharpAsync<MFSharp.Unit>>
        {
            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MControl.FSharpAsync<MFSharp.Unit> computation2;

            [Dbg.DebuggerNonUserCode]
            internal ReturnComputation2(MControl.FSharpAsync<MFSharp.Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override MControl.FSharpAsync<MFSharp.Unit> Invoke(MFSharp.Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// The activation function handed to MakeAsync. When the async runs, it sequences
        /// computation1 and then part2.
        /// </summary>
        [Serializable]
        internal sealed class BindStep : MFSharp.FSharpFunc<MControl.AsyncActivation<MFSharp.Unit>, MControl.AsyncReturn>
        {
            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MControl.FSharpAsync<MFSharp.Unit> computation1;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<MFSharp.Unit, MControl.FSharpAsync<MFSharp.Unit>> part2;

            [Dbg.DebuggerNonUserCode]
            internal BindStep(MControl.FSharpAsync<MFSharp.Unit> computation1, MFSharp.FSharpFunc<MFSharp.Unit, MControl.FSharpAsync<MFSharp.Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override MControl.AsyncReturn Invoke(MControl.AsyncActivation<MFSharp.Unit> ctxt)
            {
                // Bind runs computation1 under ctxt's cancellation and continuations. On success
                // it passes the unit result to part2, and failures or cancellation go to ctxt's
                // handlers instead.
                return MControl.AsyncPrimitives.Bind<MFSharp.Unit, MFSharp.Unit>(ctxt, computation1, part2);
            }
        }

        [Serializable]
        internal sealed partial class StreamResponseHandler : MFSharp.FSharpFunc<StreamResponse, MControl.FSharpAsync<MFSharp.Unit>>
        {
            /// <summary>
            /// These values are held so the save step can log against the context, write through
            /// the provider, fall back to defaultFileName and honor the run's cancellation token.
            /// </summary>
            public Context @this;
            public Vallavan.FileSystem.IFileProvider fileProvider;
            public string defaultFileName;
            public string failMsg;
            public CancellationToken cancellationToken;
            /// <summary>
            /// Branches on the StreamResponse case tag. Only the Success case produces a further
            /// async, and every failure case throws.
            /// </summary>
            public override MControl.FSharpAsync<MFSharp.Unit> Invoke(StreamResponse response)
            {
                switch (response.Tag) {
                    // The default label shares the Success branch, so any tag other than 1 to 3
                    // goes through the Success cast.
                    case 0:
                    default:
                        StreamResponse.Success success = (StreamResponse.Success)response;
                        System.IO.Stream item = success.item2;
                        HttpContentHeaders item2 = success.item1;
                        // A missing Content-Disposition header, or one without a file name, leaves
                        // fromName null and leads to the default name.
                        string fromName = item2.ContentDisposition == null ? null : item2.ContentDisposition.FileName;
                        MFSharp.FSharpOption<string> filePathOpt;
                        // F# represents None as null, so this check and the one below are the
                        // option's empty test.
                        if (fromName == null)
                        {
                            filePathOpt = null;
                        }
                        else
                        {
                            filePathOpt = MFSharp.FSharpOption<string>.Some(fromName);
                        }
                        MFSharp.FSharpOption<string> filePathOpt2 = filePathOpt;
                        string filePathNormalized;
                        if (filePathOpt2 == null)
                        {
                            filePathNormalized = defaultFileName;
                        }
                        else
                        {
                            MFSharp.FSharpOption<string> filePathOpt3 = filePathOpt2;
                            // Quotes are trimmed, and backslashes are turned into slashes so
                            // GetFileName drops directory parts on any platform. For example,
                            // "\"..\\dir\\pkg.app\"" becomes "../dir/pkg.app" and then "pkg.app".
                            filePathNormalized = Path.GetFileName(filePathOpt3.Value.Trim('"').Replace('\\', '/'));
                            // A name that reduces to nothing, ".", or "..", such as a header value
                            // ending in "/", falls back to defaultFileName so the write never
                            // targets a directory entry.
                            if (string.IsNullOrEmpty(filePathNormalized) || filePathNormalized == "." || filePathNormalized == "..")
                            {
                                filePathNormalized = defaultFileName;
                            }
                        }
                        string fileName = filePathNormalized;
                        // The destination path is built from the bare file name alone. No
                        // directory part from the server survives to this point.
                        FilePath destinationFile = FilePath.New(fileName);
                        // The delay means the file is opened and the copy started only when
                        // SaveTryWrapper runs it inside its try/with, so failures there are caught
                        // and logged.
                        MControl.FSharpAsync<MFSharp.Unit> computation = MCExt.DefaultAsyncBuilder.Delay(
                            new CopyToFileStep(fileProvider, cancellationToken, item, fileName, destinationFile));
                        // Wraps the copy so that any exception during opening, copying or the
                        // follow-up step reaches SaveFailureHandler.
                        return MControl.AsyncPrimitives.MakeAsync(
                                new SaveTryWrapper(@this, failMsg, destinationFile, computation));
                    // A non-success HTTP response becomes a plain exception whose message joins
                    // failMsg and the server's reason phrase, with no inner exception.
                    case 1:
                        StreamResponse.HttpFailure httpFailure = (StreamResponse.HttpFailure)response;
                        HttpResponseMessage item3 = httpFailure.item;
                        throw new Exception(failMsg + ":" + item3.ReasonPhrase);
                    // A timeout keeps the TaskCanceledException as the inner exception, so it is
                    // reported as a failure with failMsg rather than surfacing directly as a
                    // cancellation.
                    case 2:
                        StreamResponse.TimeoutFailure timeoutFailure = (StreamResponse.TimeoutFailure)response;
                        TaskCanceledException item4 = timeoutFailure.item;
                        throw new Exception(failMsg, item4);
                    // A connection failure keeps the HttpRequestException as the inner exception
                    // for diagnostics.
                    case 3:
                        StreamResponse.ConnectionFailure connectionFailure = (StreamResponse.ConnectionFailure)response;
                        HttpRequestException item5 = connectionFailure.item;
                        throw new Exception(failMsg, item5);
                }
            }
        }

        [Serializable]
        internal sealed partial class StreamResponseBinder : MFSharp.FSharpFunc<MControl.AsyncActivation<MFSharp.Unit>, MControl.AsyncReturn>
        {
            /// <summary>
            /// These fields carry everything StreamResponseHandler will need, because each closure
            /// step holds its own captures rather than sharing a frame.
            /// </summary>
            public Context @this;

            public Vallavan.FileSystem.IFileProvider fileProvider;

            public string defaultFileName;

            public string failMsg;

            public CancellationToken cancellationToken;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MControl.FSharpAsync<StreamResponse> computation;

            public override MControl.AsyncReturn Invoke(MControl.AsyncActivation<MFSharp.Unit> ctxt)
            {
                // Awaits the HTTP computation in ctxt's context, then hands its StreamResponse to
                // a new StreamResponseHandler built from these fields.
                return MControl.AsyncPrimitives.Bind<MFSharp.Unit, StreamResponse>(ctxt, computation,
                    new StreamResponseHandler(@this, fileProvider, defaultFileName, failMsg, cancellationToken));
            }
        }

        [Serializable]
        internal sealed partial class GetStreamStep : MFSharp.FSharpFunc<CancellationToken, MControl.FSharpAsync<MFSharp.Unit>>
        {
            /// <summary>
            /// Receives the run's cancellation token as its argument and starts the HTTP part of
            /// the pipeline.
            /// </summary>
            public Context @this;
            public Vallavan.FileSystem.IFileProvider fileProvider;
            public HttpClient client;
            public Uri uri;
            public string defaultFileName;
            public string failMsg;

            public override MControl.FSharpAsync<MFSharp.Unit> Invoke(CancellationToken cancellationToken)
            {
                // The returned StreamResponse async is not run here. StreamResponseBinder binds it
                // when the async made below is started.
                MControl.FSharpAsync<StreamResponse> computation = this.@this.GetStreamAsync(client, uri);
                // The token is threaded forward so the later file copy can be cancelled together
                // with the workflow that produced it.
                return MControl.AsyncPrimitives.MakeAsync(new StreamResponseBinder(@this, fileProvider, defaultFileName, failMsg, cancellationToken, computation));
            }
        }

        [Serializable]
        internal sealed partial class CancellationTokenBinder : MFSharp.FSharpFunc<MControl.AsyncActivation<MFSharp.Unit>, MControl.AsyncReturn>
        {
            /// <summary>
            /// The same captures as GetStreamStep, plus the async that yields the cancellation
            /// token.
            /// </summary>
            public Context @this;
            public Vallavan.FileSystem.IFileProvider fileProvider;
            public HttpClient client;
            public Uri uri;
            public string defaultFileName;
            public string failMsg;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MControl.FSharpAsync<CancellationToken> computation;

            public override MControl.AsyncReturn Invoke(MControl.AsyncActivation<MFSharp.Unit> ctxt)
            {
                // Runs the token-yielding computation first, so GetStreamStep receives the token
                // of the workflow actually executing.
                return MControl.AsyncPrimitives.Bind<MFSharp.Unit, CancellationToken>(ctxt, computation,
                    new GetStreamStep(@this, fileProvider, client, uri, defaultFileName, failMsg));
            }
        }

        [Serializable]
        internal sealed partial class SaveFailureHandler : MFSharp.FSharpFunc<Exception, MFSharp.FSharpOption<MControl.FSharpAsync<MFSharp.Unit>>>
        {
            public Context @this;
            public string failMsg;
            public FilePath destinationFile;

            /// <summary>
            /// Logs the error with the client descriptor and destination path, then always throws.
            /// It never returns an option, so the original error is not swallowed or rethrown
            /// unwrapped.
            /// </summary>
            public override MFSharp.FSharpOption<MControl.FSharpAsync<MFSharp.Unit>> Invoke(Exception ex)
            {
                this.@this.logger.Error<string, FilePath>(ex, "{descriptor} Unable to save file: {destinationFile}", BcServiceClient.descriptor, destinationFile);
                // The new exception carries failMsg and keeps the save error as its inner
                // exception.
                throw new Exception(failMsg, ex);
            }
        }

        [Serializable]
        internal sealed partial class SaveTryWrapper : MFSharp.FSharpFunc<MControl.AsyncActivation<MFSharp.Unit>, MControl.AsyncReturn>
        {
            public Context @this;

            public string failMsg;

            public FilePath destinationFile;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MControl.FSharpAsync<MFSharp.Unit> computation;

            public override MControl.AsyncReturn Invoke(MControl.AsyncActivation<MFSharp.Unit> ctxt)
            {
                // TryWith runs the copy computation and sends any exception it raises to
                // SaveFailureHandler. Success passes straight through to ctxt.
                return MControl.AsyncPrimitives.TryWith<MFSharp.Unit>(ctxt, computation,
                    new SaveFailureHandler(@this, failMsg, destinationFile));
            }
        }

        /// <summary>
        /// Writes the response body into a temporary file and arranges for that file's stream to be
        /// closed afterwards.
        /// </summary>
        [Serializable]
        internal sealed class CopyToFileStep : MFSharp.FSharpFunc<MFSharp.Unit, MControl.FSharpAsync<MFSharp.Unit>>
        {
            public Vallavan.FileSystem.IFileProvider fileProvider;
            public CancellationToken cancellationToken;
            public System.IO.Stream responseStream;
            public string fileName;
            public FilePath destinationFile;

            [Dbg.DebuggerNonUserCode]
            internal CopyToFileStep(Vallavan.FileSystem.IFileProvider fileProvider, CancellationToken cancellationToken, System.IO.Stream responseStream, string fileName, FilePath destinationFile)
            {
                this.fileProvider = fileProvider;
                this.cancellationToken = cancellationToken;
                this.responseStream = responseStream;
                this.fileName = fileName;
                this.destinationFile = destinationFile;
            }

            public override MControl.FSharpAsync<MFSharp.Unit> Invoke(MFSharp.Unit unitVar)
            {
                // The body goes to a sibling name with ".download" appended. For example,
                // "pkg.app" becomes "pkg.app.download", so a partial copy never sits under the
                // final name.
                FileName item = FileName.FromFileName(fileName + ".download");
                // The temporary file is opened for overwrite at the moment this step runs,
                // replacing any leftover from an earlier attempt.
                var destinationStream = FSIFileProvider.OpenOverwrite(fileProvider, item);
                MControl.FSharpAsync<MFSharp.Unit> item2;
                // CopyToAsync is called here, so the copy task starts as soon as Invoke runs.
                // AwaitTask only observes that task, and the token can stop it midway.
                MControl.FSharpAsync<MFSharp.Unit> copy = MControl.FSharpAsync.AwaitTask(responseStream.CopyToAsync(destinationStream, cancellationToken));
                // SaveAndMove receives the destination path, the temporary name, the open stream
                // and the copy. It is the part that awaits the copy.
                item2 = MControl.AsyncPrimitives.MakeAsync(new SaveAndMove(fileProvider, destinationFile, item, destinationStream, copy));
                // Closing is delayed into its own async, so Dispose runs when the compensation is
                // executed, not while the copy is still being set up.
                MControl.FSharpAsync<MFSharp.Unit> closeStream = MCExt.DefaultAsyncBuilder.Delay(new StreamCloser(destinationStream));
                // Pairs the copy-and-move async with the close step. The whole pair is delayed, so
                // it is rebuilt on each run.
                return MCExt.DefaultAsyncBuilder.Delay(new CompensatedStep(item2, closeStream));
            }
        }

        /// <summary>
        /// An activation that completes at once with unit. F# represents unit as null, hence the
        /// null cast.
        /// </summary>
        [Serializable]
        internal sealed class CompletedActivation : MFSharp.FSharpFunc<MControl.AsyncActivation<MFSharp.Unit>, MControl.AsyncReturn>
        {
            [Dbg.DebuggerNonUserCode]
            internal CompletedActivation()
            {
            }

            public override MControl.AsyncReturn Invoke(MControl.AsyncActivation<MFSharp.Unit> ctxt)
            {
                return MControl.AsyncActivation<MFSharp.Unit>.Success(ctxt, (MFSharp.Unit)null);
            }

            /// <summary>
            /// The activation holds no state, so this one shared instance is reused.
            /// </summary>
            internal static readonly CompletedActivation CompletedInstance = new CompletedActivation();
        }

        [Serializable]
        internal sealed partial class StreamCloser : MFSharp.FSharpFunc<MFSharp.Unit, MControl.FSharpAsync<MFSharp.Unit>>
        {
            /// <summary>
            /// The stream opened on the ".download" file in CopyToFileStep.
            /// </summary>
            public System.IO.Stream outStream;

            [Dbg.DebuggerNonUserCode]
            internal StreamCloser(System.IO.Stream outStream)
            {
                this.outStream = outStream;
            }

            public override MControl.FSharpAsync<MFSharp.Unit> Invoke(MFSharp.Unit unitVar)
            {
                // Runs whatever way the download ended; closing an already closed stream is a no-op.
                outStream.Dispose();
                // Closing is synchronous, so an empty async is returned to continue the workflow.
                return MCExt.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// On successful completion of the compensation, reports the stored outcome to
        /// ObserveChoiceOutcome. It passes Choice1Of3 as the compensation's own result, along with
        /// the three callbacks.
        /// </summary>
        [Serializable]
        internal sealed class CompensationSuccessHandler<TValue, TError, TCancel> : MFSharp.FSharpFunc<MFSharp.Unit, MFSharp.Unit> where TError : Exception
        {
            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpChoice<TValue, TError, TCancel> compResult;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<TValue, MFSharp.Unit> tupledArg0;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<Exception, MFSharp.Unit> tupledArg1;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<TCancel, MFSharp.Unit> tupledArg2;

            [Dbg.DebuggerNonUserCode]
            internal CompensationSuccessHandler(MFSharp.FSharpChoice<TValue, TError, TCancel> compResult, MFSharp.FSharpFunc<TValue, MFSharp.Unit> tupledArg0, MFSharp.FSharpFunc<Exception, MFSharp.Unit> tupledArg1, MFSharp.FSharpFunc<TCancel, MFSharp.Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override MFSharp.Unit Invoke(MFSharp.Unit unitVar0)
            {
                BcServiceClient.ObserveChoiceOutcome<TValue, TError, TCancel, Exception, Exception>(compResult, MFSharp.FSharpChoice<MFSharp.Unit, Exception, Exception>.NewChoice1Of3((MFSharp.Unit)null), tupledArg0, tupledArg1, tupledArg2);
                // Unit is represented as null, so returning null returns unit.
                return null;
            }
        }

        /// <summary>
        /// The error counterpart: the compensation's exception is passed as Choice2Of3 next to the
        /// stored outcome and callbacks.
        /// </summary>
        [Serializable]
        internal sealed class CompensationErrorHandler<TValue, TError, TCancel> : MFSharp.FSharpFunc<Exception, MFSharp.Unit> where TError : Exception
        {
            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpChoice<TValue, TError, TCancel> compResult;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<TValue, MFSharp.Unit> tupledArg0;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<Exception, MFSharp.Unit> tupledArg1;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<TCancel, MFSharp.Unit> tupledArg2;

            [Dbg.DebuggerNonUserCode]
            internal CompensationErrorHandler(MFSharp.FSharpChoice<TValue, TError, TCancel> compResult, MFSharp.FSharpFunc<TValue, MFSharp.Unit> tupledArg0, MFSharp.FSharpFunc<Exception, MFSharp.Unit> tupledArg1, MFSharp.FSharpFunc<TCancel, MFSharp.Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override MFSharp.Unit Invoke(Exception exn)
            {
                BcServiceClient.ObserveChoiceOutcome<TValue, TError, TCancel, Exception, Exception>(compResult, MFSharp.FSharpChoice<MFSharp.Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// The cancellation counterpart: the OperationCanceledException is passed as Choice3Of3, so
        /// ObserveChoiceOutcome is instantiated with that exception type for its third case.
        /// </summary>
        [Serializable]
        internal sealed class CancelContinuation<TValue, TError, TCancel> : MFSharp.FSharpFunc<OperationCanceledException, MFSharp.Unit> where TError : Exception
        {
            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpChoice<TValue, TError, TCancel> compResult;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<TValue, MFSharp.Unit> tupledArg0;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<Exception, MFSharp.Unit> tupledArg1;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<TCancel, MFSharp.Unit> tupledArg2;

            [Dbg.DebuggerNonUserCode]
            internal CancelContinuation(MFSharp.FSharpChoice<TValue, TError, TCancel> compResult, MFSharp.FSharpFunc<TValue, MFSharp.Unit> tupledArg0, MFSharp.FSharpFunc<Exception, MFSharp.Unit> tupledArg1, MFSharp.FSharpFunc<TCancel, MFSharp.Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override MFSharp.Unit Invoke(OperationCanceledException exn)
            {
                BcServiceClient.ObserveChoiceOutcome<TValue, TError, TCancel, Exception, OperationCanceledException>(compResult, MFSharp.FSharpChoice<MFSharp.Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        [Serializable]
        internal sealed partial class SuccessContinuation : MFSharp.FSharpFunc<MFSharp.Unit, MFSharp.Unit>
        {
            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MControl.FSharpAsync<MFSharp.Unit> compensation;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<MFSharp.Unit, MFSharp.Unit> onNext;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<Exception, MFSharp.Unit> onError;

            [Dbg.DebuggerBrowsable(Dbg.DebuggerBrowsableState.Never)]
            public MFSharp.FSharpFunc<OperationCanceledException, MFSharp.Unit> onCancel;

            [Dbg.DebuggerNonUserCode]
            internal SuccessContinuation(MControl.FSharpAsync<MFSharp.Unit> compensation, MFSharp.FSharpFunc<MFSharp.Unit, MFSharp.Unit> onNext, MFSharp.FSharpFunc<Exception, MFSharp.Unit> onError, MFSharp.FSharpFunc<OperationCanceledException, MFSharp.Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
        }
    }
}
