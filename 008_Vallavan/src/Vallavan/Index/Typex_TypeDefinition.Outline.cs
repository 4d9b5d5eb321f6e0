namespace Vallavan.Index {
  public static partial class Typex_TypeDefinition {
    /// <summary>The type as AL source text, as TypeDefinitionToString.</summary>
    public static string ToAlSourceText(Vallavan.Syntax.TypeDefinition a) => TypeDefinitionToString(a);
  }
}
