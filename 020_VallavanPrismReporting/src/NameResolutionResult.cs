using System;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        /// <summary>
        /// One resolved name: the object symbol whose code holds it, the identifier as written and
        /// what it resolved to (an ErrorReference when it did not resolve).
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class NameResolutionResult
        {
            internal readonly int objectSymbol;
            internal readonly Identifier identifier;
            internal readonly DeclarationReference declaration;

            public NameResolutionResult(int objectSymbol, Identifier identifier, DeclarationReference declaration)
            {
                this.objectSymbol = objectSymbol;
                this.identifier = identifier;
                this.declaration = declaration;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int ObjectSymbol => objectSymbol;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Identifier Identifier => identifier;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public DeclarationReference Declaration => declaration;
        }
    }
}
