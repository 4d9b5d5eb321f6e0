/*
 * Builds the asynchronous steps that load a package commit record from a JSON stream, along with
 * helpers that run a unit computation alongside a compensation step. The load path starts at
 * LoadCommitFromStream, which opens a trace activity. It then passes through CommitStreamActivity
 * and ParseJsonDocumentBinding, which fetch the running async's cancellation token, and
 * ParseJsonDocumentAsync, which parses the stream. ReadCommitFromDocument and
 * BuildCommitFromDocument then hand the parsed document to BuildPackageCommit. Each step is a
 * function object whose fields are captured at construction and read only when the async runs, so
 * no work happens until the returned async is started. The compensation helpers start a
 * computation with explicit continuations and pass its success, failure or cancellation to
 * StartChoiceCompensation as one of three choice cases.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    /// <summary>
    /// Success continuation for the computation started by ChoiceContinuationBundle. It keeps the
    /// compensation and the caller's three continuations so it can pass the outcome on together
    /// with them.
    /// </summary>
    internal sealed class OnSuccessHandler : FSharpFunc<Unit, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal OnSuccessHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit x)
        {
            // Tags the result as the first of three choice cases, so StartChoiceCompensation
            // receives a single value however the computation ended, together with the caller's
            // continuations.
            StartChoiceCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
            // Unit is represented by null, so returning null is the unit result.
            return null;
        }
    }

    /// <summary>
    /// Failure counterpart of OnSuccessHandler, in which the exception becomes the second choice
    /// case.
    /// </summary>
    internal sealed class OnErrorHandler : FSharpFunc<Exception, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal OnErrorHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            StartChoiceCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation counterpart, in which the OperationCanceledException becomes the third choice
    /// case, keeping cancellation apart from ordinary errors.
    /// </summary>
    internal sealed class OnCancelHandler : FSharpFunc<OperationCanceledException, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal OnCancelHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            StartChoiceCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Matches the callback shape FSharpAsync.FromContinuations expects: it receives the onNext,
    /// onError and onCancel triple and starts computation so each outcome reaches one of the three
    /// handlers above.
    /// </summary>
    internal sealed class ChoiceContinuationBundle : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal ChoiceContinuationBundle(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
        {
            var onNext = tupledArg.Item1;
            var onError = tupledArg.Item2;
            var onCancel = tupledArg.Item3;
            // The token stored at construction is passed explicitly, so cancelling that token
            // cancels the inner computation. All three handlers share the same compensation and
            // continuations.
            FSharpAsync.StartWithContinuations<Unit>(
                computation,
                new OnSuccessHandler(compensation, onNext, onError, onCancel),
                new OnErrorHandler(compensation, onNext, onError, onCancel),
                new OnCancelHandler(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    /// <summary>
    /// Given a cancellation token, builds an async from continuations around computation and
    /// compensation, with BuildUnitContinuations supplying the callback that FromContinuations
    /// runs.
    /// </summary>
    internal sealed class CancellableAsyncFactory : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableAsyncFactory(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken ct)
        {
            return FSharpAsync.FromContinuations<Unit>(BuildUnitContinuations(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Runs computation to obtain a CancellationToken and passes it to binder. When computation is
    /// FSharpAsync.CancellationToken, binder sees the token of the async that is running.
    /// </summary>
    internal sealed class BindCancellationToken3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        internal BindCancellationToken3(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Reads the token only when the async runs, so a computation started later or under another
    /// token uses that token rather than one fixed when this object was created.
    /// </summary>
    internal sealed class CancellableComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableComputation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken is itself an async, so this only describes reading the
            // token; the value arrives during the bind below.
            var ct = FSharpAsync.CancellationToken;
            var binder = new CancellableAsyncFactory(computation, compensation);
            return AsyncPrimitives.MakeAsync<Unit>(new BindCancellationToken3(ct, binder));
        }
    }

    /// <summary>
    /// Completes immediately with unit (null). The class is stateless, so one shared instance
    /// serves every caller.
    /// </summary>
    internal sealed class ReturnUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly ReturnUnitActivation ReturnUnitActivationInstance = new ReturnUnitActivation();

        internal ReturnUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    internal sealed class ReturnUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitAsync ReturnUnitAsyncInstance = new ReturnUnitAsync();

        internal ReturnUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation.ReturnUnitActivationInstance);
        }
    }

    /// <summary>
    /// Runs computation and then finishes with unit through ReturnUnitAsync, so the resulting async
    /// ends only after computation has completed or fails with it.
    /// </summary>
    internal sealed class BindUnitComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal BindUnitComputation(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, ReturnUnitAsync.ReturnUnitAsyncInstance);
        }
    }

    /// <summary>
    /// Entry point of the load path, whose returned async reads and parses stream each time it
    /// runs. The stream is read here but never disposed, so the caller keeps ownership and must
    /// keep it open until the async finishes.
    /// </summary>
    internal sealed class LoadCommitFromStream : FSharpFunc<Unit, FSharpAsync<PackageCommit>>
    {
        public Stream stream;

        internal LoadCommitFromStream(Stream stream)
        {
            this.stream = stream;
        }

        public override FSharpAsync<PackageCommit> Invoke(Unit unitVar)
        {
            // The activity is bound with Using, so it is disposed whether the load succeeds, fails
            // or is cancelled.
            var activity = trace.Info("loadCommitFromStreamAsync");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, PackageCommit>(activity, new CommitStreamActivity(stream));
        }
    }

    internal sealed class CommitStreamActivity : FSharpFunc<Activity, FSharpAsync<PackageCommit>>
    {
        public Stream stream;

        internal CommitStreamActivity(Stream stream)
        {
            this.stream = stream;
        }

        public override FSharpAsync<PackageCommit> Invoke(Activity _arg1)
        {
            // Reads the ambient token so that JsonDocument.ParseAsync can be cancelled together
            // with the async that runs the load.
            var cancellationToken = FSharpAsync.CancellationToken;
            return AsyncPrimitives.MakeAsync<PackageCommit>(new ParseJsonDocumentBinding(stream, cancellationToken));
        }
    }

    internal sealed class ParseJsonDocumentAsync : FSharpFunc<CancellationToken, FSharpAsync<PackageCommit>>
    {
        public Stream stream;

        internal ParseJsonDocumentAsync(Stream stream)
        {
            this.stream = stream;
        }

        public override FSharpAsync<PackageCommit> Invoke(CancellationToken cancellationToken)
        {
            // Trailing commas and comments are tolerated, so a commit file containing them still
            // parses. Any other JSON syntax error makes ParseAsync throw a JsonException and fails
            // the load.
            var options = new JsonDocumentOptions
            {
                AllowTrailingCommas = true,
                CommentHandling = JsonCommentHandling.Skip
            };
            // ParseAsync starts as soon as this line runs, which happens during the bind in
            // ParseJsonDocumentBinding. AwaitTask lets the next step wait for it and turns a
            // faulted or cancelled task into a failed or cancelled async.
            var parse = FSharpAsync.AwaitTask<JsonDocument>(JsonDocument.ParseAsync(stream, options, cancellationToken));
            return AsyncPrimitives.MakeAsync<PackageCommit>(new ReadCommitFromDocument(parse));
        }
    }

    /// <summary>
    /// Links the token lookup to ParseJsonDocumentAsync, so parsing starts only once the current
    /// token is known.
    /// </summary>
    internal sealed class ParseJsonDocumentBinding : FSharpFunc<AsyncActivation<PackageCommit>, AsyncReturn>
    {
        public Stream stream;
        public FSharpAsync<CancellationToken> computation;

        internal ParseJsonDocumentBinding(Stream stream, FSharpAsync<CancellationToken> computation)
        {
            this.stream = stream;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<PackageCommit> ctxt)
        {
            return AsyncPrimitives.Bind<PackageCommit, CancellationToken>(ctxt, computation, new ParseJsonDocumentAsync(stream));
        }
    }

    internal sealed class BuildPackageCommit : FSharpFunc<JsonDocument, FSharpAsync<PackageCommit>>
    {
        internal static readonly BuildPackageCommit BuildPackageCommitInstance = new BuildPackageCommit();

        internal BuildPackageCommit()
        {
        }

        /// <summary>
        /// Maps the root object to a PackageCommit. Three properties are optional and get defaults.
        /// The six read with GetProperty are required: a missing one throws KeyNotFoundException,
        /// and a value of the wrong JSON kind or format makes its Get call throw, so the load
        /// fails.
        /// </summary>
        public override FSharpAsync<PackageCommit> Invoke(JsonDocument document)
        {
            var rootElement = document.RootElement;
            JsonElement jsonElement;
            // A missing PackageFileLastWrite falls back to a fixed timestamp. Because that
            // DateTime has unspecified kind, the DateTimeOffset constructor gives it the local
            // machine's offset.
            DateTimeOffset packageFileLastWrite = (rootElement.TryGetProperty("PackageFileLastWrite", out jsonElement) ? jsonElement.GetDateTimeOffset() : new DateTimeOffset(new DateTime(2000, 1, 1)));
            PackageSignature packageFileSignature;
            // A missing signature becomes a Hash case holding empty text, so the commit still gets
            // a PackageSignature. A present value that is JSON null yields a null string inside
            // Hash, and a non-string value throws.
            if (!rootElement.TryGetProperty("PackageFileSignature", out jsonElement))
            {
                packageFileSignature = PackageSignature.NewHash("");
            }
            else
            {
                var @string = jsonElement.GetString();
                packageFileSignature = PackageSignature.NewHash(@string);
            }
            FSharpValueOption<string> versionText;
            Version version;
            var fsharpValueOption = JsonActivePatterns.TryGetProperty((ReadOnlySpan<char>)"PrismVersion", rootElement);
            // Tag 1 is the ValueSome case, so the version is parsed only when PrismVersion exists
            // and holds a string. A missing or non-string value gives null, but a string that is
            // not a valid version makes the Version constructor throw and fails the load.
            if (fsharpValueOption.Tag == 1 && (versionText = JsonActivePatterns.TryGetString(fsharpValueOption.Item)).Tag == 1)
            {
                version = new Version(versionText.Item);
            }
            else
            {
                version = null;
            }
            // GetInt64 throws if the number has a fraction or lies outside the Int64 range.
            // EntryCount below must likewise fit in Int32.
            var packageFileLength = rootElement.GetProperty("PackageFileLength").GetInt64();
            var timestamp = rootElement.GetProperty("Timestamp").GetDateTimeOffset();
            var destination = rootElement.GetProperty("Destination").GetString();
            var entryCount = rootElement.GetProperty("EntryCount").GetInt32();
            // GetGuid needs a string in a GUID format. Destination and ModuleVersion come back
            // null if their JSON value is null.
            var moduleId = rootElement.GetProperty("ModuleId").GetGuid();
            var moduleVersion = rootElement.GetProperty("ModuleVersion").GetString();
            var commit = new PackageCommit(version, packageFileLength, timestamp, packageFileLastWrite, packageFileSignature, destination, entryCount, moduleId, moduleVersion);
            // Every value was read out as a string or value type, so the commit can outlive the
            // document that BuildCommitFromDocument disposes once this async completes.
            return AsyncPrimitives.MakeAsync<PackageCommit>(new CommitReturn(commit));
        }
    }

    /// <summary>
    /// Wraps BuildPackageCommit in Using so the JsonDocument, which rents pooled memory, is
    /// disposed after the commit is built or when building throws.
    /// </summary>
    internal sealed class BuildCommitFromDocument : FSharpFunc<JsonDocument, FSharpAsync<PackageCommit>>
    {
        internal static readonly BuildCommitFromDocument BuildCommitFromDocumentInstance = new BuildCommitFromDocument();

        internal BuildCommitFromDocument()
        {
        }

        public override FSharpAsync<PackageCommit> Invoke(JsonDocument document)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<JsonDocument, PackageCommit>(document, BuildPackageCommit.BuildPackageCommitInstance);
        }
    }

    /// <summary>
    /// Awaits the parse and passes the resulting document on, completing the chain that
    /// ParseJsonDocumentAsync began.
    /// </summary>
    internal sealed class ReadCommitFromDocument : FSharpFunc<AsyncActivation<PackageCommit>, AsyncReturn>
    {
        public FSharpAsync<JsonDocument> computation;

        internal ReadCommitFromDocument(FSharpAsync<JsonDocument> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<PackageCommit> ctxt)
        {
            return AsyncPrimitives.Bind<PackageCommit, JsonDocument>(ctxt, computation, BuildCommitFromDocument.BuildCommitFromDocumentInstance);
        }
    }
}
