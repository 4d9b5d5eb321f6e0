using Vallavan.Index.Symbol;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// Writes each resolved name as one escaped tab-separated row into a sorted line file; the
    /// trailer completes the file (the rows come out in ordinal order below the header line).
    /// </summary>
    public sealed class SortedNameResolutionWriter : INameResolutionWriter
    {
        internal readonly SortedLineFile sink;
        internal readonly WorkspaceSymbolIndex symbols;

        public SortedNameResolutionWriter(SortedLineFile sink, WorkspaceSymbolIndex symbols)
        {
            this.sink = sink;
            this.symbols = symbols;
        }

        /// <summary>
        /// The file's header line is the column names; the report header is not written into it.
        /// </summary>
        public void WriteHeader(PrismReportHeader header)
        {
        }

        public void WriteNameResolution(NameResolutionReport.NameResolutionResult result) =>
            sink.Add(SortedNameResolutionRow.render(NameResolutionData.ofResult(symbols, result)));

        public void WriteTrailer() => sink.Complete();
    }
}
