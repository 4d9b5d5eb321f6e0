using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.License;

namespace Vallavan.Services.License;

/// <summary>
/// The licence heartbeat: asks the licence service whether a licence (named by its hash) is still
/// good. The request is a JSON object <c>{"licenseHash": …, "version": …}</c> posted to the check
/// address; the answer is <c>{"status": "ok" | "suspicious" | "blacklisted", "message": …}</c>.
/// Every failure (unreachable service, error status, unreadable answer) is an Error result, which
/// callers treat as "keep serving"; only cancellation is raised.
/// </summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class LicenseServiceClient
{
    /// <summary>Checks the licence with the licence service at <paramref name="service"/>.</summary>
    public static FSharpAsync<FSharpResult<LicenseCheckStatus, string>> checkLicenseAtAsync(Uri service, string licenseHash, string version, ILogger logger) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
            FSharpAsync.CancellationToken,
            FSharpFunc<CancellationToken, FSharpAsync<FSharpResult<LicenseCheckStatus, string>>>.FromConverter(
                ct => FSharpAsync.AwaitTask(checkAsync(service, licenseHash, version, logger, ct))));

    internal static async Task<FSharpResult<LicenseCheckStatus, string>> checkAsync(Uri service, string licenseHash, string version, ILogger logger, CancellationToken ct)
    {
        try
        {
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Add("User-Agent", PrismHttpLogging.userAgent);
            using var content = new StringContent(JsonSerializer.Serialize(new { licenseHash, version }), Encoding.UTF8, "application/json");
            logger.Debug("Checking license {LicenseHash} with {Service}", licenseHash, service);
            using var response = await client.PostAsync(service, content, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            if (!response.IsSuccessStatusCode)
                return FSharpResult<LicenseCheckStatus, string>.NewError($"The license service answered {(int)response.StatusCode} {response.ReasonPhrase}: {body}");
            var result = readAnswer(body);
            logger.Debug("License service answer for {LicenseHash}: {Answer}", licenseHash, result);
            return result;
        }
        catch (Exception e) when (!(e is OperationCanceledException && ct.IsCancellationRequested))
        {
            logger.Warning(e, "The license check with {Service} failed", service);
            return FSharpResult<LicenseCheckStatus, string>.NewError(e.Message);
        }
    }

    /// <summary>Reads the service's answer; an answer without a known status is an Error.</summary>
    internal static FSharpResult<LicenseCheckStatus, string> readAnswer(string body)
    {
        using var document = JsonDocument.Parse(body);
        var root = document.RootElement;
        var status = root.TryGetProperty("status", out var s) && s.ValueKind == JsonValueKind.String ? s.GetString() : null;
        var message = root.TryGetProperty("message", out var m) && m.ValueKind == JsonValueKind.String && m.GetString() != ""
            ? FSharpValueOption<string>.NewValueSome(m.GetString())
            : FSharpValueOption<string>.ValueNone;
        return status?.ToLowerInvariant() switch
        {
            "ok" => FSharpResult<LicenseCheckStatus, string>.NewOk(LicenseCheckStatus._unique_Ok),
            "suspicious" => FSharpResult<LicenseCheckStatus, string>.NewOk(LicenseCheckStatus._unique_Suspicious),
            "blacklisted" => FSharpResult<LicenseCheckStatus, string>.NewOk(LicenseCheckStatus.NewBlacklisted(message)),
            _ => FSharpResult<LicenseCheckStatus, string>.NewError("The license service gave no known status: " + body)
        };
    }
}
