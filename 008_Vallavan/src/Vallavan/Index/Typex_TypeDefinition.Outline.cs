namespace Vallavan.Index {
  public static partial class Typex_TypeDefinition {
    /// <summary>The type as AL source text, as TypeDefinitionToString.</summary>
    public static string __n74b7be0458da7506f5755618(Vallavan.Syntax.TypeDefinition a) => TypeDefinitionToString(a);
  }
}
