using System.Text.Json.Nodes;

namespace Analysis;

/// <summary>
/// The term makes a predicate's values read as IRIs and always as an unordered set, even with one
/// value.
/// </summary>
internal static class JsonLdTerms
{
    /// <summary>
    /// Adds a JSON-LD term mapping of type <c>@id</c> with a <c>@set</c> container to the supplied JSON-LD context object.
    /// </summary>
    internal static void AddIdSetTerm(JsonObject context, string predicate)
    {
        JsonObject termMapping = new()
        {
            ["@type"] = JsonValue.Create("@id"),
            ["@container"] = JsonValue.Create("@set"),
        };
        // Assigning by key replaces any mapping already held for this predicate rather than
        // merging with it.
        context[predicate] = termMapping;
    }
}
