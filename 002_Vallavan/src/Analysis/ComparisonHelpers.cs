using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Services.WorkspaceQuery;

namespace Analysis;

/// <summary>Record comparisons of the query records, field by field in declaration order.</summary>
internal static class ComparisonHelpers
{
    internal static int CompareInsightMetrics(ProcedureInsightMetrics @this, ProcedureInsightMetrics obj, Unit unitVar) =>
        CompareInsightMetricsWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

    internal static int CompareInsightMetricsWith(IComparer comp, ProcedureInsightMetrics @this, ProcedureInsightMetrics obj, Unit unitVar)
    {
        int c = @this.commitTotal.CompareTo(obj.commitTotal);
        if (c == 0) c = @this.userActionTotal.CompareTo(obj.userActionTotal);
        if (c == 0) c = @this.eventPublisherTotal.CompareTo(obj.eventPublisherTotal);
        if (c == 0)
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<System.Tuple<int, NodeLabel>>>(comp, @this.rimdOccurrenceList, obj.rimdOccurrenceList);
        return c;
    }
}
