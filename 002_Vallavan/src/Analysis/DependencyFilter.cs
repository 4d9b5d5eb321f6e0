/*
 * Narrows a set of dependency-kind flags to the kinds allowed by an optional filter, returning the
 * flags unchanged when there is no filter.
 */
namespace Analysis;

internal static class DependencyFilter
{
  internal static global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind> FilterKinds(
    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind>> typeFilter,
    global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind> types)
  {
    // An F# None option is null here, so a missing filter skips the narrowing.
    if (typeFilter is not null)
    {
      var filterSet = typeFilter.Value;
      // Keeps only the kinds that are in the filter set and folds them, starting from Empty, with
      // the shared accumulator; if no kinds match, the result is Empty.
      return global::Microsoft.FSharp.Collections.SeqModule.Fold(
        global::Telemetry.FindObjectDependenciesTasks.FlagAccumulatorFactory.Instance,
        global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind>.Empty,
        global::Microsoft.FSharp.Collections.SeqModule.Filter(
          global::Microsoft.FSharp.Core.FuncConvert.FromFunc<global::Vallavan.Index.ObjectDependencyKind, bool>(kind => filterSet.Contains(kind)),
          types.Items));
    }
    
    return types;
  }
}
