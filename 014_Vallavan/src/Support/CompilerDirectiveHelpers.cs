/*
 * Singleton F# function objects over compiler directives: a predicate for whether a directive
 * names a preprocessor symbol, a key selector for its start offset, and a two-argument folder that
 * applies define and undefine directives to an immutable symbol set. Each is stateless, so its one
 * shared Instance can be reused anywhere.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Syntax;

namespace Support;

internal static class CompilerDirectiveHelpers {
    /// <summary>Selects whether a directive names a preprocessor symbol.</summary>
    internal sealed class HasPreprocessorSymbolSelector : FSharpFunc<CompilerDirective, bool> {
        internal static readonly HasPreprocessorSymbolSelector Instance = new HasPreprocessorSymbolSelector();

        public override bool Invoke(CompilerDirective directive) => directive.HasPreprocessorSymbol;
    }

    /// <summary>Selects a directive's position within its compilation unit.</summary>
    internal sealed class CompilationUnitPositionSelector : FSharpFunc<CompilerDirective, int> {
        internal static readonly CompilationUnitPositionSelector Instance = new CompilationUnitPositionSelector();

        /// <summary>
        /// Only the start offset is taken, so directives are keyed by where they begin, not by
        /// where they end.
        /// </summary>
        public override int Invoke(CompilerDirective directive) => directive.CompilationUnitPosition.StartOffset;
    }

    /// <summary>Folds a define or undefine directive into the set of defined
    /// preprocessor symbols.</summary>
    internal sealed class PreprocessorSymbolFolder : OptimizedClosures.FSharpFunc<FSharpSet<PreprocessorSymbol>, CompilerDirective, FSharpSet<PreprocessorSymbol>> {
        internal static readonly PreprocessorSymbolFolder Instance = new PreprocessorSymbolFolder();

        /// <summary>
        /// Each call returns a new set and leaves acc unchanged. For example, folding Define B then
        /// Undef A over {A} gives {A, B} and then {B}. Defining a symbol twice, or undefining an
        /// absent one, leaves the set as it was.
        /// </summary>
        public override FSharpSet<PreprocessorSymbol> Invoke(FSharpSet<PreprocessorSymbol> acc, CompilerDirective directive) {
            switch (directive) {
                case CompilerDirective.Define define:
                    return acc.Add(define.item1);
                case CompilerDirective.Undef undef:
                    return acc.Remove(undef.item1);
                default:
                    // Every directive other than Define or Undef throws, so callers must pass only
                    // those two cases to this folder.
                    throw new Exception($"Unexpected discriminator: {directive}");
            }
        }
    }
}
