namespace Vallavan.Syntax
{
  public static partial class Typex_ObjectType
  {
    /// <summary>True for the extension kinds, under its compiled name (as <see cref="IsExtension"/>).</summary>
    public static bool __ne4ab18a347d6f30eaaf5c875(ObjectType objectType) => IsExtension(objectType);
  }
}
