/*
 * Two async pipelines are built from function objects over package manifests, each passing results
 * as Ok or Error rather than by throwing. On the manifest path, a verbose trace activity is opened
 * and kept alive for the run, and the archive is parsed inside an exception handler. The module is
 * then kept and the paired string is dropped. On the signature path, a computation yielding a
 * module and string is bound to a step that inserts the signature between them. Each small Return
 * class finishes its computation by passing a value it already holds to the success continuation.
 */
using System;
using System.Diagnostics;
using System.IO.Compression;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

public static partial class Package
{
  /// <summary>
  /// Runs the signed manifest computation with the current cancellation token and its compensation step.
  /// </summary>
  internal sealed partial class CancellableAsyncStep
    : FSharpFunc<Unit, FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>>>
  {
    /// <summary>
    /// Nothing runs here; the returned async reads the ambient cancellation token only when it is
    /// started, and then hands it to the computation and compensation pair.
    /// </summary>
    public override FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> Invoke(Unit unitVar)
    {
      // This is a token-reading async, not a token value, so the token seen is the one in force
      // when the workflow runs.
      FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
      var cancellableComputation = new ResultFromContinuations(computation, compensation);
      return AsyncPrimitives.MakeAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>>(
        new BindCancellationToken(cancellationToken, cancellableComputation));
    }
  }

  /// <summary>
  /// Pairs an extracted manifest with the package signature, passing errors through.
  /// </summary>
  internal sealed class AttachSignature
    : FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>>>
  {
    /// <summary>
    /// The signature is set once at construction and copied unchanged into every Ok result,
    /// including when it is None.
    /// </summary>
    public FSharpOption<PackageSignature> signature;

    internal AttachSignature(FSharpOption<PackageSignature> signature)
    {
      this.signature = signature;
    }

    public override FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> Invoke(FSharpResult<Tuple<Module, string>, Exception> extracted)
    {
      // An Error keeps the same exception but must be rebuilt, because the result type changes
      // from a pair to a triple. For example, Ok(m, "s") becomes Ok(m, signature, "s").
      FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception> result =
        extracted.IsError
          ? FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>.NewError(extracted.ErrorValue)
          : FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>.NewOk(
              new Tuple<Module, FSharpOption<PackageSignature>, string>(extracted.ResultValue.Item1, signature, extracted.ResultValue.Item2));
      // The result is already computed, so the async only reports it as a success.
      return AsyncPrimitives.MakeAsync(new ReturnResult2(result));
    }
  }

  /// <summary>
  /// This step runs the module-and-string computation and then feeds its result to AttachSignature
  /// with the captured signature.
  /// </summary>
  internal sealed class BindWithSignature
    : FSharpFunc<AsyncActivation<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>>, AsyncReturn>
  {
    public FSharpOption<PackageSignature> signature;
    public FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation;

    internal BindWithSignature(FSharpOption<PackageSignature> signature, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation)
    {
      this.signature = signature;
      this.computation = computation;
    }

    /// <summary>
    /// Bind runs the computation under the caller's context, so cancellation and exceptions go to
    /// the context's continuations and never reach AttachSignature.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> ctxt) =>
      AsyncPrimitives.Bind(ctxt, computation, new AttachSignature(signature));
  }

  /// <summary>
  /// This holds a precomputed triple result for AttachSignature to return.
  /// </summary>
  internal sealed class ReturnResult2
    : FSharpFunc<AsyncActivation<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>>, AsyncReturn>
  {
    public FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception> result;

    internal ReturnResult2(FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception> result)
    {
      this.result = result;
    }

    /// <summary>
    /// An Error result also travels on the success path; only exceptions use the exception
    /// continuation.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> ctxt) =>
      AsyncActivation<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>>.Success(ctxt, result);
  }

  /// <summary>
  /// Extract the package manifest from the package archive inside a traced activity.
  /// </summary>
  internal sealed class ExtractManifestAsync
    : FSharpFunc<Unit, FSharpAsync<FSharpResult<Module, Exception>>>
  {
    /// <summary>
    /// The archive is not opened or disposed here; it is only passed on to the parser.
    /// </summary>
    public ZipArchive packageZipArchive;
    /// <summary>
    /// The progress callback is passed through unchanged to the manifest parser.
    /// </summary>
    public FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress;

    internal ExtractManifestAsync(ZipArchive packageZipArchive, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
    {
      this.packageZipArchive = packageZipArchive;
      this.progress = progress;
    }

    /// <summary>
    /// The activity starts when this function is invoked, so its span covers the whole wrapped
    /// parse.
    /// </summary>
    public override FSharpAsync<FSharpResult<Module, Exception>> Invoke(Unit unitVar)
    {
      Activity activity = trace.Verbose("extractPackageManifestFromPackageZipArchiveAsync");
      // Using disposes the activity once the inner computation ends, whether it succeeds, fails or
      // is cancelled.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(activity, new ExtractManifestWithActivity(packageZipArchive, progress));
    }
  }

  /// <summary>
  /// Turns any exception into an error result.
  /// </summary>
  internal sealed class ErrorToAsyncOption
    : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpResult<Module, Exception>>>>
  {
    /// <summary>
    /// One shared instance is enough because the handler keeps no state.
    /// </summary>
    internal static readonly ErrorToAsyncOption Instance = new ErrorToAsyncOption();

    internal ErrorToAsyncOption()
    {
    }

    /// <summary>
    /// The handler always returns Some, so TryWith treats every exception as handled and never
    /// rethrows it.
    /// </summary>
    public override FSharpOption<FSharpAsync<FSharpResult<Module, Exception>>> Invoke(Exception ex)
    {
      // The caught exception becomes the Error payload as is, and its stack trace stays with it.
      FSharpResult<Module, Exception> error = FSharpResult<Module, Exception>.NewError(ex);
      return FSharpOption<FSharpAsync<FSharpResult<Module, Exception>>>.Some(AsyncPrimitives.MakeAsync(new ReturnErrorFromHandler(error)));
    }
  }

  /// <summary>
  /// This wraps the parse in a try-with whose handler is ErrorToAsyncOption.
  /// </summary>
  internal sealed class CatchErrors
    : FSharpFunc<AsyncActivation<FSharpResult<Module, Exception>>, AsyncReturn>
  {
    public FSharpAsync<FSharpResult<Module, Exception>> computation;

    internal CatchErrors(FSharpAsync<FSharpResult<Module, Exception>> computation)
    {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Module, Exception>> ctxt) =>
      AsyncPrimitives.TryWith(ctxt, computation, ErrorToAsyncOption.Instance);
  }

  /// <summary>
  /// This is the body run inside the trace activity; the activity argument is not used past this
  /// point.
  /// </summary>
  internal sealed class ExtractManifestWithActivity
    : FSharpFunc<Activity, FSharpAsync<FSharpResult<Module, Exception>>>
  {
    public ZipArchive packageZipArchive;
    public FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress;

    internal ExtractManifestWithActivity(ZipArchive packageZipArchive, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
    {
      this.packageZipArchive = packageZipArchive;
      this.progress = progress;
    }

    public override FSharpAsync<FSharpResult<Module, Exception>> Invoke(Activity activity)
    {
      // Delay defers the parse call until the async runs, so a synchronous throw while building it
      // still lands inside the try-with.
      FSharpAsync<FSharpResult<Module, Exception>> parse =
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ParseManifestFromArchive(packageZipArchive, progress));
      // If the order were reversed and the parse were built before the handler wrapped it, an
      // exception thrown during construction would escape unconverted.
      return AsyncPrimitives.MakeAsync(new CatchErrors(parse));
    }
  }

  /// <summary>
  /// Keeps only the module of an extracted manifest, passing errors through.
  /// </summary>
  internal sealed class ExtractModuleResult
    : FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, FSharpAsync<FSharpResult<Module, Exception>>>
  {
    /// <summary>
    /// This is a stateless continuation, shared across all binds.
    /// </summary>
    internal static readonly ExtractModuleResult Instance = new ExtractModuleResult();

    internal ExtractModuleResult()
    {
    }

    /// <summary>
    /// The result shape is narrowed from module and string to module alone. For example, Ok(m, "s")
    /// becomes Ok(m), and Error(e) stays Error(e).
    /// </summary>
    public override FSharpAsync<FSharpResult<Module, Exception>> Invoke(FSharpResult<Tuple<Module, string>, Exception> result)
    {
      if (result.IsError)
      {
        FSharpResult<Module, Exception> error = FSharpResult<Module, Exception>.NewError(result.ErrorValue);
        return AsyncPrimitives.MakeAsync(new ReturnErrorFromBind(error));
      }

      // Item2, the string, is discarded on this path.
      FSharpResult<Module, Exception> ok = FSharpResult<Module, Exception>.NewOk(result.ResultValue.Item1);
      return AsyncPrimitives.MakeAsync(new ReturnOkResult(ok));
    }
  }

  internal sealed class BindExtractedModule
    : FSharpFunc<AsyncActivation<FSharpResult<Module, Exception>>, AsyncReturn>
  {
    public FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation;

    internal BindExtractedModule(FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation)
    {
      this.computation = computation;
    }

    /// <summary>
    /// The bound computation's exceptions propagate to CatchErrors further out.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Module, Exception>> ctxt) =>
      AsyncPrimitives.Bind(ctxt, computation, ExtractModuleResult.Instance);
  }

  internal sealed class ParseManifestFromArchive
    : FSharpFunc<Unit, FSharpAsync<FSharpResult<Module, Exception>>>
  {
    public ZipArchive packageZipArchive;
    public FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress;

    internal ParseManifestFromArchive(ZipArchive packageZipArchive, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
    {
      this.packageZipArchive = packageZipArchive;
      this.progress = progress;
    }

    public override FSharpAsync<FSharpResult<Module, Exception>> Invoke(Unit unitVar)
    {
      // This call builds the parse using the archive and progress callback; with Delay, it happens
      // at run time.
      FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> parsed = parsePackageManifestFromArchiveAsync(packageZipArchive, progress);
      return AsyncPrimitives.MakeAsync(new BindExtractedModule(parsed));
    }
  }

  /// <summary>
  /// This returns the Ok module result that ExtractModuleResult produced.
  /// </summary>
  internal sealed class ReturnOkResult
    : FSharpFunc<AsyncActivation<FSharpResult<Module, Exception>>, AsyncReturn>
  {
    public FSharpResult<Module, Exception> value;

    internal ReturnOkResult(FSharpResult<Module, Exception> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Module, Exception>> ctxt) =>
      AsyncActivation<FSharpResult<Module, Exception>>.Success(ctxt, value);
  }

  /// <summary>
  /// This carries an Error forwarded from the parsed result, not from a thrown exception.
  /// </summary>
  internal sealed class ReturnErrorFromBind
    : FSharpFunc<AsyncActivation<FSharpResult<Module, Exception>>, AsyncReturn>
  {
    public FSharpResult<Module, Exception> value;

    internal ReturnErrorFromBind(FSharpResult<Module, Exception> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Module, Exception>> ctxt) =>
      AsyncActivation<FSharpResult<Module, Exception>>.Success(ctxt, value);
  }

  /// <summary>
  /// This carries the Error built by ErrorToAsyncOption from a caught exception.
  /// </summary>
  internal sealed class ReturnErrorFromHandler
    : FSharpFunc<AsyncActivation<FSharpResult<Module, Exception>>, AsyncReturn>
  {
    public FSharpResult<Module, Exception> value;

    internal ReturnErrorFromHandler(FSharpResult<Module, Exception> value)
    {
      this.value = value;
    }

    /// <summary>
    /// Returning through Success means the error handler's result ends the computation normally.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<FSharpResult<Module, Exception>> ctxt) =>
      AsyncActivation<FSharpResult<Module, Exception>>.Success(ctxt, value);
  }
}
