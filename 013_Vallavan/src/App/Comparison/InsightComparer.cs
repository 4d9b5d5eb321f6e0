/*
 * Orders two Insight values of the same case, using the Tag to pick which case-specific field is
 * compared, and each comparison yields -1, 0 or 1. UserAction uses _runtime, EventPublisher uses
 * _procedure, and Commit (any tag other than 1, 2 or 3) uses _procedural. Rimd compares _runtime
 * first and only on a tie falls back to its optional _procedural value. Both methods follow the
 * same path and differ only in which IComparer the Rimd tie-break receives.
 */
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using System.Collections;
namespace App.Comparison
{
    internal static class InsightComparer
    {
        internal static int CompareInsights(Insight @this, Insight obj, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 1:
                    {
                        Insight.UserAction userAction = (Insight.UserAction)@this;
                        Insight.UserAction userAction2 = (Insight.UserAction)obj;
                        int runtime = userAction._runtime;
                        int runtime2 = userAction2._runtime;
                        // Each test becomes 1 or 0, so the difference is exactly -1, 0 or 1 and
                        // cannot overflow the way runtime - runtime2 could; runtime 5 against 9
                        // gives 0 - 1 = -1.
                        return (((runtime > runtime2) ? 1 : 0) - ((runtime < runtime2) ? 1 : 0));
                    }
                case 2:
                    {
                        Insight.EventPublisher eventPublisher = (Insight.EventPublisher)@this;
                        Insight.EventPublisher eventPublisher2 = (Insight.EventPublisher)obj;
                        int procedure = eventPublisher._procedure;
                        int procedure2 = eventPublisher2._procedure;
                        return (((procedure > procedure2) ? 1 : 0) - ((procedure < procedure2) ? 1 : 0));
                    }
                case 3:
                    {
                        Insight.Rimd rimd = (Insight.Rimd)@this;
                        Insight.Rimd rimd2 = (Insight.Rimd)obj;
                        int runtime3 = rimd._runtime;
                        int runtime4 = rimd2._runtime;
                        int result = ((runtime3 > runtime4) ? 1 : 0) - ((runtime3 < runtime4) ? 1 : 0);
                        // Either sign returns at once, which makes _runtime the primary key; only
                        // an exact tie on _runtime reaches the _procedural comparison below.
                        if (result < 0)
                        {
                            return result;
                        }
                        if (result > 0)
                        {
                            return result;
                        }
                        System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
                        FSharpValueOption<int> procedural3 = rimd._procedural;
                        FSharpValueOption<int> procedural4 = rimd2._procedural;
                        // The optional values are compared through their CompareTo overload that
                        // takes an IComparer, here the generic comparer fetched above.
                        return procedural3.CompareTo((object)procedural4, genericComparer);
                    }
                // Any Tag outside 1 to 3 lands here and is treated as a Commit, so an Insight of
                // another case would throw on the cast.
                default:
                    {
                        Insight.Commit commit = (Insight.Commit)@this;
                        Insight.Commit commit2 = (Insight.Commit)obj;
                        int procedural = commit._procedural;
                        int procedural2 = commit2._procedural;
                        return (((procedural > procedural2) ? 1 : 0) - ((procedural < procedural2) ? 1 : 0));
                    }
            }
        }
        /// <summary>
        /// Same ordering as CompareInsights, except that the Rimd tie-break hands the caller's comp
        /// to CompareTo, so the caller-supplied comparer decides how the _procedural options order.
        /// </summary>
        internal static int CompareInsightsWithComparer(IComparer comp, Insight @this, Insight objTemp, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 1:
                    {
                        Insight.UserAction userAction = (Insight.UserAction)@this;
                        Insight.UserAction userAction2 = (Insight.UserAction)objTemp;
                        int runtime = userAction._runtime;
                        int runtime2 = userAction2._runtime;
                        return (((runtime > runtime2) ? 1 : 0) - ((runtime < runtime2) ? 1 : 0));
                    }
                case 2:
                    {
                        Insight.EventPublisher eventPublisher = (Insight.EventPublisher)@this;
                        Insight.EventPublisher eventPublisher2 = (Insight.EventPublisher)objTemp;
                        int procedure = eventPublisher._procedure;
                        int procedure2 = eventPublisher2._procedure;
                        return (((procedure > procedure2) ? 1 : 0) - ((procedure < procedure2) ? 1 : 0));
                    }
                case 3:
                    {
                        Insight.Rimd rimd = (Insight.Rimd)@this;
                        Insight.Rimd rimd2 = (Insight.Rimd)objTemp;
                        int runtime3 = rimd._runtime;
                        int runtime4 = rimd2._runtime;
                        int result = ((runtime3 > runtime4) ? 1 : 0) - ((runtime3 < runtime4) ? 1 : 0);
                        if (result < 0)
                        {
                            return result;
                        }
                        if (result > 0)
                        {
                            return result;
                        }
                        FSharpValueOption<int> procedural3 = rimd._procedural;
                        FSharpValueOption<int> procedural4 = rimd2._procedural;
                        return procedural3.CompareTo((object)procedural4, comp);
                    }
                default:
                    {
                        Insight.Commit commit = (Insight.Commit)@this;
                        Insight.Commit commit2 = (Insight.Commit)objTemp;
                        int procedural = commit._procedural;
                        int procedural2 = commit2._procedural;
                        return (((procedural > procedural2) ? 1 : 0) - ((procedural < procedural2) ? 1 : 0));
                    }
            }
        }
    }
}
