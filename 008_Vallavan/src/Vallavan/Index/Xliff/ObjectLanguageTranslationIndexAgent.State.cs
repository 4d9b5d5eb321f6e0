using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Syntax;
using Vallavan.Syntax.Xliff;
using Vallavan.Workspace;

namespace Vallavan.Index.Xliff;

/// <summary>
/// The state of an object's translation index agent: its options, the translation files judged
/// against the object and its language pair once at creation, the index status and the index.
/// </summary>
public sealed partial class ObjectLanguageTranslationIndexAgent
    : ChannelAgent<ObjectLanguageTranslationIndexAgentMessage>, IAgentProtocol<ObjectLanguageTranslationIndexAgentMessage>
{
    internal readonly ObjectLanguageTranslationIndexAgentOptions options;

    /// <summary>Every file element of the workspace's documents with how it matched.</summary>
    internal readonly ImmutableArray<Tuple<ContextualizedXliffFile, TranslationFileMatch>> matchTranslationFiles;

    internal readonly ImmutableArray<ContextualizedXliffFile> matchingTranslationFiles;

    internal readonly ImmutableArray<Tuple<ContextualizedXliffFile, TranslationFileMatch>> mismatchingTranslationFiles;

    /// <summary>Changed only from the agent loop.</summary>
    internal ObjectLanguageTranslationIndexAgentStatus status = ObjectLanguageTranslationIndexAgentStatus.Empty;

    internal FMultiValueDictionary<TranslationId, ContextualizedXliffTranslationUnit> index;

    public ObjectLanguageTranslationIndexAgent(ObjectLanguageTranslationIndexAgentOptions options)
        : base(options.logger ?? Serilog.Log.Logger, null)
    {
        this.options = options;
        index = createEmptyMap();
        // Only the object's own node is asked for, in the pair's source and target language.
        var nodeId = options.qualifiedTarget.Object.ToTranslationNodeId();
        var criteria = new TranslationFileCriteria(
            options.qualifiedTarget.Module,
            nodeId.IsSome ? AcceptedTranslationNodeIds.NewSingle(nodeId.Value) : AcceptedTranslationNodeIds.All,
            AcceptedLanguages.NewOnly([options.languageMapping.Source]),
            AcceptedLanguages.NewOnly([options.languageMapping.Target]));
        matchTranslationFiles = LanguageTranslation.matchTranslationFiles(options.symbolIndex, criteria, Logger);
        matchingTranslationFiles = matchTranslationFiles.Where(m => m.Item2.IsMatched).Select(m => m.Item1).ToImmutableArray();
        mismatchingTranslationFiles = matchTranslationFiles.Where(m => !m.Item2.IsMatched).ToImmutableArray();
    }

    public bool IsReady => status.IsReady;

    internal FMultiValueDictionaryBuilder<TranslationId, ContextualizedXliffTranslationUnit> createMap() => new(null);

    internal FMultiValueDictionary<TranslationId, ContextualizedXliffTranslationUnit> createEmptyMap() => createMap().ToFMultiValueDictionary();

    internal string fmtQref(QualifiedObjectReference qref) =>
        ObjectReferenceFormat.Name.ToString(options.symbolIndex.Formattable(qref, null));

    /// <summary>Drops the index (a running build is canceled), then ends the agent loop.</summary>
    public async Task StopAsync()
    {
        await DisposeAsync();
        await ((ChannelAgent<ObjectLanguageTranslationIndexAgentMessage>)this).DisposeAsync();
    }

    FSharpAsync<Unit> IAgentProtocol<ObjectLanguageTranslationIndexAgentMessage>.OnMessageAsync(ObjectLanguageTranslationIndexAgentMessage msg) => HandleMessage(msg);
}
