using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public sealed partial class WorkspaceSymbolIndex
{
    /// <summary>
    /// The indexed compilation unit of the AL source (.al) or symbol-derived source (.dal) file at
    /// exactly <paramref name="path"/>; None for another kind of file or a file the index does not hold.
    /// </summary>
    public FSharpOption<CompilationUnitInfo> TryCompilationUnitAlOrDal(FilePath path)
    {
        string extension = System.IO.Path.GetExtension(path.Name);
        if (!extension.Equals(".al", StringComparison.OrdinalIgnoreCase) && !extension.Equals(".dal", StringComparison.OrdinalIgnoreCase))
            return null;
        CompilationUnitInfo found = IndexedCompilationUnits.FirstOrDefault(cu => cu.Filestamp.Path.Equals(path));
        return found == null ? null : FSharpOption<CompilationUnitInfo>.Some(found);
    }
}
