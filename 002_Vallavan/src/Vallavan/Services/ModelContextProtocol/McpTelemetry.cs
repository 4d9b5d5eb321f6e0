using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol;

/// <summary>
/// The calls made to one name, aggregated.
/// </summary>
public sealed class NameUsage
{
    /// <summary>
    /// Set once in the constructor; this is an immutable snapshot handed out by a drain.
    /// </summary>
    internal string usageName;
    internal long successCount;
    internal long errorCount;
    internal double totalElapsedMs;

    public NameUsage(string name, long success, long errors, double totalMs)
    {
        usageName = name;
        successCount = success;
        errorCount = errors;
        totalElapsedMs = totalMs;
    }

    public string Name => usageName;

    public long Success => successCount;

    public long Errors => errorCount;

    public double TotalMs => totalElapsedMs;
}

/// <summary>
/// One flush's worth of usage, tools and resources listed apart.
/// </summary>
public sealed class UsageSummary
{
    /// <summary>
    /// Arrays may be empty for one kind when only the other kind was called in the window.
    /// </summary>
    internal NameUsage[] toolUsage;
    internal NameUsage[] resourceUsage;

    public UsageSummary(NameUsage[] tools, NameUsage[] resources)
    {
        toolUsage = tools;
        resourceUsage = resources;
    }

    public NameUsage[] Tools => toolUsage;

    public NameUsage[] Resources => resourceUsage;
}

/// <summary>
/// The mutable tally a single name accumulates between flushes. The counters
/// are only ever touched inside the lock.
/// </summary>
internal sealed class NameStats
{
    internal long success;
    internal long errors;
    internal double totalMs;
    /// <summary>
    /// One lock per name, so calls to different names never contend.
    /// </summary>
    internal Lock lockObj = new Lock();

    internal void Add(bool isError, double elapsedMs)
    {
        using var guard = lockObj.EnterScope();
        // Each call counts as exactly one of success or error, so success plus errors equals the
        // number of calls recorded.
        if (isError) errors = errors + 1L; else success = success + 1L;
        // Elapsed time is summed for errors too, so the total covers failed calls as well.
        totalMs = totalMs + elapsedMs;
    }

    /// <summary>
    /// Reads the tally and zeroes it, atomically, so a call that lands while we
    /// are copying goes into the next window rather than being dropped.
    /// </summary>
    internal (long, long, double) Take()
    {
        using var guard = lockObj.EnterScope();
        var taken = (success, errors, totalMs);
        success = 0L;
        errors = 0L;
        totalMs = 0.0;
        return taken;
    }
}

/// <summary>
/// Accumulates MCP usage for the lifetime of the server process.
/// </summary>
public sealed class McpTelemetrySession
{
    /// <summary>
    /// Ordinal keys: names differing only in case or culture get separate buckets.
    /// </summary>
    private readonly ConcurrentDictionary<string, NameStats> toolStats = new ConcurrentDictionary<string, NameStats>(StringComparer.Ordinal);
    private readonly ConcurrentDictionary<string, NameStats> resourceStats = new ConcurrentDictionary<string, NameStats>(StringComparer.Ordinal);

    /// <summary>
    /// Cached delegate so GetOrAdd does not allocate a new lambda on every record.
    /// </summary>
    private readonly Func<string, NameStats> statsFactory = _ => new NameStats();

    public void RecordTool(string name, bool isError, double elapsedMs)
    {
        @record(toolStats, name, isError, elapsedMs);
    }

    /// <summary>
    /// Keyed by the template, not the expanded URI, so each resource kind keeps
    /// a single bucket.
    /// </summary>
    public void RecordResource(string template, bool isError, double elapsedMs)
    {
        @record(resourceStats, template, isError, elapsedMs);
    }

    /// <summary>
    /// None (null) when nothing ran since the last drain.
    /// </summary>
    public FSharpOption<UsageSummary> Drain()
    {
        // Tools and resources are taken one after another, not together, so a call landing between
        // the two takes may be counted in the next drain.
        var tools = snapshotAndReset(toolStats);
        var resources = snapshotAndReset(resourceStats);
        // Names that exist but had no calls are filtered out earlier, so an idle window with known
        // names still yields None.
        if (tools.Length == 0 && resources.Length == 0)
            return null;
        return FSharpOption<UsageSummary>.Some(new UsageSummary(tools, resources));
    }

    private NameUsage[] snapshotAndReset(ConcurrentDictionary<string, NameStats> bucket)
    {
        // `Keys` rather than `Clear()`/`TryRemove`: entries stay, so a concurrent
        // call updates the same `NameStats` reference from `GetOrAdd` and is
        // reported in this window or the next, not lost.
        var names = bucket.Keys;
        var usages = new List<NameUsage>(names.Count);

        foreach (var name in names)
        {
            // Entries are never removed here, so this lookup is expected to succeed for every
            // listed key.
            if (bucket.TryGetValue(name, out var stats))
            {
                var (success, errors, totalMs) = stats.Take();
                // Zero-call names are skipped; elapsed time alone never makes an entry reportable.
                if (success + errors > 0L)
                {
                    usages.Add(new NameUsage(name, success, errors, totalMs));
                }
            }
        }

        return usages.ToArray();
    }

    internal void @record(
        ConcurrentDictionary<string, NameStats> bucket,
        string name,
        bool isError,
        double elapsedMs)
    {
        // GetOrAdd may call the factory more than once under a race, but only one NameStats is
        // kept and every caller then adds to that one.
        bucket.GetOrAdd(name, statsFactory).Add(isError, elapsedMs);
    }
}
