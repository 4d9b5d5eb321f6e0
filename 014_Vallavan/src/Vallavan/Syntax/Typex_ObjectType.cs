namespace Vallavan.Syntax
{
  public static partial class Typex_ObjectType
  {
    /// <summary>The object type's canonical name (as <see cref="GetObjectTypeName"/>), under a second name.</summary>
    public static string CanonicalName(ObjectType objectType) => GetObjectTypeName(objectType);
    /// <summary>The object kind as the module file listing shows it (Table, Page, Codeunit, ...).</summary>
    public static string __toAbbrev(ObjectType objectType) => GetObjectTypeName(objectType);
  }
}
