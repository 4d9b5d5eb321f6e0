/*
 * Declares an enum classifying dependencies between objects, a byte-sized enum of page trigger
 * events, and a comparer that orders graph triples by subject, then property, then object using
 * two injected comparers.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Graph;

namespace Vallavan.Index
{
    /// <summary>
    /// Dependency kinds 0 to 47; page subscription kinds do not follow PageTriggerEvent at a fixed
    /// offset: OnOpenPageEvent 0 maps by name to 34 and OnQueryClosePageEvent 8 to 42, but
    /// OnBeforeActionEvent 11 maps to 43 and the two validate events match table kinds 20 and 25,
    /// so conversions must go case by case.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum ObjectDependencyKind:int
    {
        ObjectReferenceProperty = 0,
        SourceTableProperty = 1,
        InterfaceImplementationProperty = 2,
        PageCustomizationProperty = 3,
        TableRelationProperty = 4,
        PermissionProperty = 5,
        CalcFormulaProperty = 6,
        Variable = 7,
        Parameter = 8,
        ReturnTypeLocal = 9,
        ReturnTypeProtected = 10,
        ReturnTypeInternal = 11,
        ReturnTypeGlobal = 12,
        Field = 13,
        CodeObjectName = 14,
        CodeObjectId = 15,
        OnBeforeInsertEventSubscription = 16,
        OnBeforeModifyEventSubscription = 17,
        OnBeforeDeleteEventSubscription = 18,
        OnBeforeRenameEventSubscription = 19,
        OnBeforeValidateEventSubscription = 20,
        OnAfterInsertEventSubscription = 21,
        OnAfterModifyEventSubscription = 22,
        OnAfterDeleteEventSubscription = 23,
        OnAfterRenameEventSubscription = 24,
        OnAfterValidateEventSubscription = 25,
        Extension = 26,
        Customization = 27,
        Implementation = 28,
        ReportDataItem = 29,
        QueryDataItem = 30,
        XmlPortTableElement = 31,
        PagePart = 32,
        ControlAddIn = 33,
        OnOpenPageEventSubscription = 34,
        OnClosePageEventSubscription = 35,
        OnAfterGetCurrRecordEventSubscription = 36,
        OnAfterGetRecordEventSubscription = 37,
        OnNewRecordEventSubscription = 38,
        OnInsertRecordEventSubscription = 39,
        OnModifyRecordEventSubscription = 40,
        OnDeleteRecordEventSubscription = 41,
        OnQueryClosePageEventSubscription = 42,
        OnBeforeActionEventSubscription = 43,
        OnAfterActionEventSubscription = 44,
        AnyReturnType = 45,
        AnyEventSubscription = 46,
        InterfaceExtension = 47
    }

    /// <summary>
    /// Stored as a byte; values run 0 to 12.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum PageTriggerEvent:byte
    {
        OnOpenPageEvent = 0,
        OnClosePageEvent = 1,
        OnAfterGetCurrRecordEvent = 2,
        OnAfterGetRecordEvent = 3,
        OnNewRecordEvent = 4,
        OnInsertRecordEvent = 5,
        OnModifyRecordEvent = 6,
        OnDeleteRecordEvent = 7,
        OnQueryClosePageEvent = 8,
        OnBeforeValidateEvent = 9,
        OnAfterValidateEvent = 10,
        OnBeforeActionEvent = 11,
        OnAfterActionEvent = 12
    }

    [Serializable]
    [Sealed]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public sealed partial class TripleDumpComparer<Node, Prop>:System.Collections.Generic.Comparer<Triple<Node, Prop>>
    {
        internal System.Collections.Generic.IComparer<Prop> propertyComparer;

        /// <summary>
        /// Used for both subject and object positions, while propertyComparer handles only the
        /// middle element; either being null makes Compare throw.
        /// </summary>
        internal System.Collections.Generic.IComparer<Node> nodeComparer;

        /// <summary>Dump order: by subject, then property, then object.</summary>
        public override int Compare(Triple<Node, Prop> x, Triple<Node, Prop> y)
        {
            // Example: (a, p, b) against (a, q, a) with p before q ties on subject and returns the
            // property result, negative, so the later object comparison, where b after a would
            // give a positive result, is never reached.
            int c = nodeComparer.Compare(x.Subject, y.Subject);
            if (c != 0) return c;
            c = propertyComparer.Compare(x.Property, y.Property);
            return c != 0 ? c : nodeComparer.Compare(x.Object, y.Object);
        }
    }
}
