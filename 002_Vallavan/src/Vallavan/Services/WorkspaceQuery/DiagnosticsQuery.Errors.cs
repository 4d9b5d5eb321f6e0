using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class DiagnosticsQuery
    {
        /// <summary>
        /// The source files that failed to index, each with its module and the error's message,
        /// ordered by path: the files behind the summary's compilation-unit error count.
        /// </summary>
        public static FSharpList<CompilationUnitErrorInfo> compilationUnitErrors(WorkspaceSymbolIndex symbols) =>
            ListModule.OfSeq(symbols.CompilationUnitFiles
                .Select(file => (file, error: file.CompilationUnit.IsError
                    ? FSharpOption<Exception>.Some(file.CompilationUnit.ErrorValue)
                    : symbols.TryGetIndexFileError(file.Filestamp.Path)))
                .Where(p => p.error != null)
                .OrderBy(p => p.file.Filestamp.Path.Name, StringComparer.Ordinal)
                .Select(p => new CompilationUnitErrorInfo(p.file.Filestamp.Path, p.file.ModuleId, p.error.Value.Message)));
    }
}
