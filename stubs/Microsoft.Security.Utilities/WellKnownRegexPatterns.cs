// Stand-in for the Microsoft.Security.Utilities package (not served here): the secret shapes that the
// recorder's redaction masks in setting values. They cover the kinds of secret that its deny-list of
// setting names stands for (api keys and tokens, access and secret keys, client secrets, passwords and
// passphrases, credentials, bearer/authorization values, SAS tokens, private keys, connection strings)
// when such a value turns up under any other name.
namespace Microsoft.Security.Utilities;

public static class WellKnownRegexPatterns
{
    public static IReadOnlyList<RegexPattern> SecretStoreClassificationDetections { get; } =
    [
        // name=value or name: value, as in connection strings, query strings, .env and header lines.
        new RegexPattern("KeyValueSecret", "Secret assigned to a secret-named key",
            @"(?i)(?<![a-z0-9])(api[-_]?key|api[-_]?token|access[-_]?key|secret[-_]?key|client[-_]?secret|secret|password|passwd|pwd|passphrase|credentials?|access[-_]?token|refresh[-_]?token|auth[-_]?token|token|sas[-_]?token|private[-_]?key|account[-_]?key|shared[-_]?access[-_]?key)[""']?\s*[:=]\s*[""']?(?<secret>[^\s""';,&]{4,})"),
        new RegexPattern("AuthorizationHeader", "Bearer, basic or digest authorization value",
            @"(?i)(?<![a-z0-9])(bearer|basic|digest)\s+(?<secret>[a-z0-9\-._~+/]{8,}=*)"),
        new RegexPattern("JsonWebToken", "JSON web token",
            @"(?<![A-Za-z0-9_-])eyJ[A-Za-z0-9_-]{5,}\.eyJ[A-Za-z0-9_-]{5,}\.[A-Za-z0-9_-]{5,}"),
        new RegexPattern("SasSignature", "Shared access signature",
            @"(?i)[?&]sig=(?<secret>[a-z0-9%+/=]{16,})"),
        new RegexPattern("UrlCredentials", "Password in a URL",
            @"(?i)(?<![a-z0-9+.-])[a-z][a-z0-9+.-]*://[^/\s:@]+:(?<secret>[^/\s@]+)@"),
        new RegexPattern("PrivateKeyBlock", "PEM private key",
            @"-----BEGIN[A-Z ]*PRIVATE KEY-----[\s\S]*?-----END[A-Z ]*PRIVATE KEY-----"),
        new RegexPattern("StorageAccountKey", "64-byte base64 account key",
            @"(?<![A-Za-z0-9+/])[A-Za-z0-9+/]{86}=="),
        new RegexPattern("GitHubToken", "GitHub token",
            @"(?<![A-Za-z0-9_])(gh[pousr]_[A-Za-z0-9]{36,}|github_pat_[A-Za-z0-9_]{22,})"),
        new RegexPattern("AwsAccessKeyId", "AWS access key id",
            @"(?<![A-Z0-9])(AKIA|ASIA)[A-Z0-9]{16}(?![A-Z0-9])"),
        new RegexPattern("GoogleApiKey", "Google API key",
            @"(?<![A-Za-z0-9_-])AIza[A-Za-z0-9_-]{35}(?![A-Za-z0-9_-])"),
        new RegexPattern("SlackToken", "Slack token",
            @"(?<![A-Za-z0-9])xox[abposr]-[A-Za-z0-9-]{10,}"),
        new RegexPattern("SecretKeyToken", "sk- prefixed secret key",
            @"(?<![A-Za-z0-9_-])sk-[A-Za-z0-9_-]{20,}"),
    ];
}
