using CsvHelper;
using Vallavan.Index.Symbol;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// Writes the name resolution report as CSV in the order the names are met: a header record of
    /// the column names, then one record per resolved name.
    /// </summary>
    public sealed class CsvNameResolutionWriter : INameResolutionWriter
    {
        internal readonly CsvWriter csv;
        internal readonly WorkspaceSymbolIndex symbols;

        public CsvNameResolutionWriter(CsvWriter csv, WorkspaceSymbolIndex symbols)
        {
            this.csv = csv;
            this.symbols = symbols;
        }

        public void WriteHeader(PrismReportHeader header) => WriteRecord(SortedNameResolutionRow.columns);

        public void WriteNameResolution(NameResolutionReport.NameResolutionResult result) =>
            WriteRecord(SortedNameResolutionRow.fields(NameResolutionData.ofResult(symbols, result)));

        public void WriteTrailer() => csv.Flush();

        internal void WriteRecord(string[] values)
        {
            foreach (string value in values)
                csv.WriteField(value ?? "");
            csv.NextRecord();
        }
    }
}
