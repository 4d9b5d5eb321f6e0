using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Syntax.Xliff;
using Vallavan.Workspace;

namespace Vallavan.Index.Xliff;

public static partial class LanguageTranslation
{
  /// <summary>The file when it matched; any other match result leaves it out.</summary>
  internal static FSharpValueOption<ContextualizedXliffFile> tryGetApplicableFile(ContextualizedXliffFile file, TranslationFileMatch match) =>
    match.IsMatched ? FSharpValueOption<ContextualizedXliffFile>.NewValueSome(file) : FSharpValueOption<ContextualizedXliffFile>.ValueNone;

  /// <summary>Every file element of the workspace's translation documents, judged against a module's objects.</summary>
  public static ImmutableArray<Tuple<ContextualizedXliffFile, TranslationFileMatch>> matchTranslationFilesToModule(WorkspaceSymbolIndex symbols, Guid targetModuleId, ILogger logger) =>
    matchTranslationFiles(symbols, TranslationFileCriteria.HasTargetModuleId(targetModuleId, FSharpOption<bool>.Some(true)), logger);

  /// <summary>
  /// Reads the trans-units of one file element of a translation document whose ids start with the
  /// target object's node (its kind and name hash), in the mapping's source and target language.
  /// The document is read through the file provider of the module that holds it. Units whose
  /// target is empty are not returned (the streaming parser drops them).
  /// </summary>
  public static FSharpAsync<ImmutableArray<ContextualizedXliffTranslationUnit>> loadTranslationsFromFileAsync(ContextualizedXliffFile translationFile, QualifiedObjectReference targetObject, WorkspaceSymbolIndex symbols, TranslationFileMatch scope, ILogger logger, LanguageToLanguage languageMapping, FSharpOption<CancellationToken> cancellationToken)
  {
    var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
    return builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc<CancellationToken, FSharpAsync<ImmutableArray<ContextualizedXliffTranslationUnit>>>(ct =>
      FSharpAsync.AwaitTask(loadTranslationsFromFileTask(translationFile, targetObject, symbols, languageMapping, logger, cancellationToken?.Value ?? ct))));
  }

  static async Task<ImmutableArray<ContextualizedXliffTranslationUnit>> loadTranslationsFromFileTask(ContextualizedXliffFile translationFile, QualifiedObjectReference targetObject, WorkspaceSymbolIndex symbols, LanguageToLanguage languageMapping, ILogger logger, CancellationToken ct)
  {
    var nodeId = targetObject.Object.ToTranslationNodeId();
    if (nodeId.IsNone)
      return ImmutableArray<ContextualizedXliffTranslationUnit>.Empty;

    var fileProvider = symbols.moduleFileProviders.TryGetValue(translationFile.TranslationModuleId, out var moduleProvider) ? moduleProvider : symbols.FileProvider;
    var options = new TranslationSearchOptions(
      AcceptedOriginals.NewPrefix(nodeId.Value + " - "),
      AcceptedOriginals.NewPrefix(translationFile.XliffFile.Original),
      AcceptedLanguages.NewOnly([languageMapping.Source]),
      AcceptedLanguages.NewOnly([languageMapping.Target]));
    // A unit from another module's document overrides the translation the object's own module gives.
    var isOverride = translationFile.TranslationModuleId != targetObject.Module;

    var units = ImmutableArray.CreateBuilder<ContextualizedXliffTranslationUnit>();
    await foreach (var parsed in WorkspaceTranslationScanner.loadTranslationUnitsAsync(fileProvider, translationFile.ComponentFile, options).WithCancellation(ct))
    {
      if (!string.Equals(parsed.File.Original, translationFile.XliffFile.Original, StringComparison.OrdinalIgnoreCase))
        continue;
      units.Add(new ContextualizedXliffTranslationUnit(parsed.TranslationUnit, parsed.File, isOverride, translationFile.TranslationModuleId, translationFile.ComponentFile, FSharpOption<QualifiedObjectReference>.Some(targetObject)));
    }

    logger.Verbose("Loaded {Count} translation units for {TargetObject} from {File}", units.Count, targetObject.FormatQuoted, translationFile.ComponentFile.Name);
    return units.ToImmutable();
  }
}

public static partial class LanguageTranslation
{
  /// <summary>
  /// Makes the translation index agent of a key's object and language pair and waits until its
  /// index is built. None when the object has no translation node (it has no translations).
  /// </summary>
  public static async Task<FSharpOption<ObjectLanguageTranslationIndexAgent>> createSymbolTranslationIndex(ObjectLanguageTranslationKey key, WorkspaceSymbolIndex symbols, ILogger logger)
  {
    var target = key.TargetObject;
    if (target.Object.ToTranslationNodeId().IsNone)
      return null;

    var agent = new ObjectLanguageTranslationIndexAgent(new ObjectLanguageTranslationIndexAgentOptions(key.LanguageMapping, target, symbols, logger));
    await FSharpAsync.StartAsTask(agent.CreateAsync(null), null, null);
    return FSharpOption<ObjectLanguageTranslationIndexAgent>.Some(agent);
  }
}
