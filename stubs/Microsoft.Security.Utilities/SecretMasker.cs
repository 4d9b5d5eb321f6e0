// Stand-in for the Microsoft.Security.Utilities package (not served here): SecretMasker, written from its
// callers. It finds the secrets that the given patterns (and literal secret values) match in a text and
// returns the text with each secret replaced by a redaction token, reporting each find to the caller.
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.Security.Utilities;

public sealed class SecretMasker
{
    private const string DefaultRedactionToken = "***";

    private readonly IReadOnlyList<RegexPattern> regexSecrets;
    private readonly IReadOnlyList<string> literalSecrets;
    private readonly bool generateCorrelatingIds;
    private readonly string regexRedactionToken;
    private readonly string literalRedactionToken;

    /// <param name="regexSecrets">The secret shapes to look for.</param>
    /// <param name="generateCorrelatingIds">When true, each redaction token is followed by a short hash of
    /// the secret, so that the same secret masked in two places can be told apart from another.</param>
    /// <param name="literalSecrets">Known secret values to mask wherever they occur; null for none.</param>
    /// <param name="defaultRegexRedactionToken">Replaces secrets found by a pattern; null for <c>***</c>.</param>
    /// <param name="defaultLiteralRedactionToken">Replaces literal secrets; null for <c>***</c>.</param>
    public SecretMasker(IEnumerable<RegexPattern> regexSecrets, bool generateCorrelatingIds, IEnumerable<string> literalSecrets,
        string defaultRegexRedactionToken, string defaultLiteralRedactionToken)
    {
        this.regexSecrets = (regexSecrets ?? []).ToList();
        this.literalSecrets = (literalSecrets ?? []).Where(s => !string.IsNullOrEmpty(s)).ToList();
        this.generateCorrelatingIds = generateCorrelatingIds;
        regexRedactionToken = defaultRegexRedactionToken ?? DefaultRedactionToken;
        literalRedactionToken = defaultLiteralRedactionToken ?? DefaultRedactionToken;
    }

    /// <summary>
    /// The input with every secret replaced by the redaction token. Each find is passed to
    /// <paramref name="detectionAction"/> (when given) in order of position. Overlapping finds are masked
    /// as one span. An input without secrets comes back as the same instance.
    /// </summary>
    public string MaskSecrets(string input, Action<Detection> detectionAction = null)
    {
        if (string.IsNullOrEmpty(input))
        {
            return input;
        }

        var finds = new List<(Detection Detection, string Token)>();
        foreach (var pattern in regexSecrets)
        {
            foreach (System.Text.RegularExpressions.Match match in pattern.Regex.Matches(input))
            {
                var secret = match.Groups["secret"];
                var span = secret.Success ? (System.Text.RegularExpressions.Capture)secret : match;
                if (span.Length > 0)
                {
                    finds.Add((new Detection(pattern.Id, span.Index, span.Length), regexRedactionToken));
                }
            }
        }
        foreach (var literal in literalSecrets)
        {
            for (var at = input.IndexOf(literal, StringComparison.Ordinal); at >= 0; at = input.IndexOf(literal, at + literal.Length, StringComparison.Ordinal))
            {
                finds.Add((new Detection(null, at, literal.Length), literalRedactionToken));
            }
        }
        if (finds.Count == 0)
        {
            return input;
        }

        finds.Sort((a, b) => a.Detection.Start != b.Detection.Start
            ? a.Detection.Start.CompareTo(b.Detection.Start)
            : b.Detection.Length.CompareTo(a.Detection.Length));

        var sb = new StringBuilder();
        var copied = 0;
        var i = 0;
        while (i < finds.Count)
        {
            // Merge every find that overlaps the current span; the first (earliest, longest) decides the token.
            var (first, token) = finds[i];
            var start = first.Start;
            var end = first.Start + first.Length;
            detectionAction?.Invoke(first);
            i++;
            while (i < finds.Count && finds[i].Detection.Start < end)
            {
                end = Math.Max(end, finds[i].Detection.Start + finds[i].Detection.Length);
                detectionAction?.Invoke(finds[i].Detection);
                i++;
            }
            sb.Append(input, copied, start - copied);
            sb.Append(token);
            if (generateCorrelatingIds)
            {
                sb.Append('(').Append(CorrelatingId(input.Substring(start, end - start))).Append(')');
            }
            copied = end;
        }
        sb.Append(input, copied, input.Length - copied);
        return sb.ToString();
    }

    private static string CorrelatingId(string secret)
        => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(secret)), 0, 6);
}
