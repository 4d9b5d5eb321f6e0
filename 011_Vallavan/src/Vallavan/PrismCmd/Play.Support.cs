using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;

namespace Vallavan.PrismCmd
{
    public static partial class Play
    {
        internal static ValueTask disposeContextAsync(WorkspaceStartupContext resource, Unit unitVar0) =>
            ((IAsyncDisposable)resource).DisposeAsync();

        /// <summary>
        /// Writes the exception chain to stderr, each inner exception one level further indented,
        /// with the type, the message and the stack trace of each.
        /// </summary>
        internal static void reportException(Exception e, int depth)
        {
            string indent = new string(' ', depth * 2);
            Console.Error.WriteLine(indent + e.GetType().FullName + ": " + e.Message);
            if (e.StackTrace != null)
            {
                foreach (string line in e.StackTrace.Split('\n'))
                    Console.Error.WriteLine(indent + "  " + line.TrimEnd('\r'));
            }
            if (e is AggregateException aggregate)
            {
                foreach (Exception inner in aggregate.InnerExceptions)
                    reportException(inner, depth + 1);
            }
            else if (e.InnerException != null)
            {
                reportException(e.InnerException, depth + 1);
            }
        }
    }
}
