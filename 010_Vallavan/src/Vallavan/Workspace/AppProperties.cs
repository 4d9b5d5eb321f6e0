/*
 * Exposes the array of every AppProperty case that AppPropertyRegistry's static constructor builds
 * once; each read returns that same stored array rather than enumerating the cases again.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using PackageCacheAsync;

namespace Vallavan.Workspace;

[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class AppProperties {
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
  internal static global::System.Collections.Immutable.ImmutableArray<AppProperty> allAppProperties {
    get {
      return AppPropertyRegistry.AllProperties;
    }
  }
}
