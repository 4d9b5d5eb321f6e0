/*
 * The static constructor runs once, on first use of the class, to give the module index builder
 * its trace and then set its init flag.
 */
using System.Diagnostics;
using System.Threading;
using Vallavan.Basis;
using Vallavan.Index.Symbol;

namespace App.NameResolution
{
    internal static class IndexBuilderSetup
    {
#pragma warning disable IDE1006
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int ChainCount;
#pragma warning restore IDE1006

        static IndexBuilderSetup()
        {
            ModuleSymbolIndexBuilder.trace = new Trace<ModuleSymbolIndexBuilder>(PrismActivitySources.activitySource);
            // The volatile write keeps the trace assignment ahead of the flag.
            Volatile.Write(ref ModuleSymbolIndexBuilder.BuilderInitFlag, 1);
        }
    }
}
