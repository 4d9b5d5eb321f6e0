/*
 * Builds F# async workflows that rewrite a JSON settings document and write the result back. The
 * stream chain reads the running workflow's cancellation token and remembers the input position.
 * It then parses the input into a JsonNode, passes the node at the optional settings key to
 * AlPackageCachePathJsonTransformer.Transform, and serializes the whole tree, indented, to the
 * output; any failure instead rewinds the input, logs its text and copies the original bytes to
 * the output. The file chain opens a path, runs AlPackageCachePathJsonTransformer.TransformAsync
 * into a MemoryStream, then rewinds that buffer and copies it to the same path opened for writing.
 * Each stream the file chain opens is paired with a delayed disposal async that AsyncCompensation
 * helpers receive along with the computation's outcome. Most classes are small FSharpFunc
 * subclasses that bind one step to the next or complete with unit, so the order of steps is fixed
 * by which class each Invoke builds.
 */
using System;
using System.IO;
using System.Threading;
using System.Text.Json;
using System.Text.Json.Nodes;
using Serilog;
using IcedTasks;
using FSharp.Control;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;
using App.PackageCacheMessages;

namespace PackageCacheAsync
{
    /// <summary>
    /// Holds only nested step classes. The only state outside their fields is the static counter
    /// below and the values the static constructor writes into AlPackageCachePathJsonTransformer.
    /// </summary>
    internal static class TransformContinuations
    {
        /// <summary>
        /// Static, so one value is shared by every thread and every run of either chain. The
        /// attribute hides it from the debugger's variable windows.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int ActiveCount;

        /// <summary>
        /// The runtime runs this once, before any member of this class is first used. It sets
        /// AlPackageCachePathJsonTransformer's static state: first a trace bound to the shared
        /// activity source, then initState.
        /// </summary>
        static TransformContinuations()
        {
            Vallavan.Workspace.AlPackageCachePathJsonTransformer.trace = new Vallavan.Basis.Trace<Vallavan.Workspace.AlPackageCachePathJsonTransformer>(Vallavan.Basis.PrismActivitySources.activitySource);
            // Volatile.Write has release semantics, so a thread that reads initState with a
            // volatile read also sees the trace assigned on the line above. Swapping the two
            // statements would remove that ordering guarantee.
            System.Threading.Volatile.Write(ref Vallavan.Workspace.AlPackageCachePathJsonTransformer.initState, 0);
            return;
        }

        /// <summary>
        /// Second step of the stream chain. It receives the token read from the running workflow
        /// and builds the guarded parse, transform and serialize async. Its four fields arrive
        /// unchanged from TransformCancellationStart through TransformPipelineBind, so every step
        /// works on the same two stream objects.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformPipelineStart : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Must support getting and setting Position: Invoke reads it before parsing and the
            /// fallback seeks back to it. On a non-seekable stream the read in Invoke throws
            /// outside the try-with, so no fallback runs.
            /// </summary>
            public Stream inputStream;
            public Stream outputStream;
            /// <summary>
            /// Passed unchanged to AlPackageCachePathJsonTransformer.Transform, which decides which
            /// strings it is applied to.
            /// </summary>
            public FSharpFunc<string, string> transform;
            /// <summary>
            /// F# represents None as null. None hands the whole document root to the transformer;
            /// Some key hands over only the root's property with that key.
            /// </summary>
            public FSharpOption<string> settingsJsonPath;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformPipelineStart(Stream inputStream, Stream outputStream, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath)
            {
                this.inputStream = inputStream;
                this.outputStream = outputStream;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
            }

            /// <summary>
            /// Builds the work but does not run it. The options and the input position are taken
            /// now, when the token arrives; parsing and transforming happen only when the returned
            /// async is executed.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(CancellationToken cancellationToken)
            {
                JsonNodeOptions nodeOptions, settings;
                settings = new JsonNodeOptions();
                // Property names stay case-sensitive, so a key given in settingsJsonPath matches
                // only a property spelled with exactly the same casing, e.g. "Settings" does not
                // match "settings".
                settings.PropertyNameCaseInsensitive = false;
                nodeOptions = settings;

                JsonDocumentOptions documentOptions, options;
                options = new JsonDocumentOptions();
                // Skipping comments and allowing a trailing comma lets such inputs parse instead
                // of falling back. Skipped comments are not in the node tree, so the serialized
                // output no longer contains them.
                options.CommentHandling = JsonCommentHandling.Skip;
                options.AllowTrailingCommas = true;
                documentOptions = options;

                // Example: 0 for a freshly opened file, or 120 if the caller already consumed a
                // 120-byte prefix. The fallback seeks back here, so it logs and copies exactly the
                // bytes the parser was given, not the prefix.
                long pos = this.inputStream.Position;

                // Delay keeps ParseNodeWorkflow from starting the parse until the async runs. As a
                // result, an exception thrown while creating or awaiting the parse task surfaces
                // inside the try-with below rather than from this Invoke.
                FSharpAsync<Unit> parseAndWrite = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new TransformContinuations.ParseNodeWorkflow(this.inputStream, this.outputStream, this.transform, this.settingsJsonPath, cancellationToken, nodeOptions, documentOptions)
                );

                // TryWith covers the whole parse, transform and serialize sequence.
                // TransformFallbackHandler always returns Some, so after a failure the async
                // finishes by running the recovery instead of failing, unless the recovery itself
                // fails.
                FSharpAsync<Unit> guarded = AsyncPrimitives.MakeAsync(
                    new TransformContinuations.TransformTryWith(this.inputStream, this.outputStream, cancellationToken, pos, parseAndWrite)
                );

                return guarded;
            }
        }

        /// <summary>
        /// Binds the token-reading async to TransformPipelineStart. This is how the stream chain
        /// obtains the token of the workflow it runs in, rather than taking one as a parameter.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformPipelineBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Stream inputStream;
            public Stream outputStream;
            public FSharpFunc<string, string> transform;
            public FSharpOption<string> settingsJsonPath;

            /// <summary>
            /// Async that completes with the ambient cancellation token of the workflow that runs
            /// this step.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformPipelineBind(Stream inputStream, Stream outputStream, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath, FSharpAsync<CancellationToken> computation)
            {
                this.inputStream = inputStream;
                this.outputStream = outputStream;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
                this.computation = computation;
            }

            /// <summary>
            /// Runs computation under ctxt, then passes the token it yields to a fresh
            /// TransformPipelineStart. The outcome of that start's async is delivered to ctxt's
            /// continuations.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, CancellationToken>(
                    ctxt,
                    computation,
                    new TransformContinuations.TransformPipelineStart(inputStream, outputStream, transform, settingsJsonPath)
                );
            }
        }

        /// <summary>
        /// Entry of the stream chain, shaped as a function of unit so it can be delayed. Invoke
        /// only assembles the first bind; neither stream is touched until the returned async is
        /// run.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformCancellationStart : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Stream inputStream;
            public Stream outputStream;
            public FSharpFunc<string, string> transform;
            public FSharpOption<string> settingsJsonPath;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformCancellationStart(Stream inputStream, Stream outputStream, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath)
            {
                this.inputStream = inputStream;
                this.outputStream = outputStream;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // FSharpAsync.CancellationToken is an async, not a token. It yields a value only
                // when bound, which TransformPipelineBind does.
                FSharpAsync<CancellationToken> ct = FSharpAsync.CancellationToken;

                return AsyncPrimitives.MakeAsync(
                    new TransformContinuations.TransformPipelineBind(
                        inputStream, outputStream, transform, settingsJsonPath, ct
                    )
                );
            }
        }

        /// <summary>
        /// With-handler of the stream chain. For an exception from parsing, transforming or
        /// serializing, it rewinds the input to pos. It returns a recovery async that logs the
        /// original text and copies the original bytes to the output.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformFallbackHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public Stream inputStream;
            public Stream outputStream;
            public CancellationToken cancellationToken;
            /// <summary>
            /// Input position captured before parsing. Both this handler's rewind and the one in
            /// LogTransformErrorWorkflow seek to it.
            /// </summary>
            public long pos;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformFallbackHandler(Stream inputStream, Stream outputStream, CancellationToken cancellationToken, long pos)
            {
                this.inputStream = inputStream;
                this.outputStream = outputStream;
                this.cancellationToken = cancellationToken;
                this.pos = pos;
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex)
            {
                // The rewind happens as soon as the handler is called. ParseAsync has already
                // consumed part or all of the input, and the reader below must start at pos to log
                // the text that failed.
                this.inputStream.Position = pos;

                // Built without leaveOpen. When Using disposes this reader after the recovery
                // finishes, inputStream is disposed too, so the input cannot be read again after a
                // fallback.
                StreamReader reader = new StreamReader(this.inputStream);

                // Some marks the exception as handled: the recovery async replaces the failed one.
                // Using covers both recovery steps, the log and the copy, and disposes the reader
                // when they finish, whether they succeed or fail.
                var result = FSharpOption<FSharpAsync<Unit>>.Some(
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Using<StreamReader, Unit>(
                        reader,
                        new TransformContinuations.ReadFallbackWorkflow(this.inputStream, this.outputStream, this.cancellationToken, this.pos, ex)
                    )
                );

                return result;
            }
        }

        /// <summary>
        /// Installs TransformFallbackHandler around computation through AsyncPrimitives.TryWith. A
        /// fresh handler is created for each run and carries the streams, token and pos captured
        /// when TransformPipelineStart was invoked.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Stream inputStream;
            public Stream outputStream;
            public CancellationToken cancellationToken;
            public long pos;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformTryWith(Stream inputStream, Stream outputStream, CancellationToken cancellationToken, long pos, FSharpAsync<Unit> computation)
            {
                this.inputStream = inputStream;
                this.outputStream = outputStream;
                this.cancellationToken = cancellationToken;
                this.pos = pos;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith(
                    ctxt,
                    computation,
                    new TransformContinuations.TransformFallbackHandler(this.inputStream, this.outputStream, this.cancellationToken, this.pos)
                );
            }
        }

        /// <summary>
        /// Binder that receives the parsed root and runs the transformer on the selected node. It
        /// then returns the async that serializes the full root, not just the selected node, to the
        /// output.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformNodeApplier : FSharpFunc<JsonNode, FSharpAsync<Unit>>
        {
            public Stream outputStream;
            public FSharpFunc<string, string> transform;
            /// <summary>
            /// Same option as in TransformPipelineStart; null here means None.
            /// </summary>
            public FSharpOption<string> settingsJsonPath;
            public CancellationToken cancellationToken;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformNodeApplier(Stream outputStream, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath, CancellationToken cancellationToken)
            {
                this.outputStream = outputStream;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
                this.cancellationToken = cancellationToken;
            }

            /// <summary>
            /// Example: settingsJsonPath is Some "settings" and the input is
            /// {"settings":{...},"other":1}. Then tok is the inner object, only that object goes to
            /// Transform, and the output still contains "other":1 next to the changed settings.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(JsonNode rootNode)
            {
                JsonNode tok;

                // F# represents None as null, so this null test is the None case, and the whole
                // root is handed to the transformer.
                if (this.settingsJsonPath is null)
                {
                    tok = rootNode;
                }
                else
                {
                    var sp = this.settingsJsonPath;
                    // The string indexer looks the key up as a property of a JSON object. If the
                    // property is absent it yields null. If the root is not an object, the indexer
                    // throws and the fallback takes over.
                    tok = rootNode[sp.Value];
                }

                JsonNode optionalSettingsNode = tok;

                FSharpAsync<Unit> applied;
                // A property whose JSON value is null also arrives here as a null node. In that
                // case, and when the key is absent, Transform is skipped but the document is still
                // serialized again.
                if (!(optionalSettingsNode is null))
                {
                    // Transform runs synchronously here, as soon as the parsed node is delivered
                    // and before serialization is built. The Zero after it only gives both
                    // branches the same async type.
                    AlPackageCachePathJsonTransformer.Transform(optionalSettingsNode, this.transform);
                    applied = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    applied = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                FSharpAsync<Unit> computation1 = applied;

                // Delayed, so the serializer options and the SerializeAsync task are created only
                // when the sequence reaches this step, after Transform has returned.
                FSharpAsync<Unit> serialize = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new TransformContinuations.SerializeNodeWorkflow(this.outputStream, this.cancellationToken, rootNode)
                );

                // Wraps the already built serialize async in the unit binder that SequenceWorkflow
                // expects.
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 =
                    new TransformContinuations.ReturnComputationWorkflow(serialize);

                // Zero first, then serialization. A failure in either step reaches the try-with
                // installed by TransformTryWith.
                return AsyncPrimitives.MakeAsync(
                    new TransformContinuations.SequenceWorkflow(computation1, part2)
                );
            }
        }

        /// <summary>
        /// Binds the parse result to TransformNodeApplier under the activation of the running
        /// workflow; this is the link between JsonNode.ParseAsync and the transform.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformParseBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Stream outputStream;
            public FSharpFunc<string, string> transform;
            public FSharpOption<string> settingsJsonPath;
            public CancellationToken cancellationToken;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<JsonNode> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformParseBind(Stream outputStream, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath, CancellationToken cancellationToken, FSharpAsync<JsonNode> computation)
            {
                this.outputStream = outputStream;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
                this.cancellationToken = cancellationToken;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, JsonNode>(
                    ctxt,
                    computation,
                    new TransformContinuations.TransformNodeApplier(outputStream, transform, settingsJsonPath, cancellationToken)
                );
            }
        }

        /// <summary>
        /// Delayed body that starts the parse. It reads the input from its current position with
        /// the node and document options built in TransformPipelineStart and the captured token.
        /// </summary>
        [System.Serializable()]
        internal sealed class ParseNodeWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Stream inputStream;
            public Stream outputStream;
            public FSharpFunc<string, string> transform;
            public FSharpOption<string> settingsJsonPath;
            public CancellationToken cancellationToken;
            /// <summary>
            /// Case-sensitive property names; see TransformPipelineStart.
            /// </summary>
            public JsonNodeOptions nodeOptions;
            /// <summary>
            /// Comment skipping and trailing commas allowed; see TransformPipelineStart.
            /// </summary>
            public JsonDocumentOptions documentOptions;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ParseNodeWorkflow(Stream inputStream, Stream outputStream, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath, CancellationToken cancellationToken, JsonNodeOptions nodeOptions, JsonDocumentOptions documentOptions)
            {
                this.inputStream = inputStream;
                this.outputStream = outputStream;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
                this.cancellationToken = cancellationToken;
                this.nodeOptions = nodeOptions;
                this.documentOptions = documentOptions;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The parse task is created when this Invoke runs, which Delay postpones until the
                // async executes. Malformed JSON makes the awaited task fail, and that exception
                // is routed to TransformFallbackHandler.
                FSharpAsync<JsonNode> computation = AsyncEx.AwaitTask<JsonNode>(
                    JsonNode.ParseAsync(this.inputStream, this.nodeOptions, this.documentOptions, this.cancellationToken)
                );

                // The bind delivers the parsed node to TransformNodeApplier, which applies the
                // transform and then serializes.
                return AsyncPrimitives.MakeAsync(
                    new TransformContinuations.TransformParseBind(
                        this.outputStream,
                        this.transform,
                        this.settingsJsonPath,
                        this.cancellationToken,
                        computation
                    )
                );
            }
        }

        /// <summary>
        /// Constant binder that ignores its unit argument and returns the serialize async it was
        /// given, so a prebuilt async can stand as the second half of a Bind.
        /// </summary>
        [System.Serializable()]
        internal sealed class ReturnComputationWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReturnComputationWorkflow(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return this.computation2;
            }
        }

        /// <summary>
        /// Runs computation1, then the async returned by part2. In the stream chain, computation1
        /// is the Zero after Transform and part2 yields the serialization.
        /// </summary>
        [System.Serializable()]
        internal sealed class SequenceWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SequenceWorkflow(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Only when computation1 completes normally is part2 called; an exception from
                // computation1 goes straight to ctxt's error path.
                return AsyncPrimitives.Bind<Unit, Unit>(
                    ctxt,
                    this.computation1,
                    this.part2
                );
            }
        }

        /// <summary>
        /// Writes the whole rootNode to outputStream as indented JSON and completes with unit once
        /// the write task finishes.
        /// </summary>
        [System.Serializable()]
        internal sealed class SerializeNodeWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Stream outputStream;
            public CancellationToken cancellationToken;
            public JsonNode rootNode;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SerializeNodeWorkflow(Stream outputStream, CancellationToken cancellationToken, JsonNode rootNode)
            {
                this.outputStream = outputStream;
                this.cancellationToken = cancellationToken;
                this.rootNode = rootNode;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                JsonSerializerOptions serializerOptions;

                // WriteIndented gives a multi-line layout however the input was formatted, so the
                // output can differ from the input in whitespace even when Transform changes
                // nothing.
                serializerOptions = new JsonSerializerOptions() { WriteIndented = true };

                // SerializeAsync writes at the output's current position, honours the captured
                // token, and leaves the stream open; the caller keeps ownership of outputStream.
                FSharpAsync<Unit> computation = AsyncEx.AwaitTask(
                    JsonSerializer.SerializeAsync<JsonNode>(this.outputStream, this.rootNode, serializerOptions, this.cancellationToken)
                );

                // BindUnitContinuation awaits the write and then completes with unit.
                return AsyncPrimitives.MakeAsync(
                    new TransformContinuations.BindUnitContinuation(computation)
                );
            }
        }

        /// <summary>
        /// Stateless singleton that completes its activation with unit. F# represents unit as null,
        /// hence the null value.
        /// </summary>
        [System.Serializable()]
        internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UnitSuccessContinuation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            /// <summary>
            /// One shared instance is enough because the class has no fields.
            /// </summary>
            internal static readonly TransformContinuations.UnitSuccessContinuation Instance = new TransformContinuations.UnitSuccessContinuation();
        }

        /// <summary>
        /// Binder after the serialization await. It discards the unit result and returns an async
        /// that completes immediately through UnitSuccessContinuation.
        /// </summary>
        [System.Serializable()]
        internal sealed class ReturnUnitContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReturnUnitContinuation()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg3)
            {
                return AsyncPrimitives.MakeAsync(TransformContinuations.UnitSuccessContinuation.Instance);
            }

            internal static readonly TransformContinuations.ReturnUnitContinuation Instance = new TransformContinuations.ReturnUnitContinuation();
        }

        /// <summary>
        /// Awaits computation, the serialization task, then finishes through
        /// ReturnUnitContinuation. A failed task skips that binder and goes to ctxt's error path,
        /// which leads to the fallback.
        /// </summary>
        [System.Serializable()]
        internal sealed class BindUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BindUnitContinuation(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(
                    ctxt,
                    computation,
                    TransformContinuations.ReturnUnitContinuation.Instance
                );
            }
        }

        /// <summary>
        /// With-handler that swallows any exception by returning Some Zero. It is used so that a
        /// failure while logging the original text cannot stop the copy of the original bytes.
        /// </summary>
        [System.Serializable()]
        internal sealed class ZeroOnExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ZeroOnExceptionHandler()
            {
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
            {
                return FSharpOption<FSharpAsync<Unit>>.Some(
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()
                );
            }

            internal static readonly TransformContinuations.ZeroOnExceptionHandler Instance = new TransformContinuations.ZeroOnExceptionHandler();
        }

        /// <summary>
        /// Applies ZeroOnExceptionHandler to computation, turning any failure of the log step into
        /// a normal unit completion.
        /// </summary>
        [System.Serializable()]
        internal sealed class TryWithZeroWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TryWithZeroWorkflow(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith(
                    ctxt,
                    computation,
                    TransformContinuations.ZeroOnExceptionHandler.Instance
                );
            }
        }

        /// <summary>
        /// Constant binder that returns the delayed save-original async, so SequenceUnitWorkflow
        /// runs it right after the guarded log step.
        /// </summary>
        [System.Serializable()]
        internal sealed class ReturnSecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReturnSecondComputation(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return this.computation2;
            }
        }

        /// <summary>
        /// Runs computation1, the guarded log step, then the async from part2, the copy of the
        /// original bytes. It has the same shape as SequenceWorkflow but is used on the recovery
        /// path.
        /// </summary>
        [System.Serializable()]
        internal sealed class SequenceUnitWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SequenceUnitWorkflow(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(
                    ctxt,
                    this.computation1,
                    this.part2
                );
            }
        }

        /// <summary>
        /// Body of the recovery inside Using. Given the StreamReader opened at pos, it returns two
        /// steps in sequence: a log step whose errors are ignored and a copy step whose errors are
        /// not.
        /// </summary>
        [System.Serializable()]
        internal sealed class ReadFallbackWorkflow : FSharpFunc<StreamReader, FSharpAsync<Unit>>
        {
            public Stream inputStream;
            public Stream outputStream;
            public CancellationToken cancellationToken;
            public long pos;
            public Exception ex;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReadFallbackWorkflow(Stream inputStream, Stream outputStream, CancellationToken cancellationToken, long pos, Exception ex)
            {
                this.inputStream = inputStream;
                this.outputStream = outputStream;
                this.cancellationToken = cancellationToken;
                this.pos = pos;
                this.ex = ex;
            }

            /// <summary>
            /// Order matters. The log step reads the input to its end and then seeks back to pos,
            /// so the copy starts at pos again. Copying first would leave the position at the end,
            /// and the log would then read an empty string.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(StreamReader reader)
            {
                FSharpAsync<Unit> first;

                FSharpAsync<Unit> firstInner = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new TransformContinuations.LogTransformErrorWorkflow(this.inputStream, this.pos, this.ex, reader)
                );

                // Only the log step is guarded, so a failure there is dropped and the original is
                // still saved.
                first = AsyncPrimitives.MakeAsync(new TransformContinuations.TryWithZeroWorkflow(firstInner));

                FSharpAsync<Unit> secondInner = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new TransformContinuations.SaveOriginalOnErrorWorkflow(this.inputStream, this.outputStream, this.cancellationToken, this.ex)
                );

                // A failure in the copy is not caught at this level. It propagates out of the
                // recovery, and the whole stream chain fails with that exception.
                FSharpAsync<Unit> second = AsyncPrimitives.MakeAsync(
                    new TransformContinuations.SequenceUnitWorkflow(first, new TransformContinuations.ReturnSecondComputation(secondInner))
                );

                return second;
            }
        }

        /// <summary>
        /// Logs the exception together with the full input text from pos, then rewinds the input
        /// again for the copy step.
        /// </summary>
        [System.Serializable()]
        internal sealed class LogTransformErrorWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Stream inputStream;
            public long pos;
            public Exception ex;
            /// <summary>
            /// Reader created at pos by TransformFallbackHandler; Using disposes it, not this step.
            /// </summary>
            public StreamReader reader;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal LogTransformErrorWorkflow(Stream inputStream, long pos, Exception ex, StreamReader reader)
            {
                this.inputStream = inputStream;
                this.pos = pos;
                this.ex = ex;
                this.reader = reader;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // ReadToEnd runs synchronously and puts the rest of the stream into one string, so
                // a 2 MB input becomes one 2 MB log property. It moves inputStream's position to
                // the end.
                string json = this.reader.ReadToEnd();
                // Serilog captures the read text as the named property json and attaches the
                // exception to the event.
                Log.Error(this.ex, "Error transforming al.PackageCachePath setting: {json}", json);

                // The reader's buffered reads moved the stream past pos. Without this seek,
                // CopyToAsync in the next step would start at the end and copy nothing.
                this.inputStream.Position = pos;

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Recovery step that logs a second error entry, then copies the input from its current
        /// position to the output, using the captured token. That position is pos after the log
        /// step's rewind.
        /// </summary>
        [System.Serializable()]
        internal sealed class SaveOriginalOnErrorWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Stream inputStream;
            public Stream outputStream;
            public CancellationToken cancellationToken;
            public Exception ex;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SaveOriginalOnErrorWorkflow(Stream inputStream, Stream outputStream, CancellationToken cancellationToken, Exception ex)
            {
                this.inputStream = inputStream;
                this.outputStream = outputStream;
                this.cancellationToken = cancellationToken;
                this.ex = ex;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                Log.Error(this.ex, "Saving original file instead.");

                // CopyToAsync copies from the current position to the end; with pos 0 and a
                // 500-byte input that is all 500 bytes. It writes at the output's current
                // position.
                FSharpAsync<Unit> computation = AsyncEx.AwaitTask(
                    this.inputStream.CopyToAsync(this.outputStream, this.cancellationToken)
                );

                // BindCopyWorkflow awaits the copy and completes with unit through
                // ReturnUnitSignal.
                return AsyncPrimitives.MakeAsync(new TransformContinuations.BindCopyWorkflow(computation));
            }
        }

        /// <summary>
        /// Stateless singleton that completes the activation with unit at the end of the
        /// save-original copy.
        /// </summary>
        [System.Serializable()]
        internal sealed class SuccessUnitSignal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SuccessUnitSignal()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly TransformContinuations.SuccessUnitSignal Instance = new TransformContinuations.SuccessUnitSignal();
        }

        /// <summary>
        /// Binder after the copy task. It discards the unit and finishes through SuccessUnitSignal.
        /// </summary>
        [System.Serializable()]
        internal sealed class ReturnUnitSignal : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReturnUnitSignal()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg7)
            {
                return AsyncPrimitives.MakeAsync(TransformContinuations.SuccessUnitSignal.Instance);
            }

            internal static readonly TransformContinuations.ReturnUnitSignal Instance = new TransformContinuations.ReturnUnitSignal();
        }

        /// <summary>
        /// Awaits the copy task, then ReturnUnitSignal. A failed copy bypasses that binder and
        /// fails the recovery.
        /// </summary>
        [System.Serializable()]
        internal sealed class BindCopyWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BindCopyWorkflow(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(
                    ctxt,
                    computation,
                    TransformContinuations.ReturnUnitSignal.Instance
                );
            }
        }

        /// <summary>
        /// Core of the file chain. Once the token is known, it creates the MemoryStream buffer and
        /// wires three things: the transform into the buffer, the copy of the buffer back to path,
        /// and the buffer's disposal as a compensation around both.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformFileWorkflow : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Its Name is used both to open the source and to open the destination, so the file is
            /// rewritten at the same path.
            /// </summary>
            public Vallavan.FileSystem.FilePath path;
            public FSharpFunc<string, string> transform;
            public FSharpOption<string> settingsJsonPath;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformFileWorkflow(Vallavan.FileSystem.FilePath path, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath)
            {
                this.path = path;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken cancellationToken)
            {
                // The buffer holds the transformed bytes so that one path can be both source and
                // destination. It is created per run and shared by reference by the write, copy
                // and disposal steps.
                MemoryStream memoryStream = new MemoryStream();

                // Delayed, so File.OpenRead is attempted only when this step executes, not when
                // the chain is built.
                FSharpAsync<Unit> writeComputation =
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                        new TransformContinuations.TransformFileOpenWorkflow(this.path, this.transform, this.settingsJsonPath, memoryStream)
                    );

                // Runs writeComputation first and only then CopyMemoryStreamWorkflow, so the
                // destination is not opened until the write step has completed.
                FSharpAsync<Unit> readComputation =
                    AsyncPrimitives.MakeAsync(
                        new TransformContinuations.MemoryStreamTransferWorkflow(this.path, cancellationToken, memoryStream, writeComputation)
                    );

                // Compensation that disposes the buffer. It is passed to the AsyncCompensation
                // helpers together with the outcome of readComputation.
                FSharpAsync<Unit> computation5 =
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TransformContinuations.MemoryStreamDelayWorkflow(memoryStream));

                // Delay defers everything once more: the CompensationWorkflow that starts
                // readComputation is only created when the returned async runs.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new TransformContinuations.CompensationWorkflow(readComputation, computation5)
                );
            }
        }

        /// <summary>
        /// Stateless singleton that completes an activation with unit.
        /// </summary>
        [System.Serializable()]
        internal sealed class UnitSuccessSignal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UnitSuccessSignal()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly TransformContinuations.UnitSuccessSignal Instance = new TransformContinuations.UnitSuccessSignal();
        }

        /// <summary>
        /// Compensation body that disposes the buffer. The null-conditional call tolerates a null
        /// field, and Zero makes the body a unit async.
        /// </summary>
        [System.Serializable()]
        internal sealed class MemoryStreamDelayWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public MemoryStream memoryStream;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal MemoryStreamDelayWorkflow(MemoryStream memoryStream)
            {
                this.memoryStream = memoryStream;
            }
            /// <summary>
            /// Disposing a MemoryStream more than once is allowed, so running this compensation
            /// again does not throw.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) { memoryStream?.Dispose(); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
        }

        /// <summary>
        /// Callback of unit that wraps a unit success as the first case of a three-way choice. It
        /// forwards that choice to AsyncCompensation.ResumeHandler together with the stored result
        /// and three continuations.
        /// </summary>
        [System.Serializable()]
        internal sealed class ChoiceOkHandler<TOk, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
        {
            /// <summary>
            /// Three-way ok, error or cancel value, passed through unchanged to ResumeHandler.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            /// <summary>
            /// This field and the two below are the ok, error and cancel continuations, in that
            /// order, passed through unchanged.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk, Unit> tupledArg0;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChoiceOkHandler(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // NewChoice1Of3(null) carries the F# unit value in the first case.
                AsyncCompensation.ResumeHandler<TOk, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Same as ChoiceOkHandler, but for an exception, which becomes the second case of the
        /// choice before it is forwarded.
        /// </summary>
        [System.Serializable()]
        internal sealed class ChoiceErrorHandler<TOk, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk, Unit> tupledArg0;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChoiceErrorHandler(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Exception exn)
            {
                // The exception is forwarded as-is; ResumeHandler receives it typed as Exception.
                AsyncCompensation.ResumeHandler<TOk, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Cancellation counterpart. The OperationCanceledException becomes the third case, and
        /// ResumeHandler's last type argument is narrowed to that exception type.
        /// </summary>
        [System.Serializable()]
        internal sealed class ChoiceCancelHandler<TOk, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk, Unit> tupledArg0;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChoiceCancelHandler(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                AsyncCompensation.ResumeHandler<TOk, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Success continuation given to StartWithContinuations by StartWithContinuationsHandler.
        /// It wraps the unit result as the first case and passes it, with the compensation and the
        /// outer three continuations, to AsyncCompensation.CompensateHandler.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensatedOkHandler : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Delayed disposal async paired with the computation; in the file chain this disposes
            /// the buffer.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            /// <summary>
            /// This field and the two below are the continuations of the enclosing
            /// FromContinuations call, through which the outer workflow resumes.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensatedOkHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit x)
            {
                AsyncCompensation.CompensateHandler<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error continuation counterpart: the exception becomes the second case before
        /// CompensateHandler receives it.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensatedErrorHandler : FSharpFunc<Exception, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensatedErrorHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                AsyncCompensation.CompensateHandler<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation continuation counterpart: the OperationCanceledException becomes the third
        /// case.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensatedCancelHandler : FSharpFunc<OperationCanceledException, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensatedCancelHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                AsyncCompensation.CompensateHandler<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Function of the three continuations of a FromContinuations call. It starts computation
        /// and routes each of its outcomes through a Compensated*Handler, so the compensation async
        /// accompanies the success, error and cancellation cases alike.
        /// </summary>
        [System.Serializable()]
        internal sealed class StartWithContinuationsHandler : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CancellationToken ct;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal StartWithContinuationsHandler(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
            {
                // FromContinuations fixes the tuple order: success, exception, cancellation.
                FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
                FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;

                // StartWithContinuations begins running the computation on the current thread. The
                // token is passed explicitly because a computation started this way would
                // otherwise not use the enclosing workflow's token.
                FSharpAsync.StartWithContinuations(
                    this.computation,
                    new TransformContinuations.CompensatedOkHandler(this.compensation, onNext, onError, onCancel),
                    new TransformContinuations.CompensatedErrorHandler(this.compensation, onNext, onError, onCancel),
                    new TransformContinuations.CompensatedCancelHandler(this.compensation, onNext, onError, onCancel),
                    FSharpOption<CancellationToken>.Some(this.ct)
                );

                return null;
            }
        }

        /// <summary>
        /// Binder of the ambient token. It turns computation and compensation into one async
        /// through FSharpAsync.FromContinuations, whose body comes from
        /// AsyncCompensation.StartHandler with that token.
        /// </summary>
        [System.Serializable()]
        internal sealed class FromContinuationsWorkflow : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FromContinuationsWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            {
                // The token is the one read from the enclosing workflow, so cancelling the outer
                // workflow reaches the computation started inside.
                return FSharpAsync.FromContinuations<Unit>(
                    AsyncCompensation.StartHandler(this.computation, this.compensation, ct)
                );
            }
        }

        /// <summary>
        /// Reads the ambient token and feeds it to FromContinuationsWorkflow.
        /// </summary>
        [System.Serializable()]
        internal sealed class BindCancellationWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BindCancellationWorkflow(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, CancellationToken>(
                    ctxt,
                    this.computation,
                    this.binder
                );
            }
        }

        /// <summary>
        /// Buffer-level compensation wrapper, delayed by TransformFileWorkflow. It reads the token,
        /// then builds the FromContinuations async around readComputation and the buffer disposal.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensationWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensationWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Read as an async and bound below, because FromContinuationsWorkflow needs the
                // concrete token value.
                FSharpAsync<CancellationToken> ct = FSharpAsync.CancellationToken;

                FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder =
                    new TransformContinuations.FromContinuationsWorkflow(this.computation, this.compensation);

                return AsyncPrimitives.MakeAsync(
                    new TransformContinuations.BindCancellationWorkflow(ct, binder)
                );
            }
        }

        /// <summary>
        /// Binds the ambient token to TransformFileWorkflow; second step of the file chain after
        /// TransformFileEntryWorkflow.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformFileCancellationWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Vallavan.FileSystem.FilePath path;
            public FSharpFunc<string, string> transform;
            public FSharpOption<string> settingsJsonPath;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformFileCancellationWorkflow(Vallavan.FileSystem.FilePath path, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath, FSharpAsync<CancellationToken> computation)
            {
                this.path = path;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, CancellationToken>(
                    ctxt,
                    this.computation,
                    new TransformContinuations.TransformFileWorkflow(this.path, this.transform, this.settingsJsonPath)
                );
            }
        }

        /// <summary>
        /// Entry of the file chain. Invoke only builds the first bind, so no file is opened until
        /// the returned async runs.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformFileEntryWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Vallavan.FileSystem.FilePath path;
            public FSharpFunc<string, string> transform;
            public FSharpOption<string> settingsJsonPath;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformFileEntryWorkflow(Vallavan.FileSystem.FilePath path, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath)
            {
                this.path = path;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<CancellationToken> ct = FSharpAsync.CancellationToken;

                return AsyncPrimitives.MakeAsync(
                    new TransformContinuations.TransformFileCancellationWorkflow(this.path, this.transform, this.settingsJsonPath, ct)
                );
            }
        }

        /// <summary>
        /// Stateless singleton that completes an activation with unit.
        /// </summary>
        [System.Serializable()]
        internal sealed class ImmediateUnitSignal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ImmediateUnitSignal()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly TransformContinuations.ImmediateUnitSignal Instance = new TransformContinuations.ImmediateUnitSignal();
        }

        /// <summary>
        /// Compensation body that disposes the source FileStream opened by
        /// TransformFileOpenWorkflow.
        /// </summary>
        [System.Serializable()]
        internal sealed class FileStreamDelayWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FileStream inputStream;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FileStreamDelayWorkflow(FileStream inputStream)
            {
                this.inputStream = inputStream;
            }
            /// <summary>
            /// Disposal releases the read handle on the file; the null-conditional call tolerates a
            /// null field.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) { inputStream?.Dispose(); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
        }

        /// <summary>
        /// Reporter-family counterpart of ChoiceOkHandler: a unit success is wrapped as the first
        /// case and forwarded to AsyncCompensation.ResumeReporter.
        /// </summary>
        [System.Serializable()]
        internal sealed class ChoiceOkReporter<TOk, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk, Unit> tupledArg0;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChoiceOkReporter(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                AsyncCompensation.ResumeReporter<TOk, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Reporter-family error callback: the exception becomes the second case before
        /// ResumeReporter receives it.
        /// </summary>
        [System.Serializable()]
        internal sealed class ChoiceErrorReporter<TOk, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk, Unit> tupledArg0;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChoiceErrorReporter(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Exception exn)
            {
                AsyncCompensation.ResumeReporter<TOk, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Reporter-family cancellation callback: the OperationCanceledException becomes the third
        /// case, with ResumeReporter's last type argument narrowed to it.
        /// </summary>
        [System.Serializable()]
        internal sealed class ChoiceCancelReporter<TOk, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk, Unit> tupledArg0;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChoiceCancelReporter(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                AsyncCompensation.ResumeReporter<TOk, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Success continuation for the source-file transform. It passes the unit outcome, the
        /// FileStream disposal and the outer continuations to AsyncCompensation.CompensateReporter.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensatedOkReporter : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Delayed disposal of the source FileStream.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensatedOkReporter(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit x)
            {
                AsyncCompensation.CompensateReporter<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error continuation for the source-file transform: the exception becomes the second case
        /// for CompensateReporter.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensatedErrorReporter : FSharpFunc<Exception, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensatedErrorReporter(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                AsyncCompensation.CompensateReporter<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation continuation for the source-file transform: the OperationCanceledException
        /// becomes the third case for CompensateReporter.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensatedCancelReporter : FSharpFunc<OperationCanceledException, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensatedCancelReporter(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                AsyncCompensation.CompensateReporter<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Starts the source-file transform under ct and routes each outcome through the
        /// Compensated*Reporter continuations, pairing the FileStream disposal with success, error
        /// and cancellation.
        /// </summary>
        [System.Serializable()]
        internal sealed class StartWithContinuationsReporter : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CancellationToken ct;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal StartWithContinuationsReporter(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
            {
                FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
                FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;

                // Explicit ct ties the started transform to the token read from the enclosing
                // workflow.
                FSharpAsync.StartWithContinuations<Unit>(
                    this.computation,
                    new TransformContinuations.CompensatedOkReporter(this.compensation, onNext, onError, onCancel),
                    new TransformContinuations.CompensatedErrorReporter(this.compensation, onNext, onError, onCancel),
                    new TransformContinuations.CompensatedCancelReporter(this.compensation, onNext, onError, onCancel),
                    FSharpOption<CancellationToken>.Some(this.ct)
                );

                return null;
            }
        }

        /// <summary>
        /// Token binder for the reporter wrapper: builds the FromContinuations async from
        /// AsyncCompensation.StartReporter with the token.
        /// </summary>
        [System.Serializable()]
        internal sealed class FromContinuationsReporter : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FromContinuationsReporter(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            {
                return FSharpAsync.FromContinuations<Unit>(
                    AsyncCompensation.StartReporter(this.computation, this.compensation, ct)
                );
            }
        }

        /// <summary>
        /// Reads the ambient token and feeds it to FromContinuationsReporter.
        /// </summary>
        [System.Serializable()]
        internal sealed class BindCancellationReporter : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BindCancellationReporter(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, CancellationToken>(
                    ctxt,
                    this.computation,
                    this.binder
                );
            }
        }

        /// <summary>
        /// Wraps the source-file transform. It reads the ambient token, then builds the
        /// FromContinuations async that pairs the transform with the FileStream disposal.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensationReporter : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensationReporter(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<CancellationToken> ct = FSharpAsync.CancellationToken;

                FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder =
                    new TransformContinuations.FromContinuationsReporter(this.computation, this.compensation);

                return AsyncPrimitives.MakeAsync(
                    new TransformContinuations.BindCancellationReporter(ct, binder)
                );
            }
        }

        /// <summary>
        /// Delayed body of the write step. It opens path for reading, runs
        /// AlPackageCachePathJsonTransformer.TransformAsync from that file into the buffer, and
        /// pairs the run with disposal of the file stream.
        /// </summary>
        [System.Serializable()]
        internal sealed class TransformFileOpenWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Vallavan.FileSystem.FilePath path;
            public FSharpFunc<string, string> transform;
            public FSharpOption<string> settingsJsonPath;
            public MemoryStream memoryStream;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TransformFileOpenWorkflow(Vallavan.FileSystem.FilePath path, FSharpFunc<string, string> transform, FSharpOption<string> settingsJsonPath, MemoryStream memoryStream)
            {
                this.path = path;
                this.transform = transform;
                this.settingsJsonPath = settingsJsonPath;
                this.memoryStream = memoryStream;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Opened inside the delayed body, so a missing or locked file throws when this
                // step runs. At that point no disposal is paired with it, and the exception goes
                // to the enclosing buffer-level wrapper.
                FileStream source = File.OpenRead(this.path.Name);

                // Source, buffer, transform and option are passed through unchanged.
                // CopyMemoryStreamWorkflow later reads whatever this step leaves in the buffer.
                FSharpAsync<Unit> transformStream =
                    AlPackageCachePathJsonTransformer.TransformAsync(
                        source,
                        this.memoryStream,
                        this.transform,
                        this.settingsJsonPath
                    );

                // BindCompletedUnitWorkflow reduces the transform to a plain unit async that ends
                // in CompletedUnitSignal.
                FSharpAsync<Unit> computation =
                    AsyncPrimitives.MakeAsync(
                        new TransformContinuations.BindCompletedUnitWorkflow(transformStream)
                    );

                // Disposal of the source, delayed so it happens only when the reporter helpers run
                // it.
                FSharpAsync<Unit> compensation =
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                        new TransformContinuations.FileStreamDelayWorkflow(source)
                    );

                // Delayed so the token read and the start of the transform happen only when the
                // write step runs.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new TransformContinuations.CompensationReporter(computation, compensation)
                );
            }
        }

        /// <summary>
        /// Stateless singleton that completes the activation with unit after the source-file
        /// transform.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompletedUnitSignal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompletedUnitSignal()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly TransformContinuations.CompletedUnitSignal Instance = new TransformContinuations.CompletedUnitSignal();
        }

        /// <summary>
        /// Binder after the source-file transform. It discards the unit and finishes through
        /// CompletedUnitSignal.
        /// </summary>
        [System.Serializable()]
        internal sealed class ReturnCompletedUnitWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReturnCompletedUnitWorkflow()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg11)
            {
                return AsyncPrimitives.MakeAsync(TransformContinuations.CompletedUnitSignal.Instance);
            }

            internal static readonly TransformContinuations.ReturnCompletedUnitWorkflow Instance = new TransformContinuations.ReturnCompletedUnitWorkflow();
        }

        /// <summary>
        /// Awaits the transform async, then ReturnCompletedUnitWorkflow. A failure skips that
        /// binder and goes to the error path, where CompensatedErrorReporter receives it.
        /// </summary>
        [System.Serializable()]
        internal sealed class BindCompletedUnitWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BindCompletedUnitWorkflow(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(
                    ctxt,
                    computation,
                    TransformContinuations.ReturnCompletedUnitWorkflow.Instance
                );
            }
        }

        /// <summary>
        /// Binder after the write step. It opens path for writing, rewinds the buffer and copies it
        /// out, pairing the destination stream's disposal through the logger wrapper.
        /// </summary>
        [System.Serializable()]
        internal sealed class CopyMemoryStreamWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Vallavan.FileSystem.FilePath path;
            public CancellationToken cancellationToken;
            public MemoryStream memoryStream;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CopyMemoryStreamWorkflow(Vallavan.FileSystem.FilePath path, CancellationToken cancellationToken, MemoryStream memoryStream)
            {
                this.path = path;
                this.cancellationToken = cancellationToken;
                this.memoryStream = memoryStream;
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg12)
            {
                // Opened only here, once the write step has completed, because it is the same path
                // the source stream read from.
                Stream destinationStream = Vallavan.Basis.Typex_IO_Types.OpenWriteTruncated(this.path.Name);
                // Writing moves a MemoryStream's position to the end of what was written, e.g. 842
                // after an 842-byte result. Without this rewind, CopyToAsync would copy zero
                // bytes.
                this.memoryStream.Position = 0;

                // Awaits the copy of the buffer into the destination; the captured token can stop
                // it.
                FSharpAsync<Unit> firstAwaitTask = FSharpAsync.AwaitTask(this.memoryStream.CopyToAsync(destinationStream, this.cancellationToken));
                FSharpAsync<Unit> first = AsyncPrimitives.MakeAsync(new TransformContinuations.BindResultUnitWorkflow(firstAwaitTask));

                // Disposal of the destination stream, paired with the copy below.
                FSharpAsync<Unit> secondDelay = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new TransformContinuations.OutputStreamDelayWorkflow(destinationStream)
                );

                // The logger wrapper starts the copy and passes its outcome, with this disposal,
                // to the AsyncCompensation logger helpers.
                FSharpAsync<Unit> second = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new TransformContinuations.CompensationLogger(first, secondDelay)
                );

                return second;
            }
        }

        /// <summary>
        /// Stateless singleton that completes an activation with unit.
        /// </summary>
        [System.Serializable()]
        internal sealed class ReturnedUnitSignal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ReturnedUnitSignal()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly TransformContinuations.ReturnedUnitSignal Instance = new TransformContinuations.ReturnedUnitSignal();
        }

        /// <summary>
        /// Compensation body that disposes the destination stream opened by
        /// CopyMemoryStreamWorkflow; the null-conditional call tolerates a null field.
        /// </summary>
        [System.Serializable()]
        internal sealed class OutputStreamDelayWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Stream outputStream;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal OutputStreamDelayWorkflow(Stream outputStream)
            {
                this.outputStream = outputStream;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar) { outputStream?.Dispose(); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
        }

        /// <summary>
        /// Logger-family counterpart of ChoiceOkHandler: a unit success is wrapped as the first
        /// case and forwarded to AsyncCompensation.ResumeLogger.
        /// </summary>
        [System.Serializable()]
        internal sealed class ChoiceOkLogger<TOk, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk, Unit> tupledArg0;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChoiceOkLogger(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                AsyncCompensation.ResumeLogger<TOk, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Logger-family error callback: the exception becomes the second case before ResumeLogger
        /// receives it.
        /// </summary>
        [System.Serializable()]
        internal sealed class ChoiceErrorLogger<TOk, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk, Unit> tupledArg0;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChoiceErrorLogger(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Exception exn)
            {
                AsyncCompensation.ResumeLogger<TOk, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Logger-family cancellation callback: the OperationCanceledException becomes the third
        /// case, with ResumeLogger's last type argument narrowed to it.
        /// </summary>
        [System.Serializable()]
        internal sealed class ChoiceCancelLogger<TOk, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk, Unit> tupledArg0;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ChoiceCancelLogger(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                AsyncCompensation.ResumeLogger<TOk, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Success continuation for the copy to the destination. It passes the unit outcome, the
        /// destination disposal and the outer continuations to AsyncCompensation.CompensateLogger.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensatedOkLogger : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Delayed disposal of the destination stream.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensatedOkLogger(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit x)
            {
                AsyncCompensation.CompensateLogger<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error continuation for the copy: the exception becomes the second case for
        /// CompensateLogger.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensatedErrorLogger : FSharpFunc<Exception, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensatedErrorLogger(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                AsyncCompensation.CompensateLogger<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation continuation for the copy: the OperationCanceledException becomes the third
        /// case for CompensateLogger.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensatedCancelLogger : FSharpFunc<OperationCanceledException, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensatedCancelLogger(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                AsyncCompensation.CompensateLogger<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Starts the copy into the destination under ct and routes each outcome through the
        /// Compensated*Logger continuations, pairing the destination disposal with success, error
        /// and cancellation.
        /// </summary>
        [System.Serializable()]
        internal sealed class StartWithContinuationsLogger : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CancellationToken ct;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal StartWithContinuationsLogger(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
            {
                FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
                FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;

                // Explicit ct ties the started copy to the token read from the enclosing workflow.
                FSharpAsync.StartWithContinuations<Unit>(
                    this.computation,
                    new TransformContinuations.CompensatedOkLogger(this.compensation, onNext, onError, onCancel),
                    new TransformContinuations.CompensatedErrorLogger(this.compensation, onNext, onError, onCancel),
                    new TransformContinuations.CompensatedCancelLogger(this.compensation, onNext, onError, onCancel),
                    FSharpOption<CancellationToken>.Some(this.ct)
                );

                return null;
            }
        }

        /// <summary>
        /// Token binder for the logger wrapper: builds the FromContinuations async from
        /// AsyncCompensation.StartLogger with the token.
        /// </summary>
        [System.Serializable()]
        internal sealed class FromContinuationsLogger : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FromContinuationsLogger(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            {
                return FSharpAsync.FromContinuations<Unit>(
                    AsyncCompensation.StartLogger(this.computation, this.compensation, ct)
                );
            }
        }

        /// <summary>
        /// Reads the ambient token and feeds it to FromContinuationsLogger.
        /// </summary>
        [System.Serializable()]
        internal sealed class BindTokenWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BindTokenWorkflow(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, CancellationToken>(
                    ctxt,
                    this.computation,
                    this.binder
                );
            }
        }

        /// <summary>
        /// Wraps the copy into the destination. It reads the ambient token, then builds the
        /// FromContinuations async that pairs the copy with the destination disposal.
        /// </summary>
        [System.Serializable()]
        internal sealed class CompensationLogger : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensationLogger(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<CancellationToken> ct = FSharpAsync.CancellationToken;

                FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder =
                    new TransformContinuations.FromContinuationsLogger(this.computation, this.compensation);

                return AsyncPrimitives.MakeAsync(
                    new TransformContinuations.BindTokenWorkflow(ct, binder)
                );
            }
        }

        /// <summary>
        /// Binds the write step to the copy step. The copy's binder runs only after the write step
        /// has produced its unit, so a failed write never opens the destination.
        /// </summary>
        [System.Serializable()]
        internal sealed class MemoryStreamTransferWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Vallavan.FileSystem.FilePath path;
            public CancellationToken cancellationToken;
            public MemoryStream memoryStream;

            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal MemoryStreamTransferWorkflow(Vallavan.FileSystem.FilePath path, CancellationToken cancellationToken, MemoryStream memoryStream, FSharpAsync<Unit> computation)
            {
                this.path = path;
                this.cancellationToken = cancellationToken;
                this.memoryStream = memoryStream;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Path, token and buffer are handed to a new CopyMemoryStreamWorkflow, which opens
                // the destination only when it is invoked.
                return AsyncPrimitives.Bind<Unit, Unit>(
                    ctxt,
                    this.computation,
                    new TransformContinuations.CopyMemoryStreamWorkflow(this.path, this.cancellationToken, this.memoryStream)
                );
            }
        }

        /// <summary>
        /// Stateless singleton that completes the activation with unit after the buffer copy.
        /// </summary>
        [System.Serializable()]
        internal sealed class ResultUnitSignal : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResultUnitSignal()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly TransformContinuations.ResultUnitSignal Instance = new TransformContinuations.ResultUnitSignal();
        }

        /// <summary>
        /// Binder after the buffer copy. It discards the unit and finishes through
        /// ResultUnitSignal.
        /// </summary>
        [System.Serializable()]
        internal sealed class ResultUnitReturn : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResultUnitReturn()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg14)
            {
                return AsyncPrimitives.MakeAsync(TransformContinuations.ResultUnitSignal.Instance);
            }

            internal static readonly TransformContinuations.ResultUnitReturn Instance = new TransformContinuations.ResultUnitReturn();
        }

        /// <summary>
        /// Awaits the buffer copy, then ResultUnitReturn. A failed copy skips that binder, and
        /// CompensatedErrorLogger receives the exception.
        /// </summary>
        [System.Serializable()]
        internal sealed class BindResultUnitWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BindResultUnitWorkflow(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(
                    ctxt,
                    this.computation,
                    TransformContinuations.ResultUnitReturn.Instance
                );
            }
        }
    }
}
