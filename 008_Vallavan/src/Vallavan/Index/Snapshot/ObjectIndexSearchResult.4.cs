using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot;

public abstract partial class ObjectIndexSearchResult<c> {
    /// <summary>
    /// Maps each case that carries a declaration node to ValueSome of that node; every other case
    /// yields ValueNone through the final discard. TypeDefinition is listed explicitly with
    /// ValueNone, and the cases marked in the comments fall to the discard, so a new case added to
    /// the union returns ValueNone here until an arm is added for it. Arms are tested in order, but
    /// each names a distinct case, so reordering them does not change the result.
    /// </summary>
    public FSharpValueOption<IDeclarationIndexNode<c>> TryDeclarationIndexNode =>
        this switch {
            ObjectIndexSearchResult<c>.ProcedureIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.EventIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // AnnotationIndex — no declaration node
            ObjectIndexSearchResult<c>.TypeDefinitionIndexCase =>
                FSharpValueOption<IDeclarationIndexNode<c>>.ValueNone,
            // ReturnTypeIndex — no declaration node
            ObjectIndexSearchResult<c>.VariableIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ParameterIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.PropertyIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ConditionIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.TableRelationIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.TriggerIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.FieldIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.SystemFieldIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.FieldModificationIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.FieldGroupIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.FieldGroupModificationIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.KeyIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.EnumValueIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.DotNetAssemblyIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.DotNetTypeIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.PageControlIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.PageActionIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // PageControlChangeIndex — no declaration node
            ObjectIndexSearchResult<c>.PageViewIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // PageViewChangeIndex — no declaration node
            ObjectIndexSearchResult<c>.AnalysisViewIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // PageActionChangeIndex — no declaration node
            // RequestPageIndex — no declaration node
            ObjectIndexSearchResult<c>.ReportExtensionRequestPageIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ReportDataItemIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ReportLayoutIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ReportLabelIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.ReportColumnIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            // ReportChangeIndex — no declaration node
            ObjectIndexSearchResult<c>.QueryDataItemIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.QueryColumnIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.QueryFilterIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortTableElementIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortTextElementIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortFieldElementIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortTextAttributeIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            ObjectIndexSearchResult<c>.XmlPortFieldAttributeIndexCase { item: var p } =>
                FSharpValueOption<IDeclarationIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<IDeclarationIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// A return type hit has no declaration node, so this accessor is the only typed way to reach
    /// it.
    /// </summary>
    public FSharpValueOption<ReturnTypeIndexNode<c>> ReturnType =>
        this switch {
            ObjectIndexSearchResult<c>.ReturnTypeIndexCase { item: var p } =>
                FSharpValueOption<ReturnTypeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<ReturnTypeIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// An annotation hit has no declaration node, so this accessor is the only typed way to reach
    /// it.
    /// </summary>
    public FSharpValueOption<AnnotationIndexNode<c>> Annotation =>
        this switch {
            ObjectIndexSearchResult<c>.AnnotationIndexCase { item: var p } =>
                FSharpValueOption<AnnotationIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<AnnotationIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// TryDeclarationIndexNode gives ValueNone for this case, so the node can be reached only
    /// through this accessor.
    /// </summary>
    public FSharpValueOption<TypeDefinitionIndexNode<c>> TypeDefinition =>
        this switch {
            ObjectIndexSearchResult<c>.TypeDefinitionIndexCase { item: var p } =>
                FSharpValueOption<TypeDefinitionIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<TypeDefinitionIndexNode<c>>.ValueNone,
        };

    public FSharpValueOption<VariableIndexNode<c>> Variable =>
        this switch {
            ObjectIndexSearchResult<c>.VariableIndexCase { item: var p } =>
                FSharpValueOption<VariableIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<VariableIndexNode<c>>.ValueNone,
        };

    public FSharpValueOption<ParameterIndexNode<c>> Parameter =>
        this switch {
            ObjectIndexSearchResult<c>.ParameterIndexCase { item: var p } =>
                FSharpValueOption<ParameterIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<ParameterIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only ProcedureIndexCase. Event hits also carry a declaration node but give ValueNone
    /// here.
    /// </summary>
    public FSharpValueOption<ProcedureIndexNode<c>> Procedure =>
        this switch {
            ObjectIndexSearchResult<c>.ProcedureIndexCase { item: var p } =>
                FSharpValueOption<ProcedureIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<ProcedureIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only FieldIndexCase. System field and field modification hits give ValueNone here.
    /// </summary>
    public FSharpValueOption<FieldIndexNode<c>> Field =>
        this switch {
            ObjectIndexSearchResult<c>.FieldIndexCase { item: var p } =>
                FSharpValueOption<FieldIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<FieldIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only FieldModificationIndexCase, so Field gives ValueNone for the same hit.
    /// </summary>
    public FSharpValueOption<FieldModificationIndexNode<c>> FieldModification =>
        this switch {
            ObjectIndexSearchResult<c>.FieldModificationIndexCase { item: var p } =>
                FSharpValueOption<FieldModificationIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<FieldModificationIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only FieldGroupIndexCase. A field group modification hit gives ValueNone here and is
    /// reachable only through TryDeclarationIndexNode.
    /// </summary>
    public FSharpValueOption<FieldGroupIndexNode<c>> FieldGroup =>
        this switch {
            ObjectIndexSearchResult<c>.FieldGroupIndexCase { item: var p } =>
                FSharpValueOption<FieldGroupIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<FieldGroupIndexNode<c>>.ValueNone,
        };

    public FSharpValueOption<TriggerIndexNode<c>> Trigger =>
        this switch {
            ObjectIndexSearchResult<c>.TriggerIndexCase { item: var p } =>
                FSharpValueOption<TriggerIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<TriggerIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches only DotNetTypeIndexCase. A .NET assembly hit gives ValueNone here and is reachable
    /// only through TryDeclarationIndexNode.
    /// </summary>
    public FSharpValueOption<DotNetTypeIndexNode<c>> DotNetType =>
        this switch {
            ObjectIndexSearchResult<c>.DotNetTypeIndexCase { item: var p } =>
                FSharpValueOption<DotNetTypeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<DotNetTypeIndexNode<c>>.ValueNone,
        };

    public FSharpValueOption<PropertyIndexNode<c>> Property =>
        this switch {
            ObjectIndexSearchResult<c>.PropertyIndexCase { item: var p } =>
                FSharpValueOption<PropertyIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PropertyIndexNode<c>>.ValueNone,
        };

    public FSharpValueOption<ConditionIndexNode<c>> Condition =>
        this switch {
            ObjectIndexSearchResult<c>.ConditionIndexCase { item: var p } =>
                FSharpValueOption<ConditionIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<ConditionIndexNode<c>>.ValueNone,
        };

    public FSharpValueOption<TableRelationIndexNode<c>> TableRelation =>
        this switch {
            ObjectIndexSearchResult<c>.TableRelationIndexCase { item: var p } =>
                FSharpValueOption<TableRelationIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<TableRelationIndexNode<c>>.ValueNone,
        };

    public FSharpValueOption<KeyIndexNode<c>> Key =>
        this switch {
            ObjectIndexSearchResult<c>.KeyIndexCase { item: var p } =>
                FSharpValueOption<KeyIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<KeyIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches two levels deep: the hit must be a PageControlIndexCase and its node must be the
    /// Area case. Any other page control node gives ValueNone even though PageControl would return
    /// a value for the same hit.
    /// </summary>
    public FSharpValueOption<PageControlAreaIndexNode<c>> PageControlArea =>
        this switch {
            ObjectIndexSearchResult<c>.PageControlIndexCase { item: PageControlIndexNode<c>.Area { item: var area } } => FSharpValueOption<PageControlAreaIndexNode<c>>.NewValueSome(area),
            _ => FSharpValueOption<PageControlAreaIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Returns the whole page control node whatever its inner case is; use PageControlArea to get
    /// only the Area case.
    /// </summary>
    public FSharpValueOption<PageControlIndexNode<c>> PageControl =>
        this switch {
            ObjectIndexSearchResult<c>.PageControlIndexCase { item: var p } =>
                FSharpValueOption<PageControlIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageControlIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// A page control change hit has no declaration node, so only this accessor returns it.
    /// </summary>
    public FSharpValueOption<PageControlChangeIndexNode<c>> PageControlChange =>
        this switch {
            ObjectIndexSearchResult<c>.PageControlChangeIndexCase { item: var p } =>
                FSharpValueOption<PageControlChangeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageControlChangeIndexNode<c>>.ValueNone,
        };

    public FSharpValueOption<PageViewIndexNode<c>> PageView =>
        this switch {
            ObjectIndexSearchResult<c>.PageViewIndexCase { item: var p } =>
                FSharpValueOption<PageViewIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageViewIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// A page view change hit has no declaration node, so only this accessor returns it.
    /// </summary>
    public FSharpValueOption<PageViewChangeIndexNode<c>> PageViewChange =>
        this switch {
            ObjectIndexSearchResult<c>.PageViewChangeIndexCase { item: var p } =>
                FSharpValueOption<PageViewChangeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageViewChangeIndexNode<c>>.ValueNone,
        };

    public FSharpValueOption<AnalysisViewIndexNode<c>> AnalysisView =>
        this switch {
            ObjectIndexSearchResult<c>.AnalysisViewIndexCase { item: var p } =>
                FSharpValueOption<AnalysisViewIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<AnalysisViewIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Matches two levels deep: the hit must be a PageActionIndexCase and its node must be the Area
    /// case. Any other page action node gives ValueNone, while PageAction still returns a value for
    /// that hit.
    /// </summary>
    public FSharpValueOption<PageActionAreaIndexNode<c>> PageActionArea =>
        this switch {
            ObjectIndexSearchResult<c>.PageActionIndexCase { item: PageActionIndexNode<c>.Area { item: var area } } => FSharpValueOption<PageActionAreaIndexNode<c>>.NewValueSome(area),
            _ => FSharpValueOption<PageActionAreaIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Returns the whole page action node whatever its inner case is; PageActionArea and
    /// PageRealAction narrow it to one inner case.
    /// </summary>
    public FSharpValueOption<PageActionIndexNode<c>> PageAction =>
        this switch {
            ObjectIndexSearchResult<c>.PageActionIndexCase { item: var p } =>
                FSharpValueOption<PageActionIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageActionIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// Built on PageAction rather than on a direct pattern over this, so it returns a value only
    /// when the hit is a PageActionIndexCase whose node is the Action case. An Area node or any
    /// other hit kind gives ValueNone, and the IsSome test keeps Item from being read on an empty
    /// option.
    /// </summary>
    public FSharpValueOption<PageRealActionIndexNode<c>> PageRealAction =>
        PageAction switch {
            { IsSome: true, Item: PageActionIndexNode<c>.Action { item: var p } } => FSharpValueOption<PageRealActionIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageRealActionIndexNode<c>>.ValueNone
        };

    /// <summary>
    /// A page action change hit has no declaration node, so only this accessor returns it.
    /// </summary>
    public FSharpValueOption<PageActionChangeIndexNode<c>> PageActionChange =>
        this switch {
            ObjectIndexSearchResult<c>.PageActionChangeIndexCase { item: var p } =>
                FSharpValueOption<PageActionChangeIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<PageActionChangeIndexNode<c>>.ValueNone,
        };

    /// <summary>
    /// A request page hit has no declaration node, so only this accessor returns it. The report
    /// extension request page case is a different case and is not matched here.
    /// </summary>
    public FSharpValueOption<RequestPageIndexNode<c>> RequestPage =>
        this switch {
            ObjectIndexSearchResult<c>.RequestPageIndexCase { item: var p } =>
                FSharpValueOption<RequestPageIndexNode<c>>.NewValueSome(p),
            _ => FSharpValueOption<RequestPageIndexNode<c>>.ValueNone,
        };
}
