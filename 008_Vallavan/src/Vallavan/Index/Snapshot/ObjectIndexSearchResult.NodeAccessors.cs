/*
 * Exposes a search hit, which is one of the nested case types of ObjectIndexSearchResult, as F#
 * value options, so callers can ask for the node they need without writing their own type tests.
 * TryDeclarationIndexNode folds most cases into the shared declaration-node interface. Each other
 * property matches one case and returns that case's node under its concrete type. Every accessor
 * is a computed property that runs its switch again on each read and keeps no state, so reads can
 * come in any order. A hit of the wrong kind yields ValueNone from the default arm instead of
 * throwing.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot;

public abstract partial class ObjectIndexSearchResult<c> {
    /// <summary>
    /// Returns the hit's node as IDeclarationIndexNode&lt;c&gt; for most cases, so code that only
    /// needs the shared interface can skip the per-kind accessors below. Each arm passes item
    /// straight to NewValueSome, which compiles only because every listed item type converts to
    /// that interface. TypeDefinitionIndex is spelled out but still returns ValueNone. Any case
    /// without an arm also lands on the default and returns ValueNone, so a new case stays
    /// invisible here until it gets an arm. For example, a FieldIndex hit gives Some here and from
    /// Field, while a ReturnTypeIndex hit gives ValueNone here and Some only from ReturnType.
    /// </summary>
    public FSharpValueOption<IDeclarationIndexNode<c>> TryDeclarationIndexNode =>
        this switch {
            ObjectIndexSearchResult<c>.ProcedureIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.EventIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // AnnotationIndex — no declaration node
            ObjectIndexSearchResult<c>.TypeDefinitionIndex =>
                FSharpValueOption<IDeclarationIndexNode<c>>.ValueNone,
            // ReturnTypeIndex — no declaration node
            ObjectIndexSearchResult<c>.VariableIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ParameterIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.PropertyIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ConditionIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.TableRelationIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.TriggerIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.FieldIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.SystemFieldIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.FieldModificationIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.FieldGroupIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.FieldGroupModificationIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.KeyIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.EnumValueIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.DotNetAssemblyIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.DotNetTypeIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.PageControlIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.PageActionIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // PageControlChangeIndex — no declaration node
            ObjectIndexSearchResult<c>.PageViewIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // PageViewChangeIndex — no declaration node
            ObjectIndexSearchResult<c>.AnalysisViewIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // PageActionChangeIndex — no declaration node
            // RequestPageIndex — no declaration node
            ObjectIndexSearchResult<c>.ReportExtensionRequestPageIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ReportDataItemIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ReportLayoutIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ReportLabelIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ReportColumnIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // ReportChangeIndex — no declaration node
            ObjectIndexSearchResult<c>.QueryDataItemIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.QueryColumnIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.QueryFilterIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortTableElementIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortTextElementIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortFieldElementIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortTextAttributeIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortFieldAttributeIndex { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<IDeclarationIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// TryDeclarationIndexNode gives ValueNone for a ReturnTypeIndex hit, so this property is the
    /// accessor in this class that yields the ReturnTypeIndexNode.
    /// </summary>
    public FSharpValueOption<ReturnTypeIndexNode<c>> ReturnType =>
        this switch {
            ObjectIndexSearchResult<c>.ReturnTypeIndex { item: var p } =>
                FSharpValueOption<ReturnTypeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<ReturnTypeIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// An AnnotationIndex hit has no arm in TryDeclarationIndexNode, so this is the accessor that
    /// returns its node. Any other hit, including a ProcedureIndex, gives ValueNone.
    /// </summary>
    public FSharpValueOption<AnnotationIndexNode<c>> Annotation =>
        this switch {
            ObjectIndexSearchResult<c>.AnnotationIndex { item: var p } =>
                FSharpValueOption<AnnotationIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<AnnotationIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Unlike the other cases, TypeDefinitionIndex has an explicit ValueNone arm in
    /// TryDeclarationIndexNode, so a type definition node is reached only through this property. A
    /// hit of any other kind returns ValueNone.
    /// </summary>
    public FSharpValueOption<TypeDefinitionIndexNode<c>> TypeDefinition =>
        this switch {
            ObjectIndexSearchResult<c>.TypeDefinitionIndex { item: var p } =>
                FSharpValueOption<TypeDefinitionIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<TypeDefinitionIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// A VariableIndex hit yields Some both here and from TryDeclarationIndexNode: the same item,
    /// typed once as VariableIndexNode and once as the interface. The var pattern binds whatever
    /// item holds, so a hit of this case is never turned away by its payload.
    /// </summary>
    public FSharpValueOption<VariableIndexNode<c>> Variable =>
        this switch {
            ObjectIndexSearchResult<c>.VariableIndex { item: var p } =>
                FSharpValueOption<VariableIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<VariableIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// ParameterIndex is a case distinct from VariableIndex, so a parameter hit gives ValueNone
    /// from Variable and Some only here, or from TryDeclarationIndexNode as the interface.
    /// </summary>
    public FSharpValueOption<ParameterIndexNode<c>> Parameter =>
        this switch {
            ObjectIndexSearchResult<c>.ParameterIndex { item: var p } =>
                FSharpValueOption<ParameterIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<ParameterIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only ProcedureIndex. Event hits also carry a declaration node but give ValueNone
    /// here.
    /// </summary>
    public FSharpValueOption<ProcedureIndexNode<c>> Procedure =>
        this switch {
            ObjectIndexSearchResult<c>.ProcedureIndex { item: var p } =>
                FSharpValueOption<ProcedureIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<ProcedureIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only FieldIndex. System field and field modification hits give ValueNone here.
    /// </summary>
    public FSharpValueOption<FieldIndexNode<c>> Field =>
        this switch {
            ObjectIndexSearchResult<c>.FieldIndex { item: var p } =>
                FSharpValueOption<FieldIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<FieldIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only FieldModificationIndex, so Field gives ValueNone for the same hit.
    /// </summary>
    public FSharpValueOption<FieldModificationIndexNode<c>> FieldModification =>
        this switch {
            ObjectIndexSearchResult<c>.FieldModificationIndex { item: var p } =>
                FSharpValueOption<FieldModificationIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<FieldModificationIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only FieldGroupIndex. A field group modification hit gives ValueNone here and is
    /// reachable only through TryDeclarationIndexNode.
    /// </summary>
    public FSharpValueOption<FieldGroupIndexNode<c>> FieldGroup =>
        this switch {
            ObjectIndexSearchResult<c>.FieldGroupIndex { item: var p } =>
                FSharpValueOption<FieldGroupIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<FieldGroupIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// A TriggerIndex hit returns its node here and also from TryDeclarationIndexNode. A hit of any
    /// other kind, such as FieldIndex, returns ValueNone.
    /// </summary>
    public FSharpValueOption<TriggerIndexNode<c>> Trigger =>
        this switch {
            ObjectIndexSearchResult<c>.TriggerIndex { item: var p } =>
                FSharpValueOption<TriggerIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<TriggerIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only DotNetTypeIndex. A .NET assembly hit gives ValueNone here and is reachable
    /// only through TryDeclarationIndexNode.
    /// </summary>
    public FSharpValueOption<DotNetTypeIndexNode<c>> DotNetType =>
        this switch {
            ObjectIndexSearchResult<c>.DotNetTypeIndex { item: var p } =>
                FSharpValueOption<DotNetTypeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<DotNetTypeIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only PropertyIndex. The property's node is not returned by Field, Procedure or any
    /// other typed accessor in this class.
    /// </summary>
    public FSharpValueOption<PropertyIndexNode<c>> Property =>
        this switch {
            ObjectIndexSearchResult<c>.PropertyIndex { item: var p } =>
                FSharpValueOption<PropertyIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PropertyIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only ConditionIndex and returns the node under its concrete type. For a condition
    /// hit, TryDeclarationIndexNode returns the same item typed as the interface.
    /// </summary>
    public FSharpValueOption<ConditionIndexNode<c>> Condition =>
        this switch {
            ObjectIndexSearchResult<c>.ConditionIndex { item: var p } =>
                FSharpValueOption<ConditionIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<ConditionIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// A TableRelationIndex hit gives Some here. Every other kind, including FieldIndex, returns
    /// ValueNone, so field and relation nodes must be asked for separately.
    /// </summary>
    public FSharpValueOption<TableRelationIndexNode<c>> TableRelation =>
        this switch {
            ObjectIndexSearchResult<c>.TableRelationIndex { item: var p } =>
                FSharpValueOption<TableRelationIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<TableRelationIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only KeyIndex. FieldGroupIndex is a separate case, so a field group hit gives
    /// ValueNone here and Some from FieldGroup.
    /// </summary>
    public FSharpValueOption<KeyIndexNode<c>> Key =>
        this switch {
            ObjectIndexSearchResult<c>.KeyIndex { item: var p } =>
                FSharpValueOption<KeyIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<KeyIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches two levels deep: the hit must be a PageControlIndex and its node must be the
    /// Area case. Any other page control node gives ValueNone even though PageControl would return
    /// a value for the same hit.
    /// </summary>
    public FSharpValueOption<PageControlAreaIndexNode<c>> PageControlArea =>
        this switch {
            ObjectIndexSearchResult<c>.PageControlIndex { item: PageControlIndexNode<c>.Area { item: var area } } => FSharpValueOption<PageControlAreaIndexNode<c>>.NewValueSome(area),
            _ => FSharpValueOption<PageControlAreaIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Returns the node for any PageControlIndex hit, whatever its inner node case. PageControlArea
    /// narrows this further: for a control node that is not the Area case, this property returns
    /// Some and PageControlArea returns ValueNone. A null item still gives Some here, because var
    /// matches null, while the Area type pattern in PageControlArea rejects it.
    /// </summary>
    public FSharpValueOption<PageControlIndexNode<c>> PageControl =>
        this switch {
            ObjectIndexSearchResult<c>.PageControlIndex { item: var p } =>
                FSharpValueOption<PageControlIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageControlIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// TryDeclarationIndexNode has no arm for PageControlChangeIndex, so a page control change node
    /// is available only under this concrete type. A PageControlIndex hit gives ValueNone here.
    /// </summary>
    public FSharpValueOption<PageControlChangeIndexNode<c>> PageControlChange =>
        this switch {
            ObjectIndexSearchResult<c>.PageControlChangeIndex { item: var p } =>
                FSharpValueOption<PageControlChangeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageControlChangeIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only PageViewIndex. A view hit also yields its node from TryDeclarationIndexNode,
    /// but PageViewChangeIndex hits give ValueNone here.
    /// </summary>
    public FSharpValueOption<PageViewIndexNode<c>> PageView =>
        this switch {
            ObjectIndexSearchResult<c>.PageViewIndex { item: var p } =>
                FSharpValueOption<PageViewIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageViewIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// A PageViewChangeIndex hit returns ValueNone from TryDeclarationIndexNode, so this is the
    /// accessor that returns its node. A PageViewIndex hit gives ValueNone here.
    /// </summary>
    public FSharpValueOption<PageViewChangeIndexNode<c>> PageViewChange =>
        this switch {
            ObjectIndexSearchResult<c>.PageViewChangeIndex { item: var p } =>
                FSharpValueOption<PageViewChangeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageViewChangeIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only AnalysisViewIndex, which is a separate case from PageViewIndex. An analysis
    /// view hit therefore gives ValueNone from PageView and Some here and from
    /// TryDeclarationIndexNode.
    /// </summary>
    public FSharpValueOption<AnalysisViewIndexNode<c>> AnalysisView =>
        this switch {
            ObjectIndexSearchResult<c>.AnalysisViewIndex { item: var p } =>
                FSharpValueOption<AnalysisViewIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<AnalysisViewIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches two levels deep: the hit must be a PageActionIndex and its node must be the Area
    /// case. Any other page action node gives ValueNone, while PageAction still returns a value for
    /// that hit.
    /// </summary>
    public FSharpValueOption<PageActionAreaIndexNode<c>> PageActionArea =>
        this switch {
            ObjectIndexSearchResult<c>.PageActionIndex { item: PageActionIndexNode<c>.Area { item: var area } } => FSharpValueOption<PageActionAreaIndexNode<c>>.NewValueSome(area),
            _ => FSharpValueOption<PageActionAreaIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Returns the node for every PageActionIndex hit, whether the inner node is the Area case, the
    /// Action case or another case. PageActionArea and PageRealAction both narrow it, and
    /// PageRealAction reads this property instead of matching on this itself. A change to the case
    /// this property matches therefore also changes PageRealAction.
    /// </summary>
    public FSharpValueOption<PageActionIndexNode<c>> PageAction =>
        this switch {
            ObjectIndexSearchResult<c>.PageActionIndex { item: var p } =>
                FSharpValueOption<PageActionIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageActionIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Built on PageAction rather than on a direct pattern over this, so it returns a value only
    /// when the hit is a PageActionIndex whose node is the Action case. An Area node or any
    /// other hit kind gives ValueNone, and the IsSome test keeps Item from being read on an empty
    /// option.
    /// </summary>
    public FSharpValueOption<PageRealActionIndexNode<c>> PageRealAction =>
        PageAction switch {
            { IsSome: true, Item: PageActionIndexNode<c>.Action { item: var p } } => FSharpValueOption<PageRealActionIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageRealActionIndexNode<c>>.ValueNone
        };

    /// <summary>
    /// PageActionChangeIndex falls to the default arm of TryDeclarationIndexNode, so a change node
    /// comes back only from this property. PageAction, PageActionArea and PageRealAction all return
    /// ValueNone for such a hit.
    /// </summary>
    public FSharpValueOption<PageActionChangeIndexNode<c>> PageActionChange =>
        this switch {
            ObjectIndexSearchResult<c>.PageActionChangeIndex { item: var p } =>
                FSharpValueOption<PageActionChangeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageActionChangeIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only RequestPageIndex, which TryDeclarationIndexNode maps to ValueNone.
    /// ReportExtensionRequestPageIndex is a separate case that gives ValueNone here, while
    /// TryDeclarationIndexNode does return its node.
    /// </summary>
    public FSharpValueOption<RequestPageIndexNode<c>> RequestPage =>
        this switch {
            ObjectIndexSearchResult<c>.RequestPageIndex { item: var p } =>
                FSharpValueOption<RequestPageIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<RequestPageIndexNode<c>>.ValueNone,
        };
}
