/*
 * Defines a closed set of path steps as an abstract class whose cases are told apart by an integer
 * case number. Each case has a static New factory that wraps one payload in that case's own class,
 * and an Is property that compares Tag with that case's number. Code that builds a path calls a
 * factory. Code that reads one tests the Is properties and then works with the matching case
 * class. Several cases carry the same payload type, so only the case number tells them apart. The
 * FSharp.Core CompilationMapping attributes mark the class as a sum type and number each case, so
 * F# code and F# reflection treat it as a union.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics
{
  [global::System.Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Diagnostics.DebuggerDisplayAttribute("{DebuggerDisplay}")]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  public abstract partial class NodePath
  {
    /// <summary>
    /// Holds the case number the instance was built with. Because it is readonly, an instance
    /// cannot change case after construction. DebuggerBrowsable Never keeps this raw number out of
    /// debugger variable windows.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The constructor is internal, so only types in this assembly can derive from the abstract
    /// class. That keeps the set of cases limited to what this assembly defines.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal NodePath(int tag)
    {
      // The value is stored once here and read through Tag by every Is property below.
      _tag = tag;
    }

    /// <summary>
    /// Case 0. It is the only factory whose payload is not wrapped in Step; it takes an
    /// ObjectMetadataStep directly.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewTop(ObjectMetadataStep item)
    {
      // The result is typed as the base class, so a caller must use the Is properties or Tag to
      // learn which case it holds.
      return new Top(item);
    }

    /// <summary>
    /// True only when Tag is 0. Each Is property compares Tag with a different constant from 0 to
    /// 32, so for any one Tag value at most one of them is true. A value outside that range makes
    /// all of them false.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTop
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 0; }
    }

    /// <summary>
    /// Case 1 carries a Step over an AlObject from the Syntax namespace.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewObjectStep(Step<Vallavan.Syntax.AlObject> item)
    {
      // Wraps the step without inspecting it; whatever checks the payload needs happen in the case
      // class or in the caller.
      return new ObjectStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsObjectStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 1; }
    }

    /// <summary>
    /// Case 2 carries a Step over a whole VariableDeclarations node.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewVariableDeclarationsStep(Step<Vallavan.Syntax.VariableDeclarations> item)
    {
      return new VariableDeclarationsStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsVariableDeclarationsStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 2; }
    }

    /// <summary>
    /// Case 3's payload type is written with its full namespace. Inside this class the plain name
    /// VariableStep is the case class that new VariableStep(item) builds, so the qualified form
    /// names the separate semantics type.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewVariableStep(Step<Vallavan.Semantics.VariableStep> item)
    {
      return new VariableStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsVariableStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 3; }
    }

    /// <summary>
    /// Case 4 uses the same full-namespace form. The parameter is the semantics ParameterStep type,
    /// while the plain name in the body is the case class.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewParameterStep(Step<Vallavan.Semantics.ParameterStep> item)
    {
      return new ParameterStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsParameterStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 4; }
    }

    /// <summary>
    /// Case 5 carries a Step over a ProcedureDeclaration.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewProcedureStep(Step<Vallavan.Syntax.ProcedureDeclaration> item)
    {
      return new ProcedureStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsProcedureStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 5; }
    }

    /// <summary>
    /// Case 6 takes a Step over an Identifier, the same payload type as case 17,
    /// FieldModificationStep. A caller holding such a step must choose the factory, because the
    /// payload alone does not say which case was meant.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewEventStep(Step<Vallavan.Syntax.Identifier> item)
    {
      return new EventStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsEventStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 6; }
    }

    /// <summary>
    /// Case 7 carries a Step over a TypeDefinition. The same type also appears as the third tuple
    /// element of case 15.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewTypeDefinitionStep(Step<Vallavan.Syntax.TypeDefinition> item)
    {
      return new TypeDefinitionStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTypeDefinitionStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 7; }
    }

    /// <summary>
    /// Case 8. DotExpression, like ScopeExpression, IsAsExpression and CallExpression below, is
    /// written without a namespace, so it resolves from this namespace or its using directives.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewDotStep(Step<DotExpression> item)
    {
      return new DotStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsDotStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 8; }
    }

    /// <summary>
    /// Case 9 takes a Step over an Expression, the same payload type as case 10, AssignStep. Only
    /// the case number separates the two.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewWithDoStep(Step<Vallavan.Syntax.Expression> item)
    {
      return new WithDoStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsWithDoStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 9; }
    }

    /// <summary>
    /// Case 10 shares its Step of Expression payload type with case 9, so code matching on payload
    /// type alone cannot tell an AssignStep from a WithDoStep.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewAssignStep(Step<Vallavan.Syntax.Expression> item)
    {
      return new AssignStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsAssignStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 10; }
    }

    /// <summary>
    /// Case 11 carries a Step over a Trigger from the Syntax namespace.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewTriggerStep(Step<Vallavan.Syntax.Trigger> item)
    {
      return new TriggerStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTriggerStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 11; }
    }

    /// <summary>
    /// Case 12 carries a Step over a ScopeExpression.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewScopeStep(Step<ScopeExpression> item)
    {
      return new ScopeStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsScopeStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 12; }
    }

    /// <summary>
    /// Case 13 carries a Step over an IsAsExpression, so its Is property reads IsIsAsStep.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewIsAsStep(Step<IsAsExpression> item)
    {
      return new IsAsStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsIsAsStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 13; }
    }

    /// <summary>
    /// Case 14 carries a Step over a CallExpression.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewCallStep(Step<CallExpression> item)
    {
      return new CallStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCallStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 14; }
    }

    /// <summary>
    /// Case 15 is the only case with a tuple payload: an int, an Identifier and a TypeDefinition,
    /// in that order. It is a System.Tuple reference tuple, so readers take the parts from Item1,
    /// Item2 and Item3.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewFieldStep(Step<Tuple<int,Vallavan.Syntax.Identifier,Vallavan.Syntax.TypeDefinition>> item)
    {
      return new FieldStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFieldStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 15; }
    }

    /// <summary>
    /// Case 16 carries a Step over a SystemField from the Syntax namespace.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewSystemFieldStep(Step<Vallavan.Syntax.SystemField> item)
    {
      return new SystemFieldStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsSystemFieldStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 16; }
    }

    /// <summary>
    /// Case 17 carries a Step over an Identifier, the same payload type as case 6. See EventStep.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewFieldModificationStep(Step<Vallavan.Syntax.Identifier> item)
    {
      return new FieldModificationStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFieldModificationStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 17; }
    }

    /// <summary>
    /// Case 18's payload is the semantics KeyStep, written with its full namespace to keep it apart
    /// from the KeyStep case class built in the body.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewKeyStep(Step<Vallavan.Semantics.KeyStep> item)
    {
      return new KeyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsKeyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 18; }
    }

    /// <summary>
    /// Case 19 follows the same pattern. The qualified FieldGroupStep is the payload type, and the
    /// plain name in the body is the case class.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewFieldGroupStep(Step<Vallavan.Semantics.FieldGroupStep> item)
    {
      return new FieldGroupStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFieldGroupStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 19; }
    }

    /// <summary>
    /// Case 20 does the same for FieldGroupModificationStep.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewFieldGroupModificationStep(Step<Vallavan.Semantics.FieldGroupModificationStep> item)
    {
      return new FieldGroupModificationStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFieldGroupModificationStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 20; }
    }

    /// <summary>
    /// Case 21 starts a group of property cases. Cases 21, 22, 23, 25, 28, 29, 30 and 31 all carry
    /// a Step over a Syntax Property, so a reader needs the case number to know which kind of
    /// property the step stands for.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewRootPropertyStep(Step<Vallavan.Syntax.Property> item)
    {
      return new RootPropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsRootPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 21; }
    }

    /// <summary>
    /// Case 22 takes the same Step of Property payload as case 21. It differs only in the case
    /// number that IsPropertyStep checks.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewPropertyStep(Step<Vallavan.Syntax.Property> item)
    {
      return new PropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 22; }
    }

    /// <summary>
    /// Case 23 is another Step of Property case and is distinguished only by its number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewLinkPropertyStep(Step<Vallavan.Syntax.Property> item)
    {
      return new LinkPropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsLinkPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 23; }
    }

    /// <summary>
    /// Case 24 breaks the run of Property payloads. It carries the semantics
    /// CalcFormulaPropertyStep, written with its namespace because the case class has the same
    /// name.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 24)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewCalcFormulaPropertyStep(Step<Vallavan.Semantics.CalcFormulaPropertyStep> item)
    {
      return new CalcFormulaPropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCalcFormulaPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 24; }
    }

    /// <summary>
    /// Case 25 returns to the shared Step of Property payload.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 25)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewExpressionPropertyStep(Step<Vallavan.Syntax.Property> item)
    {
      return new ExpressionPropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsExpressionPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 25; }
    }

    /// <summary>
    /// Case 26's payload is the semantics EnumLiteralPropertyStep, qualified for the same reason as
    /// case 24.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 26)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewEnumLiteralPropertyStep(Step<Vallavan.Semantics.EnumLiteralPropertyStep> item)
    {
      return new EnumLiteralPropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsEnumLiteralPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 26; }
    }

    /// <summary>
    /// Case 27's payload is the semantics OptionLiteralPropertyStep, also qualified because of its
    /// same-named case class.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 27)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewOptionLiteralPropertyStep(Step<Vallavan.Semantics.OptionLiteralPropertyStep> item)
    {
      return new OptionLiteralPropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsOptionLiteralPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 27; }
    }

    /// <summary>
    /// Case 28 carries a Step of Property, like the other cases in the property group.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 28)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewPageFieldReferencePropertyStep(Step<Vallavan.Syntax.Property> item)
    {
      return new PageFieldReferencePropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsPageFieldReferencePropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 28; }
    }

    /// <summary>
    /// Case 29 carries a Step of Property and is told apart only by IsOrderByPropertyStep.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 29)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewOrderByPropertyStep(Step<Vallavan.Syntax.Property> item)
    {
      return new OrderByPropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsOrderByPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 29; }
    }

    /// <summary>
    /// Case 30 carries a Step of Property and is told apart only by IsViewPropertyStep.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 30)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewViewPropertyStep(Step<Vallavan.Syntax.Property> item)
    {
      return new ViewPropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsViewPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 30; }
    }

    /// <summary>
    /// Case 31 is the last case in the Step of Property group.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 31)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewFieldListPropertyStep(Step<Vallavan.Syntax.Property> item)
    {
      return new FieldListPropertyStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsFieldListPropertyStep
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 31; }
    }

    /// <summary>
    /// Case 32 is the highest case number in the class, so it is the upper end of the 0 to 32 range
    /// that the Is properties test. It carries a Step over a TableRelation.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 32)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static NodePath NewTableRelationStep(Step<Vallavan.Syntax.TableRelation> item)
    {
      return new TableRelationStep(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTableRelationStep
    {
      // True only when Tag is 32.
      [global::System.Diagnostics.DebuggerNonUserCode]
      get { return Tag == 32; }
    }

  }
}
