using System;
using System.Collections.Immutable;
using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax.PrismPath;

/// <summary>
/// The name text of an object step: the segments of a qualified name joined by '.', where a
/// segment that holds a '.' or a '"' is written between double quotes with each '"' doubled
/// (<c>my.namespace."Sales.Post"</c>). Percent-encoding for the URI comes on top of this.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PrismPathNameParser
{
    /// <summary>
    /// One segment, quoted only when it holds a '.' or a '"' (or is empty).
    /// </summary>
    public static string DotQuoteUnqualifiedName(string name)
    {
        if (name.Length > 0 && name.IndexOfAny(['.', '"']) < 0)
            return name;
        return "\"" + name.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Every segment dot-quoted, joined by '.'.
    /// </summary>
    public static string DotQuoteQualifiedName(QualifiedName name)
    {
        var sb = new StringBuilder();
        var identifiers = name.Identifiers;
        for (int i = 0; i < identifiers.Length; i++)
        {
            if (i > 0) sb.Append('.');
            sb.Append(DotQuoteUnqualifiedName(identifiers[i].Name));
        }
        return sb.ToString();
    }

    /// <summary>
    /// The inverse of <see cref="DotQuoteQualifiedName"/>: splits at the dots outside quotes and
    /// unquotes each segment. The identifiers get a zero position (the text has no source).
    /// An unterminated quote runs to the end of the text.
    /// </summary>
    public static QualifiedName ParseQualifiedName(ReadOnlySpan<char> text)
    {
        var builder = ImmutableArray.CreateBuilder<Identifier>();
        var segment = new StringBuilder();
        bool inQuotes = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (inQuotes)
            {
                if (c == '"')
                {
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        segment.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    segment.Append(c);
                }
            }
            else if (c == '"')
            {
                inQuotes = true;
            }
            else if (c == '.')
            {
                builder.Add(new Identifier(segment.ToString(), new Position(0, 0, 0, 0)));
                segment.Clear();
            }
            else
            {
                segment.Append(c);
            }
        }
        builder.Add(new Identifier(segment.ToString(), new Position(0, 0, 0, 0)));
        return new QualifiedName(builder.ToImmutable());
    }
}
