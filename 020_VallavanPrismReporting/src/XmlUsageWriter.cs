using System.Xml;
using Vallavan.Semantics;
using Vallavan.Workspace;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// Writes the declaration usages report as XML: a DeclarationUsages root element carrying the
    /// header, TargetObject elements holding TargetSite elements holding one SourceSite element per
    /// usage; each element's attributes are its UsageData columns (empty ones are left out).
    /// </summary>
    public sealed class XmlUsageWriter : XmlReportWriter, IUsageWriter
    {
        internal readonly UsageData usage = UsageData.CreateEmptyRecord();

        public XmlUsageWriter(XmlWriter writer)
        {
            this.writer = writer;
            this.exportType = "DeclarationUsages";
        }

        public void WriteTargetObjectStart(QualifiedObjectReference reference)
        {
            usage.SetTargetObject(reference);
            WriteElementStart("TargetObject", 0, 3);
        }

        public void WriteTargetSiteStart(DeclarationReference reference)
        {
            usage.SetTargetDeclarationReference(reference);
            WriteElementStart("TargetSite", 3, 9);
        }

        public void WriteSourceSite(Link site)
        {
            usage.SetSource(site);
            WriteElementStart("SourceSite", 9, CsvUsageWriter.columns.Length);
            writer.WriteEndElement();
        }

        public void WriteTargetSiteStop() => writer.WriteEndElement();

        public void WriteTargetObjectStop() => writer.WriteEndElement();

        /// <summary>Starts an element with the columns from..to-1 of the usage as attributes.</summary>
        internal void WriteElementStart(string name, int from, int to)
        {
            string[] values = CsvUsageWriter.fields(usage);
            writer.WriteStartElement(name);
            for (int i = from; i < to; i++)
            {
                if (!string.IsNullOrEmpty(values[i]))
                    writer.WriteAttributeString(CsvUsageWriter.columns[i], values[i]);
            }
        }
    }
}
