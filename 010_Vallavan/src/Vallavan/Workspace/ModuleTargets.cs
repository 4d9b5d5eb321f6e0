/*
 * Re-exposes, under other names, the target lookup table, its dictionary and its name comparer,
 * all read from PackageCacheAsync.ModuleDefaults.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Threading.Channels;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using IcedTasks;

namespace Vallavan.Workspace
{
  public static class ModuleTargets
  {
    /// <summary>
    /// Each property forwards on every read to the ModuleDefaults member it names.
    /// </summary>
    public static FrozenDictionary<string, ModuleTarget> moduleTargets => PackageCacheAsync.ModuleDefaults.FrozenTargetLookup;
    internal static StringComparer TargetNameComparer => PackageCacheAsync.ModuleDefaults.IgnoreCaseComparer;
    internal static Dictionary<string, ModuleTarget> TargetLookup => PackageCacheAsync.ModuleDefaults.TargetLookup;
  }
}
