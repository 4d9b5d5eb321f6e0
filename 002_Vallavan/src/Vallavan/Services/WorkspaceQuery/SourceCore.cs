/*
 * SourceQueryResult carries source text together with its location in a file, exposed through
 * read-only properties over internal fields. TextQueryState holds three mutable counters.
 */
using Microsoft.FSharp.Core;
using System;
using Vallavan.Workspace;

namespace Vallavan.Services.WorkspaceQuery
{
    [Serializable]
    public sealed class SourceQueryResult
    {
        internal string source;
        internal FSharpOption<int> offsetInFile;
        internal Guid moduleId;
        internal ValueTuple<int, int> declarationRange;
        internal FSharpOption<CompilationUnitInfo> compilationUnit;

        internal SourceQueryResult(string source, FSharpOption<int> offsetInFile, Guid moduleId, ValueTuple<int, int> declarationRange, FSharpOption<CompilationUnitInfo> compilationUnit)
        {
            this.source = source;
            this.offsetInFile = offsetInFile;
            this.moduleId = moduleId;
            this.declarationRange = declarationRange;
            this.compilationUnit = compilationUnit;
        }

        public string Source => source;

        public FSharpOption<int> OffsetInFile => offsetInFile;

        /// <summary>
        /// FileId returns the field named moduleId, so the property and the field have different
        /// names but hold the same Guid.
        /// </summary>
        public Guid FileId => moduleId;

        public ValueTuple<int, int> DeclarationRange => declarationRange;

        public FSharpOption<CompilationUnitInfo> CompilationUnit => compilationUnit;
    }

    /// <summary>
    /// The counters are plain fields that start at zero with no synchronization, so updates from
    /// several threads need outside locking.
    /// </summary>
    [Serializable]
    internal sealed class TextQueryState
    {
        internal int LineCount;
        internal int Exhausted;
        internal int SearchedObjectCount;
    }
}
