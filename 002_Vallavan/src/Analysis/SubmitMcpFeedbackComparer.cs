using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Apps;

namespace Analysis;

/// <summary>
/// Structural comparison, equality and hashing of SubmitMcpFeedbackRequest over its fields in
/// declaration order; strings compare ordinally.
/// </summary>
internal static class SubmitMcpFeedbackComparer
{
    private static object[] Fields(SubmitMcpFeedbackRequest r) => new object[]
    {
        r.subjectKind, r.subjectName, r.outcome, r.intent, r.comment, r.rating, r.toolDescriptionClarity,
        r.host, r.model, r.alPlatformVersion, r.alAppVersion, r.extensionTarget, r.context, r.email,
    };

    private static int CompareFrom(IComparer comp, SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, int start)
    {
        object[] a = Fields(left), b = Fields(right);
        for (int i = start; i < a.Length; i++)
        {
            int c = a[i] is string sa && b[i] is string sb
                ? string.CompareOrdinal(sa, sb)
                : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (c != 0)
                return c;
        }
        return 0;
    }

    /// <summary>Continues after the subject kind; a positive kind result is returned as is.</summary>
    internal static int CompareFromSubject(SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, int result, Unit unitVar) =>
        result > 0 ? result : CompareFrom(LanguagePrimitives.GenericComparer, left, right, 1);

    internal static int CompareFromSubjectKindWithComparer(IComparer comp, SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, Unit unitVar) =>
        CompareFrom(comp, left, right, 0);

    /// <summary>Folds the fields from the last back to the first, the way F# records hash.</summary>
    internal static int HashRequestWithComparer(IEqualityComparer comp, SubmitMcpFeedbackRequest r, Unit unitVar)
    {
        object[] a = Fields(r);
        int hash = 0;
        for (int i = a.Length - 1; i >= 0; i--)
        {
            int h = a[i] == null ? 0 : LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, a[i]);
            hash = -1640531527 + (h + ((hash << 6) + (hash >> 2)));
        }
        return hash;
    }

    /// <summary>The fields after the rating, which the caller has already checked.</summary>
    internal static bool EqualsWithComparer(SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, IEqualityComparer comp, Unit unitVar)
    {
        object[] a = Fields(left), b = Fields(right);
        for (int i = 6; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i]))
                return false;
        return true;
    }

    /// <summary>The fields after the intent, which the caller has already checked.</summary>
    internal static bool RequestEquals(SubmitMcpFeedbackRequest left, SubmitMcpFeedbackRequest right, Unit unitVar)
    {
        object[] a = Fields(left), b = Fields(right);
        for (int i = 4; i < a.Length; i++)
            if (!Equals(a[i], b[i]))
                return false;
        return true;
    }
}
