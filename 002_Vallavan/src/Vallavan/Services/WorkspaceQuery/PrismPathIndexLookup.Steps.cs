using System;
using System.Collections.Immutable;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;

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
    /// A named member of the object the prefix declares (or, for a trigger, of the field, control
    /// or action it names or modifies, or of the report data item it names), looked up in the symbol index
    /// and expressed in that object's context. The controls and actions of an area are named
    /// uniquely in their object, so a step after an area is looked up in the object.
    /// </summary>
    internal static FSharpResult<TmpResult, string> resolveDeclStep(PrismPathStep step, TmpResult prefixResult, WorkspaceSymbolIndex symbols, FSharpOption<WorkspaceCodeGraphIndex> graphIndex, Unit unitVar)
    {
      DeclarationReference prefix = ((TmpResult.Declaration)prefixResult).item;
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
        case PrismPathStepKind.View: return found(node.TryGetPageView(name), v => v.ToPageViewDeclarationReference());
        case PrismPathStepKind.AnalysisView: return found(node.TryGetAnalysisView(name), v => v.ToAnalysisViewDeclarationReference());
        case PrismPathStepKind.Column: return found(node.TryGetReportColumn(name), c => c.ToReportColumnDeclarationReference());
        case PrismPathStepKind.Filter: return found(node.TryGetQueryFilter(name), f => f.ToQueryFilterDeclarationReference());
        case PrismPathStepKind.DataItem: return found(node.TryGetReportDataItem(name), d => d.ToReportDataItemDeclarationReference(symbol, symbols));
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
        case PrismPathStepKind.Lambda:
          // A runtime dispatch of the object: its node in the code graph's dispatch index.
          return graphIndex != null && graphIndex.Value.DispatchIndex.TryFindObjectLevelNode(name, symbol, symbols) is { IsSome: true } dispatch
            ? FSharpResult<TmpResult, string>.NewOk(TmpResult.NewRuntimeNode(dispatch.Value))
            : FSharpResult<TmpResult, string>.NewError("Runtime node not found: " + name);
        default:
          return FSharpResult<TmpResult, string>.NewError("Unsupported step in an index lookup: " + step.Kind);
      }
    }

    // Whether a member reference names an area of the object's actions or layout.
    static bool isArea(ObjectSymbolIndexNode node, DeclarationReference member) =>
      member.TryGetIdentifier is { } name && member switch
      {
        DeclarationReference.PageActionDeclarationReference => node.TryGetPageAction(name.Value.Name) is { Value: PageActionAreaSymbolNode<SymbolContext> },
        DeclarationReference.PageControlDeclarationReference => node.TryGetPageControl(name.Value.Name) is { Value: PageControlAreaSymbolNode<SymbolContext> },
        _ => false,
      };

    // The triggers of the field, field modification, control, control change, action, action change or report data item a member reference names.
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
        DeclarationReference.ReportDataItemDeclarationReference when node.TryGetReportDataItem(name.Value.Name) is { } di => di.Value.Triggers,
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
