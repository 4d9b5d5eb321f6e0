using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Data;

/// <summary>
/// Builds the failure arm of <see cref="McpData.Result{T}"/> from an <see cref="McpError"/>: the
/// error's standard sentence as 'error', the specifics as 'errorDetails', the matching
/// <see cref="McpData.ErrorCode"/> and the retry fields.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class McpErrorModule
{
    /// <summary>
    /// The retry fields of a failure: whether the identical call can never succeed, how long to
    /// wait, and the resource that reports the condition.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Retry
    {
        internal readonly bool permanent;
        internal readonly FSharpOption<int> retryAfterSeconds;
        internal readonly FSharpOption<string> pollUri;

        public Retry(bool permanent, FSharpOption<int> retryAfterSeconds, FSharpOption<string> pollUri)
        {
            this.permanent = permanent;
            this.retryAfterSeconds = retryAfterSeconds;
            this.pollUri = pollUri;
        }

        public bool Permanent => permanent;
        public FSharpOption<int> RetryAfterSeconds => retryAfterSeconds;
        public FSharpOption<string> PollUri => pollUri;

        /// <summary>A condition that clears on its own: wait, then poll the resource.</summary>
        public static Retry Transient(int retryAfterSeconds, string pollUri) =>
            new Retry(false, FSharpOption<int>.Some(retryAfterSeconds), FSharpOption<string>.Some(pollUri));
    }

    /// <summary>The error code a client branches on; McpError and ErrorCode share their numbering.</summary>
    public static McpData.ErrorCode codeOf(McpError error) => (McpData.ErrorCode)error.Tag;

    /// <summary>The standard sentence of an error.</summary>
    public static string messageOf(McpError error) =>
        error.Tag switch
        {
            1 => McpData.ErrorModule.SourceFileNotFound,
            2 => McpData.ErrorModule.InvalidPath,
            3 => McpData.ErrorModule.AlObjectNotFound,
            4 => McpData.ErrorModule.MemberDeclarationNotFound,
            5 => McpData.ErrorModule.GraphServiceUnavailable,
            6 => McpData.ErrorModule.GraphServiceLoading,
            7 => McpData.ErrorModule.InvalidNodeId,
            8 => McpData.ErrorModule.NodeIdNotAddressable,
            9 => McpData.ErrorModule.ModuleNotFound,
            10 => McpData.ErrorModule.MissingRequiredProperty,
            11 => McpData.ErrorModule.WorkspaceReloading,
            12 => McpData.ErrorModule.InvalidRequest,
            13 => McpData.ErrorModule.FeatureNotLicensed,
            14 => McpData.ErrorModule.InvalidPattern,
            15 => McpData.ErrorModule.SourceOutOfDate,
            16 => McpData.ErrorModule.NoDeclarationAtPosition,
            _ => McpData.ErrorModule.UnknownError,
        };

    public static McpData.Result<T> failureDetailed<T>(Retry retry, FSharpOption<string> details, McpError error) =>
        McpData.Result<T>.NewFailure(messageOf(error), details, codeOf(error), retry.permanent, retry.retryAfterSeconds, retry.pollUri);

    public static McpData.Result<T> failureWithOpt<T>(FSharpOption<string> details, McpError error) =>
        McpData.Result<T>.NewFailure(messageOf(error), details, codeOf(error), false, null, null);

    public static McpData.Result<T> failureWith<T>(string details, McpError error) =>
        failureWithOpt<T>(FSharpOption<string>.Some(details), error);

    public static McpData.Result<T> failure<T>(McpError error) => failureWithOpt<T>(null, error);

    /// <summary>The message of an exception and of the exceptions inside it.</summary>
    public static string detailOf(Exception ex) =>
        ex is AggregateException agg && agg.InnerExceptions.Count == 1
            ? detailOf(agg.InnerExceptions[0])
            : ex.InnerException == null ? ex.Message : ex.Message + " " + detailOf(ex.InnerException);

    public static McpData.Result<T> ofException<T>(Exception ex) => failureWith<T>(detailOf(ex), McpError.UnknownError);

    /// <summary>Carries a failure over to a result of another type.</summary>
    public static McpData.Result<U> castFailure<T, U>(McpData.Result<T> result) =>
        result is McpData.Result<T>.Failure f
            ? McpData.Result<U>.NewFailure(f.error, f.errorDetails, f.code, f.permanent, f.retryAfterSeconds, f.pollUri)
            : throw new InvalidOperationException("castFailure: the result is not a failure");

    /// <summary>
    /// The wait to suggest while something loads: about ten seconds, less as the progress nears
    /// completion.
    /// </summary>
    public static int loadingRetryAfterSeconds(FSharpOption<double> progressPercent) =>
        progressPercent == null
            ? 10
            : Math.Clamp((int)Math.Ceiling((100.0 - progressPercent.Value) / 10.0), 2, 10);
}
