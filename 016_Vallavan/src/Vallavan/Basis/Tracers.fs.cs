/*
 * Constructs ATrace and Trace<T> over the shared PrismActivitySources.activitySource, so callers
 * never pass a source themselves.
 */
using Microsoft.FSharp.Core;

using Vallavan.Basis;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Vallavan.Basis;

///<summary>Creates traces bound to the shared activity source</summary>
[AutoOpen]
public static class Tracers
{
    public static ATrace atrace(string contextName) => new ATrace(PrismActivitySources.activitySource, contextName);

    public static Trace<T> trace<T>() => new Trace<T>(PrismActivitySources.activitySource);
}
