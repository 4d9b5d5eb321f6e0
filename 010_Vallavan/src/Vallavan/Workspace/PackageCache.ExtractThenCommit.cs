using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    public static partial class PackageCache
    {
        // extractPackageStreamAsync is built from PackageCache.cs and its closures
        // (PackageCache.OpenArchive.cs); the version that stood here called a Package.extractPackageArchiveAsync
        // that exists nowhere.

        /// <summary>
        /// Extract the package archive into the staging provider, try to
        /// commit it, and then publish the staged content under its final
        /// directory.
        /// </summary>
        private static FSharpAsync<bool> ExtractThenCommit(
            StagedCommitOptions options,
            ZipArchive archive,
            string finalAbs,
            string stagingAbs,
            IFileProvider stagingProvider)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return builder.Delay(FuncConvert.FromFunc((Unit unitVar) =>
                builder.Bind(
                    extractPackageArchiveAsync(archive, stagingProvider, FilePath.Empty, options.progress2, options.logger2),
                    FuncConvert.FromFunc((Unit extracted) =>
                    {
                        // The commit runs against the staging provider, so the package metadata
                        // and marker are written before anything is published under the final
                        // path.
                        CommitOptions commitOptions = new CommitOptions(
                            options.prismVersion,
                            stagingProvider,
                            FilePath.Empty,
                            options.packageFileLength,
                            options.packageFileLastWrite,
                            options.packageFileSignature,
                            options.entryCount,
                            options.manifest,
                            options.progress2,
                            options.logger2);
                        return builder.Bind(
                            commitPackageCacheAsync(commitOptions),
                            FuncConvert.FromFunc((bool committed) => CommitResultHandler(options, finalAbs, stagingAbs, committed)));
                    }))));
        }

        /// <summary>
        /// Publish the staged package once the staging commit succeeded. When
        /// a peer already published the final directory, our staging copy is
        /// discarded; a final directory without a commit marker is replaced.
        /// </summary>
        private static FSharpAsync<bool> CommitResultHandler(StagedCommitOptions options, string finalAbs, string stagingAbs, bool committed)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // A failed staging commit never touches the final directory; only the staging copy is
            // removed and false is returned.
            if (!committed)
            {
                TryDeleteStagingDirectory(options, stagingAbs, null);
                return builder.Return(false);
            }

            // The marker file is what separates a finished publish from a partial one: a final
            // directory without it is treated as incomplete and replaced below.
            string finalCommitMarker = Path.Combine(finalAbs, ".prism-commit");
            // Another process may have published between our extraction and this check; its
            // complete copy is kept and ours is dropped, and the result is still success because
            // the package is available.
            if (Directory.Exists(finalAbs) && File.Exists(finalCommitMarker))
            {
                options.logger2.Information("Final package dir {dir} already published by a peer; discarding our staging copy.", finalAbs);
                TryDeleteStagingDirectory(options, stagingAbs, null);
                return builder.Return(true);
            }

            // Clearing the old directory first leaves the final path free for the staged content
            // to be published into.
            if (Directory.Exists(finalAbs))
            {
                options.logger2.Information("Final package dir {dir} exists without a commit marker; replacing with newly extracted version.", finalAbs);
                DeleteWithRetry(options, finalAbs, 0);
            }

            // A null result still leads to staging cleanup, and the method reports true on both
            // paths, so callers cannot tell from the result alone whether this process published
            // the content.
            if (TryPublishStagedPackage(options, finalAbs, stagingAbs, finalCommitMarker, 0) is null)
            {
                TryDeleteStagingDirectory(options, stagingAbs, null);
                return builder.Return(true);
            }
            return builder.Return(true);
        }
    }
}
