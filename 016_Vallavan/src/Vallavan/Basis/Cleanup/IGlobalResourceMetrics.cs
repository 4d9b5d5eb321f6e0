/*
 * Read-only counters for one resource type, identified by Type and TypeName: new, use, alive and
 * active counts, plus a ResourceMetrics snapshot.
 */
using System;
using Microsoft.FSharp.Core;
namespace Vallavan.Basis.Cleanup;

[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IGlobalResourceMetrics {
    Type Type { get; }
    string TypeName { get; }
    int NewCount { get; }
    int UseCount { get; }
    int AliveCount { get; }
    int ActiveCount { get; }
    ResourceMetrics Snapshot { get; }
}
