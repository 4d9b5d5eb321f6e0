/*
 * Writes the object dependency report. save pushes every generalized triple of the symbol index's
 * object graph through the writer, between its header and trailer. The CSV variant delays the work
 * into an async that opens the file, builds the header and runs save synchronously inside it.
 */
using System.IO;
using System.Text;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Graph;
using Vallavan.Index;

namespace Vallavan.Prism.Reporting
{
    public static partial class ObjectDependenciesReport
    {
        /// <summary>
        /// Hands every dependency of the index's object graph to the writer, between its header
        /// and trailer.
        /// </summary>
        public static void save(Options options)
        {
            options.Writer.WriteHeader(options.Header);
            // An empty graph still gives a header and a trailer. Rows follow the order in which
            // GeneralizedTriples enumerates.
            foreach (Triple<ObjectGraphNode, ObjectDependencyKind> dependency in options.Symbols.ObjectGraph.GeneralizedTriples)
                options.Writer.WriteObjectDependency(dependency);
            options.Writer.WriteTrailer();
        }

        /// <summary>
        /// The report as a CSV file; nothing is written until the returned async runs.
        /// </summary>
        public static FSharpAsync<Unit> saveCsvFileAsync(CsvOptions options) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CsvFileSave(options));

        [System.Serializable]
        internal sealed class CsvFileSave : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public CsvOptions options;

            internal CsvFileSave(CsvOptions options)
            {
                this.options = options;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The file is overwritten and written as UTF-8 without a byte order mark. The
                // using block closes it even if save throws.
                using (StreamWriter output = new StreamWriter(options.FileName, false, new UTF8Encoding(false)))
                {
                    // The timestamp is taken when the async runs, not when saveCsvFileAsync is
                    // called.
                    PrismReportHeader header = new PrismReportHeader(System.DateTimeOffset.Now, options.WorkspaceSource.Descriptor, options.ProfileName);
                    save(new Options(options.Symbols, new CsvObjectDependencyWriter(output, options.Symbols), header));
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
}
