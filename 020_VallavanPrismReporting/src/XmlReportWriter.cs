using System.Globalization;

namespace Vallavan.Prism.Reporting
{
    public abstract partial class XmlReportWriter
    {
        /// <summary>
        /// Opens the document with a root element named after the export type; the header's values
        /// are its attributes. The rows a subclass writes go inside it.
        /// </summary>
        public virtual void WriteHeader(PrismReportHeader header)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement(exportType);
            writer.WriteAttributeString("Timestamp", header.Timestamp.ToString("o", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Workspace", header.Workspace);
            writer.WriteAttributeString("Profile", header.ProfileName);
            isHeaderWritten = true;
        }

        /// <summary>
        /// Closes the root element and the document, and flushes the writer.
        /// </summary>
        public virtual void WriteTrailer()
        {
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            isTrailerWritten = true;
        }
    }
}
