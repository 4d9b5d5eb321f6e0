/*
 * Builds deferred F# async workflows that write a workspace's code graph as triple files, load
 * those triples into a TDB2 database through a Java loader, choose a port and build a
 * GraphServerConfiguration, and start the server process. Each public method wraps a closure
 * object in DefaultAsyncBuilder.Delay, so no work happens until the returned FSharpAsync is run,
 * and running it again repeats the work. The nested classes hold the captured arguments and chain
 * their steps with AsyncPrimitives.Bind and MakeAsync, ending in AsyncActivation.Success. The
 * outputs feed each other: the Triples graph data produced by createActivationDataAsync fits
 * createConfigurationAsync, and its configuration fits activateAsync. Status from the loader and
 * from the server process is turned into titled progress by ReportLoaderProgress and
 * ReportStarterProgress.
 */
namespace Vallavan.Graph.Server;

using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Graph.Rdf;
using Vallavan.Graph.TDB2;
using Vallavan.Net;
using System;
using System.Collections.Generic;

public static partial class GraphServerUtils {
    /// <summary>
    /// Forwards to the shared JSON options held by GraphServerAsync.GraphServerClosures, so every
    /// read returns whatever that member returns at that moment.
    /// </summary>
    internal static System.Text.Json.JsonSerializerOptions defaultJsonSerializerOptions {
        get { return GraphServerAsync.GraphServerClosures.JsonOptions; }
    }
    /// <summary>
    /// Candidate ports that CreateConfigurationComputation scans first, before it falls back to a
    /// random free port.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<ushort> primaryPortRange {
        get { return GraphServerAsync.GraphServerClosures.Ports; }
    }
    /// <summary>
    /// Because of Delay, the loader starts only when the returned workflow runs. The resulting
    /// configuration carries the given port and the service's "server" directory, and it is
    /// returned only after the load finishes. Loader status reaches progress through
    /// ReportLoaderProgress.
    /// </summary>
    public static Microsoft.FSharp.Control.FSharpAsync<GraphServerConfiguration> initializeTdb2WithTriplesAsync(CodeGraphServiceId serviceId, string triplesDirectoryPath, ushort portNumber, Microsoft.FSharp.Core.FSharpOption<JavaRuntimeSettings> javaRuntimeSettings, System.IProgress<ProgressInfo> progress, Serilog.ILogger logger) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<GraphServerConfiguration>(new GraphServerUtils.InitializeTdb2Computation(serviceId, triplesDirectoryPath, portNumber, javaRuntimeSettings, progress, logger));
    }
    /// <summary>
    /// The cancellation token is read from the async context when the workflow runs. The counter's
    /// node and edge counts are reset to zero and then filled during translation. The triple files
    /// go under the service's "triples" directory, and the returned activation data points at that
    /// directory.
    /// </summary>
    public static Microsoft.FSharp.Control.FSharpAsync<GraphServerServiceActivationData> createActivationDataAsync(CodeGraphServiceId serviceId, CodeGraphDetail detail, GraphServerServiceOptions options, CodeGraphCounter counter, System.IProgress<WorkspaceCodeGraphTranslatorProgress> progress, Serilog.ILogger logger) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<GraphServerServiceActivationData>(new GraphServerUtils.ActivationDataComputation(serviceId, detail, options, counter, progress, logger));
    }
    /// <summary>
    /// A port is chosen before anything else. AppFiles graph data is wrapped in a configuration
    /// with no loading. Triples graph data is loaded into TDB2 through
    /// initializeTdb2WithTriplesAsync, using the port already chosen.
    /// </summary>
    public static Microsoft.FSharp.Control.FSharpAsync<GraphServerConfiguration> createConfigurationAsync(CodeGraphServiceId serviceId, GraphServerServiceActivationGraphData activationGraphData, Microsoft.FSharp.Core.FSharpOption<JavaRuntimeSettings> loaderRuntimeSettings, System.IProgress<ProgressInfo> progress, Serilog.ILogger logger) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<GraphServerConfiguration>(new GraphServerUtils.CreateConfigurationComputation(serviceId, activationGraphData, loaderRuntimeSettings, progress, logger));
    }
    /// <summary>
    /// Returns a deferred workflow whose result is the ProcessToken of the started server process.
    /// The work is built by StartServerProcessComputation from the captured configuration, runtime
    /// settings, progress and logger.
    /// </summary>
    public static Microsoft.FSharp.Control.FSharpAsync<ProcessToken> activateAsync(GraphServerConfiguration serverConfiguration, Microsoft.FSharp.Core.FSharpOption<JavaRuntimeSettings> serverRuntimeSettings, System.IProgress<ProgressInfo> progress, Serilog.ILogger logger) {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ProcessToken>(new GraphServerUtils.StartServerProcessComputation(serverConfiguration, serverRuntimeSettings, progress, logger));
    }

    /// <summary>
    /// Turns one loader status into a title and reports it, passing loaderProgress through
    /// unchanged. For example, status Files with Index 3 and TotalOrZero 10 gives "Imported 3 of 10
    /// files into database". Any tag not listed here gets "Preparing code graph database".
    /// </summary>
    internal static void ReportLoaderProgress(IProgress<ProgressInfo> progress, TDB2LoaderStatus loaderStatus, ProgressIndex loaderProgress) {
        var title = "";
        switch (loaderStatus.Tag) {
            case TDB2LoaderStatus.Tags.StartIndexSPO:
                title = "Indexed Subject-Predicate-Object triples";
                break;
            case TDB2LoaderStatus.Tags.StartIndexPOS:
                title = "Indexed Predicate-Object-Subject triples";
                break;
            case TDB2LoaderStatus.Tags.StartIndexOSP:
                title = "Indexed Object-Subject-Predicate triples";
                break;
            case TDB2LoaderStatus.Tags.Done:
                title = "Code graph database is prepared";
                break;
            // Only this case reads data from the status itself. A file count of 42 gives
            // "Importing 42 files into database".
            case TDB2LoaderStatus.Tags.StartFiles: {
                var t = (TDB2LoaderStatus.StartFiles)loaderStatus;
                var fileCount = t._fileCount;
                title = "Importing " + fileCount.ToString() + " files into database";
                break;
            }
            // Both counts here come from loaderProgress, not from the status.
            case TDB2LoaderStatus.Tags.Files: {
                var importedCount = "Imported " + loaderProgress.Index.ToString() + " of " + loaderProgress.TotalOrZero.ToString();
                title = importedCount + " files into database";
                break;
            }
            case TDB2LoaderStatus.Tags.Indexing:
                title = "Indexing";
                break;
            default:
                title = "Preparing code graph database";
                break;
        }
        // Exactly one Report call is made per status, whichever branch set the title.
        progress.Report(new ProgressInfo(title, loaderProgress));
    }

    /// <summary>
    /// Unlike ReportLoaderProgress, this writes straight to the Title of an ObservableProgressInfo
    /// and leaves its ProgressIndex untouched. A line the starter process prints becomes the title
    /// word for word.
    /// </summary>
    internal static void ReportStarterProgress(ObservableProgressInfo progress, ProcessDataLine starterProgress) {
        var title = "";
        switch (starterProgress.Tag) {
            case ProcessDataLine.Tags.StandardOutput:
            // Both output streams share one branch. IsStandardOutput picks which case to cast to,
            // so a stderr line is shown the same way as a stdout line.
            case ProcessDataLine.Tags.StandardError: {
                var output = starterProgress.IsStandardOutput ? ((ProcessDataLine.StandardOutput)starterProgress).Item : ((ProcessDataLine.StandardError)starterProgress).Item;
                title = output;
                break;
            }
            case ProcessDataLine.Tags.Exit: {
                var t = (ProcessDataLine.Exit)starterProgress;
                // Invariant culture keeps the number's text the same on every locale. Exit code -1
                // gives "Code graph database server exited with exit code -1".
                title = "Code graph database server exited with exit code " + t.Item.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
                break;
            }
            default:
                title = "Starting code graph database server";
                break;
        }
        progress.Title = title;
    }

    /// <summary>
    /// An FSharpFunc that returns its ushort argument unchanged. The single shared Instance can be
    /// reused in place of new allocations.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UShortIdentityFunc : Microsoft.FSharp.Core.FSharpFunc<ushort, ushort> {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal UShortIdentityFunc() {
        }
        public override ushort Invoke(ushort x) {
            return x;
        }

        internal static readonly UShortIdentityFunc Instance = new GraphServerUtils.UShortIdentityFunc();
    }

    /// <summary>
    /// The deferred body of initializeTdb2WithTriplesAsync. Its fields hold the arguments as they
    /// were when that method was called.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InitializeTdb2Computation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<GraphServerConfiguration>> {
        public CodeGraphServiceId serviceId;
        public string triplesDirectoryPath;
        public ushort portNumber;
        public Microsoft.FSharp.Core.FSharpOption<JavaRuntimeSettings> javaRuntimeSettings;
        public System.IProgress<ProgressInfo> progress;
        public Serilog.ILogger logger;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal InitializeTdb2Computation(CodeGraphServiceId serviceId, string triplesDirectoryPath, ushort portNumber, Microsoft.FSharp.Core.FSharpOption<JavaRuntimeSettings> javaRuntimeSettings, System.IProgress<ProgressInfo> progress, Serilog.ILogger logger) {
            this.serviceId = serviceId;
            this.triplesDirectoryPath = triplesDirectoryPath;
            this.portNumber = portNumber;
            this.javaRuntimeSettings = javaRuntimeSettings;
            this.progress = progress;
            this.logger = logger;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<GraphServerConfiguration> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            // The service's data directory plus "server", for example "<service data>/server".
            var instance = System.IO.Path.Combine(GraphServerEnv.resolveServiceDataPath(this.serviceId), "server");
            var serverConfigArg = new GraphServerConfiguration(this.serviceId, this.triplesDirectoryPath, this.portNumber, instance, null);
            var triplesDirectoryPath = this.triplesDirectoryPath;
            var tdb2LoaderArg = PrismEnv.JavaExe;
            var tdb2LoaderArg_ = this.javaRuntimeSettings;
            var appJarPath = GraphServerEnv.graphServerPath;
            var appDataPath = serverConfigArg.appDataPath;
            // The loader gets the Java executable from PrismEnv, the optional runtime settings,
            // the server jar path and the configuration's app data path. Its (status, index)
            // reports are routed through a System.Progress, which captures the
            // SynchronizationContext current when this Invoke runs.
            var tdb2LoaderOptions = new TDB2Loader.Options(triplesDirectoryPath, tdb2LoaderArg, tdb2LoaderArg_, appJarPath, appDataPath, this.logger, new System.Progress<Tuple<TDB2LoaderStatus, ProgressIndex>>(new GraphServerUtils.LoaderStatusReporter(this.progress).Invoke));
            // This only builds the load workflow. Nothing is loaded until it is bound below.
            var loadAsyncWorkflow = TDB2Loader.loadAsync(tdb2LoaderOptions);
            // Runs the load and then returns the configuration built above. If the load throws,
            // the exception flows out of the workflow and no configuration is produced.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<GraphServerConfiguration>(new GraphServerUtils.LoadThenReturnConfiguration(serverConfigArg, loadAsyncWorkflow));
        }
    }

    /// <summary>
    /// Adapts the loader's (status, index) tuples into ReportLoaderProgress calls on the caller's
    /// progress.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LoaderStatusReporter {
        public System.IProgress<ProgressInfo> progress;
        public LoaderStatusReporter(System.IProgress<ProgressInfo> progress) {
            this.progress = progress;
        }
        internal void Invoke(Tuple<TDB2LoaderStatus, ProgressIndex> tupledArg) {
            GraphServerUtils.ReportLoaderProgress(this.progress, tupledArg.Item1, tupledArg.Item2);
        }
    }

    /// <summary>
    /// The continuation after the load. It ignores the unit result and yields the captured
    /// configuration.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnConfigurationComputation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<GraphServerConfiguration>> {
        public GraphServerConfiguration graphServerConfig;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReturnConfigurationComputation(GraphServerConfiguration graphServerConfig) {
            this.graphServerConfig = graphServerConfig;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<GraphServerConfiguration> Invoke(Microsoft.FSharp.Core.Unit _arg1) {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<GraphServerConfiguration>(new GraphServerUtils.ReturnConfigurationContinuation(this.graphServerConfig));
        }
    }

    /// <summary>
    /// Completes the workflow by handing the captured configuration to the activation's success
    /// continuation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnConfigurationContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<GraphServerConfiguration>, Microsoft.FSharp.Control.AsyncReturn> {
        public GraphServerConfiguration graphServerConfig;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReturnConfigurationContinuation(GraphServerConfiguration graphServerConfig) {
            this.graphServerConfig = graphServerConfig;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<GraphServerConfiguration> ctxt) {
            return Microsoft.FSharp.Control.AsyncActivation<GraphServerConfiguration>.Success(ctxt, this.graphServerConfig);
        }
    }

    /// <summary>
    /// The first step of the load workflow. It binds the loader computation, then
    /// ReturnConfigurationComputation, so the configuration is returned only after loading
    /// completes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LoadThenReturnConfiguration : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<GraphServerConfiguration>, Microsoft.FSharp.Control.AsyncReturn> {
        public GraphServerConfiguration graphServerConfig;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal LoadThenReturnConfiguration(GraphServerConfiguration graphServerConfig, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation) {
            this.graphServerConfig = graphServerConfig;
            this.computation = computation;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<GraphServerConfiguration> ctxt) {
            var graphServerConfig = this.graphServerConfig;
            var lambdaExprWorkflow = new GraphServerUtils.ReturnConfigurationComputation(graphServerConfig);
            var t = Microsoft.FSharp.Control.AsyncPrimitives.Bind<GraphServerConfiguration, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, lambdaExprWorkflow);
            return t;
        }
    }

    /// <summary>
    /// Runs once the workflow's cancellation token is known. It starts the triple translation and
    /// hands its result on to the later steps.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CreateActivationDataWithToken : Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<GraphServerServiceActivationData>> {
        public CodeGraphServiceId serviceId;
        public CodeGraphDetail detail;
        public GraphServerServiceOptions options;
        public CodeGraphCounter counter;
        public System.IProgress<WorkspaceCodeGraphTranslatorProgress> progress;
        public Serilog.ILogger logger;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CreateActivationDataWithToken(CodeGraphServiceId serviceId, CodeGraphDetail detail, GraphServerServiceOptions options, CodeGraphCounter counter, System.IProgress<WorkspaceCodeGraphTranslatorProgress> progress, Serilog.ILogger logger) {
            this.serviceId = serviceId;
            this.detail = detail;
            this.options = options;
            this.counter = counter;
            this.progress = progress;
            this.logger = logger;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<GraphServerServiceActivationData> Invoke(System.Threading.CancellationToken cancellationToken) {
            var triplePath = System.IO.Path.Combine(GraphServerEnv.resolveServiceDataPath(this.serviceId), "triples");
            // CreateDirectory does nothing if the directory already exists. Files already in it
            // are left in place.
            System.IO.Directory.CreateDirectory(triplePath);
            // Both counts are reset atomically with Interlocked.Exchange before translation, so
            // the counter reflects only this run, even if other threads touch the same fields.
            System.Threading.Interlocked.Exchange(ref this.counter.nodeCount, 0);
            System.Threading.Interlocked.Exchange(ref this.counter.edgeCount, 0);
            // Procedural detail turns on only the second of the three detailing flags. Any other
            // detail turns on all three.
            var details = this.detail.IsProcedural ? new GraphDetailingOptions(false, true, false) : new GraphDetailingOptions(true, true, true);
            // The counter is passed as Some so the translator fills it, and the workflow's token
            // lets cancellation reach the build. The value after 2U is 2 * ProcessorCount - 1, for
            // example 15 on 8 processors.
            var turtleOptions = new TurtleUtils.Options(details, this.options.BackingSymbols, triplePath, true, Microsoft.FSharp.Core.FSharpOption<CodeGraphCounter>.Some(this.counter), 2U, (uint)(2 * System.Environment.ProcessorCount - 1), false, Microsoft.FSharp.Core.FSharpOption<SuperEdgeMaterialization>.Some(SuperEdgeMaterialization.GraphAsserted), this.progress, cancellationToken, this.logger);
            var completeIndexBuildTask = TurtleUtils.buildFilesAsync(turtleOptions);
            // This is logged before the task is awaited, so it marks the start of the wait rather
            // than its end.
            this.logger.Debug("Waiting for translator to complete...");
            // AwaitTask turns a faulted or cancelled build task into an exception or cancellation
            // of this workflow.
            var computation = Microsoft.FSharp.Control.FSharpAsync.AwaitTask<WorkspaceCodeGraphIndex>(completeIndexBuildTask);
            // When the index is ready, BindCodeGraphIndexAsync passes it to
            // CreateActivationDataFromIndex together with the triple path created above.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<GraphServerServiceActivationData>(new GraphServerUtils.BindCodeGraphIndexAsync(this.detail, this.options, triplePath, computation));
        }
    }

    /// <summary>
    /// Binds the workflow's CancellationToken to CreateActivationDataWithToken, so the translator
    /// uses the token of whoever runs the workflow.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindActivationDataWithToken : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<GraphServerServiceActivationData>, Microsoft.FSharp.Control.AsyncReturn> {
        public CodeGraphServiceId serviceId;
        public CodeGraphDetail detail;
        public GraphServerServiceOptions options;
        public CodeGraphCounter counter;
        public System.IProgress<WorkspaceCodeGraphTranslatorProgress> progress;
        public Serilog.ILogger logger;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> computation;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindActivationDataWithToken(CodeGraphServiceId serviceId, CodeGraphDetail detail, GraphServerServiceOptions options, CodeGraphCounter counter, System.IProgress<WorkspaceCodeGraphTranslatorProgress> progress, Serilog.ILogger logger, Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> computation) {
            this.serviceId = serviceId;
            this.detail = detail;
            this.options = options;
            this.counter = counter;
            this.progress = progress;
            this.logger = logger;
            this.computation = computation;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<GraphServerServiceActivationData> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<GraphServerServiceActivationData, System.Threading.CancellationToken>(ctxt, this.computation, new GraphServerUtils.CreateActivationDataWithToken(this.serviceId, this.detail, this.options, this.counter, this.progress, this.logger));
        }
    }

    /// <summary>
    /// The entry closure of createActivationDataAsync. Its first step reads
    /// FSharpAsync.CancellationToken and then continues in BindActivationDataWithToken.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ActivationDataComputation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<GraphServerServiceActivationData>> {
        public CodeGraphServiceId serviceId;
        public CodeGraphDetail detail;
        public GraphServerServiceOptions options;
        public CodeGraphCounter counter;
        public System.IProgress<WorkspaceCodeGraphTranslatorProgress> progress;
        public Serilog.ILogger logger;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ActivationDataComputation(CodeGraphServiceId serviceId, CodeGraphDetail detail, GraphServerServiceOptions options, CodeGraphCounter counter, System.IProgress<WorkspaceCodeGraphTranslatorProgress> progress, Serilog.ILogger logger) {
            this.serviceId = serviceId;
            this.detail = detail;
            this.options = options;
            this.counter = counter;
            this.progress = progress;
            this.logger = logger;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<GraphServerServiceActivationData> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            // FSharpAsync.CancellationToken is itself a workflow, and it yields the token only
            // when bound at run time.
            var computation = Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<GraphServerServiceActivationData>(new GraphServerUtils.BindActivationDataWithToken(this.serviceId, this.detail, this.options, this.counter, this.progress, this.logger, computation));
        }
    }

    /// <summary>
    /// The last translation step. It packages the finished index, the options' runtimes and the
    /// triple directory into activation data.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CreateActivationDataFromIndex : Microsoft.FSharp.Core.FSharpFunc<WorkspaceCodeGraphIndex, Microsoft.FSharp.Control.FSharpAsync<GraphServerServiceActivationData>> {
        public CodeGraphDetail detail;
        public GraphServerServiceOptions options;
        public string triplePath;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CreateActivationDataFromIndex(CodeGraphDetail detail, GraphServerServiceOptions options, string triplePath) {
            this.detail = detail;
            this.options = options;
            this.triplePath = triplePath;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<GraphServerServiceActivationData> Invoke(WorkspaceCodeGraphIndex workspaceGraphIndex) {
            var loaderRuntime = this.options.BackingLoaderRuntime;
            var serverRuntime = this.options.BackingServerRuntime;
            // The file provider's root path is used if it has one. A None result is a null option
            // here, which falls back to BackingWorkspacePath.
            var providerPath = Typex_IFileProviderExtensions_2.TryGetRootPath(this.options.BackingFileProvider);
            var workspacePath = providerPath != null ? providerPath.Value : this.options.BackingWorkspacePath;
            // The workspace path's Name becomes the first field. The graph data is Triples at
            // triplePath, the case that CreateConfigurationComputation loads into TDB2.
            var activationOptions = new GraphServerServiceActivationData(workspacePath.Name, this.detail, workspaceGraphIndex, loaderRuntime, serverRuntime, GraphServerServiceActivationGraphData.NewTriples(this.triplePath));
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<GraphServerServiceActivationData>(new GraphServerUtils.ReturnActivationData(activationOptions));
        }
    }

    /// <summary>
    /// Awaits the translator's index and feeds it to CreateActivationDataFromIndex.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindCodeGraphIndexAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<GraphServerServiceActivationData>, Microsoft.FSharp.Control.AsyncReturn> {
        public CodeGraphDetail detail;
        public GraphServerServiceOptions options;
        public string triplePath;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<WorkspaceCodeGraphIndex> computation;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindCodeGraphIndexAsync(CodeGraphDetail detail, GraphServerServiceOptions options, string triplePath, Microsoft.FSharp.Control.FSharpAsync<WorkspaceCodeGraphIndex> computation) {
            this.detail = detail;
            this.options = options;
            this.triplePath = triplePath;
            this.computation = computation;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<GraphServerServiceActivationData> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<GraphServerServiceActivationData, WorkspaceCodeGraphIndex>(ctxt, this.computation, new GraphServerUtils.CreateActivationDataFromIndex(this.detail, this.options, this.triplePath));
        }
    }

    /// <summary>
    /// Completes the workflow with the prepared activation data.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnActivationData : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<GraphServerServiceActivationData>, Microsoft.FSharp.Control.AsyncReturn> {
        public GraphServerServiceActivationData activationOptions;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReturnActivationData(GraphServerServiceActivationData activationOptions) {
            this.activationOptions = activationOptions;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<GraphServerServiceActivationData> ctxt) {
            return Microsoft.FSharp.Control.AsyncActivation<GraphServerServiceActivationData>.Success(ctxt, this.activationOptions);
        }
    }

    /// <summary>
    /// The deferred body of createConfigurationAsync. Port selection and the branch on graph data
    /// both happen when the workflow runs, not when the method is called.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CreateConfigurationComputation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<GraphServerConfiguration>> {
        public CodeGraphServiceId serviceId;
        public GraphServerServiceActivationGraphData activationGraphData;
        public Microsoft.FSharp.Core.FSharpOption<JavaRuntimeSettings> loaderRuntimeSettings;
        public System.IProgress<ProgressInfo> progress;
        public Serilog.ILogger logger;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CreateConfigurationComputation(CodeGraphServiceId serviceId, GraphServerServiceActivationGraphData activationGraphData, Microsoft.FSharp.Core.FSharpOption<JavaRuntimeSettings> loaderRuntimeSettings, System.IProgress<ProgressInfo> progress, Serilog.ILogger logger) {
            this.serviceId = serviceId;
            this.activationGraphData = activationGraphData;
            this.loaderRuntimeSettings = loaderRuntimeSettings;
            this.progress = progress;
            this.logger = logger;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<GraphServerConfiguration> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            // The caller's progress is wrapped in an ObservableProgressInfo. Loader updates then
            // go through this wrapper and ProgressTitleUpdater instead of straight to the caller.
            var progress__ = new ObservableProgressInfo();
            progress__.Progress = this.progress;
            var progress_ = progress__;
            progress_.AssertIncomplete = true;
            ushort portNumber__;
            // The first try scans primaryPortRange with no Random given. If that finds nothing, a
            // random free port is tried. If neither works, the InvalidOperationException is raised
            // inside the running workflow.
            var freePortNumber_ = Network.tryFindFreePortInRange(GraphServerUtils.primaryPortRange, (Microsoft.FSharp.Core.FSharpOption<System.Random>)null);
            if (freePortNumber_ != null) {
                portNumber__ = freePortNumber_.Value;
            } else {
                var freePortNumber = Network.tryFindRandomFreePort(System.Random.Shared);
                if (freePortNumber != null) {
                    portNumber__ = freePortNumber.Value;
                } else {
                    throw new System.InvalidOperationException("No free port numbers found in range");
                }
            }
            var portNumber_ = portNumber__;
            var activationGraphData = this.activationGraphData;
            // AppFiles reuses an existing app directory and skips loading. Its optional triples
            // directory becomes null when it is None, and the port chosen above is still applied.
            if (activationGraphData is GraphServerServiceActivationGraphData.AppFiles appFiles) {
                var t_ = appFiles.tripleDirectoryPath;
                var triplesDirectoryPath = t_ == null ? null : t_.Value;
                var serverConfig = new GraphServerConfiguration(appFiles.serviceId, triplesDirectoryPath, portNumber_, appFiles.appDirectoryPath, null);
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<GraphServerConfiguration>(new GraphServerUtils.ReturnConfiguration(serverConfig));
            }
            // Any case other than AppFiles is cast to Triples, so a different case would throw
            // InvalidCastException here.
            var triplesDirectoryPath_ = ((GraphServerServiceActivationGraphData.Triples)activationGraphData).tripleDirectoryPath;
            // A System.Progress created during this Invoke forwards each loader report to
            // ProgressTitleUpdater, which updates the wrapper.
            var loaderProgress = new System.Progress<ProgressInfo>(new GraphServerUtils.ProgressTitleUpdater(progress_).Invoke);
            var t_1 = GraphServerUtils.initializeTdb2WithTriplesAsync(this.serviceId, triplesDirectoryPath_, portNumber_, this.loaderRuntimeSettings, loaderProgress, this.logger);
            return t_1;
        }
    }

    /// <summary>
    /// Copies each loader report into the observable wrapper: the title unchanged, and the index
    /// shifted by adding ProgressIndex(0, ValueSome 1).
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProgressTitleUpdater {
        public ObservableProgressInfo progress;
        public ProgressTitleUpdater(ObservableProgressInfo progress) {
            this.progress = progress;
        }
        internal void Invoke(ProgressInfo x) {
            this.progress.Title = x.Title;
            var x_ = this.progress;
            // The same offset is added to every report before it replaces the wrapper's
            // ProgressIndex.
            var x__1 = new ProgressIndex(0U, Microsoft.FSharp.Core.FSharpValueOption<uint>.NewValueSome(1U));
            x_.ProgressIndex = x.Progress.Add(x__1);
        }
    }

    /// <summary>
    /// Completes the workflow at once with the configuration built for the AppFiles case.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnConfiguration : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<GraphServerConfiguration>, Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public GraphServerConfiguration value;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReturnConfiguration(GraphServerConfiguration value) {
            this.value = value;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<GraphServerConfiguration> ctxt) {
            return Microsoft.FSharp.Control.AsyncActivation<GraphServerConfiguration>.Success(ctxt, this.value);
        }
    }

    [global::System.Serializable]
    internal sealed partial class StartServerProcessComputation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<ProcessToken>> {
        /// <summary>
        /// These fields hold activateAsync's arguments, captured when that method is called and
        /// used when the workflow runs.
        /// </summary>
        public GraphServerConfiguration serverConfiguration;
        public Microsoft.FSharp.Core.FSharpOption<JavaRuntimeSettings> serverRuntimeSettings;
        public System.IProgress<ProgressInfo> progress;
        public Serilog.ILogger logger;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal StartServerProcessComputation(GraphServerConfiguration serverConfiguration, Microsoft.FSharp.Core.FSharpOption<JavaRuntimeSettings> serverRuntimeSettings, System.IProgress<ProgressInfo> progress, Serilog.ILogger logger) {
            this.serverConfiguration = serverConfiguration;
            this.serverRuntimeSettings = serverRuntimeSettings;
            this.progress = progress;
            this.logger = logger;
        }
    }

    /// <summary>
    /// Runs after the server process has started. It sets the progress index to its Completed value
    /// and returns the token unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompleteProgressAfterStart : Microsoft.FSharp.Core.FSharpFunc<ProcessToken, Microsoft.FSharp.Control.FSharpAsync<ProcessToken>> {
        public ObservableProgressInfo progress;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CompleteProgressAfterStart(ObservableProgressInfo progress) {
            this.progress = progress;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<ProcessToken> Invoke(ProcessToken graphServerProcessToken) {
            var progressInfo = this.progress;
            var progressIndex = this.progress.ProgressIndex;
            progressInfo.ProgressIndex = progressIndex.Completed;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<ProcessToken>(new GraphServerUtils.ReturnProcessToken(graphServerProcessToken));
        }
    }

    /// <summary>
    /// Runs the start computation first and only then CompleteProgressAfterStart. If starting
    /// fails, the progress is never marked complete.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindProcessTokenCompletion : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<ProcessToken>, Microsoft.FSharp.Control.AsyncReturn> {
        public ObservableProgressInfo progress;
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<ProcessToken> computation;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal BindProcessTokenCompletion(ObservableProgressInfo progress, Microsoft.FSharp.Control.FSharpAsync<ProcessToken> computation) {
            this.progress = progress;
            this.computation = computation;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<ProcessToken> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<ProcessToken, ProcessToken>(ctxt, this.computation, new GraphServerUtils.CompleteProgressAfterStart(this.progress));
        }
    }

    /// <summary>
    /// Completes the workflow with the started server's ProcessToken.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnProcessToken : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<ProcessToken>, Microsoft.FSharp.Control.AsyncReturn> {
        public ProcessToken graphServerProcessToken;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ReturnProcessToken(ProcessToken graphServerProcessToken) {
            this.graphServerProcessToken = graphServerProcessToken;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<ProcessToken> ctxt) {
            return Microsoft.FSharp.Control.AsyncActivation<ProcessToken>.Success(ctxt, this.graphServerProcessToken);
        }
    }
}
