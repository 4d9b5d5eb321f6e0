/*
 * Resolves and reports translations held in the XLIFF files indexed by a WorkspaceSymbolIndex.
 * Language mappings come from the source and target languages of each parsed file.
 * matchTranslationFiles classifies every file of every translation document against
 * TranslationFileCriteria through matchTranslationFile. The load functions then read units only
 * from files classified as Matched. SortByTopologicalOrder and MarkDuplicateTranslations reorder
 * and relabel arrays of match/unit pairs in place, and printTranslations renders such pairs as
 * named text sections.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Syntax.Xliff;
using Vallavan.Workspace;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using static Microsoft.FSharp.Core.Operators;

namespace Vallavan.Index.Xliff;

/// <summary>
/// Functions for handling language translations.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class LanguageTranslation
{
  public static bool hasLanguageMapping(
    XliffFile xfile,
    LanguageToLanguage mapping)
  {
    // A file with no target language never matches a mapping. Otherwise both its source and its
    // target language must equal the mapping's.
    var targetLanguage = xfile.TargetLanguage;
    if (targetLanguage.IsValueSome)
    {
      return mapping.Source.Equals(xfile.SourceLanguage) && mapping.Target.Equals(targetLanguage.Item);
    }

    return false;
  }

  public static ImmutableHashSet<LanguageToLanguage> getLanguageMappings(WorkspaceSymbolIndex symbols)
  {
    // Because this is a set, a source/target pair found in several files appears once in the
    // result.
    var set = ImmutableHashSet.CreateBuilder<LanguageToLanguage>();

    foreach (var trsfile in symbols.translationFileMetadata)
    {
      var documentMetadata = trsfile.DocumentMetadata;
      // Documents whose metadata is not an Ok result are skipped rather than failing the whole
      // collection.
      if (!documentMetadata.IsOk)
      {
        continue;
      }

      var xliffDocMetadata = documentMetadata.ResultValue;

      foreach (var xfile in xliffDocMetadata.Files)
      {
        var targetLanguage = xfile.TargetLanguage;
        // A file without a target language contributes no mapping.
        if (!targetLanguage.IsValueSome)
        {
          continue;
        }

        set.Add(new LanguageToLanguage(xfile.SourceLanguage, targetLanguage.Item));
      }
    }

    return set.ToImmutable();
  }

  internal static FSharpOption<QualifiableObjectReference> tryResolveObjectReferenceByTranslationNodeId(
    TranslationNodeId translationNodeId,
    WorkspaceSymbolIndex symbols)
  {
    // The node id carries only a hash of the name. If the index cannot map the hash back to a
    // name, null (F# None) is returned.
    var unhashedName = symbols.TryUnhashTranslationName(translationNodeId.Hash);
    if (!unhashedName.IsValueSome)
      return null;

    var unhashedTransId = unhashedName.Item;

    var nodeKind = translationNodeId.Kind.ToObjectType();

    // Builds a name reference made of the single unhashed identifier, with the node kind converted
    // to an object type.
    var reference = new ObjectReference(nodeKind, Reference.NewNameReference(new QualifiedName([new Identifier(unhashedTransId.ToIdentifierText(), new Position(0, 0, 0, 0))])));

    // Seq.tryExactlyOne gives None when the lookup finds zero objects or several, so an ambiguous
    // name is handled like a missing one.
    var result = SeqModule.TryExactlyOne(symbols.FindQualified(reference));

    // Without a unique hit the reference is still returned, but with no module id. A unique hit
    // supplies both the module and the resolved object.
    if (result is null)
    {
      return FSharpOption<QualifiableObjectReference>.Some(new QualifiableObjectReference(FSharpValueOption<Guid>.ValueNone, reference));
    }
    else
    {
      var qorEval = result.Value;
      return FSharpOption<QualifiableObjectReference>.Some(new QualifiableObjectReference(FSharpValueOption<Guid>.NewValueSome(qorEval.Module), qorEval.Object));
    }
  }

  internal static FSharpOption<QualifiableObjectReference> tryResolveObjectReferenceByTranslationId(
    TranslationId translationId,
    WorkspaceSymbolIndex symbols)
  {
    // Only the first node of the id is resolved; the remaining nodes do not affect which object is
    // found.
    var sourceNode = translationId.Nodes[0];
    return tryResolveObjectReferenceByTranslationNodeId(sourceNode, symbols);
  }

  public static string printTranslations(
    WorkspaceSymbolIndex symbols,
    TranslationId translationId,
    string sourceText,
    FSharpOption<string> targetText,
    ReadOnlyMemory<Tuple<TranslationUnitMatch, ContextualizedXliffTranslationUnit>> translations,
    bool isEndUserFacing)
  {
    // Sections are written in this order: TranslationId, SourceText, the optional TargetText,
    // TargetObject, then TranslationUnits.
    var sb = new PrettyTextBuilder(null);

    sb.Scope("TranslationId", FuncConvert.FromAction(() =>
    {
      sb.AppendLine(translationId.ToString());
    }));

    sb.Scope("SourceText", FuncConvert.FromAction(() =>
    {
      sb.AppendLine(sourceText);
    }));

    // The TargetText section is written only when a target text is supplied; null is F# None here.
    if (targetText is not null)
    {
      var targetTextValue = targetText.Value;
      sb.Scope("TargetText", FuncConvert.FromAction(() =>
      {
        sb.AppendLine(targetTextValue);
      }));
    }

    sb.Scope("TargetObject", FuncConvert.FromAction(() =>
    {
      // An unresolved id leaves this section empty. A reference without a module writes only the
      // name line.
      var targetObjectRef = tryResolveObjectReferenceByTranslationId(translationId, symbols);
      if (targetObjectRef is not null)
      {
        var objectRef = targetObjectRef.Value;
        var moduleId = objectRef.Module;
        if (moduleId.IsValueSome)
        {
          sb.AppendLine(symbols.ModuleDescriptor(moduleId.Item));
        }

        sb.AppendLine(ObjectReferenceFormat.Name.ToString(symbols.Formattable(objectRef, null)));
      }
    }));

    sb.Scope("TranslationUnits", FuncConvert.FromAction(() =>
    {
      // Each unit writes optional notes, then a message line, then a member-info line, in span
      // order.
      foreach (var (tuMatch, containingTransUnit) in translations.Span)
      {
        var transUnit = containingTransUnit.TransUnit;
        var file = containingTransUnit.File;
        var isContainerObjectTranslationOverride = containingTransUnit.IsContainerObjectTranslationOverride;
        // "·" marks a unit whose match result is Match; every other result shows "x".
        var matchIcon = tuMatch.IsMatch ? "·" : "x";
        var sourceLanguage = file.SourceLanguage;

        // Only notes that annotate "target" are shown. When any exist, the message text below is
        // replaced by an asterisk.
        if (transUnit.Notes.Any(x => x.Annotates is { IsSome: true, Value: "target" }))
        {
          // If a note targeting the target text exists, show this just above the message.
          var interestingNotes =
            transUnit.Notes.Where(x => x.Annotates is { IsSome: true, Value: "target" });

          sb.Scope($"Notes", FuncConvert.FromAction(() =>
          {
            foreach (var note in interestingNotes)
            {
              // The filter guarantees Annotates is Some "target", so each line ends with " | re:
              // target". A missing author prints as Unknown.
              var anno = note.Annotates.IsNone ? "" : $" | re: {note.Annotates.Value}";
              sb.AppendLine($"{(note.From.IsSome ? note.From.Value : "Unknown")}{anno}: {note.Text}");
            }
          }));
        }

        // Translations are printed in the target language section
        StringBuilder translMsgBuffer;

        var fileTargetLanguage = file.TargetLanguage;
        if (fileTargetLanguage.IsValueSome)
        {
          var targetLanguage = fileTargetLanguage.Item;
          // A file holds one target language, so only the file's own target language line is written.
          var trsMsgs = ImmutableArray<KeyValuePair<string, string>>.Empty;

          var targetLanguages = trsMsgs.Select(kv => kv.Key).Append(targetLanguage.Name);
          translMsgBuffer = new StringBuilder();

          foreach (var transMsg in trsMsgs)
          {
            translMsgBuffer.AppendLine($"{file.SourceLanguage.Name}→{transMsg.Key} · {transMsg.Value}");
          }

          // With a target language the buffer ends in, for example, "en-US→da-DK · ", and the
          // unit's text or marker is appended after it below.
          translMsgBuffer.Append($"{file.SourceLanguage.Name}→{targetLanguage.Name} · ");
        }
        else
        {
          var emptyTarget = " -- none -- ";
          var targetLanguages = "x";
          // Without a target language the buffer reads, for example, "en-US→x ·  -- none -- ", and
          // it still gets the text or marker appended.
          translMsgBuffer = new StringBuilder($"{file.SourceLanguage.Name}→{targetLanguages} · {emptyTarget}");
        }

        // Appends the unit's target text, or nothing when the unit has none. It appends " *"
        // instead when target notes were printed above.
        if (!transUnit.Notes.Any(x => x.Annotates is { IsSome: true, Value: "target" }))
          translMsgBuffer.Append((transUnit.Target is null ? "" : transUnit.Target.Value.Text));
        else
          translMsgBuffer.Append($" *");

        var translationMemberInfo = "";

        // When the unit names its target object, member info becomes "module | name", with "
        // (override)" added for container-object overrides.
        if (containingTransUnit.HasTargetObject(out var managedTranslationModuleId, out var targetObject))
        {
          var moduleName = symbols.ModuleDescriptor(managedTranslationModuleId);
          var propertyName = ObjectReferenceFormat.Name.ToString(symbols.Formattable(new QualifiedObjectReference(managedTranslationModuleId, targetObject), null));
          translationMemberInfo = $"{moduleName} | {propertyName} {(isContainerObjectTranslationOverride ? " (override)" : "")}";
        }

        var preMessageAppendix = "";
        var postMessageAppendix = "";

        // A non-matching unit's line starts with its match description in brackets, for example
        // "[description]x en-US → ...".
        if (!tuMatch.IsMatch)
        {
          preMessageAppendix = $"[{tuMatch.LogDescription()}]";
        }

        bool hasPrinted = false;

        if (containingTransUnit.LogContext() is "" && hasPrinted is false)
        {
          // Nothing is printed
        }
        else if (containingTransUnit.LogContext() is not "")
        {
          // A non-empty log context is put before the member info as "|⌁ context". For end-user
          // output it is closed with "|", and the result is trimmed.
          var contextPre = $"|⌁ {containingTransUnit.LogContext()}";
          var contextPost = isEndUserFacing ? "|" : "";
          translationMemberInfo = $"{contextPre}{translationMemberInfo}{contextPost}".Trim();
        }

        // A matching line reads, for example, "· en-US → en-US→da-DK · Hej". The source language
        // appears twice because the buffer repeats it.
        var sourceTarget = $"{matchIcon} {sourceLanguage.Name} → {translMsgBuffer}";
        sb.AppendLine($"{preMessageAppendix}{sourceTarget}{postMessageAppendix}");
        // Both end-user and other output pad with 20 spaces. That is a fixed-width prefix
        // before the member info.
        sb.AppendLine($"{string.Empty,-20}{translationMemberInfo}");
      }
    }));

    return sb.ToString();
  }

  public static TranslationFileMatch matchTranslationFile(WorkspaceSymbolIndex symbols, ContextualizedXliffFile ctxFile, TranslationFileCriteria criteria)
  {
    var xfile = ctxFile.XliffFile;
    // A file whose original attribute equals its module's original translation file name, compared
    // case-insensitively, counts as that module's original file.
    var originalMatchesModule = string.Equals(ctxFile.XliffFile.Original, ctxFile.TranslationModuleOriginalTrsFile, StringComparison.OrdinalIgnoreCase);

    var allowedTargetModule = ctxFile.TranslationModuleId == criteria.TargetModuleId;

    // An original file is considered only when its module is the criteria's target module; any
    // other module's original file gives NotOriginal. Non-original files are checked whichever
    // module holds them.
    if (!originalMatchesModule || allowedTargetModule)
    {
      // Single requires the file to list that node id. ObjectsDefinedInModule requires the file to
      // list the node id of some object from that module. Any other kind accepts every file.
      var containsObjectReference = criteria.AcceptedNodes switch
      {
        AcceptedTranslationNodeIds.Single singleReference => ctxFile.XliffFile.Objects.Contains(singleReference.Item),
        AcceptedTranslationNodeIds.ObjectsDefinedInModule inModule => symbols.ObjectReferences.Any(qoref =>
        {
          if (qoref.Module != inModule.Item)
            return false;

          var nodeId = qoref.Object.ToTranslationNodeId();
          return nodeId.IsValueSome && ctxFile.XliffFile.Objects.Contains(nodeId.Item);
        }),
        _ => true
      };

      if (containsObjectReference)
      {
        // The checks run in a fixed order: source language, presence of a target language, then
        // target language. The first check that fails decides the result.
        if (!criteria.AcceptedSource.Accepts(xfile.SourceLanguage))
        {
          return TranslationFileMatch.MismatchedSourceLanguage;
        }

        var targetLanguage = xfile.TargetLanguage;
        if (!targetLanguage.IsValueSome)
        {
          return TranslationFileMatch.EmptyTargetLanguage;
        }

        if (!criteria.AcceptedTarget.Accepts(targetLanguage.Item))
        {
          return TranslationFileMatch.MismatchedTargetLanguage;
        }

        // Matched carries whether the file is its module's original file.
        return TranslationFileMatch.NewMatched(originalMatchesModule);
      }
      else
      {
        return TranslationFileMatch.ObjectNotFound;
      }
    }
    else
    {
      return TranslationFileMatch.NotOriginal;
    }
  }

  public static ImmutableArray<Tuple<ContextualizedXliffFile, TranslationFileMatch>> matchTranslationFiles(WorkspaceSymbolIndex symbols, TranslationFileCriteria criteria, ILogger _logger)
  {
    var builder = ImmutableArray.CreateBuilder<Tuple<ContextualizedXliffFile, TranslationFileMatch>>(10);

    foreach (var trsfile in symbols.translationFileMetadata)
    {
      var xfileModule = symbols.TryGetModule(trsfile.ModuleId);
      if (xfileModule is null)
      {
        // A translation file whose module is missing from the index aborts the whole matching with
        // an exception, whereas unparsable documents are skipped.
        throw new Exception($"Could not locate module {trsfile.ModuleId} which is supposed to contain the translation file {trsfile.File.Name}");
      }

      var documentMetadata = trsfile.DocumentMetadata;
      if (!documentMetadata.IsOk)
      {
        continue;
      }

      var xliffDocMetadata = documentMetadata.ResultValue;

      foreach (var xfile in xliffDocMetadata.Files)
      {
        // Each XLIFF file element in a document is matched separately. It is paired with its
        // document's file, module id and module name.
        var ctxFile = new ContextualizedXliffFile(
          xfile,
          trsfile.File,
          trsfile.ModuleId,
          xfileModule.Value.Name);

        var isMatch = matchTranslationFile(symbols, ctxFile, criteria);
        // Every file is returned with its classification, matched or not, and callers filter by
        // the result.
        builder.Add(Tuple.Create(ctxFile, isMatch));
      }
    }

    return builder.ToImmutable();
  }

  public static ImmutableArray<ContextualizedXliffFile> translationFilesApplicableToModule(WorkspaceSymbolIndex symbols, Guid targetModuleId, ILogger logger)
  {
    // Only files for which tryGetApplicableFile yields a value are kept, in matching order.
    var allTranslationFiles = matchTranslationFiles(symbols, TranslationFileCriteria.HasTargetModuleId(targetModuleId, FSharpOption<bool>.Some(true)), logger);
    return allTranslationFiles
      .Select(x => tryGetApplicableFile(x.Item1, x.Item2))
      .Where(x => x.IsValueSome)
      .Select(x => x.Item)
      .ToImmutableArray();
  }

  public static ImmutableHashSet<LanguageToLanguage> getObjectTranslationLanguageMappings(WorkspaceSymbolIndex symbols, QualifiedObjectReference targetObjectRef, ILogger logger)
  {
    // An object with no translation node id yields an empty set without scanning any files.
    var targetObjectRefTranslationNodeId = targetObjectRef.Object.ToTranslationNodeId();
    if (!targetObjectRefTranslationNodeId.IsValueSome)
    {
      return ImmutableHashSet<LanguageToLanguage>.Empty;
    }

    // All languages are accepted, so every file that lists this object contributes its language
    // pair.
    var translationCriteria = new TranslationFileCriteria(targetObjectRef.Module, AcceptedTranslationNodeIds.NewSingle(targetObjectRefTranslationNodeId.Item), AcceptedLanguages.All, AcceptedLanguages.All);
    var foundTranslations = matchTranslationFiles(symbols, translationCriteria, logger);

    var qrelevant = foundTranslations
      .Where(matchResult => matchResult.Item2.IsMatched)
      .Select(matchResult => matchResult.Item1)
      .ToImmutableArray();

    var set = ImmutableHashSet.CreateBuilder<LanguageToLanguage>();
    foreach (var trsfile in qrelevant)
    {
      var targetLanguage = trsfile.XliffFile.TargetLanguage;
      if (!targetLanguage.IsValueSome)
      {
        continue;
      }

      set.Add(new LanguageToLanguage(trsfile.XliffFile.SourceLanguage, targetLanguage.Item));
    }

    return set.ToImmutable();
  }

  public static FSharpAsync<ImmutableArray<ContextualizedXliffTranslationUnit>> loadObjectTranslationsFromFileAsync(WorkspaceSymbolIndex symbols, QualifiedObjectReference targetObject, LanguageToLanguage languageMapping, ContextualizedXliffFile translationFile, TranslationFileMatch scope, ILogger logger)
  {
    return DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<ImmutableArray<ContextualizedXliffTranslationUnit>>>(_ =>
    {
      // Only Matched files are read. Any other classification returns an empty array without
      // calling the loader.
      if (scope.IsMatched)
      {
        return loadTranslationsFromFileAsync(translationFile, targetObject, symbols, scope, logger, languageMapping, null);
      }

      return DefaultAsyncBuilder.Return(ImmutableArray<ContextualizedXliffTranslationUnit>.Empty);
    }));
  }

  public static FSharpAsync<ImmutableArray<ContextualizedXliffTranslationUnit>> loadObjectTranslationsFromFilesAsync(WorkspaceSymbolIndex symbols, QualifiedObjectReference targetObject, LanguageToLanguage languageMapping, IEnumerable<Tuple<ContextualizedXliffFile, TranslationFileMatch>> translationFiles, ILogger logger)
  {
    return DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<ImmutableArray<ContextualizedXliffTranslationUnit>>>(_ =>
    {
      // The builder is created inside Delay, so each run of the returned computation starts with
      // an empty buffer.
      var results = ImmutableArray.CreateBuilder<ContextualizedXliffTranslationUnit>(1000);

      // Matched files load in parallel, at most four at a time. Async.Parallel returns results in
      // input order, so the concatenation below keeps file order.
      var computation = FSharpAsync.Parallel(
        translationFiles
          .Where(x => x.Item2.IsMatched)
          .Select(x => loadObjectTranslationsFromFileAsync(symbols, targetObject, languageMapping, x.Item1, x.Item2, logger)),
        FSharpOption<int>.Some(4));

      return DefaultAsyncBuilder.Bind(computation, FuncConvert.FromFunc<ImmutableArray<ContextualizedXliffTranslationUnit>[], FSharpAsync<ImmutableArray<ContextualizedXliffTranslationUnit>>>(allTranslations =>
      {
        // Results are appended one file after another once all loads have finished, so the builder
        // is never used concurrently.
        FSharpAsync<Unit> loopComputation = DefaultAsyncBuilder.For(allTranslations,
          FuncConvert.FromFunc<ImmutableArray<ContextualizedXliffTranslationUnit>, FSharpAsync<Unit>>(translationsFromSpecificFile =>
          {
            results.AddRange(translationsFromSpecificFile);
            return DefaultAsyncBuilder.Zero();
          }));

        FSharpAsync<ImmutableArray<ContextualizedXliffTranslationUnit>> part2 = DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<ImmutableArray<ContextualizedXliffTranslationUnit>>>(unitVar =>
        {
          var immutableResult = results.ToImmutable();
          return DefaultAsyncBuilder.Return(immutableResult);
        }));

        // Combine runs the append loop first and then freezes the builder into the returned array.
        return DefaultAsyncBuilder.Combine(loopComputation, part2);
      }));
    }));
  }

  internal static void SortByTopologicalOrder(QualifiedObjectReference targetObject, WorkspaceSymbolIndex symbols, Tuple<TranslationUnitMatch, ContextualizedXliffTranslationUnit>[] results, Unit unitVar0)
  {
    // Sorts in place, ascending, by the key (in target module, topological order, is Match).
    // Because false sorts before true, units from other modules come first. Within equal order,
    // non-matches come before matches.
    ArrayModule.SortInPlaceBy(
      FuncConvert.FromFunc<Tuple<TranslationUnitMatch, ContextualizedXliffTranslationUnit>, Tuple<bool, int, bool>>(result =>
      {
        var (tuMatch, ctxTransUnit) = result;
        var topologicalOrder = symbols.TopologicalSortOrder(ctxTransUnit.TranslationModuleId, TopologicalDirection.TopDown);
        var isMatch = tuMatch.Equals(TranslationUnitMatch.Match);
        return Tuple.Create(ctxTransUnit.TranslationModuleId == targetObject.Module, topologicalOrder, isMatch);
      }),
      results);
  }

  internal static void MarkDuplicateTranslations(WorkspaceSymbolIndex symbols, Tuple<TranslationUnitMatch, ContextualizedXliffTranslationUnit>[] results, Unit unitVar0)
  {
    // startIdx records the first Match entry. Each later Match entry is compared with that first
    // one, not with its immediate predecessor.
    var startIdx = -1;
    var sameIdFound = 0;
    for (int i = 0; i < results.Length; i++)
    {
      var (tuMatch, ctxTransUnit) = results[i];
      // Entries that are not Match are left unchanged and are not counted.
      if (!tuMatch.IsMatch)
        continue;

      if (startIdx == -1)
        startIdx = i;

      ++sameIdFound;
      // The first Match stays a Match, and each later Match is relabelled as some kind of
      // duplicate.
      if (sameIdFound > 1)
      {
        var (duplicateTuMatch, duplicateCtxTransUnit) = results[startIdx];
        // Within the same module, an equal file path gives DuplicateTranslationIdInSameFile; a
        // different path gives DuplicateTranslationIdInDifferentFilesInSameModule.
        if (duplicateCtxTransUnit.TranslationModuleId == ctxTransUnit.TranslationModuleId)
        {
          results[i] = duplicateCtxTransUnit.TranslationFilePath.Equals(ctxTransUnit.TranslationFilePath)
            ? Tuple.Create(TranslationUnitMatch.DuplicateTranslationIdInSameFile, ctxTransUnit)
            : Tuple.Create(TranslationUnitMatch.DuplicateTranslationIdInDifferentFilesInSameModule, ctxTransUnit);
        }
        else if (symbols.TopologicalSortOrder(ctxTransUnit.TranslationModuleId, TopologicalDirection.TopDown) > symbols.TopologicalSortOrder(duplicateCtxTransUnit.TranslationModuleId, TopologicalDirection.TopDown))
        {
          // Reached when this module's top-down order is higher than the first match's module, for
          // example 5 against 2. An equal or lower order falls to the plain other-module label.
          results[i] = Tuple.Create(TranslationUnitMatch.DuplicateTranslationIdInOtherModuleWithLowerTopologicalOrder, ctxTransUnit);
        }
        else
        {
          results[i] = Tuple.Create(TranslationUnitMatch.DuplicateTranslationIdInOtherModule, ctxTransUnit);
        }
      }
    }
  }
}
