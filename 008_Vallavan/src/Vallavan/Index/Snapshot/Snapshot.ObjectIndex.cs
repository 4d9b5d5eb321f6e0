/*
 * Gives the search result union, with one case per kind of indexed element, structural equality
 * under a caller-supplied comparer and a mapping from its case to an IndexNodeType. Each case
 * holds a single item field. Equals first requires both sides to carry the same case tag, then
 * compares the two items with the comparer, so results of different kinds are never equal even if
 * their items would be. The object overload only type-tests and forwards to the typed overload.
 * Type reads the same Tag numbering as Equals, so the two stay in step only while tags 0 to 42
 * mean the same cases in both switches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot
{
   public abstract partial class ObjectIndexSearchResult<c> : IEquatable<ObjectIndexSearchResult<c>>, IStructuralEquatable
   {
      /// <summary>
      /// Structural equality under comp, as IStructuralEquatable requires: the comparer is passed
      /// into every item comparison, so nested structural values follow the same rules. The result
      /// is true only when both sides are null, or when both are non-null with equal tags and equal
      /// items. For example, two FieldIndex results (tag 11) are equal exactly when their
      /// FieldIndexNode items compare equal under comp.
      /// </summary>
      public bool Equals(ObjectIndexSearchResult<c> obj, IEqualityComparer comp)
      {
         // Copying the receiver into a local lets the null test below treat the receiver and obj
         // in the same way.
         var this1 = this;
         // This is the non-null receiver path. A null receiver falls through to the final return,
         // where it counts as equal only to a null obj.
         if (this1 != null)
         {
            // A null obj can never equal a non-null receiver, so this path ends in false.
            if (obj != null)
            {
               var obj1 = obj;
               // The tags must match before any cast, because each cast below assumes both sides
               // are the same case. A differing tag, such as a FieldIndex against a KeyIndex,
               // skips the switch and returns false without looking at the items.
               if (this1._tag == obj1._tag)
                  switch (this1.Tag)
                  {
                     // Tag 0 and any tag outside the listed 1 to 42 share this branch. Both sides
                     // are then treated as ProcedureIndex and their ProcedureIndexNode items are
                     // compared.
                     case 0:
                     default:
                        var procedure = (ObjectIndexSearchResult<c>.ProcedureIndex)this1;
                        var procedure1 = (ObjectIndexSearchResult<c>.ProcedureIndex)obj1;
                        // The F# generic equality helper receives comp, so the node is compared
                        // structurally with the same comparer rather than by reference.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ProcedureIndexNode<c>>(comp, procedure.item, procedure1.item);
                     case 1:
                        var eventIndex = (ObjectIndexSearchResult<c>.EventIndex)this1;
                        var eventIndex1 = (ObjectIndexSearchResult<c>.EventIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<EventIndexNode<c>>(comp, eventIndex.item, eventIndex1.item);
                     case 2:
                        var annotation = (ObjectIndexSearchResult<c>.AnnotationIndex)this1;
                        var annotation1 = (ObjectIndexSearchResult<c>.AnnotationIndex)obj1;
                        // Each remaining generic-helper case differs only in its node type
                        // argument, which must match the item type of the case class named in its
                        // cast.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<AnnotationIndexNode<c>>(comp, annotation.item, annotation1.item);
                     case 3:
                        var typeDefinition = (ObjectIndexSearchResult<c>.TypeDefinitionIndex)this1;
                        var typeDefinition1 = (ObjectIndexSearchResult<c>.TypeDefinitionIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypeDefinitionIndexNode<c>>(comp, typeDefinition.item, typeDefinition1.item);
                     case 4:
                        var returnType = (ObjectIndexSearchResult<c>.ReturnTypeIndex)this1;
                        var returnType1 = (ObjectIndexSearchResult<c>.ReturnTypeIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReturnTypeIndexNode<c>>(comp, returnType.item, returnType1.item);
                     case 5:
                        var variable = (ObjectIndexSearchResult<c>.VariableIndex)this1;
                        var variable1 = (ObjectIndexSearchResult<c>.VariableIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<VariableIndexNode<c>>(comp, variable.item, variable1.item);
                     case 6:
                        var parameter = (ObjectIndexSearchResult<c>.ParameterIndex)this1;
                        var parameter1 = (ObjectIndexSearchResult<c>.ParameterIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ParameterIndexNode<c>>(comp, parameter.item, parameter1.item);
                     case 7:
                        var property = (ObjectIndexSearchResult<c>.PropertyIndex)this1;
                        var property1 = (ObjectIndexSearchResult<c>.PropertyIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PropertyIndexNode<c>>(comp, property.item, property1.item);
                     case 8:
                        var condition = (ObjectIndexSearchResult<c>.ConditionIndex)this1;
                        var condition1 = (ObjectIndexSearchResult<c>.ConditionIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ConditionIndexNode<c>>(comp, condition.item, condition1.item);
                     case 9:
                        var tableRelation = (ObjectIndexSearchResult<c>.TableRelationIndex)this1;
                        var tableRelation1 = (ObjectIndexSearchResult<c>.TableRelationIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TableRelationIndexNode<c>>(comp, tableRelation.item, tableRelation1.item);
                     case 10:
                        var trigger = (ObjectIndexSearchResult<c>.TriggerIndex)this1;
                        var trigger1 = (ObjectIndexSearchResult<c>.TriggerIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TriggerIndexNode<c>>(comp, trigger.item, trigger1.item);
                     case 11:
                        var field = (ObjectIndexSearchResult<c>.FieldIndex)this1;
                        var field1 = (ObjectIndexSearchResult<c>.FieldIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FieldIndexNode<c>>(comp, field.item, field1.item);
                     case 12:
                        var systemField = (ObjectIndexSearchResult<c>.SystemFieldIndex)this1;
                        var systemField1 = (ObjectIndexSearchResult<c>.SystemFieldIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<SystemFieldIndexNode<c>>(comp, systemField.item, systemField1.item);
                     case 13:
                        var fieldModification = (ObjectIndexSearchResult<c>.FieldModificationIndex)this1;
                        var fieldModification1 = (ObjectIndexSearchResult<c>.FieldModificationIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FieldModificationIndexNode<c>>(comp, fieldModification.item, fieldModification1.item);
                     case 14:
                        var fieldGroup = (ObjectIndexSearchResult<c>.FieldGroupIndex)this1;
                        var fieldGroup1 = (ObjectIndexSearchResult<c>.FieldGroupIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FieldGroupIndexNode<c>>(comp, fieldGroup.item, fieldGroup1.item);
                     case 15:
                        var fieldGroupModification = (ObjectIndexSearchResult<c>.FieldGroupModificationIndex)this1;
                        var fieldGroupModification1 = (ObjectIndexSearchResult<c>.FieldGroupModificationIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FieldGroupModificationIndexNode<c>>(comp, fieldGroupModification.item, fieldGroupModification1.item);
                     case 16:
                        var key = (ObjectIndexSearchResult<c>.KeyIndex)this1;
                        var key1 = (ObjectIndexSearchResult<c>.KeyIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<KeyIndexNode<c>>(comp, key.item, key1.item);
                     case 17:
                        var enumValue = (ObjectIndexSearchResult<c>.EnumValueIndex)this1;
                        var enumValue1 = (ObjectIndexSearchResult<c>.EnumValueIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<EnumValueIndexNode<c>>(comp, enumValue.item, enumValue1.item);
                     case 18:
                        var dotNetAssembly = (ObjectIndexSearchResult<c>.DotNetAssemblyIndex)this1;
                        var dotNetAssembly1 = (ObjectIndexSearchResult<c>.DotNetAssemblyIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DotNetAssemblyIndexNode<c>>(comp, dotNetAssembly.item, dotNetAssembly1.item);
                     case 19:
                        var dotNetType = (ObjectIndexSearchResult<c>.DotNetTypeIndex)this1;
                        var dotNetType1 = (ObjectIndexSearchResult<c>.DotNetTypeIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DotNetTypeIndexNode<c>>(comp, dotNetType.item, dotNetType1.item);
                     case 20:
                        var pageControl = (ObjectIndexSearchResult<c>.PageControlIndex)this1;
                        var pageControl1 = (ObjectIndexSearchResult<c>.PageControlIndex)obj1;
                        var item = pageControl.item;
                        var item1 = pageControl1.item;
                        // Unlike most cases, tags 20, 21, 22, 23, 25, 27 and 33 call the item's
                        // own two-argument Equals with comp directly instead of the generic
                        // helper. The item type must therefore offer that overload, and comp still
                        // reaches nested values through it.
                        return item.Equals(item1, comp);
                     case 21:
                        var controlChange = (ObjectIndexSearchResult<c>.PageControlChangeIndex)this1;
                        var controlChange1 = (ObjectIndexSearchResult<c>.PageControlChangeIndex)obj1;
                        var item2 = controlChange.item;
                        var item3 = controlChange1.item;
                        // Tag 21 here is the case that the Type getter maps to ControlChange, even
                        // though that getter lists tag 22 before 21.
                        return item2.Equals(item3, comp);
                     case 22:
                        var pageAction = (ObjectIndexSearchResult<c>.PageActionIndex)this1;
                        var pageAction1 = (ObjectIndexSearchResult<c>.PageActionIndex)obj1;
                        var item4 = pageAction.item;
                        var item5 = pageAction1.item;
                        return item4.Equals(item5, comp);
                     case 23:
                        var actionChange = (ObjectIndexSearchResult<c>.PageActionChangeIndex)this1;
                        var actionChange1 = (ObjectIndexSearchResult<c>.PageActionChangeIndex)obj1;
                        var item6 = actionChange.item;
                        var item7 = actionChange1.item;
                        return item6.Equals(item7, comp);
                     case 24:
                        var pageViewIndex = (ObjectIndexSearchResult<c>.PageViewIndex)this1;
                        var pageViewIndex1 = (ObjectIndexSearchResult<c>.PageViewIndex)obj1;
                        // Tag 24 goes through the generic helper, while the neighbouring change
                        // case, tag 25, calls the item's Equals directly.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PageViewIndexNode<c>>(comp, pageViewIndex.item, pageViewIndex1.item);
                     case 25:
                        var pageViewChangeIndex = (ObjectIndexSearchResult<c>.PageViewChangeIndex)this1;
                        var pageViewChangeIndex1 = (ObjectIndexSearchResult<c>.PageViewChangeIndex)obj1;
                        var item8 = pageViewChangeIndex.item;
                        var item9 = pageViewChangeIndex1.item;
                        return item8.Equals(item9, comp);
                     case 26:
                        var analysisViewIndex = (ObjectIndexSearchResult<c>.AnalysisViewIndex)this1;
                        var analysisViewIndex1 = (ObjectIndexSearchResult<c>.AnalysisViewIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<AnalysisViewIndexNode<c>>(comp, analysisViewIndex.item, analysisViewIndex1.item);
                     case 27:
                        var analysisViewChangeIndex = (ObjectIndexSearchResult<c>.AnalysisViewChangeIndex)this1;
                        var analysisViewChangeIndex1 = (ObjectIndexSearchResult<c>.AnalysisViewChangeIndex)obj1;
                        var item10 = analysisViewChangeIndex.item;
                        var item11 = analysisViewChangeIndex1.item;
                        return item10.Equals(item11, comp);
                     case 28:
                        var requestPage = (ObjectIndexSearchResult<c>.RequestPageIndex)this1;
                        var requestPage1 = (ObjectIndexSearchResult<c>.RequestPageIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<RequestPageIndexNode<c>>(comp, requestPage.item, requestPage1.item);
                     case 29:
                        var reportExtensionRequestPageIndex = (ObjectIndexSearchResult<c>.ReportExtensionRequestPageIndex)this1;
                        var reportExtensionRequestPageIndex1 = (ObjectIndexSearchResult<c>.ReportExtensionRequestPageIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportExtensionRequestPageIndexNode<c>>(comp, reportExtensionRequestPageIndex.item, reportExtensionRequestPageIndex1.item);
                     case 30:
                        var reportDataItemIndex = (ObjectIndexSearchResult<c>.ReportDataItemIndex)this1;
                        var reportDataItemIndex1 = (ObjectIndexSearchResult<c>.ReportDataItemIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportDataItemIndexNode<c>>(comp, reportDataItemIndex.item, reportDataItemIndex1.item);
                     case 31:
                        var reportLayoutIndex = (ObjectIndexSearchResult<c>.ReportLayoutIndex)this1;
                        var reportLayoutIndex1 = (ObjectIndexSearchResult<c>.ReportLayoutIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportLayoutIndexNode<c>>(comp, reportLayoutIndex.item, reportLayoutIndex1.item);
                     case 32:
                        var reportLabel = (ObjectIndexSearchResult<c>.ReportLabelIndex)this1;
                        var reportLabel1 = (ObjectIndexSearchResult<c>.ReportLabelIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportLabelIndexNode<c>>(comp, reportLabel.item, reportLabel1.item);
                     case 33:
                        var reportChange = (ObjectIndexSearchResult<c>.ReportChangeIndex)this1;
                        var reportChange1 = (ObjectIndexSearchResult<c>.ReportChangeIndex)obj1;
                        var item12 = reportChange.item;
                        var item13 = reportChange1.item;
                        // Tag 33 is the case that Type maps to ReportChange; the getter lists it
                        // after ReportColumn (34), but the numbers agree with this switch.
                        return item12.Equals(item13, comp);
                     case 34:
                        var reportColumn = (ObjectIndexSearchResult<c>.ReportColumnIndex)this1;
                        var reportColumn1 = (ObjectIndexSearchResult<c>.ReportColumnIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportColumnIndexNode<c>>(comp, reportColumn.item, reportColumn1.item);
                     case 35:
                        var queryDataItem = (ObjectIndexSearchResult<c>.QueryDataItemIndex)this1;
                        var queryDataItem1 = (ObjectIndexSearchResult<c>.QueryDataItemIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QueryDataItemIndexNode<c>>(comp, queryDataItem.item, queryDataItem1.item);
                     case 36:
                        var queryColumn = (ObjectIndexSearchResult<c>.QueryColumnIndex)this1;
                        var queryColumn1 = (ObjectIndexSearchResult<c>.QueryColumnIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QueryColumnIndexNode<c>>(comp, queryColumn.item, queryColumn1.item);
                     case 37:
                        var queryFilter = (ObjectIndexSearchResult<c>.QueryFilterIndex)this1;
                        var queryFilter1 = (ObjectIndexSearchResult<c>.QueryFilterIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QueryFilterIndexNode<c>>(comp, queryFilter.item, queryFilter1.item);
                     case 38:
                        var xmlPortTableElement = (ObjectIndexSearchResult<c>.XmlPortTableElementIndex)this1;
                        var xmlPortTableElement1 = (ObjectIndexSearchResult<c>.XmlPortTableElementIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<XmlPortTableElementIndexNode<c>>(comp, xmlPortTableElement.item, xmlPortTableElement1.item);
                     case 39:
                        var xmlPortTextElement = (ObjectIndexSearchResult<c>.XmlPortTextElementIndex)this1;
                        var xmlPortTextElement1 = (ObjectIndexSearchResult<c>.XmlPortTextElementIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<XmlPortTextElementIndexNode<c>>(comp, xmlPortTextElement.item, xmlPortTextElement1.item);
                     case 40:
                        var xmlPortFieldElement = (ObjectIndexSearchResult<c>.XmlPortFieldElementIndex)this1;
                        var xmlPortFieldElement1 = (ObjectIndexSearchResult<c>.XmlPortFieldElementIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<XmlPortFieldElementIndexNode<c>>(comp, xmlPortFieldElement.item, xmlPortFieldElement1.item);
                     case 41:
                        var xmlPortTextAttribute = (ObjectIndexSearchResult<c>.XmlPortTextAttributeIndex)this1;
                        var xmlPortTextAttribute1 = (ObjectIndexSearchResult<c>.XmlPortTextAttributeIndex)obj1;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<XmlPortTextAttributeIndexNode<c>>(comp, xmlPortTextAttribute.item, xmlPortTextAttribute1.item);
                     case 42:
                        var xmlPortFieldAttribute = (ObjectIndexSearchResult<c>.XmlPortFieldAttributeIndex)this1;
                        var xmlPortFieldAttribute1 = (ObjectIndexSearchResult<c>.XmlPortFieldAttributeIndex)obj1;
                        // Tag 42 is the highest case handled. Larger tags have no separate branch,
                        // because the default label sits with tag 0.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<XmlPortFieldAttributeIndexNode<c>>(comp, xmlPortFieldAttribute.item, xmlPortFieldAttribute1.item);
                  }
               // Reached only when the tags differ. The switch covers every tag through its
               // default label, so a matching tag always returns from inside it.
               return false;
            }
            return false;
         }
         // With a null receiver, the result is true for a null obj and false otherwise, so null
         // equals only null.
         return obj == null;
      }
      /// <summary>
      /// Object overload for IStructuralEquatable. A null obj, or one of another type, fails the
      /// type pattern and yields false; otherwise the call forwards to the typed overload with the
      /// same comparer.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        return obj is ObjectIndexSearchResult<c> objIndexSearchResult && Equals(objIndexSearchResult, comp);
      }
      /// <summary>
      /// Maps the case tag to its IndexNodeType, so callers can branch on the kind of result
      /// without testing each case class. For example, a PageActionIndex result has tag 22 and
      /// returns PageAction, and a ReportColumnIndex has tag 34 and returns ReportColumn.
      /// </summary>
      public IndexNodeType Type
      {
        get
        {
          // Uses the same numbering as Equals. If a new case is added to the union, both switches
          // need a branch for its tag, or Type falls to the default below.
          switch (Tag)
          {
            // Tags 0 to 19 map one to one in tag order, from Procedure through DotNetType.
            case 0:
                return IndexNodeType.Procedure;
            case 1:
                return IndexNodeType.Event;
            case 2:
                return IndexNodeType.Annotation;
            case 3:
                return IndexNodeType.TypeDefinition;
            case 4:
                return IndexNodeType.ReturnType;
            case 5:
                return IndexNodeType.Variable;
            case 6:
                return IndexNodeType.Parameter;
            case 7:
                return IndexNodeType.Property;
            case 8:
                return IndexNodeType.Condition;
            case 9:
                return IndexNodeType.TableRelation;
            case 10:
                return IndexNodeType.Trigger;
            case 11:
                return IndexNodeType.Field;
            case 12:
                return IndexNodeType.SystemField;
            case 13:
                return IndexNodeType.FieldModification;
            case 14:
                return IndexNodeType.FieldGroup;
            case 15:
                return IndexNodeType.FieldGroupModification;
            case 16:
                return IndexNodeType.Key;
            case 17:
                return IndexNodeType.EnumValue;
            case 18:
                return IndexNodeType.DotNetAssembly;
            case 19:
                return IndexNodeType.DotNetType;
            case 20:
                return IndexNodeType.PageControl;
            // Tags 22 and 21 are listed out of numeric order. C# matches switch case labels by
            // value, so this order has no effect on the result.
            case 22:
                return IndexNodeType.PageAction;
            case 21:
                return IndexNodeType.ControlChange;
            case 23:
                return IndexNodeType.ActionChange;
            // Tags 24 to 27 and 29 map to members whose names keep the Index suffix, such as
            // PageViewIndex, unlike most other members used here.
            case 24:
                return IndexNodeType.PageViewIndex;
            case 25:
                return IndexNodeType.PageViewChangeIndex;
            case 26:
                return IndexNodeType.AnalysisViewIndex;
            case 27:
                return IndexNodeType.AnalysisViewChangeIndex;
            case 28:
                return IndexNodeType.RequestPage;
            case 29:
                return IndexNodeType.ReportExtensionRequestPageIndex;
            case 30:
                return IndexNodeType.ReportDataItem;
            case 31:
                return IndexNodeType.ReportLayout;
            case 32:
                return IndexNodeType.ReportLabel;
            // As with tags 21 and 22, tag 34 appears before 33, and each still maps to its own
            // member.
            case 34:
                return IndexNodeType.ReportColumn;
            case 33:
                return IndexNodeType.ReportChange;
            case 35:
                return IndexNodeType.QueryDataItem;
            case 36:
                return IndexNodeType.QueryColumn;
            case 37:
                return IndexNodeType.QueryFilter;
            case 38:
                return IndexNodeType.XmlPortTableElement;
            case 39:
                return IndexNodeType.XmlPortTextElement;
            case 40:
                return IndexNodeType.XmlPortFieldElement;
            case 41:
                return IndexNodeType.XmlPortTextAttribute;
            case 42:
                return IndexNodeType.XmlPortFieldAttribute;
            // Any tag outside 0 to 42 returns Procedure. This matches Equals, which compares
            // unknown tags as ProcedureIndex.
            default:
                return IndexNodeType.Procedure;
          }
        }
      }
   }
}
