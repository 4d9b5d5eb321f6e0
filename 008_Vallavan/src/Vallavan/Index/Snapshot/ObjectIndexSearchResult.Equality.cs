/*
 * Defines value equality for ObjectIndexSearchResult, a closed set of case classes that each wrap
 * one index node of one kind. It also declares the first five of those case classes. Each case
 * carries an integer tag that its constructor passes to the base class, and the Equals switch maps
 * tags 0 through 42 to case classes. The typed Equals requires a non-null argument with the same
 * tag, casts both sides to the matching case class and compares only their wrapped item fields.
 * The object overload narrows its argument to this type and defers to the typed Equals, so both
 * overloads agree.
 */
namespace Vallavan.Index.Snapshot;

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

public abstract partial class ObjectIndexSearchResult<c> : IEquatable<ObjectIndexSearchResult<c>>, IStructuralEquatable {
    /// <summary>
    /// Two results are equal only when they are the same case and their wrapped items compare
    /// equal. For example, a ProcedureIndex and an EventIndex are never equal, because tags 0 and 1
    /// differ at the first check and nothing is cast. A null argument on a non-null receiver gives
    /// false.
    /// </summary>
    public bool Equals(ObjectIndexSearchResult<c> obj) {
        // The else branch at the bottom treats a null receiver and a null argument as equal. In an
        // ordinary instance call the receiver is non-null, so the path below is the one that runs.
        if (this != null) {
            if (obj != null) {
                // Reads the raw _tag field of both sides. If they differ, control skips the switch
                // and returns false, so no cast below is attempted on a pair of different cases.
                int this1 = this._tag;
                int obj1 = obj._tag;
                if (this1 == obj1) {
                    // Branches on the Tag property of this side only. It assumes the _tag values
                    // already matched above also pick obj's case class, which is why obj is cast
                    // to the same class as this in every branch.
                    switch (this.Tag) {
                        case 0: {
                                // ObjectIndexSearchResult.ProcedureIndex
                                ProcedureIndex thisProcedureIndex = (ProcedureIndex)this;
                                ProcedureIndex objProcedureIndex = (ProcedureIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisProcedureIndex.item, objProcedureIndex.item);
                            }

                        case 1: {
                                // ObjectIndexSearchResult.EventIndex
                                EventIndex thisEventIndex = (EventIndex)this;
                                EventIndex objEventIndex = (EventIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisEventIndex.item, objEventIndex.item);
                            }

                        case 2: {
                                // ObjectIndexSearchResult.AnnotationIndex
                                AnnotationIndex thisAnnotationIndex = (AnnotationIndex)this;
                                AnnotationIndex objAnnotationIndex = (AnnotationIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisAnnotationIndex.item, objAnnotationIndex.item);
                            }

                        case 3: {
                                // ObjectIndexSearchResult.TypeDefinitionIndex
                                TypeDefinitionIndex thisTypeDefinitionIndex = (TypeDefinitionIndex)this;
                                TypeDefinitionIndex objTypeDefinitionIndex = (TypeDefinitionIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisTypeDefinitionIndex.item, objTypeDefinitionIndex.item);
                            }

                        case 4: {
                                // ObjectIndexSearchResult.ReturnTypeIndex
                                ReturnTypeIndex thisReturnTypeIndex = (ReturnTypeIndex)this;
                                ReturnTypeIndex objReturnTypeIndex = (ReturnTypeIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisReturnTypeIndex.item, objReturnTypeIndex.item);
                            }

                        case 5: {
                                // ObjectIndexSearchResult.VariableIndex
                                VariableIndex thisVariableIndex = (VariableIndex)this;
                                VariableIndex objVariableIndex = (VariableIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisVariableIndex.item, objVariableIndex.item);
                            }

                        case 6: {
                                // ObjectIndexSearchResult.ParameterIndex
                                ParameterIndex thisParameterIndex = (ParameterIndex)this;
                                ParameterIndex objParameterIndex = (ParameterIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisParameterIndex.item, objParameterIndex.item);
                            }

                        case 7: {
                                // ObjectIndexSearchResult.PropertyIndex
                                PropertyIndex thisPropertyIndex = (PropertyIndex)this;
                                PropertyIndex objPropertyIndex = (PropertyIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisPropertyIndex.item, objPropertyIndex.item);
                            }

                        case 8: {
                                // ObjectIndexSearchResult.ConditionIndex
                                ConditionIndex thisConditionIndex = (ConditionIndex)this;
                                ConditionIndex objConditionIndex = (ConditionIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisConditionIndex.item, objConditionIndex.item);
                            }

                        case 9: {
                                // ObjectIndexSearchResult.TableRelationIndex
                                TableRelationIndex thisTableRelationIndex = (TableRelationIndex)this;
                                TableRelationIndex objTableRelationIndex = (TableRelationIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisTableRelationIndex.item, objTableRelationIndex.item);
                            }

                        case 10: {
                                // ObjectIndexSearchResult.TriggerIndex
                                TriggerIndex thisTriggerIndex = (TriggerIndex)this;
                                TriggerIndex objTriggerIndex = (TriggerIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisTriggerIndex.item, objTriggerIndex.item);
                            }

                        case 11: {
                                // ObjectIndexSearchResult.FieldIndex
                                FieldIndex thisFieldIndex = (FieldIndex)this;
                                FieldIndex objFieldIndex = (FieldIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisFieldIndex.item, objFieldIndex.item);
                            }

                        case 12: {
                                // ObjectIndexSearchResult.SystemFieldIndex
                                SystemFieldIndex thisSystemFieldIndex = (SystemFieldIndex)this;
                                SystemFieldIndex objSystemFieldIndex = (SystemFieldIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisSystemFieldIndex.item, objSystemFieldIndex.item);
                            }

                        case 13: {
                                // ObjectIndexSearchResult.FieldModificationIndex
                                FieldModificationIndex thisFieldModificationIndex = (FieldModificationIndex)this;
                                FieldModificationIndex objFieldModificationIndex = (FieldModificationIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisFieldModificationIndex.item, objFieldModificationIndex.item);
                            }

                        case 14: {
                                // ObjectIndexSearchResult.FieldGroupIndex
                                FieldGroupIndex thisFieldGroupIndex = (FieldGroupIndex)this;
                                FieldGroupIndex objFieldGroupIndex = (FieldGroupIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisFieldGroupIndex.item, objFieldGroupIndex.item);
                            }

                        case 15: {
                                // ObjectIndexSearchResult.FieldGroupModificationIndex
                                FieldGroupModificationIndex thisFieldGroupModificationIndex = (FieldGroupModificationIndex)this;
                                FieldGroupModificationIndex objFieldGroupModificationIndex = (FieldGroupModificationIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisFieldGroupModificationIndex.item, objFieldGroupModificationIndex.item);
                            }

                        case 16: {
                                // ObjectIndexSearchResult.KeyIndex
                                KeyIndex thisKeyIndex = (KeyIndex)this;
                                KeyIndex objKeyIndex = (KeyIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisKeyIndex.item, objKeyIndex.item);
                            }

                        case 17: {
                                // ObjectIndexSearchResult.EnumValueIndex
                                EnumValueIndex thisEnumValueIndex = (EnumValueIndex)this;
                                EnumValueIndex objEnumValueIndex = (EnumValueIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisEnumValueIndex.item, objEnumValueIndex.item);
                            }

                        case 18: {
                                // ObjectIndexSearchResult.DotNetAssemblyIndex
                                DotNetAssemblyIndex thisDotNetAssemblyIndex = (DotNetAssemblyIndex)this;
                                DotNetAssemblyIndex objDotNetAssemblyIndex = (DotNetAssemblyIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisDotNetAssemblyIndex.item, objDotNetAssemblyIndex.item);
                            }

                        case 19: {
                                // ObjectIndexSearchResult.DotNetTypeIndex
                                DotNetTypeIndex thisDotNetTypeIndex = (DotNetTypeIndex)this;
                                DotNetTypeIndex objDotNetTypeIndex = (DotNetTypeIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisDotNetTypeIndex.item, objDotNetTypeIndex.item);
                            }

                        case 20: {
                                // ObjectIndexSearchResult.PageControlIndex
                                PageControlIndex thisPageControlIndex = (PageControlIndex)this;
                                PageControlIndex objPageControlIndex = (PageControlIndex)obj;
                                // Tag 20 departs from the pattern: it calls Equals on this side's
                                // item instead of using the generic helper. The result therefore
                                // depends on how the page-control item type defines Equals, and
                                // the call is made on this side's item with obj's item as the
                                // argument.
                                return thisPageControlIndex.item.Equals(objPageControlIndex.item);
                            }

                        case 21: {
                                // ObjectIndexSearchResult.PageControlChangeIndex
                                PageControlChangeIndex thisPageControlChangeIndex = (PageControlChangeIndex)this;
                                PageControlChangeIndex objPageControlChangeIndex = (PageControlChangeIndex)obj;
                                // Like tag 20, tags 21, 22 and 23 compare by calling the item's
                                // own Equals on this side.
                                return thisPageControlChangeIndex.item.Equals(objPageControlChangeIndex.item);
                            }

                        case 22: {
                                // ObjectIndexSearchResult.PageActionIndex
                                PageActionIndex thisPageActionIndex = (PageActionIndex)this;
                                PageActionIndex objPageActionIndex = (PageActionIndex)obj;
                                return thisPageActionIndex.item.Equals(objPageActionIndex.item);
                            }

                        case 23: {
                                // ObjectIndexSearchResult.PageActionChangeIndex
                                PageActionChangeIndex thisPageActionChangeIndex = (PageActionChangeIndex)this;
                                PageActionChangeIndex objPageActionChangeIndex = (PageActionChangeIndex)obj;
                                return thisPageActionChangeIndex.item.Equals(objPageActionChangeIndex.item);
                            }

                        case 24: {
                                // ObjectIndexSearchResult.PageViewIndex
                                PageViewIndex thisPageViewIndex = (PageViewIndex)this;
                                PageViewIndex objPageViewIndex = (PageViewIndex)obj;
                                // Tag 24 returns to the generic helper, while its neighbours 23
                                // and 25 call the item's own Equals. A change to the item types
                                // around here needs to keep each case's comparison style in mind.
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisPageViewIndex.item, objPageViewIndex.item);
                            }

                        case 25: {
                                // ObjectIndexSearchResult.PageViewChangeIndex
                                PageViewChangeIndex thisPageViewChangeIndex = (PageViewChangeIndex)this;
                                PageViewChangeIndex objPageViewChangeIndex = (PageViewChangeIndex)obj;
                                // Tag 25 uses the item's own Equals, in the same way as tag 20.
                                return thisPageViewChangeIndex.item.Equals(objPageViewChangeIndex.item);
                            }

                        case 26: {
                                // ObjectIndexSearchResult.AnalysisViewIndex
                                AnalysisViewIndex thisAnalysisViewIndex = (AnalysisViewIndex)this;
                                AnalysisViewIndex objAnalysisViewIndex = (AnalysisViewIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisAnalysisViewIndex.item, objAnalysisViewIndex.item);
                            }

                        case 27: {
                                // ObjectIndexSearchResult.AnalysisViewChangeIndex
                                AnalysisViewChangeIndex thisAnalysisViewChangeIndex = (AnalysisViewChangeIndex)this;
                                AnalysisViewChangeIndex objAnalysisViewChangeIndex = (AnalysisViewChangeIndex)obj;
                                // Tag 27 also uses the item's own Equals, while tag 26 just above
                                // uses the generic helper.
                                return thisAnalysisViewChangeIndex.item.Equals(objAnalysisViewChangeIndex.item);
                            }

                        case 28: {
                                // ObjectIndexSearchResult.RequestPageIndex
                                RequestPageIndex thisRequestPageIndex = (RequestPageIndex)this;
                                RequestPageIndex objRequestPageTIndex = (RequestPageIndex)obj;
                                // Tag 28 compares two RequestPageIndex items with the generic
                                // helper, although the local for obj is named differently from the
                                // others.
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisRequestPageIndex.item, objRequestPageTIndex.item);
                            }

                        case 29: {
                                // ObjectIndexSearchResult.ReportExtensionRequestPageIndex
                                ReportExtensionRequestPageIndex thisReportExtensionRequestPageIndex = (ReportExtensionRequestPageIndex)this;
                                ReportExtensionRequestPageIndex objReportExtensionRequestPageIndex = (ReportExtensionRequestPageIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisReportExtensionRequestPageIndex.item, objReportExtensionRequestPageIndex.item);
                            }

                        case 30: {
                                // ObjectIndexSearchResult.ReportDataItemIndex
                                ReportDataItemIndex thisReportDataItemIndex = (ReportDataItemIndex)this;
                                ReportDataItemIndex objReportDataItemIndex = (ReportDataItemIndex)obj;
                                // Tags 29 through 32 and tag 34 use the generic helper. Tag 33,
                                // just below, is the only report case that calls the item's own
                                // Equals.
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisReportDataItemIndex.item, objReportDataItemIndex.item);
                            }

                        case 31: {
                                // ObjectIndexSearchResult.ReportLayoutIndex
                                ReportLayoutIndex thisReportLayoutIndex = (ReportLayoutIndex)this;
                                ReportLayoutIndex objReportLayoutIndex = (ReportLayoutIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisReportLayoutIndex.item, objReportLayoutIndex.item);
                            }

                        case 32: {
                                // ObjectIndexSearchResult.ReportLabelIndex
                                ReportLabelIndex thisReportLabelIndex = (ReportLabelIndex)this;
                                ReportLabelIndex objReportLabelIndex = (ReportLabelIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisReportLabelIndex.item, objReportLabelIndex.item);
                            }

                        case 33: {
                                // ObjectIndexSearchResult.ReportChangeIndex
                                ReportChangeIndex thisReportChangeIndex = (ReportChangeIndex)this;
                                ReportChangeIndex objReportChangeIndex = (ReportChangeIndex)obj;
                                // Tag 33 compares with the item's own Equals on this side, like
                                // the page-control change cases.
                                return thisReportChangeIndex.item.Equals(objReportChangeIndex.item);
                            }

                        case 34: {
                                // ObjectIndexSearchResult.ReportColumnIndex
                                ReportColumnIndex thisReportColumnIndex = (ReportColumnIndex)this;
                                ReportColumnIndex objReportColumnIndex = (ReportColumnIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisReportColumnIndex.item, objReportColumnIndex.item);
                            }

                        case 35: {
                                // ObjectIndexSearchResult.QueryDataItemIndex
                                QueryDataItemIndex thisQueryDataItemIndex = (QueryDataItemIndex)this;
                                QueryDataItemIndex objQueryDataItemIndex = (QueryDataItemIndex)obj;
                                // Tags 35 through 37 cover the query cases, and all three use the
                                // generic helper.
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisQueryDataItemIndex.item, objQueryDataItemIndex.item);
                            }

                        case 36: {
                                // ObjectIndexSearchResult.QueryColumnIndex
                                QueryColumnIndex thisQueryColumnIndex = (QueryColumnIndex)this;
                                QueryColumnIndex objQueryColumnIndex = (QueryColumnIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisQueryColumnIndex.item, objQueryColumnIndex.item);
                            }

                        case 37: {
                                // ObjectIndexSearchResult.QueryFilterIndex
                                QueryFilterIndex thisQueryFilterIndex = (QueryFilterIndex)this;
                                QueryFilterIndex objQueryFilterIndex = (QueryFilterIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisQueryFilterIndex.item, objQueryFilterIndex.item);
                            }

                        case 38: {
                                // ObjectIndexSearchResult.XmlPortTableElementIndex
                                XmlPortTableElementIndex thisXmlPortTableElementIndex = (XmlPortTableElementIndex)this;
                                XmlPortTableElementIndex objXmlPortTableElementIndex = (XmlPortTableElementIndex)obj;
                                // Tags 38 through 42 cover the xmlport cases, and all of them use
                                // the generic helper. Tag 42 is the highest tag the switch knows.
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisXmlPortTableElementIndex.item, objXmlPortTableElementIndex.item);
                            }

                        case 39: {
                                // ObjectIndexSearchResult.XmlPortTextElementIndex
                                XmlPortTextElementIndex thisXmlPortTextElementIndex = (XmlPortTextElementIndex)this;
                                XmlPortTextElementIndex objXmlPortTextElementIndex = (XmlPortTextElementIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisXmlPortTextElementIndex.item, objXmlPortTextElementIndex.item);
                            }

                        case 40: {
                                // ObjectIndexSearchResult.XmlPortFieldElementIndex
                                XmlPortFieldElementIndex thisXmlPortFieldElementIndex = (XmlPortFieldElementIndex)this;
                                XmlPortFieldElementIndex objXmlPortFieldElementIndex = (XmlPortFieldElementIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisXmlPortFieldElementIndex.item, objXmlPortFieldElementIndex.item);
                            }

                        case 41: {
                                // ObjectIndexSearchResult.XmlPortTextAttributeIndex
                                XmlPortTextAttributeIndex thisXmlPortTextAttributeIndex = (XmlPortTextAttributeIndex)this;
                                XmlPortTextAttributeIndex objXmlPortTextAttributeIndex = (XmlPortTextAttributeIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisXmlPortTextAttributeIndex.item, objXmlPortTextAttributeIndex.item);
                            }

                        case 42: {
                                // ObjectIndexSearchResult.XmlPortFieldAttributeIndex
                                XmlPortFieldAttributeIndex thisXmlPortFieldAttributeIndex = (XmlPortFieldAttributeIndex)this;
                                XmlPortFieldAttributeIndex objXmlPortFieldAttributeIndex = (XmlPortFieldAttributeIndex)obj;
                                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisXmlPortFieldAttributeIndex.item, objXmlPortFieldAttributeIndex.item);
                            }

                        // A tag outside 0 to 42 has no case class here, so such a pair is reported
                        // unequal even though both tags already matched.
                        default:
                            return false;
                    }
                }
                // Reached when the tags differ: results of different cases are never equal,
                // whatever their items hold.
                return false;
            }
            else
                return false;
        }
        else
            return obj == null;
    }

    /// <summary>
    /// Sealed, so no case class can override it. A null argument, or anything that is not an
    /// ObjectIndexSearchResult with the same type argument c, makes the as-cast yield null and the
    /// result false. For example, comparing a ProcedureIndex with a string, or with a result built
    /// over another type argument, returns false. Otherwise the typed overload decides.
    /// </summary>
    public sealed override bool Equals(object obj) {
        ObjectIndexSearchResult<c> objInfo = obj as ObjectIndexSearchResult<c>;
        if (objInfo == null)
            return false;
        else
            return this.Equals(objInfo);
    }

    /// <summary>
    /// Case 0 of the result wraps a single ProcedureIndexNode&lt;c&gt; and stores nothing else. The
    /// typed Equals therefore judges two ProcedureIndex instances by their items alone.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.ProcedureIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ProcedureIndex : ObjectIndexSearchResult<c> {
        /// <summary>
        /// The raw field is hidden from the debugger's variable view so the node appears once,
        /// through Item. The typed Equals reads this field directly, and readonly means it is set
        /// only in the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ProcedureIndexNode<c> item;
        /// <summary>
        /// DynamicDependency tells the .NET trimmer to keep the public and non-public fields and
        /// properties of the base generic type whenever this constructor is kept. The constructor
        /// is internal, so only code in this assembly can build the case. It passes tag 0, the
        /// value the Equals switch uses for ProcedureIndex.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        [DebuggerNonUserCode]
        internal ProcedureIndex(ProcedureIndexNode<c> item)
            : base(0) {
            this.item = item;
        }

        /// <summary>
        /// Exposes the stored node with no setter. Once built, a ProcedureIndex cannot be pointed
        /// at another node.
        /// </summary>
        [DebuggerNonUserCode]
        public ProcedureIndexNode<c> Item {
            [DebuggerNonUserCode]
            get {
                return this.item;
            }
        }
    }

    /// <summary>
    /// Case 1 of the result wraps a single EventIndexNode&lt;c&gt;. Two EventIndex values are equal
    /// exactly when the generic helper finds their items equal.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.EventIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class EventIndex : ObjectIndexSearchResult<c> {
        /// <summary>
        /// Hidden from the debugger view in favour of Item. Equals compares this field, and it is
        /// fixed once the constructor has run.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly EventIndexNode<c> item;
        /// <summary>
        /// The internal constructor passes tag 1 to the base. If this number stopped matching case
        /// 1 of the Equals switch, that switch would cast to the wrong class. The DynamicDependency
        /// attribute keeps the base type's fields and properties from being trimmed while this
        /// constructor is kept.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        [DebuggerNonUserCode]
        internal EventIndex(EventIndexNode<c> item)
            : base(1) {
            this.item = item;
        }

        /// <summary>
        /// Read-only access to the wrapped event node; the getter returns the stored reference.
        /// </summary>
        [DebuggerNonUserCode]
        public EventIndexNode<c> Item {
            [DebuggerNonUserCode]
            get {
                return this.item;
            }
        }
    }

    /// <summary>
    /// Case 2 of the result wraps a single AnnotationIndexNode&lt;c&gt;. It has no state besides
    /// the item, so equality and the debugger view both come down to that node.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.AnnotationIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class AnnotationIndex : ObjectIndexSearchResult<c> {
        /// <summary>
        /// Set once by the constructor and read directly by Equals. The debugger shows it only
        /// through Item.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly AnnotationIndexNode<c> item;
        /// <summary>
        /// Passes tag 2, which the Equals switch uses to pick AnnotationIndex for both sides. Being
        /// internal, it cannot be called from outside this assembly.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        [DebuggerNonUserCode]
        internal AnnotationIndex(AnnotationIndexNode<c> item)
            : base(2) {
            this.item = item;
        }

        /// <summary>
        /// Getter only, so the annotation node a result refers to stays the same for the result's
        /// lifetime.
        /// </summary>
        [DebuggerNonUserCode]
        public AnnotationIndexNode<c> Item {
            [DebuggerNonUserCode]
            get {
                return this.item;
            }
        }
    }

    /// <summary>
    /// Case 3 of the result wraps a single TypeDefinitionIndexNode&lt;c&gt;. Equality depends on
    /// that node alone.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.TypeDefinitionIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TypeDefinitionIndex : ObjectIndexSearchResult<c> {
        /// <summary>
        /// Readonly storage for the node that Equals compares. It is hidden in the debugger because
        /// Item shows the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TypeDefinitionIndexNode<c> item;
        /// <summary>
        /// Passes tag 3 to the base class, matching case 3 of the Equals switch. As in the other
        /// cases, DynamicDependency keeps the base type's fields and properties when trimming.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        [DebuggerNonUserCode]
        internal TypeDefinitionIndex(TypeDefinitionIndexNode<c> item)
            : base(3) {
            this.item = item;
        }

        /// <summary>
        /// Returns the stored type-definition node unchanged; there is no way to replace it after
        /// construction.
        /// </summary>
        [DebuggerNonUserCode]
        public TypeDefinitionIndexNode<c> Item {
            [DebuggerNonUserCode]
            get {
                return this.item;
            }
        }
    }

    /// <summary>
    /// Case 4 of the result wraps a single ReturnTypeIndexNode&lt;c&gt;. Equality between two
    /// ReturnTypeIndex values compares their nodes through the generic helper.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.ReturnTypeIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ReturnTypeIndex : ObjectIndexSearchResult<c> {
        /// <summary>
        /// Holds the node that case 4 of Equals compares. It is hidden from the debugger view and
        /// fixed at construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ReturnTypeIndexNode<c> item;
        /// <summary>
        /// Passes tag 4. This tag has to stay distinct from every other case's, because equal tags
        /// are the only condition under which Equals casts obj to this class.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        [DebuggerNonUserCode]
        internal ReturnTypeIndex(ReturnTypeIndexNode<c> item)
            : base(4) {
            this.item = item;
        }

        /// <summary>
        /// Read-only view of the stored return-type node; the getter returns the field as is.
        /// </summary>
        [DebuggerNonUserCode]
        public ReturnTypeIndexNode<c> Item {
            [DebuggerNonUserCode]
            get {
                return this.item;
            }
        }
    }
}
