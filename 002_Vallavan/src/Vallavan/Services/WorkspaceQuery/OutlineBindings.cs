/*
 * Defines three immutable, serializable record types for outline entries: a control with many
 * optional attributes, a query column and a field group. Each stores its constructor arguments in
 * internal fields and exposes them through read-only properties, and each ToString prints every
 * property. OutlineQueryColumnInfo and OutlineFieldGroupInfo also give equality, hashing and
 * ordering by value, walking the fields in a fixed order: Name first by ordinal string comparison,
 * then the second field, then the Source option. OutlineControlInfo overrides only ToString, so
 * two instances are equal only when they are the same object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Immutable snapshot of one control; because it has no value equality, it cannot be deduplicated
/// or sorted by content.
/// </summary>
[Serializable]
public sealed class OutlineControlInfo
{
  internal string controlName;

  internal string controlKindText;

  /// <summary>
  /// Optional values use F# options, so an absent value (None, held as null) stays distinct from an
  /// empty string, false or zero.
  /// </summary>
  internal FSharpOption<string> sourceExprOption;

  internal FSharpOption<string> relatedPageOption;

  internal FSharpOption<string> captionOption;

  internal FSharpOption<string> importanceOption;

  internal FSharpOption<bool> visibleOption;

  /// <summary>
  /// Plain bool rather than an option, so this flag is always set.
  /// </summary>
  internal bool showMandatoryFlag;

  internal FSharpOption<ObsoleteInfo> obsoleteInfoOption;

  internal FSharpList<OutlinePropertyPatch> propertyOverrideList;

  internal FSharpOption<int> sourceIndexOption;

  /// <summary>
  /// Triples kept in list order; the class gives them no meaning and does not read them itself.
  /// </summary>
  internal FSharpList<Tuple<int, ChangeVerb, string>> extensionMoveList;

  public string Name
  {
    [DebuggerNonUserCode]
    get
    {
      return controlName;
    }
  }

  public string ControlKind
  {
    [DebuggerNonUserCode]
    get
    {
      return controlKindText;
    }
  }

  public FSharpOption<string> SourceExpr
  {
    [DebuggerNonUserCode]
    get
    {
      return sourceExprOption;
    }
  }

  public FSharpOption<string> RelatedPage
  {
    [DebuggerNonUserCode]
    get
    {
      return relatedPageOption;
    }
  }

  public FSharpOption<string> Caption
  {
    [DebuggerNonUserCode]
    get
    {
      return captionOption;
    }
  }

  public FSharpOption<string> Importance
  {
    [DebuggerNonUserCode]
    get
    {
      return importanceOption;
    }
  }

  public FSharpOption<bool> Visible
  {
    [DebuggerNonUserCode]
    get
    {
      return visibleOption;
    }
  }

  public bool ShowMandatory
  {
    [DebuggerNonUserCode]
    get
    {
      return showMandatoryFlag;
    }
  }

  public FSharpOption<ObsoleteInfo> Obsolete
  {
    [DebuggerNonUserCode]
    get
    {
      return obsoleteInfoOption;
    }
  }

  public FSharpList<OutlinePropertyPatch> PropertyOverrides
  {
    [DebuggerNonUserCode]
    get
    {
      return propertyOverrideList;
    }
  }

  public FSharpOption<int> Source
  {
    [DebuggerNonUserCode]
    get
    {
      return sourceIndexOption;
    }
  }

  public FSharpList<Tuple<int, ChangeVerb, string>> ExtensionMoves
  {
    [DebuggerNonUserCode]
    get
    {
      return extensionMoveList;
    }
  }

  /// <summary>
  /// Stores each argument as given, with no null checks and no copying; F# lists and options are
  /// immutable, so sharing them is harmless. DynamicDependency keeps every field and property from
  /// being trimmed away, which reflection-based serialization or display relies on.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.AllFields | DynamicallyAccessedMemberTypes.AllProperties, typeof(OutlineControlInfo))]
  public OutlineControlInfo(
    string name,
    string controlKind,
    FSharpOption<string> sourceExpr,
    FSharpOption<string> relatedPage,
    FSharpOption<string> caption,
    FSharpOption<string> importance,
    FSharpOption<bool> visible,
    bool showMandatory,
    FSharpOption<ObsoleteInfo> obsolete,
    FSharpList<OutlinePropertyPatch> propertyOverrides,
    FSharpOption<int> source,
    FSharpList<Tuple<int, ChangeVerb, string>> extensionMoves
  )
  {
    controlName = name;
    controlKindText = controlKind;
    sourceExprOption = sourceExpr;
    relatedPageOption = relatedPage;
    captionOption = caption;
    importanceOption = importance;
    visibleOption = visible;
    showMandatoryFlag = showMandatory;
    obsoleteInfoOption = obsolete;
    propertyOverrideList = propertyOverrides;
    sourceIndexOption = source;
    extensionMoveList = extensionMoves;
  }

  /// <summary>
  /// Interpolation calls each option's ToString, and a None option, being null, prints as empty
  /// text, so absent and blank values look alike in this output.
  /// </summary>
  public override string ToString()
  {
    return $"OutlineControlInfo {{ Name = {this.Name}, ControlKind = {this.ControlKind}, SourceExpr = {this.SourceExpr}, RelatedPage = {this.RelatedPage}, Caption = {this.Caption}, Importance = {this.Importance}, Visible = {this.Visible}, ShowMandatory = {this.ShowMandatory}, Obsolete = {this.Obsolete}, PropertyOverrides = {this.PropertyOverrides}, Source = {this.Source}, ExtensionMoves = {this.ExtensionMoves} }}";
  }
}

/// <summary>
/// Value type for a query column; two instances with equal Name, SourceField and Source are equal,
/// hash alike and compare as 0.
/// </summary>
[Serializable]
public sealed class OutlineQueryColumnInfo : IEquatable<OutlineQueryColumnInfo>, IStructuralEquatable, IComparable<OutlineQueryColumnInfo>, IComparable, IStructuralComparable
{
  internal string columnName;

  internal FSharpOption<string> sourceFieldOption;

  internal FSharpOption<int> sourceIndexOption;

  public string Name
  {
    [DebuggerNonUserCode]
    get
    {
      return columnName;
    }
  }

  public FSharpOption<string> SourceField
  {
    [DebuggerNonUserCode]
    get
    {
      return sourceFieldOption;
    }
  }

  public FSharpOption<int> Source
  {
    [DebuggerNonUserCode]
    get
    {
      return sourceIndexOption;
    }
  }

  [DynamicDependency(DynamicallyAccessedMemberTypes.AllFields | DynamicallyAccessedMemberTypes.AllProperties, typeof(OutlineQueryColumnInfo))]
  public OutlineQueryColumnInfo(string name, FSharpOption<string> sourceField, FSharpOption<int> source)
  {
    columnName = name;
    sourceFieldOption = sourceField;
    sourceIndexOption = source;
  }

  public override string ToString()
  {
    return $"OutlineQueryColumnInfo {{ Name = {this.Name}, SourceField = {this.SourceField}, Source = {this.Source} }}";
  }

  /// <summary>
  /// Orders by Name with string.CompareOrdinal, which compares UTF-16 code units, so case counts
  /// and "B" sorts before "a". Only on a name tie is SourceField compared, and only on a further
  /// tie is Source. For example, ("Amount", None, Some 1) sorts before ("Amount", Some "Qty",
  /// None), because the second field decides and never reaches Source. A null argument yields 1, so
  /// null sorts first.
  /// </summary>
  public int CompareTo(OutlineQueryColumnInfo obj)
  {
    if (this != (object)null)
    {
      if (obj != (object)null)
      {
        int num = 0;
        IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        num = string.CompareOrdinal(columnName, obj.columnName);
        if (num < 0)
        {
          return num;
        }
        if (num > 0)
        {
          return num;
        }
        // F# generic comparison places None before any Some, and compares two Some values by their
        // contents.
        int num2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, sourceFieldOption, obj.sourceFieldOption);
        if (num2 < 0)
        {
          return num2;
        }
        if (num2 > 0)
        {
          return num2;
        }
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, sourceIndexOption, obj.sourceIndexOption);
      }
      return 1;
    }
    return (obj == null) ? 0 : (-1);
  }

  /// <summary>
  /// A non-null argument of another type throws InvalidCastException here, whereas Equals(object)
  /// returns false for it.
  /// </summary>
  public int CompareTo(object obj)
  {
    return CompareTo((OutlineQueryColumnInfo)obj);
  }

  /// <summary>
  /// Same order as CompareTo above, but the supplied comparer judges the two option fields; Name
  /// still always uses ordinal comparison.
  /// </summary>
  public int CompareTo(object obj, IComparer comp)
  {
    OutlineQueryColumnInfo obj2 = (OutlineQueryColumnInfo)obj;
    if (this != (object)null)
    {
      if ((OutlineQueryColumnInfo)obj != (object)null)
      {
        int num = string.CompareOrdinal(columnName, obj2.columnName);
        if (num < 0)
        {
          return num;
        }
        if (num > 0)
        {
          return num;
        }
        int num2 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, sourceFieldOption, obj2.sourceFieldOption);
        if (num2 < 0)
        {
          return num2;
        }
        if (num2 > 0)
        {
          return num2;
        }
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, sourceIndexOption, obj2.sourceIndexOption);
      }
      return 1;
    }
    return ((OutlineQueryColumnInfo)obj == null) ? 0 : (-1);
  }

  /// <summary>
  /// Folds the fields into one hash in the reverse of the comparison order: Source, then
  /// SourceField, then Name. Each step computes num = -1640531527 + (fieldHash + (num &lt;&lt; 6) +
  /// (num &gt;&gt; 2)). With num starting at 0, the first step gives -1640531527 + hash(Source),
  /// and every later step mixes in the running value. A null Name contributes 0.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    if (this != (object)null)
    {
      int num = 0;
      num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, sourceIndexOption) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, sourceFieldOption) + ((num << 6) + (num >> 2)));
      int num2 = -1640531527;
      string value = columnName;
      // String.GetHashCode is used here rather than the supplied comparer, which matches Equals
      // testing names with plain string.Equals.
      num = num2 + (((value == null) ? 0 : ((object)value).GetHashCode()) + ((num << 6) + (num >> 2)));
      return num;
    }
    return 0;
  }

  /// <summary>
  /// Uses F# generic equality hashing, so the hash agrees with Equals(OutlineQueryColumnInfo) and
  /// the type works as a dictionary or set key.
  /// </summary>
  public override sealed int GetHashCode()
  {
    return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Name must match exactly (ordinal, case-sensitive); the comparer then decides equality for the
  /// two options, and the checks stop at the first mismatch.
  /// </summary>
  public bool Equals(OutlineQueryColumnInfo obj, IEqualityComparer comp)
  {
    if (this != (object)null)
    {
      if (obj != (object)null)
      {
        if (string.Equals(columnName, obj.columnName))
        {
          if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, sourceFieldOption, obj.sourceFieldOption))
          {
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, sourceIndexOption, obj.sourceIndexOption);
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return (obj == null);
  }

  /// <summary>
  /// Null or any other type returns false rather than throwing, as object equality requires.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp)
  {
    OutlineQueryColumnInfo outlineQueryColumnInfo = obj as OutlineQueryColumnInfo;
    if (outlineQueryColumnInfo != null)
    {
      return Equals(outlineQueryColumnInfo, comp);
    }
    return false;
  }

  /// <summary>
  /// Uses F# equivalence-relation equality for the options, which is what the parameterless
  /// GetHashCode is paired with.
  /// </summary>
  public bool Equals(OutlineQueryColumnInfo obj)
  {
    if (this != (object)null)
    {
      if (obj != (object)null)
      {
        if (string.Equals(columnName, obj.columnName))
        {
          if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(sourceFieldOption, obj.sourceFieldOption))
          {
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(sourceIndexOption, obj.sourceIndexOption);
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return (obj == null);
  }

  public override sealed bool Equals(object obj)
  {
    OutlineQueryColumnInfo outlineQueryColumnInfo = obj as OutlineQueryColumnInfo;
    if (outlineQueryColumnInfo != null)
    {
      return Equals(outlineQueryColumnInfo);
    }
    return false;
  }
}

/// <summary>
/// Value type for a named group of fields; the order of Fields matters, so the same names in
/// another order give a different value.
/// </summary>
[Serializable]
public sealed class OutlineFieldGroupInfo : IEquatable<OutlineFieldGroupInfo>, IStructuralEquatable, IComparable<OutlineFieldGroupInfo>, IComparable, IStructuralComparable
{
  internal string groupName;

  /// <summary>
  /// Must not be null, because comparison, hashing and comparer-based equality call methods on this
  /// list directly.
  /// </summary>
  internal FSharpList<string> fieldList;

  internal FSharpOption<int> sourceIndexOption;

  public string Name
  {
    [DebuggerNonUserCode]
    get
    {
      return groupName;
    }
  }

  public FSharpList<string> Fields
  {
    [DebuggerNonUserCode]
    get
    {
      return fieldList;
    }
  }

  public FSharpOption<int> Source
  {
    [DebuggerNonUserCode]
    get
    {
      return sourceIndexOption;
    }
  }

  [DynamicDependency(DynamicallyAccessedMemberTypes.AllFields | DynamicallyAccessedMemberTypes.AllProperties, typeof(OutlineFieldGroupInfo))]
  public OutlineFieldGroupInfo(string name, FSharpList<string> fields, FSharpOption<int> source)
  {
    groupName = name;
    fieldList = fields;
    sourceIndexOption = source;
  }

  public override string ToString()
  {
    return $"OutlineFieldGroupInfo {{ Name = {this.Name}, Fields = {this.Fields}, Source = {this.Source} }}";
  }

  public int CompareTo(OutlineFieldGroupInfo obj)
  {
    if (this != (object)null)
    {
      if (obj != (object)null)
      {
        int num = 0;
        IComparer genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        // Group names are ordered ordinally, as in OutlineQueryColumnInfo, before the field lists
        // are looked at.
        num = string.CompareOrdinal(groupName, obj.groupName);
        if (num < 0)
        {
          return num;
        }
        if (num > 0)
        {
          return num;
        }
        genericComparer = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
        // F# lists compare element by element and a shorter prefix sorts first: ["a"] comes before
        // ["a"; "b"], and ["a"; "c"] after ["a"; "b"].
        int num2 = fieldList.CompareTo(obj.fieldList, genericComparer);
        if (num2 < 0)
        {
          return num2;
        }
        if (num2 > 0)
        {
          return num2;
        }
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, sourceIndexOption, obj.sourceIndexOption);
      }
      return 1;
    }
    return (obj == null) ? 0 : (-1);
  }

  public int CompareTo(object obj)
  {
    return CompareTo((OutlineFieldGroupInfo)obj);
  }

  /// <summary>
  /// Same order as CompareTo above, but the supplied comparer is passed into the list comparison
  /// and the Source comparison.
  /// </summary>
  public int CompareTo(object obj, IComparer comp)
  {
    OutlineFieldGroupInfo obj2 = (OutlineFieldGroupInfo)obj;
    if (this != (object)null)
    {
      if ((OutlineFieldGroupInfo)obj != (object)null)
      {
        int num = string.CompareOrdinal(groupName, obj2.groupName);
        if (num < 0)
        {
          return num;
        }
        if (num > 0)
        {
          return num;
        }
        int num2 = fieldList.CompareTo(obj2.fieldList, comp);
        if (num2 < 0)
        {
          return num2;
        }
        if (num2 > 0)
        {
          return num2;
        }
        return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, sourceIndexOption, obj2.sourceIndexOption);
      }
      return 1;
    }
    return ((OutlineFieldGroupInfo)obj == null) ? 0 : (-1);
  }

  /// <summary>
  /// Same mixing scheme as OutlineQueryColumnInfo, applied to Source, then the list's own
  /// structural hash under the comparer, then Name; a null Name adds 0.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    if (this != (object)null)
    {
      int num = 0;
      num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, sourceIndexOption) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (fieldList.GetHashCode(comp) + ((num << 6) + (num >> 2)));
      int num2 = -1640531527;
      string value = groupName;
      num = num2 + (((value == null) ? 0 : ((object)value).GetHashCode()) + ((num << 6) + (num >> 2)));
      return num;
    }
    return 0;
  }

  public override sealed int GetHashCode()
  {
    return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Needs equal names, then element-wise equal lists of equal length, then equal Source options,
  /// and stops at the first mismatch.
  /// </summary>
  public bool Equals(OutlineFieldGroupInfo obj, IEqualityComparer comp)
  {
    if (this != (object)null)
    {
      if (obj != (object)null)
      {
        if (string.Equals(groupName, obj.groupName))
        {
          if (fieldList.Equals((object)obj.fieldList, comp))
          {
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, sourceIndexOption, obj.sourceIndexOption);
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return (obj == null);
  }

  public bool Equals(object obj, IEqualityComparer comp)
  {
    OutlineFieldGroupInfo outlineFieldGroupInfo = obj as OutlineFieldGroupInfo;
    if (outlineFieldGroupInfo != null)
    {
      return Equals(outlineFieldGroupInfo, comp);
    }
    return false;
  }

  /// <summary>
  /// Compares the list through F# generic equality rather than calling a method on it, but a null
  /// fieldList on one side still gives a mismatch rather than a match.
  /// </summary>
  public bool Equals(OutlineFieldGroupInfo obj)
  {
    if (this != (object)null)
    {
      if (obj != (object)null)
      {
        if (string.Equals(groupName, obj.groupName))
        {
          if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(fieldList, obj.fieldList))
          {
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(sourceIndexOption, obj.sourceIndexOption);
          }
          return false;
        }
        return false;
      }
      return false;
    }
    return (obj == null);
  }

  /// <summary>
  /// Returns false for null or a foreign type and otherwise defers to the typed Equals above.
  /// </summary>
  public override sealed bool Equals(object obj)
  {
    OutlineFieldGroupInfo outlineFieldGroupInfo = obj as OutlineFieldGroupInfo;
    if (outlineFieldGroupInfo != null)
    {
      return Equals(outlineFieldGroupInfo);
    }
    return false;
  }
}
