/*
 * Resumable bodies for indexing a workspace asynchronously: the file machine walks a file's
 * objects one at a time, the object machine raises an event and delegates, and the symbol machine
 * reserves an object symbol and runs declaration and usage indexing together. Each MoveNext runs
 * until an awaiter is still pending, sets ResumptionPoint to 1, hands itself to the method builder
 * and returns; the next call resumes after that await. Every machine ends through SetResult or,
 * with the exception unwrapped, SetException, and it disposes its trace spans on both paths.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Serilog.Context;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace App.NameResolution
{
    internal static partial class IndexSupport
    {
        /// <summary>
        /// Returns the wrapped object of a RuntimeWrappedException cast to Exception, and any other
        /// exception unchanged, so builders and messages see the thrown value itself.
        /// </summary>
        private static Exception Unwrap(Exception e) =>
            e is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : e;

        /// <summary>
        /// The resumable body of WorkspaceSymbolIndexBuilder.IndexWorkspaceFileAsync. A module file
        /// registers its module. A compilation unit file that parsed is recorded and each of its
        /// objects is indexed in turn, awaiting one before the next; an object that fails is kept as
        /// an error of the file and the other objects still go in. A file that did not parse is
        /// counted, logged and recorded as the file's error.
        /// </summary>
        internal partial struct IndexWorkspaceFileStateMachine
        {
            public void MoveNext()
            {
                try
                {
                    // Resuming after a pending object: ObjectAwaited finishes that object, then
                    // control falls into the loop, which reuses the enumerator, bodies and index
                    // held in fields.
                    if (ResumptionPoint == 1)
                    {
                        ResumptionPoint = 0;
                        ObjectAwaited();
                    }
                    else
                    {
                        // The spans, the log context and the enumerator are kept in resource
                        // fields so Dispose closes them in reverse order whether the file finishes
                        // or throws.
                        resource = WorkspaceSymbolIndexBuilder.trace.Debug("IndexWorkspaceFile");
                        indexWorkspaceFileSpan = resource;
                        // Runs before any count or map changes, so if it throws, the task faults
                        // with the builder's state untouched.
                        @this.assertMutable();
                        @this.tryAddWorkspaceFileCount++;
                        // A module file only registers its module, and its task completes without
                        // suspending.
                        if (file is WorkspaceFile.ModuleFile moduleFile)
                        {
                            @this.AddModuleFile(moduleFile.Item);
                            Finish();
                            return;
                        }

                        // Every file that is not a module file is taken as a compilation unit
                        // file; for any other kind the cast throws and the task faults.
                        compilationUnitFile = ((WorkspaceFile.CompilationUnitFile)file).Item;
                        filestamp = compilationUnitFile.Filestamp;
                        // Log events written while this file is indexed carry its name; disposing
                        // resource0 removes the property.
                        resource0 = LogContext.PushProperty("WorkspaceFile", filestamp.PhysicalOrVirtualPath.Name);
                        hasUsableFilePath = !string.IsNullOrEmpty(filestamp.PhysicalOrVirtualPath.Name);
                        @this.compilationUnitCount++;
                        // A file with a null or empty name is counted but kept out of the by-path
                        // map, which is keyed by the path.
                        if (!hasUsableFilePath)
                            @this.emptyFilePathCompilationUnitCount++;
                        else
                            @this.compilationUnitFilesByFilePath[filestamp.PhysicalOrVirtualPath] = compilationUnitFile;

                        FSharpResult<CompilationUnitInfo, Exception> unit = compilationUnitFile.CompilationUnit;
                        // A failed parse is recorded against the filestamp, and the file ends
                        // without indexing any object.
                        if (unit.IsError)
                        {
                            @this.AddFailedCompilationUnit(filestamp, unit.ErrorValue);
                            Finish();
                            return;
                        }

                        resource1 = WorkspaceSymbolIndexBuilder.trace.Verbose("IndexCompilationUnit");
                        cui = unit.ResultValue;
                        // Only named files get their unit and module recorded by path; unnamed
                        // files still have their objects indexed below.
                        if (hasUsableFilePath)
                        {
                            @this.compilationUnitsByFilePath[filestamp.PhysicalOrVirtualPath] = cui;
                            @this.compilationUnitModuleRelationship[filestamp.PhysicalOrVirtualPath] = compilationUnitFile.ModuleId;
                        }

                        // The n-th object pairs with bodyByIndex[n]; with three objects and two
                        // bodies, the first two are indexed and the third is recorded as having no
                        // parsed body.
                        bodyByIndex = Microsoft.FSharp.Collections.ListModule.ToArray(bodies);
                        objectErrors = new List<SymbolIndexingException>();
                        // Counts every object seen, whether indexed, failed or bodiless, so it
                        // stays aligned with the enumerator across suspensions.
                        objectIndex = new FSharpRef<int>(0);
                        e = ((IEnumerable<AlObjectInfo>)cui.AlObjects).GetEnumerator();
                        resource2 = e;
                    }

                    // One object at a time: a pending task suspends here and resumes in ObjectAwaited.
                    while (e.MoveNext())
                    {
                        noi = e.Current;
                        // More objects than bodies: the error is recorded and the index still
                        // advances, so later objects keep their pairing.
                        if (objectIndex.contents >= bodyByIndex.Length)
                        {
                            objectErrors.Add(new SymbolIndexingException(
                                $"{filestamp.PhysicalOrVirtualPath.Name}: no parsed body for {noi.NameReference}", null));
                            objectIndex.contents++;
                            continue;
                        }

                        Task indexing;
                        // A synchronous throw from IndexObjectAsync becomes a faulted task, so
                        // ObjectAwaited records it like an asynchronous failure and the file
                        // carries on.
                        try
                        {
                            indexing = @this.IndexObjectAsync(bodyByIndex[objectIndex.contents], noi, cui, compilationUnitFile);
                        }
                        catch (Exception ex)
                        {
                            indexing = Task.FromException(Unwrap(ex));
                        }

                        awaiter = indexing.GetAwaiter();
                        // Pending: the struct is handed to the builder by reference and this call
                        // returns, and resumption enters at ResumptionPoint 1.
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }

                        ObjectAwaited();
                    }

                    // Object errors are reported together once every object is done, and the
                    // file's task still completes successfully.
                    if (objectErrors.Count > 0)
                        @this.AddObjectErrors(filestamp, objectErrors);
                    Finish();
                }
                catch (Exception ex)
                {
                    // Any failure outside an object's own indexing, such as the cast or the
                    // bookkeeping, closes all resources and faults the file's task.
                    Dispose();
                    Data.MethodBuilder.SetException(Unwrap(ex));
                }
            }

            /// <summary>
            /// GetResult rethrows the object's failure, which is stored with the file and object
            /// names; the awaiter is then cleared and the index advanced, so the next object pairs
            /// with the next body.
            /// </summary>
            private void ObjectAwaited()
            {
                try
                {
                    awaiter.GetResult();
                }
                catch (Exception ex)
                {
                    objectErrors.Add(new SymbolIndexingException(
                        $"{filestamp.PhysicalOrVirtualPath.Name}: {noi.NameReference}: {Unwrap(ex).Message}", Unwrap(ex)));
                }

                awaiter = default;
                objectIndex.contents++;
            }

            /// <summary>
            /// Disposes in reverse order of creation and clears each field; null fields are
            /// skipped, so the module-file path, which opens only the first span, needs no separate
            /// cleanup.
            /// </summary>
            private void Dispose()
            {
                resource2?.Dispose();
                resource1?.Dispose();
                resource0?.Dispose();
                resource?.Dispose();
                resource2 = null;
                resource1 = null;
                resource0 = null;
                resource = null;
            }

            /// <summary>
            /// Every normal exit goes through here, so spans and log context close before the task
            /// completes.
            /// </summary>
            private void Finish()
            {
                Dispose();
                Data.MethodBuilder.SetResult(Data.Result);
            }
        }

        /// <summary>
        /// The resumable body of WorkspaceSymbolIndexBuilder.IndexObjectAsync: raises the load's
        /// per-object event, then indexes the object's declarations and usages under the module of
        /// its compilation unit file.
        /// </summary>
        internal partial struct ObjectNavigationStateMachine
        {
            /// <summary>
            /// The first entry raises onObject if one is set, then starts the declaration and usage
            /// indexing; a resumption at 1 skips straight to GetResult.
            /// </summary>
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint != 1)
                    {
                        resource = WorkspaceSymbolIndexBuilder.trace.Verbose("IndexObject");
                        moduleId = compilationUnitFile.ModuleId;
                        // onObject is an F# option whose None is null, so the event fires only
                        // when a value is present.
                        if (@this.options.onObject is { Value: var onObject })
                            onObject.Trigger(Tuple.Create(body, navObjectInfo, moduleId));

                        awaiter = @this.IndexObjectDeclarationsAndUsagesAsync(body, navObjectInfo, compilationUnit,
                            compilationUnitFile.Filestamp.PhysicalOrVirtualPath, moduleId, compilationUnitFile).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }

                    ResumptionPoint = 0;
                    // Rethrows the inner failure, and the catch passes it to the builder, so the
                    // file's machine records it as this object's error.
                    awaiter.GetResult();
                    resource?.Dispose();
                    Data.MethodBuilder.SetResult(Data.Result);
                }
                catch (Exception ex)
                {
                    resource?.Dispose();
                    Data.MethodBuilder.SetException(Unwrap(ex));
                }
            }
        }

        /// <summary>
        /// The resumable body of WorkspaceSymbolIndexBuilder.IndexObjectDeclarationsAndUsagesAsync:
        /// takes the next object symbol, records the object's compilation unit, navigation info and
        /// file under it, then runs the declaration and usage indexing and waits for both.
        /// </summary>
        internal partial struct IndexObjectSymbolsStateMachine
        {
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint != 1)
                    {
                        resource = WorkspaceSymbolIndexBuilder.trace.Verbose("IndexObjectSymbols");
                        // The symbol is the next index of objectNodes, and the null entry reserves
                        // it; with 4 nodes, the object gets 4 and the list grows to 5.
                        objectSymbol = @this.objectNodes.Count;
                        @this.objectNodes.Add(null);
                        // All three maps are filled under the new symbol before either indexing
                        // task is started.
                        @this.compilationUnitsByObject[objectSymbol] = compilationUnit;
                        @this.objectInfoBySymbol[objectSymbol] = navObjectInfo;
                        @this.compilationUnitFilesByObject[objectSymbol] = compilationUnitFile;

                        var declarations = new IndexDeclarationsStateMachine
                        {
                            @this = @this, source = source, compilationUnit = compilationUnit,
                            location = location, moduleId = moduleId, objectSymbol = objectSymbol,
                        };
                        // Both tasks are started before either is awaited, and they get the same
                        // object symbol.
                        indexingTask = new IndexDeclarationsStarter(declarations).Invoke();
                        var usages = new IndexUsagesStateMachine { @this = @this, source = source, objectSymbol = objectSymbol };
                        usagesTask = new IndexUsagesStarter(usages).Invoke();

                        // Completes when both tasks have finished; if either faults, GetResult
                        // rethrows and this object's task fails.
                        awaiter1 = Task.WhenAll(indexingTask, usagesTask).GetAwaiter();
                        if (!awaiter1.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter1, ref this);
                            return;
                        }
                    }

                    ResumptionPoint = 0;
                    awaiter1.GetResult();
                    resource?.Dispose();
                    Data.MethodBuilder.SetResult(Data.Result);
                }
                catch (Exception ex)
                {
                    resource?.Dispose();
                    Data.MethodBuilder.SetException(Unwrap(ex));
                }
            }
        }
    }
}
