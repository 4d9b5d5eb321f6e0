/*
 * Declares the data model of a code index: an enum tagging each node kind, small interfaces giving
 * shared read views (optional context, properties, triggers, child controls, query and XmlPort
 * element slots), and a chain of abstract bases that stack fields as a node gains capabilities. A
 * declaration node holds a kind, an identifier and an optional context of type c; a meta container
 * adds property lists; a container adds trigger lists; page control and action bases add a parent
 * link, a mutable list of applied changes and abstract insert and remove operations. Sealed
 * classes add kind-specific data, and the add, modify and move change nodes carry a positioning
 * plus the nodes or identifiers they affect. Only fields and abstract members are declared here,
 * so construction and behaviour come from the other parts of these partial classes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot
{
    /// <summary>
    /// Kind tag for index nodes, numbered 0 to 44 with no gaps; because the type is serializable
    /// and an enum is stored as its int value, renumbering an existing member changes what stored
    /// values mean, so new kinds belong at the end.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum IndexNodeType:int
    {
        /// <summary>
        /// Zero is default(IndexNodeType), so a nodeType field that is never assigned reads as Any
        /// rather than as a real kind.
        /// </summary>
        Any = 0,
        Procedure = 1,
        Event = 2,
        Variable = 3,
        Property = 4,
        Trigger = 5,
        Field = 6,
        FieldModification = 7,
        FieldGroup = 8,
        FieldGroupModification = 9,
        Key = 10,
        PageControl = 11,
        PageAction = 12,
        ControlChange = 13,
        ActionChange = 14,
        PageViewIndex = 15,
        PageViewChangeIndex = 16,
        AnalysisViewIndex = 17,
        AnalysisViewChangeIndex = 18,
        RequestPage = 19,
        ReportExtensionRequestPageIndex = 20,
        ReportDataItem = 21,
        ReportLayout = 22,
        ReportLabel = 23,
        ReportColumn = 24,
        ReportChange = 25,
        QueryDataItem = 26,
        QueryColumn = 27,
        QueryFilter = 28,
        XmlPortTableElement = 29,
        XmlPortTextElement = 30,
        XmlPortFieldElement = 31,
        XmlPortTextAttribute = 32,
        XmlPortFieldAttribute = 33,
        Action = 34,
        EnumValue = 35,
        DotNetType = 36,
        DotNetAssembly = 37,
        Condition = 38,
        TableRelation = 39,
        TypeDefinition = 40,
        ReturnType = 41,
        Parameter = 42,
        Annotation = 43,
        SystemField = 44
    }

    /// <summary>
    /// Minimal contract shared by every node: an optional context, None when the node carries none;
    /// some change and annotation nodes implement only this and keep their own context field
    /// instead of deriving from the declaration base.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Interface]
    public interface IIndexNode<c>
    {
        FSharpOption<c> Context { get; }
    }

    /// <summary>
    /// Exposes properties as an F# list, which is immutable, so a caller reading it cannot change
    /// the node's property set through this view.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Interface]
    public interface IMetaContainerIndexNode<c>
    {
        FSharpList<PropertyIndexNode<c>> Properties { get; }
    }

    /// <summary>
    /// Adds triggers to the property and context views; ModifyActionChangeIndexNode and
    /// ModifyControlChangeIndexNode implement it directly with their own lists instead of
    /// inheriting the container base.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Interface]
    public interface IContainerIndexNode<c>:IMetaContainerIndexNode<c>, IIndexNode<c>
    {
        FSharpList<TriggerIndexNode<c>> Triggers { get; }
    }

    /// <summary>
    /// Read view over child controls as a sequence; AbstractPageControlIndexNode implements it, so
    /// every control kind can be walked as a container of further controls.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Interface]
    public interface IPageControlContainer<c>
    {
        IEnumerable<PageControlIndexNode<c>> Items { get; }
    }

    /// <summary>
    /// Three optional slots, one per query element kind, letting callers inspect a query element
    /// through a single type; QueryFilterIndexNode implements it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Interface]
    public interface IAbstractQueryElementIndexNode<c>
    {
        FSharpOption<QueryDataItemIndexNode<c>> DataItem { get; }
        FSharpOption<QueryColumnIndexNode<c>> Column { get; }
        FSharpOption<QueryFilterIndexNode<c>> Filter { get; }
    }

    /// <summary>
    /// Five optional slots, one per XmlPort element or attribute kind, following the same slot
    /// pattern as the query element view.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Interface]
    public interface IAbstractXmlPortIndexNode<c>
    {
        FSharpOption<XmlPortTableElementIndexNode<c>> TableElement { get; }
        FSharpOption<XmlPortTextElementIndexNode<c>> TextElement { get; }
        FSharpOption<XmlPortFieldElementIndexNode<c>> FieldElement { get; }
        FSharpOption<XmlPortTextAttributeIndexNode<c>> TextAttribute { get; }
        FSharpOption<XmlPortFieldAttributeIndexNode<c>> FieldAttribute { get; }
    }

    /// <summary>
    /// Adds a name and a kind tag to the context view; the tag lets code branch on node kind
    /// without type tests.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Interface]
    public interface IDeclarationIndexNode<c>:IIndexNode<c>
    {
        Identifier Identifier { get; }
        IndexNodeType IndexNodeType { get; }
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [DebuggerDisplay("{Identifier}")]
    [Serializable]
    [AbstractClass]
    public abstract partial class AbstractDeclarationIndexNode<c>:IDeclarationIndexNode<c>
    {
        /// <summary>
        /// Kind tag for this node; it reads as Any until a value is assigned.
        /// </summary>
        internal IndexNodeType nodeType;

        internal Identifier identifier;

        /// <summary>
        /// Optional context of type c; stored as an option, so an absent context is None rather
        /// than null.
        /// </summary>
        internal FSharpOption<c> context;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [AbstractClass]
    public abstract partial class AbstractMetaContainerIndexNode<c>:AbstractDeclarationIndexNode<c>, IMetaContainerIndexNode<c>
    {
        /// <summary>
        /// Properties held as an immutable F# list; replacing the set means assigning a new list.
        /// </summary>
        internal FSharpList<PropertyIndexNode<c>> properties;

        /// <summary>
        /// A second property list of the same type, held apart from properties, so the two sources
        /// can be told apart later.
        /// </summary>
        internal FSharpList<PropertyIndexNode<c>> extensionProperties;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [AbstractClass]
    public abstract partial class AbstractContainerIndexNode<c>:AbstractMetaContainerIndexNode<c>, IContainerIndexNode<c>
    {
        /// <summary>
        /// Triggers as an immutable F# list, alongside the inherited property lists.
        /// </summary>
        internal FSharpList<TriggerIndexNode<c>> triggers;

        /// <summary>
        /// A second trigger list, held apart from triggers in the same way extensionProperties is
        /// held apart from properties.
        /// </summary>
        internal FSharpList<TriggerIndexNode<c>> extensionTriggers;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [AbstractClass]
    public abstract partial class AbstractPageControlIndexNode<c>:AbstractContainerIndexNode<c>, IPageControlContainer<c>
    {
        /// <summary>
        /// Parent link as a struct option: ValueNone marks a control with no parent control, and
        /// the value form avoids allocating for that case.
        /// </summary>
        internal FSharpValueOption<PageControlIndexNode<c>> parentControl;

        /// <summary>
        /// A mutable List, unlike the F# lists elsewhere, so change nodes can be appended to a
        /// control after it is built.
        /// </summary>
        internal List<PageControlChangeIndexNode<c>> appliedChanges;

        /// <summary>
        /// Each control kind supplies its own insertion of a positioned control; the bool result is
        /// returned to the caller to report the outcome.
        /// </summary>
        public abstract bool AddControl(ConcretePositioning<PageControlIndexNode<c>> cs);

        public abstract void RemoveControl(PageControlIndexNode<c> control);

        /// <summary>
        /// Optional object reference behind the control's content; None when the control kind has
        /// none.
        /// </summary>
        public abstract FSharpOption<ObjectReference> TryGetContentObject { get; }
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [AbstractClass]
    public abstract partial class AbstractPageActionIndexNode<c>:AbstractContainerIndexNode<c>
    {
        /// <summary>
        /// Parent link for nested actions; ValueNone marks an action with no parent action.
        /// </summary>
        internal FSharpValueOption<PageActionIndexNode<c>> parentAction;

        /// <summary>
        /// Mutable list of action changes applied to this action, mirroring appliedChanges on page
        /// controls.
        /// </summary>
        internal List<PageActionChangeIndexNode<c>> appliedChanges;

        /// <summary>
        /// Each action kind supplies its own insertion at the given positioning, reporting the
        /// outcome as a bool.
        /// </summary>
        public abstract bool Insert(ConcretePositioning<PageActionIndexNode<c>> positioning);

        public abstract void Remove(PageActionIndexNode<c> action);
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ActionRefIndexNode<c>:AbstractPageActionContainerIndexNode<c>
    {
        internal Identifier ReferenceId;

        /// <summary>
        /// Plain int with no range checks in this class; its meaning is fixed by the code that
        /// assigns it.
        /// </summary>
        internal int Ordinal;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class AddActionChangeIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        /// <summary>
        /// Where the new actions go relative to existing ones; paired with the action list below.
        /// </summary>
        internal Positioning positioning;

        internal FSharpList<PageActionIndexNode<c>> actions;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class AddAnalysisViewChangeIndexNode<c>:IIndexNode<c>
    {
        /// <summary>
        /// Derives only from IIndexNode, so it keeps its own context field and an optional
        /// identifier instead of the required one a declaration node has.
        /// </summary>
        internal FSharpList<AnalysisViewIndexNode<c>> views;

        internal Positioning positioning;

        internal Identifier keywordId;

        /// <summary>
        /// Optional name, None when the change carries no identifier of its own; keywordId is
        /// always present.
        /// </summary>
        internal FSharpOption<Identifier> identifierOpt;

        internal FSharpOption<c> context;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class AddControlChangeIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        internal Positioning positioning;

        /// <summary>
        /// Controls to insert at positioning, as an immutable list.
        /// </summary>
        internal FSharpList<PageControlIndexNode<c>> controls;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class AddReportColumnsChangeIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        /// <summary>
        /// Unlike the other add-change nodes this one has no positioning field, only the columns.
        /// </summary>
        internal FSharpList<ReportColumnIndexNode<c>> columns;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class AddReportDataItemsChangeIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        internal Positioning positioning;

        internal FSharpList<ReportDataItemIndexNode<c>> dataItems;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class AddViewChangeIndexNode<c>:IIndexNode<c>
    {
        internal Positioning positioning;

        internal Identifier keywordId;

        internal FSharpOption<Identifier> identifierOpt;

        /// <summary>
        /// Holds page views despite the name controls.
        /// </summary>
        internal FSharpList<PageViewIndexNode<c>> controls;

        internal FSharpOption<c> context;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class AnnotationIndexNode<c>:IIndexNode<c>
    {
        internal FSharpOption<c> context;

        /// <summary>
        /// The syntax-level annotation this node wraps, next to its own context since it has no
        /// declaration base.
        /// </summary>
        internal Annotation annotation;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ChartPartControlIndexNode<c>:AbstractPageControlIndexNode<c>
    {
        internal Identifier chartPartType;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ConditionIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        /// <summary>
        /// Condition expression paired with the field identifier it applies to.
        /// </summary>
        internal ConditionExpression value;

        internal Identifier @field;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class CustomActionIndexNode<c>:AbstractPageActionContainerIndexNode<c>
    {
        internal int Rank;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class EventIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        /// <summary>
        /// Four-part header; ImmutableArray&lt;Position&gt; is a struct whose default value reports
        /// IsDefault and throws on most operations, so an unassigned header array must not be
        /// enumerated.
        /// </summary>
        internal Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>
        header;

        internal FSharpList<AnnotationIndexNode<c>> annotations;

        /// <summary>
        /// Parameters as index nodes, separate from the header's ParameterDeclaration.
        /// </summary>
        internal FSharpList<ParameterIndexNode<c>> parameters;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class FieldControlIndexNode<c>:AbstractPageControlIndexNode<c>
    {
        internal Position expPosition;

        /// <summary>
        /// Bound expression of a field control, with its source position kept alongside.
        /// </summary>
        internal Expression exp;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class FieldGroupIndexNode<c>:AbstractMetaContainerIndexNode<c>
    {
        internal FSharpList<Identifier> fieldIdentifiers;

        /// <summary>
        /// Mutable list pairing each added field identifier with its own optional context, unlike
        /// fieldIdentifiers which has none.
        /// </summary>
        internal List<Tuple<Identifier, FSharpOption<c>>> extensionFields;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class FieldGroupModificationIndexNode<c>:AbstractMetaContainerIndexNode<c>
    {
        /// <summary>
        /// Redeclares a field named identifier, which hides the inherited one of the same name:
        /// code in this class sees this field, code typed as the base sees the base field.
        /// </summary>
        internal Identifier identifier;

        /// <summary>
        /// Identifiers of fields to add to the group.
        /// </summary>
        internal FSharpList<Identifier> fieldsToAddIds;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class FieldIndexNode<c>:AbstractContainerIndexNode<c>
    {
        /// <summary>
        /// Type definition node for the field's declared type.
        /// </summary>
        internal TypeDefinitionIndexNode<c> TypeDefinitionNode;

        /// <summary>
        /// Optional syntax node; None when no Field syntax is attached.
        /// </summary>
        internal FSharpOption<Field> node;

        internal int index;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class FieldModificationIndexNode<c>:AbstractContainerIndexNode<c>
    {
        /// <summary>
        /// Hides the inherited triggers field from AbstractContainerIndexNode; the base and derived
        /// fields are separate storage.
        /// </summary>
        internal FSharpList<TriggerIndexNode<c>> triggers;

        internal FSharpOption<Field> node;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class FileUploadActionIndexNode<c>:AbstractPageActionContainerIndexNode<c>
    {
        internal int Sequence;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class KeyIndexNode<c>:AbstractContainerIndexNode<c>
    {
        internal FSharpOption<Key> node;

        /// <summary>
        /// Field identifiers making up the key, as an immutable list in declared order.
        /// </summary>
        internal FSharpList<Identifier> fields;

        internal bool enabled;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ModifyActionChangeIndexNode<c>:
    AbstractDeclarationIndexNode<c>,
        IContainerIndexNode<c>,
        IMetaContainerIndexNode<c>
    {
        /// <summary>
        /// AbstractDeclarationIndexNode has no property or trigger lists, so this class declares
        /// its own to satisfy the container interfaces.
        /// </summary>
        internal FSharpList<TriggerIndexNode<c>> triggers;

        internal FSharpList<PropertyIndexNode<c>> properties;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ModifyAnalysisViewChangeIndexNode<c>:
    AbstractDeclarationIndexNode<c>,
        IMetaContainerIndexNode<c>
    {
        internal FSharpList<PropertyIndexNode<c>> properties;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ModifyControlChangeIndexNode<c>:
    AbstractDeclarationIndexNode<c>,
        IContainerIndexNode<c>,
        IMetaContainerIndexNode<c>
    {
        internal FSharpList<TriggerIndexNode<c>> triggers;

        internal FSharpList<PropertyIndexNode<c>> properties;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ModifyReportDataSetChangeIndexNode<c>:
    AbstractMetaContainerIndexNode<c>,
        IContainerIndexNode<c>
    {
        /// <summary>
        /// Triggers declared here because the meta-container base supplies only properties.
        /// </summary>
        internal FSharpList<TriggerIndexNode<c>> triggers;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ModifyViewChangeIndexNode<c>:
    AbstractDeclarationIndexNode<c>,
        IMetaContainerIndexNode<c>
    {
        internal FSharpList<PropertyIndexNode<c>> properties;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class MoveActionChangeIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        internal Positioning positioning;

        /// <summary>
        /// Names of the existing actions being moved, all to the same positioning.
        /// </summary>
        internal FSharpList<Identifier> identifiers;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class MoveAnalysisViewChangeIndexNode<c>:IIndexNode<c>
    {
        internal Positioning positioning;

        internal Identifier keywordId;

        /// <summary>
        /// Names of the views being moved; keywordId and identifierOpt follow the same layout as
        /// the add-view change.
        /// </summary>
        internal FSharpList<Identifier> identifiers;

        internal FSharpOption<Identifier> identifierOpt;

        internal FSharpOption<c> context;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class MoveControlChangeIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        internal Positioning positioning;

        /// <summary>
        /// Names of the existing controls being moved to positioning.
        /// </summary>
        internal FSharpList<Identifier> identifiers;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class MoveViewChangeIndexNode<c>:IIndexNode<c>
    {
        internal Positioning positioning;

        internal Identifier keywordId;

        internal FSharpList<Identifier> identifiers;

        internal FSharpOption<Identifier> identifierOpt;

        internal FSharpOption<c> context;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class PageActionAreaIndexNode<c>:AbstractPageActionContainerIndexNode<c>
    {
        internal int AreaOrdinal;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class PageActionGroupIndexNode<c>:AbstractPageActionContainerIndexNode<c>
    {
        internal int GroupOrdinal;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class PageActionSeparatorIndexNode<c>:AbstractPageActionContainerIndexNode<c>
    {
        internal int SeparatorOrdinal;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class PagePartControlIndexNode<c>:AbstractPageControlIndexNode<c>
    {
        /// <summary>
        /// Object reference of the part shown by this control.
        /// </summary>
        internal ObjectReference poref;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class PageRealActionIndexNode<c>:AbstractPageActionContainerIndexNode<c>
    {
        internal int RealActionOrdinal;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class PageUserControlIndexNode<c>:AbstractPageControlIndexNode<c>
    {
        /// <summary>
        /// Object reference of the user control.
        /// </summary>
        internal ObjectReference controlObjectRef;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class PageViewIndexNode<c>:AbstractMetaContainerIndexNode<c>
    {
        /// <summary>
        /// Control changes declared inside the view, immutable; appliedChanges below is a mutable
        /// List that can grow after construction.
        /// </summary>
        internal FSharpList<PageControlChangeIndexNode<c>> controlChanges;

        internal List<PageViewChangeIndexNode<c>> appliedChanges;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ParameterIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        /// <summary>
        /// Type definition node for the parameter's declared type, with its evaluation kind in
        /// eval.
        /// </summary>
        internal TypeDefinitionIndexNode<c> ParameterType;

        internal ParameterEvaluation eval;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class PropertyIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        /// <summary>
        /// Syntax property this node indexes; conditions and tableRelations are mutable Lists, so
        /// entries can be added after the node is built.
        /// </summary>
        internal Property node;

        internal List<ConditionIndexNode<c>> conditions;

        internal List<TableRelationIndexNode<c>> tableRelations;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class QueryFilterIndexNode<c>:
    AbstractContainerIndexNode<c>,
        IAbstractQueryElementIndexNode<c>
    {
        /// <summary>
        /// The @ prefix lets field be used as a plain identifier.
        /// </summary>
        internal Identifier @field;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ReportExtensionRequestPageIndexNode<c>:AbstractDeclarationIndexNode<c>
    {
        internal FSharpList<TriggerIndexNode<c>> triggers;

        /// <summary>
        /// Action and control changes the request page extension applies, each as an immutable
        /// list.
        /// </summary>
        internal FSharpList<PageActionChangeIndexNode<c>> actionChanges;

        internal FSharpList<PageControlChangeIndexNode<c>> controlChanges;

        internal Identifier keywordId;

        /// <summary>
        /// Procedures and variables declared inside the request page extension.
        /// </summary>
        internal FSharpList<ProcedureIndexNode<c>> procedures;

        internal FSharpList<VariableIndexNode<c>> variables;
    }

    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    [Sealed]
    public sealed partial class ReportLabelIndexNode<c>:AbstractContainerIndexNode<c>
    {
        /// <summary>
        /// Label text is optional; None when the label has no text.
        /// </summary>
        internal FSharpOption<string> text;

        internal FSharpOption<LabelAttributes> attrs;

        /// <summary>
        /// Translations as identifier-string pairs, in declared order.
        /// </summary>
        internal FSharpList<IdentifierEqualsString> translations;
    }
}
