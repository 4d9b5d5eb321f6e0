using System.Collections.Immutable;
using System.Diagnostics;
using App.Comparison;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Index.Xliff;

/// <summary>
/// Manages the language translation index agents of the objects in a workspace.
/// </summary>
public sealed partial class WorkspaceLanguageTranslationIndexAgent : IAsyncDisposable
{
    static readonly Trace<WorkspaceLanguageTranslationIndexAgent> trace =
        new Trace<WorkspaceLanguageTranslationIndexAgent>(PrismActivitySources.activitySource);

    /// <summary>
    /// Creates a parameterized translation index for all the given
    /// object identifiers.
    /// </summary>
    public FSharpAsync<Unit> CreateAsync(ImmutableArray<ObjectLanguageTranslationKey> keys)
    {
        return this.PostAndAsyncReply(
            FuncConvert.FromFunc<Agent.Reply<Unit>, WorkspaceLanguageTranslationIndexAgentMessage>(replyCh =>
                WorkspaceLanguageTranslationIndexAgentMessage.NewCreate(keys, replyCh)));
    }

    /// <summary>
    /// Creates an index agent for the given key.
    /// </summary>
    public FSharpAsync<Unit> CreateAsync(
        int @object,
        LanguageToLanguage languageMapping,
        bool isExtended)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar =>
            builder.Using(
                trace.Info("CreateAsync"),
                FuncConvert.FromFunc<Activity, FSharpAsync<Unit>>(activity =>
                    this.CreateAsync(
                        this.CreateObjectKeys(
                            @object,
                            languageMapping,
                            isExtended))))));
    }

    /// <summary>
    /// Handles the messages posted to this index agent.
    /// </summary>
    FSharpAsync<Unit> HandleMessage(WorkspaceLanguageTranslationIndexAgentMessage msg)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar =>
        {
            switch (msg)
            {
                case WorkspaceLanguageTranslationIndexAgentMessage.Destroy { item: var keys }:
                    return builder.Using(
                        trace.Debug("HandleMessage.Destroy"),
                        FuncConvert.FromFunc<Activity, FSharpAsync<Unit>>(activity =>
                        {
                            this.destroyKeysUnsafe(keys);
                            return builder.Zero();
                        }));

                case WorkspaceLanguageTranslationIndexAgentMessage._DestroyAll:
                    return builder.Using(
                        trace.Debug("HandleMessage.DestroyAll"),
                        FuncConvert.FromFunc<Activity, FSharpAsync<Unit>>(activity =>
                        {
                            // The keys are copied first, under the dictionary's lock, because
                            // destroying them changes the dictionary being read.
                            ImmutableArray<ObjectLanguageTranslationKey> all;
                            lock (this.objectAgentsUnsafe)
                                all = ImmutableArray.CreateRange(this.objectAgentsUnsafe.Keys);
                            this.destroyKeysUnsafe(all);
                            return builder.Zero();
                        }));

                case WorkspaceLanguageTranslationIndexAgentMessage.Create { item1: var keys, item2: var reply }:
                    return builder.Using(
                        trace.Debug("HandleMessage.Create"),
                        FuncConvert.FromFunc<Activity, FSharpAsync<Unit>>(activity => this.CreateObjectAgents(keys, reply)));
            }
            return builder.Zero();
        }));
    }

    /// <summary>
    /// Finds or creates the index agent of every given key and starts its indexing.
    /// </summary>
    FSharpAsync<Unit> CreateObjectAgents(
        ImmutableArray<ObjectLanguageTranslationKey> keys,
        Agent.Reply<Unit> reply)
    {
        // The counter begins at the number of keys (or one when there are none) and is shared by
        // every key, so the single reply can be sent once each key has signalled.
        var pending = new FSharpRef<int>(keys.IsEmpty ? 1 : keys.Length);
        this.logger.Debug(
            "Notifying language translation index created for keys:\n{Keys}",
            string.Join(
                Environment.NewLine,
                from key in keys
                select "* " + key.ToString(this.symbols)));

        foreach (var key in keys)
        {
            // Find in local agents:
            if (this.objectAgentsUnsafe.TryGetValue(key, out var agent))
            {
                // An agent that already exists is reused; a key given twice in one request counts
                // twice against the pending counter.
                TranslationIndexOperations.StartTranslationIndexCreation(this, reply, keys, pending, agent);
            }

            // Try create for key private agent:
            else if (ObjectLanguageTranslationIndexAgent.TryCreate(new ObjectLanguageTranslationIndexAgentOptions(
                new LanguageToLanguage(
                    key.sourceLanguageTag,
                    key.targetLanguageTag),
                key.TargetObject,
                this.symbols,
                this.logger)) is { } temp)
            {
                agent = temp.Value;
                // A fresh snapshot is taken after every insert so that readers outside the agent
                // loop see a consistent copy of the agents; both change under the dictionary's
                // lock, as removals run alongside on the thread pool.
                lock (this.objectAgentsUnsafe)
                {
                    this.objectAgentsUnsafe[key] = agent;
                    this.objectsAgentsSnapshot =
                        this.objectAgentsUnsafe.ToImmutableDictionary();
                }
                TranslationIndexOperations.StartTranslationIndexCreation(this, reply, keys, pending, agent);
            }
            else
            {
                // A key whose agent can't be created still counts toward completion; without this
                // signal the reply would never be sent.
                TranslationIndexOperations.SignalObjectIndexCompletion(this, reply, keys, pending, null);
            }
        }
        if (keys.IsEmpty)
        {
            TranslationIndexOperations.SignalObjectIndexCompletion(this, reply, keys, pending, null);
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Disposes this object translation index agent.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        /// <summary>
        /// Temporary holder of object language translation index agents to dispose.
        /// </summary>
        ImmutableDictionary<ObjectLanguageTranslationKey, ObjectLanguageTranslationIndexAgent> temp;
        lock (this.objectAgentsUnsafe)
        {
            temp = this.objectAgentsUnsafe.ToImmutableDictionary();

            // Clear the cache.
            this.objectsAgentsSnapshot =
                ImmutableDictionary<ObjectLanguageTranslationKey, ObjectLanguageTranslationIndexAgent>.Empty;
            // Both dictionaries are emptied before any agent is disposed, so no lookup during disposal
            // finds an agent that is being torn down.
            this.objectAgentsUnsafe.Clear();
        }

        var disposalTasks =
            (from kv in temp select kv)
            .Select(async kv =>
            {
                await kv.Value.DisposeAsync();
                return default(Unit);
            });
        // Every object agent is disposed at the same time, and the destroyed event is raised only
        // after all of them have finished.
        await Task.WhenAll(disposalTasks);

        this.objectTranslationIndexDestroyed.Trigger(
            ImmutableArray.CreateRange(temp.Keys));
    }
}
