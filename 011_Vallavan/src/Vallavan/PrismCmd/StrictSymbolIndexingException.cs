using System;
using Vallavan.Index.Symbol;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// Raised in strict mode when compilation units of the workspace failed to index; it carries
    /// the symbol index so that the report command can print the per-unit errors.
    /// </summary>
    [Serializable]
    public class StrictSymbolIndexingException : Exception
    {
        public StrictSymbolIndexingException(WorkspaceSymbolIndex symbols, Exception innerException)
            : base("Strict symbol indexing failed: compilation units have parse errors.", innerException)
        {
            this.symbols = symbols;
        }

        public WorkspaceSymbolIndex symbols { get; }
    }
}
