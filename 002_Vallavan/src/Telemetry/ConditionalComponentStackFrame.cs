using System;
using Microsoft.FSharp.Core;

namespace Telemetry
{
    /// <summary>
    /// One open #if of the lexical colouring: whether the code around it is compiled, whether one of
    /// its branches has been taken already, and whether the current branch is compiled.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ConditionalComponentStackFrame
    {
        internal readonly bool outerActive;
        internal readonly bool branchTaken;
        internal readonly bool active;

        public ConditionalComponentStackFrame(bool outerActive, bool branchTaken, bool active)
        {
            this.outerActive = outerActive;
            this.branchTaken = branchTaken;
            this.active = active;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public bool OuterActive => outerActive;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool BranchTaken => branchTaken;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public bool Active => active;
    }
}
