/*
 * Turns the module-level tables of a workspace index into keyed record streams. Each dump method
 * reads one collection from ctx.index.Data and converts every module GUID into a string key
 * through Normalization.canonicalModuleGuid and then Identity.composeModuleKey. It builds one
 * record per entry, pairs it with its key values, and passes the lazy sequence, a stream name and
 * the key column names to writeStream, returning whatever writeStream returns. The nested record
 * classes fix each stream's JSON property names and order and supply value equality, hashing,
 * ordinal ordering and text formatting. The static helpers hold the hash mixing step and the
 * longer ModuleRecord and ModuleFileRecord comparisons, which several members share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Services.Dump.Canonical.SymbolIndex
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class ModuleStreams
  {
    /// <summary>
    /// Mixes one field hash into a running accumulator: the accumulator shifted left by 6, plus the
    /// accumulator shifted right by 2 (an arithmetic shift, so the sign is kept), plus the new
    /// hash, plus a fixed constant. Every record hash in this file starts at 0 and feeds its fields
    /// from the last declared to the first, so reordering the calls changes every hash. Worked
    /// step: HashStep(0, 5) = -1640531527 + (5 + (0 + 0)) = -1640531522.
    /// </summary>
    private static int HashStep(int acc, int hash)
    {
      return -1640531527 + (hash + ((acc << 6) + (acc >> 2)));
    }
    
    /// <summary>
    /// Unwraps an F# option into a nullable bool. None is represented as null and maps to a null
    /// bool?, Some true gives true and Some false gives false, so callers keep "not set" distinct
    /// from false.
    /// </summary>
    internal static bool? optBool(FSharpOption<bool> b)
    {
      return b != null ? b.Value : default(bool?);
    }
    
    /// <summary>
    /// Chooses the text by the union tag alone. Tag 1 gives "PackageModule", tag 2 gives
    /// "PackageCacheModule", and every other tag, 0 included, gives "Workspace". A case added to
    /// ModuleSource later is reported as "Workspace" unless it gets its own branch here.
    /// </summary>
    internal static string moduleSourceText(Workspace.ModuleSource src)
    {
      switch (src.Tag)
      {
        case 1:
          return "PackageModule";
        case 2:
          return "PackageCacheModule";
        default:
          return "Workspace";
      }
    }
    
    /// <summary>
    /// Returns null when there is no target. Otherwise IsCloud is tested first and wins. An Other
    /// case yields "Other:" followed by its payload, and any remaining case reads "OnPremise".
    /// Example: Other carrying "Custom" becomes "Other:Custom".
    /// </summary>
    internal static string? moduleTargetText(FSharpOption<Workspace.ModuleTarget> target)
    {
      return target != null ? target.Value.IsCloud ? "Cloud" : target.Value is Workspace.ModuleTarget.Other other ? "Other:" + other.Item : "OnPremise" : null;
    }
    
    /// <summary>
    /// Materializes the sequence to an array and sorts it with string.CompareOrdinal, so the order
    /// follows UTF-16 code units and does not depend on the current culture. Example: ["b", "B",
    /// "a"] becomes ["B", "a", "b"], because uppercase letters have lower code units. Duplicates
    /// are kept, and an empty input yields an empty array.
    /// </summary>
    internal static string[] sortedOrdinal(IEnumerable<string> items)
    {
      return ArrayModule.SortWith(FuncConvert.FromFunc((string a, string b) => string.CompareOrdinal(a, b)), SeqModule.ToArray(items));
    }
    
    /// <summary>
    /// Emits one ModuleRecord per module in ModulesByGuid.Values, in the order of that array, with
    /// the module key as the single key column. Every list inside a record is sorted, so the same
    /// module gives identical arrays whatever order its source lists had. SeqModule.Map is lazy:
    /// the per-module work, key composition included, runs only while writeStream enumerates seq,
    /// so any exception from normalization surfaces inside that call.
    /// </summary>
    internal static (int, string) dumpModulesByGuid(Producer.WorkspaceContext ctx)
    {
      IEnumerable<Tuple<ModuleRecord, string[]>> seq;
      ImmutableArray<Workspace.Module> mods = ctx.index.Data.ModulesByGuid.Values;
      seq = SeqModule.Map(FuncConvert.FromFunc((Workspace.Module m) =>
      {
        // A key is built in two steps. The GUID's default ToString text is canonicalized first and
        // then passed to composeModuleKey. The string used as the key sits two item levels inside
        // the composed result.
        var _1 = Normalization.canonicalModuleGuid(m.Id.ToString());
        var _2 = Identity.composeModuleKey(_1);
        string mk = _2.item.item;
        // ID ranges are sorted by FromIndex and then by ToIndex. Example: [(50,60), (10,20),
        // (10,15)] becomes [(10,15), (10,20), (50,60)]. Overlapping and duplicate ranges are kept
        // as they are; nothing is merged.
        IdRangeRecord[] idRanges = SeqModule.ToArray(SeqModule.SortWith(
          FuncConvert.FromFunc((IdRangeRecord a, IdRangeRecord b) =>
          {
            int c = a.FromIndex.CompareTo(b.FromIndex);
            return c != 0 ? c : a.ToIndex.CompareTo(b.ToIndex);
          }),
          SeqModule.Map(FuncConvert.FromFunc((Workspace.IdRange r) => new IdRangeRecord(r.From, r.To)), m.IdRanges)));
        // Each dependency GUID is reduced to a module key through the same canonicalization as the
        // module itself, so these strings can be matched against the moduleKey values of this
        // stream and of the other module streams. The keys are then sorted ordinally.
        string[] depKeys = sortedOrdinal(SeqModule.Map(FuncConvert.FromFunc((Workspace.ModuleDependency d) =>
        {
          var _1_1 = Normalization.canonicalModuleGuid(d.Id.ToString());
          var _2_1 = Identity.composeModuleKey(_1_1);
          return _2_1.item.item;
        }), m.Dependencies));
        // Preprocessor symbols are unwrapped to their text before the ordinal sort.
        string[] symbols = sortedOrdinal(SeqModule.Map(FuncConvert.FromFunc((Syntax.PreprocessorSymbol s) => s.Item), m.PreprocessorSymbols));
        // Absent runtime, platform and application options become null strings, not empty strings.
        string runtime = m.Runtime != null ? m.Runtime.Value : null;
        string platform = m.Platform != null ? m.Platform.Value : null;
        string application = m.Application != null ? m.Application.Value : null;
        // The target text and the two flags go through moduleTargetText and optBool. Features and
        // supported locales are sorted here as well, while name, publisher, version and brief are
        // copied unchanged. The key array holds only mk, matching the single key column passed to
        // writeStream.
        return Tuple.Create(new ModuleRecord(mk, m.Name, m.Publisher, m.Version, m.Brief, runtime, platform, application, moduleTargetText(m.Target), optBool(m.ShowMyCode), optBool(m.PropagateDependencies), idRanges, sortedOrdinal(m.Features), sortedOrdinal(m.SupportedLocales), symbols, depKeys), new string[]
          {
            mk
          });
      }), mods);
      return writeStream<ModuleRecord>(ctx, "symbolIndex/modules/modulesByGuid", new string[]
        {
          "moduleKey"
        }
        , seq);
    }
    
    /// <summary>
    /// Writes one record per entry of ModuleSourceByModule, with the source kind rendered by
    /// moduleSourceText. Records follow the enumeration order of the frozen dictionary, which is
    /// not a key order, and this method applies no sort of its own.
    /// </summary>
    internal static (int, string) dumpModuleSourceByModule(Producer.WorkspaceContext ctx)
    {
      IEnumerable<Tuple<ModuleSourceRecord, string[]>> seq;
      // The dictionary key is the module GUID. It goes through the same two-step key composition
      // as in dumpModulesByGuid, so these keys line up with module records.
      FrozenDictionary<Guid, Workspace.ModuleSource> src = ctx.index.Data.ModuleSourceByModule;
      seq = SeqModule.Map(FuncConvert.FromFunc((KeyValuePair<Guid, Workspace.ModuleSource> kvp) =>
      {
        var _1 = Normalization.canonicalModuleGuid(kvp.Key.ToString());
        var _2 = Identity.composeModuleKey(_1);
        string mk = _2.item.item;
        return Tuple.Create(new ModuleSourceRecord(mk, moduleSourceText(kvp.Value)), new string[]
          {
            mk
          });
      })
      , (IEnumerable<KeyValuePair<Guid, Workspace.ModuleSource>>)src
      );
      return writeStream<ModuleSourceRecord>(ctx, "symbolIndex/modules/moduleSourceByModule", new string[]
        {
          "moduleKey"
        }
        , seq);
    }
    
    /// <summary>
    /// Writes each module's integer from ModuleTopologyMap as its rank next to the module key. The
    /// value is passed through unchanged, so the numbering the index assigned appears verbatim in
    /// the stream.
    /// </summary>
    internal static (int, string) dumpModuleTopology(Producer.WorkspaceContext ctx)
    {
      IEnumerable<Tuple<ModuleTopologyRecord, string[]>> seq;
      FrozenDictionary<Guid, int> topo = ctx.index.Data.ModuleTopologyMap;
      seq = SeqModule.Map(FuncConvert.FromFunc((KeyValuePair<Guid, int> kvp) =>
      {
        var _1 = Normalization.canonicalModuleGuid(kvp.Key.ToString());
        var _2 = Identity.composeModuleKey(_1);
        string mk = _2.item.item;
        return Tuple.Create(new ModuleTopologyRecord(mk, kvp.Value), new string[]
          {
            mk
          });
      })
      , (IEnumerable<KeyValuePair<Guid, int>>)topo
      );
      return writeStream<ModuleTopologyRecord>(ctx, "symbolIndex/modules/moduleTopologyMap", new string[]
        {
          "moduleKey"
        }
        , seq);
    }
    
    /// <summary>
    /// Writes one edge record per triple of the dependency graph, using only the Subject and Object
    /// GUIDs of each triple. Both ends get the same key composition as module records. Each edge is
    /// keyed by the pair, so this stream has two key columns, in subject then object order.
    /// </summary>
    internal static (int, string) dumpModuleDependencyGraph(Producer.WorkspaceContext ctx)
    {
      IEnumerable<Tuple<ModuleDependencyEdgeRecord, string[]>> seq = SeqModule.Map(FuncConvert.FromFunc((Vallavan.Basis.Graph.Triple<Guid, Vallavan.Index.DependsOn> t) =>
      {
        var _1 = Normalization.canonicalModuleGuid(t.Subject.ToString());
        var _2 = Identity.composeModuleKey(_1);
        string sk = _2.item.item;
        var _1_1 = Normalization.canonicalModuleGuid(t.Object.ToString());
        var _2_1 = Identity.composeModuleKey(_1_1);
        string ok = _2_1.item.item;
        return Tuple.Create(new ModuleDependencyEdgeRecord(sk, ok), new string[]
          {
            sk,
            ok
          });
      })
      , ctx.index.Data.ModuleDependencyGraph.SequentialTriples());
      // The order of the key column names matches the order of the key array { sk, ok } built for
      // each record.
      return writeStream<ModuleDependencyEdgeRecord>(ctx, "symbolIndex/modules/moduleDependencyGraph", new string[]
        {
          "subjectKey",
          "objectKey"
        }
        , seq);
    }
    
    /// <summary>
    /// Record building happens in the iterator ModuleScopeNodeSequence, which is only created here;
    /// its loops run while writeStream consumes it. The key columns are the module key then the
    /// namespace key, matching the two-element key arrays that the iterator yields.
    /// </summary>
    internal static (int, string) dumpModuleScopeNodes(Producer.WorkspaceContext ctx)
    {
      IEnumerable<Tuple<ModuleScopeNodeRecord, string[]>> seq = ModuleStreams.ModuleScopeNodeSequence(ctx);
      return writeStream<ModuleScopeNodeRecord>(ctx, "symbolIndex/modules/moduleScopes_nodes", new string[]
        {
          "moduleKey",
          "namespaceKey"
        }
        , seq);
    }
    
    /// <summary>
    /// Same pattern as the node stream. ModuleScopeEdgeSequence yields subject and object module
    /// keys, in the order of the two key column names given here.
    /// </summary>
    internal static (int, string) dumpModuleScopeEdges(Producer.WorkspaceContext ctx)
    {
      IEnumerable<Tuple<ModuleScopeEdgeRecord, string[]>> seq = ModuleStreams.ModuleScopeEdgeSequence(ctx);
      return writeStream<ModuleScopeEdgeRecord>(ctx, "symbolIndex/modules/moduleScopes_edges", new string[]
        {
          "subjectKey",
          "objectKey"
        }
        , seq);
    }
    
    /// <summary>
    /// Records, for each module file, which manifest format it is and whether reading it into a
    /// module failed. A failed read keeps the exception's full type name and message. A successful
    /// read leaves both null, so hasParseError is true exactly when the two error fields come from
    /// an exception.
    /// </summary>
    internal static (int, string) dumpModuleFilesByGuid(Producer.WorkspaceContext ctx)
    {
      IEnumerable<Tuple<ModuleFileRecord, string[]>> seq;
      FrozenDictionary<Guid, Workspace.ModuleFile> mf = ctx.index.Data.ModuleFilesByGuid;
      seq = SeqModule.Map(FuncConvert.FromFunc((KeyValuePair<Guid, Workspace.ModuleFile> kvp) =>
      {
        var _1 = Normalization.canonicalModuleGuid(kvp.Key.ToString());
        var _2 = Identity.composeModuleKey(_1);
        string mk = _2.item.item;
        Workspace.ModuleFile f = kvp.Value;
        bool hasErr;
        string _1_1, _2_1;
        // f.Module holds either the parsed module or the exception raised while producing it. This
        // stream uses only which of the two it is.
        FSharpResult<Workspace.Module, Exception> _3 = f.Module;
        // Tag 1 is the Error case of the F# Result. The other tag, Ok, takes the else branch, and
        // the parsed module itself is not read.
        if (_3.Tag == 1)
        {
          Exception ex = _3.ErrorValue;
          hasErr = true;
          // GetType() gives the runtime type, so a derived exception is recorded under its own
          // namespace-qualified name, not as System.Exception.
          _1_1 = ex.GetType().FullName;
          _2_1 = ex.Message;
        }
        else
        {
          hasErr = false;
          _1_1 = null;
          _2_1 = null;
        }
        
        string errType = _1_1;
        string errMsg = _2_1;
        string _1_2 = mk;
        string _2_2;
        // File type tag 1 is reported as "NavxManifestXml", and every other tag becomes "AppJson".
        // Example: a file whose FileType tag is 0 and whose Module holds an Error comes out with
        // fileType "AppJson", hasParseError true, and the exception's type name and message.
        if (f.FileType.Tag == 1)
        {
          _2_2 = "NavxManifestXml";
        }
        else
        {
          _2_2 = "AppJson";
        }
        
        string ft = _2_2;
        return Tuple.Create(new ModuleFileRecord(_1_2, ft, hasErr, errType, errMsg), new string[]
          {
            mk
          });
      })
      , (IEnumerable<KeyValuePair<Guid, Workspace.ModuleFile>>)mf
      );
      return writeStream<ModuleFileRecord>(ctx, "symbolIndex/modules/moduleFilesByGuid", new string[]
        {
          "moduleKey"
        }
        , seq);
    }
    
    /// <summary>
    /// Describes the file provider registered for each module. The record holds the full name of
    /// the provider's metadata type, its metadata id and, when the provider has a root directory,
    /// that directory's path as transformed in the branch below. The key column is the module key,
    /// as in the other per-module streams.
    /// </summary>
    internal static (int, string) dumpModuleFileProviders(Producer.WorkspaceContext ctx)
    {
      IEnumerable<Tuple<ModuleFileProviderRecord, string[]>> seq;
      FrozenDictionary<Guid, FileSystem.IFileProvider> fps = ctx.index.Data.ModuleFileProviders;
      seq = SeqModule.Map(FuncConvert.FromFunc((KeyValuePair<Guid, FileSystem.IFileProvider> kvp) =>
      {
        var _1 = Normalization.canonicalModuleGuid(kvp.Key.ToString());
        var _2 = Identity.composeModuleKey(_1);
        string mk = _2.item.item;
        // Info is read once per provider and supplies all three provider fields of the record.
        FileSystem.FileProviderInfo info = kvp.Value.Info;
        string _2_1;
        FSharpOption<FileSystem.DirectoryInfo> _3 = info.RootDirectory;
        // A provider without a root gets a null rootPath. Otherwise the virtualized path name goes
        // first through workspaceRelative and then through canonicalizeExtractedAppPath, in that
        // order.
        if (_3 != null)
        {
          FSharpOption<FileSystem.DirectoryInfo> _2_4 = _3;
          FileSystem.DirectoryInfo _3_1 = _2_4.Value;
          _2_1 = Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, _3_1.Path.Virtualize.Name));
        }
        else
        {
          _2_1 = null;
        }
        
        string rp = _2_1;
        // MetadataType.FullName goes into providerType and MetadataId into providerDescriptor. rp
        // stays null for providers without a root directory.
        return Tuple.Create(new ModuleFileProviderRecord(mk, info.MetadataType.FullName, info.MetadataId, rp), new string[]
          {
            mk
          });
      })
      , (IEnumerable<KeyValuePair<Guid, FileSystem.IFileProvider>>)fps
      );
      return writeStream<ModuleFileProviderRecord>(ctx, "symbolIndex/modules/moduleFileProviders", new string[]
        {
          "moduleKey"
        }
        , seq);
    }
    
    /// <summary>
    /// Lazy iterator that yields one node per declared namespace of every module scope, keyed by
    /// module key and namespace key. Nothing runs until the sequence is enumerated, and each new
    /// enumeration walks ModuleScopes again. A scope with no declared namespaces yields no records,
    /// so its module does not appear in the node stream.
    /// </summary>
    private static IEnumerable<Tuple<ModuleScopeNodeRecord, string[]>> ModuleScopeNodeSequence(Producer.WorkspaceContext ctx)
    {
      foreach (var kvp in ctx.index.Data.ModuleScopes)
      {
        var scope = kvp.Value;
        // The module key comes from the scope's own moduleId; the dictionary key of the entry is
        // not read.
        var _1 = Normalization.canonicalModuleGuid(scope.moduleId.ToString());
        var _2 = Identity.composeModuleKey(_1);
        string mk = _2.item.item;
        // The compilation unit type usage text is computed once per scope and shared by all of
        // that scope's namespace records.
        string usageText = ModuleStreams.cuTypeUsageText(scope.compilationUnitTypeUsage);
        foreach (Syntax.NamespaceName ns in scope.declaredNamespaces)
        {
          // canonicalNamespace runs twice for each namespace: once to compose the namespace key,
          // and again below for the qualifiedNamespace text. Both calls take the same ns, so the
          // key and the text are derived from the same canonical form.
          string nk = Identity.composeNamespaceKey(Producer.canonicalNamespace(ns)).item.item;
          string qn = Producer.canonicalNamespace(ns);
          yield return Tuple.Create(new ModuleScopeNodeRecord(mk, nk, qn, usageText), new string[]
            {
              mk,
              nk
            });
        }
      }
    }
    
    /// <summary>
    /// Lazy iterator producing one edge per dependency GUID listed on each scope, from the scope's
    /// module key to the dependency's module key. Duplicate GUIDs in a dependencies collection
    /// yield duplicate edges, and a scope without dependencies yields none. As with the node
    /// iterator, each enumeration re-reads ModuleScopes.
    /// </summary>
    private static IEnumerable<Tuple<ModuleScopeEdgeRecord, string[]>> ModuleScopeEdgeSequence(Producer.WorkspaceContext ctx)
    {
      foreach (var kvp in ctx.index.Data.ModuleScopes)
      {
        var scope = kvp.Value;
        var _1 = Normalization.canonicalModuleGuid(scope.moduleId.ToString());
        var _2 = Identity.composeModuleKey(_1);
        string sk = _2.item.item;
        foreach (Guid dep in scope.dependencies)
        {
          var _1_1 = Normalization.canonicalModuleGuid(dep.ToString());
          var _2_1 = Identity.composeModuleKey(_1_1);
          string ok = _2_1.item.item;
          yield return Tuple.Create(new ModuleScopeEdgeRecord(sk, ok), new string[]
            {
              sk,
              ok
            });
        }
      }
    }
    
    /// <summary>
    /// Hash for ModuleRecord. It folds all sixteen fields through HashStep in reverse declaration
    /// order, from DependencyKeyItems back to ModuleKeyText. Arrays and nullable flags are hashed
    /// through the supplied comparer, so arrays are hashed by content, not by reference. Strings
    /// use string.GetHashCode, with null counting as 0. .NET string hashes are randomized per
    /// process, so these values must not be stored or compared across runs.
    /// </summary>
    internal static int ComputeModuleRecordHash(IEqualityComparer comp, ModuleRecord record)
    {
      int hash = 0;
      hash = HashStep(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, record.DependencyKeyItems));
      hash = HashStep(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, record.PreprocessorSymbolItems));
      hash = HashStep(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, record.SupportedLocaleItems));
      hash = HashStep(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, record.FeatureItems));
      hash = HashStep(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, record.IdRangeItems));
      hash = HashStep(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, record.PropagateDependenciesFlag));
      hash = HashStep(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, record.ShowMyCodeFlag));
      hash = HashStep(hash, record.TargetText?.GetHashCode() ?? 0);
      hash = HashStep(hash, record.ApplicationText?.GetHashCode() ?? 0);
      hash = HashStep(hash, record.PlatformText?.GetHashCode() ?? 0);
      hash = HashStep(hash, record.RuntimeText?.GetHashCode() ?? 0);
      hash = HashStep(hash, record.BriefText?.GetHashCode() ?? 0);
      hash = HashStep(hash, record.VersionText?.GetHashCode() ?? 0);
      hash = HashStep(hash, record.PublisherText?.GetHashCode() ?? 0);
      hash = HashStep(hash, record.NameText?.GetHashCode() ?? 0);
      hash = HashStep(hash, record.ModuleKeyText?.GetHashCode() ?? 0);
      return hash;
    }
    
    /// <summary>
    /// Second half of ModuleRecord.Equals(ModuleRecord, IEqualityComparer). That method compares
    /// ModuleKeyText through PlatformText, and this helper covers ApplicationText through
    /// DependencyKeyItems, so together they test every field. Strings use ordinal string.Equals.
    /// Flags and arrays go through the comparer, which compares arrays element by element.
    /// </summary>
    internal static bool ModuleRecordTailEquals(ModuleRecord record, ModuleRecord obj, IEqualityComparer comp)
    {
      return string.Equals(record.ApplicationText, obj.ApplicationText)
        && string.Equals(record.TargetText, obj.TargetText)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, record.ShowMyCodeFlag, obj.ShowMyCodeFlag)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, record.PropagateDependenciesFlag, obj.PropagateDependenciesFlag)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, record.IdRangeItems, obj.IdRangeItems)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, record.FeatureItems, obj.FeatureItems)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, record.SupportedLocaleItems, obj.SupportedLocaleItems)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, record.PreprocessorSymbolItems, obj.PreprocessorSymbolItems)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, record.DependencyKeyItems, obj.DependencyKeyItems);
    }
    
    /// <summary>
    /// Second half of ModuleRecord.Equals(ModuleRecord). The caller stops at RuntimeText and this
    /// helper starts at PlatformText, so the split point differs from ModuleRecordTailEquals, but
    /// both paths cover the same sixteen fields. A field added to ModuleRecord has to be added to
    /// both helpers, to both Equals methods and to ComputeModuleRecordHash, or equal records could
    /// disagree on hash or equality.
    /// </summary>
    internal static bool ModuleRecordStructuralEquals(ModuleRecord record, ModuleRecord obj)
    {
      return string.Equals(record.PlatformText, obj.PlatformText)
        && string.Equals(record.ApplicationText, obj.ApplicationText)
        && string.Equals(record.TargetText, obj.TargetText)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(record.ShowMyCodeFlag, obj.ShowMyCodeFlag)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(record.PropagateDependenciesFlag, obj.PropagateDependenciesFlag)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(record.IdRangeItems, obj.IdRangeItems)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(record.FeatureItems, obj.FeatureItems)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(record.SupportedLocaleItems, obj.SupportedLocaleItems)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(record.PreprocessorSymbolItems, obj.PreprocessorSymbolItems)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(record.DependencyKeyItems, obj.DependencyKeyItems);
    }
    
    /// <summary>
    /// Orders ModuleFileRecord by module key, file type, error flag, error type and error message.
    /// Each string is compared ordinally, with null ordering before any non-null text. The flag
    /// step subtracts 0/1 values, so when key and file type match, a record without an error sorts
    /// before one with an error: 0 minus 1 gives -1.
    /// </summary>
    internal static int CompareModuleFileRecordsGeneric(ModuleFileRecord record, ModuleFileRecord obj)
    {
      int c = string.CompareOrdinal(record.ModuleKeyText, obj.ModuleKeyText);
      if (c != 0)
      {
        return c;
      }
      c = string.CompareOrdinal(record.FileTypeText, obj.FileTypeText);
      if (c != 0)
      {
        return c;
      }
      c = (record.HasParseErrorFlag ? 1 : 0) - (obj.HasParseErrorFlag ? 1 : 0);
      if (c != 0)
      {
        return c;
      }
      c = string.CompareOrdinal(record.ParseErrorTypeText, obj.ParseErrorTypeText);
      if (c != 0)
      {
        return c;
      }
      return string.CompareOrdinal(record.ParseErrorMessageText, obj.ParseErrorMessageText);
    }
    
    /// <summary>
    /// Backs the IComparer overload of ModuleFileRecord.CompareTo. It runs the same five
    /// comparisons in the same order as CompareModuleFileRecordsGeneric, so both comparison entry
    /// points give the same result for every pair of records.
    /// </summary>
    internal static int CompareModuleFileRecordsOrdinal(ModuleFileRecord record, ModuleFileRecord obj)
    {
      int c = string.CompareOrdinal(record.ModuleKeyText, obj.ModuleKeyText);
      if (c != 0)
      {
        return c;
      }
      c = string.CompareOrdinal(record.FileTypeText, obj.FileTypeText);
      if (c != 0)
      {
        return c;
      }
      c = (record.HasParseErrorFlag ? 1 : 0) - (obj.HasParseErrorFlag ? 1 : 0);
      if (c != 0)
      {
        return c;
      }
      c = string.CompareOrdinal(record.ParseErrorTypeText, obj.ParseErrorTypeText);
      if (c != 0)
      {
        return c;
      }
      return string.CompareOrdinal(record.ParseErrorMessageText, obj.ParseErrorMessageText);
    }
    
    /// <summary>
    /// Immutable pair of integer bounds, serialized with the property names "from" and "to".
    /// Ordering, equality and hashing all use both bounds, so two ranges are equal only when both
    /// ends match. The bounds are stored exactly as passed.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class IdRangeRecord : IEquatable<IdRangeRecord>, IStructuralEquatable, IComparable<IdRangeRecord>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// The backing fields are hidden from the debugger, so only the read-only From and To
      /// properties show there.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int FromIndex;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int ToIndex;
      
      /// <summary>
      /// JsonPropertyName and JsonPropertyOrder fix each property's serialized name and position,
      /// so renaming a C# property does not change the JSON output. The same pattern fixes the JSON
      /// shape of every record class in this file.
      /// </summary>
      [JsonPropertyOrder(0)]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [JsonPropertyName("from")]
      public int From { [DebuggerNonUserCode]
        get { return FromIndex; } }
      
      [JsonPropertyOrder(1)]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [JsonPropertyName("to")]
      public int To { [DebuggerNonUserCode]
        get { return ToIndex; } }
      /// <summary>
      /// DynamicDependency keeps this type's fields and properties when the application is trimmed,
      /// so reflection-based JSON serialization can still find them.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.IdRangeRecord))]
      
      public IdRangeRecord(int from, int to)
      {
        FromIndex = from;
        ToIndex = to;
      }
      
      /// <summary>
      /// Formats the record with F#'s %+A structured printer. This text is for display and is
      /// separate from the JSON form.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IdRangeRecord, string>>(new PrintfFormat<FSharpFunc<IdRangeRecord, string>, Unit, string, string, IdRangeRecord>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// A null argument returns 1, so null orders before any instance. Otherwise From decides and
      /// To breaks ties, the same order dumpModulesByGuid uses when sorting a module's ranges.
      /// </summary>
      public int CompareTo(IdRangeRecord obj)
      {
        if (obj == null)
        {
          return 1;
        }
        int c = FromIndex.CompareTo(obj.FromIndex);
        return c != 0 ? c : ToIndex.CompareTo(obj.ToIndex);
      }
      
      /// <summary>
      /// Casts the argument, so an object of another type throws InvalidCastException, while null
      /// reaches the typed overload and yields 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return this.CompareTo((IdRangeRecord)obj);
      }
      
      /// <summary>
      /// The comparer argument is not consulted; ordering is always the plain integer order of the
      /// two bounds.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        return this.CompareTo((IdRangeRecord)obj);
      }
      
      /// <summary>
      /// Folds ToIndex first and FromIndex second through HashStep, ignoring comp. For from 10, to
      /// 20, the first step is HashStep(0, 20) = -1640531527 + 20 = -1640531507, and that
      /// accumulator is then mixed with 10.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = HashStep(hash, ToIndex);
        hash = HashStep(hash, FromIndex);
        return hash;
      }
      
      /// <summary>
      /// The parameterless hash routes through the comparer overload with F#'s generic equality
      /// comparer, so both entry points return the same value. Every record class below follows the
      /// same pattern.
      /// </summary>
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      /// <summary>
      /// Field-by-field integer equality. comp plays no part, so the structural and plain Equals
      /// overloads agree.
      /// </summary>
      public bool Equals(IdRangeRecord obj, IEqualityComparer comp)
      {
        return obj != null && FromIndex == obj.FromIndex && ToIndex == obj.ToIndex;
      }
      
      /// <summary>
      /// An argument of another type, or null, is simply unequal rather than an error.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        IdRangeRecord other = obj as IdRangeRecord;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      public bool Equals(IdRangeRecord obj)
      {
        return obj != null && FromIndex == obj.FromIndex && ToIndex == obj.ToIndex;
      }
      
      public override bool Equals(object obj)
      {
        IdRangeRecord other = obj as IdRangeRecord;
        return other != null ? this.Equals(other) : false;
      }
    }
    /// <summary>
    /// Serialized shape of one module in the modulesByGuid stream. It holds identity and
    /// descriptive strings, the rendered target, two optional flags and five arrays. It supports
    /// equality and hashing but not ordering. The arrays are stored and returned by reference, so
    /// mutating an array obtained from a property also changes this record and its hash.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModuleRecord : IEquatable<ModuleRecord>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ModuleKeyText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string NameText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string PublisherText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string VersionText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string BriefText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string RuntimeText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string PlatformText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ApplicationText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string TargetText;
      /// <summary>
      /// A null flag means the module's option was absent, as optBool produces for None.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool? ShowMyCodeFlag;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool? PropagateDependenciesFlag;
      /// <summary>
      /// When built by dumpModulesByGuid, this array is sorted by from and then to; the record
      /// itself does not sort or copy it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ModuleStreams.IdRangeRecord[] IdRangeItems;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string[] FeatureItems;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string[] SupportedLocaleItems;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string[] PreprocessorSymbolItems;
      /// <summary>
      /// Holds composed module keys, not raw GUIDs, sorted ordinally by dumpModulesByGuid.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string[] DependencyKeyItems;
      
      /// <summary>
      /// The sixteen properties serialize in positions 0 to 15, which match the constructor's
      /// parameter order and the field numbers in CompilationMapping.
      /// </summary>
      [JsonPropertyOrder(0)]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [JsonPropertyName("moduleKey")]
      public string ModuleKey { [DebuggerNonUserCode]
        get { return ModuleKeyText; } }
      
      [JsonPropertyOrder(1)]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [JsonPropertyName("name")]
      public string Name { [DebuggerNonUserCode]
        get { return NameText; } }
      
      [JsonPropertyOrder(2)]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      [JsonPropertyName("publisher")]
      public string Publisher { [DebuggerNonUserCode]
        get { return PublisherText; } }
      
      [JsonPropertyOrder(3)]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      [JsonPropertyName("version")]
      public string Version { [DebuggerNonUserCode]
        get { return VersionText; } }
      
      [JsonPropertyOrder(4)]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      [JsonPropertyName("brief")]
      public string Brief { [DebuggerNonUserCode]
        get { return BriefText; } }
      
      [JsonPropertyOrder(5)]
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      [JsonPropertyName("runtime")]
      public string Runtime { [DebuggerNonUserCode]
        get { return RuntimeText; } }
      
      [JsonPropertyOrder(6)]
      [CompilationMapping(SourceConstructFlags.Field, 6)]
      [JsonPropertyName("platform")]
      public string Platform { [DebuggerNonUserCode]
        get { return PlatformText; } }
      
      [JsonPropertyOrder(7)]
      [CompilationMapping(SourceConstructFlags.Field, 7)]
      [JsonPropertyName("application")]
      public string Application { [DebuggerNonUserCode]
        get { return ApplicationText; } }
      
      [JsonPropertyOrder(8)]
      [CompilationMapping(SourceConstructFlags.Field, 8)]
      [JsonPropertyName("target")]
      public string Target { [DebuggerNonUserCode]
        get { return TargetText; } }
      
      /// <summary>
      /// showMyCode and propagateDependencies are nullable, so a module that leaves them unset
      /// carries null for them.
      /// </summary>
      [JsonPropertyOrder(9)]
      [CompilationMapping(SourceConstructFlags.Field, 9)]
      [JsonPropertyName("showMyCode")]
      public bool? ShowMyCode { [DebuggerNonUserCode]
        get { return ShowMyCodeFlag; } }
      
      [JsonPropertyOrder(10)]
      [CompilationMapping(SourceConstructFlags.Field, 10)]
      [JsonPropertyName("propagateDependencies")]
      public bool? PropagateDependencies { [DebuggerNonUserCode]
        get { return PropagateDependenciesFlag; } }
      
      [JsonPropertyOrder(11)]
      [CompilationMapping(SourceConstructFlags.Field, 11)]
      [JsonPropertyName("idRanges")]
      public ModuleStreams.IdRangeRecord[] IdRanges { [DebuggerNonUserCode]
        get { return IdRangeItems; } }
      
      [JsonPropertyOrder(12)]
      [CompilationMapping(SourceConstructFlags.Field, 12)]
      [JsonPropertyName("features")]
      public string[] Features { [DebuggerNonUserCode]
        get { return FeatureItems; } }
      
      [JsonPropertyOrder(13)]
      [CompilationMapping(SourceConstructFlags.Field, 13)]
      [JsonPropertyName("supportedLocales")]
      public string[] SupportedLocales { [DebuggerNonUserCode]
        get { return SupportedLocaleItems; } }
      
      [JsonPropertyOrder(14)]
      [CompilationMapping(SourceConstructFlags.Field, 14)]
      [JsonPropertyName("preprocessorSymbols")]
      public string[] PreprocessorSymbols { [DebuggerNonUserCode]
        get { return PreprocessorSymbolItems; } }
      
      [JsonPropertyOrder(15)]
      [CompilationMapping(SourceConstructFlags.Field, 15)]
      [JsonPropertyName("dependencyKeys")]
      public string[] DependencyKeys { [DebuggerNonUserCode]
        get { return DependencyKeyItems; } }
      /// <summary>
      /// Takes all sixteen values positionally and stores them without copying or validation. Many
      /// of the parameters are strings, so a swapped argument still compiles; the argument order
      /// must match the declared order exactly.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.ModuleRecord))]
      
      public ModuleRecord(string moduleKey, string name, string publisher, string version, string brief, string runtime, string platform, string application, string target, bool? showMyCode, bool? propagateDependencies, ModuleStreams.IdRangeRecord[] idRanges, string[] features, string[] supportedLocales, string[] preprocessorSymbols, string[] dependencyKeys)
      {
        ModuleKeyText = moduleKey;
        NameText = name;
        PublisherText = publisher;
        VersionText = version;
        BriefText = brief;
        RuntimeText = runtime;
        PlatformText = platform;
        ApplicationText = application;
        TargetText = target;
        ShowMyCodeFlag = showMyCode;
        PropagateDependenciesFlag = propagateDependencies;
        IdRangeItems = idRanges;
        FeatureItems = features;
        SupportedLocaleItems = supportedLocales;
        PreprocessorSymbolItems = preprocessorSymbols;
        DependencyKeyItems = dependencyKeys;
      }
      
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleRecord, string>>(new PrintfFormat<FSharpFunc<ModuleRecord, string>, Unit, string, string, ModuleRecord>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// Delegates to ComputeModuleRecordHash, so both hash overloads fold the fields in the same
      /// order. The parameterless overload passes F#'s generic equality comparer.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        return ModuleStreams.ComputeModuleRecordHash(comp, this);
      }
      
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      /// <summary>
      /// Compares the identity and descriptive strings through PlatformText ordinally, then hands
      /// the remaining fields to ModuleRecordTailEquals with the same comparer. A null argument
      /// gives false, and the &amp;&amp; chain stops at the first field that differs.
      /// </summary>
      public bool Equals(ModuleStreams.ModuleRecord obj, IEqualityComparer comp)
      {
        return obj != null
          && string.Equals(ModuleKeyText, obj.ModuleKeyText)
          && string.Equals(NameText, obj.NameText)
          && string.Equals(PublisherText, obj.PublisherText)
          && string.Equals(VersionText, obj.VersionText)
          && string.Equals(BriefText, obj.BriefText)
          && string.Equals(RuntimeText, obj.RuntimeText)
          && string.Equals(PlatformText, obj.PlatformText)
          && ModuleStreams.ModuleRecordTailEquals(this, obj, comp);
      }
      
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ModuleRecord other = obj as ModuleRecord;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      /// <summary>
      /// Plain equality compares the strings through RuntimeText here and lets
      /// ModuleRecordStructuralEquals handle the rest with F#'s ER equality, which compares the
      /// flags by value and the arrays element by element.
      /// </summary>
      public bool Equals(ModuleStreams.ModuleRecord obj)
      {
        return obj != null
          && string.Equals(ModuleKeyText, obj.ModuleKeyText)
          && string.Equals(NameText, obj.NameText)
          && string.Equals(PublisherText, obj.PublisherText)
          && string.Equals(VersionText, obj.VersionText)
          && string.Equals(BriefText, obj.BriefText)
          && string.Equals(RuntimeText, obj.RuntimeText)
          && ModuleStreams.ModuleRecordStructuralEquals(this, obj);
      }
      
      public override bool Equals(object obj)
      {
        ModuleRecord other = obj as ModuleRecord;
        return other != null ? this.Equals(other) : false;
      }
    }
    /// <summary>
    /// Pairs a module key with the source-kind text from moduleSourceText. Ordering is by key and
    /// then by source text, both ordinal, with null before non-null.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModuleSourceRecord : IEquatable<ModuleSourceRecord>, IStructuralEquatable, IComparable<ModuleSourceRecord>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ModuleKeyText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string SourceText;
      
      [JsonPropertyOrder(0)]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [JsonPropertyName("moduleKey")]
      public string ModuleKey { [DebuggerNonUserCode]
        get { return ModuleKeyText; } }
      
      [JsonPropertyOrder(1)]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [JsonPropertyName("source")]
      public string Source { [DebuggerNonUserCode]
        get { return SourceText; } }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.ModuleSourceRecord))]
      
      public ModuleSourceRecord(string moduleKey, string source)
      {
        ModuleKeyText = moduleKey;
        SourceText = source;
      }
      
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleSourceRecord, string>>(new PrintfFormat<FSharpFunc<ModuleSourceRecord, string>, Unit, string, string, ModuleSourceRecord>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// A null argument returns 1. Otherwise the key decides, and the source text only breaks ties
      /// between equal keys.
      /// </summary>
      public int CompareTo(ModuleSourceRecord obj)
      {
        if (obj == null)
        {
          return 1;
        }
        int c = string.CompareOrdinal(ModuleKeyText, obj.ModuleKeyText);
        return c != 0 ? c : string.CompareOrdinal(SourceText, obj.SourceText);
      }
      
      public int CompareTo(object obj)
      {
        return this.CompareTo((ModuleSourceRecord)obj);
      }
      
      public int CompareTo(object obj, IComparer comp)
      {
        return this.CompareTo((ModuleSourceRecord)obj);
      }
      
      /// <summary>
      /// The hash folds SourceText before ModuleKeyText, and a null string contributes 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = HashStep(hash, SourceText?.GetHashCode() ?? 0);
        hash = HashStep(hash, ModuleKeyText?.GetHashCode() ?? 0);
        return hash;
      }
      
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      public bool Equals(ModuleSourceRecord obj, IEqualityComparer comp)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && string.Equals(SourceText, obj.SourceText);
      }
      
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ModuleSourceRecord other = obj as ModuleSourceRecord;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      public bool Equals(ModuleSourceRecord obj)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && string.Equals(SourceText, obj.SourceText);
      }
      
      public override bool Equals(object obj)
      {
        ModuleSourceRecord other = obj as ModuleSourceRecord;
        return other != null ? this.Equals(other) : false;
      }
    }
    /// <summary>
    /// Pairs a module key with the rank taken from ModuleTopologyMap. Sorting orders by key first,
    /// so rank only breaks ties between equal keys, and a sorted list of these records is not
    /// ordered by rank.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModuleTopologyRecord : IEquatable<ModuleTopologyRecord>, IStructuralEquatable, IComparable<ModuleTopologyRecord>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ModuleKeyText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int RankValue;
      
      [JsonPropertyOrder(0)]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [JsonPropertyName("moduleKey")]
      public string ModuleKey { [DebuggerNonUserCode]
        get { return ModuleKeyText; } }
      
      [JsonPropertyOrder(1)]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [JsonPropertyName("rank")]
      public int Rank { [DebuggerNonUserCode]
        get { return RankValue; } }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.ModuleTopologyRecord))]
      
      public ModuleTopologyRecord(string moduleKey, int rank)
      {
        ModuleKeyText = moduleKey;
        RankValue = rank;
      }
      
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleTopologyRecord, string>>(new PrintfFormat<FSharpFunc<ModuleTopologyRecord, string>, Unit, string, string, ModuleTopologyRecord>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// Example: for ("k", 2) and ("k", 5) the keys compare equal, so 2.CompareTo(5) returns a
      /// negative value and the rank-2 record sorts first.
      /// </summary>
      public int CompareTo(ModuleTopologyRecord obj)
      {
        if (obj == null)
        {
          return 1;
        }
        int c = string.CompareOrdinal(ModuleKeyText, obj.ModuleKeyText);
        return c != 0 ? c : RankValue.CompareTo(obj.RankValue);
      }
      
      public int CompareTo(object obj)
      {
        return this.CompareTo((ModuleTopologyRecord)obj);
      }
      
      public int CompareTo(object obj, IComparer comp)
      {
        return this.CompareTo((ModuleTopologyRecord)obj);
      }
      
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        // The rank is mixed in first, then the key's string hash, or 0 for a null key.
        hash = HashStep(hash, RankValue);
        hash = HashStep(hash, ModuleKeyText?.GetHashCode() ?? 0);
        return hash;
      }
      
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      public bool Equals(ModuleTopologyRecord obj, IEqualityComparer comp)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && RankValue == obj.RankValue;
      }
      
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ModuleTopologyRecord other = obj as ModuleTopologyRecord;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      public bool Equals(ModuleTopologyRecord obj)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && RankValue == obj.RankValue;
      }
      
      public override bool Equals(object obj)
      {
        ModuleTopologyRecord other = obj as ModuleTopologyRecord;
        return other != null ? this.Equals(other) : false;
      }
    }
    /// <summary>
    /// Directed edge between two composed module keys, subject first. Ordering groups edges by
    /// subject key and then by object key, both ordinal. Equality requires both ends to match, so
    /// an edge and its reverse are distinct records.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModuleDependencyEdgeRecord : IEquatable<ModuleDependencyEdgeRecord>, IStructuralEquatable, IComparable<ModuleDependencyEdgeRecord>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string SubjectKeyText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ObjectKeyText;
      
      [JsonPropertyOrder(0)]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [JsonPropertyName("subjectKey")]
      public string SubjectKey { [DebuggerNonUserCode]
        get { return SubjectKeyText; } }
      
      [JsonPropertyOrder(1)]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [JsonPropertyName("objectKey")]
      public string ObjectKey { [DebuggerNonUserCode]
        get { return ObjectKeyText; } }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.ModuleDependencyEdgeRecord))]
      
      public ModuleDependencyEdgeRecord(string subjectKey, string objectKey)
      {
        SubjectKeyText = subjectKey;
        ObjectKeyText = objectKey;
      }
      
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleDependencyEdgeRecord, string>>(new PrintfFormat<FSharpFunc<ModuleDependencyEdgeRecord, string>, Unit, string, string, ModuleDependencyEdgeRecord>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// A null argument returns 1. Example: edges (A, C) and (A, B) have the same subject, so the
      /// object keys decide and (A, B) sorts first.
      /// </summary>
      public int CompareTo(ModuleDependencyEdgeRecord obj)
      {
        if (obj == null)
        {
          return 1;
        }
        int c = string.CompareOrdinal(SubjectKeyText, obj.SubjectKeyText);
        return c != 0 ? c : string.CompareOrdinal(ObjectKeyText, obj.ObjectKeyText);
      }
      
      public int CompareTo(object obj)
      {
        return this.CompareTo((ModuleDependencyEdgeRecord)obj);
      }
      
      public int CompareTo(object obj, IComparer comp)
      {
        return this.CompareTo((ModuleDependencyEdgeRecord)obj);
      }
      
      /// <summary>
      /// The object key is folded before the subject key. HashStep is not symmetric in its
      /// arguments, so an edge and its reverse usually hash differently.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = HashStep(hash, ObjectKeyText?.GetHashCode() ?? 0);
        hash = HashStep(hash, SubjectKeyText?.GetHashCode() ?? 0);
        return hash;
      }
      
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      public bool Equals(ModuleDependencyEdgeRecord obj, IEqualityComparer comp)
      {
        return obj != null && string.Equals(SubjectKeyText, obj.SubjectKeyText) && string.Equals(ObjectKeyText, obj.ObjectKeyText);
      }
      
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ModuleDependencyEdgeRecord other = obj as ModuleDependencyEdgeRecord;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      public bool Equals(ModuleDependencyEdgeRecord obj)
      {
        return obj != null && string.Equals(SubjectKeyText, obj.SubjectKeyText) && string.Equals(ObjectKeyText, obj.ObjectKeyText);
      }
      
      public override bool Equals(object obj)
      {
        ModuleDependencyEdgeRecord other = obj as ModuleDependencyEdgeRecord;
        return other != null ? this.Equals(other) : false;
      }
    }
    /// <summary>
    /// One module–namespace pair from a module scope, with the canonical namespace text and the
    /// scope's compilation unit type usage text. Ordering compares module key, namespace key,
    /// qualified namespace and usage text in that order, each ordinally with null first.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModuleScopeNodeRecord : IEquatable<ModuleScopeNodeRecord>, IStructuralEquatable, IComparable<ModuleScopeNodeRecord>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ModuleKeyText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string NamespaceKeyText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string QualifiedNamespaceText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string CompilationUnitUsageText;
      
      [JsonPropertyOrder(0)]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [JsonPropertyName("moduleKey")]
      public string ModuleKey { [DebuggerNonUserCode]
        get { return ModuleKeyText; } }
      
      [JsonPropertyOrder(1)]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [JsonPropertyName("namespaceKey")]
      public string NamespaceKey { [DebuggerNonUserCode]
        get { return NamespaceKeyText; } }
      
      [JsonPropertyOrder(2)]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      [JsonPropertyName("qualifiedNamespace")]
      public string QualifiedNamespace { [DebuggerNonUserCode]
        get { return QualifiedNamespaceText; } }
      
      [JsonPropertyOrder(3)]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      [JsonPropertyName("compilationUnitTypeUsage")]
      public string CompilationUnitTypeUsage { [DebuggerNonUserCode]
        get { return CompilationUnitUsageText; } }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.ModuleScopeNodeRecord))]
      
      public ModuleScopeNodeRecord(string moduleKey, string namespaceKey, string qualifiedNamespace, string compilationUnitTypeUsage)
      {
        ModuleKeyText = moduleKey;
        NamespaceKeyText = namespaceKey;
        QualifiedNamespaceText = qualifiedNamespace;
        CompilationUnitUsageText = compilationUnitTypeUsage;
      }
      
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleScopeNodeRecord, string>>(new PrintfFormat<FSharpFunc<ModuleScopeNodeRecord, string>, Unit, string, string, ModuleScopeNodeRecord>("%+A")).Invoke(this);
      }
      
      public int CompareTo(ModuleScopeNodeRecord obj)
      {
        if (obj == null)
        {
          return 1;
        }
        int c = string.CompareOrdinal(ModuleKeyText, obj.ModuleKeyText);
        if (c != 0)
        {
          return c;
        }
        c = string.CompareOrdinal(NamespaceKeyText, obj.NamespaceKeyText);
        if (c != 0)
        {
          return c;
        }
        c = string.CompareOrdinal(QualifiedNamespaceText, obj.QualifiedNamespaceText);
        return c != 0 ? c : string.CompareOrdinal(CompilationUnitUsageText, obj.CompilationUnitUsageText);
      }
      
      public int CompareTo(object obj)
      {
        return this.CompareTo((ModuleScopeNodeRecord)obj);
      }
      
      public int CompareTo(object obj, IComparer comp)
      {
        return this.CompareTo((ModuleScopeNodeRecord)obj);
      }
      
      /// <summary>
      /// Folds the four strings in reverse declaration order, with null counting as 0. This matches
      /// the four fields tested by both Equals overloads.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = HashStep(hash, CompilationUnitUsageText?.GetHashCode() ?? 0);
        hash = HashStep(hash, QualifiedNamespaceText?.GetHashCode() ?? 0);
        hash = HashStep(hash, NamespaceKeyText?.GetHashCode() ?? 0);
        hash = HashStep(hash, ModuleKeyText?.GetHashCode() ?? 0);
        return hash;
      }
      
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      public bool Equals(ModuleScopeNodeRecord obj, IEqualityComparer comp)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && string.Equals(NamespaceKeyText, obj.NamespaceKeyText) && string.Equals(QualifiedNamespaceText, obj.QualifiedNamespaceText) && string.Equals(CompilationUnitUsageText, obj.CompilationUnitUsageText);
      }
      
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ModuleScopeNodeRecord other = obj as ModuleScopeNodeRecord;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      public bool Equals(ModuleStreams.ModuleScopeNodeRecord obj)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && string.Equals(NamespaceKeyText, obj.NamespaceKeyText) && string.Equals(QualifiedNamespaceText, obj.QualifiedNamespaceText) && string.Equals(CompilationUnitUsageText, obj.CompilationUnitUsageText);
      }
      
      public override bool Equals(object obj)
      {
        ModuleScopeNodeRecord other = obj as ModuleScopeNodeRecord;
        return other != null ? this.Equals(other) : false;
      }
    }
    /// <summary>
    /// Scope-level dependency edge with the same shape, ordering, equality and hash rules as
    /// ModuleDependencyEdgeRecord. It is filled from each scope's dependencies collection, not from
    /// the dependency graph, and is written to its own stream.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModuleScopeEdgeRecord : IEquatable<ModuleScopeEdgeRecord>, IStructuralEquatable, IComparable<ModuleScopeEdgeRecord>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string SubjectKeyText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ObjectKeyText;
      
      [JsonPropertyOrder(0)]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [JsonPropertyName("subjectKey")]
      public string SubjectKey { [DebuggerNonUserCode]
        get { return SubjectKeyText; } }
      
      [JsonPropertyOrder(1)]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [JsonPropertyName("objectKey")]
      public string ObjectKey { [DebuggerNonUserCode]
        get { return ObjectKeyText; } }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.ModuleScopeEdgeRecord))]
      
      public ModuleScopeEdgeRecord(string subjectKey, string objectKey)
      {
        SubjectKeyText = subjectKey;
        ObjectKeyText = objectKey;
      }
      
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleScopeEdgeRecord, string>>(new PrintfFormat<FSharpFunc<ModuleScopeEdgeRecord, string>, Unit, string, string, ModuleScopeEdgeRecord>("%+A")).Invoke(this);
      }
      
      public int CompareTo(ModuleScopeEdgeRecord obj)
      {
        if (obj == null)
        {
          return 1;
        }
        int c = string.CompareOrdinal(SubjectKeyText, obj.SubjectKeyText);
        return c != 0 ? c : string.CompareOrdinal(ObjectKeyText, obj.ObjectKeyText);
      }
      
      public int CompareTo(object obj)
      {
        return this.CompareTo((ModuleScopeEdgeRecord)obj);
      }
      
      public int CompareTo(object obj, IComparer comp)
      {
        return this.CompareTo((ModuleScopeEdgeRecord)obj);
      }
      
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = HashStep(hash, ObjectKeyText?.GetHashCode() ?? 0);
        hash = HashStep(hash, SubjectKeyText?.GetHashCode() ?? 0);
        return hash;
      }
      
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      public bool Equals(ModuleScopeEdgeRecord obj, IEqualityComparer comp)
      {
        return obj != null && string.Equals(SubjectKeyText, obj.SubjectKeyText) && string.Equals(ObjectKeyText, obj.ObjectKeyText);
      }
      
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ModuleScopeEdgeRecord other = obj as ModuleScopeEdgeRecord;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      public bool Equals(ModuleScopeEdgeRecord obj)
      {
        return obj != null && string.Equals(SubjectKeyText, obj.SubjectKeyText) && string.Equals(ObjectKeyText, obj.ObjectKeyText);
      }
      
      public override bool Equals(object obj)
      {
        ModuleScopeEdgeRecord other = obj as ModuleScopeEdgeRecord;
        return other != null ? this.Equals(other) : false;
      }
    }
    /// <summary>
    /// Manifest status of one module: file type text, a parse-error flag, and the error's type and
    /// message, both null when the flag is false. Both typed CompareTo paths delegate to the static
    /// comparers defined earlier in ModuleStreams.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModuleFileRecord : IEquatable<ModuleFileRecord>, IStructuralEquatable, IComparable<ModuleFileRecord>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ModuleKeyText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string FileTypeText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool HasParseErrorFlag;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ParseErrorTypeText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ParseErrorMessageText;
      
      [JsonPropertyOrder(0)]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [JsonPropertyName("moduleKey")]
      public string ModuleKey { [DebuggerNonUserCode]
        get { return ModuleKeyText; } }
      
      [JsonPropertyOrder(1)]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [JsonPropertyName("fileType")]
      public string FileType { [DebuggerNonUserCode]
        get { return FileTypeText; } }
      
      [JsonPropertyOrder(2)]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      [JsonPropertyName("hasParseError")]
      public bool HasParseError { [DebuggerNonUserCode]
        get { return HasParseErrorFlag; } }
      
      [JsonPropertyOrder(3)]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      [JsonPropertyName("parseErrorType")]
      public string ParseErrorType { [DebuggerNonUserCode]
        get { return ParseErrorTypeText; } }
      
      [JsonPropertyOrder(4)]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      [JsonPropertyName("parseErrorMessage")]
      public string ParseErrorMessage { [DebuggerNonUserCode]
        get { return ParseErrorMessageText; } }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.ModuleFileRecord))]
      
      public ModuleFileRecord(string moduleKey, string fileType, bool hasParseError, string parseErrorType, string parseErrorMessage)
      {
        ModuleKeyText = moduleKey;
        FileTypeText = fileType;
        HasParseErrorFlag = hasParseError;
        ParseErrorTypeText = parseErrorType;
        ParseErrorMessageText = parseErrorMessage;
      }
      
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleFileRecord, string>>(new PrintfFormat<FSharpFunc<ModuleFileRecord, string>, Unit, string, string, ModuleFileRecord>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// A null argument returns 1, matching the other records. Otherwise
      /// CompareModuleFileRecordsGeneric decides.
      /// </summary>
      public int CompareTo(ModuleFileRecord obj)
      {
        return obj != null ? ModuleStreams.CompareModuleFileRecordsGeneric(this, obj) : 1;
      }
      
      public int CompareTo(object obj)
      {
        return this.CompareTo((ModuleFileRecord)obj);
      }
      
      /// <summary>
      /// The comparer argument is not consulted. The cast throws for an object of another type, and
      /// null yields 1.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        ModuleFileRecord other = (ModuleFileRecord)obj;
        return other != null ? ModuleStreams.CompareModuleFileRecordsOrdinal(this, other) : 1;
      }
      
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = HashStep(hash, ParseErrorMessageText?.GetHashCode() ?? 0);
        hash = HashStep(hash, ParseErrorTypeText?.GetHashCode() ?? 0);
        // The flag contributes 1 or 0 to the hash, matching the 1/0 values subtracted in the
        // comparers.
        hash = HashStep(hash, HasParseErrorFlag ? 1 : 0);
        hash = HashStep(hash, FileTypeText?.GetHashCode() ?? 0);
        hash = HashStep(hash, ModuleKeyText?.GetHashCode() ?? 0);
        return hash;
      }
      
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      /// <summary>
      /// All five fields must match. The error strings use ordinal equality, so messages that
      /// differ only in letter case make different records.
      /// </summary>
      public bool Equals(ModuleFileRecord obj, IEqualityComparer comp)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && string.Equals(FileTypeText, obj.FileTypeText) && HasParseErrorFlag == obj.HasParseErrorFlag && string.Equals(ParseErrorTypeText, obj.ParseErrorTypeText) && string.Equals(ParseErrorMessageText, obj.ParseErrorMessageText);
      }
      
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ModuleFileRecord other = obj as ModuleFileRecord;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      public bool Equals(ModuleStreams.ModuleFileRecord obj)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && string.Equals(FileTypeText, obj.FileTypeText) && HasParseErrorFlag == obj.HasParseErrorFlag && string.Equals(ParseErrorTypeText, obj.ParseErrorTypeText) && string.Equals(ParseErrorMessageText, obj.ParseErrorMessageText);
      }
      
      public override bool Equals(object obj)
      {
        ModuleFileRecord other = obj as ModuleFileRecord;
        return other != null ? this.Equals(other) : false;
      }
    }
    /// <summary>
    /// Provider description for one module: the metadata type name, the metadata id and an optional
    /// root path. Ordering runs module key, provider type, descriptor, root path, all ordinal, so
    /// when the first three fields match, a provider with a null root path sorts before one with a
    /// path.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModuleFileProviderRecord : IEquatable<ModuleFileProviderRecord>, IStructuralEquatable, IComparable<ModuleFileProviderRecord>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ModuleKeyText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ProviderTypeText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ProviderDescriptorText;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string RootPathText;
      
      [JsonPropertyOrder(0)]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      [JsonPropertyName("moduleKey")]
      public string ModuleKey { [DebuggerNonUserCode]
        get { return ModuleKeyText; } }
      
      [JsonPropertyOrder(1)]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      [JsonPropertyName("providerType")]
      public string ProviderType { [DebuggerNonUserCode]
        get { return ProviderTypeText; } }
      
      [JsonPropertyOrder(2)]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      [JsonPropertyName("providerDescriptor")]
      public string ProviderDescriptor { [DebuggerNonUserCode]
        get { return ProviderDescriptorText; } }
      
      [JsonPropertyOrder(3)]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      [JsonPropertyName("rootPath")]
      public string RootPath { [DebuggerNonUserCode]
        get { return RootPathText; } }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.ModuleFileProviderRecord))]
      
      public ModuleFileProviderRecord(string moduleKey, string providerType, string providerDescriptor, string rootPath)
      {
        ModuleKeyText = moduleKey;
        ProviderTypeText = providerType;
        ProviderDescriptorText = providerDescriptor;
        RootPathText = rootPath;
      }
      
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleFileProviderRecord, string>>(new PrintfFormat<FSharpFunc<ModuleFileProviderRecord, string>, Unit, string, string, ModuleFileProviderRecord>("%+A")).Invoke(this);
      }
      
      public int CompareTo(ModuleFileProviderRecord obj)
      {
        if (obj == null)
        {
          return 1;
        }
        int c = string.CompareOrdinal(ModuleKeyText, obj.ModuleKeyText);
        if (c != 0)
        {
          return c;
        }
        c = string.CompareOrdinal(ProviderTypeText, obj.ProviderTypeText);
        if (c != 0)
        {
          return c;
        }
        c = string.CompareOrdinal(ProviderDescriptorText, obj.ProviderDescriptorText);
        return c != 0 ? c : string.CompareOrdinal(RootPathText, obj.RootPathText);
      }
      
      public int CompareTo(object obj)
      {
        return this.CompareTo((ModuleFileProviderRecord)obj);
      }
      
      public int CompareTo(object obj, IComparer comp)
      {
        return this.CompareTo((ModuleFileProviderRecord)obj);
      }
      
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        // The four strings are folded in reverse declaration order, with null as 0, matching the
        // four fields compared by Equals.
        hash = HashStep(hash, RootPathText?.GetHashCode() ?? 0);
        hash = HashStep(hash, ProviderDescriptorText?.GetHashCode() ?? 0);
        hash = HashStep(hash, ProviderTypeText?.GetHashCode() ?? 0);
        hash = HashStep(hash, ModuleKeyText?.GetHashCode() ?? 0);
        return hash;
      }
      
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      public bool Equals(ModuleFileProviderRecord obj, IEqualityComparer comp)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && string.Equals(ProviderTypeText, obj.ProviderTypeText) && string.Equals(ProviderDescriptorText, obj.ProviderDescriptorText) && string.Equals(RootPathText, obj.RootPathText);
      }
      
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ModuleFileProviderRecord other = obj as ModuleFileProviderRecord;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      public bool Equals(ModuleStreams.ModuleFileProviderRecord obj)
      {
        return obj != null && string.Equals(ModuleKeyText, obj.ModuleKeyText) && string.Equals(ProviderTypeText, obj.ProviderTypeText) && string.Equals(ProviderDescriptorText, obj.ProviderDescriptorText) && string.Equals(RootPathText, obj.RootPathText);
      }
      
      public override bool Equals(object obj)
      {
        ModuleFileProviderRecord other = obj as ModuleFileProviderRecord;
        return other != null ? this.Equals(other) : false;
      }
    }
    /// <summary>
    /// Wraps a read-only map from string to the same (int, string) pair that each dump method
    /// returns. The map is stored by reference. Equality and hashing pass the whole map to F#'s
    /// generic equality and hash helpers instead of comparing entries here.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ModulesDumpResult : IEquatable<ModulesDumpResult>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IReadOnlyDictionary<string, (int, string)> StreamMap;
      
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public IReadOnlyDictionary<string, (int, string)> Streams { [DebuggerNonUserCode]
        get { return StreamMap; } }
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleStreams.ModulesDumpResult))]
      
      public ModulesDumpResult(IReadOnlyDictionary<string, (int, string)> streams)
      {
        StreamMap = streams;
      }
      
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModulesDumpResult, string>>(new PrintfFormat<FSharpFunc<ModulesDumpResult, string>, Unit, string, string, ModulesDumpResult>("%+A")).Invoke(this);
      }
      
      /// <summary>
      /// A single-field hash: HashStep(0, h), where h is the map's generic hash through comp. That
      /// works out to h - 1640531527, since both shifts of a zero accumulator are 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        return HashStep(0, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, StreamMap));
      }
      
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      
      public bool Equals(ModuleStreams.ModulesDumpResult obj, IEqualityComparer comp)
      {
        // A null argument is unequal; otherwise the two maps go through F#'s comparer-based
        // generic equality.
        return obj != null ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, StreamMap, obj.StreamMap) : false;
      }
      
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ModulesDumpResult other = obj as ModulesDumpResult;
        return other != null ? this.Equals(other, comp) : false;
      }
      
      public bool Equals(ModuleStreams.ModulesDumpResult obj)
      {
        // The plain overload uses F#'s ER generic equality on the two maps, without a comparer
        // argument.
        return obj != null ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(StreamMap, obj.StreamMap) : false;
      }
      
      public override bool Equals(object obj)
      {
        ModuleStreams.ModulesDumpResult other = obj as ModulesDumpResult;
        return other != null ? this.Equals(other) : false;
      }
    }
  }

}
