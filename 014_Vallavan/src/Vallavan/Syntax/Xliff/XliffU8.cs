/*
 * Adds HasName, which checks a U8Xml node's name against an XName by namespace URI and local name.
 */
using global::U8Xml;
using global::System.Xml.Linq;
using global::Microsoft.FSharp.Core;

namespace Vallavan.Syntax.Xliff
{
    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class XliffU8
    {
        public static bool HasName(XmlNode @this, XName name) => @this.IsName(name.Namespace.NamespaceName, name.LocalName);
    }
}
