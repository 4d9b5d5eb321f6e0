/*
 * Mutable record for one usage row that ties a target object, described by type, id, name,
 * declaration-reference details and event, to the source location that refers to it. All 19 values
 * are nullable, and null means not filled. CreateEmptyRecord yields a blank row that the three
 * setters fill in place. SetTargetObject writes three target fields itself, while
 * SetTargetDeclarationReference and SetSource pass this same instance to UsageLinkWriter, which
 * writes into it. Because filling works by mutation, a later setter call overwrites any field it
 * writes.
 */
using Microsoft.FSharp.Core;
using Reporting.Internals;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Vallavan.Prism.Reporting;

/// <summary>
/// NoEquality and NoComparison mark the type as having no structural equality or ordering. Equals
/// is not overridden, so two rows with identical values are unequal unless they are the same
/// instance.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
[NoComparison]
[NoEquality]
public sealed class UsageData
{

  /// <summary>
  /// Each value is exposed both as this public field and as the matching property below. Both read
  /// and write the same storage, so assigning either one is equivalent.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? TargetObjectTypeValue;

  /// <summary>
  /// Numeric ids are int?, so a missing id stays null rather than defaulting to 0.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int? TargetObjectIdValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? TargetObjectNameValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? TargetDeclRefTypeValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? TargetDataTypeValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? TargetEventValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? TargetDeclRefTypeReasonValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? TargetIdValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int? TargetIdKeyValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? SourceObjectTypeValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? SourceObjectNameValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? SourceTypeValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? SourceIdValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int? SourceIdKeyValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? Source2IdValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int? Source2IdKeyValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int? SourceLineNoValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public int? SourceDocLineNoValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public string? SourceNamespaceValue;

  /// <summary>
  /// Setters assign without any checks, so any caller holding the row can overwrite fields after
  /// the Set methods have run.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public string? TargetObjectType { get => TargetObjectTypeValue; set => TargetObjectTypeValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public int? TargetObjectId { get => TargetObjectIdValue; set => TargetObjectIdValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public string? TargetObjectName { get => TargetObjectNameValue; set => TargetObjectNameValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public string? TargetDeclRefType { get => TargetDeclRefTypeValue; set => TargetDeclRefTypeValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public string? TargetDataType { get => TargetDataTypeValue; set => TargetDataTypeValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 5)]
  public string? TargetEvent { get => TargetEventValue; set => TargetEventValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 6)]
  public string? TargetDeclRefTypeReason { get => TargetDeclRefTypeReasonValue; set => TargetDeclRefTypeReasonValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 7)]
  public string? TargetId { get => TargetIdValue; set => TargetIdValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 8)]
  public int? TargetIdKey { get => TargetIdKeyValue; set => TargetIdKeyValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 9)]
  public string? SourceObjectType { get => SourceObjectTypeValue; set => SourceObjectTypeValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 10)]
  public string? SourceObjectName { get => SourceObjectNameValue; set => SourceObjectNameValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 11)]
  public string? SourceType { get => SourceTypeValue; set => SourceTypeValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 12)]
  public string? SourceId { get => SourceIdValue; set => SourceIdValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 13)]
  public int? SourceIdKey { get => SourceIdKeyValue; set => SourceIdKeyValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 14)]
  public string? Source2Id { get => Source2IdValue; set => Source2IdValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 15)]
  public int? Source2IdKey { get => Source2IdKeyValue; set => Source2IdKeyValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 16)]
  public int? SourceLineNo { get => SourceLineNoValue; set => SourceLineNoValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 17)]
  public int? SourceDocLineNo { get => SourceDocLineNoValue; set => SourceDocLineNoValue = value; }

  [CompilationMapping(SourceConstructFlags.Field, 18)]
  public string? SourceNamespace { get => SourceNamespaceValue; set => SourceNamespaceValue = value; }

  /// <summary>
  /// Arguments are positional and match the mapping indices 0 to 18. Swapping two arguments of the
  /// same type still compiles but stores the values in the wrong fields.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UsageData))]
  public UsageData(string? targetObjectType, int? targetObjectId, string? targetObjectName, string? targetDeclRefType, string? targetDataType, string? targetEvent, string? targetDeclRefTypeReason, string? targetId, int? targetIdKey, string? sourceObjectType, string? sourceObjectName, string? sourceType, string? sourceId, int? sourceIdKey, string? source2Id, int? source2IdKey, int? sourceLineNo, int? sourceDocLineNo, string? sourceNamespace) =>
    (TargetObjectType, TargetObjectId, TargetObjectName, TargetDeclRefType, TargetDataType, TargetEvent, TargetDeclRefTypeReason, TargetId, TargetIdKey, SourceObjectType, SourceObjectName, SourceType, SourceId, SourceIdKey, Source2Id, Source2IdKey, SourceLineNo, SourceDocLineNo, SourceNamespace) =
    (targetObjectType, targetObjectId, targetObjectName, targetDeclRefType, targetDataType, targetEvent, targetDeclRefTypeReason, targetId, targetIdKey, sourceObjectType, sourceObjectName, sourceType, sourceId, sourceIdKey, source2Id, source2IdKey, sourceLineNo, sourceDocLineNo, sourceNamespace);

  /// <summary>
  /// Prints every field by name with %+A, including the null ones.
  /// </summary>
  public override string ToString() =>
    ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UsageData, string>>(new PrintfFormat<FSharpFunc<UsageData, string>, Unit, string, string, UsageData>("%+A")).Invoke(this);

  /// <summary>
  /// Returns a fresh instance on each call with all 19 values null, so rows filled from it never
  /// share state.
  /// </summary>
  public static UsageData CreateEmptyRecord() =>
    new UsageData(
      null
      , null
      , null
      , null
      , null
      , null
      , null
      , null
      , null
      , null
      , null
      , null
      ,null 
      , null
      , null
      , null
      , null
      , null
      , null
      );

  /// <summary>
  /// Overwrites only TargetObjectType, TargetObjectName and TargetObjectId; the other target fields
  /// keep their values.
  /// </summary>
  public void SetTargetObject(Workspace.QualifiedObjectReference qoref)
  {
    TargetObjectType = Syntax.Typex_ObjectReference.GetTypeName(qoref.Object);
    // Name and id are optional on the reference, and when one is absent its field is set to null,
    // replacing any earlier value. For a reference with a name but no id, TargetObjectName gets
    // the name and TargetObjectId becomes null.
    TargetObjectName = Syntax.Typex_Reference.TryGetName(qoref.Object.Reference) is { IsSome: true } name ? name.Value : null;
    TargetObjectId = Syntax.Typex_Reference.TryGetId(qoref.Object.Reference) is { IsSome: true } id ? id.Value : null;
  }
  
  /// <summary>
  /// UsageLinkWriter.ApplyDeclarationReferenceToUsage receives this row and decides which of its
  /// fields change.
  /// </summary>
  public void SetTargetDeclarationReference(Semantics.DeclarationReference declRef) =>
    UsageLinkWriter.ApplyDeclarationReferenceToUsage(this, declRef);


  /// <summary>
  /// Delegates to UsageLinkWriter.ApplyLinkToUsage with this row. Calling it again with another
  /// link overwrites whatever fields that method writes.
  /// </summary>
  public void SetSource(Semantics.Link usageLink) =>
    UsageLinkWriter.ApplyLinkToUsage(this, usageLink);
}
