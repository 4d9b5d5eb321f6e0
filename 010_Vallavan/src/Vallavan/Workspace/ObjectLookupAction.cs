using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Vallavan.Syntax;

namespace Vallavan.Workspace
{
    /// <summary>
    /// What an object lookup should do: read metadata only, or load a compilation unit.
    /// </summary>
    public abstract class ObjectLookupAction
    {
        /// <summary>
        /// Shared singleton, so every metadata lookup reuses one instance and no per-call
        /// allocation is made.
        /// </summary>
        internal static readonly ObjectLookupAction metadataInstance = new MetadataCase();

        /// <summary>
        /// Internal constructor keeps the cases closed: only MetadataCase and Load can derive from
        /// this type outside the assembly.
        /// </summary>
        internal ObjectLookupAction()
        {
        }

        /// <summary>
        /// Gets the metadata-only action.
        /// </summary>
        public static ObjectLookupAction Metadata => metadataInstance;

        /// <summary>
        /// Gets a value indicating whether this is the metadata-only action.
        /// </summary>
        public bool IsMetadata => this is MetadataCase;

        /// <summary>
        /// Create a load action for the compilation unit and the preprocessor symbols.
        /// </summary>
        public static ObjectLookupAction NewLoad(CompilationUnitInfo item1, FSharpSet<PreprocessorSymbol> item2)
        {
            return new Load(item1, item2);
        }

        /// <summary>
        /// Gets a value indicating whether this is a load action.
        /// </summary>
        public bool IsLoad => this is Load;

        /// <summary>
        /// Gets the case tag.
        /// </summary>
        public int Tag => this is Load ? 1 : 0;

        public override string ToString()
        {
            return $"ObjectLookupAction.{this.GetType().Name}";
        }

        internal class MetadataCase : ObjectLookupAction
        {
            internal MetadataCase()
            {
            }
        }

        /// <summary>
        /// Load the compilation unit with the given preprocessor symbols.
        /// </summary>
        public class Load : ObjectLookupAction
        {
            /// <summary>
            /// The compilation unit to load; read-only after construction.
            /// </summary>
            internal readonly CompilationUnitInfo item1;
            /// <summary>
            /// The preprocessor symbols in effect for the load; as a set, duplicate symbols
            /// collapse to one.
            /// </summary>
            internal readonly FSharpSet<PreprocessorSymbol> item2;

            internal Load(CompilationUnitInfo item1, FSharpSet<PreprocessorSymbol> item2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public CompilationUnitInfo Item1 => item1;

            public FSharpSet<PreprocessorSymbol> Item2 => item2;
        }
    }
}
