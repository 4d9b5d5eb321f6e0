/*
 * Provides F# function objects whose Invoke methods take a NodePath context plus folded child
 * values (Folded<..., Unit>) and reduce them to the F# unit value. Most classes hold no state and
 * expose one shared Instance. Their Invoke either returns the Result of one folded argument or
 * returns null, which is how F# represents unit at runtime. The other inputs (context, Property
 * node, identifiers, operator strings, flags, position arrays) are accepted but not read. Two
 * classes carry captured values: PropertyPositionsCallback keeps its constructor arguments, and
 * AnnotationsAccumulator answers its first five arguments with a new ReturnTypeAccumulator that
 * stores them and waits for the last three.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics;

public static partial class FindUsages
{
  internal sealed partial class PropertyPositionsCallback : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    /// <summary>
    /// Captures the owning PropertyExpressionFolder, the path, the Property node, the identifier
    /// (kept as PropertyName), the folded expression eacc and the position epos, so the later
    /// one-argument Invoke can reach them. Invoke below reads only eacc, so the other stored values
    /// affect nothing it returns.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal PropertyPositionsCallback(FindUsages.PropertyExpressionFolder owner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> eacc, global::Vallavan.Syntax.Position epos)
    {
      this.Owner = owner;
      this.ctx = ctx;
      this.node = node;
      this.PropertyName = k;
      this.eacc = eacc;
      this.epos = epos;
    }

    /// <summary>
    /// Ignores the incoming position array p and returns the Result of the eacc captured at
    /// construction. The outcome therefore depends only on the constructor's eacc: an empty array
    /// or one with many positions gives the same value.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
            return this.eacc.Result;
    }
  }

  /// <summary>
  /// A five-input function over a path, a Property node, an identifier, a folded TableRelation list
  /// and a position array. Deriving from OptimizedClosures.FSharpFunc lets a caller pass all five
  /// inputs in one Invoke instead of applying them one at a time through intermediate closures.
  /// </summary>
  [global::System.Serializable]
  internal sealed class TableRelationsAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    /// <summary>
    /// The class has no fields, so this single static readonly object can serve every call. Any use
    /// of Instance gets the same reference, and building a new one would behave identically.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.FindUsages.TableRelationsAccumulator Instance = new global::Vallavan.Semantics.FindUsages.TableRelationsAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TableRelationsAccumulator()
    {
    }

    /// <summary>
    /// Hands back the Result of the folded relation list trsacc. The path, node, identifier k and
    /// positions are not consulted, so two calls with the same trsacc but different nodes return
    /// the same value.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::Microsoft.FSharp.Core.Unit> trsacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return trsacc.Result;
    }
  }

  /// <summary>
  /// Same five-input shape as TableRelationsAccumulator, but its fourth input is a single folded
  /// ViewExpression rather than a list.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ViewExpressionAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.ViewExpressionAccumulator Instance = new global::Vallavan.Semantics.FindUsages.ViewExpressionAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ViewExpressionAccumulator()
    {
    }

    /// <summary>
    /// Returns veacc.Result unchanged. Nothing else in the call, including the identifier s or the
    /// positions p, changes the result.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression, global::Microsoft.FSharp.Core.Unit> veacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return veacc.Result;
    }
  }

  /// <summary>
  /// Five-input function whose fourth input is a folded list of OrderByExpression values. It is
  /// stateless and reached through Instance.
  /// </summary>
  [global::System.Serializable]
  internal sealed class OrderByAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.OrderByAccumulator Instance = new global::Vallavan.Semantics.FindUsages.OrderByAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal OrderByAccumulator()
    {
    }

    /// <summary>
    /// The folded order-by list obesacc supplies the result through its Result property. An empty
    /// list folds the same way as a long one here, since only the Result value is passed on.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::Microsoft.FSharp.Core.Unit> obesacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return obesacc.Result;
    }
  }

  /// <summary>
  /// Five-input function whose fourth input is a folded Condition list. It holds no state.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConditionsAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.ConditionsAccumulator Instance = new global::Vallavan.Semantics.FindUsages.ConditionsAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConditionsAccumulator()
    {
    }

    /// <summary>
    /// Returns leacc.Result, the folded condition list's own result. The path, node, identifier and
    /// position array are passed through the signature only.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit> leacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return leacc.Result;
    }
  }

  /// <summary>
  /// Five-input function whose fourth input is a single folded CalcFormula. Like its neighbours, it
  /// carries no fields.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CalcFormulaAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CalcFormula, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.CalcFormulaAccumulator Instance = new global::Vallavan.Semantics.FindUsages.CalcFormulaAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CalcFormulaAccumulator()
    {
    }

    /// <summary>
    /// The result is cfacc.Result. The identifier k and the positions p are not read.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CalcFormula, global::Microsoft.FSharp.Core.Unit> cfacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return cfacc.Result;
    }
  }

  /// <summary>
  /// Five-input function whose fourth input is a folded list of Identifier values.
  /// </summary>
  [global::System.Serializable]
  internal sealed class FieldListAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.FieldListAccumulator Instance = new global::Vallavan.Semantics.FindUsages.FieldListAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal FieldListAccumulator()
    {
    }

    /// <summary>
    /// Returns fieldsacc.Result. For a property listing several field identifiers, only the list's
    /// folded result matters, not how many identifiers it holds.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.Unit> fieldsacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return fieldsacc.Result;
    }
  }

  /// <summary>
  /// Five-input function over one folded Identifier, for properties whose value is a single name.
  /// </summary>
  [global::System.Serializable]
  internal sealed class IdentifierAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.IdentifierAccumulator Instance = new global::Vallavan.Semantics.FindUsages.IdentifierAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal IdentifierAccumulator()
    {
    }

    /// <summary>
    /// Passes idacc.Result back. The other four arguments are unused, so the same idacc gives the
    /// same answer under any path or node.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit> idacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return idacc.Result;
    }
  }

  /// <summary>
  /// The function type it models has eight inputs: path, node, folded annotations, identifier,
  /// folded parameter, folded optional return type, folded body tuple and positions.
  /// OptimizedClosures.FSharpFunc accepts at most five at once, so Invoke takes the first five and
  /// returns a function for the remaining three.
  /// </summary>
  [global::System.Serializable]
  internal sealed class AnnotationsAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Property, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>>>>
  {
    /// <summary>
    /// Stateless shared instance. Per-call data lives in the ReturnTypeAccumulator objects that
    /// Invoke creates, not here.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.FindUsages.AnnotationsAccumulator Instance = new global::Vallavan.Semantics.FindUsages.AnnotationsAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AnnotationsAccumulator()
    {
    }

    /// <summary>
    /// Reads all five arguments only to hand them on. The caller then supplies the return type, the
    /// body tuple and the positions to the returned closure.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Microsoft.FSharp.Core.Unit> annosacc, global::Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.Unit> paramacc)
    {
      // A new object is allocated on each call because the captured values differ per property.
      // This is passed as the owner so the closure can refer back to the accumulator that made it.
      return new FindUsages.ReturnTypeAccumulator(this, ctx, node, annosacc, n, paramacc);
    }
  }

  /// <summary>
  /// Three-input closure that completes an AnnotationsAccumulator call. It takes the folded
  /// optional return type, the folded body tuple (optional variable declarations, statement,
  /// positions) and a position array.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnTypeAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    /// <summary>
    /// Back-reference to the AnnotationsAccumulator that created this closure. The debugger
    /// attribute hides it from variable views.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Vallavan.Semantics.FindUsages.AnnotationsAccumulator Owner;
    /// <summary>
    /// This field and the four after it hold the values of the first five inputs, set once by the
    /// constructor.
    /// </summary>
    public global::Vallavan.Semantics.NodePath ctx;
    public global::Vallavan.Syntax.Property node;
    public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Microsoft.FSharp.Core.Unit> annosacc;
    /// <summary>
    /// Holds the identifier passed to the constructor as n.
    /// </summary>
    public global::Vallavan.Syntax.Identifier PropertyName;
    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.Unit> paramacc;

    /// <summary>
    /// Copies each argument into its field in the order received, so a later Invoke sees exactly
    /// what AnnotationsAccumulator was given.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnTypeAccumulator(FindUsages.AnnotationsAccumulator owner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Microsoft.FSharp.Core.Unit> annosacc, global::Vallavan.Syntax.Identifier n, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.Unit> paramacc)
    {
      this.Owner = owner;
      this.ctx = ctx;
      this.node = node;
      this.annosacc = annosacc;
      this.PropertyName = n;
      this.paramacc = paramacc;
    }

    /// <summary>
    /// Returns null, the runtime form of F# unit. None of retOpt, pbacc, p or the captured fields
    /// is read, so the eight-input chain yields unit whatever the property holds.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::Microsoft.FSharp.Core.Unit> retOpt, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::Microsoft.FSharp.Core.Unit> pbacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
            return null;
    }
  }

  /// <summary>
  /// Three-input function over a path, a folded Property and a position array.
  /// </summary>
  [global::System.Serializable]
  internal sealed class PropertyAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.PropertyAccumulator Instance = new global::Vallavan.Semantics.FindUsages.PropertyAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal PropertyAccumulator()
    {
    }

    /// <summary>
    /// Returns pacc.Result. The position array p is ignored, so a property at any location gives
    /// the same result for the same pacc.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.Unit> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return pacc.Result;
    }
  }

  /// <summary>
  /// Three-input function that combines one folded TableRelation with a folded list of them.
  /// </summary>
  [global::System.Serializable]
  internal sealed class TableRelationFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TableRelation, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.TableRelationFolder Instance = new global::Vallavan.Semantics.FindUsages.TableRelationFolder();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TableRelationFolder()
    {
    }

    /// <summary>
    /// Returns null, the F# unit value, without reading tracc or trsacc. Adding one relation to a
    /// list of three therefore gives the same result as adding it to an empty list.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.TableRelation, global::Microsoft.FSharp.Core.Unit> tracc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>, global::Microsoft.FSharp.Core.Unit> trsacc)
    {
            return null;
    }
  }

  /// <summary>
  /// Four-input function over a path, a folded Condition list, a folded QualifiedName and a second
  /// folded Condition list.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConditionQualifiedNameFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QualifiedName, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.ConditionQualifiedNameFolder Instance = new global::Vallavan.Semantics.FindUsages.ConditionQualifiedNameFolder();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConditionQualifiedNameFolder()
    {
    }

    /// <summary>
    /// Returns null, the F# unit value. Neither condition list nor the qualified name tablefieldacc
    /// is read.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit> cacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QualifiedName, global::Microsoft.FSharp.Core.Unit> tablefieldacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit> facc)
    {
            return null;
    }
  }

  /// <summary>
  /// Three-input function that combines one folded Condition with a folded Condition list.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ConditionFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Condition, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.ConditionFolder Instance = new global::Vallavan.Semantics.FindUsages.ConditionFolder();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConditionFolder()
    {
    }

    /// <summary>
    /// Returns null without reading cacc or csacc.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Condition, global::Microsoft.FSharp.Core.Unit> cacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit> csacc)
    {
            return null;
    }
  }

  /// <summary>
  /// Three-input function that pairs a folded Identifier with a folded ConditionExpression.
  /// </summary>
  [global::System.Serializable]
  internal sealed class IdentifierConditionFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConditionExpression, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.IdentifierConditionFolder Instance = new global::Vallavan.Semantics.FindUsages.IdentifierConditionFolder();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal IdentifierConditionFolder()
    {
    }

    /// <summary>
    /// Returns null. The identifier facc and the condition value vacc are both left unread.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit> facc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ConditionExpression, global::Microsoft.FSharp.Core.Unit> vacc)
    {
            return null;
    }
  }

  /// <summary>
  /// Two-input function over a path and one folded Expression.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ExpressionAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    /// <summary>
    /// One shared object, as the class keeps no state between calls.
    /// </summary>
    internal static readonly global::Vallavan.Semantics.FindUsages.ExpressionAccumulator Instance = new global::Vallavan.Semantics.FindUsages.ExpressionAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ExpressionAccumulator()
    {
    }

    /// <summary>
    /// Forwards eacc.Result. Because ctx is not read, a given folded expression yields the same
    /// result wherever it sits in the tree.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> eacc)
    {
      return eacc.Result;
    }
  }

  /// <summary>
  /// Two-input function over a path and a folded FilterExpression.
  /// </summary>
  [global::System.Serializable]
  internal sealed class FilterExpressionAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FilterExpression, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.FilterExpressionAccumulator Instance = new global::Vallavan.Semantics.FindUsages.FilterExpressionAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal FilterExpressionAccumulator()
    {
    }

    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FilterExpression, global::Microsoft.FSharp.Core.Unit> feacc)
    {
      // Returns feacc.Result, the folded filter's own result.
      return feacc.Result;
    }
  }

  /// <summary>
  /// Has the same signature and the same body as ExpressionAccumulator, so for a given eacc either
  /// instance returns the same value.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ContextualExpressionAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.ContextualExpressionAccumulator Instance = new global::Vallavan.Semantics.FindUsages.ContextualExpressionAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ContextualExpressionAccumulator()
    {
    }

    /// <summary>
    /// Returns eacc.Result. The underscore on _ctx marks the path as unused, matching the code.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath _ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> eacc)
    {
      return eacc.Result;
    }
  }

  /// <summary>
  /// Three-input function over a path, an operator string and one folded Expression.
  /// </summary>
  [global::System.Serializable]
  internal sealed class OperatorExpressionAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.OperatorExpressionAccumulator Instance = new global::Vallavan.Semantics.FindUsages.OperatorExpressionAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal OperatorExpressionAccumulator()
    {
    }

    /// <summary>
    /// Returns eacc.Result. The operator text _op does not affect it, so every operator string
    /// gives the same result for a given operand.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath _ctx, string _op, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> eacc)
    {
      return eacc.Result;
    }
  }

  /// <summary>
  /// Another two-input path-and-expression function whose behaviour matches ExpressionAccumulator.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ExpressionResultAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.ExpressionResultAccumulator Instance = new global::Vallavan.Semantics.FindUsages.ExpressionResultAccumulator();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ExpressionResultAccumulator()
    {
    }

    /// <summary>
    /// Returns eacc.Result and ignores _ctx.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath _ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> eacc)
    {
      return eacc.Result;
    }
  }

  /// <summary>
  /// Four-input function for a left folded Expression, an operator string and a right folded
  /// Expression.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BinaryExpressionFolder2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit>, string, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.BinaryExpressionFolder2 Instance = new global::Vallavan.Semantics.FindUsages.BinaryExpressionFolder2();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BinaryExpressionFolder2()
    {
    }

    /// <summary>
    /// Returns null, the F# unit value. Neither operand's Result is read, and the operator is
    /// ignored.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath _ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> fe1acc, string _op, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::Microsoft.FSharp.Core.Unit> fe2acc)
    {
            return null;
    }
  }

  /// <summary>
  /// Same binary shape as BinaryExpressionFolder2, with FilterExpression operands.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BinaryFilterFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FilterExpression, global::Microsoft.FSharp.Core.Unit>, string, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FilterExpression, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.BinaryFilterFolder Instance = new global::Vallavan.Semantics.FindUsages.BinaryFilterFolder();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BinaryFilterFolder()
    {
    }

    /// <summary>
    /// Returns null without reading fe1acc, _op or fe2acc.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath _ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FilterExpression, global::Microsoft.FSharp.Core.Unit> fe1acc, string _op, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.FilterExpression, global::Microsoft.FSharp.Core.Unit> fe2acc)
    {
            return null;
    }
  }

  /// <summary>
  /// Three-input function over a path, a folded Identifier naming the field, and an optional
  /// FieldFilterExpressionExtra.
  /// </summary>
  [global::System.Serializable]
  internal sealed class FieldFilterFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldFilterExpressionExtra>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.FieldFilterFolder Instance = new global::Vallavan.Semantics.FindUsages.FieldFilterFolder();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal FieldFilterFolder()
    {
    }

    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit> fieldacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldFilterExpressionExtra> extraOpt)
    {
      // Returns fieldacc.Result. extraOpt is not examined, so Some and None (null at runtime) give
      // the same result.
      return fieldacc.Result;
    }
  }

  /// <summary>
  /// Three-input function that combines two folded Identifier values, diacc and fieldacc.
  /// </summary>
  [global::System.Serializable]
  internal sealed class DottedIdentifierFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.DottedIdentifierFolder Instance = new global::Vallavan.Semantics.FindUsages.DottedIdentifierFolder();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal DottedIdentifierFolder()
    {
    }

    /// <summary>
    /// Returns null. Neither identifier's Result is read.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit> diacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Core.Unit> fieldacc)
    {
            return null;
    }
  }

  /// <summary>
  /// Five-input function over a path, a CalcMethod, a bool flag, a folded QualifiedName and a
  /// folded Condition list.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CalcMethodFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.CalcMethod, bool, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QualifiedName, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.CalcMethodFolder Instance = new global::Vallavan.Semantics.FindUsages.CalcMethodFolder();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CalcMethodFolder()
    {
    }

    /// <summary>
    /// Returns null. The method cm, the flag neg, the destination and the conditions are all
    /// unread, so true and false for neg give the same result.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.CalcMethod cm, bool neg, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.QualifiedName, global::Microsoft.FSharp.Core.Unit> destinationacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>, global::Microsoft.FSharp.Core.Unit> conditionsacc)
    {
            return null;
    }
  }

  /// <summary>
  /// Three-input function that combines one folded OrderByExpression with a folded list of them.
  /// </summary>
  [global::System.Serializable]
  internal sealed class OrderByListFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.OrderByExpression, global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    internal static readonly global::Vallavan.Semantics.FindUsages.OrderByListFolder Instance = new global::Vallavan.Semantics.FindUsages.OrderByListFolder();

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal OrderByListFolder()
    {
    }

    /// <summary>
    /// Returns null without reading cacc or csacc.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.OrderByExpression, global::Microsoft.FSharp.Core.Unit> cacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>, global::Microsoft.FSharp.Core.Unit> csacc)
    {
            return null;
    }
  }

  [global::System.Serializable]
  internal sealed partial class SortDirectionAccumulator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.SortDirection, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
  {
    /// <summary>
    /// Unlike its neighbours, this declaration exposes no shared Instance field. Objects are built
    /// through this parameterless internal constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal SortDirectionAccumulator()
    {
    }

    /// <summary>
    /// Returns null, the F# unit value. It reads neither the SortDirection nor the folded
    /// identifier list fieldsacc, so ascending and descending give the same result.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.SortDirection direction, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, global::Microsoft.FSharp.Core.Unit> fieldsacc) => null;
  }
}
