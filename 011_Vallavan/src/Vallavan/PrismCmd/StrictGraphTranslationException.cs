using System;
using Vallavan.Graph;
using Vallavan.Index.Symbol;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// Raised in strict mode when the code graph translation reported syntax or name-resolution
    /// errors; it carries the symbol index and the graph index the errors are printed from.
    /// </summary>
    [Serializable]
    public class StrictGraphTranslationException : Exception
    {
        public StrictGraphTranslationException(WorkspaceSymbolIndex symbols, WorkspaceCodeGraphIndex graphIndex)
            : base("Strict code graph translation failed: the translation reported errors.")
        {
            this.symbols = symbols;
            this.graphIndex = graphIndex;
        }

        public WorkspaceSymbolIndex symbols { get; }

        public WorkspaceCodeGraphIndex graphIndex { get; }
    }
}
