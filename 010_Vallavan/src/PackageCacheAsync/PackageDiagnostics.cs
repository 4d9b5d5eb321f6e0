/*
 * Holds static diagnostics values for the package cache and two closures that tear down a
 * PackageArchive: one does it synchronously and one returns a task. Both release the inner archive
 * first. Then, only when a ready-to-run context is present, they release its OuterArchive and
 * EmbeddedStream; without a context, teardown stops after the first step. The static constructor
 * sets the tracer and the default timeout once, before the class is first used.
 */
using System;
using Vallavan.Basis;

namespace PackageCacheAsync
{
    static class PackageDiagnostics
    {
        /// <summary>
        /// Created once in the static constructor under the name "Package"; being readonly, every
        /// reader of this field gets that same instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly ATrace PackageTracer;
        /// <summary>
        /// Wrapped in Some, so readers see a present value of 140 rather than None.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Core.FSharpOption<long> DefaultTimeoutTicks;
        /// <summary>
        /// Unlike the other two fields, this one is neither readonly nor set in the static
        /// constructor, so it starts at zero and any code in the assembly can change it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int SequenceNumber;

        static PackageDiagnostics()
        {
            PackageTracer = Vallavan.Basis.Tracers.atrace("Package");
            DefaultTimeoutTicks = Microsoft.FSharp.Core.FSharpOption<long>.Some((long)140);
        }

        [Serializable]
        internal sealed class PackageArchiveDisposer : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Read only when Invoke runs, so the archive disposed is whatever this public field
            /// holds at that moment, normally the one given to the constructor.
            /// </summary>
            public Vallavan.Workspace.PackageArchive Archive;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal PackageArchiveDisposer(Vallavan.Workspace.PackageArchive archive)
            {
                this.Archive = archive;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // The archive is released before its precompiled parts, and a throw here leaves
                // OuterArchive and EmbeddedStream undisposed.
                Archive.archive.Dispose();
                Microsoft.FSharp.Core.FSharpOption<Vallavan.Workspace.ReadyToRunArchiveContext> contextOption =
                    Archive.readyToRunContext;
                // A null option is F# None, meaning the archive has no ready-to-run context, so
                // only the inner archive is released and unit, compiled as null, is returned.
                if (contextOption != null)
                {
                }
                else
                {
                    return null;
                }

                Microsoft.FSharp.Core.FSharpOption<Vallavan.Workspace.ReadyToRunArchiveContext> someContext = contextOption;
                // Value can be read without a check because the None case has already returned
                // above.
                Vallavan.Workspace.ReadyToRunArchiveContext context = someContext.Value;
                // OuterArchive is disposed before EmbeddedStream, and if OuterArchive throws, EmbeddedStream stays open.
                context.OuterArchive.Dispose();
                context.EmbeddedStream.Dispose();
                return null;
            }
        }

        /// <summary>
        /// Async counterpart of PackageArchiveDisposer, releasing in the same order: archive, then
        /// OuterArchive, then EmbeddedStream.
        /// </summary>
        [Serializable]
        internal sealed class DisposeArchiveAsyncFunc : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,
            System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit>>
        {
            public Vallavan.Workspace.PackageArchive Archive;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal DisposeArchiveAsyncFunc(Vallavan.Workspace.PackageArchive archive)
            {
                this.Archive = archive;
            }

            public override System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // The helper runs synchronously up to its first await, so disposal of the inner
                // archive begins at this call, not when the caller awaits the task.
                return DisposeArchiveAsync(Archive);
            }

            private static async System.Threading.Tasks.Task<Microsoft.FSharp.Core.Unit> DisposeArchiveAsync(
                Vallavan.Workspace.PackageArchive archive)
            {
                // Awaited first, so the ready-to-run context is only read after the inner archive
                // has finished disposing.
                await archive.archive.DisposeAsync();
                Microsoft.FSharp.Core.FSharpOption<Vallavan.Workspace.ReadyToRunArchiveContext> contextOption =
                    archive.readyToRunContext;
                if (contextOption != null)
                {
                    Vallavan.Workspace.ReadyToRunArchiveContext readyToRunContext = contextOption.Value;
                    // Each disposal is awaited before the next starts, so EmbeddedStream is only touched once
                    // OuterArchive has finished.
                    await readyToRunContext.OuterArchive.DisposeAsync();
                    await readyToRunContext.EmbeddedStream.DisposeAsync();
                }

                // null is the compiled form of F# unit, so the task completes with unit whether or
                // not a context existed.
                return null;
            }
        }
    }
}
