namespace Vallavan.Syntax {
  public static partial class Typex_Reference {
    /// <summary>
    /// The object's name as reports and filters match it: the last part of a name reference (an
    /// object's own name, without its namespace); ValueNone for an id reference.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<string> TryGetObjectName(Reference a) => TryGetName(a);
    /// <summary><see cref="Format"/> under a second name: the name, or else the id, as text.</summary>
    public static string NameOrIdText(Reference a) => Format(a);
    /// <summary>The name of a name reference (its last part, as <see cref="TryGetName"/>); ValueNone for an id reference.</summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<string> __tryGetText(Reference a) => TryGetName(a);
    /// <summary>The reference as text: the name, or else the id.</summary>
    public static string __toText(Reference a) => Format(a);
    /// <summary>The id of an id reference; None for a name reference.</summary>
    public static Microsoft.FSharp.Core.FSharpOption<int> __tryGetId(Reference a) =>
      TryGetId(a) is { IsSome: true } id ? Microsoft.FSharp.Core.FSharpOption<int>.Some(id.Value) : null;
  }
}
