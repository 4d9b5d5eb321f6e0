/*
 * Turns an XLIFF translation file into an async sequence of parse results, and loads a translation
 * file's metadata inside a traced, error-handled async. For the sequence,
 * LoadTranslationUnitsSequence opens a verbose trace span. TranslationUnitsSpanBinder tags that
 * span and binds the opened file stream to ReadTranslationUnitsStream, which hands it to
 * ParseIndexedTranslationUnits. That step yields index-backed units when available, or otherwise
 * streams-parses the file. For metadata, LoadFileComputation opens a span,
 * LoadTranslationFileWithTags tags it, and TranslationLoadTryWith runs TranslationFileLoadBody
 * under TranslationLoadErrorHandler. TransUnitIndexEntry is an immutable record of a file's last
 * write time, length and optional unit index, with structural equality and hashing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using FSharp.Control;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using Serilog;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Workspace
{
  public static partial class WorkspaceTranslationScanner
  {
    /// <summary>
    /// Immutable record pairing a file's last-write stamp and byte length with an optional unit
    /// index. Two entries are equal only when all three values match, so a changed stamp or size
    /// makes a stored entry compare unequal to a fresh one.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
    internal sealed class TransUnitIndexEntry : IEquatable<TransUnitIndexEntry>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly DateTimeOffset LastWriteStamp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly long FileLength;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<XliffTransUnitIndex> TranslationIndex;
      /// <summary>
      /// Stores the three values as given; nothing is validated, and the index may be None.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceTranslationScanner.TransUnitIndexEntry))]
      internal TransUnitIndexEntry(DateTimeOffset lastWrite, long length, FSharpOption<XliffTransUnitIndex> index)
      {
        this.LastWriteStamp = lastWrite;
        this.FileLength = length;
        this.TranslationIndex = index;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      internal DateTimeOffset LastWrite
      {
        [DebuggerNonUserCode]
        get
        {
          return this.LastWriteStamp;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      internal long Length
      {
        [DebuggerNonUserCode]
        get
        {
          return this.FileLength;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      internal FSharpOption<XliffTransUnitIndex> Index
      {
        [DebuggerNonUserCode]
        get
        {
          return this.TranslationIndex;
        }
      }

      /// <summary>
      /// Formats with the F# "%+A" printer, which prints the record structurally with field names
      /// rather than the type name.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceTranslationScanner.TransUnitIndexEntry, string>>(new PrintfFormat<FSharpFunc<WorkspaceTranslationScanner.TransUnitIndexEntry, string>, Unit, string, string>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Folds the fields in the order Length, Index, LastWrite into one hash, mixing the running
      /// value each step by adding its left shift by 6 and right shift by 2 plus a fixed constant.
      /// Nested values are hashed with the supplied comparer.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (!(this is null))
        {
          int num = 0;
          long num2 = this.FileLength;
          // The 64-bit length is reduced to 32 bits by XOR-ing its low and high halves. For
          // example, 5 gives 5 ^ 0 = 5, while 4294967297 (2^32 + 1) gives 1 ^ 1 = 0, the same hash
          // contribution as length 0.
          num = -1640531527 + (((int)num2 ^ (int)(num2 >> 32)) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<XliffTransUnitIndex>>(comp, this.TranslationIndex) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<DateTimeOffset>(comp, this.LastWriteStamp) + ((num << 6) + (num >> 2)));
          return num;
        }
        // Reached only when the method is invoked on a null reference; 0 is the hash for a null
        // entry.
        return 0;
      }

      /// <summary>
      /// Uses F#'s generic equality comparer, so the plain hash agrees with the structural hash
      /// computed for ordinary equality.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(GenericEqualityComparer);
      }

      /// <summary>
      /// Comparer-aware equality used through IStructuralEquatable. It checks LastWrite, then
      /// Length, then Index, and stops at the first mismatch.
      /// </summary>
      internal bool Equals(WorkspaceTranslationScanner.TransUnitIndexEntry obj, IEqualityComparer comp)
      {
        if (!(this is null))
        {
          if (!(obj is null))
          {
            if (HashCompare.GenericEqualityWithComparerIntrinsic<DateTimeOffset>(comp, this.LastWriteStamp, obj.LastWriteStamp))
            {
              if (this.FileLength == obj.FileLength)
                return HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<XliffTransUnitIndex>>(comp, this.TranslationIndex, obj.TranslationIndex);

              return false;
            }

            return false;
          }

          return false;
        }

        // A null receiver equals only a null argument.
        return obj is null;
      }
      /// <summary>
      /// Anything that is not a TransUnitIndexEntry, including null, is unequal.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (obj is TransUnitIndexEntry index)
        {
          return this.Equals(index, comp);
        }

        return false;
      }

      /// <summary>
      /// Same order of checks as the comparer overload, but uses F#'s equivalence-relation equality
      /// instead of a caller-supplied comparer.
      /// </summary>
      public bool Equals(WorkspaceTranslationScanner.TransUnitIndexEntry obj)
      {
        if (!(this is null))
        {
          if (!(obj is null))
          {
            if (HashCompare.GenericEqualityERIntrinsic<DateTimeOffset>(this.LastWriteStamp, obj.LastWriteStamp))
            {
              if (this.FileLength == obj.FileLength)
                return HashCompare.GenericEqualityERIntrinsic<FSharpOption<XliffTransUnitIndex>>(this.TranslationIndex, obj.TranslationIndex);

              return false;
            }

            return false;
          }

          return false;
        }

        return obj is null;
      }

      /// <summary>
      /// Routes object equality through the typed overload, so Equals(object) and GetHashCode()
      /// share one notion of equality.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        if (obj is TransUnitIndexEntry index)
        {
          return this.Equals(index);
        }

        return false;
      }
    }

    /// <summary>
    /// Entry point of the unit sequence. Each call builds a sequence whose span, stream and parse
    /// all belong to the one file path captured here.
    /// </summary>
    [Serializable]
    internal sealed class LoadTranslationUnitsSequence : FSharpFunc<Unit, IAsyncEnumerable<XliffTranslationUnitParseResult>>
    {
      public IFileProvider fileProvider;
      public FilePath xlfPath;
      public TranslationSearchOptions options;
      [DebuggerNonUserCode]
      internal LoadTranslationUnitsSequence(IFileProvider fileProvider, FilePath xlfPath, TranslationSearchOptions options)
      {
        this.fileProvider = fileProvider;
        this.xlfPath = xlfPath;
        this.options = options;
      }

      public override IAsyncEnumerable<XliffTranslationUnitParseResult> Invoke(Unit unitVar)
      {
        FSharp.Control.AsyncSeq.AsyncSeqBuilder asyncSeq = FSharp.Control.AsyncSeqExtensions.asyncSeq;
        Vallavan.Basis.ATrace atrace = WorkspaceTranslationScanner.trace;
        // Using ties the "LoadTranslationUnitsAsync" span's lifetime to the sequence, so the span
        // is disposed when enumeration ends or the sequence is disposed.
        return asyncSeq.Using<Activity, XliffTranslationUnitParseResult>(atrace.Verbose("LoadTranslationUnitsAsync"), new WorkspaceTranslationScanner.TranslationUnitsSpanBinder(fileProvider, xlfPath, options));
      }
    }

    /// <summary>
    /// Runs inside the span opened by LoadTranslationUnitsSequence and starts the read of the file.
    /// </summary>
    [Serializable]
    internal sealed class TranslationUnitsSpanBinder : FSharpFunc<Activity, IAsyncEnumerable<XliffTranslationUnitParseResult>>
    {
      public IFileProvider fileProvider;
      public FilePath xlfPath;
      public TranslationSearchOptions options;
      [DebuggerNonUserCode]
      internal TranslationUnitsSpanBinder(IFileProvider fileProvider, FilePath xlfPath, TranslationSearchOptions options)
      {
        this.fileProvider = fileProvider;
        this.xlfPath = xlfPath;
        this.options = options;
      }

      public override IAsyncEnumerable<XliffTranslationUnitParseResult> Invoke(Activity span)
      {
        // Records only the file name on the span, not the full path.
        Typex_OTel.SetTagSafe(span, "xlf_path.name", (object)this.xlfPath.Name);
        // The stream comes from an async open, and the rest of the sequence is bound to it, so no
        // unit is produced until the open completes.
        return FSharp.Control.AsyncSeqExtensions.asyncSeq.Bind<Stream, XliffTranslationUnitParseResult>(WorkspaceTranslationScanner.openReadTranslationStreamAsync(this.fileProvider, this.xlfPath), new WorkspaceTranslationScanner.ReadTranslationUnitsStream(this.fileProvider, this.xlfPath, this.options));
      }
    }

    /// <summary>
    /// Chooses between an index-based read and a full streaming parse of the same open stream.
    /// </summary>
    [Serializable]
    internal sealed class ParseIndexedTranslationUnits : FSharpFunc<Stream, IAsyncEnumerable<XliffTranslationUnitParseResult>>
    {
      public IFileProvider fileProvider;
      public FilePath xlfPath;
      public TranslationSearchOptions options;
      [DebuggerNonUserCode]
      internal ParseIndexedTranslationUnits(IFileProvider fileProvider, FilePath xlfPath, TranslationSearchOptions options)
      {
        this.fileProvider = fileProvider;
        this.xlfPath = xlfPath;
        this.options = options;
      }

      public override IAsyncEnumerable<XliffTranslationUnitParseResult> Invoke(Stream stream)
      {
        // The index attempt receives the live stream. A None result means no usable index was
        // found for this file and options, and parsing falls back to the XML itself.
        FSharpOption<XliffTranslationUnitParseResult[]> fsharpOption = WorkspaceTranslationScanner.tryReadIndexedTranslationUnits(this.fileProvider, this.xlfPath, stream, this.options);
        if (!(fsharpOption is null))
        {
          FSharpOption<XliffTranslationUnitParseResult[]> indexedUnits = fsharpOption;
          XliffTranslationUnitParseResult[] value = indexedUnits.Value;
          // Each indexed result is emitted as its own one-element sequence, so consumers see the
          // same shape as from the streaming parser.
          return FSharp.Control.AsyncSeqExtensions.asyncSeq.For<XliffTranslationUnitParseResult, XliffTranslationUnitParseResult>((IEnumerable<XliffTranslationUnitParseResult>)value, WorkspaceTranslationScanner.SingleTranslationUnitSequence.Instance);
        }

        // The index attempt may have moved the stream, so it is rewound before parsing. This
        // assignment requires a seekable stream; on a non-seekable one .NET throws
        // NotSupportedException.
        stream.Position = 0L;
        return XliffStreamingParser.parseTranslationUnitsAsync(stream, this.options);
      }
    }

    /// <summary>
    /// Owns the opened stream and hands it to the parse step.
    /// </summary>
    [Serializable]
    internal sealed class ReadTranslationUnitsStream : FSharpFunc<Stream, IAsyncEnumerable<XliffTranslationUnitParseResult>>
    {
      public IFileProvider fileProvider;
      public FilePath xlfPath;
      public TranslationSearchOptions options;
      [DebuggerNonUserCode]
      internal ReadTranslationUnitsStream(IFileProvider fileProvider, FilePath xlfPath, TranslationSearchOptions options)
      {
        this.fileProvider = fileProvider;
        this.xlfPath = xlfPath;
        this.options = options;
      }

      public override IAsyncEnumerable<XliffTranslationUnitParseResult> Invoke(Stream stream)
      {
        // Using disposes the stream when the unit sequence completes or is disposed early, on both
        // the indexed and the streaming path.
        return FSharp.Control.AsyncSeqExtensions.asyncSeq.Using<Stream, XliffTranslationUnitParseResult>(stream, new WorkspaceTranslationScanner.ParseIndexedTranslationUnits(this.fileProvider, this.xlfPath, this.options));
      }
    }

    /// <summary>
    /// Maps one parse result to a single-element async sequence for the For loop over indexed
    /// units.
    /// </summary>
    [Serializable]
    internal sealed class SingleTranslationUnitSequence : FSharpFunc<XliffTranslationUnitParseResult, IAsyncEnumerable<XliffTranslationUnitParseResult>>
    {
      [DebuggerNonUserCode]
      internal SingleTranslationUnitSequence()
      {
      }

      public override IAsyncEnumerable<XliffTranslationUnitParseResult> Invoke(XliffTranslationUnitParseResult unit)
      {
        return FSharp.Control.AsyncSeq.singleton<XliffTranslationUnitParseResult>(unit);
      }
      /// <summary>
      /// The mapper holds no state, so one shared instance serves every file.
      /// </summary>
      internal static readonly WorkspaceTranslationScanner.SingleTranslationUnitSequence Instance = new WorkspaceTranslationScanner.SingleTranslationUnitSequence();
    }

    /// <summary>
    /// Entry point for loading one translation file's metadata. It carries every input the load
    /// body needs, plus the logger for the failure path.
    /// </summary>
    [Serializable]
    internal sealed class LoadFileComputation : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>>
    {
      public Guid moduleId;
      public IFileProvider fileProvider;
      public FilePath filePath;
      public WorkspaceTranslationScanner.LoadKind loadKind;
      public WorkspaceTranslationScanner.LocationKind locationKind;
      public WorkspaceTranslationScanner.IndexFileMode indexFileMode;
      public AcceptedLanguages sources;
      public AcceptedLanguages targets;
      public ILogger logger;
      [DebuggerNonUserCode]
      internal LoadFileComputation(Guid moduleId, IFileProvider fileProvider, FilePath filePath, WorkspaceTranslationScanner.LoadKind loadKind, WorkspaceTranslationScanner.LocationKind locationKind, WorkspaceTranslationScanner.IndexFileMode indexFileMode, AcceptedLanguages sources, AcceptedLanguages targets, ILogger logger)
      {
        this.moduleId = moduleId;
        this.fileProvider = fileProvider;
        this.filePath = filePath;
        this.loadKind = loadKind;
        this.locationKind = locationKind;
        this.indexFileMode = indexFileMode;
        this.sources = sources;
        this.targets = targets;
        this.logger = logger;
      }

      public override FSharpAsync<TranslationFileMetadata> Invoke(Unit unitVar)
      {
        Vallavan.Basis.ATrace atrace = WorkspaceTranslationScanner.trace;
        // The span is created when this function is invoked, so each run of the async has its own
        // "LoadTranslationFile" span.
        Activity span = atrace.Verbose("LoadTranslationFile");
        // Using disposes the span once the returned async finishes, after either the success or
        // the error-handled path.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, TranslationFileMetadata>(span, new WorkspaceTranslationScanner.LoadTranslationFileWithTags(this.moduleId, this.fileProvider, this.filePath, this.loadKind, this.locationKind, this.indexFileMode, this.sources, this.targets, this.logger));
      }
    }

    /// <summary>
    /// Attaches the load parameters to the span, then composes the guarded load computation.
    /// </summary>
    [Serializable]
    internal sealed class LoadTranslationFileWithTags : FSharpFunc<Activity, FSharpAsync<TranslationFileMetadata>>
    {
      public Guid moduleId;
      public IFileProvider fileProvider;
      public FilePath filePath;
      public WorkspaceTranslationScanner.LoadKind loadKind;
      public WorkspaceTranslationScanner.LocationKind locationKind;
      public WorkspaceTranslationScanner.IndexFileMode indexFileMode;
      public AcceptedLanguages sources;
      public AcceptedLanguages targets;
      public ILogger logger;
      [DebuggerNonUserCode]
      internal LoadTranslationFileWithTags(Guid moduleId, IFileProvider fileProvider, FilePath filePath, WorkspaceTranslationScanner.LoadKind loadKind, WorkspaceTranslationScanner.LocationKind locationKind, WorkspaceTranslationScanner.IndexFileMode indexFileMode, AcceptedLanguages sources, AcceptedLanguages targets, ILogger logger)
      {
        this.moduleId = moduleId;
        this.fileProvider = fileProvider;
        this.filePath = filePath;
        this.loadKind = loadKind;
        this.locationKind = locationKind;
        this.indexFileMode = indexFileMode;
        this.sources = sources;
        this.targets = targets;
        this.logger = logger;
      }

      public override FSharpAsync<TranslationFileMetadata> Invoke(Activity span)
      {
        // Module id, file name, load and location kinds, index mode and the accepted source and
        // target languages are recorded as tags. These are set before any loading starts, so they
        // are present even if loading fails.
        Typex_OTel.SetTagSafe(span, "module.id", (object)this.moduleId);
        Typex_OTel.SetTagSafe(span, "file.name", (object)this.filePath.Name);
        Typex_OTel.SetTagSafe(span, "load_kind", (object)this.loadKind);
        Typex_OTel.SetTagSafe(span, "location.kind", (object)this.locationKind);
        Typex_OTel.SetTagSafe(span, "index_file.mode", (object)this.indexFileMode);
        Typex_OTel.SetTagSafe(span, "accepted_sources", (object)this.sources);
        Typex_OTel.SetTagSafe(span, "accepted_targets", (object)this.targets);
        // Delay defers building the load body's async until the computation actually runs, rather
        // than doing that work while the wrapper is being composed.
        FSharpAsync<TranslationFileMetadata> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TranslationFileMetadata>(new WorkspaceTranslationScanner.TranslationFileLoadBody(this.moduleId, this.fileProvider, this.filePath, this.loadKind, this.locationKind, this.indexFileMode, this.sources, this.targets, this.logger));
        // The delayed body runs under TranslationLoadTryWith, so exceptions from the load are
        // turned into results instead of propagating.
        return AsyncPrimitives.MakeAsync<TranslationFileMetadata>(new WorkspaceTranslationScanner.TranslationLoadTryWith(this.moduleId, this.filePath, this.loadKind, this.logger, span, computation));
      }
    }

    /// <summary>
    /// Exception handler for a file load. It marks the span as failed, optionally logs, and
    /// substitutes error metadata.
    /// </summary>
    [Serializable]
    internal sealed class TranslationLoadErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<TranslationFileMetadata>>>
    {
      public Guid moduleId;
      public FilePath filePath;
      public WorkspaceTranslationScanner.LoadKind loadKind;
      public ILogger logger;
      public Activity span;
      [DebuggerNonUserCode]
      internal TranslationLoadErrorHandler(Guid moduleId, FilePath filePath, WorkspaceTranslationScanner.LoadKind loadKind, ILogger logger, Activity span)
      {
        this.moduleId = moduleId;
        this.filePath = filePath;
        this.loadKind = loadKind;
        this.logger = logger;
        this.span = span;
      }

      public override FSharpOption<FSharpAsync<TranslationFileMetadata>> Invoke(Exception ex)
      {
        // The span is flagged with the exception before any logging, whatever the logger's level.
        Typex_OTel.SetErrorWithException(span, ex);
        FSharpAsync<Unit> log;
        // An EmptyTranslationStreamException gets its own message; every other exception shares a
        // generic one. Both are written only when Verbose is enabled.
        if (ex is EmptyTranslationStreamException translationStreamException)
        {
          if (logger.IsEnabled(LogEventLevel.Verbose))
          {
            logger.Verbose<string, WorkspaceTranslationScanner.LoadKind>(translationStreamException, "Empty translation file {FileName} ({LoadKind}).", filePath.Name, loadKind);
            // Logging happens synchronously here; the async stored in log does nothing and exists
            // only so the result can be sequenced.
            log = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          else
            log = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else if (logger.IsEnabled(LogEventLevel.Verbose))
        {
          logger.Verbose<string, WorkspaceTranslationScanner.LoadKind>(ex, "Error loading translation file {FileName} ({LoadKind}).", filePath.Name, loadKind);
          log = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
          log = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        // The fallback result comes from ErrorMetadataAsync, which is built from the module id,
        // file path and the exception.
        FSharpAsync<TranslationFileMetadata> fileAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TranslationFileMetadata>(new WorkspaceTranslationScanner.ErrorMetadataAsync(this.moduleId, this.filePath, ex));
        FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>> unitv = new WorkspaceTranslationScanner.ComputationPassThrough(fileAsync);
        // Always returns Some, so every exception reaching this handler is absorbed, and the
        // caller receives error metadata after the no-op log step.
        return FSharpOption<FSharpAsync<TranslationFileMetadata>>.Some(AsyncPrimitives.MakeAsync<TranslationFileMetadata>(new WorkspaceTranslationScanner.SequentialBinder(log, unitv)));
      }
    }

    /// <summary>
    /// Binds the deferred load computation to its error handler and to the span the handler must
    /// mark.
    /// </summary>
    [Serializable]
    internal sealed class TranslationLoadTryWith : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn>
    {
      public Guid moduleId;
      public FilePath filePath;
      public WorkspaceTranslationScanner.LoadKind loadKind;
      public ILogger logger;
      public Activity span;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public readonly FSharpAsync<TranslationFileMetadata> computation;
      [DebuggerNonUserCode]
      internal TranslationLoadTryWith(Guid moduleId, FilePath filePath, WorkspaceTranslationScanner.LoadKind loadKind, ILogger logger, Activity span, FSharpAsync<TranslationFileMetadata> computation)
      {
        this.moduleId = moduleId;
        this.filePath = filePath;
        this.loadKind = loadKind;
        this.logger = logger;
        this.span = span;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt)
      {
        // Any exception raised while the computation runs is passed to a new
        // TranslationLoadErrorHandler built from the captured values.
        return AsyncPrimitives.TryWith<TranslationFileMetadata>(ctxt, this.computation, new WorkspaceTranslationScanner.TranslationLoadErrorHandler(this.moduleId, this.filePath, this.loadKind, this.logger, this.span));
      }
    }

    [Serializable]
    internal sealed partial class TranslationFileLoadBody : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>>
    {
      /// <summary>
      /// The load body keeps the same inputs as the wrappers above. It is reached only through the
      /// Delay in LoadTranslationFileWithTags, so its work starts only when the traced, guarded
      /// computation runs.
      /// </summary>
      public Guid moduleId;
      public IFileProvider fileProvider;
      public FilePath filePath;
      public WorkspaceTranslationScanner.LoadKind loadKind;
      public WorkspaceTranslationScanner.LocationKind locationKind;
      public WorkspaceTranslationScanner.IndexFileMode indexFileMode;
      public AcceptedLanguages sources;
      public AcceptedLanguages targets;
      public ILogger logger;
      [DebuggerNonUserCode]
      internal TranslationFileLoadBody(Guid moduleId, IFileProvider fileProvider, FilePath filePath, WorkspaceTranslationScanner.LoadKind loadKind, WorkspaceTranslationScanner.LocationKind locationKind, WorkspaceTranslationScanner.IndexFileMode indexFileMode, AcceptedLanguages sources, AcceptedLanguages targets, ILogger logger)
      {
        this.moduleId = moduleId;
        this.fileProvider = fileProvider;
        this.filePath = filePath;
        this.loadKind = loadKind;
        this.locationKind = locationKind;
        this.indexFileMode = indexFileMode;
        this.sources = sources;
        this.targets = targets;
        this.logger = logger;
      }
    }
  }
}
