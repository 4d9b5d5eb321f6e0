/*
 * Opens a package that is embedded inside another package archive, bridging F# async workflows and
 * .NET tasks so the work can be written with C# await. The embedded stream is copied fully into
 * memory and opened through openPackageRecAsync. A successful result wraps the inner archive with
 * a ReadyToRunArchiveContext that holds the outer archive, the embedded stream and its entry.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
    public static partial class Package
    {
        /// <summary>
        /// Reads the workflow's ambient cancellation token and passes it to the task factory, so
        /// cancelling the F# computation also reaches the awaited task.
        /// </summary>
        static FSharpAsync<T> ofTask<T>(Func<CancellationToken, Task<T>> start)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
                FSharpAsync.CancellationToken,
                FuncConvert.FromFunc<CancellationToken, FSharpAsync<T>>(cancellationToken => FSharpAsync.AwaitTask(start(cancellationToken))));
        }

        static Task<T> runAsync<T>(FSharpAsync<T> computation, CancellationToken cancellationToken)
        {
            // Starts on the current thread and supplies the caller's token, so the computation
            // sees the same cancellation as the surrounding task.
            return FSharpAsync.StartImmediateAsTask(computation, FSharpOption<CancellationToken>.Some(cancellationToken));
        }

        // Parsing: parsePackageManifestFromArchiveAsync is built from Package.cs (NavxManifest.xml,
        // found by ManifestEntryFilter); the version that stood here looked for "module.manifest".

        // Opening

        static FSharpAsync<FSharpResult<PackageArchive, Exception>> openEmbeddedPackageAsync(FSharpAsync<Stream> embeddedStreamAsync,
            ZipArchive za, ReadyToRunArchiveEntry readyToRun, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
        {
            return ofTask<FSharpResult<PackageArchive, Exception>>(async cancellationToken => {
                var embeddedStream = await runAsync(embeddedStreamAsync, cancellationToken);

                var embeddedInMemoryStream = new MemoryStream(); // embed into memory

                await embeddedStream.CopyToAsync(embeddedInMemoryStream, cancellationToken);

                // The copy leaves the position at the end; without rewinding, the archive reader
                // would see no data.
                embeddedInMemoryStream.Position = 0;

                var embeddedArchive = await runAsync(openPackageRecAsync(embeddedInMemoryStream, progress, 1), cancellationToken);

                if (embeddedArchive.IsError)
                {
                    // Streams are disposed only on failure; on success embeddedStream moves into
                    // the returned context.
                    embeddedInMemoryStream.Dispose();
                    embeddedStream.Dispose();
                    return FSharpResult<PackageArchive, Exception>.NewError(embeddedArchive.ErrorValue);
                }

                return FSharpResult<PackageArchive, Exception>.NewOk(new PackageArchive(
                    embeddedArchive.ResultValue.archive,
                    FSharpOption<ReadyToRunArchiveContext>.Some(new ReadyToRunArchiveContext(za, embeddedStream, readyToRun.EmbeddedEntry))
                ));
            });
        }
    }
}
