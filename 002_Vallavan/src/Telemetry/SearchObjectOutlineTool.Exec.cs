/*
 * Wraps outline-search clause checks as two-argument function objects and supplies a finished
 * outline result to a cancellable task. ClauseFilter and KindHasExpandFilter each hold a list of
 * compiled clauses and pass every call, with a node kind plus a detail group or an expand option,
 * to SearchObjectOutlineTool's kindHasDetailGroup or kindHasExpand. OutlineResultAssigner carries
 * a ready Result and writes it into the task state machine when invoked.
 */
namespace Telemetry;

internal static partial class BodyMatchFilters {
    internal sealed partial class ClauseFilter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind, Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup, bool> {
        /// <summary>
        /// The answer comes entirely from kindHasDetailGroup over the captured clauses; the filter
        /// adds no logic of its own.
        /// </summary>
        public override bool Invoke(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind k, Vallavan.Services.ModelContextProtocol.Data.McpDetailGroup g)
            => Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool.kindHasDetailGroup(compiledClauses, k, g);
    }


    [System.Serializable]
    internal sealed class KindHasExpandFilter : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind, Vallavan.Services.ModelContextProtocol.Data.McpExpand, bool> {
        /// <summary>
        /// Set once by the constructor and read on every Invoke, so all calls test against the same
        /// clause list.
        /// </summary>
        public Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> compiledClauses;

        [System.Diagnostics.DebuggerNonUserCode]
        internal KindHasExpandFilter(Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> compiledClauses) {
            this.compiledClauses = compiledClauses;
        }

        /// <summary>
        /// Mirrors ClauseFilter but checks an expand option instead of a detail group.
        /// </summary>
        public override bool Invoke(Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.OutlineNodeKind k, Vallavan.Services.ModelContextProtocol.Data.McpExpand g)
            => Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool.kindHasExpand(compiledClauses, k, g);
    }


    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class OutlineResultAssigner {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult> value;

        public OutlineResultAssigner(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult> value) {
            this.value = value;
        }

        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
            // Returning true afterwards tells the state machine that this step finished without
            // suspending.
            sm.Data.Result = value;
            return true;
        }
    }
}
