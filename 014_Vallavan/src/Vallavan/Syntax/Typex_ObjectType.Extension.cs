namespace Vallavan.Syntax
{
  public static partial class Typex_ObjectType
  {
    /// <summary>True for the extension kinds, under a second name (as <see cref="IsExtension"/>).</summary>
    public static bool IsExtensionKind(ObjectType objectType) => IsExtension(objectType);
  }
}
