using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace{
    public sealed partial class Module{
        /// <summary>The source commit, read under this short name where modules are copied field by field.</summary>
        internal FSharpOption<ModuleCommit> moduleCommit => sourceCommit;
        /// <summary>The resource folders, read under this short name where modules are copied field by field.</summary>
        internal FSharpList<string> resourceFolderNames => resourceFolderList;
        /// <summary>The module id and the preprocessor symbols, read under their short names by the module scanner.</summary>
        internal System.Guid moduleId => moduleGuid;
        internal FSharpSet<Vallavan.Syntax.PreprocessorSymbol> preprocessorDefines => preprocessorSymbolSet;
    }
}
