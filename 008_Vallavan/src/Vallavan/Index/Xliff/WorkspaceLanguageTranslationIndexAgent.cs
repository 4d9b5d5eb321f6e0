/*
 * Keeps one translation index agent for each ObjectLanguageTranslationKey and answers lookups
 * about them for the workspace's symbols. Keys are built from an object id and a language mapping,
 * plus the object's extensions when asked. Creation looks up or builds the missing index agents,
 * stores them, and raises the created event. The agent loop handles Create, Destroy and DestroyAll
 * messages. Two collections share the state: a mutable dictionary that serves as the lock and is
 * changed only under it, and an immutable snapshot that readers use without locking and that
 * writers replace in a single swap.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Index.Xliff;

[Serializable, Resource(ResourceOptions.Shared), Sealed]
public sealed partial class WorkspaceLanguageTranslationIndexAgent
    : ChannelAgent<WorkspaceLanguageTranslationIndexAgentMessage>,
      IAgentProtocol<WorkspaceLanguageTranslationIndexAgentMessage>
{
    /// <summary>
    /// Source of module ids, object references, names and extensions for key building, and the
    /// symbol index passed to every LanguageTranslation call.
    /// </summary>
    internal WorkspaceSymbolIndex symbols;

    internal static Trace<WorkspaceLanguageTranslationIndexAgent> trace;

    /// <summary>
    /// Passed through to each LanguageTranslation call.
    /// </summary>
    internal Serilog.ILogger logger;

    internal ImmutableHashSet<LanguageToLanguage> languageMappings;

    internal FSharpEvent<ImmutableArray<ObjectLanguageTranslationKey>> objectTranslationIndexCreated;

    internal FSharpEvent<ImmutableArray<ObjectLanguageTranslationKey>> objectTranslationIndexDestroyed;

    /// Mutable state
    internal ImmutableDictionary<ObjectLanguageTranslationKey, ObjectLanguageTranslationIndexAgent>
        objectsAgentsSnapshot;

    /// Mutable state
    internal Dictionary<ObjectLanguageTranslationKey, ObjectLanguageTranslationIndexAgent> objectAgentsUnsafe;

    internal static int instanceCount;

    /// <summary>
    /// Initialization flag; members that check it fail through FailInit while it is below 1.
    /// </summary>
    internal int initState;

    public WorkspaceSymbolIndex Symbols
    {
        get
        {
            // Volatile.Read means a thread sees the flag's latest write before it reads the fields
            // set up with it; every public member repeats this check.
            if (Volatile.Read(ref initState) < 1)
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            return symbols;
        }
    }

    public ImmutableDictionary<ObjectLanguageTranslationKey, ObjectLanguageTranslationIndexAgent> ObjectAgents
    {
        get
        {
            if (Volatile.Read(ref initState) < 1)
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            // The snapshot is replaced as a whole and never edited, so a caller keeps a consistent
            // view that later creations or removals do not change.
            return objectsAgentsSnapshot;
        }
    }

    public ImmutableHashSet<LanguageToLanguage> LanguageMappings
    {
        get
        {
            if (Volatile.Read(ref initState) < 1)
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            return languageMappings;
        }
    }

    public ImmutableHashSet<LanguageToLanguage> GetTranslationLanguageMappingsApplicableTo(
        QualifiedObjectReference targetObjectRef
    )
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        // Computed anew on each call from the symbols; nothing is cached on this agent.
        return LanguageTranslation.getObjectTranslationLanguageMappings(symbols, targetObjectRef, logger);
    }

    public ImmutableArray<Tuple<ContextualizedXliffFile, TranslationFileMatch>> MatchTranslationFilesToModule(
        Guid targetModuleId
    )
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        return LanguageTranslation.matchTranslationFilesToModule(symbols, targetModuleId, logger);
    }

    public ImmutableArray<ContextualizedXliffFile> TranslationFilesApplicableToModule(Guid targetModuleId)
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        return LanguageTranslation.translationFilesApplicableToModule(symbols, targetModuleId, logger);
    }

    public ImmutableArray<ObjectLanguageTranslationKey> CreateObjectKeys(
        int @object,
        LanguageToLanguage languageMapping,
        bool isExtended
    )
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        // Example: object 5 with extensions 8 and 9 and isExtended true gives the objects [5, 8,
        // 9] and three keys; with isExtended false only [5] and one key. The object itself always
        // comes first, so the result is never empty.
        var builder = new ListCollector<int>();
        builder.Add(@object);
        if (isExtended)
            builder.AddMany(symbols.FindObjectExtensions(@object));
        var objects = builder.Close();
        return ImmutableArray.CreateRange(
            SeqModule.Map(
                FuncConvert.FromFunc<int, ObjectLanguageTranslationKey>(
                    o => new ObjectLanguageTranslationKey(languageMapping.Source, languageMapping.Target, symbols.ModuleId(o), symbols.ObjectReference(o).Type, symbols.Name(o))
                ),
                objects
            )
        );
    }

    public bool HasObjectTranslationsReady(int @object, LanguageToLanguage languageMapping, bool isExtended)
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        var keys = this.CreateObjectKeys(@object, languageMapping, isExtended);
        // True only if every key has an agent that is ready; a key with no agent counts as not
        // ready.
        return Block.forall(
            FuncConvert.FromFunc<ObjectLanguageTranslationKey, bool>(key => this.HasObjectTranslationsReady(key)),
            keys
        );
    }

    public bool HasObjectTranslationsReady(ObjectLanguageTranslationKey key)
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        // Reads the snapshot, so an agent created by CreateAsync shows here only after the
        // snapshot swap.
        var value = this.TryFind(key);
        if (value == null)
            return false;
        return value.Value.IsReady;
    }

    public FSharpOption<ObjectLanguageTranslationIndexAgent> TryFind(ObjectLanguageTranslationKey key)
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        // A lock-free read of the current snapshot.
        if (this.objectsAgentsSnapshot.TryGetValue(key, out var result))
            return FSharpOption<ObjectLanguageTranslationIndexAgent>.Some(result);
        return default(FSharpOption<ObjectLanguageTranslationIndexAgent>);
    }

    public ImmutableArray<ObjectLanguageTranslationIndexAgent> TryFind(
        int @object,
        LanguageToLanguage languageMapping,
        bool isExtended
    )
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        var keys = this.CreateObjectKeys(@object, languageMapping, isExtended);
        // Keys without an agent are dropped, so the result can be shorter than the key list; its
        // order follows the keys.
        return Block.choose(
            FuncConvert.FromFunc<ObjectLanguageTranslationKey, FSharpOption<ObjectLanguageTranslationIndexAgent>>(
                key => this.TryFind(key)
            ),
            keys
        );
    }

    public FSharpAsync<Unit> CreateAsync(int @object, LanguageToLanguage languageMapping, bool isExtended) =>
        this.CreateAsync(this.CreateObjectKeys(@object, languageMapping, isExtended));

    public FSharpAsync<Unit> CreateAsync(ImmutableArray<ObjectLanguageTranslationKey> keys)
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        Func<Task> create = async () =>
        {
            var builder = new ListCollector<ObjectLanguageTranslationKey>();
            foreach (var key in keys)
            {
                // This check runs without the lock, so it can miss an agent added concurrently;
                // the TryAdd below catches that case.
                if (this.objectAgentsUnsafe.TryGetValue(key, out _))
                    continue;
                builder.Add(key);
            }

            var newKeys = builder.Close();
            if (newKeys.IsEmpty)
                return;
            var results = ImmutableArray.CreateBuilder<KeyValuePair<
                ObjectLanguageTranslationKey,
                ObjectLanguageTranslationIndexAgent
            >>(newKeys.Length);

            // Indexes are created one after another, each awaited in turn, with no lock held while
            // they are built.
            foreach (var key in newKeys)
            {
                var result = await LanguageTranslation.createSymbolTranslationIndex(
                    key,
                    this.symbols,
                    this.logger
                );
                // A key whose object has no translation node is left out and is neither stored
                // nor announced.
                if (result is null)
                    continue;
                results.Add(new KeyValuePair<ObjectLanguageTranslationKey, ObjectLanguageTranslationIndexAgent>(
                    key,
                    result.Value
                ));
            }

            // When nothing was created, the snapshot is not swapped and no event is raised.
            if (results.Count < 1)
                return;

            // The dictionary and the snapshot are updated together, one key at a time, under the
            // dictionary's lock, so they hold the same keys after this step.
            lock (objectAgentsUnsafe)
            {
                // Changes go into a builder made from the current snapshot, so readers see either
                // the old snapshot or the new complete one.
                var mutableSnapshot = objectsAgentsSnapshot.ToBuilder();
                var mutableAgents = objectAgentsUnsafe;
                foreach (var pair in results)
                {
                    // TryAdd fails when the key was added after the unlocked check above, or
                    // appears twice in this batch; the agent already stored for that key stays,
                    // and the snapshot is left as is.
                    if (mutableAgents.TryAdd(pair.Key, pair.Value) == false)
                        continue;
                    mutableSnapshot.Add(pair.Key, pair.Value);
                }

                Interlocked.Exchange(ref objectsAgentsSnapshot, mutableSnapshot.ToImmutable());
            }
            // Raised after the lock is released and the snapshot swapped, so handlers that call
            // TryFind see the new agents.
            objectTranslationIndexCreated.Trigger(results.Select(static key => key.Key).ToImmutableArray());
        };
        // Delay runs create afresh each time the returned async is started; until then nothing is
        // checked or built.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => FSharpAsync.AwaitTask(create()))
        );
    }

    public event FSharpHandler<ImmutableArray<ObjectLanguageTranslationKey>> ObjectTranslationIndexCreated
    {
        add
        {
            if (Volatile.Read(ref initState) < 1)
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            // Handlers are attached to the F# event, whose Trigger calls them on the thread that
            // raises it.
            this.objectTranslationIndexCreated.Publish.AddHandler(value);
        }
        remove
        {
            if (Volatile.Read(ref initState) < 1)
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            this.objectTranslationIndexCreated.Publish.RemoveHandler(value);
        }
    }

    public event FSharpHandler<ImmutableArray<ObjectLanguageTranslationKey>> ObjectTranslationIndexDestroyed
    {
        add
        {
            if (Volatile.Read(ref initState) < 1)
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            this.objectTranslationIndexDestroyed.Publish.AddHandler(value);
        }
        remove
        {
            if (Volatile.Read(ref initState) < 1)
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            this.objectTranslationIndexDestroyed.Publish.RemoveHandler(value);
        }
    }

    /// <summary>
    /// Entry point for messages from the agent loop; each message is turned into an async that does
    /// the work when started.
    /// </summary>
    FSharpAsync<Unit> IAgentProtocol<WorkspaceLanguageTranslationIndexAgentMessage>.OnMessageAsync(
        WorkspaceLanguageTranslationIndexAgentMessage msg
    )
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        Func<Task> handle = async () =>
        {
            if (msg.IsCreate)
            {
                var instance = (WorkspaceLanguageTranslationIndexAgentMessage.Create)msg;
                // The whole creation is awaited before the sender is acknowledged through Item2;
                // if creation throws, the exception leaves this handler and Ok is not reached.
                await FSharpAsync.StartAsTask(
                    this.CreateAsync(instance.Item1),
                    null,
                    null
                );
                instance.Item2.Ok(null);
            }
            else
            {
                // Any message other than Create or Destroy falls here and takes every key from the
                // dictionary.
                lock (this.objectAgentsUnsafe)
                {
                    // Destroy names its keys; DestroyAll takes every key.
                    var keys = msg is WorkspaceLanguageTranslationIndexAgentMessage.Destroy instance
                        ? instance.Item
                        : ImmutableArray.CreateRange(this.objectAgentsUnsafe.Keys);
                    var mutableSnapshot = objectsAgentsSnapshot.ToBuilder();
                    foreach (var key in keys)
                    {
                        // Keys not in the snapshot, whether unknown or listed twice, are skipped.
                        if (mutableSnapshot.TryGetValue(key, out var value) == false)
                            continue;
                        bool removed = mutableSnapshot.Remove(key);
                        Debug.Assert(removed);
                        this.objectAgentsUnsafe.Remove(key);
                        // The stop is started but not awaited, so the lock is released, and the
                        // handler finishes, while agents may still be stopping.
                        _ = value.StopAsync();
                    }

                    // One swap publishes all removals of this message at once.
                    Interlocked.Exchange(ref objectsAgentsSnapshot, mutableSnapshot.ToImmutable());
                }
            }
        };
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => FSharpAsync.AwaitTask(handle()))
        );
    }

    FSharpAsync<ErrorDirective> IAgentProtocol<WorkspaceLanguageTranslationIndexAgentMessage>.OnErrorAsync(
        WorkspaceLanguageTranslationIndexAgentMessage msg,
        Exception ex
    )
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        // Every failed message gets Continue, whatever the message or exception, and nothing is
        // logged here.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            FuncConvert.FromFunc<Unit, FSharpAsync<ErrorDirective>>(
                _ => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ErrorDirective.Continue)
            )
        );
    }

    FSharpAsync<Unit> IAgentProtocol<WorkspaceLanguageTranslationIndexAgentMessage>.OnShutdownAsync()
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        // No work on shutdown; the async completes at once.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero())
        );
    }

    ValueTask IAgentProtocol<WorkspaceLanguageTranslationIndexAgentMessage>.OnDisposeAsync()
    {
        if (Volatile.Read(ref initState) < 1)
            LanguagePrimitives.IntrinsicFunctions.FailInit();
        // Disposal is passed to this instance's own DisposeAsync.
        return this.DisposeAsync();
    }

    /// <summary>
    /// Does not check initState and reads the dictionary without the lock; it returns once every
    /// removal has been scheduled, before any is done.
    /// </summary>
    internal void destroyKeysUnsafe(ImmutableArray<ObjectLanguageTranslationKey> keys)
    {
        // Scheduled removals run concurrently on the thread pool. The shared counter starts at the
        // number of keys that have an agent, and each removal counts it down once, atomically.
        var elementsTriggered = new System.Runtime.CompilerServices.StrongBox<int>(keys.Count(this.objectAgentsUnsafe.ContainsKey));
        // Example: keys [a, b, c] with agents for a and c start the counter at 2; b is skipped,
        // and whichever of a or c finishes second brings the counter to 0 and raises the event.
        foreach (var key in keys)
        {
            var value = default(FSharpOption<ObjectLanguageTranslationIndexAgent>);
            if (this.objectAgentsUnsafe.TryGetValue(key, out var value2))
                value = FSharpOption<ObjectLanguageTranslationIndexAgent>.Some(value2);
            if (value == null)
                continue;
            var sourceAgent = value.Value;
            Func<Task> destroy = async () =>
            {
                // The agent is stopped before it leaves the dictionary and the snapshot, so
                // TryFind still returns it while it stops.
                await sourceAgent.StopAsync();
                // Removals run on the thread pool, alongside each other and the agent loop, so the
                // dictionary and the snapshot are changed only under the dictionary's lock.
                lock (this.objectAgentsUnsafe)
                {
                    bool removed = this.objectAgentsUnsafe.Remove(key);
                    Debug.Assert(removed);
                    // ImmutableInterlocked.TryRemove swaps in a snapshot without the key in one
                    // atomic step.
                    removed = ImmutableInterlocked.TryRemove(ref objectsAgentsSnapshot, key, out _);
                    Debug.Assert(removed);
                }
                // Only the last removal of the batch to finish goes on to raise the destroyed
                // event, once, for the whole batch.
                if (Interlocked.Decrement(ref elementsTriggered.Value) != 0)
                    return;
                var affectedKeys = ImmutableArray.CreateBuilder<ObjectLanguageTranslationKey>();
                foreach (var key in keys)
                {
                    // Keys still present in the snapshot are skipped; only keys missing from it
                    // are reported as destroyed.
                    if (objectsAgentsSnapshot.ContainsKey(key))
                        continue;
                    affectedKeys.Add(key);
                }

                // No event when every key is still present.
                if (affectedKeys.Count < 1)
                    return;
                // DrainToImmutable hands over the builder's contents and leaves the builder empty.
                objectTranslationIndexDestroyed.Trigger(affectedKeys.DrainToImmutable());
            };
            var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => FSharpAsync.AwaitTask(destroy()))
            );
            // Started with no cancellation token; it runs apart from this call, which does not
            // wait for it.
            FSharpAsync.Start(computation, null);
        }
    }
}
