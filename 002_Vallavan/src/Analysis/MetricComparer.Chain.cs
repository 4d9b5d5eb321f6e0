/*
 * Collects an exception and each inner exception reached through InnerException into an F# list,
 * outermost first, and stops at the first null.
 */
using System;
using Microsoft.FSharp.Collections;

namespace Analysis
{
    internal static partial class MetricComparer
    {
        /// <summary>The exception followed by its inner exceptions, outermost first.</summary>
        internal static FSharpList<Exception> ExceptionChain(Exception ex)
        {
            var chain = new System.Collections.Generic.List<Exception>();
            for (Exception e = ex; e != null; e = e.InnerException) chain.Add(e);
            return ListModule.OfSeq(chain);
        }
    }
}
