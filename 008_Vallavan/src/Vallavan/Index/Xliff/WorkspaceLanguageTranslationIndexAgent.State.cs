/*
 * Builds a workspace translation index agent that has no per-object indexes yet. It computes the
 * language mappings once from the symbol index and starts both object-agent collections empty.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using Vallavan.Index.Symbol;

namespace Vallavan.Index.Xliff;

public sealed partial class WorkspaceLanguageTranslationIndexAgent
{
    /// <summary>
    /// Runs once for the type, before first use, so every instance shares the same trace bound to
    /// the shared activity source.
    /// </summary>
    static WorkspaceLanguageTranslationIndexAgent() =>
        trace = new Trace<WorkspaceLanguageTranslationIndexAgent>(PrismActivitySources.activitySource);

    /// <summary>
    /// The translation indexes of a workspace's objects, none built yet; the language pairs are
    /// those the workspace's translation files name.
    /// </summary>
    public WorkspaceLanguageTranslationIndexAgent(WorkspaceSymbolIndex symbols, Serilog.ILogger logger)
        : base(logger ?? Serilog.Log.Logger, null)
    {
        this.symbols = symbols;
        // The same fallback is applied to the base and to this field, so when null is passed, both
        // use the global Serilog logger.
        this.logger = logger ?? Serilog.Log.Logger;
        languageMappings = LanguageTranslation.getLanguageMappings(symbols);
        objectTranslationIndexCreated = new FSharpEvent<ImmutableArray<ObjectLanguageTranslationKey>>();
        objectTranslationIndexDestroyed = new FSharpEvent<ImmutableArray<ObjectLanguageTranslationKey>>();
        // Both collections use the same key type and start empty: one is an immutable snapshot and
        // the other a mutable dictionary.
        objectsAgentsSnapshot = ImmutableDictionary<ObjectLanguageTranslationKey, ObjectLanguageTranslationIndexAgent>.Empty;
        objectAgentsUnsafe = new Dictionary<ObjectLanguageTranslationKey, ObjectLanguageTranslationIndexAgent>();
        initState = 1;
    }
}
