/*
 * Two-case lookup result holding either a DeclarationReference or an integer runtime node, built
 * through NewDeclaration or NewRuntimeNode because the constructors are internal and other
 * assemblies cannot subclass it.
 */
using Vallavan.Semantics;
namespace Vallavan.Services.WorkspaceQuery;
public abstract class PrismPathLookupResult {
  internal PrismPathLookupResult() {
  }
  public static PrismPathLookupResult NewDeclaration(DeclarationReference item) => new Declaration(item);
  public bool IsDeclaration => this is Declaration;
  public static PrismPathLookupResult NewRuntimeNode(int item) => new RuntimeNode(item);
  public bool IsRuntimeNode => this is RuntimeNode;
  /// <summary>
  /// Tag is 1 for RuntimeNode and 0 otherwise, so Declaration reads as 0.
  /// </summary>
  public int Tag => this is RuntimeNode ? 1 : 0;

  public class Declaration : PrismPathLookupResult {
    internal readonly DeclarationReference item;
    internal Declaration(DeclarationReference item) {
      this.item = item;
    }
    public DeclarationReference Item => item;
  }

  public class RuntimeNode : PrismPathLookupResult {
    internal readonly int item;
    internal RuntimeNode(int item) {
      this.item = item;
    }
    public int Item => item;
  }
}
