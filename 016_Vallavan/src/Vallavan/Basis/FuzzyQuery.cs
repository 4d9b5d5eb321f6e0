/*
 * Turns free text into a query of lowercase terms, which Terms exposes and IsEmpty checks for
 * having none.
 */
using System;

namespace Vallavan.Basis;

[Serializable]
public sealed partial class FuzzyQuery
{
    internal string[] terms;

    public string[] Terms => terms;
    public bool IsEmpty => terms.Length == 0;

    public static FuzzyQuery Parse(string text)
    {
        // A null separator splits on any whitespace and empty pieces are dropped, so "  Foo  BAR "
        // yields ["foo", "bar"], while null or blank text gives an empty term array.
        var term = string.IsNullOrWhiteSpace(text)
            ? System.Array.Empty<string>()
            : System.Array.ConvertAll(
                text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries),
                x => x.ToLowerInvariant());

        return new FuzzyQuery(term);
    }
}
