using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Services.Dump.Canonical;

/// <summary>
/// Producer-side API: canonical normalization + identity composition used
/// when writing record JSON.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Producer
{
  /// <summary>
  /// Schema version for the symbol index dump; writers and readers that depend on the record layout
  /// must agree on this number.
  /// </summary>
  public const int SymbolIndexSchema = 1;

  // --- Canonical scalar emitters ------------------------------------------

  public static string canonicalModuleGuid(Guid moduleId) =>
    Normalization.canonicalModuleGuid(moduleId.ToString());

  /// <summary>
  /// Module keys are always built from the canonical GUID string, so two spellings of the same GUID
  /// give one key.
  /// </summary>
  public static Identity.ModuleKey moduleKey(Guid moduleId) =>
    Identity.composeModuleKey(canonicalModuleGuid(moduleId));

  /// <summary>
  /// The path is virtualized first, then canonicalized, then passed through the extracted-app
  /// rewrite; the same three steps appear in isEmptyCanonicalPath and filePathKey and must stay in
  /// that order everywhere.
  /// </summary>
  public static string canonicalFilePath(Vallavan.FileSystem.FilePath filePath) =>
    Normalization.canonicalizeExtractedAppPath(
      Normalization.canonicalFilePath(filePath.Virtualize.Name));

  /// <summary>
  /// True when the full canonical pipeline reduces the path to null or an empty string.
  /// </summary>
  public static bool isEmptyCanonicalPath(Vallavan.FileSystem.FilePath filePath) =>
    string.IsNullOrEmpty(
      Normalization.canonicalizeExtractedAppPath(
        Normalization.canonicalFilePath(filePath.Virtualize.Name)));

  public static Identity.FilePathKey filePathKey(Vallavan.FileSystem.FilePath filePath) =>
    Identity.composeFilePathKey(
      Normalization.canonicalizeExtractedAppPath(
        Normalization.canonicalFilePath(filePath.Virtualize.Name)));

  /// <summary>
  /// An empty namespace short-circuits to "" without calling the normalizer.
  /// </summary>
  public static string canonicalNamespace(NamespaceName ns) =>
    ns.Length == 0
      ? ""
      : Normalization.canonicalNamespace(ns.AlString);

  /// <summary>
  /// Canonical string form of an <see cref="ObjectReference"/>: "id:" plus the
  /// invariant id, or "name:" plus the lowercased qualified name.
  /// </summary>
  public static string canonicalRef(ObjectReference oref)
  {
    // Tag 0 is the id case; every other tag falls to the name case, so a new reference kind would
    // be emitted as a name.
    var refn = oref.Reference;
    return refn.Tag switch
    {
      0 => "id:" + refn.id.ToString(CultureInfo.InvariantCulture),
      _ => "name:" + refn.qname.ToAlString(null).ToLowerInvariant()
    };
  }

  // --- Identity composition ----------------------------------------------

  public static Identity.QualifiableRefKey qualifiableRefKey(QualifiableObjectReference qref) =>
    Identity.composeQualifiableRefKey(
      Typex_ObjectType.CanonicalName(qref.Object.Type),
      canonicalRef(qref.Object));

  /// <summary>
  /// Same composition as moduleKey plus qualifiableRefKey, inlined for the module and object
  /// carried by a qualified reference.
  /// </summary>
  public static Identity.QualifiedRefKey qualifiedRefKey(QualifiedObjectReference qref) =>
    Identity.composeQualifiedRefKey(
      Identity.composeModuleKey(
        Normalization.canonicalModuleGuid(qref.Module.ToString())),
      Identity.composeQualifiableRefKey(
        Typex_ObjectType.CanonicalName(qref.Object.Type),
        canonicalRef(qref.Object)));

  /// <summary>
  /// Identity = (module key, object-type tag, namespace-qualified name).
  /// </summary>
  public static Identity.ObjectKey objectKey(WorkspaceContext ctx, int symbol) =>
    Identity.composeObjectKey(
      Identity.composeModuleKey(
        Normalization.canonicalModuleGuid(ctx.index.ModuleId(symbol).ToString())),
      Typex_ObjectType.CanonicalName(ctx.index.Object(symbol).ObjectType),
      ctx.index.NamespaceQualifiedName(symbol).ToAlString(null));

  /// <summary>
  /// Ordinal string comparer.
  /// </summary>
  internal sealed class OrdinalStringComparer : IComparer<string>
  {
    /// <summary>
    /// Ordinal comparison ignores culture, so the order is the same on every machine.
    /// </summary>
    public int Compare(string a, string b) => string.CompareOrdinal(a, b);
  }
  /// <summary>
  /// Despite the name, this compares any strings ordinally, not only hex.
  /// </summary>
  public static IComparer<string> hexComparer { get; } = new Producer.OrdinalStringComparer();

  /// <summary>
  /// Producer-side input: the workspace symbol index, the dump root and the workspace root.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class WorkspaceContext
  {
    /// <summary>
    /// Index that supplies module ids, object types and qualified names for objectKey.
    /// </summary>
    internal readonly WorkspaceSymbolIndex index;
    internal readonly string dumpRoot;
    /// <summary>
    /// The root file paths are named relative to (Normalization.workspaceRelative), so dumps of one
    /// workspace in two folders compare equal; null names them absolute.
    /// </summary>
    internal readonly string workspaceRoot;

    public WorkspaceContext(WorkspaceSymbolIndex index, string dumpRoot, string workspaceRoot = null)
    {
      this.index = index;
      this.dumpRoot = dumpRoot;
      this.workspaceRoot = workspaceRoot;
    }
  }
}
