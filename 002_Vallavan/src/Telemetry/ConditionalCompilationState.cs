using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Telemetry
{
    /// <summary>
    /// Where the lexical colouring stands in conditional compilation: the symbols defined so far and
    /// one frame per open #if, innermost on top. Code is compiled when no frame is open or the top
    /// frame's branch is active.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ConditionalCompilationState
    {
        internal readonly FSharpSet<PreprocessorSymbol> symbols;
        internal readonly ImmutableStack<ConditionalComponentStackFrame> frames;

        public ConditionalCompilationState(FSharpSet<PreprocessorSymbol> symbols, ImmutableStack<ConditionalComponentStackFrame> frames)
        {
            this.symbols = symbols;
            this.frames = frames;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpSet<PreprocessorSymbol> Symbols => symbols;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public ImmutableStack<ConditionalComponentStackFrame> Frames => frames;

        public bool IsActive => frames.IsEmpty || frames.Peek().active;

        /// <summary>
        /// The state after a directive: #if/#elif evaluate their condition over the defined symbols,
        /// #else takes the branch no earlier one took, #endif closes the frame; #define and #undef
        /// count only in compiled code. A stray #elif/#else/#endif and the other directives change nothing.
        /// </summary>
        public ConditionalCompilationState Next(CompilerDirective directive)
        {
            bool active = IsActive;
            switch (directive)
            {
                case CompilerDirective.PreprocessorIf d:
                {
                    bool taken = active && CompilerDirectiveParser.Evaluate(d.Item1, symbols);
                    return new ConditionalCompilationState(symbols, frames.Push(new ConditionalComponentStackFrame(active, taken, taken)));
                }
                case CompilerDirective.PreprocessorElif d when !frames.IsEmpty:
                {
                    var top = frames.Peek();
                    bool taken = top.outerActive && !top.branchTaken && CompilerDirectiveParser.Evaluate(d.Item1, symbols);
                    return new ConditionalCompilationState(symbols, frames.Pop().Push(new ConditionalComponentStackFrame(top.outerActive, top.branchTaken || taken, taken)));
                }
                case CompilerDirective.PreprocessorElse when !frames.IsEmpty:
                {
                    var top = frames.Peek();
                    return new ConditionalCompilationState(symbols, frames.Pop().Push(new ConditionalComponentStackFrame(top.outerActive, true, top.outerActive && !top.branchTaken)));
                }
                case CompilerDirective.PreprocessorEndif when !frames.IsEmpty:
                    return new ConditionalCompilationState(symbols, frames.Pop());
                case CompilerDirective.Define d when active:
                    return new ConditionalCompilationState(symbols.Add(d.Item1), frames);
                case CompilerDirective.Undef d when active:
                    return new ConditionalCompilationState(symbols.Remove(d.Item1), frames);
                default:
                    return this;
            }
        }
    }
}
