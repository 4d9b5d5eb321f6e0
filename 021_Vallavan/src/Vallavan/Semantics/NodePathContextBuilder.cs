/*
 * Turns a fold over the syntax tree into a chain of NodePath values. Each Builder callback
 * receives a syntax node and its parent's path, and returns the child's path: the node wrapped in
 * a Step whose parent link is that path. Callers get a Builder through enm with an options record
 * that turns statement and expression steps on or off and supplies an optional callback. Every new
 * step passes through Changed, which reports it before returning it. A callback that hands back
 * the parent path adds no step and reports nothing.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder.ContextBuilder;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Semantics;

/// <summary>A context builder whose context is the path from the object down to the node.</summary>
public interface IPathedNodeContextBuilder<C> : ContextBuilder<C>
{
    /// <summary>
    /// Lets code holding only the interface read which steps the builder adds and where new paths
    /// are reported.
    /// </summary>
    NodePathContextBuilder.NodePathContextBuilderOptions Options { get; }
}

/// <summary>
/// Builds the <see cref="NodePath"/> of every node the fold visits: each declaration, property,
/// control, action, data item and scope-changing expression adds its step to its parent's path.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class NodePathContextBuilder
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class NodePathContextBuilderOptions
    {
        /// <summary>Add a step for member accesses, scope accesses, is/as tests and calls.</summary>
        public bool addExpressionToReference { get; }

        /// <summary>Add a step for with-do statements and the targets of assignments.</summary>
        public bool addStmtToReference { get; }

        public bool addSymbolNodePathStepToPath { get; }

        public bool addSymbolToPath { get; }

        public FSharpOption<WorkspaceSymbolIndex> index { get; }

        /// <summary>Called with every new path.</summary>
        public FSharpOption<FSharpFunc<NodePath, Unit>> onPathChanged { get; }

        /// <summary>
        /// Takes every option positionally. The first two booleans gate the steps added by
        /// Builder.Statement and Builder.Expression.
        /// </summary>
        public NodePathContextBuilderOptions(bool addExpressionToReference, bool addStmtToReference, bool addSymbolNodePathStepToPath, bool addSymbolToPath, FSharpOption<WorkspaceSymbolIndex> index, FSharpOption<FSharpFunc<NodePath, Unit>> onPathChanged)
        {
            this.addExpressionToReference = addExpressionToReference;
            this.addStmtToReference = addStmtToReference;
            this.addSymbolNodePathStepToPath = addSymbolNodePathStepToPath;
            this.addSymbolToPath = addSymbolToPath;
            this.index = index;
            this.onPathChanged = onPathChanged;
        }
    }

    /// <summary>
    /// Each call creates a new Builder over the given options instance. The Builder holds no other
    /// state.
    /// </summary>
    public static IPathedNodeContextBuilder<NodePath> enm(NodePathContextBuilderOptions options) => new Builder(options);

    /// <summary>The first object-reference property of that name in a property list, if any.</summary>
    static FSharpOption<ObjectReference> TryObjectReferenceProperty(Property properties, string name)
    {
        // Searches depth first, left side of a PropertySequence before the right, so the leftmost
        // match wins; names are compared ignoring case. The ?? works because FSharpOption stores
        // None as null, so a miss on the left falls through to the right. Example: for
        // Sequence(Caption, RunObject = Page X), Caption gives null, and Page X is returned.
        switch (properties)
        {
            case Property.PropertySequence s:
                return TryObjectReferenceProperty(s.Item.Item1, name) ?? TryObjectReferenceProperty(s.Item.Item2, name);
            case Property.ObjectReferenceProperty p when string.Equals(p.Item.Item1.Name, name, StringComparison.OrdinalIgnoreCase):
                return FSharpOption<ObjectReference>.Some(p.Item.Item2);
            default:
                return null;
        }
    }

    /// <summary>
    /// Same search as TryObjectReferenceProperty but for a boolean. FSharpValueOption is a struct,
    /// so ?? cannot be used and IsSome is tested instead. ValueNone means the property is absent,
    /// which stays distinct from an explicit false.
    /// </summary>
    static FSharpValueOption<bool> TryBooleanProperty(Property properties, string name)
    {
        switch (properties)
        {
            case Property.PropertySequence s:
                var first = TryBooleanProperty(s.Item.Item1, name);
                return first.IsSome ? first : TryBooleanProperty(s.Item.Item2, name);
            case Property.BooleanProperty p when string.Equals(p.Item.Item1.Name, name, StringComparison.OrdinalIgnoreCase):
                return FSharpValueOption<bool>.NewValueSome(p.Item.Item2);
            default:
                return FSharpValueOption<bool>.ValueNone;
        }
    }

    /// <summary>
    /// Shared empty list for change steps that have no moved subjects or directory.
    /// </summary>
    static FSharpList<Identifier> NoIdentifiers => FSharpList<Identifier>.Empty;

    sealed class Builder : IPathedNodeContextBuilder<NodePath>
    {
        public NodePathContextBuilderOptions Options { get; }

        internal Builder(NodePathContextBuilderOptions options) => Options = options;

        /// <summary>
        /// Every step this builder creates passes through here. The callback therefore sees each
        /// new path once, in the order the fold visits nodes. When onPathChanged is None (null),
        /// this simply returns the path.
        /// </summary>
        NodePath Changed(NodePath path)
        {
            if (Options.onPathChanged != null)
                Options.onPathChanged.Value.Invoke(path);
            return path;
        }

        /// <summary>
        /// Links the node to its parent path. Following these links from any step leads back up to
        /// the path the fold started with.
        /// </summary>
        static Step<T> S<T>(T node, NodePath up) => new Step<T>(node, up);

        /// <summary>
        /// The object step is built on whatever ctx the fold passes in.
        /// </summary>
        public NodePath Object(AlObject node, NodePath ctx) => Changed(NodePath.NewObjectStep(S(node, ctx)));

        public NodePath VariableDeclarations(VariableDeclarations node, NodePath ctx) => Changed(NodePath.NewVariableDeclarationsStep(S(node, ctx)));

        /// <summary>
        /// The name and type are combined into a TypedIdentifier and stored with the variable's
        /// scope.
        /// </summary>
        public NodePath Variable(Identifier name, TypeDefinition type, VariableScope scope, NodePath ctx) =>
            Changed(NodePath.NewVariableStep(S(new VariableStep(new TypedIdentifier(name, type), scope), ctx)));

        /// <summary>
        /// Parameter steps store the typed name together with its evaluation mode instead of a
        /// scope.
        /// </summary>
        public NodePath Parameter(ParameterEvaluation evaluation, Identifier name, TypeDefinition type, NodePath ctx) =>
            Changed(NodePath.NewParameterStep(S(new ParameterStep(new TypedIdentifier(name, type), evaluation), ctx)));

        public NodePath Procedure(ProcedureDeclaration node, NodePath ctx) => Changed(NodePath.NewProcedureStep(S(node, ctx)));

        public NodePath Event(Identifier name, NodePath ctx) => Changed(NodePath.NewEventStep(S(name, ctx)));

        public NodePath Trigger(Trigger node, NodePath ctx) => Changed(NodePath.NewTriggerStep(S(node, ctx)));

        public NodePath TypeDefinition(TypeDefinition node, NodePath ctx) => Changed(NodePath.NewTypeDefinitionStep(S(node, ctx)));

        /// <summary>
        /// With the option off, every statement returns ctx itself, so children share the parent's
        /// path and no callback fires. A with statement's step holds its first item, and an
        /// assignment's step holds its first item. All other statements add nothing.
        /// </summary>
        public NodePath Statement(Statement node, NodePath ctx)
        {
            if (!Options.addStmtToReference)
                return ctx;
            return node switch
            {
                Syntax.Statement.StmtWith w => Changed(NodePath.NewWithDoStep(S(w.Item.Item1, ctx))),
                Syntax.Statement.StmtAssign a => Changed(NodePath.NewAssignStep(S(a.Item.Item1, ctx))),
                _ => ctx,
            };
        }

        /// <summary>
        /// AddExpressionContext decides whether this expression adds a step. When it returns the
        /// very same instance, nothing was added, and the reference check keeps the callback from
        /// firing for a path it has already reported.
        /// </summary>
        public NodePath Expression(Expression node, NodePath ctx)
        {
            if (!Options.addExpressionToReference)
                return ctx;
            var path = ctx.AddExpressionContext(node);
            return ReferenceEquals(path, ctx) ? ctx : Changed(path);
        }

        /// <summary>
        /// The field tuple is stored whole: an int, the name and the type.
        /// </summary>
        public NodePath Field(Tuple<int, Identifier, TypeDefinition> field, NodePath ctx) => Changed(NodePath.NewFieldStep(S(field, ctx)));

        public NodePath SystemField(SystemField node, NodePath ctx) => Changed(NodePath.NewSystemFieldStep(S(node, ctx)));

        public NodePath FieldModification(Identifier name, NodePath ctx) => Changed(NodePath.NewFieldModificationStep(S(name, ctx)));

        /// <summary>
        /// Keys, field groups and field group modifications carry the name together with the listed
        /// field identifiers.
        /// </summary>
        public NodePath Key(Identifier name, FSharpList<Identifier> fields, NodePath ctx) => Changed(NodePath.NewKeyStep(S(new KeyStep(name, fields), ctx)));

        public NodePath FieldGroup(Identifier name, FSharpList<Identifier> fields, NodePath ctx) => Changed(NodePath.NewFieldGroupStep(S(new FieldGroupStep(name, fields), ctx)));

        public NodePath FieldGroupModification(Identifier name, FSharpList<Identifier> fields, NodePath ctx) =>
            Changed(NodePath.NewFieldGroupModificationStep(S(new FieldGroupModificationStep(name, fields), ctx)));

        /// <summary>
        /// A property directly on an object or a request page is a root property; properties that
        /// hold references or expressions get the step of their kind.
        /// </summary>
        public NodePath Property(Property node, NodePath ctx) => node switch
        {
            Syntax.Property.TriggerProperty => ctx,
            Syntax.Property.LinkProperty => Changed(NodePath.NewLinkPropertyStep(S(node, ctx))),
            Syntax.Property.CalcFormulaProperty c => Changed(NodePath.NewCalcFormulaPropertyStep(S(new CalcFormulaPropertyStep(node, c.Item.Item2), ctx))),
            Syntax.Property.ExpressionProperty or Syntax.Property.LiteralOrEnumLiteralProperty => Changed(NodePath.NewExpressionPropertyStep(S(node, ctx))),
            Syntax.Property.OptionValuesProperty o => Changed(NodePath.NewOptionLiteralPropertyStep(S(new OptionLiteralPropertyStep(node, o.Item.Item2), ctx))),
            Syntax.Property.PageFieldReferenceProperty => Changed(NodePath.NewPageFieldReferencePropertyStep(S(node, ctx))),
            Syntax.Property.OrderByProperty => Changed(NodePath.NewOrderByPropertyStep(S(node, ctx))),
            Syntax.Property.ViewProperty => Changed(NodePath.NewViewPropertyStep(S(node, ctx))),
            Syntax.Property.FieldListProperty => Changed(NodePath.NewFieldListPropertyStep(S(node, ctx))),
            _ when ctx.isRequestPageOrObject => Changed(NodePath.NewRootPropertyStep(S(node, ctx))),
            _ => Changed(NodePath.NewPropertyStep(S(node, ctx))),
        };

        /// <summary>
        /// Table relations and conditions store their syntax node unchanged.
        /// </summary>
        public NodePath TableRelation(TableRelation node, NodePath ctx) => Changed(NodePath.NewTableRelationStep(S(node, ctx)));

        public NodePath Condition(Condition node, NodePath ctx) => Changed(NodePath.NewConditionStep(S(node, ctx)));

        /// <summary>
        /// The request page step bundles its keyword, variable declarations and properties into one
        /// payload.
        /// </summary>
        public NodePath RequestPage(Identifier keyword, FSharpList<VariableDeclarations> variables, Property properties, NodePath ctx) =>
            Changed(NodePath.NewRequestPageStep(S(new RequestPageStep(keyword, variables, properties), ctx)));

        /// <summary>
        /// UseTemporary is looked up among the data item's own properties and is ValueNone when
        /// absent.
        /// </summary>
        public NodePath ReportDataItem(Identifier name, ObjectReference table, Property properties, NodePath ctx) =>
            Changed(NodePath.NewReportDataItemStep(S(new ReportDataItemStep(name, table, TryBooleanProperty(properties, "UseTemporary")), ctx)));

        public NodePath ReportColumn(Identifier name, NodePath ctx) => Changed(NodePath.NewReportColumnStep(S(name, ctx)));

        public NodePath ReportLayout(Identifier name, NodePath ctx) => Changed(NodePath.NewReportLayoutStep(S(name, ctx)));

        public NodePath ReportLabel(Identifier name, NodePath ctx) => Changed(NodePath.NewReportLabelStep(S(name, ctx)));

        /// <summary>
        /// AddColumns steps get no table (ValueNone) but take the object symbol from the current
        /// path. AddDataItems passes its two items in reverse order. Modify keeps only its
        /// identifier. Any other change kind returns ctx and adds no step.
        /// </summary>
        public NodePath DataSetChange(ConcreteDataSetChange node, NodePath ctx) => node switch
        {
            ConcreteDataSetChange.AddColumns a => Changed(NodePath.NewReportAddColumnsStep(S(new ReportAddColumnsStep(a.Item.Item1, FSharpValueOption<ObjectReference>.ValueNone, ctx.ObjectSymbol), ctx))),
            ConcreteDataSetChange.AddDataItems a => Changed(NodePath.NewReportAddDataItemsStep(S(new ReportAddDataItemsStep(a.Item.Item2, a.Item.Item1), ctx))),
            ConcreteDataSetChange.Modify m => Changed(NodePath.NewReportModifyElementStep(S(m.Item.Item1, ctx))),
            _ => ctx,
        };

        /// <summary>
        /// A column gets a table only when its immediate parent path is a QueryDataItemStep;
        /// otherwise it gets None (null), and the last argument is always null. Example: a column
        /// directly under data item Customer gets Customer's table reference, while a column under
        /// any other step gets none.
        /// </summary>
        public NodePath QueryElement(AbstractQueryElement node, NodePath ctx) => node switch
        {
            AbstractQueryElement.QueryDataItem d => Changed(NodePath.NewQueryDataItemStep(S(new QueryDataItemStep(d.Item.Item1, d.Item.Item2), ctx))),
            AbstractQueryElement.QueryColumn c => Changed(NodePath.NewQueryColumnStep(S(new QueryColumnStep(c.Item.Item1, ctx is NodePath.QueryDataItemStep q ? FSharpOption<ObjectReference>.Some(q.Item.Node.tableReference) : null, c.Item.Item2, null), ctx))),
            AbstractQueryElement.QueryFilter f => Changed(NodePath.NewQueryFilterStep(S(f.Item.Item1, ctx))),
            _ => ctx,
        };

        /// <summary>
        /// A table element keeps its first, second and fourth items. Text and field nodes keep only
        /// a name, and unlisted node kinds return ctx.
        /// </summary>
        public NodePath XmlPortNode(AbstractXmlPortNode node, NodePath ctx) => node switch
        {
            AbstractXmlPortNode.TableElement t => Changed(NodePath.NewXmlPortTableElementStep(S(new XmlPortTableElementStep(t.Item.Item1, t.Item.Item2, t.Item.Item4), ctx))),
            AbstractXmlPortNode.TextElement t => Changed(NodePath.NewXmlPortTextElementStep(S(t.Item.Item1, ctx))),
            AbstractXmlPortNode.FieldElement f => Changed(NodePath.NewXmlPortFieldElementStep(S(f.Name, ctx))),
            AbstractXmlPortNode.TextAttribute t => Changed(NodePath.NewXmlPortTextAttributeStep(S(t.Item.Item1, ctx))),
            AbstractXmlPortNode.FieldAttribute f => Changed(NodePath.NewXmlPortFieldAttributeStep(S(f.Name, ctx))),
            _ => ctx,
        };

        /// <summary>A page part's step carries the page it shows, a user control's the add-in.</summary>
        public NodePath PageControl(ConcretePageControl node, NodePath ctx) =>
            Changed(NodePath.NewPageControlStep(S(new PageControlStep(node, node switch
            {
                ConcretePageControl.PagePart p => FSharpOption<ObjectReference>.Some(p.Part),
                ConcretePageControl.UserControl u => FSharpOption<ObjectReference>.Some(u.Control),
                _ => null,
            }), ctx)));

        /// <summary>
        /// Control areas carry only their name.
        /// </summary>
        public NodePath PageControlArea(Identifier name, NodePath ctx) => Changed(NodePath.NewPageControlAreaStep(S(name, ctx)));

        /// <summary>
        /// Only a Move change supplies identifiers, its third item. Every other control change gets
        /// the empty list.
        /// </summary>
        public NodePath ControlChange(ConcreteControlChange node, NodePath ctx) =>
            Changed(NodePath.NewPageControlChangeStep(S(new PageControlChangeStep(node, node is ConcreteControlChange.Move m ? m.Item.Item3 : NoIdentifiers), ctx)));

        /// <summary>An action's step carries the object its RunObject property runs; an action reference's the action it refers to.</summary>
        public NodePath PageAction(ConcretePageAction node, NodePath ctx) => node switch
        {
            ConcretePageAction.ActionRef r => Changed(NodePath.NewPageActionRefStep(S(new PageActionRefStep(node, r.Action), ctx))),
            ConcretePageAction.RealPageAction a => Changed(NodePath.NewPageActionStep(S(new PageActionStep(node, TryObjectReferenceProperty(a.Properties, "RunObject")), ctx))),
            _ => Changed(NodePath.NewPageActionStep(S(new PageActionStep(node, null), ctx))),
        };

        /// <summary>
        /// Action areas carry only their name.
        /// </summary>
        public NodePath PageActionArea(Identifier name, NodePath ctx) => Changed(NodePath.NewPageActionAreaStep(S(name, ctx)));

        /// <summary>
        /// As with control changes, only Move supplies a list, here its directory.
        /// </summary>
        public NodePath ActionChange(ConcreteActionChange node, NodePath ctx) =>
            Changed(NodePath.NewPageActionChangeStep(S(new PageActionChangeStep(node, node is ConcreteActionChange.Move m ? m.Item.directory : NoIdentifiers), ctx)));

        public NodePath PageView(Identifier name, NodePath ctx) => Changed(NodePath.NewPageViewStep(S(name, ctx)));

        /// <summary>
        /// Add and Modify record no subjects and store the keyword or the anchor respectively. Move
        /// stores both its subjects and its keyword. Other kinds return ctx.
        /// </summary>
        public NodePath ViewChange(ConcreteViewChange node, NodePath ctx) => node switch
        {
            ConcreteViewChange.Add a => Changed(NodePath.NewPageViewChangeStep(S(new PageViewChangeStep(node, NoIdentifiers, a.keyword), ctx))),
            ConcreteViewChange.Move m => Changed(NodePath.NewPageViewChangeStep(S(new PageViewChangeStep(node, m.subjects, m.keyword), ctx))),
            ConcreteViewChange.Modify m => Changed(NodePath.NewPageViewChangeStep(S(new PageViewChangeStep(node, NoIdentifiers, m.anchor), ctx))),
            _ => ctx,
        };

        public NodePath AnalysisView(Identifier name, NodePath ctx) => Changed(NodePath.NewAnalysisViewStep(S(name, ctx)));

        /// <summary>
        /// Mirrors ViewChange for analysis views, with the same per-kind choice of subjects and of
        /// keyword or anchor.
        /// </summary>
        public NodePath AnalysisViewChange(AnalysisViewChange node, NodePath ctx) => node switch
        {
            Syntax.AnalysisViewChange.Add a => Changed(NodePath.NewAnalysisViewChangeStep(S(new AnalysisViewChangeStep(node, NoIdentifiers, a.keyword), ctx))),
            Syntax.AnalysisViewChange.Move m => Changed(NodePath.NewAnalysisViewChangeStep(S(new AnalysisViewChangeStep(node, m.subjects, m.keyword), ctx))),
            Syntax.AnalysisViewChange.Modify m => Changed(NodePath.NewAnalysisViewChangeStep(S(new AnalysisViewChangeStep(node, NoIdentifiers, m.anchor), ctx))),
            _ => ctx,
        };

        public NodePath EnumValue(Identifier name, NodePath ctx) => Changed(NodePath.NewEnumValueStep(S(name, ctx)));

        public NodePath OptionValue(OptionValue node, NodePath ctx) => Changed(NodePath.NewOptionValueStep(S(node, ctx)));

        public NodePath DotNetAssembly(Identifier name, NodePath ctx) => Changed(NodePath.NewDotNetAssemblyStep(S(name, ctx)));

        /// <summary>
        /// DotNetTypeSymbolNode.TryReferenceId works out the reference id from the name, the
        /// optional alias and the reference expression. The step stores that id alongside them.
        /// </summary>
        public NodePath DotNetType(Identifier name, FSharpOption<Identifier> alias, Expression reference, NodePath ctx) =>
            Changed(NodePath.NewDotNetTypeStep(S(new DotNetTypeStep(name, alias, DotNetTypeSymbolNode<SymbolContext>.TryReferenceId(name, alias, reference)), ctx)));
    }
}
