/*
 * Chains the asynchronous steps that record a workspace scan, using F# async closures that each
 * run one step and pass its result to the next through AsyncPrimitives.Bind. A settings lookup is
 * handed to WriteDirectoryElement. The scan of the given directory runs inside a "Scan" element
 * and is followed by a "PackageCache" element that scans the recorder's package cache path. After
 * the Scan element, a redaction report and a "FileContents" element listing each stored content
 * are written, and finally the buffered output is flushed, rewound and copied to the stream the
 * options supply. Every closure shares one WorkspaceRecorder, whose writer and temporary stream
 * carry the output from step to step, so the steps depend on this order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace PackageCacheAsync
{
    internal static partial class RecorderAsyncClosures
    {

        internal sealed partial class SequentialAsyncBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal SequentialAsyncBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }
            /// <summary>
            /// Runs computation1 on the caller's activation context and, once it completes, calls
            /// part2 with its unit result to get the computation that follows.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
            }
        }

        /// <summary>
        /// Completes at once with the unit value; it holds no state, so the single shared instance
        /// below serves every use.
        /// </summary>
        [Serializable]
        internal sealed class UnitSuccessAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal UnitSuccessAsync()
            {
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // F# represents unit as null, so this cast null is the unit result handed to the
                // continuation.
                return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
            }
            internal static readonly UnitSuccessAsync UnitSuccessInstance = new UnitSuccessAsync();
        }

        /// <summary>
        /// Ignores its unit argument and returns a computation wrapping the shared
        /// UnitSuccessAsync, so it can serve as the continuation that ends a bind with unit.
        /// </summary>
        [Serializable]
        internal sealed class UnitSuccessFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal UnitSuccessFactory()
            {
            }
            public override FSharpAsync<Unit> Invoke(Unit unitArg)
            {
                return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessAsync.UnitSuccessInstance);
            }
            internal static readonly UnitSuccessFactory UnitSuccessFactoryInstance = new UnitSuccessFactory();
        }

        /// <summary>
        /// Turns a unit computation into one that runs it and then finishes with unit through
        /// UnitSuccessFactory; CopyOutputStreamAsync uses it around the awaited stream copy.
        /// </summary>
        [Serializable]
        internal sealed class BindToUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerNonUserCode]
            internal BindToUnitAsync(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, this.computation, UnitSuccessFactory.UnitSuccessFactoryInstance);
            }
        }

        /// <summary>
        /// Continuation that starts the "Scan" part of the recording; it receives the unit result
        /// of the previous step and captures the recorder, the directory being recorded and the
        /// optional user settings.
        /// </summary>
        [Serializable]
        internal sealed class ScanAndWriteAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;

            public Vallavan.FileSystem.FilePath directoryPath;

            public FSharpOption<Vallavan.Workspace.VsCodeSettings> userSettings;
            [DebuggerNonUserCode]
            internal ScanAndWriteAsync(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder, Vallavan.FileSystem.FilePath directoryPath, FSharpOption<Vallavan.Workspace.VsCodeSettings> userSettings)
            {
                this.Recorder = recorder;
                this.directoryPath = directoryPath;
                this.userSettings = userSettings;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Delay defers building the scan until the computation actually runs, so nothing
                // is scanned when writeElementAsync receives it.
                FSharpAsync<Unit> clo3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ScanDirectoryAsync(this.Recorder, this.directoryPath, this.userSettings));
                FSharpAsync<Unit> computation11 = this.Recorder.writeElementAsync("Scan", clo3);
                // Once the Scan element computation completes, BindToFileContents continues with
                // FileContentsWriter, so the file contents are written after the Scan element
                // rather than inside it.
                return AsyncPrimitives.MakeAsync<Unit>(new BindToFileContents(this.Recorder, computation11));
            }
        }

        /// <summary>
        /// Body of the Scan element: scans the directory contents and then chains the package cache
        /// element, so both run as part of the computation given to writeElementAsync("Scan").
        /// </summary>
        [Serializable]
        internal sealed class ScanDirectoryAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;

            public Vallavan.FileSystem.FilePath directoryPath;

            public FSharpOption<Vallavan.Workspace.VsCodeSettings> userSettings;
            [DebuggerNonUserCode]
            internal ScanDirectoryAsync(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder, Vallavan.FileSystem.FilePath directoryPath, FSharpOption<Vallavan.Workspace.VsCodeSettings> userSettings)
            {
                this.Recorder = recorder;
                this.directoryPath = directoryPath;
                this.userSettings = userSettings;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The top-level directory gets a Directory context carrying the false flag, the
                // path itself and the optional settings (None when there are none);
                // scanDirectoryContentsAsync receives it as the enclosing context.
                Vallavan.Workspace.Recorder.DirectoryContext enclosingDirectoryContext3 = Vallavan.Workspace.Recorder.DirectoryContext.NewDirectory(new Vallavan.Workspace.Recorder.DirectoryBinding<bool, Vallavan.FileSystem.FilePath, FSharpOption<Vallavan.Workspace.VsCodeSettings>>(false, this.directoryPath, this.userSettings));
                FSharpAsync<Unit> computation115 = this.Recorder.scanDirectoryContentsAsync(this.directoryPath, enclosingDirectoryContext3);
                // The package cache is scanned only after the directory scan completes, because
                // BindToPackageCacheWriter runs PackageCacheWriter as its continuation.
                return AsyncPrimitives.MakeAsync<Unit>(new BindToPackageCacheWriter(this.Recorder, computation115));
            }
        }

        /// <summary>
        /// Completes at once with unit and holds no state; UnitCompletionFactory wraps it so
        /// BindToUnitCompletion can end the PackageCache step with unit.
        /// </summary>
        [Serializable]
        internal sealed class UnitCompletionAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal UnitCompletionAsync()
            {
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
            }
            internal static readonly UnitCompletionAsync UnitCompletionInstance = new UnitCompletionAsync();
        }

        [Serializable]
        internal sealed class UnitCompletionFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal UnitCompletionFactory()
            {
            }
            public override FSharpAsync<Unit> Invoke(Unit unitArg)
            {
                return AsyncPrimitives.MakeAsync<Unit>(UnitCompletionAsync.UnitCompletionInstance);
            }
            internal static readonly UnitCompletionFactory UnitCompletionFactoryInstance = new UnitCompletionFactory();
        }

        /// <summary>
        /// Runs the PackageCache element computation and then completes with unit, which is what
        /// PackageCacheWriter hands back to the directory scan's bind.
        /// </summary>
        [Serializable]
        internal sealed class BindToUnitCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerNonUserCode]
            internal BindToUnitCompletion(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, this.computation, UnitCompletionFactory.UnitCompletionFactoryInstance);
            }
        }

        /// <summary>
        /// Continuation invoked with the unit result of the directory scan; it wraps a deferred
        /// PackageCacheScan in a "PackageCache" element.
        /// </summary>
        [Serializable]
        internal sealed class PackageCacheWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;
            [DebuggerNonUserCode]
            internal PackageCacheWriter(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder)
            {
                this.Recorder = recorder;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitArg)
            {
                FSharpAsync<Unit> clo3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PackageCacheScan(this.Recorder));
                FSharpAsync<Unit> computation5 = this.Recorder.writeElementAsync("PackageCache", clo3);
                return AsyncPrimitives.MakeAsync<Unit>(new BindToUnitCompletion(computation5));
            }
        }

        /// <summary>
        /// Binds the directory scan to a fresh PackageCacheWriter for the same recorder, so the
        /// cache step sees the same writer state.
        /// </summary>
        [Serializable]
        internal sealed class BindToPackageCacheWriter : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerNonUserCode]
            internal BindToPackageCacheWriter(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder, FSharpAsync<Unit> computation)
            {
                this.Recorder = recorder;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, this.computation, new PackageCacheWriter(this.Recorder));
            }
        }

        /// <summary>
        /// Body of the PackageCache element.
        /// </summary>
        [Serializable]
        internal sealed class PackageCacheScan : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;
            [DebuggerNonUserCode]
            internal PackageCacheScan(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder)
            {
                this.Recorder = recorder;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The attribute is written synchronously when this body runs, before the scan
                // below produces anything, so it comes ahead of the cache's scanned entries.
                this.Recorder.writeAttr("name", this.Recorder.options.packageCachePath.Name);
                FSharpAsync<Unit> computation115;
                Vallavan.FileSystem.FilePath directoryPath16 = this.Recorder.options.packageCachePath;
                // Unlike the workspace scan, the cache is scanned with the fixed PrismPackageCache
                // context instead of a Directory binding, so no flag or settings are passed for
                // it.
                Vallavan.Workspace.Recorder.DirectoryContext packageCacheDirectory4 = Vallavan.Workspace.Recorder.DirectoryContext.PrismPackageCache;
                computation115 = this.Recorder.scanDirectoryContentsAsync(directoryPath16, packageCacheDirectory4);
                return AsyncPrimitives.MakeAsync<Unit>(new BindToFinish(computation115));
            }
        }

        /// <summary>
        /// Completes at once with unit; FinishFactory wraps it so BindToFinish can end the cache
        /// scan.
        /// </summary>
        [Serializable]
        internal sealed class FinishAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal FinishAsync()
            {
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
            }
            internal static readonly FinishAsync FinishInstance = new FinishAsync();
        }

        [Serializable]
        internal sealed class FinishFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal FinishFactory()
            {
            }
            public override FSharpAsync<Unit> Invoke(Unit unitArg)
            {
                return AsyncPrimitives.MakeAsync<Unit>(FinishAsync.FinishInstance);
            }
            internal static readonly FinishFactory FinishFactoryInstance = new FinishFactory();
        }

        /// <summary>
        /// Runs the cache scan and then completes with unit through FinishFactory.
        /// </summary>
        [Serializable]
        internal sealed class BindToFinish : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerNonUserCode]
            internal BindToFinish(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, this.computation, FinishFactory.FinishFactoryInstance);
            }
        }

        /// <summary>
        /// Continuation run after the whole Scan element has completed.
        /// </summary>
        [Serializable]
        internal sealed class FileContentsWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;
            [DebuggerNonUserCode]
            internal FileContentsWriter(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder)
            {
                this.Recorder = recorder;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitArg)
            {
                // The redaction report is written before the FileContents element; both calls are
                // synchronous, so they finish before Zero is returned.
                this.Recorder.writeRedactionReport();
                this.Recorder.writeElement("FileContents", new WriteFileContents(this.Recorder));
                // Zero is an already completed unit computation, since all work was done by the
                // calls above.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Binds the Scan element computation to a fresh FileContentsWriter for the same recorder.
        /// </summary>
        [Serializable]
        internal sealed class BindToFileContents : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerNonUserCode]
            internal BindToFileContents(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder, FSharpAsync<Unit> computation)
            {
                this.Recorder = recorder;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, this.computation, new FileContentsWriter(this.Recorder));
            }
        }

        /// <summary>
        /// Body of the FileContents element: writes every stored content once.
        /// </summary>
        [Serializable]
        internal sealed class WriteFileContents : FSharpFunc<Unit, Unit>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;
            [DebuggerNonUserCode]
            internal WriteFileContents(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder)
            {
                this.Recorder = recorder;
            }
            public override Unit Invoke(Unit unitVar0)
            {
                // The dictionary holds one value per SHA-256 key, so the element gets one
                // writeContent call per distinct key; Dictionary does not guarantee the order of
                // its values.
                Dictionary<string, Vallavan.Workspace.Recorder.WorkspaceRecorderFileContent>.ValueCollection.Enumerator enumerator3 = this.Recorder.fileContentBySha256.Values.GetEnumerator();
                try
                {
                    // writeContent must not add or remove entries of fileContentBySha256 during
                    // this loop, because a Dictionary changed while being enumerated makes
                    // MoveNext throw InvalidOperationException.
                    while (enumerator3.MoveNext())
                    {
                        this.Recorder.writeContent(enumerator3.Current);
                    }
                }
                finally
                {
                    // Disposing the struct enumerator in finally mirrors what foreach does,
                    // including when writeContent throws.
                    enumerator3.Dispose();
                }
                // null is the F# unit value returned by this unit-to-unit function.
                return null;
            }
        }

        /// <summary>
        /// Final step: moves the buffered recording from the temporary stream to the real output
        /// stream.
        /// </summary>
        [Serializable]
        internal sealed class CopyOutputStreamAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;
            [DebuggerNonUserCode]
            internal CopyOutputStreamAsync(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder)
            {
                this.Recorder = recorder;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitArg)
            {
                // Flushing first pushes any bytes the writer still buffers into tempOutputStream;
                // rewinding to 0 is then needed because CopyToAsync copies from the current
                // position, which writing left at the end, so without it nothing would be copied.
                this.Recorder.writer.Flush();
                ((Stream)this.Recorder.tempOutputStream).Position = 0L;
                // writeFileHandler is called only now, at copy time, and the stream it returns is
                // owned from here on: OutputStreamCopier is the one that disposes it.
                Stream outputStream69 = this.Recorder.options.writeFileHandler.Invoke((Unit)null);
                // CopyToAsync is called here, so the copy has already started when Invoke returns;
                // AwaitTask only waits for that Task when the returned computation runs.
                FSharpAsync<Unit> computation120 = FSharpAsync.AwaitTask(((Stream)this.Recorder.tempOutputStream).CopyToAsync(outputStream69));
                FSharpAsync<Unit> copyCache70 = AsyncPrimitives.MakeAsync<Unit>(new BindToUnitAsync(computation120));
                FSharpAsync<Unit> computation121 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new OutputStreamCopier(outputStream69));
                // The copy and the disposal closure are passed together to CompensatedWorkflow,
                // wrapped in Delay so that pairing is set up only when the returned computation
                // runs.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompensatedWorkflow(copyCache70, computation121));
            }
        }

        /// <summary>
        /// Runs the preceding computation and then the copy step; the recording must be complete
        /// first, since CopyOutputStreamAsync copies only what has already reached the temporary
        /// stream.
        /// </summary>
        [Serializable]
        internal sealed class BindToCopyOutput : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerNonUserCode]
            internal BindToCopyOutput(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder, FSharpAsync<Unit> computation)
            {
                this.Recorder = recorder;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, this.computation, new CopyOutputStreamAsync(this.Recorder));
            }
        }

        /// <summary>
        /// Resolves the optional VS Code settings and passes the result, None included, to
        /// WriteDirectoryElement together with the directory path.
        /// </summary>
        [Serializable]
        internal sealed class ResolveUserSettingsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Vallavan.Workspace.Recorder.WorkspaceRecorder Recorder;
            public Vallavan.FileSystem.FilePath directoryPath;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<Vallavan.Workspace.VsCodeSettings>> computation;
            [DebuggerNonUserCode]
            internal ResolveUserSettingsAsync(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder, Vallavan.FileSystem.FilePath directoryPath, FSharpAsync<FSharpOption<Vallavan.Workspace.VsCodeSettings>> computation)
            {
                this.Recorder = recorder;
                this.directoryPath = directoryPath;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // The explicit type arguments mark that the bound computation yields an option of
                // settings while the whole step yields unit.
                return AsyncPrimitives.Bind<Unit, FSharpOption<Vallavan.Workspace.VsCodeSettings>>(ctxt, this.computation, new WriteDirectoryElement(this.Recorder, this.directoryPath));
            }
        }

        /// <summary>
        /// Completes at once with unit and holds no state, so one shared instance serves all uses.
        /// </summary>
        [Serializable]
        internal sealed class CompleteAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal CompleteAsync2()
            {
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
            }
            internal static readonly CompleteAsync2 CompleteInstance = new CompleteAsync2();
        }

        /// <summary>
        /// Disposal half of the output copy, holding the stream obtained from writeFileHandler.
        /// </summary>
        [Serializable]
        internal sealed class OutputStreamCopier : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Stream outputStream;
            [DebuggerNonUserCode]
            internal OutputStreamCopier(Stream outputStream)
            {
                this.outputStream = outputStream;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Runs after the copy, whatever its outcome: the output stream is closed here.
                this.outputStream.Dispose();
                // Disposal is synchronous, so an already completed unit computation is returned.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
}
