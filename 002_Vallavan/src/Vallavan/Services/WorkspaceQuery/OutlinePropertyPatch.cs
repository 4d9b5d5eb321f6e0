using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Record for one property override that an extension's modify block applies to a field, control
/// or view: the override itself and the index of the source (extension) that declares it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class OutlinePropertyPatch
{
  internal OutlinePropertyOverride propertyOverride;

  internal int sourceIndex;

  public OutlinePropertyOverride Override => propertyOverride;

  public int Source => sourceIndex;

  public OutlinePropertyPatch(OutlinePropertyOverride @override, int source)
  {
    propertyOverride = @override;
    sourceIndex = source;
  }
}
