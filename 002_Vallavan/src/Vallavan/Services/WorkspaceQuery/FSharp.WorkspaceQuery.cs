/*
 * Defines three immutable F# record types for an outline query over a workspace symbol index.
 * OutlineQueryOptions carries the request: the index, the object's symbol id, two behaviour flags
 * and a cancellation token. OutlineQueryResult carries the reply: outline trees, a list of
 * extension ids, and OutlineSkippedExtension entries that each pair an object id with the
 * exception recorded for it. Every field is set once in a constructor and read only through
 * getters, so instances never change after creation.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// NoEquality and NoComparison stop F# code from applying = or compare to these options, so
/// comparisons in C# fall back to reference identity.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[NoEquality, NoComparison]
public sealed class OutlineQueryOptions
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal WorkspaceSymbolIndex symbolIndex;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int objectSymbolId;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal bool includeExtensionsFlag;

  /// <summary>
  /// Backs ResolveChangeSections even though the field name is shorter.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal bool resolveSections;

  /// <summary>
  /// CancellationToken is a struct, so the stored copy still observes cancellation of the same
  /// source the caller passed in.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal CancellationToken cancelToken;

  /// <summary>
  /// DynamicDependency keeps every field and property through trimming, so the reflection-based %+A
  /// printing in ToString can still find them.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineQueryOptions))]
  public OutlineQueryOptions(
    WorkspaceSymbolIndex symbols,
    int objectSymbol,
    bool includeExtensions,
    bool resolveChangeSections,
    CancellationToken cancellationToken)
  {
    symbolIndex = symbols;
    objectSymbolId = objectSymbol;
    includeExtensionsFlag = includeExtensions;
    resolveSections = resolveChangeSections;
    cancelToken = cancellationToken;
  }

  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public WorkspaceSymbolIndex Symbols { [DebuggerNonUserCode] get => symbolIndex; }

  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public int ObjectSymbol { [DebuggerNonUserCode] get => objectSymbolId; }

  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public bool IncludeExtensions { [DebuggerNonUserCode] get => includeExtensionsFlag; }

  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public bool ResolveChangeSections { [DebuggerNonUserCode] get => resolveSections; }

  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public CancellationToken CancellationToken { [DebuggerNonUserCode] get => cancelToken; }

  /// <summary>
  /// %+A prints each record field by name, and a new format object is built on every call.
  /// </summary>
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<OutlineQueryOptions, string>, Unit, string, string, OutlineQueryOptions>("%+A")).Invoke(this);
}

/// <summary>
/// A failure is kept here as data next to its object id, so one extension can be skipped without
/// ending the whole query.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[NoEquality, NoComparison]
public sealed class OutlineSkippedExtension
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int objectId;

  /// <summary>
  /// Holds the exception object itself; nothing in this type throws it again.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal Exception cause;

  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineSkippedExtension))]
  public OutlineSkippedExtension(int @object, Exception error)
  {
    objectId = @object;
    cause = error;
  }

  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public int Object { [DebuggerNonUserCode] get => objectId; }

  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public Exception Error { [DebuggerNonUserCode] get => cause; }

  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<OutlineSkippedExtension, string>, Unit, string, string, OutlineSkippedExtension>("%+A")).Invoke(this);
}

/// <summary>
/// Plain FSharpList values, so an empty outcome is FSharpList.Empty rather than null, unless a
/// caller passes null.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[NoEquality, NoComparison]
public sealed class OutlineQueryResult
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpList<OutlineTree> treeList;

  /// <summary>
  /// Plain integers of the same kind as the ObjectSymbol value in the options.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpList<int> extensionList;

  /// <summary>
  /// Entries that failed; they appear here rather than in the tree or extension lists.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpList<OutlineSkippedExtension> skippedList;

  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineQueryResult))]
  public OutlineQueryResult(FSharpList<OutlineTree> trees, FSharpList<int> extensions, FSharpList<OutlineSkippedExtension> skippedExtensions)
  {
    treeList = trees;
    extensionList = extensions;
    skippedList = skippedExtensions;
  }

  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public FSharpList<OutlineTree> Trees { [DebuggerNonUserCode] get => treeList; }

  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public FSharpList<int> Extensions { [DebuggerNonUserCode] get => extensionList; }

  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public FSharpList<OutlineSkippedExtension> SkippedExtensions { [DebuggerNonUserCode] get => skippedList; }

  /// <summary>
  /// Formatting walks the three lists too, so a long result gives a long string.
  /// </summary>
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<OutlineQueryResult, string>, Unit, string, string, OutlineQueryResult>("%+A")).Invoke(this);
}
