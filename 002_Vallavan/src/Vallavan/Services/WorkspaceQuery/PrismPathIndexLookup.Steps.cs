using System;
using System.Collections.Immutable;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;

namespace Vallavan.Services.WorkspaceQuery
{
  public static partial class PrismPathIndexLookup
  {
    /// <summary>Folds the remaining steps over the result of the first one; the first failing step ends the fold.</summary>
    internal static FSharpResult<TmpResult, string> resolveSteps(WorkspaceSymbolIndex symbols, FSharpOption<WorkspaceCodeGraphIndex> graphIndex, FSharpList<PrismPathStep> steps, TmpResult initial)
    {
      TmpResult current = initial;
      foreach (PrismPathStep step in steps)
      {
        FSharpResult<TmpResult, string> next = resolveStep(step, current, symbols, graphIndex);
        if (next.IsError)
          return next;
        current = next.ResultValue;
      }
      return FSharpResult<TmpResult, string>.NewOk(current);
    }

    /// <summary>Selects one of several overloads by its 1-based number in declaration order.</summary>
    internal static FSharpResult<TmpResult, string> resolveOverloadStep(PrismPathStep step, TmpResult prefixResult, Unit unitVar)
    {
      ImmutableArray<ProcedureSymbolNode<SymbolContext>> overloads = ((TmpResult.ProcedureOverloads)prefixResult).item;
      if (step.Kind != PrismPathStepKind.Overload || step.Value is not PrismPathStepValue.Index index)
        return FSharpResult<TmpResult, string>.NewError("Expected an overload step after procedure '" + overloads[0].Identifier.Name + "'");
      if (index.Position < 1 || index.Position > overloads.Length)
        return FSharpResult<TmpResult, string>.NewError("Overload " + index.Position.ToString(CultureInfo.InvariantCulture) + " does not exist: procedure '"
          + overloads[0].Identifier.Name + "' has " + overloads.Length.ToString(CultureInfo.InvariantCulture) + " overloads");
      return ResolveProcedure(ImmutableArray.Create(overloads[index.Position - 1]), overloads[0].Identifier.Name);
    }

    /// <summary>
    /// A named member of the object the prefix declares (or, for a trigger, of the field, control,
    /// action, report data item or xmlport element it names or modifies; for a variable or parameter,
    /// of the procedure or trigger it names), looked up in the symbol index
    /// and expressed in that object's context. The controls and actions of an area, group or request
    /// page, a data item's data items and columns and an xmlport element's elements are named uniquely in
    /// their object, so a step after these, or after an extension's add or move, is looked up in the object.
    /// </summary>
    internal static FSharpResult<TmpResult, string> resolveDeclStep(PrismPathStep step, TmpResult prefixResult, WorkspaceSymbolIndex symbols, FSharpOption<WorkspaceCodeGraphIndex> graphIndex, Unit unitVar)
    {
      DeclarationReference prefix = ((TmpResult.Declaration)prefixResult).item;
      // The index keeps no declaration of a property, so a property's path answers the declaration that holds it.
      if (step.Kind == PrismPathStepKind.Property)
        return FSharpResult<TmpResult, string>.NewOk(prefixResult);
      if (step.Value is not PrismPathStepValue.Name stepName)
        return FSharpResult<TmpResult, string>.NewError("Expected a name in step: " + step);
      string name = stepName.Text;
      // A data type's static or instance method, as the data type index lists them (datatype/Database/staticmethod/Commit).
      if (prefix is DeclarationReference.DataTypeDeclarationReference dataType && step.Kind is PrismPathStepKind.StaticMethod or PrismPathStepKind.InstanceMethod)
        return (step.Kind == PrismPathStepKind.StaticMethod ? DataTypeIndex.Instance.DataTypeStaticMethods(dataType.Item1, name) : DataTypeIndex.Instance.InstanceMethods(dataType.Item1.TypeId, name)).IsEmpty
          ? FSharpResult<TmpResult, string>.NewError(step.Kind + " not found: " + name)
          : FSharpResult<TmpResult, string>.NewOk(TmpResult.NewDeclaration(DeclarationReference.NewDataTypeBuiltInFunctionDeclarationReference(dataType.Item1, new Identifier(name, new Position(0, 0, 0, 0)))));
      FSharpValueOption<int> objectSymbol = prefix.TryObjectSymbol(symbols);
      if (!objectSymbol.IsSome)
        return FSharpResult<TmpResult, string>.NewError("A " + step.Kind + " step cannot follow: " + prefix);
      int symbol = objectSymbol.Value;
      ObjectSymbolIndexNode node = symbols.Object(symbol);
      if (prefix is not DeclarationReference.ObjectReference)
        return step.Kind == PrismPathStepKind.Trigger
          ? FindTriggerDeclaration(name, containerTriggers(node, prefix.Localize))
          : step.Kind is PrismPathStepKind.Variable or PrismPathStepKind.Parameter
            && prefix.Localize is DeclarationReference.ProcedureDeclarationReference or DeclarationReference.TriggerDeclarationReference
          ? resolveLocal(step, name, node, prefix, symbols)
          : isArea(node, prefix.Localize)
            ? resolveDeclStep(step, TmpResult.NewDeclaration(DeclarationReference.NewObjectReference(node.QualifiedNameReference)), symbols, graphIndex, null)
            : FSharpResult<TmpResult, string>.NewError("A " + step.Kind + " step cannot follow: " + prefix.Localize);
      FSharpResult<TmpResult, string> found<N>(FSharpOption<N> n, Func<N, DeclarationReference> toRef) where N : ISymbolNode<SymbolContext> =>
        n == null
          ? FSharpResult<TmpResult, string>.NewError(step.Kind + " not found: " + name)
          : FSharpResult<TmpResult, string>.NewOk(TmpResult.NewDeclaration(ContextReferenceResolver(n.Value.Context.Value).Invoke(toRef(n.Value))));
      switch (step.Kind)
      {
        case PrismPathStepKind.Field: return found(node.TryGetField(name), f => f.ToFieldDeclarationReference());
        case PrismPathStepKind.Procedure: return ResolveProcedure(node.GetProcedures(name), name);
        case PrismPathStepKind.Trigger: return FindTriggerDeclaration(name, ListModule.OfSeq(node.Triggers));
        case PrismPathStepKind.Event: return found(node.TryGetEvent(name), e => e.ToEventDeclarationReference());
        case PrismPathStepKind.Key: return found(node.TryGetKey(name), k => k.ToKeyDeclarationReference());
        case PrismPathStepKind.EnumValue: return found(node.TryGetEnumValue(name), v => v.ToEnumValueDeclarationReference());
        case PrismPathStepKind.Variable: return found(node.TryGetProtectedVariable(name), v => v.ToVariableDeclarationReference());
        case PrismPathStepKind.Control: return found(node.TryGetPageControl(name), c => c.ToPageControlDeclarationReference(symbol, symbols));
        case PrismPathStepKind.Action: return found(node.TryGetPageAction(name), a => a.ToPageActionDeclarationReference());
        case PrismPathStepKind.Area:
          return node.TryGetPageAction(name) is { Value: PageActionAreaSymbolNode<SymbolContext> } actionArea
            ? found(actionArea, a => a.ToPageActionDeclarationReference())
            : found(node.TryGetPageControl(name) is { Value: PageControlAreaSymbolNode<SymbolContext> } area ? area : null, c => c.ToPageControlDeclarationReference(symbol, symbols));
        case PrismPathStepKind.RequestPage: return found(node.RequestPage, r => r.ToRequestPageDeclarationReference());
        case PrismPathStepKind.View: return found(node.TryGetPageView(name), v => v.ToPageViewDeclarationReference());
        case PrismPathStepKind.AnalysisView: return found(node.TryGetAnalysisView(name), v => v.ToAnalysisViewDeclarationReference());
        case PrismPathStepKind.Column:
          return node.TryGetQueryColumn(name) is { } queryColumn
            ? found(queryColumn, c => c.ToQueryColumnDeclarationReference(symbol))
            : found(node.TryGetReportColumn(name), c => c.ToReportColumnDeclarationReference());
        case PrismPathStepKind.Filter: return found(node.TryGetQueryFilter(name), f => f.ToQueryFilterDeclarationReference());
        case PrismPathStepKind.DataItem:
          return node.TryGetQueryDataItem(name) is { } queryDataItem
            ? found(queryDataItem, d => d.ToQueryDataItemDeclarationReference(NodePath.NewTop(new ObjectMetadataStep(node.ModuleId, symbol)), symbols))
            : found(node.TryGetReportDataItem(name), d => d.ToReportDataItemDeclarationReference(symbol, symbols));
        case PrismPathStepKind.TableElement: return found(node.TryGetXmlPortTableElement(name), t => t.ToXmlPortTableElementDeclarationReference(symbol, symbols));
        case PrismPathStepKind.TextElement: return found(node.TryGetXmlPortTextElement(name), t => t.ToXmlPortTextElementDeclarationReference());
        case PrismPathStepKind.TextAttribute: return found(node.TryGetXmlPortTextAttribute(name), t => t.ToXmlPortTextAttributeDeclarationReference());
        case PrismPathStepKind.FieldElement: return found(node.TryGetXmlPortFieldElement(name), f => f.ToXmlPortFieldElementDeclarationReference());
        case PrismPathStepKind.FieldAttribute: return found(node.TryGetXmlPortFieldAttribute(name), f => f.ToXmlPortFieldAttributeDeclarationReference());
        case PrismPathStepKind.DotNetType:
          return found(node.DotNetTypes.TryGetValue(name, out var dotNetType) ? FSharpOption<DotNetTypeSymbolNode<SymbolContext>>.Some(dotNetType) : null,
            t => t.ToDotNetTypeDeclarationReference());
        case PrismPathStepKind.Modify:
          // A field, then a control, then the other modifications, in that order.
          if (node.TryGetFieldModification(name) is { } field)
            return found(field, f => f.ToFieldModificationDeclarationReference());
          if (node.TryGetControlModification(name) is { } control)
            return found(control, c => c.ToControlChangeDeclarationReference());
          return ResolveModification(name, node, null);
        case PrismPathStepKind.Add or PrismPathStepKind.AddFirst or PrismPathStepKind.AddLast or PrismPathStepKind.AddBefore or PrismPathStepKind.AddAfter
          or PrismPathStepKind.MoveFirst or PrismPathStepKind.MoveLast or PrismPathStepKind.MoveBefore or PrismPathStepKind.MoveAfter:
          // What an extension adds or moves is named uniquely in its object, so the next step is looked up in the object,
          // once the anchor is found as the Area step finds a name (or as a data item), in the base object or an extension the module sees;
          // where the base object is not indexed, the anchor cannot be looked for and the step passes.
          return symbols.TryBasisObjectSymbol(symbol) is not { IsValueSome: true } basis || basis.Item != symbol
            && symbols.SearchWith(node.ModuleId, basis.Item, FSharpFunc<ObjectSymbolIndexNode, FSharpOption<bool>>.FromConverter(n =>
                 n.TryGetPageAction(name) != null || n.TryGetPageControl(name) != null || n.TryGetReportDataItem(name) != null ? FSharpOption<bool>.Some(true) : null)) != null
            ? FSharpResult<TmpResult, string>.NewOk(prefixResult)
            : FSharpResult<TmpResult, string>.NewError(step.Kind + " not found: " + name);
        case PrismPathStepKind.Lambda:
          // A runtime dispatch of the object: its node in the code graph's dispatch index.
          return graphIndex != null && graphIndex.Value.DispatchIndex.TryFindObjectLevelNode(name, symbol, symbols) is { IsSome: true } dispatch
            ? FSharpResult<TmpResult, string>.NewOk(TmpResult.NewRuntimeNode(dispatch.Value))
            : FSharpResult<TmpResult, string>.NewError("Runtime node not found: " + name);
        default:
          return FSharpResult<TmpResult, string>.NewError("Unsupported step in an index lookup: " + step.Kind);
      }
    }

    // Whether a member reference names an area or a group of the object's actions or layout, a report or query data item, an xmlport element or a request page.
    static bool isArea(ObjectSymbolIndexNode node, DeclarationReference member) =>
      member.TryGetIdentifier is { } name && member switch
      {
        DeclarationReference.PageActionDeclarationReference => node.TryGetPageAction(name.Value.Name) is { Value: PageActionAreaSymbolNode<SymbolContext> or PageActionGroupSymbolNode<SymbolContext> },
        DeclarationReference.PageControlDeclarationReference => node.TryGetPageControl(name.Value.Name) is { Value: PageControlAreaSymbolNode<SymbolContext> or PageGroupControlSymbolNode<SymbolContext> },
        DeclarationReference.ReportDataItemDeclarationReference or DeclarationReference.QueryDataItemDeclarationReference or DeclarationReference.XmlPortTableElementDeclarationReference
          or DeclarationReference.XmlPortTextElementDeclarationReference or DeclarationReference.XmlPortFieldElementDeclarationReference or DeclarationReference.RequestPageDeclarationReference => true,
        _ => false,
      };

    // A local variable or parameter of the procedure or trigger a member reference names, as the semantic analysis finds its name there.
    static FSharpResult<TmpResult, string> resolveLocal(PrismPathStep step, string name, ObjectSymbolIndexNode node, DeclarationReference scope, WorkspaceSymbolIndex symbols)
    {
      ModuleItem<AlObject> body = FSharpAsync.RunSynchronously(Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(symbols, node.Symbol), null, null);
      DeclarationReference local = Vallavan.Semantics.PrismPath.PrismPathHelpers.tryNodePath(node.Symbol, scope.TryGetIdentifier.Value.Position.StartIndex, body) is { IsSome: true } path
        ? SemanticAnalysis.EvaluateIdentifier(path.Item, new Identifier(name, new Position(0, 0, 0, 0)), symbols) : null;
      return local is DeclarationReference.VariableDeclarationReference { Item2.IsLocal: true } && step.Kind == PrismPathStepKind.Variable
        || local is DeclarationReference.ParameterDeclarationReference && step.Kind == PrismPathStepKind.Parameter
        ? FSharpResult<TmpResult, string>.NewOk(TmpResult.NewDeclaration(DeclarationReference.NewExternalReference(node.QualifiedNameReference, local)))
        : FSharpResult<TmpResult, string>.NewError(step.Kind + " not found: " + name);
    }

    // The triggers of the field, field modification, control, control change, action, action change, report data item,
    // report data item modification, xmlport element or request page a member reference names.
    static FSharpList<TriggerSymbolNode<SymbolContext>> containerTriggers(ObjectSymbolIndexNode node, DeclarationReference member)
    {
      FSharpOption<Identifier> name = member.TryGetIdentifier;
      if (name == null)
        return FSharpList<TriggerSymbolNode<SymbolContext>>.Empty;
      return member switch
      {
        DeclarationReference.FieldDeclarationReference when node.TryGetField(name.Value.Name) is { } f => f.Value.Triggers,
        DeclarationReference.FieldModificationDeclarationReference when node.TryGetFieldModification(name.Value.Name) is { } m => m.Value.Triggers,
        DeclarationReference.PageControlChangeDeclarationReference when node.TryGetControlModification(name.Value.Name) is { } cm => cm.Value.Triggers,
        DeclarationReference.PageControlDeclarationReference when node.TryGetPageControl(name.Value.Name) is { } c => c.Value.Triggers,
        DeclarationReference.PageActionDeclarationReference when node.TryGetPageAction(name.Value.Name) is { Value: IContainerSymbolNode<SymbolContext> a } => a.Triggers,
        DeclarationReference.PageActionChangeDeclarationReference when node.TryGetActionModification(name.Value.Name) is { } am => am.Value.Triggers,
        DeclarationReference.ReportDataItemDeclarationReference when node.TryGetReportDataItem(name.Value.Name) is { } d => d.Value.Triggers,
        DeclarationReference.ReportModifyElementDeclarationReference when node.TryGetReportDataItemModification(name.Value.Name) is { } rm => rm.Value.Triggers,
        DeclarationReference.XmlPortTableElementDeclarationReference when node.TryGetXmlPortTableElement(name.Value.Name) is { } xt => xt.Value.Triggers,
        DeclarationReference.XmlPortTextElementDeclarationReference when node.TryGetXmlPortTextElement(name.Value.Name) is { } xe => xe.Value.Triggers,
        DeclarationReference.XmlPortFieldElementDeclarationReference when node.TryGetXmlPortFieldElement(name.Value.Name) is { } xf => xf.Value.Triggers,
        DeclarationReference.XmlPortTextAttributeDeclarationReference when node.TryGetXmlPortTextAttribute(name.Value.Name) is { } xa => xa.Value.Triggers,
        DeclarationReference.XmlPortFieldAttributeDeclarationReference when node.TryGetXmlPortFieldAttribute(name.Value.Name) is { } xb => xb.Value.Triggers,
        DeclarationReference.RequestPageDeclarationReference when node.RequestPage is { } rp => rp.Value.Triggers,
        _ => FSharpList<TriggerSymbolNode<SymbolContext>>.Empty,
      };
    }

    internal sealed partial class ContextDeclarationMapper
    {
      /// <summary>A member reference as seen from outside: the member within its declaring object.</summary>
      public override DeclarationReference Invoke(DeclarationReference declRef) =>
        DeclarationReference.NewExternalReference(context.QualifiedObjectRef, declRef);
    }
  }
}
