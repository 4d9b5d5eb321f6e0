/*
 * Builds the asynchronous workflows that read a package manifest, as chains of F# async function
 * objects that each hold what the next step needs. The stream path starts a trace activity, opens
 * the archive from the caller's stream, passes an open failure on as Error, and otherwise parses
 * the manifest into Ok of the module and its text. The accessor path opens the file twice, scans
 * one stream for a signature up front and runs the stream path on the other. It pairs the outcome
 * with the signature and closes both streams through nested guards. AsyncPrimitives.Bind links the
 * steps, so each one starts only after the previous one completes.
 */
namespace Vallavan.Workspace
{
    using System;
    using System.IO;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;

    public static partial class Package
    {
        internal sealed partial class ManifestOkContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>
        {
            /// <summary>
            /// Wraps the already parsed module and raw manifest text into Ok; it runs only after
            /// the awaited unit computation has completed without throwing.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // The tuple puts the module first and the raw text second, matching the result
                // type. The Ok value is wrapped in a ManifestSuccessReturn, so it reaches the
                // caller through the activation's success path rather than as a plain return
                // value.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>)(object)new global::Vallavan.Workspace.Package.ManifestSuccessReturn(global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>.NewOk(new global::System.Tuple<global::Vallavan.Workspace.Module, string>(moduleDef, text))));
            }
        }

        /// <summary>
        /// Final step of the success path: it holds a finished Ok result and delivers it when
        /// started. It stores nothing else, so starting the same instance twice delivers the same
        /// value twice.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ManifestSuccessReturn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// The result to deliver, fixed at construction. It is already an FSharpResult, so this
            /// type delivers Ok and Error values alike.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception> @value;
            /// <summary>
            /// Stores the result as given; it does no check for null or for Ok versus Error.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ManifestSuccessReturn(global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception> @value) => this.@value = @value;
            /// <summary>
            /// Completes the activation immediately with the stored value, without a thread hop or
            /// any further await.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> ctxt)
            => global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>.Success(ctxt, @value);
        }
        /// <summary>
        /// Runs a unit computation, then produces Ok of the stored module and text. The Ok value is
        /// built only after the computation has completed without error.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindManifestAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// Raw manifest text, kept until the awaited computation finishes and then handed to
            /// ManifestOkContinuation, where it becomes the second element of the Ok tuple.
            /// </summary>
            public string text;
            /// <summary>
            /// Parsed module, passed to the continuation together with text. The continuation's
            /// constructor takes text first, while the Ok tuple places the module first.
            /// </summary>
            public global::Vallavan.Workspace.Module moduleDef;
            /// <summary>
            /// The unit computation that must finish before the Ok result is produced. Its unit
            /// result carries no data, so only its completion matters.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            /// <summary>
            /// Captures the three values without running anything; the computation is awaited only
            /// when Invoke is called with an activation.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal BindManifestAsync(string text, global::Vallavan.Workspace.Module moduleDef, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) { this.text = text; this.moduleDef = moduleDef; this.computation = computation; }
            /// <summary>
            /// Bind starts the computation under the same activation. If it throws or is cancelled,
            /// the activation's exception or cancellation path is taken and ManifestOkContinuation
            /// is never invoked, so no Ok result is produced on failure.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> ctxt)
            => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>)new global::Vallavan.Workspace.Package.ManifestOkContinuation(text, moduleDef));
        }
        /// <summary>
        /// Continuation of the error path: after a unit step it turns the stored exception into an
        /// Error result of the manifest result type.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ManifestErrorContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>
        {
            /// <summary>
            /// The exception to report. It is placed in the Error case as is, with no wrapping, so
            /// callers see the original exception type and stack.
            /// </summary>
            public global::System.Exception ex;
            /// <summary>
            /// Stores the exception; nothing is thrown or logged here.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ManifestErrorContinuation(global::System.Exception ex) => this.ex = ex;
            /// <summary>
            /// The unit argument carries nothing; the method depends only on the stored exception,
            /// so every call yields an Error holding the same exception object.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Turns a captured exception into an Error result instead of rethrowing it, which
                // keeps the failures-as-values contract of the public workflows.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>)(object)new global::Vallavan.Workspace.Package.ErrorManifestReturn(global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>.NewError(ex)));
            }
        }
        /// <summary>
        /// Delivers a finished Error result; it works like ManifestSuccessReturn and differs only
        /// in the value it is built with.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ErrorManifestReturn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// The Error result built by ManifestErrorContinuation, delivered unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception> @value;
            /// <summary>
            /// Stores the result; no copy of the exception is made.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ErrorManifestReturn(global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception> @value) => this.@value = @value;
            /// <summary>
            /// Hands the stored result to the activation's success continuation. An Error outcome
            /// therefore completes the async normally instead of raising, and callers must inspect
            /// the result.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> ctxt)
            => global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>.Success(ctxt, @value);
        }
        /// <summary>
        /// Error counterpart of BindManifestAsync: it runs a unit computation, then yields Error of
        /// the stored exception.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindErrorManifestAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// Exception captured before the unit computation runs; it is reported only after that
            /// computation completes.
            /// </summary>
            public global::System.Exception ex;
            /// <summary>
            /// The unit computation awaited before the error is reported.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            /// <summary>
            /// Captures the exception and the computation; nothing runs until Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal BindErrorManifestAsync(global::System.Exception ex, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) { this.ex = ex; this.computation = computation; }
            /// <summary>
            /// If the awaited computation itself throws, Bind takes that exception path instead,
            /// and the stored exception is not delivered as an Error result.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> ctxt)
            => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>)new global::Vallavan.Workspace.Package.ManifestErrorContinuation(ex));
        }
        /// <summary>
        /// Entry body of the stream workflow. Each invocation starts a fresh trace activity and
        /// describes the open-then-parse chain under it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ExtractManifestFromStreamWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>
        {
            /// <summary>
            /// The caller's stream; this workflow never disposes it. Only the accessor variant
            /// closes the streams it opens itself.
            /// </summary>
            public global::System.IO.Stream packageStream;
            /// <summary>
            /// Progress callback; each status report is awaited, so a slow callback holds back the
            /// extraction.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;
            /// <summary>
            /// Only stores the stream and the callback; the stream is not read or positioned here.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ExtractManifestFromStreamWorkflow(global::System.IO.Stream packageStream, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress)
            { this.packageStream = packageStream; this.progress = progress; }
            /// <summary>
            /// The unit argument is ignored. Each call starts a new activity, so a workflow object
            /// invoked twice yields two separate spans.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Assigned just before Using takes ownership of it, which ties its lifetime to the
                // returned async.
                global::System.Diagnostics.Activity activity;
                // The tracer is read from the shared static field on Package, the same one the
                // accessor variant uses.
                global::Vallavan.Basis.ATrace tracer = global::Vallavan.Workspace.Package.trace;
                // The activity is started when the workflow body runs, not when it is built, and
                // Using disposes it when the workflow ends, whether it returns Ok, returns Error
                // or throws, so the trace span covers the whole extraction.
                activity = tracer.Verbose("extractPackageManifestFromStreamAsync");
                // Using passes the activity on to OpenPackageThenParseAsync.Invoke; that step
                // accepts it but never reads it, so the activity only brackets the work.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>(activity, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>)new global::Vallavan.Workspace.Package.OpenPackageThenParseAsync(packageStream, progress));
            }
        }

        /// <summary>
        /// Builds the chain that opens the package and then parses the manifest from it, carrying
        /// the stream and the progress callback into the next steps.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OpenPackageThenParseAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>
        {
            /// <summary>
            /// Stream to open; handed as is to openPackageAsync, and this step never disposes it.
            /// </summary>
            public global::System.IO.Stream packageStream;
            /// <summary>
            /// The same callback is passed to both the open and the parse steps.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;
            /// <summary>
            /// Plain capture of the two values.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OpenPackageThenParseAsync(global::System.IO.Stream packageStream, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress)
            { this.packageStream = packageStream; this.progress = progress; }

            /// <summary>
            /// The activity argument is left unused. All real work is deferred into
            /// BindArchiveResultAsync, so building the chain cannot fail on stream contents.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> Invoke(global::System.Diagnostics.Activity activity)
            {
                // Opening the package is only described here; nothing is read from the stream
                // until the workflow is started.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Workspace.PackageArchive, global::System.Exception>> computation = global::Vallavan.Workspace.Package.openPackageAsync(packageStream, progress);
                // MakeAsync wraps the bind step so that it runs under the caller's activation,
                // which carries the cancellation token and the exception path.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>)(object)new global::Vallavan.Workspace.Package.BindArchiveResultAsync(progress, computation));
            }
        }
        /// <summary>
        /// Continuation that receives the outcome of opening the package and chooses between
        /// forwarding the error and parsing the manifest.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParseArchiveResultAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Workspace.PackageArchive, global::System.Exception>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>
        {
            /// <summary>
            /// Progress callback passed on to the parse step so that one sink receives reports from
            /// both phases.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;
            /// <summary>
            /// Stores only the callback; the archive result arrives later as the Invoke argument.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ParseArchiveResultAsync(global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress)
            => this.progress = progress;
            /// <summary>
            /// Receives the Result from openPackageAsync. Both branches return an async of the
            /// manifest result type, so the caller sees one uniform shape.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Workspace.PackageArchive, global::System.Exception> archiveResult)
            {
                // An archive that could not be opened is forwarded as the error value unchanged,
                // and parsing is skipped, so the caller sees the original exception instead of a
                // second failure.
                if (archiveResult.IsError)
                {
                    // A new Error is built because the result types differ: the input is a Result
                    // over PackageArchive, the output a Result over the module and text tuple.
                    // Only the exception object is reused.
                    return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>)(object)new global::Vallavan.Workspace.Package.ArchiveErrorReturn(global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>.NewError(archiveResult.ErrorValue)));
                }
                // ResultValue is read only after the IsError check above; reading it on an error
                // result would not yield an archive.
                global::Vallavan.Workspace.PackageArchive archive = archiveResult.ResultValue;
                // Parsing uses the inner archive field of the opened package, with the same
                // progress callback, so progress reports from opening and parsing reach one sink.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> computation = global::Vallavan.Workspace.Package.parsePackageManifestFromArchiveAsync(archive.archive, progress);
                // BindIdentityAsync runs the parse computation and passes its result on unchanged,
                // so a parse Error reaches the caller exactly as the parser produced it.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>)(object)new global::Vallavan.Workspace.Package.BindIdentityAsync(computation));
            }
        }
        /// <summary>
        /// Runs the open-package computation and feeds its Result to ParseArchiveResultAsync.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindArchiveResultAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// Carried only so that it can be handed to ParseArchiveResultAsync.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;
            /// <summary>
            /// Computation that opens the package; it yields a Result rather than throwing for
            /// failures it reports as values.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Workspace.PackageArchive, global::System.Exception>> computation;
            /// <summary>
            /// Captures the callback and the computation without starting anything.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal BindArchiveResultAsync(global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Workspace.PackageArchive, global::System.Exception>> computation)
            { this.progress = progress; this.computation = computation; }
            /// <summary>
            /// Opening always finishes before parsing starts, because ParseArchiveResultAsync is
            /// the continuation of this Bind; an exception thrown while opening skips parsing
            /// entirely.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> ctxt)
            => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>, global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Workspace.PackageArchive, global::System.Exception>>(ctxt, computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Workspace.PackageArchive, global::System.Exception>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>)new global::Vallavan.Workspace.Package.ParseArchiveResultAsync(progress));
        }
        /// <summary>
        /// Delivers the Error built when the archive could not be opened; it works like
        /// ErrorManifestReturn for this path.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ArchiveErrorReturn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// Error result holding the exception from openPackageAsync.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception> @value;
            /// <summary>
            /// Stores the ready Error result.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ArchiveErrorReturn(global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception> @value) => this.@value = @value;
            /// <summary>
            /// The error completes the async normally, so the Using around it still disposes the
            /// activity and the caller receives Error.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> ctxt)
            => global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>.Success(ctxt, @value);
        }
        /// <summary>
        /// Identity continuation for the parse result: it wraps whatever result it receives into an
        /// async that yields it unchanged.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ResultReturnContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>
        {
            /// <summary>
            /// Stateless, so one shared instance is enough for every bind.
            /// </summary>
            internal static readonly global::Vallavan.Workspace.Package.ResultReturnContinuation Instance = new global::Vallavan.Workspace.Package.ResultReturnContinuation();
            /// <summary>
            /// Instances hold no state; the shared Instance field is the one used by
            /// BindIdentityAsync.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ResultReturnContinuation() { }
            /// <summary>
            /// Allocates a ResultReturn2 per call to hold the specific result; only the
            /// continuation itself is shared.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception> result)
            {
                // Ok and Error pass through alike, since no branch inspects the result.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>)(object)new global::Vallavan.Workspace.Package.ResultReturn2(result));
            }
        }
        /// <summary>
        /// Delivers a result captured at construction, completing the activation without further
        /// work.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ResultReturn2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// The parse result to deliver, either Ok or Error.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception> result;
            /// <summary>
            /// Stores the result as is.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ResultReturn2(global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception> result) 
            => this.result = result;
            /// <summary>
            /// Completes through the success continuation even for Error values, consistent with
            /// the other return steps.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> ctxt)
            => global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>.Success(ctxt, result);
        }
        /// <summary>
        /// Awaits the parse computation and forwards its result, so the parse step joins the chain
        /// started by BindArchiveResultAsync.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindIdentityAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// Parse computation from parsePackageManifestFromArchiveAsync.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> computation;
            /// <summary>
            /// Stores the computation; parsing starts only when Invoke runs.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal BindIdentityAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> computation) => this.computation = computation;
            /// <summary>
            /// Binds the parse computation and passes its result through unchanged; the
            /// continuation is a shared stateless instance, so no allocation happens per call.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> ctxt)
            => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>, global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>(ctxt, computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>>>)global::Vallavan.Workspace.Package.ResultReturnContinuation.Instance);
        }
        /// <summary>
        /// Entry body of the accessor workflow. Its result puts the optional signature between the
        /// module and the manifest text, unlike the pair the stream workflow returns.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AccessorManifestExtraction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>>
        {
            /// <summary>
            /// The accessor must allow OpenRead to be called more than once, because two streams
            /// are opened for each extraction.
            /// </summary>
            public global::Vallavan.FileSystem.IFileAccessor packageAccessor;
            /// <summary>
            /// Progress callback passed through to the stream workflow for the manifest parse; the
            /// signature scan does not report through it.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;
            /// <summary>
            /// Captures the accessor and the callback; no stream is opened here.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal AccessorManifestExtraction(global::Vallavan.FileSystem.IFileAccessor packageAccessor, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress)
            { this.packageAccessor = packageAccessor; this.progress = progress; }
            /// <summary>
            /// Each call starts a fresh activity and returns an async that, when run, opens the two
            /// streams.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Handed to Using right after creation, so the activity's disposal follows the
                // async's completion.
                global::System.Diagnostics.Activity activity;
                // Same static tracer as the stream workflow.
                global::Vallavan.Basis.ATrace tracer = global::Vallavan.Workspace.Package.trace;
                // Same tracing pattern as the stream variant: the span is disposed through Using
                // on every exit path, including cancellation.
                activity = tracer.Verbose("extractPackageManifestFromAccessorAsync");
                // The activity is passed to OpenAccessorAndParseAsync.Invoke, which does not read
                // it; it only spans the work.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>(activity, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>>)new global::Vallavan.Workspace.Package.OpenAccessorAndParseAsync(packageAccessor, progress));
            }
        }
        /// <summary>
        /// Opens two streams from the accessor, scans one for a signature and parses the manifest
        /// from the other, then arranges for both streams to be closed.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OpenAccessorAndParseAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>>
        {
            /// <summary>
            /// Accessor whose OpenRead is called twice per invocation.
            /// </summary>
            public global::Vallavan.FileSystem.IFileAccessor packageAccessor;
            /// <summary>
            /// Forwarded to the stream workflow for the manifest stream only.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress;
            /// <summary>
            /// Plain capture of the accessor and the callback.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal OpenAccessorAndParseAsync(global::Vallavan.FileSystem.IFileAccessor packageAccessor, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.PackageProcessingStatus, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> progress)
            { this.packageAccessor = packageAccessor; this.progress = progress; }

            /// <summary>
            /// Every invocation opens two new streams, so running this step twice opens four. The
            /// activity argument is not used.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>> Invoke(global::System.Diagnostics.Activity activity)
            {
                // The accessor is opened twice: this first stream is consumed only by the
                // signature scan, so the manifest parse gets its own stream positioned at the
                // start rather than wherever the scan left off.
                global::System.IO.Stream streamForSig = packageAccessor.OpenRead();
                // Declared here, assigned once both finalizers are in place.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>> guardedComputation;
                // The signature scan runs eagerly, when this function is invoked, before any
                // asynchronous work starts; an exception thrown here escapes to the caller instead
                // of becoming an error result.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature> sig = global::Vallavan.Workspace.Package.findSignature(streamForSig, false);
                // A second, independent stream for the manifest parse; it is disposed by the inner
                // finalizer, while the signature stream is disposed by the outer one.
                global::System.IO.Stream streamForManifest = packageAccessor.OpenRead();
                // The parse step joined with the already computed signature; it is built before
                // any guard wraps it.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>> manifestWithSignature;
                // Only describes the parse over the manifest stream; nothing is read from it until
                // the guarded step runs.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, string>, global::System.Exception>> parseComputation = global::Vallavan.Workspace.Package.extractPackageManifestFromStreamAsync(streamForManifest, progress);
                // Pairs the parsed manifest with the signature found earlier; the signature is
                // None when the package carries none, and that alone is not an error.
                manifestWithSignature = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>, global::Microsoft.FSharp.Control.AsyncReturn>)(object)new global::Vallavan.Workspace.Package.BindWithSignature(sig, parseComputation));
                // Inner finalizer, built from the manifest stream; it must be captured before the
                // variable is reassigned below, because the guarded step keeps this value.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> finalizer = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::Vallavan.Workspace.Package.StreamCopyJob(streamForManifest));
                // Inner guard: the manifest parse joined with the signature, paired with the
                // finalizer that refers to the manifest stream.
                guardedComputation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>>)new global::Vallavan.Workspace.Package.CancellableAsyncStep(manifestWithSignature, finalizer));
                // The finalizer variable is reused for the outer guard; the inner step already
                // holds the previous value, so reassigning it does not change which stream the
                // inner guard handles.
                finalizer = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::Vallavan.Workspace.Package.StreamClosure(streamForSig));
                // Outer guard around the inner one, so the signature stream is handled last, after
                // the manifest stream, on both the success and the failure path. Swapping the
                // nesting would reverse that order.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<global::Vallavan.Workspace.Module, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature>, string>, global::System.Exception>>>)new global::Vallavan.Workspace.Package.CancellableComputation(guardedComputation, finalizer));
            }
        }
        [global::System.Serializable]
        internal sealed partial class UnitAsyncReturn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// Parameterless constructor; this part of the class stores no state.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal UnitAsyncReturn() { }
        }
    }
}
