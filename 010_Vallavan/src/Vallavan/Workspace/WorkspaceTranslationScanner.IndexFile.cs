/*
 * Builds F# async workflows for two jobs: reading a translation file's XLIFF metadata into a
 * TranslationFileMetadata, and loading a stored index into a shared reference, with recovery when
 * the index load fails. Each nested class is one step of such a workflow, an FSharpFunc that
 * either returns a computation or, given an AsyncActivation, binds one computation to the next
 * step. For a file, OpenTranslationStreamStep opens the stream, BindStreamToMetadata hands it to
 * StreamMetadataLoader, and CreateMetadataFromDocument turns the parsed document into an Ok
 * result. For the index, IndexFileUpdater loads it and StoreLoadedIndex writes any result into the
 * shared FSharpRef, while IndexFileSynchronizer catches failures so the index file can be deleted
 * before a load-kind specific step runs. Nothing executes until the resulting FSharpAsync is
 * started.
 */
using System;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Workspace {
    /// <summary>
    /// Handles scanning and indexing of XLIFF translation files, maintaining
    /// an up-to-date index for fast access without repeatedly parsing files.
    /// </summary>
    public static partial class WorkspaceTranslationScanner {
        /// <summary>
        /// Continuation that receives the opened stream and builds the metadata computation for it,
        /// carrying the module id, path and language filters through unchanged.
        /// </summary>
        internal class StreamMetadataLoader(Guid moduleId, FilePath filePath, AcceptedLanguages sources, AcceptedLanguages targets)
            : FSharpFunc<Stream, FSharpAsync<TranslationFileMetadata>> {
            public override FSharpAsync<TranslationFileMetadata> Invoke(Stream stream) {
                // Only the languages are restricted here; the originals filter is fixed to
                // AcceptedOriginals.All.
                FSharpAsync<XliffDocument> computation = XliffStreamingParser.loadDocumentMetadataFromStreamAsync(
                    stream,
                    AcceptedOriginals.All,
                    sources,
                    targets
                );

                // Parse first, then turn the document into a metadata record; MakeAsync only wraps
                // the step, so no parsing happens yet.
                FSharpAsync<TranslationFileMetadata> computation2 = AsyncPrimitives.MakeAsync<TranslationFileMetadata>(
                    new LoadDocumentThenCreateMetadata(moduleId, filePath, computation));

                // Delay defers StreamHolder until the async actually runs, so building the
                // workflow does not touch the stream.
                FSharpAsync<Unit> streamDisposal = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StreamHolder(stream));

                // The returned computation is itself delayed, so Invoke only assembles the
                // workflow; the metadata computation and the stream step are handed to
                // CancellableMetadataComputation together.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TranslationFileMetadata>(
                    new CancellableMetadataComputation(computation2, streamDisposal));
            }
        }

        /// <summary>
        /// When started, waits for the stream computation and passes the stream to a new
        /// StreamMetadataLoader; if opening fails, the exception goes to ctxt and the loader is
        /// never called.
        /// </summary>
        internal class BindStreamToMetadata(Guid moduleId, FilePath filePath, AcceptedLanguages sources, AcceptedLanguages targets, FSharpAsync<Stream> computation) 
            : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn> {
            public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt) {
                return AsyncPrimitives.Bind<TranslationFileMetadata, Stream>(ctxt, computation,
                    new StreamMetadataLoader(
                        moduleId,
                        filePath,
                        sources,
                        targets
                    ));
            }
        }

        /// <summary>
        /// Entry step of the file pipeline; taking unit defers opening the stream until the
        /// workflow runs.
        /// </summary>
        internal class OpenTranslationStreamStep(Guid moduleId, IFileProvider fileProvider, FilePath filePath, AcceptedLanguages sources, AcceptedLanguages targets) 
            : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>> {
            public override FSharpAsync<TranslationFileMetadata> Invoke(Unit unitVar) {
                FSharpAsync<Stream> computation = WorkspaceTranslationScanner.openReadTranslationStreamAsync(fileProvider, filePath);

                return AsyncPrimitives.MakeAsync<TranslationFileMetadata>(
                    new BindStreamToMetadata(moduleId, filePath, sources, targets, computation)
                ); 
            }
        }

        /// <summary>
        /// Final parse step: each parsed document becomes an Ok result, so this path never builds
        /// an Error.
        /// </summary>
        internal class CreateMetadataFromDocument(Guid moduleId, FilePath filePath): FSharpFunc<XliffDocument, FSharpAsync<TranslationFileMetadata>> {
            public override FSharpAsync<TranslationFileMetadata> Invoke(XliffDocument doc) {
                var result = new TranslationFileMetadata(filePath, moduleId, FSharpResult<XliffDocument, Exception>.NewOk(doc));

                return AsyncPrimitives.MakeAsync<TranslationFileMetadata>(new ReturnMetadataResult(result));
            }
        }

        internal class LoadDocumentThenCreateMetadata(Guid moduleId, FilePath filePath, FSharpAsync<XliffDocument> computation)
            : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn> {
            public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt) {
                return AsyncPrimitives.Bind<TranslationFileMetadata, XliffDocument>(ctxt, computation,
                    new CreateMetadataFromDocument(moduleId, filePath));
            }
        }

        /// <summary>
        /// Completes the activation with an already computed value, letting
        /// CreateMetadataFromDocument return an FSharpAsync instead of a plain value.
        /// </summary>
        internal class ReturnMetadataResult(TranslationFileMetadata result)
            : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn> {
            public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt) {
                return AsyncActivation<TranslationFileMetadata>.Success(ctxt, result);
            }
        }

        /// <summary>
        /// Ignores its unit argument and returns the same prebuilt computation on each call, so it
        /// can follow a unit step as its continuation.
        /// </summary>
        internal class MetadataComputationWrapper(FSharpAsync<TranslationFileMetadata> computation2) 
            : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>> {
            public override FSharpAsync<TranslationFileMetadata> Invoke(Unit unitVar0) {
                return computation2;
            }
        }

        /// <summary>
        /// Runs computation1 for its effect only, then continues with part2; the metadata produced
        /// is part2's.
        /// </summary>
        internal class IndexedMetadataRunner(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>> part2)
            : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn> {
            public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt) {
                return AsyncPrimitives.Bind<TranslationFileMetadata, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Exception filter for IndexFileSynchronizer; returning Some means the failure is handled
        /// by running the returned computation rather than being rethrown.
        /// </summary>
        internal class IndexLoadFailureHandler(IFileProvider fileProvider, LoadKind loadKind, LocationKind locationKind, ILogger logger, FileName indexFileName) : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex) {
                logger.Debug(ex, "Could not load translation index - performance degradation.");

                // The delete gets its own TryWith, so an error while removing the index file is
                // logged and swallowed instead of replacing the original load failure.
                FSharpAsync<Unit> deleteIndexComputation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new DeleteIndexFileAction(fileProvider, locationKind, indexFileName));

                FSharpAsync<Unit> deleteIndexComputationAsync = AsyncPrimitives.MakeAsync<Unit>(
                    new TryDeleteInvalidIndex(logger, ex, deleteIndexComputation));

                // Receives the load kind and the original exception; it runs only after the delete
                // attempt has finished, whatever that attempt's outcome.
                FSharpAsync<Unit> strictModeFailureComputation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new StrictModeLoadFailure(loadKind, ex));

                FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ContinueWithComputation(strictModeFailureComputation);

                // Order is delete attempt first, then the load-kind step.
                return FSharpOption<FSharpAsync<Unit>>.Some(
                    AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitSteps(deleteIndexComputationAsync, continuation)));
            }
        }

        /// <summary>
        /// Guards computation so any exception it raises reaches IndexLoadFailureHandler together
        /// with the provider, location and file name needed for cleanup.
        /// </summary>
        internal class IndexFileSynchronizer(IFileProvider fileProvider, LoadKind loadKind, LocationKind locationKind, ILogger logger, FileName indexFileName, FSharpAsync<Unit> computation)
            : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation,
                    new IndexLoadFailureHandler(fileProvider, loadKind, locationKind, logger, indexFileName));
            }
        }

        /// <summary>
        /// F# represents None as null, so a null argument means no index was loaded and the ref
        /// keeps its earlier contents; otherwise the value is stored as Some. Example: a ref
        /// holding Some(a) stays Some(a) after a None result.
        /// </summary>
        internal class StoreLoadedIndex(FSharpRef<FSharpOption<TranslationFileMetadata>> indexed) : FSharpFunc<FSharpOption<TranslationFileMetadata>, FSharpAsync<Unit>> {
            public override FSharpAsync<Unit> Invoke(FSharpOption<TranslationFileMetadata> _arg5) {
                if (_arg5 == null) {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                indexed.contents = FSharpOption<TranslationFileMetadata>.Some(_arg5.Value);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal class BindLoadedIndexToRef(FSharpRef<FSharpOption<TranslationFileMetadata>> indexed, FSharpAsync<FSharpOption<TranslationFileMetadata>> computation)
            : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Feeds the index load result to StoreLoadedIndex; the step itself completes with
                // unit.
                return AsyncPrimitives.Bind<Unit, FSharpOption<TranslationFileMetadata>>(ctxt, computation,
                    new StoreLoadedIndex(indexed));
            }
        }

        /// <summary>
        /// Entry step for index loading, deferred by its unit argument; the index is read from
        /// indexFileName.Path, and the shared ref is written only when the load returns a value.
        /// </summary>
        internal class IndexFileUpdater(Guid moduleId, IFileProvider fileProvider, LocationKind locationKind, ILogger logger, FSharpRef<FSharpOption<TranslationFileMetadata>> indexed, FileName indexFileName)
            : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                FSharpAsync<FSharpOption<TranslationFileMetadata>> computation = WorkspaceTranslationScanner.tryLoadIndexAsync(
                    moduleId,
                    fileProvider,
                    indexFileName.Path,
                    locationKind,
                    logger
                );

                return AsyncPrimitives.MakeAsync<Unit>(new BindLoadedIndexToRef(indexed, computation));
            }
        }

        /// <summary>
        /// Logs at debug and returns Some(Zero), so a failed delete ends as a completed unit step
        /// and the sequence continues.
        /// </summary>
        internal class IndexDeleteFailureLogger(ILogger logger,  Exception ex) : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
            public override FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Unit>> Invoke(Exception x) {
                logger.Debug(ex, "Could not delete invalid translation index.");

                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        internal class TryDeleteInvalidIndex(ILogger logger, Exception ex, FSharpAsync<Unit> computation)
            : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Runs the delete under TryWith with IndexDeleteFailureLogger as the filter.
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new IndexDeleteFailureLogger(logger, ex));
            }
        }

        /// <summary>
        /// Ignores its unit argument and returns the same prebuilt computation, used as the
        /// continuation in SequenceUnitSteps.
        /// </summary>
        internal class ContinueWithComputation(FSharpAsync<Unit> computation2) : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
                return computation2;
            }
        }

        internal class SequenceUnitSteps(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Runs computation1 and then part2, both yielding unit.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        internal partial class DeleteIndexFileAction : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// Set once by the constructor and read when Invoke runs.
            /// </summary>
            public IFileProvider fileProvider;
            public LocationKind locationKind;
            public FileName indexFileName;

            internal DeleteIndexFileAction(IFileProvider fileProvider, LocationKind locationKind, FileName indexFileName) {
                this.fileProvider = fileProvider;
                this.locationKind = locationKind;
                this.indexFileName = indexFileName;
            }
            /// <summary>
            /// Deletes only when the file exists, so an already missing index is not an error;
            /// always completes with unit.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) { if (fileProvider.Exists(indexFileName)) { fileProvider.Delete(indexFileName, PathRecursionDepth.Bottom); } return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
        }
    }
}
