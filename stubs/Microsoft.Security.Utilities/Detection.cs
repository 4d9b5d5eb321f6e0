// Stand-in for the Microsoft.Security.Utilities package (not served here): one secret found by SecretMasker.
namespace Microsoft.Security.Utilities;

public sealed class Detection
{
    internal Detection(string id, int start, int length)
    {
        Id = id;
        Start = start;
        Length = length;
    }

    /// <summary>The id of the pattern that found the secret; null for a literal secret.</summary>
    public string Id { get; }

    /// <summary>Where the secret starts in the input.</summary>
    public int Start { get; }

    public int Length { get; }
}
