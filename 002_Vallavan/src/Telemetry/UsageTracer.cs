/*
 * Holds two assembly-wide static values, both hidden from debugger variable views: a trace object
 * created once from the name "UsageForest", and a counter.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Microsoft.Extensions.Logging;
using Vallavan.Basis;
using Vallavan.Index;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Telemetry;

internal static class UsageTracer
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly ATrace UsageTrace = Tracers.atrace("UsageForest");
  /// <summary>
  /// Not readonly and starts at zero, so any code in the assembly can change it.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static int UsageCount = 0;
}
