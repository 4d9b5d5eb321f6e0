/*
 * Orders procedure insight metrics and static analysis results for sorting and comparison. Metrics
 * compare their commit, user action and event publisher totals and then the RIMD occurrence list,
 * and the first field that differs decides. Results compare by case tag first and hand two RIMD
 * payloads to RimdResultComparer. The other result cases are ordered by object symbol and then by
 * local key. The overloads without a comparer pass F#'s generic comparer.
 */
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
        // A later field is compared only while c is still 0. For example, commit totals 3 and 5
        // give a negative result, and the other fields are never read.
        int c = @this.commitTotal.CompareTo(obj.commitTotal);
        if (c == 0) c = @this.userActionTotal.CompareTo(obj.userActionTotal);
        if (c == 0) c = @this.eventPublisherTotal.CompareTo(obj.eventPublisherTotal);
        // The occurrence list is compared element by element with comp. If one list matches the
        // other up to its end, the shorter list sorts first.
        if (c == 0)
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpList<System.Tuple<int, NodeLabel>>>(comp, @this.rimdOccurrenceList, obj.rimdOccurrenceList);
        return c;
    }

    /// <summary>
    /// Results order by case (Commit, Rimd, UserAction, EventPublisher), then by payload: a
    /// declaration's object symbol and local key, for RIMD also its node and operation.
    /// </summary>
    internal static int CompareAnalysisResults(StaticAnalysisResult @this, StaticAnalysisResult obj, Unit unitVar) =>
        CompareAnalysisResultsWith(LanguagePrimitives.GenericComparer, @this, obj, obj, unitVar);

    internal static int CompareAnalysisResultsWith(IComparer comp, StaticAnalysisResult @this, object objRaw, StaticAnalysisResult obj, Unit unitVar)
    {
        if (obj is null) return 1;
        if (@this.Tag != obj.Tag) return @this.Tag < obj.Tag ? -1 : 1;
        // The cast of obj is only reached once the tags are equal, so both sides are RIMD here.
        if (@this is StaticAnalysisResult.Rimd rimd)
            return App.Comparison.RimdResultComparer.CompareRimdResultsGeneric(rimd.Item, ((StaticAnalysisResult.Rimd)obj).Item, unitVar);
        NodeAnalysisResult a = NodeResultOf(@this), b = NodeResultOf(obj);
        int c = a.ProceduralObjectSymbol.CompareTo(b.ProceduralObjectSymbol);
        return c != 0 ? System.Math.Sign(c) : System.Math.Sign(a.ProceduralLocalKey.CompareTo(b.ProceduralLocalKey));
    }

    static NodeAnalysisResult NodeResultOf(StaticAnalysisResult result) => result switch
    {
        StaticAnalysisResult.Commit c => c.Item,
        StaticAnalysisResult.UserAction u => u.Item,
        _ => ((StaticAnalysisResult.EventPublisher)result).Item,
    };
}
