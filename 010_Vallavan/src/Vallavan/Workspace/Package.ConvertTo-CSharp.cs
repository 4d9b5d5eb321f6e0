/*
 * Reads one zip archive entry as text and parses it into a Module, returning an F# async whose
 * result is Ok of the module paired with the raw text, or Error with an exception. Each class is
 * one closure of an F# async workflow, and each Invoke builds the next step: EntryOpenSequence
 * runs a prior unit step, EntryStreamOpener opens the entry, StreamManifestReader wraps the stream
 * in a StreamReader and a try/finally step, StreamTextReader reads it to the end, and
 * ManifestTextParser starts the parse under a try/with. Inside that try/with,
 * ParsingStatusReporter reports ParsingPackageManifest, ManifestXmlParseStep calls
 * NavxManifestXmlParser.parseAsync, and ParsedModuleHandler adds the system dependency and reports
 * the result. The same progress callback and cancellation token are copied from closure to
 * closure, so every status report goes through one callback, and the open and the read see one
 * token. Each step starts only when the previous one has produced its value.
 */
namespace Vallavan.Workspace;

public static partial class Package
{
    internal sealed partial class AsyncTryFinallyStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>
    {
        /// <summary>
        /// Builds a new async on each call. The stored computation and compensation are passed to a
        /// CancellableTryFinally, and that closure goes with the token-reading async to
        /// CancellableAsyncStart. StreamManifestReader creates this step with the reader body and
        /// the stream cleanup it builds.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // FSharpAsync.CancellationToken is itself an async, so the token is read from
            // whichever workflow runs the result, not at this point.
            global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> get = global::Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
            var clo1 = new global::Vallavan.Workspace.Package.CancellableTryFinally(computation, compensation);
            // MakeAsync wraps the start closure as an FSharpAsync that invokes it with the running
            // activation, so nothing in this chain runs until the result is started.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.CancellableAsyncStart(get, clo1));
        }
    }

    /// <summary>
    /// Continuation that receives the opened entry stream and returns the async that reads and
    /// parses it. progress and cancellationToken are only carried through here so they can be
    /// passed on to StreamTextReader.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StreamManifestReader : global::Microsoft.FSharp.Core.FSharpFunc<global::System.IO.Stream, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>
    {
        /// <summary>
        /// Status callback. Every closure in this chain receives the same instance. It is called
        /// with ParsingPackageManifest before parsing and with ParsingPackageManifestResult
        /// afterwards.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Token passed on to StreamTextReader, where ReadToEndAsync observes it.
        /// </summary>
        public global::System.Threading.CancellationToken cancellationToken;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal StreamManifestReader(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, global::System.Threading.CancellationToken cancellationToken)
        {
            this.progress = progress;
            this.cancellationToken = cancellationToken;
        }

        /// <summary>
        /// The returned async is delayed, so the try/finally step around the read starts only when
        /// that async runs. The StreamReader, however, is already constructed by ActualCode during
        /// this call.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> Invoke(global::System.IO.Stream stream)
        {
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> ActualCode(global::System.IO.Stream stream)
            {
                // Uses StreamReader's default settings, which detect a byte order mark and
                // otherwise decode as UTF-8.
                var streamReader__cont = new global::System.IO.StreamReader(stream);
                // Using disposes the reader once StreamTextReader's async has finished or failed,
                // so the reader stays open through the whole read and parse.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.IO.StreamReader, global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(streamReader__cont, new global::Vallavan.Workspace.Package.StreamTextReader(progress, cancellationToken));
            }

            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> body = ActualCode(stream);
            // Cleanup for the raw stream. It is wrapped in Delay so that StreamContinuation is
            // invoked only when the cleanup async itself is run.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> streamCleanup = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::Vallavan.Workspace.Package.StreamContinuation(stream));
            // body and streamCleanup go to AsyncTryFinallyStep. Delay defers its Invoke, and with
            // it the token read and the construction of the try/finally, until the returned async
            // starts.
            return (global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.AsyncTryFinallyStep(body, streamCleanup)));
        }
    }

    /// <summary>
    /// Activation step that waits for the entry-open async and feeds the stream it yields to a new
    /// StreamManifestReader. It only relays progress and cancellationToken.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StreamBindContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Same status callback as in the rest of the chain, handed on unchanged.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Token handed on to the reader steps.
        /// </summary>
        public global::System.Threading.CancellationToken cancellationToken;

        /// <summary>
        /// Async that yields the opened entry stream; EntryStreamOpener builds it from
        /// entry.OpenAsync.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::System.IO.Stream> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal StreamBindContinuation(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, global::System.Threading.CancellationToken cancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::System.IO.Stream> computation)
        {
            this.progress = progress;
            this.cancellationToken = cancellationToken;
            this.computation = computation;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> ctxt)
        {
            // Bind starts computation and invokes the reader with the stream it yields. If opening
            // fails, the reader is skipped and the failure goes to ctxt's error path, so no
            // StreamReader is created for a stream that never opened.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>, global::System.IO.Stream>(ctxt, computation, new global::Vallavan.Workspace.Package.StreamManifestReader(progress, cancellationToken));
        }
    }

    /// <summary>
    /// Continuation that runs after EntryOpenSequence's first step. It starts opening entry and
    /// hands the stream on to the reading steps.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EntryStreamOpener : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>
    {
        /// <summary>
        /// Status callback, passed through to the read and parse steps.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Token given to OpenAsync here and passed on to the read.
        /// </summary>
        public global::System.Threading.CancellationToken cancellationToken;

        /// <summary>
        /// Archive entry that this continuation opens each time it is invoked.
        /// </summary>
        public global::System.IO.Compression.ZipArchiveEntry entry;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EntryStreamOpener(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, global::System.Threading.CancellationToken cancellationToken, global::System.IO.Compression.ZipArchiveEntry entry)
        {
            this.progress = progress;
            this.cancellationToken = cancellationToken;
            this.entry = entry;
        }

        /// <summary>
        /// The unit argument is the result of EntryOpenSequence's computation and is ignored.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.Unit _arg4)
        {
            // OpenAsync is called at this point, so opening begins as soon as this continuation
            // runs. AwaitTask only waits for the task that is already running and passes its
            // failure or cancellation into the workflow.
            global::Microsoft.FSharp.Control.FSharpAsync<global::System.IO.Stream> entryOpenAsync = global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<global::System.IO.Stream>(entry.OpenAsync(cancellationToken));
            // The open is not awaited here. StreamBindContinuation binds it when the returned
            // async runs with an activation.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.StreamBindContinuation(progress, cancellationToken, entryOpenAsync));
        }
    }

    /// <summary>
    /// Outermost activation step in this chain. It runs computation, a unit async passed to its
    /// constructor, and only after that completes does it move on to open entry through
    /// EntryStreamOpener.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EntryOpenSequence : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Status callback shared by every later step.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Token for the entry open and the text read.
        /// </summary>
        public global::System.Threading.CancellationToken cancellationToken;

        /// <summary>
        /// Entry whose text becomes the manifest.
        /// </summary>
        public global::System.IO.Compression.ZipArchiveEntry entry;

        /// <summary>
        /// Prior step whose unit result is discarded. If it fails, entry is never opened.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EntryOpenSequence(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, global::System.Threading.CancellationToken cancellationToken, global::System.IO.Compression.ZipArchiveEntry entry, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.progress = progress;
            this.cancellationToken = cancellationToken;
            this.entry = entry;
            this.computation = computation;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> ctxt)
        {
            // Bind orders the two steps: computation first, then EntryStreamOpener with the same
            // progress, token and entry.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, new global::Vallavan.Workspace.Package.EntryStreamOpener(progress, cancellationToken, entry));
        }
    }

    /// <summary>
    /// Body of the Using block. It reads all text from the reader and hands it to the parse steps.
    /// The read happens outside the try/with in ParseTryWithStep, so a read failure leaves the
    /// workflow as an exception, not as an Error result, and is not reported through progress.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StreamTextReader : global::Microsoft.FSharp.Core.FSharpFunc<global::System.IO.StreamReader, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>
    {
        /// <summary>
        /// Status callback, passed on to the parse steps.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Token given to ReadToEndAsync.
        /// </summary>
        public global::System.Threading.CancellationToken cancellationToken;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal StreamTextReader(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, global::System.Threading.CancellationToken cancellationToken)
        {
            this.progress = progress;
            this.cancellationToken = cancellationToken;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> Invoke(global::System.IO.StreamReader streamReader)
        {
            // ReadToEndAsync starts here with cancellationToken and reads the whole entry into one
            // string. An empty entry yields an empty string, which still goes on to the parser.
            global::Microsoft.FSharp.Control.FSharpAsync<string> streamReaderReadToEndAsync = global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<string>(streamReader.ReadToEndAsync(cancellationToken));
            // ManifestTextBindStep waits for that string before parsing begins.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.ManifestTextBindStep(progress, streamReaderReadToEndAsync));
        }
    }

    /// <summary>
    /// Handler for ParseTryWithStep. It returns Some for every exception, so this handler takes
    /// every failure from inside the parse steps and the try/with passes none of them on.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ParseErrorHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>>
    {
        /// <summary>
        /// Callback that receives the failure status.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ParseErrorHandler(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress)
        {
            this.progress = progress;
        }

        /// <summary>
        /// ex is whatever was thrown inside the guarded parse steps, whether from the parser, from
        /// WithSystemDependency or from a progress report.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>> Invoke(global::System.Exception ex)
        {
            // progress is called at once with ParsingPackageManifestResult(Error ex). The async it
            // returns is not run here; it is handed to BindErrorManifestAsync together with ex.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> callRes = progress.Invoke(PackageProcessingStatus.NewParsingPackageManifestResult(global::Microsoft.FSharp.Core.FSharpResult<Module, global::System.Exception>.NewError(ex)));
            // Some tells TryWith that this handler takes the exception. The workflow's result then
            // comes from the async that BindErrorManifestAsync builds.
            return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>.Some(global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.BindErrorManifestAsync(ex, callRes)));
        }
    }

    /// <summary>
    /// Activation step that runs computation, the delayed parse steps from ManifestTextParser,
    /// under a try/with whose handler is ParseErrorHandler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ParseTryWithStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Callback passed to the handler so that failures can be reported.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Delayed parse steps; they start only when TryWith runs them.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ParseTryWithStep(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> computation)
        {
            this.progress = progress;
            this.computation = computation;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> ctxt)
        {
            // Every step started inside computation falls within this try/with: the
            // ParsingPackageManifest report, parseAsync, WithSystemDependency, the success report
            // and BindManifestAsync. For example, if parseAsync fails, progress has already seen
            // ParsingPackageManifest and then receives ParsingPackageManifestResult(Error ex).
            return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(ctxt, computation, new global::Vallavan.Workspace.Package.ParseErrorHandler(progress));
        }
    }

    /// <summary>
    /// Continuation that receives the full manifest text and returns the parse async, guarded by
    /// the try/with.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ManifestTextParser : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>
    {
        /// <summary>
        /// Status callback, shared by the reporter, the parser steps and the error handler.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ManifestTextParser(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress)
        {
            this.progress = progress;
        }

        /// <summary>
        /// text is the complete entry contents produced by ReadToEndAsync.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> Invoke(string text)
        {
            // Delay keeps ParsingStatusReporter.Invoke, and so the first progress call, from
            // running during this Invoke. It runs only inside ParseTryWithStep's try/with, so an
            // exception thrown by the callback is caught too.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> parsing = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.ParsingStatusReporter(progress, text));
            // The same progress goes to ParseTryWithStep so that its handler reports through the
            // same callback as the success path.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.ParseTryWithStep(progress, parsing));
        }
    }

    /// <summary>
    /// Activation step that binds the read-to-end async to ManifestTextParser.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ManifestTextBindStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Status callback, passed on to the parser.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Async that yields the entry's full text, from StreamTextReader.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<string> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ManifestTextBindStep(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, global::Microsoft.FSharp.Control.FSharpAsync<string> computation)
        {
            this.progress = progress;
            this.computation = computation;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> ctxt)
        {
            // If the read fails, ManifestTextParser is never invoked and the failure skips the
            // parse try/with entirely.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>, string>(ctxt, computation, new global::Vallavan.Workspace.Package.ManifestTextParser(progress));
        }
    }

    /// <summary>
    /// Continuation that runs after the ParsingPackageManifest report has completed. It starts the
    /// parser on the text.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ManifestXmlParseStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>
    {
        /// <summary>
        /// Status callback, passed on for the result report.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Raw manifest text, kept so it can travel next to the parsed module to the success step.
        /// </summary>
        public string text;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ManifestXmlParseStep(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, string text)
        {
            this.progress = progress;
            this.text = text;
        }

        /// <summary>
        /// The unit argument is the completed ParsingPackageManifest report and is ignored.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.Unit _arg9)
        {
            // parseAsync receives the whole text. Its Module result goes to ParsedModuleHandler,
            // and any failure falls to ParseErrorHandler.
            global::Microsoft.FSharp.Control.FSharpAsync<Module> parseAsync = NavxManifestXmlParser.parseAsync(text);
            // The text travels with the parse so that ParsedModuleHandler can pass it to
            // BindManifestAsync next to the module.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.ParsedModuleBindStep(progress, text, parseAsync));
        }
    }

    /// <summary>
    /// Continuation for a module that parsed successfully. It adjusts the module, reports success
    /// and builds the final step.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ParsedModuleHandler : global::Microsoft.FSharp.Core.FSharpFunc<Module, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>
    {
        /// <summary>
        /// Callback that receives the Ok status.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Manifest text passed on to BindManifestAsync.
        /// </summary>
        public string text;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ParsedModuleHandler(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, string text)
        {
            this.progress = progress;
            this.text = text;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> Invoke(Module moduleDef)
        {
            // The Module that is reported and passed on is the value returned by
            // WithSystemDependency, not the parser's own moduleDef.
            Module moduleDef__copy1 = Typex_Module.WithSystemDependency(moduleDef);
            // Reports ParsingPackageManifestResult(Ok module) with the adjusted module. The call
            // happens here, and the async it returns is handed to BindManifestAsync.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> reportResult = progress.Invoke(PackageProcessingStatus.NewParsingPackageManifestResult(global::Microsoft.FSharp.Core.FSharpResult<Module, global::System.Exception>.NewOk(moduleDef__copy1)));
            // text, the adjusted module and the report async all go to BindManifestAsync, and the
            // async it builds forms the rest of the success path.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.BindManifestAsync(text, moduleDef__copy1, reportResult));
        }
    }

    /// <summary>
    /// Activation step that waits for parseAsync and passes its Module, together with the text, to
    /// ParsedModuleHandler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ParsedModuleBindStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Status callback, passed on to ParsedModuleHandler.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Manifest text, carried across the parse.
        /// </summary>
        public string text;

        /// <summary>
        /// Parser async built by ManifestXmlParseStep.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<Module> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ParsedModuleBindStep(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, string text, global::Microsoft.FSharp.Control.FSharpAsync<Module> computation)
        {
            this.progress = progress;
            this.text = text;
            this.computation = computation;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> ctxt)
        {
            // A parse failure skips ParsedModuleHandler, so no Ok status is reported and the
            // failure reaches ParseErrorHandler.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>, Module>(ctxt, computation, new global::Vallavan.Workspace.Package.ParsedModuleHandler(progress, text));
        }
    }

    /// <summary>
    /// Activation step that runs the ParsingPackageManifest report async and only then invokes
    /// ManifestXmlParseStep, so the status is reported before parsing starts.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProgressReportBindStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// Status callback, passed on to the parser steps.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Manifest text, waiting for the parser.
        /// </summary>
        public string text;

        /// <summary>
        /// Async returned by progress for ParsingPackageManifest.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ProgressReportBindStep(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, string text, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.progress = progress;
            this.text = text;
            this.computation = computation;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> ctxt)
        {
            // If the report async fails, the parser never runs and ParseErrorHandler receives that
            // exception.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, new global::Vallavan.Workspace.Package.ManifestXmlParseStep(progress, text));
        }
    }

    /// <summary>
    /// First step inside the try/with. It reports ParsingPackageManifest and then continues to the
    /// parser.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ParsingStatusReporter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>
    {
        /// <summary>
        /// Callback that receives ParsingPackageManifest.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;

        /// <summary>
        /// Manifest text, passed through unchanged.
        /// </summary>
        public string text;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ParsingStatusReporter(global::Microsoft.FSharp.Core.FSharpFunc<PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, string text)
        {
            this.progress = progress;
            this.text = text;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // progress is invoked here with the status. The async it returns runs in
            // ProgressReportBindStep before the text is parsed.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> reportParsing = progress.Invoke(PackageProcessingStatus.ParsingPackageManifest);
            // With a manifest that parses, the callback sees two statuses in order:
            // ParsingPackageManifest, then ParsingPackageManifestResult(Ok module).
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>(new global::Vallavan.Workspace.Package.ProgressReportBindStep(progress, text, reportParsing));
        }
    }

    [global::System.Serializable]
    internal sealed partial class ManifestOkContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<Module, string>, global::System.Exception>>>
    {
        /// <summary>
        /// Manifest text held by this continuation. Together with moduleDef it matches the success
        /// result type, a tuple of Module and string.
        /// </summary>
        public string text;

        /// <summary>
        /// Module held together with the text; its type is the first element of that tuple.
        /// </summary>
        public Module moduleDef;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ManifestOkContinuation(string text, Module moduleDef)
        {
            this.text = text;
            this.moduleDef = moduleDef;
        }
    }
}
