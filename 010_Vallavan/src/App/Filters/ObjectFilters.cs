/*
 * Two F# predicate objects that test an AlObjectInfo record: one reports whether a character
 * offset lies inside the object's span, the other whether the object has a given object type and
 * name. Each stores its constructor arguments in public fields and evaluates them in Invoke, so
 * instances can be passed anywhere an F# function from AlObjectInfo to bool is expected.
 */
using System;

namespace App.Filters {
internal static class ObjectFilters {
  [global::System.Serializable]
  internal sealed class OffsetFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.AlObjectInfo, bool> {
    public int offset;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal OffsetFilter(int offset) { this.offset = offset; }
    public override bool Invoke(global::Vallavan.Workspace.AlObjectInfo o) {
      global::Vallavan.Syntax.Position startSpan = o.objectStart;
      int startIndex = startSpan.StartIndex;
      bool contains;
      // The span is half-open, with start inclusive and stop exclusive: with start 10 and stop 20,
      // offset 10 matches but offset 20 does not.
      if (startIndex <= offset) {
        global::Vallavan.Syntax.Position stopSpan = o.objectStop;
        int stopIndex = stopSpan.StopIndex;
        contains = stopIndex > offset;
      }
      else {
        contains = false;
      }
      return contains;
    }
  }
  [global::System.Serializable]
  internal sealed class NamedObjectFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.AlObjectInfo, bool> {
    public global::Vallavan.Syntax.ObjectType objType;
    public string name;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal NamedObjectFilter(global::Vallavan.Syntax.ObjectType objType, string name) { this.objType = objType; this.name = name; }
    public override bool Invoke(global::Vallavan.Workspace.AlObjectInfo o) {
      bool matches;
      // The name is only looked up once the object type matches.
      if (o.nameRef.Type == objType) {
        global::Microsoft.FSharp.Core.FSharpValueOption<string> idOrName = global::Vallavan.Syntax.Typex_Reference.TryGetObjectName(o.nameRef.Reference);
        // Wrapping the name in ValueSome means an object whose reference yields ValueNone never
        // matches.
        global::Microsoft.FSharp.Core.FSharpValueOption<string> expected = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(name);
        matches = idOrName.Equals(expected, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      else {
        matches = false;
      }
      return matches;
    }
  }
}
}
