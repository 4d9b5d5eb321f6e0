namespace Vallavan.Services.Dump.Canonical.CodeGraph
{
    using System;
    using Microsoft.FSharp.Core;

    /// <summary>
    /// Canonical Tree-JSON producer fed by Vallavan's CodeGraph extractor. A second,
    /// independent producer path around the same discipline, alongside Producer.
    /// <para>
    /// It reuses the same WorkspaceContext setup as Producer and reads the workspace through
    /// a co-indexed CodeGraph index.
    /// </para>
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Producer
    {
        /// <summary>
        /// The retained producer context: the symbol-path context and the co-indexed
        /// CodeGraph index the description conversion resolves Grammar type terms against.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.Sealed]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public sealed class CodeGraphContext
        {
            /// <summary>
            /// Set by the producer rather than in a constructor, so it can be null. Reading
            /// DumpRoot before it is assigned throws NullReferenceException.
            /// </summary>
            internal global::Vallavan.Services.Dump.Canonical.Producer.WorkspaceContext symbolContext;
            /// <summary>
            /// The index must come from the same workspace as symbolContext, or type terms will
            /// resolve against the wrong graph.
            /// </summary>
            internal global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;

            public CodeGraphContext(global::Vallavan.Services.Dump.Canonical.Producer.WorkspaceContext symbolContext, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex)
            {
                this.symbolContext = symbolContext;
                this.graphIndex = graphIndex;
            }

            /// <summary>Forward to the symbol-path context's dump root.</summary>
            public string DumpRoot
            {
                get
                {
                    // Read on every access rather than copied, so the value follows the current
                    // symbolContext.
                    return symbolContext.dumpRoot;
                }
            }
        }
    }
}
