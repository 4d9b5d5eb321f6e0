using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// One output a report kind offers (ReportKind.SupportedOutputs): the output format (aat), the
    /// flag the kind's list sets on its copies (aau) and the graph the report needs (aav, None
    /// when it needs none).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ReportOutputSpec
    {
        internal readonly ReportOutputKind aat;
        internal readonly bool aau;
        internal readonly FSharpOption<GraphKind> aav;

        public ReportOutputSpec(ReportOutputKind kind, bool flag, FSharpOption<GraphKind> requiresGraph)
        {
            aat = kind;
            aau = flag;
            aav = requiresGraph;
        }
    }
}
