using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// One output a report kind offers (ReportKind.SupportedOutputs): the output format (outputKind), the
    /// flag the kind's list sets on its copies (aau) and the graph the report needs (requiredGraph, None
    /// when it needs none).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ReportOutputSpec
    {
        internal readonly ReportOutputKind outputKind;
        internal readonly bool aau;
        internal readonly FSharpOption<GraphKind> requiredGraph;

        public ReportOutputSpec(ReportOutputKind kind, bool flag, FSharpOption<GraphKind> requiresGraph)
        {
            outputKind = kind;
            aau = flag;
            requiredGraph = requiresGraph;
        }
    }
}
