using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Cleanup;

/// <summary>One resource type's counters, which are also told of its instances' creation and death.</summary>
[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface IGlobalResource : IGlobalResourceMetrics, IGlobalResourceManager
{
}
