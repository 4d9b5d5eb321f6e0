// Stand-in for the Microsoft.Security.Utilities package (not served here): one secret shape to detect.
using System.Text.RegularExpressions;

namespace Microsoft.Security.Utilities;

public sealed class RegexPattern
{
    public RegexPattern(string id, string name, string pattern)
    {
        Id = id;
        Name = name;
        Regex = new Regex(pattern, RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture, TimeSpan.FromSeconds(1));
    }

    public string Id { get; }

    public string Name { get; }

    /// <summary>Where the expression has a group named <c>secret</c>, only that group is the secret; otherwise the whole match.</summary>
    internal Regex Regex { get; }
}
