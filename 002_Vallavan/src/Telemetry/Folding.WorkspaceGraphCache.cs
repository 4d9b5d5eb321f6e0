/*
 * Holds shared static state: a per-index map from integer pairs to optional integer lists, and a
 * changeable revision number.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;

namespace Telemetry { internal static class WorkspaceGraphCache {
/// <summary>
/// The weak table keeps no strong reference to its key, so each dictionary can be collected along
/// with its index, and a stored None stays distinct from a missing key.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly ConditionalWeakTable<WorkspaceCodeGraphIndex, ConcurrentDictionary<(int,int),FSharpOption<FSharpList<int>>>> PositionCache = new ConditionalWeakTable<WorkspaceCodeGraphIndex, ConcurrentDictionary<(int,int),FSharpOption<FSharpList<int>>>>();
/// <summary>
/// Starts at zero and is not readonly, so any code in the assembly can change it.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static int Revision = 0;
}}
