/*
 * Runs the package cache as a message-driven agent whose changing state is a set of immutable maps
 * keyed by package folder name. Calls that change the cache are posted through PostAndAsyncReply
 * with the ambient post token and handled one at a time by OnMessageAsync. These include
 * get-or-add, acquire and wipe. Start, stop, rescan and release run as async bodies built from the
 * closure classes. Read-only members such as Packages, TryGetPackage and the pin lookups post no
 * message and read whichever map the agent last stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PackageCacheAsync;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// The agent that owns the package cache: it adopts the packages already extracted, adds new
/// ones (each through its own module agent), pins packages in use and wipes packages on request.
/// Messages are handled one at a time, so its maps need no lock.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed partial class PackageCacheAgent : ChannelAgent<PackageCacheAgentMessage>, IPackageCacheAgent, IAgentProtocol<PackageCacheAgentMessage>
{
    /// <summary>
    /// Hides the base class's static of the same name and is assigned in the static constructor.
    /// </summary>
    internal static new Trace<PackageCacheAgent> trace;

    /// <summary>Reaches 3 once the statics are set; the agent's steps fail fast below that.</summary>
    internal static new int instanceCount;

    /// <summary>
    /// The trace is assigned before the volatile write of the count, so code that reads the count
    /// with a volatile read and sees it set also sees the trace.
    /// </summary>
    static PackageCacheAgent()
    {
        trace = new Trace<PackageCacheAgent>(PrismActivitySources.activitySource);
        Volatile.Write(ref instanceCount, 3);
    }

    internal readonly PackageCacheAgentOptions options;
    internal readonly string agentDescriptor;
    internal readonly FSharpRef<PackageCacheAgent> self;
    internal readonly EventAgent<PackageCacheAgentEvent> onEvent;
    internal PackageCacheAgentState state = PackageCacheAgentState.Initial;

    /// <summary>Keyed by the package folder's name (the last segment of its path).</summary>
    internal ImmutableDictionary<FilePath, IPackageCacheModuleAgent> packageAgentsByFilePath = ImmutableDictionary<FilePath, IPackageCacheModuleAgent>.Empty;
    /// <summary>
    /// Pins per package, under the same folder-name key as the agent map; a package with no entry
    /// counts as zero pins in TryGetPinCount.
    /// </summary>
    internal ImmutableDictionary<FilePath, int> pinCounts = ImmutableDictionary<FilePath, int>.Empty;
    /// <summary>
    /// Holder names per package are kept in a list, so one holder name may appear more than once.
    /// </summary>
    internal ImmutableDictionary<FilePath, FSharpList<string>> pinHolders = ImmutableDictionary<FilePath, FSharpList<string>>.Empty;
    internal ImmutableDictionary<FilePath, IDisposable> pinHandles = ImmutableDictionary<FilePath, IDisposable>.Empty;

    /// <summary>
    /// Only builds the agent and its event agent; nothing is scanned until the agent is started.
    /// </summary>
    public PackageCacheAgent(PackageCacheAgentOptions options) : base(options.logger, null)
    {
        this.options = options;
        // descriptor comes from the base agent, so the event agent is named with this descriptor
        // plus ".OnEvent".
        agentDescriptor = descriptor;
        self = new FSharpRef<PackageCacheAgent>(this);
        onEvent = new EventAgent<PackageCacheAgentEvent>(new EventAgentOptions(agentDescriptor + ".OnEvent", options.logger));
    }

    /// <summary>Makes an agent and starts it (it scans the cache before the async completes).</summary>
    public static FSharpAsync<IPackageCacheAgent> StartNewAsync(PackageCacheAgentOptions options) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.StartNewAgentAsync(options));

    internal FSharpAsync<Unit> startAsync(Reply<Unit> reply) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.HandleMessageStart { @this = this, reply = reply });

    internal FSharpAsync<Unit> rescanAsync(Reply<Unit> reply) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.HandleRescanMessage { @this = this, reply = reply });

    /// <summary>Makes a module agent for every committed package folder not yet known; gives how many.</summary>
    internal FSharpAsync<int> adoptScanResultsAsync() =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.ScanPackageCache { @this = this });

    /// <summary>Drops the module agents whose package folder is gone; gives how many.</summary>
    internal FSharpAsync<int> dropVanishedPackagesAsync() =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.PruneMissingAgents { @this = this });

    /// <summary>
    /// Hands the holder and the list to RemoveFirstMatch, starting it from an empty list.
    /// </summary>
    internal FSharpList<string> removeFirstHolder(string holder, FSharpList<string> holders) =>
        App.PackageCacheMessages.PackageCacheMessageOps.RemoveFirstMatch(holder, FSharpList<string>.Empty, holders);

    /// <summary>Releases one pin taken through a handle; a failure is logged, not raised.</summary>
    internal FSharpAsync<Unit> PostReleaseAsync(FilePath localPath, FSharpOption<string> holder) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.ReleasePackageBody { @this = this, localPath = localPath, holder = holder });

    /// <summary>
    /// Every posted message goes through this one body, and handling them one at a time is what
    /// lets the maps be replaced without locks.
    /// </summary>
    FSharpAsync<Unit> IAgentProtocol<PackageCacheAgentMessage>.OnMessageAsync(PackageCacheAgentMessage msg) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.HandleMessageFunc { @this = this, msg = msg });

    /// <summary>Any error while handling a message fails the agent.</summary>
    FSharpAsync<ErrorDirective> IAgentProtocol<PackageCacheAgentMessage>.OnErrorAsync(PackageCacheAgentMessage msg, Exception error) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(PackageCacheAgentClosures.FailDirectiveAsync.Instance);

    /// <summary>
    /// Startup and shutdown add no work of their own.
    /// </summary>
    FSharpAsync<Unit> IAgentProtocol<PackageCacheAgentMessage>.OnStartupAsync() => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

    FSharpAsync<Unit> IAgentProtocol<PackageCacheAgentMessage>.OnShutdownAsync() => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

    /// <summary>
    /// Disposing the agent disposes the event agent it owns.
    /// </summary>
    ValueTask IAgentProtocol<PackageCacheAgentMessage>.OnDisposeAsync() => onEvent.DisposeAsync();

    IFileProvider IPackageCacheAgent.FileProvider => options.fileSystem;

    IEventAgent<PackageCacheAgentEvent> IPackageCacheAgent.OnEvent => onEvent;

    /// <summary>
    /// Copies the current map's values into an F# list; their order follows the immutable
    /// dictionary's enumeration, not the order they were added.
    /// </summary>
    FSharpList<IPackageCacheModuleAgent> IPackageCacheAgent.Packages => ListModule.OfSeq(packageAgentsByFilePath.Values);

    /// <summary>
    /// Checks every known agent with Typex_Module.MatchesRef, so it may return several agents or an
    /// empty list.
    /// </summary>
    FSharpList<IPackageCacheModuleAgent> IPackageCacheAgent.TryFindPackages(ModuleRef moduleRef) =>
        ListModule.OfSeq(packageAgentsByFilePath.Values.Where(agent => Typex_Module.MatchesRef(agent.Module, moduleRef)));

    /// <summary>
    /// Looks up only the last segment of the path, so /a/pkg and /b/pkg find the same entry; a miss
    /// gives null, which F# reads as None.
    /// </summary>
    FSharpOption<IPackageCacheModuleAgent> IPackageCacheAgent.TryGetPackage(FilePath path) =>
        packageAgentsByFilePath.TryGetValue(path.LastNameAsPath, out var agent) ? FSharpOption<IPackageCacheModuleAgent>.Some(agent) : null;

    FSharpAsync<Unit> IPackageCacheAgent.StartAsync() =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.StartAgentAsync { @this = this });

    FSharpAsync<Unit> IPackageCacheAgent.StopAsync() =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.StopAgentAsync { @this = this });

    FSharpAsync<Unit> IPackageCacheAgent.RescanAsync() =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAgentClosures.RescanAsyncBody { @this = this });

    /// <summary>
    /// The mapper builds the message around the reply channel, and the returned async completes
    /// when the agent answers on it.
    /// </summary>
    FSharpAsync<IPackageCacheModuleAgent> IPackageCacheAgent.GetOrAddAsync(IFileAccessor package, FSharpOption<Module> moduleDefinition, FSharpOption<PackageSignature> signature) =>
        PostAndAsyncReply(new PackageCacheAgentClosures.GetOrAddMessageMapper(package, moduleDefinition, signature), AgentCancellation.AmbientPostToken);

    FSharpAsync<FSharpOption<IPackageCachePackageHandle>> IPackageCacheAgent.TryAcquirePackageAsync(FilePath path) =>
        PostAndAsyncReply(new PackageCacheAgentClosures.AcquirePackageMessageMapper(path), AgentCancellation.AmbientPostToken);

    FSharpAsync<FSharpOption<IPackageCachePackageHandle>> IPackageCacheAgent.TryAcquirePackageAsync(FilePath path, string holder) =>
        PostAndAsyncReply(new PackageCacheAgentClosures.AcquirePackageWithHolderMapper(path, holder), AgentCancellation.AmbientPostToken);

    int IPackageCacheAgent.TryGetPinCount(FilePath path) =>
        pinCounts.TryGetValue(path.LastNameAsPath, out int count) ? count : 0;

    FSharpList<string> IPackageCacheAgent.TryGetPinHolders(FilePath path) =>
        pinHolders.TryGetValue(path.LastNameAsPath, out var holders) ? holders : FSharpList<string>.Empty;

    /// <summary>How many pins other processes hold, per known package that has any.</summary>
    IReadOnlyDictionary<string, int> IPackageCacheAgent.SnapshotForeignPinCounts()
    {
        // Ordinal, case-insensitive keys: two package names that differ only in case share one
        // entry, the later one overwriting.
        var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        // Walks the agent map, not the pin maps, so only packages this process knows about are
        // checked.
        foreach (FilePath key in packageAgentsByFilePath.Keys)
        {
            int count;
            try
            {
                // Looks up the other processes' pin owners by folder name and counts them.
                count = PackageCacheLocks.enumerateForeignPinOwners(options.fileSystem, key.Name).Count();
            }
            catch (Exception)
            {
                // A failed lookup counts as no pins, so one unreadable package doesn't fail the
                // whole snapshot.
                count = 0;
            }
            // Packages with no foreign pins are left out, so an empty result means none were
            // found.
            if (count > 0)
            {
                counts[key.Name] = count;
            }
        }
        return counts;
    }

    FSharpAsync<Unit> IPackageCacheAgent.WipeCleanPackageAsync(FilePath path) =>
        PostAndAsyncReply(new PackageCacheAgentClosures.WipeCleanPackageMapper(path), AgentCancellation.AmbientPostToken);

    /// <summary>
    /// Wiping the whole cache takes no arguments, so one shared mapper instance serves every call.
    /// </summary>
    FSharpAsync<Unit> IPackageCacheAgent.WipeCleanAsync() =>
        PostAndAsyncReply(PackageCacheAgentClosures.ToWipeCleanMessage.Instance, AgentCancellation.AmbientPostToken);
}
