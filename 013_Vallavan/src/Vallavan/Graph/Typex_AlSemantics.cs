/*
 * Maps a declaration reference to a graph node label by the tag of its Localize value, returning
 * an F# option, and offers a boolean test built on that mapping. Eleven tags get a label, four
 * tags throw, and any other tag gets none.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph {
  [global::Microsoft.FSharp.Core.AutoOpenAttribute]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute((global::Microsoft.FSharp.Core.SourceConstructFlags)7)]
  public static class Typex_AlSemantics {
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{ 1, 0 })]
    public static FSharpOption<NodeLabel> TryGetNodeLabel(Vallavan.Semantics.DeclarationReference a) {
      // The label depends only on this tag; for example, tag 7 yields Some Field.
      switch (a.Localize.Tag) {
        case 0:
          return FSharpOption<NodeLabel>.Some(NodeLabel.Variable);
        case 1:
          return FSharpOption<NodeLabel>.Some(NodeLabel.Parameter);
        case 2:
          return FSharpOption<NodeLabel>.Some(NodeLabel.ReturnVariable);
        case 5:
          return FSharpOption<NodeLabel>.Some(NodeLabel.Procedure);
        case 7:
          return FSharpOption<NodeLabel>.Some(NodeLabel.Field);
        case 10:
          return FSharpOption<NodeLabel>.Some(NodeLabel.Key);
        case 11:
          return FSharpOption<NodeLabel>.Some(NodeLabel.FieldGroup);
        case 13:
          return FSharpOption<NodeLabel>.Some(NodeLabel.TableRelation);
        case 14:
          return FSharpOption<NodeLabel>.Some(NodeLabel.Property);
        case 18:
          return FSharpOption<NodeLabel>.Some(NodeLabel.Trigger);
        case 24:
          return FSharpOption<NodeLabel>.Some(NodeLabel.Action);
        // These four tags throw instead of yielding no label, so HasNodeLabel throws for them too.
        case 51:
        case 52:
        case 53:
        case 54:
          throw new Exception("Unexpected discriminator");
        default:
          // Null is the F# None value.
          return null;
      }
    }
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{ 1, 0 })]
    public static bool HasNodeLabel(Vallavan.Semantics.DeclarationReference a) {
      // The static get_IsSome accepts the null None and returns false.
      return FSharpOption<NodeLabel>.get_IsSome(TryGetNodeLabel(a));
    }
  }
}
