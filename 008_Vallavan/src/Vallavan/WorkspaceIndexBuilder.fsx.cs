/*
 * Holds an immutable record that turns LoadProgress reports into a snapshot of the startup stage,
 * the discovery phase, the indexing stage, the progress counters and a completion fraction, plus a
 * startup context that keeps such a snapshot and exposes it. Apply keeps the fraction from falling
 * and passes stage mapping to Present. Present can hold back per-file indexing progress while
 * package extraction is still pending, then replays it through Indexing once extraction finishes.
 * Equality, ordering and hashing go to WorkspaceLoadComparer. WorkspaceStartupContext raises
 * discovery and module events by walking F# lists, and builds its start, complete and dispose
 * operations from the closures and state machine in StartupClosures.
 */
using DiagnosticSource = global::System.Diagnostics.DiagnosticSource;
using global::System;
using global::System.Collections;
using global::System.Collections.Concurrent;
using global::System.Collections.Frozen;
using global::System.Collections.Generic;
using global::System.Collections.Immutable;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::Vallavan;
using global::System.Linq;
using global::System.Runtime.CompilerServices;
using global::System.Threading;
using global::System.Threading.Tasks;
using global::Microsoft.FSharp.Core;
using global::Microsoft.FSharp.Control;
using global::Microsoft.FSharp.Collections;
using global::Vallavan.Basis;
using global::Vallavan.Workspace;
using global::System.Runtime.InteropServices;
using global::Vallavan.Index;
using global::App.NameResolution;
using global::App.Comparison;
using EventPublisherComparers = global::App.Comparison;
using PresentationFormatter = global::Microsoft.FSharp.Core.FSharpFunc<Vallavan.Index.WorkspaceLoadPresentation, string>;

namespace Vallavan
{
  namespace Index
  {
    /// <summary>
    /// No shown method writes a field after construction. Each transition returns either a new
    /// instance or this, so callers must keep the returned value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class WorkspaceLoadPresentation : IEquatable<Vallavan.Index.WorkspaceLoadPresentation>, IStructuralEquatable, IComparable<Vallavan.Index.WorkspaceLoadPresentation>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WorkspaceStartupStage startupStageValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WorkspaceDiscoveryPhase discoveryPhaseValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WorkspaceIndexingStage indexingStageValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Vallavan.Basis.ProgressIndex progressValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Vallavan.Basis.ProgressIndex packagesValue;
      /// <summary>
      /// Set when an extraction report still has unfinished work. While it is set, indexing reports
      /// go into deferredIndexingValue instead of changing the stage, and Apply does not raise the
      /// fraction for stage tags 5 and 6.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool extractionPendingFlag;
      /// <summary>
      /// Newest per-file indexing progress received while extraction was pending. Present replays
      /// it through Indexing when extraction completes, then clears it. A later report overwrites
      /// an earlier one.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpValueOption<Vallavan.Basis.ProgressIndex> deferredIndexingValue;
      /// <summary>
      /// Only Apply changes this, through Math.Max, so shown code never lowers it. Present copies
      /// it unchanged into every result.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal double fractionComplete;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public WorkspaceStartupStage Stage
      {
        [DebuggerNonUserCode]
        get
        {
          return startupStageValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public WorkspaceDiscoveryPhase DiscoveryPhase
      {
        [DebuggerNonUserCode]
        get
        {
          return discoveryPhaseValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public WorkspaceIndexingStage IndexingStage
      {
        [DebuggerNonUserCode]
        get
        {
          return indexingStageValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public Vallavan.Basis.ProgressIndex Progress
      {
        [DebuggerNonUserCode]
        get
        {
          return progressValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public Vallavan.Basis.ProgressIndex Packages
      {
        [DebuggerNonUserCode]
        get
        {
          return packagesValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public bool ExtractionPending
      {
        [DebuggerNonUserCode]
        get
        {
          return extractionPendingFlag;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public FSharpValueOption<Vallavan.Basis.ProgressIndex> DeferredIndexing
      {
        [DebuggerNonUserCode]
        get
        {
          return deferredIndexingValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public double Fraction
      {
        [DebuggerNonUserCode]
        get
        {
          return fractionComplete;
        }
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Index.WorkspaceLoadPresentation))]
      public WorkspaceLoadPresentation(
        WorkspaceStartupStage stage,
        WorkspaceDiscoveryPhase discoveryPhase,
        WorkspaceIndexingStage indexingStage,
        Vallavan.Basis.ProgressIndex progress,
        Vallavan.Basis.ProgressIndex packages,
        bool extractionPending,
        FSharpValueOption<Vallavan.Basis.ProgressIndex> deferredIndexing,
        double fraction
      )
      {
        this.startupStageValue      = stage;
        this.discoveryPhaseValue    = discoveryPhase;
        this.indexingStageValue     = indexingStage;
        this.progressValue          = progress;
        this.packagesValue          = packages;
        this.extractionPendingFlag  = extractionPending;
        this.deferredIndexingValue  = deferredIndexing;
        this.fractionComplete       = fraction;
      }

      /// <summary>
      /// The F# %+A format prints the record structurally, with field names.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<PresentationFormatter>(
          new PrintfFormat<PresentationFormatter, Microsoft.FSharp.Core.Unit, string, string, Vallavan.Index.WorkspaceLoadPresentation>(
            "%+A"
          )
        ).Invoke(this);
      }

      /// <summary>
      /// A null other sorts before any instance and two nulls compare as 0. Non-null pairs are
      /// ordered by WorkspaceLoadComparer.
      /// </summary>
      public int CompareTo(WorkspaceLoadPresentation obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            return EventPublisherComparers.WorkspaceLoadComparer.CompareLoadPresentation(this, obj, null);
          }

          return 1;
        }

        if (obj != null)
        {
          return -1;
        }

        return 0;
      }

      /// <summary>
      /// A non-null argument of another type makes the cast throw InvalidCastException, unlike
      /// Equals(object), which returns false.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((WorkspaceLoadPresentation)obj);
      }

      /// <summary>
      /// Same null ordering as the typed CompareTo, but comp is passed down so nested values
      /// compare with the caller's comparer.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        Vallavan.Index.WorkspaceLoadPresentation  other = (WorkspaceLoadPresentation)obj;
        if (this != null)
        {
          if (other != null)
          {
            return EventPublisherComparers.WorkspaceLoadComparer.CompareLoadPresentationWithComparer(comp, this, other, null);
          }

          return 1;
        }

        if (other != null)
        {
          return -1;
        }

        return 0;
      }

      /// <summary>
      /// Hashing is delegated with comp so that it matches the structural equality that uses the
      /// same comparer.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          return EventPublisherComparers.WorkspaceLoadComparer.GetLoadPresentationHash(comp, this, null);
        }

        return 0;
      }

      /// <summary>
      /// Uses F#'s generic equality comparer so that this hash stays consistent with
      /// Equals(object).
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// The startup stage is compared first as a cheap reject. Only when the stages match is the
      /// full comparison with comp delegated.
      /// </summary>
      public bool Equals(WorkspaceLoadPresentation obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            WorkspaceStartupStage  ownStage   = startupStageValue;
            WorkspaceStartupStage  otherStage = obj.startupStageValue;
            if (ownStage.Equals(otherStage, comp))
            {
              return EventPublisherComparers.WorkspaceLoadComparer.LoadPresentationEqualsWithComparer(this, obj, comp, null);
            }

            return false;
          }

          return false;
        }

        return !(obj != null);
      }

      /// <summary>
      /// Objects that are not presentations, including null, are simply unequal; no exception is
      /// thrown.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        Vallavan.Index.WorkspaceLoadPresentation  self  = this;
        Vallavan.Index.WorkspaceLoadPresentation  other = obj as Vallavan.Index.WorkspaceLoadPresentation;
        if (other != null)
        {
          return self.Equals(other, comp);
        }

        return false;
      }

      /// <summary>
      /// Builds a new instance on each access: progress 0 with an unknown total, packages 0 of 0,
      /// module discovery, nothing deferred, fraction 0.
      /// </summary>
      public static WorkspaceLoadPresentation Initial
      {
        get
        {
          ProgressIndex  progress = new ProgressIndex(
            0u,
            FSharpValueOption<uint>.ValueNone
          );
          ProgressIndex  packages = new ProgressIndex(
            0u,
            FSharpValueOption<uint>.NewValueSome(0u)
          );
          return new WorkspaceLoadPresentation(
            WorkspaceStartupStage.Initial,
            WorkspaceDiscoveryPhase.Modules,
            WorkspaceIndexingStage.Initial,
            progress,
            packages,
            false,
            FSharpValueOption<Vallavan.Basis.ProgressIndex>.ValueNone,
            0d
          );
        }
      }

      /// <summary>
      /// Moves both the startup and indexing stages to Indexing. Tag 1 means ValueSome, so a
      /// supplied value replaces progress; ValueNone keeps the current progress. For example,
      /// Indexing(ValueNone) at progress 3 of 10 stays at 3 of 10. All other fields are copied.
      /// </summary>
      internal Vallavan.Index.WorkspaceLoadPresentation Indexing(FSharpValueOption<Vallavan.Basis.ProgressIndex> progress)
      {
        return new WorkspaceLoadPresentation(
          WorkspaceStartupStage.Indexing,
          discoveryPhaseValue,
          WorkspaceIndexingStage.Indexing,
          progress.Tag == 1 ? progress.Item : progressValue,
          packagesValue,
          extractionPendingFlag,
          deferredIndexingValue,
          fractionComplete
        );
      }

      /// <summary>
      /// Stage tags 5 and 6 are the ones Present treats as indexing start and per-file indexing.
      /// Their fraction only counts when extraction is not pending, so held-back indexing cannot
      /// move the fraction ahead. Example: at 0.4, a tag-6 report with 0.7 gives 0.7 when nothing
      /// is pending and 0.4 when extraction is pending. A report with 0.2 leaves 0.4 either way,
      /// because of Math.Max.
      /// </summary>
      public Vallavan.Index.WorkspaceLoadPresentation Apply(LoadProgress report)
      {
        bool  advances;
        switch (report.Stage.Tag)
        {
          case 5:
          case 6:
            advances = !extractionPendingFlag;
            break;

          default:
            advances = true;
            break;
        }

        double  max;
        if (advances)
        {
          max = Math.Max(fractionComplete, report.Fraction);
        }

        else
        {
          max = fractionComplete;
        }

        // Present supplies every other field; only the fraction is replaced by the value worked
        // out above.
        Vallavan.Index.WorkspaceLoadPresentation  presented = Present(report);
        return new WorkspaceLoadPresentation(
          presented.startupStageValue,
          presented.discoveryPhaseValue,
          presented.indexingStageValue,
          presented.progressValue,
          presented.packagesValue,
          presented.extractionPendingFlag,
          presented.deferredIndexingValue,
          max
        );
      }

      /// <summary>
      /// Chooses the next presentation from the report's stage tag. It never changes the fraction,
      /// which is left to Apply.
      /// </summary>
      internal Vallavan.Index.WorkspaceLoadPresentation Present(LoadProgress report)
      {
        LoadStage  stage = report.Stage;
        switch (stage.Tag)
        {
          // Module discovery: the discovered count and module total become progress. For example,
          // 3 discovered of 12 gives progress 3 with total 12.
          case 1:
          {
            LoadStage.DiscoveringModules  discovering = (LoadStage.DiscoveringModules)stage;
            int  totalModules    = discovering.totalModules;
            int  discoveredCount = discovering.discoveredCount;
            return new WorkspaceLoadPresentation(
              WorkspaceStartupStage.Discovery,
              WorkspaceDiscoveryPhase.Modules,
              indexingStageValue,
              ProgressIndex.New((uint)discoveredCount, FSharpOption<uint>.Some((uint)totalModules)),
              packagesValue,
              extractionPendingFlag,
              deferredIndexingValue,
              fractionComplete
            );
          }

          // Package extraction carries its own work counter and package counter.
          case 2:
          {
            LoadStage.ExtractingPackages  extracting = (LoadStage.ExtractingPackages)stage;
            ProgressIndex  work     = extracting.work;
            ProgressIndex  packages = extracting.packages;
            // Unfinished work puts the presentation into the packages discovery phase, shows the
            // work counter as progress and sets the pending flag.
            if (!work.HasCompleted)
            {
              return new WorkspaceLoadPresentation(
                WorkspaceStartupStage.Discovery,
                WorkspaceDiscoveryPhase.Packages,
                indexingStageValue,
                work,
                packages,
                true,
                deferredIndexingValue,
                fractionComplete
              );
            }

            // Extraction has finished after being pending. Indexing replays the held-back file
            // progress, or keeps the current progress if none was held. The new package counter is
            // taken, and the flag and held value are cleared.
            if (extractionPendingFlag)
            {
              Vallavan.Index.WorkspaceLoadPresentation  indexing = Indexing(deferredIndexingValue);
              return new WorkspaceLoadPresentation(
                indexing.startupStageValue,
                indexing.discoveryPhaseValue,
                indexing.indexingStageValue,
                indexing.progressValue,
                packages,
                false,
                FSharpValueOption<Vallavan.Basis.ProgressIndex>.ValueNone,
                indexing.fractionComplete
              );
            }

            // A completed extraction that was never pending leaves the presentation as it is,
            // including the old package counter.
            return this;
          }

          // Resolution is starting, so progress resets to 0 with an unknown total.
          case 3:
            return new WorkspaceLoadPresentation(
              WorkspaceStartupStage.Resolving,
              discoveryPhaseValue,
              indexingStageValue,
              new ProgressIndex(0u, FSharpValueOption<uint>.ValueNone),
              packagesValue,
              extractionPendingFlag,
              deferredIndexingValue,
              fractionComplete
            );

          // Resolution progress is the resolved count over the required total. For example, 5 of
          // 20 gives progress 5 with total 20.
          case 4:
          {
            LoadStage.ResolvingModules  resolving = (LoadStage.ResolvingModules)stage;
            int  totalRequired = resolving.totalRequired;
            int  resolvedCount = resolving.resolvedCount;
            return new WorkspaceLoadPresentation(
              WorkspaceStartupStage.Resolving,
              discoveryPhaseValue,
              indexingStageValue,
              ProgressIndex.New((uint)resolvedCount, FSharpOption<uint>.Some((uint)totalRequired)),
              packagesValue,
              extractionPendingFlag,
              deferredIndexingValue,
              fractionComplete
            );
          }

          // Indexing start is ignored while extraction is pending, so the stage stays in
          // discovery. Otherwise the presentation enters indexing and keeps its current progress.
          case 5:
            if (extractionPendingFlag)
            {
              return this;
            }

            return Indexing(FSharpValueOption<Vallavan.Basis.ProgressIndex>.ValueNone);

          // Per-file indexing progress is fileIndex over fileTotal. For example, 7 of 40 gives
          // progress 7 with total 40.
          case 6:
          {
            LoadStage.Indexing  indexingStage = (LoadStage.Indexing)stage;
            int  fileTotal = indexingStage.fileTotal;
            int  fileIndex = indexingStage.fileIndex;
            ProgressIndex  fileProgress = ProgressIndex.New((uint)fileIndex, FSharpOption<uint>.Some((uint)fileTotal));
            // While extraction is pending, only the held-back value changes; the visible stage and
            // progress stay as they are.
            if (extractionPendingFlag)
            {
              return new WorkspaceLoadPresentation(
                startupStageValue,
                discoveryPhaseValue,
                indexingStageValue,
                progressValue,
                packagesValue,
                extractionPendingFlag,
                FSharpValueOption<Vallavan.Basis.ProgressIndex>.NewValueSome(fileProgress),
                fractionComplete
              );
            }

            return Indexing(FSharpValueOption<Vallavan.Basis.ProgressIndex>.NewValueSome(fileProgress));
          }

          // Building the index always sets the startup stage to Indexing, even while extraction is
          // pending. Progress and the other fields are kept.
          case 7:
          {
            LoadStage.BuildingIndex  building = (LoadStage.BuildingIndex)stage;
            FSharpOption<string>  phase = building.phase;
            FSharpOption<Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase>  resolutionPhase = null;
            if (phase != null)
            {
              // Matching is exact and case-sensitive against the four names. Any other name leaves
              // resolutionPhase null.
              switch (phase.Value)
              {
                case "ModuleTopology":
                  resolutionPhase = FSharpOption<Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase>.Some(Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase.ModuleTopology);
                  break;

                case "ModuleScopes":
                  resolutionPhase = FSharpOption<Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase>.Some(Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase.ModuleScopes);
                  break;

                case "ObjectUsages":
                  resolutionPhase = FSharpOption<Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase>.Some(Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase.ObjectUsages);
                  break;

                case "ObjectTopology":
                  resolutionPhase = FSharpOption<Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase>.Some(Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase.ObjectTopology);
                  break;
              }
            }

            WorkspaceIndexingStage  nextIndexingStage;
            // An absent or unknown phase name keeps the current indexing stage instead of
            // resetting it.
            if (resolutionPhase == null)
            {
              nextIndexingStage = indexingStageValue;
            }

            else
            {
              nextIndexingStage = WorkspaceIndexingStage.NewResolve(resolutionPhase.Value);
            }

            return new WorkspaceLoadPresentation(
              WorkspaceStartupStage.Indexing,
              discoveryPhaseValue,
              nextIndexingStage,
              progressValue,
              packagesValue,
              extractionPendingFlag,
              deferredIndexingValue,
              fractionComplete
            );
          }

          // Completion shows progress 1 of 1. It clears the pending flag and the held-back value
          // whatever state extraction was in.
          case 8:
            return new WorkspaceLoadPresentation(
              WorkspaceStartupStage.Completed,
              discoveryPhaseValue,
              WorkspaceIndexingStage.Completed,
              ProgressIndex.New(1u, FSharpOption<uint>.Some(1u)),
              packagesValue,
              false,
              FSharpValueOption<Vallavan.Basis.ProgressIndex>.ValueNone,
              fractionComplete
            );

          // Any other tag, tag 0 included, goes back to module discovery with empty progress. The
          // indexing stage, package counter, flag and held-back value are kept.
          default:
          {
            ProgressIndex  emptyProgress = new ProgressIndex(
              0u,
              FSharpValueOption<uint>.ValueNone
            );
            return new WorkspaceLoadPresentation(
              WorkspaceStartupStage.Discovery,
              WorkspaceDiscoveryPhase.Modules,
              indexingStageValue,
              emptyProgress,
              packagesValue,
              extractionPendingFlag,
              deferredIndexingValue,
              fractionComplete
            );
          }
        }
      }

      /// <summary>
      /// Same null rules as the other equality overloads. Non-null pairs are compared by
      /// WorkspaceLoadComparer.
      /// </summary>
      public bool Equals(Vallavan.Index.WorkspaceLoadPresentation obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            return EventPublisherComparers.WorkspaceLoadComparer.LoadPresentationEquals(this, obj, null);
          }

          return false;
        }

        return !(obj != null);
      }

      /// <summary>
      /// Equals(object) and GetHashCode are both sealed overrides, so derived behaviour cannot make
      /// them disagree.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        Vallavan.Index.WorkspaceLoadPresentation  other = obj as WorkspaceLoadPresentation;
        if (other != null)
        {
          return Equals(other);
        }

        return false;
      }
    }

    namespace Symbol
    {
      [Serializable]
      [SealedAttribute]
      [CompilationMapping(SourceConstructFlags.ObjectType)]
      public sealed partial class WorkspaceStartupContext : IAsyncDisposable
      {
        /// <summary>
        /// Supplies the source ref, the file provider and the parser that the public properties
        /// return.
        /// </summary>
        internal WorkspaceStartupAgentOptions options;
        /// <summary>
        /// Its Task is what Completion returns. Awaiting it yields the reset reference to the
        /// symbol index once the source is set.
        /// </summary>
        internal SafeTaskCompletionSource<ResetRef<Vallavan.Index.Symbol.WorkspaceSymbolIndex>> completion;
        internal CancellationTokenSource cts;
        /// <summary>
        /// Separate from the presentation's own stage. The Stage property reads the presentation,
        /// not this field.
        /// </summary>
        internal WorkspaceStartupStage stage;
        internal EventAgent<WorkspaceDiscovery> onDiscovery;
        internal EventAgent<IWorkspaceModule> onNewModule;
        internal IPackageCachePinScope pinScope;
        internal IWorkspaceDiscovery discoveryRef;
        internal IWorkspace workspaceRef;
        /// <summary>
        /// Stage, DiscoveryPhase, Packages, IndexingStage, Progress and Fraction all read from this
        /// snapshot. Each call reflects whichever presentation is stored here at that moment.
        /// </summary>
        internal Vallavan.Index.WorkspaceLoadPresentation presentation;
        internal global::System.IProgress<LoadProgress> progressReporter;
        public WorkspaceSourceRef SourceRef
        {
          get
          {
            return options.sourceRef;
          }
        }

        public WorkspaceStartupStage Stage
        {
          get
          {
            return presentation.startupStageValue;
          }
        }

        public WorkspaceDiscoveryPhase DiscoveryPhase
        {
          get
          {
            return presentation.discoveryPhaseValue;
          }
        }

        public Vallavan.Basis.ProgressIndex Packages
        {
          get
          {
            return presentation.packagesValue;
          }
        }

        public WorkspaceIndexingStage IndexingStage
        {
          get
          {
            return presentation.indexingStageValue;
          }
        }

        public global::Vallavan.FileSystem.IFileProvider FileProvider
        {
          get
          {
            return options.fileProvider;
          }
        }

        /// <summary>
        /// Each access wraps options.parser in a new PipelineParserStub, so two reads return
        /// different objects.
        /// </summary>
        public ICompilationUnitParserAgent Parser
        {
          get
          {
            return new PipelineParserStub(options.parser);
          }
        }

        public IWorkspaceDiscovery Discovery
        {
          get
          {
            return discoveryRef;
          }
        }

        public IWorkspace Workspace
        {
          get
          {
            return workspaceRef;
          }
        }

        /// <summary>
        /// A fixed name that does not depend on the workspace or its state.
        /// </summary>
        public string Descriptor
        {
          get
          {
            return "WorkspaceStartupContext";
          }
        }

        public Task<ResetRef<Vallavan.Index.Symbol.WorkspaceSymbolIndex>> Completion
        {
          get
          {
            return completion.Task;
          }
        }

        public Vallavan.Basis.ProgressIndex Progress
        {
          get
          {
            return presentation.progressValue;
          }
        }

        public double Fraction
        {
          get
          {
            return presentation.fractionComplete;
          }
        }

        /// <summary>
        /// Only builds a delayed async. Nothing runs until the async is started, and each start
        /// runs the StartupRunner closure anew against this context.
        /// </summary>
        public FSharpAsync<Microsoft.FSharp.Core.Unit> StartAsync()
        {
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new App.NameResolution.StartupClosures.StartupRunner(this));
        }

        /// <summary>
        /// Also delayed: the CancelStartup closure runs only when the returned async is started.
        /// </summary>
        public FSharpAsync<Microsoft.FSharp.Core.Unit> CompleteAsync()
        {
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new App.NameResolution.StartupClosures.CancelStartup(this));
        }

        public static Vallavan.Index.Symbol.WorkspaceStartupContext Create(WorkspaceStartupAgentOptions options)
        {
          return new WorkspaceStartupContext(options);
        }

        /// <summary>
        /// Drives a StartupStateMachine through AsyncValueTaskMethodBuilder. Start runs the machine
        /// at once on the calling thread until it first awaits, and the builder's Task is the
        /// ValueTask returned to the caller.
        /// </summary>
        ValueTask IAsyncDisposable.DisposeAsync()
        {
          App.NameResolution.StartupClosures.StartupStateMachine  machine = default(App.NameResolution.StartupClosures.StartupStateMachine);
          machine.Context            = this;
          machine.Data.MethodBuilder = AsyncValueTaskMethodBuilder.Create();
          machine.Data.MethodBuilder.Start<App.NameResolution.StartupClosures.StartupStateMachine>(ref machine);
          return machine.Data.MethodBuilder.Task;
        }

        /// <summary>
        /// Raises onDiscovery once for each discovery, in list order. The loop stops at the empty
        /// node, whose tail is null. ModuleResolutionCompleted is always triggered last, even when
        /// the list is empty.
        /// </summary>
        internal void fireDiscoveryEvents(DiscoveryResult discovery)
        {
          FSharpList<WorkspaceDiscovery> remaining = discovery.Discoveries;
          FSharpList<WorkspaceDiscovery> tail      = remaining.TailOrNull;
          while (tail != null)
          {
            WorkspaceDiscovery item = remaining.HeadOrDefault;
            onDiscovery.Trigger(item, null);
            remaining = tail;
            tail = remaining.TailOrNull;
          }

          onDiscovery.Trigger(WorkspaceDiscovery.ModuleResolutionCompleted, null);
        }

        /// <summary>
        /// Wraps each module scan in a ModuleSnapshot before raising onNewModule, in list order.
        /// Unlike fireDiscoveryEvents it adds no final event, so an empty list raises nothing.
        /// </summary>
        internal void fireModuleEvents(ScanResult scan)
        {
          FSharpList<ModuleScanResult> remaining = scan.ModuleScans;
          FSharpList<ModuleScanResult> tail      = remaining.TailOrNull;
          while (tail != null)
          {
            ModuleScanResult scanResult = remaining.HeadOrDefault;
            IWorkspaceModule moduleResult = new WorkspaceIndexBuilder.ModuleSnapshot(
              scanResult
            );
            onNewModule.Trigger(moduleResult, null);
            remaining = tail;
            tail = remaining.TailOrNull;
          }
        }
      }
    }
  }
}
