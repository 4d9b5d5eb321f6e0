/*
 * Builds the asynchronous steps that count modules into a shared running total. PackageLookupAsync
 * takes the first package the cache returns for a resolution's requested reference and counts that
 * package's cached modules, or yields zero when no package matches. AccumulateTotalAsync runs one
 * count computation and adds the count plus one into an FSharpRef cell. The same cell is passed to
 * SnapshotTotalAsync, which returns its value as a completed result. The snapshot reads the cell
 * when its Invoke is called, so it must be invoked only after every accumulation step has run, or
 * it reports a partial total.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Serilog;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceModuleScanner
    {
        [Serializable]
        internal sealed class PackageLookupAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<int>>
        {
            public IPackageCacheAgent packageCache;

            public ILogger logger;

            public ResolvedModule resolution;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PackageLookupAsync(IPackageCacheAgent packageCache, ILogger logger, ResolvedModule resolution)
            {
                this.packageCache = packageCache;
                this.logger = logger;
                this.resolution = resolution;
            }

            public override FSharpAsync<int> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // Only the head of the matching list is used, so any further packages for the same
                // reference are never counted.
                FSharpOption<IPackageCacheModuleAgent> a = ListModule.TryHead<IPackageCacheModuleAgent>(this.packageCache.TryFindPackages(this.resolution.requestedRef));
                if (a != null)
                {
                    FSharpOption<IPackageCacheModuleAgent> package = a;
                    return WorkspaceModuleScanner.CountPackageCacheModules(this.logger, package.Value);
                }
                // When no package matches, the result is an async that completes with 0 and never
                // calls CountPackageCacheModules.
                return AsyncPrimitives.MakeAsync<int>(ZeroResultContinuation.Instance);
            }
        }

        [Serializable]
        internal sealed class ZeroResultContinuation : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            /// <summary>
            /// Holds no state, so one shared instance serves every lookup that finds no package.
            /// </summary>
            internal static readonly ZeroResultContinuation Instance = new WorkspaceModuleScanner.ZeroResultContinuation();

            [System.Diagnostics.DebuggerNonUserCode]
            internal ZeroResultContinuation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                return AsyncActivation<int>.Success(ctxt, 0);
            }
        }

        [Serializable]
        internal sealed class AccumulateTotal : FSharpFunc<int, FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
            public FSharpRef<int> total;

            [System.Diagnostics.DebuggerNonUserCode]
            internal AccumulateTotal(FSharpRef<int> total)
            {
                this.total = total;
            }

            public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(int compilationUnitCount)
            {
                // Each step adds one on top of the reported count, so a count of zero still raises
                // the total. For example, starting at 0, counts 3 then 0 give 0+3+1=4, then
                // 4+0+1=5.
                this.total.contents = this.total.contents + compilationUnitCount + 1;
                // The step itself yields nothing; its only effect is the update to the shared
                // cell.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.@Zero();
            }
        }

        [Serializable]
        internal sealed class AccumulateTotalAsync : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
        {
            public FSharpRef<int> total;

            [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<int> computation;

            [System.Diagnostics.DebuggerNonUserCode]
            internal AccumulateTotalAsync(FSharpRef<int> total, FSharpAsync<int> computation)
            {
                this.total = total;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Runs the count computation first and hands its integer to AccumulateTotal, which
                // continues on the same activation context.
                return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, int>(ctxt, this.computation, new WorkspaceModuleScanner.AccumulateTotal(this.total));
            }
        }

        [Serializable]
        internal sealed class SnapshotTotalAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<int>>
        {
            public FSharpRef<int> total;

            [System.Diagnostics.DebuggerNonUserCode]
            internal SnapshotTotalAsync(FSharpRef<int> total)
            {
                this.total = total;
            }

            public override FSharpAsync<int> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // The value is captured here rather than when the returned async runs, so later
                // updates to the cell are not seen by this result.
                int a = this.total.contents;
                return AsyncPrimitives.MakeAsync<int>(new WorkspaceModuleScanner.ConstantResultAsync(a));
            }
        }

        [Serializable]
        internal sealed class ConstantResultAsync : FSharpFunc<AsyncActivation<int>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int value;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ConstantResultAsync(int value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
            {
                // Completes at once with the stored value and does no further work.
                return AsyncActivation<int>.Success(ctxt, this.value);
            }
        }
    }
}
