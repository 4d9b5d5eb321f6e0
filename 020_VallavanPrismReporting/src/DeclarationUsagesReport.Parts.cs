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
