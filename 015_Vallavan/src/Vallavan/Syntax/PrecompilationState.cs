using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// Where the lexer stands in the conditional compilation of a source file: one frame per open #if,
/// innermost first, and the offset at which the code being skipped began.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PrecompilationState
{
    /// <summary>
    /// An open #if: whether the code around it is compiled, whether one of its branches has been
    /// taken, and whether the current branch is compiled.
    /// </summary>
    [Serializable]
    public readonly struct Frame
    {
        public readonly bool outerActive;
        public readonly bool branchTaken;
        public readonly bool active;

        public Frame(bool outerActive, bool branchTaken, bool active)
        {
            this.outerActive = outerActive;
            this.branchTaken = branchTaken;
            this.active = active;
        }
    }

    internal readonly FSharpList<Frame> frames;

    internal readonly int skipStart;

    public PrecompilationState(FSharpList<Frame> frames, int skipStart)
    {
        this.frames = frames;
        this.skipStart = skipStart;
    }

    /// <summary>No #if open: all code is compiled.</summary>
    public static PrecompilationState Initial { get; } = new PrecompilationState(FSharpList<Frame>.Empty, -1);

    /// <summary>True while the lexer is inside a branch that is not compiled.</summary>
    public bool IsSkipping => !frames.IsEmpty && !frames.Head.active;

    public FSharpList<Frame> Frames => frames;

    /// <summary>The offset where the skipped code began; -1 when nothing is skipped.</summary>
    public int SkipStart => skipStart;
}
