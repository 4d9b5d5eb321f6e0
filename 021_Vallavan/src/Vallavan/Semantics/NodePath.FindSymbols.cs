/*
 * Adds navigation and symbol-lookup helpers to the NodePath union. A NodePath is a chain of steps,
 * each built from an item and the path above it, and Tag picks the case. Up, Depth, Descend and
 * Path move along that chain, mostly through CodeHelpers. NewUp rebuilds one step on a different
 * parent. The object and symbol members search the chain with Choose and a chooser, then give what
 * they find to WorkspaceSymbolIndex. The throwing variants raise an exception when no match is
 * found, and the Try variants return ValueNone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Semantics;

public abstract partial class NodePath
{
    /// <summary>
    /// Exposes the raw case number that every switch in this class matches on; the per-case
    /// comments in those switches tie each number to its step kind. The attributes hide it from
    /// debugger variable views and let the debugger step over it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCode]
    public int Tag => _tag;

    /// <summary>
    /// Renders the whole path as text with F#'s structured %A printer, so the output nests every
    /// step and its item rather than giving a short label.
    /// </summary>
    public override string ToString()
    {
        // The PrintfFormat type arguments describe a format that takes one NodePath and yields a
        // string; Invoke applies it to this instance.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<NodePath, string>, Unit, string, string, NodePath>("%+A")).Invoke(this);
    }

    /// <summary>
    /// True only when this step itself is an ObjectStep or a RequestPageStep; it does not look at
    /// the steps above it.
    /// </summary>
    public bool isRequestPageOrObject
    {
        get
        {
            switch (Tag)
            {
                case 1: // NodePath.ObjectStep
                case 34: // NodePath.RequestPageStep
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Adds one to the value CodeHelpers.GetNodeDepth gives for this path, so a path for which the
    /// helper reports 2 has a Depth of 3.
    /// </summary>
    public int Depth()
    {
        return global::Helpers.CodeHelpers.GetNodeDepth(this) + 1;
    }

    /// <summary>
    /// Throwing form of TryUp, for callers that already know the path has a parent.
    /// </summary>
    public NodePath Up
    {
        get
        {
            var up = this.TryUp;
            if (up.IsSome)
            {
                return up.Value;
            }
            // Reached whenever TryUp has no value, so callers that may hold a Top path should use
            // TryUp instead.
            throw new Exception("Cannot go up from Top");
        }
    }

    /// <summary>
    /// Builds a new step of the same kind as this one, with the same item but with the given path
    /// as its parent; the current step is left as it is. For example, a ProcedureStep whose parent
    /// is object A, called with B, yields a ProcedureStep for the same declaration with B as its
    /// parent. Only this one step is rebuilt, so anything below it that points to the old step
    /// still refers to the old chain.
    /// </summary>
    public NodePath NewUp(NodePath up)
    {
        // Each case casts to its own subclass to read the item and calls the matching factory, so
        // the case number, the cast and the factory must stay in step; a mismatch fails at run
        // time with an invalid cast.
        switch (Tag)
        {
            // Top has no item to carry over, so no parent can be attached to it.
            case 0: // NodePath.Top
                throw new Exception("Cannot create new up for top");
            case 1: // NodePath.ObjectStep
                var objectStep = (ObjectStep)this;
                // item.Value is taken from the old step unchanged, and only the up argument
                // differs in the new Step.
                return NewObjectStep(new Step<Syntax.AlObject>(objectStep.item.Value, up));
            case 5: // NodePath.ProcedureStep
                var procedureStep = (ProcedureStep)this;
                return NewProcedureStep(new Step<Syntax.ProcedureDeclaration>(procedureStep.item.Value, up));
            case 6: // NodePath.EventStep
                var eventStep = (EventStep)this;
                return NewEventStep(new Step<Syntax.Identifier>(eventStep.item.Value, up));
            case 7: // NodePath.TypeDefinitionStep
                var typeDefinitionStep = (TypeDefinitionStep)this;
                return NewTypeDefinitionStep(new Step<Syntax.TypeDefinition>(typeDefinitionStep.item.Value, up));
            case 8: // NodePath.DotStep
                var dotStep = (DotStep)this;
                return NewDotStep(new Step<DotExpression>(dotStep.item.Value, up));
            case 12: // NodePath.ScopeStep
                var scopeStep = (ScopeStep)this;
                return NewScopeStep(new Step<ScopeExpression>(scopeStep.item.Value, up));
            case 13: // NodePath.IsAsStep
                var isAsStep = (IsAsStep)this;
                return NewIsAsStep(new Step<IsAsExpression>(isAsStep.item.Value, up));
            case 11: // NodePath.TriggerStep
                var triggerStep = (TriggerStep)this;
                return NewTriggerStep(new Step<Syntax.Trigger>(triggerStep.item.Value, up));
            case 9: // NodePath.WithDoStep
                var withDoStep = (WithDoStep)this;
                return NewWithDoStep(new Step<Syntax.Expression>(withDoStep.item.Value, up));
            case 10: // NodePath.AssignStep
                var assignStep = (AssignStep)this;
                return NewAssignStep(new Step<Syntax.Expression>(assignStep.item.Value, up));
            case 14: // NodePath.CallStep
                var callStep = (CallStep)this;
                return NewCallStep(new Step<CallExpression>(callStep.item.Value, up));
            case 15: // NodePath.FieldStep
                var fieldStep = (FieldStep)this;
                return NewFieldStep(new Step<Tuple<int, Syntax.Identifier, Syntax.TypeDefinition>>(fieldStep.item.Value, up));
            case 16: // NodePath.SystemFieldStep
                var systemFieldStep = (SystemFieldStep)this;
                return NewSystemFieldStep(new Step<Syntax.SystemField>(systemFieldStep.item.Value, up));
            case 17: // NodePath.FieldModificationStep
                var fieldModStep = (FieldModificationStep)this;
                return NewFieldModificationStep(new Step<Syntax.Identifier>(fieldModStep.item.Value, up));
            case 18: // NodePath.KeyStep
                var keyStep = (KeyStep)this;
                return NewKeyStep(new Step<Vallavan.Semantics.KeyStep>(keyStep.item.Value, up));
            case 19: // NodePath.FieldGroupStep
                var fieldGroupStep = (FieldGroupStep)this;
                return NewFieldGroupStep(new Step<Vallavan.Semantics.FieldGroupStep>(fieldGroupStep.item.Value, up));
            case 20: // NodePath.FieldGroupModificationStep
                var fieldGroupModStep = (FieldGroupModificationStep)this;
                return NewFieldGroupModificationStep(new Step<Vallavan.Semantics.FieldGroupModificationStep>(fieldGroupModStep.item.Value, up));
            case 21: // NodePath.RootPropertyStep
                var rootPropStep = (RootPropertyStep)this;
                return NewRootPropertyStep(new Step<Syntax.Property>(rootPropStep.item.Value, up));
            case 22: // NodePath.PropertyStep
                var propStep = (PropertyStep)this;
                return NewPropertyStep(new Step<Syntax.Property>(propStep.item.Value, up));
            case 23: // NodePath.LinkPropertyStep
                var linkPropStep = (LinkPropertyStep)this;
                return NewLinkPropertyStep(new Step<Syntax.Property>(linkPropStep.item.Value, up));
            case 24: // NodePath.CalcFormulaPropertyStep
                var calcFormulaStep = (CalcFormulaPropertyStep)this;
                return NewCalcFormulaPropertyStep(new Step<Vallavan.Semantics.CalcFormulaPropertyStep>(calcFormulaStep.item.Value, up));
            case 25: // NodePath.ExpressionPropertyStep
                var exprPropStep = (ExpressionPropertyStep)this;
                return NewExpressionPropertyStep(new Step<Syntax.Property>(exprPropStep.item.Value, up));
            case 26: // NodePath.EnumLiteralPropertyStep
                var enumLitStep = (EnumLiteralPropertyStep)this;
                return NewEnumLiteralPropertyStep(new Step<Vallavan.Semantics.EnumLiteralPropertyStep>(enumLitStep.item.Value, up));
            case 27: // NodePath.OptionLiteralPropertyStep
                var optionLitStep = (OptionLiteralPropertyStep)this;
                return NewOptionLiteralPropertyStep(new Step<Vallavan.Semantics.OptionLiteralPropertyStep>(optionLitStep.item.Value, up));
            case 28: // NodePath.PageFieldReferencePropertyStep
                var pageFieldRefStep = (PageFieldReferencePropertyStep)this;
                return NewPageFieldReferencePropertyStep(new Step<Syntax.Property>(pageFieldRefStep.item.Value, up));
            case 29: // NodePath.OrderByPropertyStep
                var orderByStep = (OrderByPropertyStep)this;
                return NewOrderByPropertyStep(new Step<Syntax.Property>(orderByStep.item.Value, up));
            case 30: // NodePath.ViewPropertyStep
                var viewPropStep = (ViewPropertyStep)this;
                return NewViewPropertyStep(new Step<Syntax.Property>(viewPropStep.item.Value, up));
            case 31: // NodePath.FieldListPropertyStep
                var fieldListStep = (FieldListPropertyStep)this;
                return NewFieldListPropertyStep(new Step<Syntax.Property>(fieldListStep.item.Value, up));
            case 32: // NodePath.TableRelationStep
                var tableRelStep = (TableRelationStep)this;
                return NewTableRelationStep(new Step<Syntax.TableRelation>(tableRelStep.item.Value, up));
            case 33: // NodePath.ConditionStep
                var condStep = (ConditionStep)this;
                return NewConditionStep(new Step<Syntax.Condition>(condStep.item.Value, up));
            case 35: // NodePath.ReportDataItemStep
                var reportDataItemStep = (ReportDataItemStep)this;
                return NewReportDataItemStep(new Step<Vallavan.Semantics.ReportDataItemStep>(reportDataItemStep.item.Value, up));
            case 36: // NodePath.ReportColumnStep
                var reportColStep = (ReportColumnStep)this;
                return NewReportColumnStep(new Step<Syntax.Identifier>(reportColStep.item.Value, up));
            case 37: // NodePath.ReportLayoutStep
                var reportLayoutStep = (ReportLayoutStep)this;
                return NewReportLayoutStep(new Step<Syntax.Identifier>(reportLayoutStep.item.Value, up));
            case 38: // NodePath.ReportLabelStep
                var reportLabelStep = (ReportLabelStep)this;
                return NewReportLabelStep(new Step<Syntax.Identifier>(reportLabelStep.item.Value, up));
            case 39: // NodePath.ReportAddColumnsStep
                var reportAddColStep = (ReportAddColumnsStep)this;
                return NewReportAddColumnsStep(new Step<Vallavan.Semantics.ReportAddColumnsStep>(reportAddColStep.item.Value, up));
            case 40: // NodePath.ReportAddDataItemsStep
                var reportAddItemStep = (ReportAddDataItemsStep)this;
                return NewReportAddDataItemsStep(new Step<Vallavan.Semantics.ReportAddDataItemsStep>(reportAddItemStep.item.Value, up));
            case 41: // NodePath.ReportModifyElementStep
                var reportModStep = (ReportModifyElementStep)this;
                return NewReportModifyElementStep(new Step<Syntax.Identifier>(reportModStep.item.Value, up));
            case 42: // NodePath.QueryDataItemStep
                var queryDataItemStep = (QueryDataItemStep)this;
                return NewQueryDataItemStep(new Step<Vallavan.Semantics.QueryDataItemStep>(queryDataItemStep.item.Value, up));
            case 43: // NodePath.QueryColumnStep
                var queryColStep = (QueryColumnStep)this;
                return NewQueryColumnStep(new Step<Vallavan.Semantics.QueryColumnStep>(queryColStep.item.Value, up));
            case 44: // NodePath.QueryFilterStep
                var queryFilterStep = (QueryFilterStep)this;
                return NewQueryFilterStep(new Step<Syntax.Identifier>(queryFilterStep.item.Value, up));
            case 45: // NodePath.XmlPortTableElementStep
                var xmlPortTableElemStep = (XmlPortTableElementStep)this;
                return NewXmlPortTableElementStep(new Step<Vallavan.Semantics.XmlPortTableElementStep>(xmlPortTableElemStep.item.Value, up));
            case 46: // NodePath.XmlPortTextElementStep
                var xmlPortTextElemStep = (XmlPortTextElementStep)this;
                return NewXmlPortTextElementStep(new Step<Syntax.Identifier>(xmlPortTextElemStep.item.Value, up));
            case 47: // NodePath.XmlPortTextAttributeStep
                var xmlPortTextAttrStep = (XmlPortTextAttributeStep)this;
                return NewXmlPortTextAttributeStep(new Step<Syntax.Identifier>(xmlPortTextAttrStep.item.Value, up));
            case 48: // NodePath.XmlPortFieldElementStep
                var xmlPortFieldElemStep = (XmlPortFieldElementStep)this;
                return NewXmlPortFieldElementStep(new Step<Syntax.Identifier>(xmlPortFieldElemStep.item.Value, up));
            case 49: // NodePath.XmlPortFieldAttributeStep
                var xmlPortFieldAttrStep = (XmlPortFieldAttributeStep)this;
                return NewXmlPortFieldAttributeStep(new Step<Syntax.Identifier>(xmlPortFieldAttrStep.item.Value, up));
            case 50: // NodePath.PageControlStep
                var pageControlStep = (PageControlStep)this;
                return NewPageControlStep(new Step<Vallavan.Semantics.PageControlStep>(pageControlStep.item.Value, up));
            case 51: // NodePath.PageControlAreaStep
                var pageControlAreaStep = (PageControlAreaStep)this;
                return NewPageControlAreaStep(new Step<Syntax.Identifier>(pageControlAreaStep.item.Value, up));
            case 52: // NodePath.PageControlChangeStep
                var pageControlChangeStep = (PageControlChangeStep)this;
                return NewPageControlChangeStep(new Step<Vallavan.Semantics.PageControlChangeStep>(pageControlChangeStep.item.Value, up));
            case 53: // NodePath.PageActionStep
                var pageActionStep = (PageActionStep)this;
                return NewPageActionStep(new Step<Vallavan.Semantics.PageActionStep>(pageActionStep.item.Value, up));
            case 54: // NodePath.PageActionRefStep
                var pageActionRefStep = (PageActionRefStep)this;
                return NewPageActionRefStep(new Step<Vallavan.Semantics.PageActionRefStep>(pageActionRefStep.item.Value, up));
            case 55: // NodePath.PageActionAreaStep
                var pageActionAreaStep = (PageActionAreaStep)this;
                return NewPageActionAreaStep(new Step<Syntax.Identifier>(pageActionAreaStep.item.Value, up));
            case 56: // NodePath.PageActionChangeStep
                var pageActionChangeStep = (PageActionChangeStep)this;
                return NewPageActionChangeStep(new Step<Vallavan.Semantics.PageActionChangeStep>(pageActionChangeStep.item.Value, up));
            case 57: // NodePath.PageViewStep
                var pageViewStep = (PageViewStep)this;
                return NewPageViewStep(new Step<Syntax.Identifier>(pageViewStep.item.Value, up));
            case 58: // NodePath.PageViewChangeStep
                var pageViewChangeStep = (PageViewChangeStep)this;
                return NewPageViewChangeStep(new Step<Vallavan.Semantics.PageViewChangeStep>(pageViewChangeStep.item.Value, up));
            case 59: // NodePath.AnalysisViewStep
                var analysisViewStep = (AnalysisViewStep)this;
                return NewAnalysisViewStep(new Step<Syntax.Identifier>(analysisViewStep.item.Value, up));
            case 60: // NodePath.AnalysisViewChangeStep
                var analysisViewChangeStep = (AnalysisViewChangeStep)this;
                return NewAnalysisViewChangeStep(new Step<Vallavan.Semantics.AnalysisViewChangeStep>(analysisViewChangeStep.item.Value, up));
            case 2: // NodePath.VariableDeclarationsStep
                var varDeclsStep = (VariableDeclarationsStep)this;
                return NewVariableDeclarationsStep(new Step<Syntax.VariableDeclarations>(varDeclsStep.item.Value, up));
            case 3: // NodePath.VariableStep
                var varStep = (VariableStep)this;
                return NewVariableStep(new Step<Vallavan.Semantics.VariableStep>(varStep.item.Value, up));
            case 4: // NodePath.ParameterStep
                var paramStep = (ParameterStep)this;
                return NewParameterStep(new Step<Vallavan.Semantics.ParameterStep>(paramStep.item.Value, up));
            case 34: // NodePath.RequestPageStep
                var reqPageStep = (RequestPageStep)this;
                return NewRequestPageStep(new Step<Vallavan.Semantics.RequestPageStep>(reqPageStep.item.Value, up));
            case 61: // NodePath.EnumValueStep
                var enumValStep = (EnumValueStep)this;
                return NewEnumValueStep(new Step<Syntax.Identifier>(enumValStep.item.Value, up));
            case 62: // NodePath.OptionValueStep
                var optionValStep = (OptionValueStep)this;
                return NewOptionValueStep(new Step<Syntax.OptionValue>(optionValStep.item.Value, up));
            case 63: // NodePath.DotNetAssemblyStep
                var dotNetAsmStep = (DotNetAssemblyStep)this;
                return NewDotNetAssemblyStep(new Step<Syntax.Identifier>(dotNetAsmStep.item.Value, up));
            case 64: // NodePath.DotNetTypeStep
                var dotNetTypeStep = (DotNetTypeStep)this;
                return NewDotNetTypeStep(new Step<Vallavan.Semantics.DotNetTypeStep>(dotNetTypeStep.item.Value, up));
            case 65: // NodePath.EventSubscriberStep
                var eventSubStep = (EventSubscriberStep)this;
                return NewEventSubscriberStep(new Step<Syntax.Extensions.EventSubscriberReference>(eventSubStep.item.Value, up));
            // Any tag not listed above ends here with the same exception as Top.
            default:
                throw new Exception("Cannot create new up for top");
        }
    }

    /// <summary>
    /// This enumerates the steps from this one downward to the root via CodeHelpers.GetAncestorPaths. Path
    /// materialises the same sequence as an F# list.
    /// </summary>
    public IEnumerable<NodePath> Descend
    {
        get
        {
            // Nothing is cached, so each read of Descend, and each Path built from it, calls the
            // helper again.
            return global::Helpers.CodeHelpers.GetAncestorPaths(this);
        }
    }

    /// <summary>
    /// Copies Descend into an F# list in the helper's order. This runs the whole sequence right
    /// away and builds a new list on every read.
    /// </summary>
    public FSharpList<NodePath> Path
    {
        get
        {
            return SeqModule.ToList(this.Descend);
        }
    }

    /// <summary>
    /// Returns a path with a TypeDefinitionStep for td placed on top of this one, but only under
    /// the conditions below; in every other case the path comes back unchanged.
    /// </summary>
    public NodePath AddTypeDefinitionStep(Syntax.TypeDefinition td)
    {
        // Keeps type-definition steps from stacking: if this step is already one, td is ignored
        // even when it would otherwise qualify.
        if (Tag == 7) // NodePath.TypeDefinitionStep
        {
            return this;
        }
        else if (td.Tag == 55)
        {
            // Only type definitions whose own Tag is 55 get a step of their own, with this path as
            // its parent.
            return NewTypeDefinitionStep(new Step<Syntax.TypeDefinition>(td, this));
        }
        else
        {
            // Type definitions with any other tag add nothing, so the caller gets back the path it
            // passed in.
            return this;
        }
    }

    /// <summary>
    /// Resolves oref as seen from the object that encloses this path. ObjectSymbol throws when the
    /// path has no object symbol, so this overload can throw rather than return ValueNone.
    /// </summary>
    public FSharpValueOption<int> TryFindSymbol(Syntax.ObjectReference oref, Index.Symbol.WorkspaceSymbolIndex index)
    {
        return index.TryObjectSymbol(this.ObjectSymbol, oref);
    }

    /// <summary>
    /// Same lookup for an optional reference. When orefOpt is empty, it returns ValueNone straight
    /// away without reading ObjectSymbol, so that case cannot throw.
    /// </summary>
    public FSharpValueOption<int> TryFindSymbol(FSharpValueOption<Syntax.ObjectReference> orefOpt, Index.Symbol.WorkspaceSymbolIndex index)
    {
        if (orefOpt.IsSome)
        {
            return index.TryObjectSymbol(this.ObjectSymbol, orefOpt.Value);
        }
        return FSharpValueOption<int>.ValueNone;
    }

    /// <summary>
    /// Finds the symbol that oref names as seen from the referrer symbol, then pairs the module
    /// that owns that symbol with the reference itself.
    /// </summary>
    public static FSharpValueOption<Workspace.QualifiedObjectReference> TryFindQualified(int referrer, Syntax.ObjectReference oref, Index.Symbol.WorkspaceSymbolIndex index)
    {
        // The referrer matters because the same reference may resolve to different symbols
        // depending on where it is used; the index decides this.
        var symbol = index.TryObjectSymbol(referrer, oref);
        if (symbol.IsSome)
        {
            // The module id comes from the resolved symbol, not from the referrer, but the
            // reference stored is the caller's oref exactly as written.
            var qualifiedRef = new Workspace.QualifiedObjectReference(
                index.ModuleId(symbol.Value),
                oref);
            return FSharpValueOption<Workspace.QualifiedObjectReference>.NewValueSome(qualifiedRef);
        }
        return FSharpValueOption<Workspace.QualifiedObjectReference>.ValueNone;
    }

    /// <summary>
    /// Uses the enclosing object's symbol as the referrer; like ObjectSymbol, it throws when the
    /// path has none.
    /// </summary>
    public FSharpValueOption<Workspace.QualifiedObjectReference> TryFindQualified(Syntax.ObjectReference oref, Index.Symbol.WorkspaceSymbolIndex index)
    {
        return TryFindQualified(this.ObjectSymbol, oref, index);
    }

    /// <summary>
    /// Names the enclosing object by this path's ModuleId and the object's NameReference. It throws
    /// through Object when the chain contains no object.
    /// </summary>
    public Workspace.QualifiedObjectReference QualifiedObjectRef
    {
        get
        {
            return new Workspace.QualifiedObjectReference(this.ModuleId, this.Object.NameReference);
        }
    }

    /// <summary>
    /// Searches the path with Choose and ObjectSymbolChooser and returns the first symbol found,
    /// throwing when there is none.
    /// </summary>
    public int ObjectSymbol
    {
        get
        {
            // Choose applies the chooser along the path and gives back a value option; this
            // property only unwraps it.
            var symbol = this.Choose<int>(NodePathClosures.ObjectSymbolChooser.Instance);
            if (symbol.IsSome)
            {
                return symbol.Value;
            }
            // Callers that may hold a path without an object symbol should use
            // TryFindObjectSymbol, which returns ValueNone in that case.
            throw new Exception("Could not find object symbol of nodePath");
        }
    }

    /// <summary>
    /// Non-throwing counterpart built with its own chooser, TryFindObjectSymbolChooser, which is a
    /// separate instance from the one ObjectSymbol uses.
    /// </summary>
    public FSharpValueOption<int> TryFindObjectSymbol
    {
        get
        {
            return this.Choose<int>(NodePathClosures.TryFindObjectSymbolChooser.Instance);
        }
    }

    /// <summary>
    /// Finds the enclosing AlObject by running Choose with TryObjectChooser; the result is
    /// ValueNone when no step yields an object.
    /// </summary>
    public FSharpValueOption<Syntax.AlObject> TryObject
    {
        get
        {
            return this.Choose<Syntax.AlObject>(NodePathClosures.TryObjectChooser.Instance);
        }
    }

    /// <summary>
    /// Throwing form of TryObject, which QualifiedObjectRef and other code use when an object is
    /// required.
    /// </summary>
    public Syntax.AlObject Object
    {
        get
        {
            var alObject = TryObject;
            if (alObject.IsSome)
            {
                return alObject.Value;
            }
            throw new Exception("Cannot find object in nodepath");
        }
    }

    /// <summary>
    /// Hands the whole path to CodeHelpers.GetPathIdentifiers and returns its sequence of
    /// identifiers as it comes; nothing is cached here.
    /// </summary>
    public IEnumerable<Syntax.Identifier> CollectQualifiers
    {
        get
        {
            return global::Helpers.CodeHelpers.GetPathIdentifiers(this);
        }
    }

    /// <summary>
    /// Text used when this path is shown in the debugger; it is the Label of this path with false
    /// as its argument.
    /// </summary>
    public string DebuggerDisplay
    {
        get
        {
            return this.Label(false);
        }
    }
}
