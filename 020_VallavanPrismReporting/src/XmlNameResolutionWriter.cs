using System.Xml;
using Vallavan.Index.Symbol;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// Writes the name resolution report as XML: a NameResolution root element carrying the
    /// header, with one Name element per resolved name whose attributes are the row's columns
    /// (empty columns are left out).
    /// </summary>
    public sealed class XmlNameResolutionWriter : XmlReportWriter, INameResolutionWriter
    {
        internal readonly WorkspaceSymbolIndex symbols;

        public XmlNameResolutionWriter(XmlWriter writer, WorkspaceSymbolIndex symbols)
        {
            this.writer = writer;
            this.exportType = "NameResolution";
            this.symbols = symbols;
        }

        public void WriteNameResolution(NameResolutionReport.NameResolutionResult result)
        {
            string[] values = SortedNameResolutionRow.fields(NameResolutionData.ofResult(symbols, result));
            writer.WriteStartElement("Name");
            for (int i = 0; i < values.Length; i++)
            {
                if (!string.IsNullOrEmpty(values[i]))
                    writer.WriteAttributeString(SortedNameResolutionRow.columns[i], values[i]);
            }
            writer.WriteEndElement();
        }
    }
}
