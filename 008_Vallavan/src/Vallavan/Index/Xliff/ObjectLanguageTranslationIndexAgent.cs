using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Agent = Vallavan.Basis.Agent;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Index.Xliff;

/// <summary>
/// Represents the parameterized translations of a given object, i.e., a line or replacement
/// unit in source language and their associated target units in target language. When an
/// index agent receives a create request, it starts a background task to parse translation,
/// i.e., xliff files, matching object, source language, and target language tags.
/// </summary>
public sealed partial class ObjectLanguageTranslationIndexAgent : IAsyncDisposable
{
    static readonly Trace<ObjectLanguageTranslationIndexAgent> trace =
        new Trace<ObjectLanguageTranslationIndexAgent>(PrismActivitySources.activitySource);

    /// <summary>
    /// Handles the messages posted to this index agent.
    /// </summary>
    FSharpAsync<Unit> HandleMessage(ObjectLanguageTranslationIndexAgentMessage msg)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar =>
        {
            switch (msg)
            {
                case ObjectLanguageTranslationIndexAgentMessage.CreateCompleted { item1: var result, item2: var reply }:
                    return builder.Using(
                        trace.Debug("HandleMessage.CreateCompleted"),
                        FuncConvert.FromFunc<Activity, FSharpAsync<Unit>>(activity => this.FinishIndexing(result, reply)));

                case ObjectLanguageTranslationIndexAgentMessage.Destroy { item: var reply }:
                    return builder.Using(
                        trace.Debug("HandleMessage.HandleMessage.Destroy"),
                        FuncConvert.FromFunc<Activity, FSharpAsync<Unit>>(activity => this.CancelIndexing(reply)));

                case ObjectLanguageTranslationIndexAgentMessage.Create { item: var reply }:
                    return builder.Using(
                        trace.Debug("HandleMessage.Create"),
                        FuncConvert.FromFunc<Activity, FSharpAsync<Unit>>(activity => this.StartIndexing(reply)));
            }
            return builder.Zero();
        }));
    }

    /// <summary>
    /// Starts indexing translation files in background when no index exists yet.
    /// </summary>
    FSharpAsync<Unit> StartIndexing(Agent.Reply<Unit> reply)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        // Indexing starts only from Empty, so a Create that arrives while indexing runs or after
        // the index is ready starts no second build.
        if (this.status.IsEmpty)
        {
            this.logger.Verbose(
                "Started creating language translation index from {SourceLang} to {TargetLang} for {TargetObject}",
                this.options.languageMapping.Source,
                this.options.languageMapping.Target,
                this.fmtQref(this.options.qualifiedTarget));
            // Delay defers the file loading until the task starts, so no work runs on the agent
            // loop.
            var indexing = builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar => this.BuildIndex(reply)));
            var cts = new CancellationTokenSource();
            cts.Token.Register(reply.Cancel);
            // The task runs outside the agent loop; the token lets CancelIndexing and DisposeAsync
            // stop it, and StartAsTask turns the async into a task that CancelIndexing can await.
            var task = FSharpAsync.StartAsTask(indexing, null, FSharpOption<CancellationToken>.Some(cts.Token));
            // Setting the status to Indexing before the handler returns makes any later Create a
            // no-op until the build finishes or is cancelled.
            this.status = ObjectLanguageTranslationIndexAgentStatus.NewIndexing(cts, task);
        }
        else if (this.status.IsReady)
        {
            reply.Ok(null);
        }
        else if (this.status is ObjectLanguageTranslationIndexAgentStatus.Indexing { item2: var running })
        {
            // The request is posted again once the running build ends, when the status has moved on;
            // a cancelled build cancels it too.
            running.ContinueWith(
                t => { if (t.IsCanceled) reply.Cancel(); else this.Post(ObjectLanguageTranslationIndexAgentMessage.NewCreate(reply), null); },
                TaskContinuationOptions.NotOnFaulted);
        }
        return builder.Zero();
    }

    /// <summary>
    /// Loads the translation units of the matching translation files into a new index and
    /// posts the index back to this agent. A failed load fails the reply with its error and
    /// posts a Destroy instead, so the status returns to Empty.
    /// </summary>
    FSharpAsync<Unit> BuildIndex(Agent.Reply<Unit> reply)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        // The map is filled off the agent loop and handed over as a finished dictionary, so the
        // agent never reads a half-built index.
        var indexBuilder = this.createMap();
        var loading =
            LanguageTranslation.loadObjectTranslationsFromFilesAsync(
                this.options.symbolIndex,
                this.options.qualifiedTarget,
                this.options.languageMapping,
                this.matchTranslationFiles,
                this.logger);
        return builder.TryWith(builder.Bind(
            loading,
            FuncConvert.FromFunc<ImmutableArray<ContextualizedXliffTranslationUnit>, FSharpAsync<Unit>>(translations =>
            {
                foreach (var translation in translations)
                {
                    // Several units can parse to the same translation id; the multi-value map
                    // keeps all of them under that id instead of letting one replace another.
                    indexBuilder.Add(TranslationIdParser.parse(translation.translationUnit.Id), translation);
                }

                this.logger.Debug(
                    "Completed indexing {Count} translation units from {SourceLang} to {TargetLang} for  {TargetObject}",
                    translations.Length,
                    this.options.languageMapping.Source,
                    this.options.languageMapping.Target,
                    this.fmtQref(this.options.qualifiedTarget));
                // The result goes back as a message rather than being assigned here, so the index
                // and status are only ever changed from within the agent loop.
                this.Post(
                    ObjectLanguageTranslationIndexAgentMessage.NewCreateCompleted(indexBuilder.ToFMultiValueDictionary(), reply),
                    null);
                return builder.Zero();
            })),
            FuncConvert.FromFunc<Exception, FSharpAsync<Unit>>(ex =>
            {
                // The creator gets the error first, so the Destroy's cancel and reply leave it as it is.
                reply.Fail(ex);
                this.Post(ObjectLanguageTranslationIndexAgentMessage.NewDestroy(reply), null);
                return builder.Zero();
            }));
    }

    /// <summary>
    /// Stores the index built in background and replies to the creation request.
    /// </summary>
    FSharpAsync<Unit> FinishIndexing(
        FMultiValueDictionary<TranslationId, ContextualizedXliffTranslationUnit> result,
        Agent.Reply<Unit> reply)
    {
        // A result arriving in any other state is dropped: after a Destroy or a dispose the status
        // is no longer Indexing, so a late build can't bring back a removed index.
        if (this.status is ObjectLanguageTranslationIndexAgentStatus.Indexing { item1: var cts })
        {
            // The token source is disposed only once the build has ended; a Cancel can no longer
            // follow it, because the status leaves Indexing in the same step.
            cts.Dispose();
            this.index = result;
            this.status = ObjectLanguageTranslationIndexAgentStatus.Ready;
            // This answers the reply from the original Create, which has waited through the whole
            // background build.
            reply.Ok(null);
            this.logger.Debug(
                "Created translation index from {SourceLang} to {TargetLang} for {TargetObject}",
                this.options.languageMapping.Source,
                this.options.languageMapping.Target,
                this.fmtQref(this.options.qualifiedTarget));
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Cancels a running indexing, if any, and removes the index.
    /// </summary>
    FSharpAsync<Unit> CancelIndexing(Agent.Reply<Unit> reply)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        switch (this.status)
        {
            case ObjectLanguageTranslationIndexAgentStatus.Indexing { item1: var cts, item2: var task }:
                this.logger.Debug(
                    "Canceling language translation indexing from {SourceLang} to {TargetLang} for {TargetObject}",
                    this.options.languageMapping.Source,
                    this.options.languageMapping.Target,
                    this.fmtQref(this.options.qualifiedTarget));
                // Cancelling alone is not enough: the handler waits for the task to end so
                // RemoveIndex runs only after the build has stopped.
                cts.Cancel();
                // The cancellation or any failure of the build is swallowed here so the Destroy
                // caller still gets its reply.
                var awaitIndexing =
                    builder.TryWith(
                        builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar => FSharpAsync.AwaitTask(task))),
                        FuncConvert.FromFunc<Exception, FSharpAsync<Unit>>(ex => builder.Zero()));
                return builder.Bind(
                    awaitIndexing,
                    FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar => this.RemoveIndex(reply)));

            // In Empty or Disposed state nothing is removed and the Destroy reply is answered
            // at once.
            case { IsReady: true }:
                return this.RemoveIndex(reply);
        }
        reply.Ok(null);
        return builder.Zero();
    }

    /// <summary>
    /// Empties the index and replies to the destroy request.
    /// </summary>
    FSharpAsync<Unit> RemoveIndex(Agent.Reply<Unit> reply)
    {
        this.logger.Debug(
            "Removing language translation index from {SourceLang} to {TargetLang} for {TargetObject}",
            this.options.languageMapping.Source,
            this.options.languageMapping.Target,
            this.fmtQref(this.options.qualifiedTarget));
        // The index is replaced with an empty map instead of being left as it was, so Print shows
        // no units after removal.
        this.index = this.createEmptyMap();
        this.status = ObjectLanguageTranslationIndexAgentStatus.Empty;
        reply.Ok(null);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Print a list of all indexed XLIFF translations for this parameterized translation
    /// property.
    /// </summary>
    public void Print(PrettyTextBuilder sb, bool includeSourceText)
    {
        sb.AppendTable(
            from ctxTranslationFile in this.matchingTranslationFiles
            select new
            {
                File = ctxTranslationFile.componentFile.Name,
                Original = ctxTranslationFile.translationFile.Original,
                Source = ctxTranslationFile.translationFile.SourceLanguage,
                Target = ctxTranslationFile.translationFile.TargetLanguage,
            },
            null);

        sb.AppendTable(
            from mismatchingFile in this.mismatchingTranslationFiles
            let matchedFileName = mismatchingFile.Item2
            let translationFile = mismatchingFile.Item1
            select new
            {
                FileName = translationFile.componentFile.Name,
                Original = translationFile.translationFile.Original,
                Reason =
                    matchedFileName switch
                    {
                        { IsObjectNotFound: true } =>
                        $"object not in file",

                        { IsNotOriginal: true } =>
                        $"original mismatch",

                        _ =>
                        "invalid match",
                    },
                SourceLanguage = translationFile.translationFile.SourceLanguage,
                TargetLanguage = translationFile.translationFile.TargetLanguage,
            },
            null);

        // Units are grouped by module, then by component file name, then by file element, so each
        // file element of the index gets a table of its own.
        foreach (var translationModuleGroup in
            from kv in this.index.Unsafe
            from translationUnit in kv.Value
            group translationUnit by translationUnit.moduleId)
        {
            foreach (var translationFileGroup in
                from translationUnit in translationModuleGroup
                group translationUnit by translationUnit.componentFile.Name)
            {
                foreach (var fileElementGroup in
                    from translationUnit in translationFileGroup
                    group translationUnit by translationUnit.translationFile)
                {
                    // Print translations without source text:
                    if (!includeSourceText)
                    {
                        sb.AppendTable(
                            from item in fileElementGroup
                            let translationUnit = item.translationUnit
                            let note = translationUnit.Note()
                            let target = translationUnit.Target
                            select new
                            {
                                // A missing note becomes null and a missing target prints as
                                // "<None>", so units without a translation still show a row.
                                Note = note.IsSome ? note.Value : null,
                                Target = target != null ? target.Value.Text : "<None>",
                                TransUnitId = translationUnit.Id,
                            },
                            null);
                        continue;
                    }

                    // Full LINQ query exression with source text.
                    sb.AppendTable(
                        from item in fileElementGroup
                        let translationUnit = item.translationUnit
                        let note = translationUnit.Note()
                        let target = translationUnit.Target
                        select new
                        {
                            Note = note.IsSome ? note.Value : null,
                            Source = translationUnit.Source.Text,
                            Target = target != null ? target.Value.Text : "<None>",
                            TransUnitId = translationUnit.Id,
                        },
                        null);
                }
            }
        }
    }

    /// <summary>
    /// Print the translations found for the given translation identifier.
    /// </summary>
    public void PrintTranslations(
        PrettyTextBuilder sb,
        TranslationId translationId,
        string sourceText,
        ReadOnlyMemory<Tuple<TranslationUnitMatch, ContextualizedXliffTranslationUnit>> results)
    {
        sb.Append(
            LanguageTranslation.printTranslations(
                this.options.symbolIndex,
                translationId,
                sourceText,
                null,
                results,
                false));
    }

    /// <summary>
    /// Starts indexing translation files.  The returned promise resolves when the indexing
    /// completes.
    /// </summary>
    public FSharpAsync<Unit> CreateAsync(FSharpOption<TimeSpan> timeout)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        // With no timeout the caller waits until the index is ready, however long the build takes.
        if (timeout is null)
        {
            return this.PostAndAsyncReply(
                FuncConvert.FromFunc<Agent.Reply<Unit>, ObjectLanguageTranslationIndexAgentMessage>(
                    ObjectLanguageTranslationIndexAgentMessage.NewCreate), null);
        }

        return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar =>
            builder.Bind(
                this.PostAndTryAsyncReply(
                    FuncConvert.FromFunc<Agent.Reply<Unit>, ObjectLanguageTranslationIndexAgentMessage>(
                        ObjectLanguageTranslationIndexAgentMessage.NewCreate),
                    timeout.Value),
                FuncConvert.FromFunc<FSharpOption<Unit>, FSharpAsync<Unit>>(result =>
                {
                    // A None reply means the timeout ran out; the build is not cancelled and keeps
                    // running in the background.
                    if (result is null)
                    {
                        throw new TimeoutException("Timeout waiting for language translation index creation");
                    }
                    return builder.Zero();
                }))));
    }

    /// <summary>
    /// Destroys translation files index.
    /// </summary>
    public FSharpAsync<Unit> DestroyAsync()
    {
        return this.PostAndAsyncReply(
            FuncConvert.FromFunc<Agent.Reply<Unit>, ObjectLanguageTranslationIndexAgentMessage>(
                ObjectLanguageTranslationIndexAgentMessage.NewDestroy), null);
    }

    public async ValueTask DisposeAsync()
    {
        switch (this.status)
        {
            // Only a running build is cancelled here and its task is not awaited; a ready index is
            // left as it is.
            case ObjectLanguageTranslationIndexAgentStatus.Indexing { item1: var cts }:
                cts.Cancel();
                this.index = createEmptyMap();
                break;
        }
        // Disposed matches no case in StartIndexing or CancelIndexing, so later Create and Destroy
        // messages do nothing.
        this.status = ObjectLanguageTranslationIndexAgentStatus.Disposed;
    }
}
