/*
 * Records that a graph node is used in a given way. The CompilationMapping attributes mark it as
 * an F# record whose first field is Target and second is Type, so F# code sees it as a record.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Index
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [DebuggerDisplay("{Type}==>{Target}")]
  public readonly struct ObjectGraphUsing
  {
    internal readonly ObjectGraphNode TargetNode;
    internal readonly ObjectDependencyKind UsageKind;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ObjectGraphNode Target
    {
      get
      {
        return TargetNode;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public ObjectDependencyKind Type
    {
      get
      {
        return UsageKind;
      }
    }
    public ObjectGraphUsing(ObjectGraphNode target, ObjectDependencyKind type)
    {
      this.TargetNode = target;
      this.UsageKind = type;
    }
    public override string ToString()
    {
      // Formats with the F# "%+A" specifier, which prints the value as an F# record along with its
      // field names.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ObjectGraphUsing, string>>(
          new PrintfFormat<FSharpFunc<ObjectGraphUsing, string>, Unit, string, string, ObjectGraphUsing>("%+A")
        )
        .Invoke(this);
    }
  }
}
