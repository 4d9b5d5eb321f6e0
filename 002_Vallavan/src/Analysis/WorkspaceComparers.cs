/*
 * Orders WorkspaceInfo values by objectCount, then moduleCount, then namespaceCount, each by sign,
 * and finally by snapshotTimestamp. Both methods take a prior result n and return it only when it
 * is positive. A zero or negative n falls through to the field comparisons. The two methods run
 * the same steps and give the same result for the same arguments.
 */
using Vallavan.Services.ModelContextProtocol.Resources;
namespace Analysis
{
    internal static class WorkspaceComparers
    {
        /// <summary>
        /// The count steps yield -1, 0 or 1. The final step returns DateTime.Compare, which looks
        /// only at ticks and ignores Kind, so a local and a UTC value with equal ticks compare
        /// equal.
        /// </summary>
        internal static int
        CompareWorkspaceTail(WorkspaceInfo @this,
            WorkspaceInfo obj,
            int n,
            Microsoft.FSharp.Core.Unit unitVar)
        {
            // Only a positive n short-circuits. For example, n = -1 is not returned, and the
            // counts are compared instead.
            if (n > 0)
            {
                return n;
            }
            System.Collections.IComparer comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            int order = 0;
            int first = 0;
            int second = 0;
            first =
                @this.objectCount;
            second =
                obj.objectCount;
            // Sign form without subtraction: 12 objects against 9 gives 1 - 0 = 1.
            order =
                (first >
                     second
                     ? 1
                     :
                     0)
                    -
                    (first <
                         second
                         ? 1
                         :
                         0);
            if (order < 0)
            {
                return order;
            }
            if (order > 0)
            {
                return order;
            }
            comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            second =
                @this.moduleCount;
            int third =
                obj.moduleCount;
            first =
                (second >
                     third
                     ? 1
                     :
                     0)
                    -
                    (second <
                         third
                         ? 1
                         :
                         0);
            if (first < 0)
            {
                return first;
            }
            if (first > 0)
            {
                return first;
            }
            comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            third =
                @this.namespaceCount;
            int fourth =
                obj.namespaceCount;
            second =
                (third >
                     fourth
                     ? 1
                     :
                     0)
                    -
                    (third <
                         fourth
                         ? 1
                         :
                         0);
            if (second < 0)
            {
                return second;
            }
            if (second > 0)
            {
                return second;
            }
            comparer =
                Microsoft.FSharp.Core.
                    LanguagePrimitives.
                    GenericComparer;
            return
            System.DateTime.Compare(
            @this.snapshotTimestamp,
            obj.snapshotTimestamp);
        }
        /// <summary>
        /// Same steps as CompareWorkspaceTail, without the generic comparer local; both give the
        /// same result for the same arguments.
        /// </summary>
        internal static int
        CompareWorkspace(WorkspaceInfo @this,
            WorkspaceInfo objTemp,
            int n,
            Microsoft.FSharp.Core.Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            int order =
                0;
            int first =
                0;
            int second =
                0;
            first =
                @this.objectCount;
            second =
                objTemp.objectCount;
            order =
            (first >
                 second
                 ? 1
                 :
                 0)
                -
                (first <
                     second
                     ? 1
                     :
                     0);
            if (order < 0)
            {
                return order;
            }
            if (order > 0)
            {
                return order;
            }
            second =
                @this.moduleCount;
            int third =
                objTemp.moduleCount;
            first =
                (second >
                     third
                     ? 1
                     :
                     0)
                    -
                    (second <
                         third
                         ? 1
                         :
                         0);
            if (first < 0)
            {
                return first;
            }
            if (first > 0)
            {
                return first;
            }
            third =
                @this.namespaceCount;
            int fourth =
                objTemp.namespaceCount;
            second =
                (third >
                     fourth
                     ? 1
                     :
                     0)
                    -
                    (third <
                         fourth
                         ? 1
                         :
                         0);
            if (second < 0)
            {
                return second;
            }
            if (second > 0)
            {
                return second;
            }
            // When all three counts tie, the timestamp decides, so the earlier snapshot sorts
            // first.
            return
            System.DateTime.Compare(
            @this.snapshotTimestamp,
            objTemp.snapshotTimestamp);
        }
    }

}
