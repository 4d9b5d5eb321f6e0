using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Reporting
{
    public static partial class DeclarationUsagesReport
    {
        internal sealed partial class WriterHolder
        {
            /// <summary>
            /// The compensation of a file report: the writer is flushed and closed however the
            /// report ends.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                streamWriter.Dispose();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
}

namespace Vallavan.Prism.Reporting
{
    public static partial class DeclarationUsagesReport
    {
        internal sealed partial class CsvReportJob
        {
            /// <summary>
            /// Opens the file (tab separated, UTF-8 without BOM, as the name resolution CSV) when the
            /// job runs and writes the usages into it; the file is closed however the report ends.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(options.FileName, false, new System.Text.UTF8Encoding(false));
                CsvHelper.CsvWriter csv = new CsvHelper.CsvWriter(streamWriter, new CsvHelper.Configuration.CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture) { Delimiter = "\t" });
                Options reportOptions = new Options(options.Symbols, new CsvUsageWriter(csv), new PrismReportHeader(System.DateTimeOffset.Now, options.WorkspaceSource.Descriptor, options.ProfileName), options.SuspendResume, options.Progress);
                FSharpAsync<Unit> compensation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WriterHolder(streamWriter));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompensatedWorkflow(saveAsync(reportOptions), compensation));
            }
        }

        /// <summary>The XML report job: the same as the CSV one with the XML usage writer.</summary>
        [System.Serializable]
        internal sealed class SaveXmlReportAction : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public XmlOptions options;

            internal SaveXmlReportAction(XmlOptions options) => this.options = options;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(options.FileName, false, new System.Text.UTF8Encoding(false));
                System.Xml.XmlWriter xml = System.Xml.XmlWriter.Create(streamWriter, new System.Xml.XmlWriterSettings { Indent = true });
                Options reportOptions = new Options(options.Symbols, new XmlUsageWriter(xml), new PrismReportHeader(System.DateTimeOffset.Now, options.WorkspaceSource.Descriptor, options.ProfileName), options.SuspendResume, options.Progress);
                FSharpAsync<Unit> compensation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WriterHolder(streamWriter));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompensatedWorkflow(saveAsync(reportOptions), compensation));
            }
        }
    }
}
