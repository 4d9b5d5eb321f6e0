/*
 * Builds an in-memory app.json from the package modules a file provider exposes and can overlay it
 * onto that provider. CreateAppJsonFileWithDepencenciesAsync opens a trace span, builds a package
 * map from the provider, scans every package id, then walks the ids again to feed a shared module
 * ref cell. It finally serializes that cell into a file under a workspace folder.
 * AddAppJsonFileWithDepencenciesAsync runs the same pipeline and overlays the result onto the
 * original provider. Each nested class is a closure that captures the values one step needs and
 * hands control to the next step through Delay, Bind or For.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace {
	[RequireQualifiedAccess]
	public static partial class ArtificialModuleAugmentation {
		/// <summary>
		/// Both public entry points open their trace activities through this shared tracer.
		/// </summary>
		internal static ATrace trace => PackageCacheAsync.TraceHolder.Tracer;

		/// <summary>
		/// Returns a cold async: because it is wrapped in Delay, nothing runs until it is started.
		/// Each start builds a fresh span, ref cell and package map, so runs never share state.
		/// </summary>
		public static FSharpAsync<IFileProvider> CreateAppJsonFileWithDepencenciesAsync(IFileProvider fileProvider, WorkspaceSourceType sourceType, ILogger logger) {
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<IFileProvider>(
				new ArtificialModuleAugmentation.CreateAppJsonFileDelay(fileProvider, sourceType, logger)
			);
		}

		/// <summary>
		/// Runs the create pipeline on the same fileProvider and returns that provider overlaid
		/// with the generated app.json. Like the create entry point, it does nothing until started.
		/// </summary>
		public static FSharpAsync<IFileProvider> AddAppJsonFileWithDepencenciesAsync(IFileProvider fileProvider, WorkspaceSourceType sourceType, ILogger logger) {
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<IFileProvider>(
				new ArtificialModuleAugmentation.AddAppJsonFileDelay(fileProvider, sourceType, logger)
			);
		}

		/// <summary>
		/// Runs when the create async starts, so the activity is created per run rather than when
		/// the async is built.
		/// </summary>
		[Serializable]
		internal sealed class CreateAppJsonFileDelay : FSharpFunc<Unit, FSharpAsync<IFileProvider>> {
			public IFileProvider fileProvider;
			public WorkspaceSourceType sourceType;
			public ILogger logger;

			[DebuggerNonUserCode]
			internal CreateAppJsonFileDelay(IFileProvider fileProvider, WorkspaceSourceType sourceType, ILogger logger) {
				this.fileProvider = fileProvider;
				this.sourceType = sourceType;
				this.logger = logger;
			}

			public override FSharpAsync<IFileProvider> Invoke(Unit unitVar) {
				Activity activity;
				ATrace tracer = ArtificialModuleAugmentation.trace;
				activity = tracer.Info("CreateAppJsonFileWithDepencenciesAsync");
				// Using disposes the activity when the body finishes, whether it succeeds, fails
				// or is cancelled. The span therefore covers the whole pipeline, including the
				// package scan and serialization.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, IFileProvider>(
					activity, 
					new ArtificialModuleAugmentation.CreateAppJsonFileSpan(fileProvider, sourceType, logger)
				);
			}
		}

		/// <summary>
		/// Holds the start of the create pipeline inside the open span. It seeds the module cell
		/// and kicks off the package map build.
		/// </summary>
		[Serializable]
		internal sealed class CreateAppJsonFileSpan : FSharpFunc<Activity, FSharpAsync<IFileProvider>> {
			public IFileProvider fileProvider;
			public WorkspaceSourceType sourceType;
			public ILogger logger;

			[DebuggerNonUserCode]
			internal CreateAppJsonFileSpan(IFileProvider fileProvider, WorkspaceSourceType sourceType, ILogger logger) {
				this.fileProvider = fileProvider;
				this.sourceType = sourceType;
				this.logger = logger;
			}

			public override FSharpAsync<IFileProvider> Invoke(Activity span) {
				// Tags the span with the source type so traces of workspace and other source kinds
				// can be told apart.
				Typex_OTel.SetTag(span, "source.type", sourceType);
				// The ref cell starts as Modules.Artificial and is shared by reference with the
				// later loop and serializer. Whatever the addition loop stores in it is what ends
				// up in app.json.
				FSharpRef<Module> artificialModule = new FSharpRef<Module>(Modules.Artificial);
				// No handler is attached to this Progress, so progress reports from the map build
				// are not observed here.
				Progress<System.Tuple<FilePath, ProgressIndex>> progress = new Progress<System.Tuple<FilePath, ProgressIndex>>();
				// This only builds the computation; the provider is not read until
				// PackagesMapBinder binds it.
				FSharpAsync<IMultiMap<Guid, System.Tuple<FilePath, Module>>> packagesMapComputation = PackageCache.createPackageMapAsync(fileProvider, progress);
				return AsyncPrimitives.MakeAsync<IFileProvider>(
					new ArtificialModuleAugmentation.PackagesMapBinder(sourceType, logger, artificialModule, packagesMapComputation)
				);
			}
		}

		/// <summary>
		/// Receives the finished package map and chains two sequential passes over its keys. First
		/// comes the scan, then the addition body.
		/// </summary>
		[Serializable]
		internal sealed class PackagesMapContinuation : FSharpFunc<IMultiMap<Guid, System.Tuple<FilePath, Module>>, FSharpAsync<IFileProvider>> {
			public WorkspaceSourceType sourceType;
			public ILogger logger;
			public FSharpRef<Module> artificialModule;

			[DebuggerNonUserCode]
			internal PackagesMapContinuation(WorkspaceSourceType sourceType, ILogger logger, FSharpRef<Module> artificialModule) {
				this.sourceType = sourceType;
				this.logger = logger;
				this.artificialModule = artificialModule;
			}

			public override FSharpAsync<IFileProvider> Invoke(IMultiMap<Guid, System.Tuple<FilePath, Module>> packagesMap) {
				// Flags start false on every run. The scanner can only set them while the scan
				// pass runs, before the addition body starts.
				FSharpRef<bool> containsApplicationPackage = new FSharpRef<bool>(false);
				FSharpRef<bool> containsApplicationMagic = new FSharpRef<bool>(false);
				FSharpAsync<Unit> scan;
				// The map is read through its read-only view. Both passes iterate the same Keys
				// sequence, so each pass sees the same set of package ids.
				IEnumerable<Guid> packageIds = ((IReadOnlyMultiMap<Guid, System.Tuple<FilePath, Module>>)packagesMap).Keys;
				// For runs the scanner for one key at a time and waits for each async to finish
				// before the next. With keys A and B, the scan handles A, then B, and only then
				// does Bind move on.
				scan = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Guid>(
					packageIds, 
					new ArtificialModuleAugmentation.ApplicationPackageScanner(packagesMap, containsApplicationPackage, containsApplicationMagic)
				);
				// Wrapped in Delay so the addition body is not built until the scan completes. Its
				// closures are created after the flags have their final values.
				FSharpAsync<IFileProvider> body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<IFileProvider>(
					new ArtificialModuleAugmentation.AddAppJsonFileBody(sourceType, logger, artificialModule, packagesMap)
				);
				FSharpFunc<Unit, FSharpAsync<IFileProvider>> continuation = new ArtificialModuleAugmentation.DeferredPackageComputation(body);
				// Sequences the scan before the body: Bind runs scan to completion and then calls
				// the continuation with unit.
				return AsyncPrimitives.MakeAsync<IFileProvider>(
					new ArtificialModuleAugmentation.ScanThenContinue(scan, continuation)
				);
			}
		}

		/// <summary>
		/// Binds the package map computation to PackagesMapContinuation inside the caller's async
		/// context. Cancellation and errors from the map build therefore flow through the same
		/// activation.
		/// </summary>
		[Serializable]
		internal sealed class PackagesMapBinder : FSharpFunc<AsyncActivation<IFileProvider>, AsyncReturn> {
			public WorkspaceSourceType sourceType;
			public ILogger logger;
			public FSharpRef<Module> artificialModule;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<IMultiMap<Guid, System.Tuple<FilePath, Module>>> computation;

			[DebuggerNonUserCode]
			internal PackagesMapBinder(WorkspaceSourceType sourceType, ILogger logger, FSharpRef<Module> artificialModule, FSharpAsync<IMultiMap<Guid, System.Tuple<FilePath, Module>>> computation) {
				this.sourceType = sourceType;
				this.logger = logger;
				this.artificialModule = artificialModule;
				this.computation = computation;
			}

			public override AsyncReturn Invoke(AsyncActivation<IFileProvider> ctxt) {
				return AsyncPrimitives.Bind<IFileProvider, IMultiMap<Guid, System.Tuple<FilePath, Module>>>(
					ctxt, 
					computation, 
					new ArtificialModuleAugmentation.PackagesMapContinuation(sourceType, logger, artificialModule)
				);
			}
		}

		[Serializable]
		internal sealed partial class ApplicationPackageScanner : FSharpFunc<Guid, FSharpAsync<Unit>> {
			/// <summary>
			/// The scanner looks up entries for each key in this map; one Guid may map to several
			/// path and module pairs.
			/// </summary>
			public IMultiMap<Guid, System.Tuple<FilePath, Module>> packagesMap;
			/// <summary>
			/// Shared ref cells, written by the scan and visible to any closure holding the same
			/// cells.
			/// </summary>
			public FSharpRef<bool> containsApplicationPackage;
			public FSharpRef<bool> containsApplicationMagic;

			[DebuggerNonUserCode]
			internal ApplicationPackageScanner(IMultiMap<Guid, System.Tuple<FilePath, Module>> packagesMap, FSharpRef<bool> containsApplicationPackage, FSharpRef<bool> containsApplicationMagic) {
				this.packagesMap = packagesMap;
				this.containsApplicationPackage = containsApplicationPackage;
				this.containsApplicationMagic = containsApplicationMagic;
			}
		}

		/// <summary>
		/// Ignores its unit argument and returns an already-built async. This lets a prebuilt
		/// computation serve as the second half of a Bind.
		/// </summary>
		[Serializable]
		internal sealed class DeferredPackageComputation : FSharpFunc<Unit, FSharpAsync<IFileProvider>> {
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<IFileProvider> computation2;

			[DebuggerNonUserCode]
			internal DeferredPackageComputation(FSharpAsync<IFileProvider> computation2) {
				this.computation2 = computation2;
			}

			public override FSharpAsync<IFileProvider> Invoke(Unit unitVar0) {
				return computation2;
			}
		}

		/// <summary>
		/// Runs computation1 and, once it succeeds, continues with part2; if computation1 fails,
		/// part2 never runs.
		/// </summary>
		[Serializable]
		internal sealed class ScanThenContinue : FSharpFunc<AsyncActivation<IFileProvider>, AsyncReturn> {
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation1;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<IFileProvider>> part2;

			[DebuggerNonUserCode]
			internal ScanThenContinue(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<IFileProvider>> part2) {
				this.computation1 = computation1;
				this.part2 = part2;
			}

			public override AsyncReturn Invoke(AsyncActivation<IFileProvider> ctxt) {
				return AsyncPrimitives.Bind<IFileProvider, Unit>(ctxt, computation1, part2);
			}
		}

		/// <summary>
		/// Same deferral as DeferredPackageComputation, but for unit-valued asyncs that are chained
		/// inside a loop body.
		/// </summary>
		[Serializable]
		internal sealed class DeferredUnitComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation2;

			[DebuggerNonUserCode]
			internal DeferredUnitComputation(FSharpAsync<Unit> computation2) {
				this.computation2 = computation2;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
				return computation2;
			}
		}

		/// <summary>
		/// Unit-to-unit form of ScanThenContinue, sequencing two unit asyncs in one activation.
		/// </summary>
		[Serializable]
		internal sealed class UnitSequenceBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation1;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

			[DebuggerNonUserCode]
			internal UnitSequenceBinder(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
				this.computation1 = computation1;
				this.part2 = part2;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
				return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
			}
		}

		/// <summary>
		/// Marks the shared magic flag when the given module carries an application name. The
		/// module is captured when the closure is built, not read at run time.
		/// </summary>
		[Serializable]
		internal sealed class ApplicationMagicCheck : FSharpFunc<Unit, FSharpAsync<Unit>> {
			public FSharpRef<bool> containsApplicationMagic;
			public Module applicationModule;

			[DebuggerNonUserCode]
			internal ApplicationMagicCheck(FSharpRef<bool> containsApplicationMagic, Module applicationModule) {
				this.containsApplicationMagic = containsApplicationMagic;
				this.applicationModule = applicationModule;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar) {
				// The flag is only ever set to true here, never reset. One module with a non-null
				// applicationName makes it true for the rest of the run.
				if ((object)applicationModule.applicationName != null) {
					containsApplicationMagic.contents = true;
					return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
				}
				// Both branches finish with an empty async; only the side effect on the flag
				// differs.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}

		[Serializable]
		internal sealed partial class PackageAdditionLoop : FSharpFunc<Guid, FSharpAsync<Unit>> {
			public WorkspaceSourceType sourceType;
			/// <summary>
			/// Shared with AppJsonMemoryFileFactory through the same ref cell. This loop must
			/// finish before serialization reads contents.
			/// </summary>
			public FSharpRef<Module> artificialModule;
			public IMultiMap<Guid, System.Tuple<FilePath, Module>> packagesMap;

			[DebuggerNonUserCode]
			internal PackageAdditionLoop(WorkspaceSourceType sourceType, FSharpRef<Module> artificialModule, IMultiMap<Guid, System.Tuple<FilePath, Module>> packagesMap) {
				this.sourceType = sourceType;
				this.artificialModule = artificialModule;
				this.packagesMap = packagesMap;
			}
		}

		[Serializable]
		internal sealed class DeferredProviderComputation : FSharpFunc<Unit, FSharpAsync<IFileProvider>> {
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<IFileProvider> computation2;

			[DebuggerNonUserCode]
			internal DeferredProviderComputation(FSharpAsync<IFileProvider> computation2) {
				this.computation2 = computation2;
			}

			public override FSharpAsync<IFileProvider> Invoke(Unit unitVar0) {
				return computation2;
			}
		}

		[Serializable]
		internal sealed class AddScanThenContinue : FSharpFunc<AsyncActivation<IFileProvider>, AsyncReturn> {
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation1;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<IFileProvider>> part2;

			[DebuggerNonUserCode]
			internal AddScanThenContinue(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<IFileProvider>> part2) {
				this.computation1 = computation1;
				this.part2 = part2;
			}

			public override AsyncReturn Invoke(AsyncActivation<IFileProvider> ctxt) {
				return AsyncPrimitives.Bind<IFileProvider, Unit>(ctxt, computation1, part2);
			}
		}

		/// <summary>
		/// Runs after the scan: it walks every package id with PackageAdditionLoop, then builds the
		/// in-memory app.json.
		/// </summary>
		[Serializable]
		internal sealed class AddAppJsonFileBody : FSharpFunc<Unit, FSharpAsync<IFileProvider>> {
			public WorkspaceSourceType sourceType;
			public ILogger logger;
			public FSharpRef<Module> artificialModule;
			public IMultiMap<Guid, System.Tuple<FilePath, Module>> packagesMap;

			[DebuggerNonUserCode]
			internal AddAppJsonFileBody(WorkspaceSourceType sourceType, ILogger logger, FSharpRef<Module> artificialModule, IMultiMap<Guid, System.Tuple<FilePath, Module>> packagesMap) {
				this.sourceType = sourceType;
				this.logger = logger;
				this.artificialModule = artificialModule;
				this.packagesMap = packagesMap;
			}

			public override FSharpAsync<IFileProvider> Invoke(Unit unitVar) {
				FSharpAsync<Unit> additions;
				IEnumerable<Guid> packageIds = ((IReadOnlyMultiMap<Guid, System.Tuple<FilePath, Module>>)packagesMap).Keys;
				// Like the scan, this For is sequential. Additions to the module cell happen in
				// key order and complete before the file is created.
				additions = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Guid>(
					packageIds, 
					new ArtificialModuleAugmentation.PackageAdditionLoop(sourceType, artificialModule, packagesMap)
				);
				// Delayed so the cell is serialized only after all additions; serializing earlier
				// would capture a partial module.
				FSharpAsync<IFileProvider> fileCreation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<IFileProvider>(
					new ArtificialModuleAugmentation.AppJsonMemoryFileFactory(logger, artificialModule)
				);
				FSharpFunc<Unit, FSharpAsync<IFileProvider>> continuation = new ArtificialModuleAugmentation.DeferredProviderComputation(fileCreation);
				return AsyncPrimitives.MakeAsync<IFileProvider>(
					new ArtificialModuleAugmentation.AddScanThenContinue(additions, continuation)
				);
			}
		}

		/// <summary>
		/// Turns the final module in the ref cell into a single app.json file and exposes it
		/// through a file provider.
		/// </summary>
		[Serializable]
		internal sealed class AppJsonMemoryFileFactory : FSharpFunc<Unit, FSharpAsync<IFileProvider>> {
			public ILogger logger;
			public FSharpRef<Module> artificialModule;

			[DebuggerNonUserCode]
			internal AppJsonMemoryFileFactory(ILogger logger, FSharpRef<Module> artificialModule) {
				this.logger = logger;
				this.artificialModule = artificialModule;
			}

			public override FSharpAsync<IFileProvider> Invoke(Unit unitVar) {
				// A fresh in-memory directory per run, so repeated starts never accumulate files.
				MemoryDirectory directory = new MemoryDirectory("", DateTimeOffset.Now, PathComparison.Platform);
				// Serializes the cell's current contents once; the logged text is produced
				// separately by AppJsonLogWriter.
				byte[] content = AppJsonSerializer.toByteArray(artificialModule.contents);
				// The debug dump is passed as a callback, so the string serialization inside it
				// happens only when the logger invokes it.
				logger.LogWhenEnabled(
					LogEventLevel.Debug,
					new ArtificialModuleAugmentation.AppJsonLogWriter(artificialModule)
				);
				// This timestamp comes from a second DateTimeOffset.Now call and may differ
				// slightly from the directory's.
				MemoryFile appJsonFile = new MemoryFile("app.json", content, DateTimeOffset.Now);
				directory.Add(appJsonFile, true);
				IFileProvider memoryProvider = new MemoryFileProvider(directory, PathComparison.Platform);
				// PlacedUnder roots the memory provider beneath a workspace segment. The file is
				// reached as workspace/app.json rather than at the root.
				IFileProvider workspaceProvider = memoryProvider.PlacedUnder(FilePath.New(new string[] { "workspace" }));
				// Completes immediately with the provider; no further awaiting happens after the
				// file is built.
				return AsyncPrimitives.MakeAsync<IFileProvider>(
					new ArtificialModuleAugmentation.CompletedProviderAsync(workspaceProvider)
				);
			}
		}

		/// <summary>
		/// Writes a header line, indents, and writes the JSON text of the cell as it is when the
		/// callback runs.
		/// </summary>
		[Serializable]
		internal sealed class AppJsonLogWriter : FSharpFunc<ILogCommitter, Unit> {
			public FSharpRef<Module> artificialModule;

			[DebuggerNonUserCode]
			internal AppJsonLogWriter(FSharpRef<Module> artificialModule) {
				this.artificialModule = artificialModule;
			}

			public override Unit Invoke(ILogCommitter writer) {
				string appJson = AppJsonSerializer.toString(artificialModule.contents);
				Typex_ILogWriter.AppendLine((ILogWriter)writer,
					"Injected Prism-artificial app.json file:"
				);
				((ILogWriter)writer).Indent();
				((ILogWriter)writer).Write(new LogInstr[] { LogInstr.NewText(appJson) });
				// Returns null because F# represents the unit value as null.
				return null;
			}
		}

		/// <summary>
		/// Completes the activation at once with a precomputed provider, the same as returning a
		/// value from an async.
		/// </summary>
		[Serializable]
		internal sealed class CompletedProviderAsync : FSharpFunc<AsyncActivation<IFileProvider>, AsyncReturn> {
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public IFileProvider value;

			[DebuggerNonUserCode]
			internal CompletedProviderAsync(IFileProvider value) {
				this.value = value;
			}

			public override AsyncReturn Invoke(AsyncActivation<IFileProvider> ctxt) {
				return AsyncActivation<IFileProvider>.Success(ctxt, value);
			}
		}

		/// <summary>
		/// Entry closure for the overlay pipeline. Its own trace activity is opened per run and
		/// disposed through Using.
		/// </summary>
		[Serializable]
		internal sealed class AddAppJsonFileDelay : FSharpFunc<Unit, FSharpAsync<IFileProvider>> {
			public IFileProvider fileProvider;
			public WorkspaceSourceType sourceType;
			public ILogger logger;

			[DebuggerNonUserCode]
			internal AddAppJsonFileDelay(IFileProvider fileProvider, WorkspaceSourceType sourceType, ILogger logger) {
				this.fileProvider = fileProvider;
				this.sourceType = sourceType;
				this.logger = logger;
			}

			public override FSharpAsync<IFileProvider> Invoke(Unit unitVar) {
				Activity activity;
				ATrace tracer = ArtificialModuleAugmentation.trace;
				activity = tracer.Info("AddAppJsonFileWithDepencenciesAsync");
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, IFileProvider>(
					activity, 
					new ArtificialModuleAugmentation.AddAppJsonFileSpan(fileProvider, sourceType, logger)
				);
			}
		}

		/// <summary>
		/// Runs inside the overlay span. It starts the create pipeline, which opens a nested
		/// CreateAppJsonFileWithDepencenciesAsync span, and binds its result to the merger.
		/// </summary>
		[Serializable]
		internal sealed class AddAppJsonFileSpan : FSharpFunc<Activity, FSharpAsync<IFileProvider>> {
			public IFileProvider fileProvider;
			public WorkspaceSourceType sourceType;
			public ILogger logger;

			[DebuggerNonUserCode]
			internal AddAppJsonFileSpan(IFileProvider fileProvider, WorkspaceSourceType sourceType, ILogger logger) {
				this.fileProvider = fileProvider;
				this.sourceType = sourceType;
				this.logger = logger;
			}

			public override FSharpAsync<IFileProvider> Invoke(Activity span) {
				Typex_OTel.SetTag(span, "source.type", sourceType);
				// The same fileProvider is both scanned for packages and, later, the base of the
				// overlay.
				FSharpAsync<IFileProvider> appJsonCreation = ArtificialModuleAugmentation.CreateAppJsonFileWithDepencenciesAsync(
					fileProvider, 
					sourceType, 
					logger
				);
				return AsyncPrimitives.MakeAsync<IFileProvider>(
					new ArtificialModuleAugmentation.AugmentationMergeBinder(fileProvider, appJsonCreation)
				);
			}
		}

		/// <summary>
		/// Receives the generated workspace provider and combines it with the original provider.
		/// </summary>
		[Serializable]
		internal sealed class AugmentationMerger : FSharpFunc<IFileProvider, FSharpAsync<IFileProvider>> {
			public IFileProvider fileProvider;

			[DebuggerNonUserCode]
			internal AugmentationMerger(IFileProvider fileProvider) {
				this.fileProvider = fileProvider;
			}

			public override FSharpAsync<IFileProvider> Invoke(IFileProvider appJsonAugmentation) {
				// The original provider is not changed; OverlaidWith returns a combined provider
				// that becomes the pipeline's result.
				IFileProvider merged = fileProvider.OverlaidWith(appJsonAugmentation);
				return AsyncPrimitives.MakeAsync<IFileProvider>(
					new ArtificialModuleAugmentation.CompletedAugmentedProvider(merged)
				);
			}
		}

		/// <summary>
		/// Completes the activation immediately with the merged provider.
		/// </summary>
		[Serializable]
		internal sealed class CompletedAugmentedProvider : FSharpFunc<AsyncActivation<IFileProvider>, AsyncReturn> {
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public IFileProvider value;

			[DebuggerNonUserCode]
			internal CompletedAugmentedProvider(IFileProvider value) {
				this.value = value;
			}

			public override AsyncReturn Invoke(AsyncActivation<IFileProvider> ctxt) {
				return AsyncActivation<IFileProvider>.Success(ctxt, value);
			}
		}

		/// <summary>
		/// Binds the app.json creation to AugmentationMerger, so the overlay happens only after
		/// creation succeeds.
		/// </summary>
		[Serializable]
		internal sealed class AugmentationMergeBinder : FSharpFunc<AsyncActivation<IFileProvider>, AsyncReturn> {
			public IFileProvider fileProvider;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<IFileProvider> computation;

			[DebuggerNonUserCode]
			internal AugmentationMergeBinder(IFileProvider fileProvider, FSharpAsync<IFileProvider> computation) {
				this.fileProvider = fileProvider;
				this.computation = computation;
			}

			public override AsyncReturn Invoke(AsyncActivation<IFileProvider> ctxt) {
				return AsyncPrimitives.Bind<IFileProvider, IFileProvider>(
					ctxt, 
					computation, 
					new ArtificialModuleAugmentation.AugmentationMerger(fileProvider)
				);
			}
		}
	}
}
