using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Prism.Reporting
{
    public static partial class OnPremUsagesReport
    {
        /// <summary>
        /// The report's trace channel (ReportTracing.ReportTrace), as the steps read it.
        /// </summary>
        internal static ATrace trace => global::Reporting.Defaults.ReportTracing.ReportTrace;

        /// <summary>
        /// Writes the on-prem usages CSV into the stream the options open; nothing runs until the
        /// returned async is started.
        /// </summary>
        public static FSharpAsync<Unit> saveCsvAsync(Options options) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CsvSaveScope(options));
    }
}
