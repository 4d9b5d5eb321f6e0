namespace Vallavan.Basis;

public static partial class Typex_String
{
    /// <summary>
    /// A name as the parser keeps an identifier's text: without its double quotes, interned, so an
    /// identifier built from it for a lookup matches the parsed ones.
    /// </summary>
    public static string ToIdentifierText(this string name) => Intern(UnwrapDoubleQuotes(name));
}
