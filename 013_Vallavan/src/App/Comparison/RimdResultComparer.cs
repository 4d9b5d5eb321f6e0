/*
 * Orders two RimdAnalysisResult values lexicographically: bzh first, then bzi, then bzj, and only
 * when all three ints tie does bzk, a NodeLabel, decide. Each step returns -1 or 1 as soon as the
 * fields differ. The two methods run the same comparison.
 */
using Microsoft.FSharp.Core;
using Vallavan.Graph;
namespace App.Comparison
{
    internal static class RimdResultComparer
    {
        /// <summary>
        /// unitVar is not read, and the final step relies on NodeLabel supporting the &gt; and &lt;
        /// operators.
        /// </summary>
        internal static int CompareRimdResultsGeneric(RimdAnalysisResult @this, RimdAnalysisResult obj, Unit unitVar)
        {
            int result;
            int left = @this.bzh;
            int right = obj.bzh;
            // The 1-or-0 subtraction gives -1, 0 or 1 without overflow; for bzh 4 and 4 this step
            // yields 0, and with bzi 2 against 7 the next step yields 0 - 1 = -1.
            result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            left = @this.bzi;
            right = obj.bzi;
            result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            left = @this.bzj;
            right = obj.bzj;
            result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            NodeLabel nodeLabel = @this.bzk;
            NodeLabel nodeLabel2 = obj.bzk;
            // This is the last key, reached only when bzh, bzi and bzj are all equal; its result
            // is returned as is, so equal labels make the whole result 0.
            return ((nodeLabel > nodeLabel2) ? 1 : 0) - ((nodeLabel < nodeLabel2) ? 1 : 0);
        }
        /// <summary>
        /// Identical field order and result to CompareRimdResultsGeneric, so changing the key order
        /// in one without the other would make the two orderings disagree.
        /// </summary>
        internal static int CompareRimdResults(RimdAnalysisResult @this, RimdAnalysisResult objTemp, Unit unitVar)
        {
            int result;
            int left = @this.bzh;
            int right = objTemp.bzh;
            result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            left = @this.bzi;
            right = objTemp.bzi;
            result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            left = @this.bzj;
            right = objTemp.bzj;
            result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            NodeLabel nodeLabel = @this.bzk;
            NodeLabel nodeLabel2 = objTemp.bzk;
            return ((nodeLabel > nodeLabel2) ? 1 : 0) - ((nodeLabel < nodeLabel2) ? 1 : 0);
        }
    }
}
