/*
 * Page layout record whose equality, ordering and hashing follow F# structural rules. Each of
 * these walks the same eight fields returned by Fields and hands every pair to the F# generic
 * comparer, equality or hash with the caller-supplied comparer.
 */
using System;
using System.Collections;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
namespace Vallavan.Services.WorkspaceQuery;
public sealed record PageLayout : IComparable<PageLayout>, IComparable, IStructuralComparable, IStructuralEquatable {
  internal PageLayoutKind layoutKind;
  internal FSharpList<FastTab> contentTabList;
  internal FSharpList<FastTab> headerTabList;
  internal FSharpOption<string> repeaterName;
  internal FSharpList<LayoutField> repeaterColumnList;
  internal FSharpList<FastTab> footerTabList;
  internal FSharpList<FactBox> factBoxList;
  internal FSharpList<ActionGroup> actionGroupList;

  public PageLayout(
    PageLayoutKind kind,
    FSharpList<FastTab> contentTabs,
    FSharpList<FastTab> headerTabs,
    FSharpOption<string> repeater,
    FSharpList<LayoutField> repeaterColumns,
    FSharpList<FastTab> footerTabs,
    FSharpList<FactBox> factBoxes,
    FSharpList<ActionGroup> actions) {
    layoutKind = kind;
    contentTabList = contentTabs;
    headerTabList = headerTabs;
    repeaterName = repeater;
    repeaterColumnList = repeaterColumns;
    footerTabList = footerTabs;
    factBoxList = factBoxes;
    actionGroupList = actions;
  }

  public PageLayoutKind Kind => layoutKind;
  public FSharpList<FastTab> ContentTabs => contentTabList;
  public FSharpList<FastTab> HeaderTabs => headerTabList;
  public FSharpOption<string> Repeater => repeaterName;
  public FSharpList<LayoutField> RepeaterColumns => repeaterColumnList;
  public FSharpList<FastTab> FooterTabs => footerTabList;
  public FSharpList<FactBox> FactBoxes => factBoxList;
  public FSharpList<ActionGroup> Actions => actionGroupList;

  /// <summary>
  /// This order sets both the priority of the sort keys and the hash, so a new field must be added
  /// here or CompareTo, Equals and GetHashCode with a comparer will ignore it.
  /// </summary>
  private object[] Fields() => new object[] {
    layoutKind, contentTabList, headerTabList, repeaterName,
    repeaterColumnList, footerTabList, factBoxList, actionGroupList };

  public int CompareTo(PageLayout obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

  /// <summary>
  /// A non-PageLayout argument throws InvalidCastException from the cast, while null passes through
  /// and compares as smaller than this.
  /// </summary>
  public int CompareTo(object obj) => CompareTo((PageLayout)obj);

  public int CompareTo(object obj, IComparer comp) {
    var other = (PageLayout)obj;
    if (other == null) {
      return 1;
    }
    object[] fields = Fields();
    object[] otherFields = other.Fields();
    // Lexicographic order: for example, two layouts with different kinds are ordered by kind
    // alone, and their tab lists are never compared.
    for (int i = 0; i < fields.Length; i++) {
      int result = LanguagePrimitives.GenericComparisonWithComparer<object>(comp, fields[i], otherFields[i]);
      if (result != 0) {
        return result;
      }
    }
    return 0;
  }

  /// <summary>
  /// Unlike the cast in CompareTo, a wrong type here yields false instead of an exception.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) {
    var other = obj as PageLayout;
    if (other == null) {
      return false;
    }
    object[] fields = Fields();
    object[] otherFields = other.Fields();
    for (int i = 0; i < fields.Length; i++) {
      if (!LanguagePrimitives.GenericEqualityWithComparer<object>(comp, fields[i], otherFields[i])) {
        return false;
      }
    }
    return true;
  }

  public int GetHashCode(IEqualityComparer comp) {
    object[] fields = Fields();
    int hash = 0;
    // Fields are folded from last to first. Starting from 0, the last field gives -1640531527 plus
    // its hash, and each earlier field adds its own hash plus the running value shifted left 6 and
    // right 2.
    for (int i = fields.Length - 1; i >= 0; i--) {
      hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer<object>(comp, fields[i]) + ((hash << 6) + (hash >> 2)));
    }
    return hash;
  }
}
