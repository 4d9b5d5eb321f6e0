/*
 * The static constructor runs once, before any member is first used, and fills an immutable array
 * with every AppProperty union case plus a tracer named DirectoryAppPropsJsonParser. Two function
 * objects test boundness: one for a single expression segment, and one for the entry an
 * AppPropertyMap holds for a given property.
 */
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace PackageCacheAsync;

internal static class AppPropertyRegistry {
  internal static readonly ImmutableArray<AppProperty> AllProperties;
  internal static readonly Vallavan.Basis.ATrace Tracer;
  internal static int InitCount;

  static AppPropertyRegistry() {
    AllProperties = ImmutableArray.CreateRange<AppProperty>(Vallavan.Basis.Reflection.getAllUnionCases<AppProperty>());
    Tracer = Vallavan.Basis.Tracers.atrace("DirectoryAppPropsJsonParser");
  }

  internal sealed class SegmentIsBoundPredicate : FSharpFunc<AppExpressionSegment, bool> {
    internal static readonly SegmentIsBoundPredicate Instance = new SegmentIsBoundPredicate();

    internal SegmentIsBoundPredicate() {
    }

    public override bool Invoke(AppExpressionSegment segment) {
      return segment.IsBound;
    }
  }

  internal sealed class PropertyIsBoundPredicate<T> : FSharpFunc<AppProperty, bool> {
    public AppPropertyMap<T> map;

    internal PropertyIsBoundPredicate(AppPropertyMap<T> map) {
      this.map = map;
    }

    public override bool Invoke(AppProperty p) {
      return map.Item(p).IsBound;
    }
  }
}
