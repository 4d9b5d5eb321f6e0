namespace Vallavan.Syntax.Xliff;

using System.Collections.Immutable;
using System.Linq;
using System.Xml.Linq;

public static partial class XliffDomParser
{
    /// <summary>A file without a body element has an Unknown body.</summary>
    public static XliffBody parseBody(XElement xbody) =>
        xbody is null
            ? XliffBody.Unknown
            : XliffBody.NewTranslationUnits(xbody.Elements(XliffTerms.transUnit).Select(parseTranslationUnit).ToImmutableArray());

    /// <summary>
    /// The version comes from the root element, the encoding from the XML declaration; files whose
    /// languages are not accepted are left out.
    /// </summary>
    public static XliffDocument parseDocument(XDocument xdoc, AcceptedLanguages sources, AcceptedLanguages targets)
    {
        var root = xdoc.Root;
        var files = ImmutableArray.CreateBuilder<XliffFile>();
        if (root is not null)
        {
            foreach (var xfile in root.Elements(XliffTerms.file))
            {
                var file = tryParseFile(xfile, sources, targets);
                if (file is not null)
                {
                    files.Add(file.Value);
                }
            }
        }
        return new XliffDocument((string)root?.Attribute("version"), xdoc.Declaration?.Encoding, files.ToImmutable());
    }
}
