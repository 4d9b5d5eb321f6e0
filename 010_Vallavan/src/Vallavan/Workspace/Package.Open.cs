/*
 * Recognises and opens package files that are either a bare zip or a zip preceded by a NAVX
 * header. openPackageAsync enters the recursive opener at level 0. The opener finds the zip inside
 * the stream and opens it with the archive API. At the top level only, it swaps a ready-to-run
 * wrapper for the app that wrapper embeds. findSignature uses the header fields to find where the
 * announced content ends and hashes whatever follows it. The format analysis and the package check
 * run as resumable state machines that reread the leading bytes, while the manifest helpers chain
 * progress reports, the manifest lookup and the disposal of entry streams.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Immutable;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;

namespace Vallavan.Workspace;

public static partial class Package
{
    /// <summary>Marker at the start (and end) of the NAVX package header.</summary>
    internal static readonly byte[] NavxMagic = { (byte)'N', (byte)'A', (byte)'V', (byte)'X' };

    /// <summary>Local file header signature that starts a zip archive.</summary>
    internal static readonly byte[] ZipLocalHeaderMagic = { 0x50, 0x4B, 0x03, 0x04 };

    /// <summary>
    /// Opens a package stream at the top level, where a ready-to-run wrapper is unpacked.
    /// </summary>
    public static FSharpAsync<FSharpResult<PackageArchive, Exception>> openPackageAsync(Stream packageStream, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress) =>
        openPackageRecAsync(packageStream, progress, 0);

    /// <summary>
    /// Reads the NAVX header (magic, header length, version, package id, content length) and, when
    /// bytes follow the content it announces, returns the SHA-256 of those trailing signature bytes.
    /// A package without a NAVX header or without trailing bytes carries no signature. The stream is
    /// put back where it was when restorePosition is set.
    /// </summary>
    public static FSharpOption<PackageSignature> findSignature(Stream stream, bool restorePosition)
    {
        // Captured before anything moves the stream, so the finally block can return to it on
        // every exit, including the early null returns and any exception.
        long startPos = stream.Position;
        try
        {
            // Header fields are read from absolute offset 0, whatever the caller's position was.
            stream.Position = 0L;
            byte[] header = new byte[PackageZipHeaderOffset];
            // With throwOnEndOfStream false, a stream shorter than the header simply yields fewer
            // bytes, and the next check turns that into no signature instead of an exception.
            int read = stream.ReadAtLeast(header, header.Length, throwOnEndOfStream: false);
            if (read < header.Length || !header.AsSpan(0, 4).SequenceEqual(NavxMagic))
            {
                return null;
            }
            // The header length is the unsigned 32-bit little-endian field right after the magic,
            // widened to long so the later sum cannot wrap at 32 bits.
            long headerLength = BinaryPrimitives.ReadUInt32LittleEndian(header.AsSpan(4, 4));
            // The content length is the 64-bit field at offset 28; a value above long.MaxValue
            // becomes negative after the cast.
            long contentLength = (long)BinaryPrimitives.ReadUInt64LittleEndian(header.AsSpan(28, 8));
            // Example: a header length of 40 and a content length of 1000 put the signature at
            // offset 1040, so in a 1300-byte stream the last 260 bytes are hashed.
            long signatureStart = headerLength + contentLength;
            // A start at or below zero, or at or beyond the end of the stream, leaves no trailing
            // bytes, so such a package reports no signature.
            if (signatureStart <= 0L || signatureStart >= stream.Length)
            {
                return null;
            }
            stream.Position = signatureStart;
            // HashData reads from the current position to the end of the stream, so only the
            // trailing bytes are hashed; the digest is kept as lowercase hex.
            string hash = Convert.ToHexStringLower(SHA256.HashData(stream));
            return FSharpOption<PackageSignature>.Some(PackageSignature.NewHash(hash));
        }
        finally
        {
            // Without restorePosition the stream is left at its end after a hash, or wherever the
            // header read stopped.
            if (restorePosition)
            {
                stream.Position = startPos;
            }
        }
    }

    /// <summary>
    /// Finds the zip in the package (after the NAVX header, searched within the first
    /// packageZipheaderSearchOffsetOption bytes) and opens it. At the top level (level 0) an archive
    /// that holds a ready-to-run manifest is unwrapped and the app it names is opened instead. The
    /// caller's stream stays open at level 0; inner archives own their in-memory copy.
    /// </summary>
    [Serializable]
    internal sealed class OpenPackageRecWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpResult<PackageArchive, Exception>>>
    {
        /// <summary>
        /// The stream that holds the package; at level 0 it belongs to the caller, and the archive
        /// leaves it open.
        /// </summary>
        public Stream packageStream;
        public FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress;
        /// <summary>
        /// Nesting depth: 0 means the caller's stream, where ready-to-run unwrapping happens; any
        /// other value opens the archive without unwrapping and lets the archive own its stream.
        /// </summary>
        public int level;

        internal OpenPackageRecWorkflow(Stream packageStream, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress, int level)
        {
            this.packageStream = packageStream;
            this.progress = progress;
            this.level = level;
        }

        public override FSharpAsync<FSharpResult<PackageArchive, Exception>> Invoke(Unit unitVar)
        {
            Stream packageStream = this.packageStream;
            FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress = this.progress;
            int level = this.level;
            // The body receives the running cancellation token and passes it to every nested
            // runAsync, so the whole open, including an embedded package, follows one token.
            return ofTask<FSharpResult<PackageArchive, Exception>>(async cancellationToken =>
            {
                // The trace activity stays open until the body finishes, which includes the nested
                // open of an embedded package.
                using var _activity = trace.Verbose("openPackageRecAsync");
                // Progress is awaited before the search starts, so a caller sees SeekingZipHeader
                // even when the result is the zip-not-found error.
                await runAsync(progress.Invoke(PackageProcessingStatus.SeekingZipHeader), cancellationToken);
                ZipArchive za;
                try
                {
                    // The search is bounded by packageZipheaderSearchOffsetOption; None means no
                    // zip signature was found in that range.
                    FSharpOption<Stream> zipStream = ZipCompression.tryFindZipSubstream(packageStream, packageZipheaderSearchOffsetOption);
                    if (zipStream == null)
                    {
                        return FSharpResult<PackageArchive, Exception>.NewError(new InvalidDataException("Zip header not found in package."));
                    }
                    // Rewound so the archive reader starts at the zip's first byte within the
                    // substream.
                    zipStream.Value.Position = 0L;
                    // leaveOpen is true only at level 0, so disposing the archive never closes the
                    // caller's stream, while deeper levels let the archive dispose its own stream.
                    za = new ZipArchive(zipStream.Value, ZipArchiveMode.Read, leaveOpen: level == 0);
                }
                catch (Exception ex) when (ex is InvalidDataException || ex is IOException)
                {
                    // Only data and IO failures become an Error result; any other exception faults
                    // the async.
                    return FSharpResult<PackageArchive, Exception>.NewError(ex);
                }

                var archive = new PackageArchive(za, null);
                // Ready-to-run entries are looked for only at level 0.
                if (level == 0)
                {
                    FSharpOption<ReadyToRunArchiveEntry> readyToRun = await runAsync(tryFindReadyToRunArchiveEntryAsync(archive), cancellationToken);
                    if (readyToRun != null)
                    {
                        ZipArchiveEntry embedded = readyToRun.Value.EmbeddedEntry;
                        // Delay means the embedded entry is opened only when
                        // openEmbeddedPackageAsync runs this computation, under the same token.
                        FSharpAsync<Stream> embeddedStream = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                            FuncConvert.FromFunc<Unit, FSharpAsync<Stream>>(_ => FSharpAsync.AwaitTask(embedded.OpenAsync(cancellationToken))));
                        // The outer archive is handed over together with the embedded stream
                        // rather than returned, and the result is whatever opening the embedded
                        // package gives.
                        return await runAsync(openEmbeddedPackageAsync(embeddedStream, za, readyToRun.Value, progress), cancellationToken);
                    }
                }
                // A bare archive, or a level-0 archive without a ready-to-run entry, is returned
                // unchanged.
                return FSharpResult<PackageArchive, Exception>.NewOk(archive);
            });
        }
    }

    /// <summary>
    /// Traces the manifest parse of an opened archive for as long as it runs.
    /// </summary>
    [Serializable]
    internal sealed class ManifestParseUsing : FSharpFunc<Unit, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>>>
    {
        public ZipArchive archive;
        public FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress;

        internal ManifestParseUsing(ZipArchive archive, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
        {
            this.archive = archive;
            this.progress = progress;
        }

        public override FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> Invoke(Unit unitVar)
        {
            ZipArchive archive = this.archive;
            FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress = this.progress;
            // Using disposes the trace activity when the parse finishes or fails; the inner step
            // reads the running token through FSharpAsync.CancellationToken when it starts.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(
                trace.Verbose("parsePackageManifestFromArchiveAsync"),
                FuncConvert.FromFunc<System.Diagnostics.Activity, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>>>(
                    _ => AsyncPrimitives.MakeAsync(new AwaitCancellationToken(archive, progress, FSharpAsync.CancellationToken))));
        }
    }

    /// <summary>
    /// Reports the search, finds NavxManifest.xml (by decoded name, in any folder), reports the
    /// extraction and hands the entry to the read-and-parse steps. An archive without a manifest
    /// gives an error result.
    /// </summary>
    [Serializable]
    internal sealed class ManifestLoader2 : FSharpFunc<CancellationToken, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>>>
    {
        public ZipArchive archive;
        public FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress;

        internal ManifestLoader2(ZipArchive archive, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
        {
            this.archive = archive;
            this.progress = progress;
        }

        public override FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> Invoke(CancellationToken cancellationToken)
        {
            ZipArchive archive = this.archive;
            FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress = this.progress;
            // The search status is reported first, and the manifest lookup runs only after that
            // report completes.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
                progress.Invoke(PackageProcessingStatus.SearchingForPackageManifestFile),
                FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>>>(_ =>
                {
                    // TryFind stops at the first entry the filter accepts, so when there are
                    // several candidates the earliest in the archive's entry order wins.
                    FSharpOption<ZipArchiveEntry> entry = SeqModule.TryFind(ManifestEntryFilter.Instance, archive.Entries);
                    if (entry == null)
                    {
                        // A missing manifest is returned as an Error value rather than thrown, so
                        // callers get a result on every path.
                        return AsyncPrimitives.MakeAsync(new ResultReturn(FSharpResult<Tuple<Module, string>, Exception>.NewError(
                            new Exception("Package manifest file not found in zip archive."))));
                    }
                    // Created here but not run; EntryOpenSequence decides when the extracting
                    // status is reported.
                    FSharpAsync<Unit> extracting = progress.Invoke(PackageProcessingStatus.ExtracingPackageManifestFile);
                    return AsyncPrimitives.MakeAsync(new EntryOpenSequence(progress, cancellationToken, entry.Value, extracting));
                }));
        }
    }

    /// <summary>Disposes the manifest entry stream once the manifest has been read.</summary>
    [Serializable]
    internal sealed class StreamCopyJob : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Stream stream;

        internal StreamCopyJob(Stream stream)
        {
            this.stream = stream;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Dispose runs when Invoke is called, not when the returned async runs, so the stream
            // is already closed before the caller awaits the result.
            stream?.Dispose();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class StreamContinuation
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Same release as StreamCopyJob; Zero then completes the async with no value.
            stream?.Dispose();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class StreamClosure
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The null check lets this run as a compensation even when no stream was ever opened.
            stream?.Dispose();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class AwaitCancellationToken
    {
        public ZipArchive archive;
        public FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress;
        /// <summary>
        /// An async that yields the running cancellation token, which the step reads when it
        /// starts.
        /// </summary>
        public FSharpAsync<CancellationToken> computation;
    }

    internal sealed partial class CancellableAsyncStep
    {
        /// <summary>
        /// The step's main work; its result carries the module, the optional signature and a
        /// string.
        /// </summary>
        public FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableAsyncStep(FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }
    }

    internal partial struct AnalysePackageFormatStateMachine
    {
        /// <summary>
        /// Reads the leading bytes three times: four bytes for a plain zip or a NAVX header, then up
        /// to the zip that follows a 40-byte header, then the whole search window. The stream is
        /// put back where it was, and a failure becomes an Error result rather than a faulted task.
        /// </summary>
        public void MoveNext()
        {
            PackageFormatAnalysisResult result = null;
            try
            {
                // ResumptionPoint is 0 on first entry and 1 to 3 after an await that had not yet
                // completed; the switch jumps back to the matching label.
                switch (ResumptionPoint)
                {
                    case 1: goto resume1;
                    case 2: goto resume2;
                    case 3: goto resume3;
                }
                // The activity is kept in fields so it survives across awaits and is disposed
                // exactly once at the end.
                span = trace.Verbose("analysePackageFormatAsync");
                resource = span;
                // Saved before the first read so every decided format can seek back to it.
                initialPos = packageStream.Position;
                // First read: four bytes, enough to tell a zip local header from a NAVX marker.
                awaiter = ReadMatchBytesAsync(packageStream, 4L).GetAwaiter();
                if (!awaiter.IsCompleted)
                {
                    ResumptionPoint = 1;
                    // MoveNext returns here; the builder calls it again when the read completes,
                    // and the switch resumes at resume1.
                    Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                    return;
                }
            resume1:
                ImmutableArray<byte> lead = awaiter.GetResult();
                awaiter = default;
                // Example: a file beginning 50 4B 03 04 is a bare zip and needs no further reads.
                if (lead.AsSpan().SequenceEqual(ZipLocalHeaderMagic))
                {
                    result = PackageFormatAnalysisResult.Zip;
                    goto done;
                }
                // Neither signature means an unknown format, and nothing more is read.
                if (!lead.AsSpan().SequenceEqual(NavxMagic))
                {
                    result = PackageFormatAnalysisResult.Unknown;
                    goto done;
                }
                // Second read: the header plus four bytes, so the four bytes right after the
                // header can be checked for the zip signature.
                awaiter0 = ReadMatchBytesAsync(packageStream, PackageZipHeaderOffset + 4L).GetAwaiter();
                if (!awaiter0.IsCompleted)
                {
                    ResumptionPoint = 2;
                    Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter0, ref this);
                    return;
                }
            resume2:
                ImmutableArray<byte> header = awaiter0.GetResult();
                awaiter0 = default;
                // The length check rejects a short read; a stream that ends inside the header
                // returns fewer bytes and falls through to the window search.
                if (header.Length == PackageZipHeaderOffset + 4L && header.AsSpan().Slice((int)PackageZipHeaderOffset, 4).SequenceEqual(ZipLocalHeaderMagic))
                {
                    result = PackageFormatAnalysisResult.Navx;
                    goto done;
                }
                // The third read covers the whole search window, for a zip that does not sit
                // directly after the header.
                awaiter1 = ReadMatchBytesAsync(packageStream, PackageZipheaderSearchOffset + 4L).GetAwaiter();
                if (!awaiter1.IsCompleted)
                {
                    ResumptionPoint = 3;
                    Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter1, ref this);
                    return;
                }
            resume3:
                ImmutableArray<byte> window = awaiter1.GetResult();
                awaiter1 = default;
                // Skipping the first four bytes keeps the NAVX marker out of the search; a zip
                // signature anywhere after it gives Navx, and otherwise the result is NavxNea.
                result = window.AsSpan().Slice(NavxMagic.Length).IndexOf(ZipLocalHeaderMagic) >= 0
                    ? PackageFormatAnalysisResult.Navx
                    : PackageFormatAnalysisResult.NavxNea;
            // All three decided outcomes join here, so the position is restored in one place.
            done:
                packageStream.Position = initialPos;
            }
            catch (Exception ex)
            {
                // Failures are returned as the Error case, so the task itself completes with a
                // result.
                result = PackageFormatAnalysisResult.NewError(ex);
            }
            // Runs after both the success path and the error path, ending the trace activity.
            resource?.Dispose();
            resource = null;
            span = null;
            Data.Result = result;
            Data.MethodBuilder.SetResult(result);
        }
    }

    internal partial struct CheckPackageStateMachine
    {
        /// <summary>
        /// Opens the file, analyses its format and fails unless it is a zip or a NAVX package. The
        /// file is closed before any failure is raised.
        /// </summary>
        public void MoveNext()
        {
            try
            {
                switch (ResumptionPoint)
                {
                    case 1: goto resume1;
                    case 2: goto resume2;
                }
                // path.Name is the file-system path opened here; a failure to open goes straight
                // to the catch.
                resource = File.OpenRead(path.Name);
                awaiter = analysePackageFormatAsync(resource).GetAwaiter();
                if (!awaiter.IsCompleted)
                {
                    ResumptionPoint = 1;
                    Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                    return;
                }
            resume1:
                // The analysis turns its own failures into an Error result, so GetResult does not throw.
                PackageFormatAnalysisResult format = awaiter.GetResult();
                awaiter = default;
                if (format.IsError)
                {
                    // Errors are saved rather than thrown so the file is disposed before the task
                    // fails.
                    savedExn = FSharpOption<Exception>.Some(((PackageFormatAnalysisResult.Error)format).Item);
                }
                else if (!format.IsZip && !format.IsNavx)
                {
                    // Unknown and NavxNea land here; only Zip and Navx pass the check.
                    savedExn = FSharpOption<Exception>.Some(new InvalidDataException($"Package '{path.Name}' has an unsupported format: {format}."));
                }
                // Reached whether or not the format was accepted, so the file is closed on both
                // outcomes.
                awaiter0 = resource.DisposeAsync().GetAwaiter();
                if (!awaiter0.IsCompleted)
                {
                    ResumptionPoint = 2;
                    Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter0, ref this);
                    return;
                }
            resume2:
                awaiter0.GetResult();
                awaiter0 = default;
                resource = null;
                if (savedExn != null)
                {
                    Exception ex = savedExn.Value;
                    // Cleared before raising so the field holds no exception once the machine
                    // finishes.
                    savedExn = null;
                    Data.MethodBuilder.SetException(ex);
                    return;
                }
                // null stands for the unit result of a successful check.
                Data.MethodBuilder.SetResult(null);
            }
            catch (Exception ex)
            {
                // Failures while opening or disposing the file fault the task here.
                Data.MethodBuilder.SetException(ex);
            }
        }

        public void SetStateMachine(IAsyncStateMachine state)
        {
            Data.MethodBuilder.SetStateMachine(state);
        }

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }
}
