/*
 * Builds a workspace code graph and writes it as numbered Turtle files into an output folder.
 * Callers put every build setting into an immutable Options value and pass it to buildFilesAsync.
 * That method moves the work to the thread pool when needed and forwards the settings to
 * CodeGraphTurtleBuilder.buildFile. It also passes a factory that opens the numbered .ttl files
 * and a filter that keeps every reference. All streams the factory opens are disposed together
 * once the build ends.
 */
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Workspace;
using System;
using System.Collections;
using System.IO;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.Graph.Rdf;

public static class TurtleUtils
{
    /// <summary>
    /// Immutable settings for one build. Equality and hashing cover all twelve properties, so two
    /// Options made from equal values, including an equal logger, progress sink and token, compare
    /// equal.
    /// </summary>
    public sealed class Options : IEquatable<Options>, IStructuralEquatable
    {
        public GraphDetailingOptions DetailingOptions { get; }

        public Vallavan.Index.Symbol.WorkspaceSymbolIndex SymbolIndex { get; }

        /// <summary>
        /// Folder that receives the output files; FileStreamFactory combines it with each numbered
        /// file name.
        /// </summary>
        public string OutputPath { get; }

        /// <summary>
        /// When true, each output stream opens with FileOptions.Asynchronous; when false, that flag
        /// is cleared.
        /// </summary>
        public bool IsStreamAsync { get; }

        public FSharpOption<CodeGraphCounter> Counter { get; }

        public uint MaxDegreeOfLoadParallelism { get; }

        public uint MaxDegreeOfTranslateParallelism { get; }

        public bool SaveMetricsToOutputPath { get; }

        public FSharpOption<SuperEdgeMaterialization> SuperEdgeMaterialization { get; }

        public IProgress<WorkspaceCodeGraphTranslatorProgress> Progress { get; }

        public CancellationToken CancellationToken { get; }

        public Serilog.ILogger Logger { get; }

        public Options(
          GraphDetailingOptions detailingOptions,
          Vallavan.Index.Symbol.WorkspaceSymbolIndex symbolIndex,
          string outputPath,
          bool isStreamAsync,
          FSharpOption<CodeGraphCounter> counter,
          uint maxDegreeOfLoadParallelism,
          uint maxDegreeOfTranslateParallelism,
          bool saveMetricsToOutputPath,
          FSharpOption<SuperEdgeMaterialization> superEdgeMaterialization,
          IProgress<WorkspaceCodeGraphTranslatorProgress> progress,
          CancellationToken cancellationToken,
          Serilog.ILogger logger)
        {
            DetailingOptions = detailingOptions;
            SymbolIndex = symbolIndex;
            OutputPath = outputPath;
            IsStreamAsync = isStreamAsync;
            Counter = counter;
            MaxDegreeOfLoadParallelism = maxDegreeOfLoadParallelism;
            MaxDegreeOfTranslateParallelism = maxDegreeOfTranslateParallelism;
            SaveMetricsToOutputPath = saveMetricsToOutputPath;
            SuperEdgeMaterialization = superEdgeMaterialization;
            Progress = progress;
            CancellationToken = cancellationToken;
            Logger = logger;
        }

        public override string ToString() =>
            $"Options {{ DetailingOptions = {this.DetailingOptions}, SymbolIndex = {this.SymbolIndex}, OutputPath = {this.OutputPath}, IsStreamAsync = {this.IsStreamAsync}, Counter = {this.Counter}, MaxDegreeOfLoadParallelism = {this.MaxDegreeOfLoadParallelism}, MaxDegreeOfTranslateParallelism = {this.MaxDegreeOfTranslateParallelism}, SaveMetricsToOutputPath = {this.SaveMetricsToOutputPath}, SuperEdgeMaterialization = {this.SuperEdgeMaterialization}, Progress = {this.Progress}, CancellationToken = {this.CancellationToken}, Logger = {this.Logger} }}";
        /// <summary>
        /// Delegates to ComputeOptionsHash, which hashes every property through the supplied
        /// comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this is null) return 0;
            return ComputeOptionsHash(comp, this, null);
        }
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Compares property by property and stops at the first difference. OutputPath uses
        /// ordinal, case-sensitive string comparison, and the other reference-typed values go
        /// through the supplied comparer.
        /// </summary>
        public bool Equals(Options obj, IEqualityComparer comp)
        {
            if (this is null) return obj is null;
            if(obj is null) return false;
            if (!DetailingOptions.Equals(obj.DetailingOptions, comp)) return false;
            
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.SymbolIndex, obj.SymbolIndex)) return false;
            if (!String.Equals(this.OutputPath, obj.OutputPath)) return false;
            if (this.IsStreamAsync != obj.IsStreamAsync) return false;
            if (!comp.Equals(this.Counter, obj.Counter)) return false;
            if (this.MaxDegreeOfLoadParallelism != obj.MaxDegreeOfLoadParallelism) return false;
            if (this.MaxDegreeOfTranslateParallelism != obj.MaxDegreeOfTranslateParallelism) return false;
            if (this.SaveMetricsToOutputPath != obj.SaveMetricsToOutputPath) return false;
            if (!comp.Equals(this.SuperEdgeMaterialization, obj.SuperEdgeMaterialization)) return false;
            if (!comp.Equals(this.Progress, obj.Progress)) return false;
            if (!comp.Equals(this.CancellationToken, obj.CancellationToken)) return false;
            if (!comp.Equals(this.Logger, obj.Logger)) return false;
            return true;
        }
        public bool Equals(object obj, IEqualityComparer comp) => obj is Options v ? Equals(v, comp) : false;
        /// <summary>
        /// Default equality checks DetailingOptions and SymbolIndex here, then leaves the other ten
        /// properties to ContentEquals.
        /// </summary>
        public bool Equals(Options obj)
        {
            if (this is null) return obj is null;
            if(obj is null) return false;
            if (!DetailingOptions.Equals(obj.DetailingOptions)) return false;
            
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(SymbolIndex, obj.SymbolIndex)) return false;
            return ContentEquals(this, obj, null);
        }
        public sealed override bool Equals(object obj) => obj is Options v ? Equals(v) : false;
    }

    /// <summary>
    /// Combines property hashes in reverse declaration order, Logger first and DetailingOptions
    /// last, so reordering the Mix calls changes the result. Each step computes hash = goldenRatio
    /// + value + (hash &lt;&lt; 6) + (hash &gt;&gt; 2). Starting from hash 0, mixing a value of 10
    /// gives -1640531527 + 10 = -1640531517.
    /// </summary>
    internal static int ComputeOptionsHash(IEqualityComparer comp, Options @this, Unit unitVar)
    {
        const int goldenRatio = -1640531527;
        var hash = 0;
        void Mix(int value) => hash = goldenRatio + (value + ((hash << 6) + (hash >> 2)));

        Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.Logger));
        Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.CancellationToken));
        Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.Progress));
        Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.SuperEdgeMaterialization));
        // Booleans contribute 1 or 0, and the unsigned parallelism limits are cast to int before
        // mixing.
        Mix(@this.SaveMetricsToOutputPath ? 1 : 0);
        Mix((int)@this.MaxDegreeOfTranslateParallelism);
        Mix((int)@this.MaxDegreeOfLoadParallelism);
        Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.Counter));
        Mix(@this.IsStreamAsync ? 1 : 0);
        // A null OutputPath contributes 0 instead of throwing.
        Mix(@this.OutputPath?.GetHashCode() ?? 0);
        Mix(LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.SymbolIndex));
        Mix(@this.DetailingOptions.GetHashCode(comp));
        return hash;
    }

    /// <summary>
    /// Covers the properties that Equals(Options) has not already checked. Both arguments are
    /// dereferenced, so the caller must have ruled out null first.
    /// </summary>
    internal static bool ContentEquals(Options @this, Options obj, Unit unitVar)
    {
        return string.Equals(@this.OutputPath, obj.OutputPath)
            && @this.IsStreamAsync == obj.IsStreamAsync
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.Counter, obj.Counter)
            && @this.MaxDegreeOfLoadParallelism == obj.MaxDegreeOfLoadParallelism
            && @this.MaxDegreeOfTranslateParallelism == obj.MaxDegreeOfTranslateParallelism
            && @this.SaveMetricsToOutputPath == obj.SaveMetricsToOutputPath
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.SuperEdgeMaterialization, obj.SuperEdgeMaterialization)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.Progress, obj.Progress)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.CancellationToken, obj.CancellationToken)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.Logger, obj.Logger);
    }
    
    /// <summary>
    /// Runs the build inline when the caller has no synchronization context and uses the default
    /// scheduler. Otherwise Task.Run moves it to the thread pool, so the awaits inside
    /// BuildFilesCoreAsync do not resume on the caller's context.
    /// </summary>
    public static Task<WorkspaceCodeGraphIndex> buildFilesAsync(Options options)
    {
        if (SynchronizationContext.Current is null && TaskScheduler.Current == TaskScheduler.Default)
            return BuildFilesCoreAsync(options);
        return Task.Run(() => BuildFilesCoreAsync(options));
    }

    private static async Task<WorkspaceCodeGraphIndex> BuildFilesCoreAsync(Options options)
    {
        // Collects every stream the factory opens. It is disposed when the method exits, whether
        // the await completes or throws, and that closes all output files together.
        using var resource = new CompositeDisposable();
        var graph = await CodeGraphTurtleBuilder.buildFile(
            options.DetailingOptions,
            options.SymbolIndex,
            new FileStreamFactory(options, resource),
            options.IsStreamAsync,
            options.Counter ?? FSharpOption<CodeGraphCounter>.None,
            AcceptAllFilter.Instance,
            options.MaxDegreeOfLoadParallelism,
            options.MaxDegreeOfTranslateParallelism,
            options.SaveMetricsToOutputPath,
            options.SuperEdgeMaterialization ?? FSharpOption<SuperEdgeMaterialization>.None,
            options.Progress,
            options.CancellationToken,
            options.Logger
        );
        return graph;
    }

    /// <summary>
    /// Passed to buildFile as an F# function that maps a file number to a writable stream. It owns
    /// no stream itself and hands each one to the shared CompositeDisposable.
    /// </summary>
    internal sealed class FileStreamFactory : FSharpFunc<int, Stream>
    {
        private readonly Options options;
        private readonly CompositeDisposable streams;

        internal FileStreamFactory(Options options, CompositeDisposable streams)
        {
            this.options = options;
            this.streams = streams;
        }

        public override Stream Invoke(int fileNumber)
        {
            // Numbers are zero-padded to at least two digits: 3 gives 03.ttl, 42 gives 42.ttl and
            // 123 gives 123.ttl.
            var path = Path.Combine(options.OutputPath, fileNumber.ToString("D2")+".ttl");
            // Takes a fresh copy, so changing the flag below does not alter the shared defaults.
            var streamOptions = FileStreamOptions.defaultFileStreamOptionsForPath(path);
            // The shared defaults include Asynchronous, so synchronous streams need the flag
            // cleared explicitly.
            if (options.IsStreamAsync) {
                streamOptions.Options |= FileOptions.Asynchronous;
            } else {
                streamOptions.Options &= ~FileOptions.Asynchronous;
            }
            var stream = new FileStream(path, streamOptions);
            // Registered before returning, so the stream is closed when BuildFilesCoreAsync
            // finishes.
            streams.Add(stream);
            return stream;
        }
    }

    /// <summary>
    /// Filter handed to buildFile that accepts every qualified reference, so no reference is
    /// excluded. A single shared Instance suffices because it holds no state.
    /// </summary>
    internal sealed class AcceptAllFilter : FSharpFunc<QualifiedObjectReference, bool>
    {
        internal static readonly AcceptAllFilter Instance = new AcceptAllFilter();

        internal AcceptAllFilter()
        {
        }

        public override bool Invoke(QualifiedObjectReference _arg1) => true;
    }
}
