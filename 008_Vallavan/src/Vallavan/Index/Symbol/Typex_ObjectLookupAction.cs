/*
 * Turns a qualified object reference into its lookup action by resolving it to a symbol ID in the
 * workspace index, then delegating to the ResolveObjectLookupAction overload that takes that ID.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Symbol {

  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Typex_ObjectLookupAction {
    public static Vallavan.Workspace.ObjectLookupAction ResolveObjectLookupAction(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, Vallavan.Workspace.QualifiedObjectReference objectRef) {
      FSharpValueOption<int> resolved = symbols.tryExactlyOneObjectSymbol(objectRef);

      // When the index returns no symbol ID, the reference is written into the message with %A and
      // the call throws rather than returning.
      if (!resolved.IsValueSome) {
        PrintfFormat<Vallavan.Workspace.ObjectLookupAction, Unit, string, Vallavan.Workspace.ObjectLookupAction> format =
          new PrintfFormat<Vallavan.Workspace.ObjectLookupAction, Unit, string, Vallavan.Workspace.ObjectLookupAction, Vallavan.Workspace.QualifiedObjectReference>(
            "Could not resolve object reference %A%P()",
            new object[] { objectRef },
            new System.Type[] { typeof(Vallavan.Workspace.QualifiedObjectReference) });
        return PrintfModule.PrintFormatToStringThenFail<Vallavan.Workspace.ObjectLookupAction, Vallavan.Workspace.ObjectLookupAction>(format);
      }

      int symbolID = resolved.Value;
      return ResolveObjectLookupAction(symbols, symbolID);
    }
  }
}
