using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol {

  public static partial class Typex_ObjectLookupAction {
    /// <summary>
    /// An object read from a source file is loaded again from its compilation unit with its
    /// module's preprocessor symbols; an object known only from symbol metadata is taken as it is.
    /// </summary>
    public static ObjectLookupAction ResolveObjectLookupAction(WorkspaceSymbolIndex symbols, int symbolID) {
      if (symbols.TryGetCompilationUnitFile(symbolID) == null) {
        return ObjectLookupAction.Metadata;
      }

      FSharpOption<Module> module = symbols.TryGetModule(symbols.ModuleId(symbolID));
      FSharpSet<PreprocessorSymbol> preprocessorSymbols = module == null ? SetModule.Empty<PreprocessorSymbol>() : module.Value.PreprocessorSymbols;
      return ObjectLookupAction.NewLoad(symbols.CompilationUnit(symbolID), preprocessorSymbols);
    }
  }
}
