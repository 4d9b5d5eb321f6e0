/*
 * Renders a VerifyResult as a text report or as JSON. The text form writes a heading, the root,
 * one line per shown check and a RESULT line whose counts always cover every check, even when
 * Quiet hides the passing ones.
 */
using System.Linq;
using System.Text;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical;

/// <summary>The verify result as text (quiet: only the failed checks) or as JSON.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class VerifyReport
{
    public sealed record RenderOptions(bool Quiet);

    public static string renderText(RenderOptions opts, Verify.VerifyResult result)
    {
        var sb = new StringBuilder();
        sb.Append("# Canonical Dump Verify Report").Append('\n');
        sb.Append("root: ").Append(result.Root).Append('\n');
        foreach (var check in result.Checks.Where(c => !opts.Quiet || !c.Ok))
        {
            sb.Append(check.Ok ? "  ok    " : "  FAIL  ").Append(check.Name);
            // Detail is printed only for a failed check with non-empty text.
            if (!check.Ok && check.Detail.Length > 0)
                sb.Append(": ").Append(check.Detail);
            sb.Append('\n');
        }
        int failed = result.Checks.Count(c => !c.Ok);
        // With no failures the line reads, for five checks, "RESULT: ok (5 checks passed)"; with
        // two of five failing, "RESULT: FAILED (2 of 5 checks failed)".
        sb.Append(failed == 0
            ? $"RESULT: ok ({result.Checks.Length} checks passed)"
            : $"RESULT: FAILED ({failed} of {result.Checks.Length} checks failed)").Append('\n');
        return sb.ToString();
    }

    public static string renderJson(Verify.VerifyResult result) =>
        JsonSerializer.Serialize(new { root = result.Root, allOk = result.AllOk, checks = result.Checks }, RecordContracts.manifestJsonOptions);
}
