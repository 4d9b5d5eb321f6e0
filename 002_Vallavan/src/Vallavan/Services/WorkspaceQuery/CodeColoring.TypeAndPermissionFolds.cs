/*
 * Supplies the case functions for a fold over the syntax tree in which every case returns a
 * sequence of statement-span tuples. Each tuple holds a node path, optional variable declarations,
 * a statement and positions. Combining cases join two child results with SeqModule.Append, keeping
 * the left child's spans first. Pass-through cases return one child's accumulated result and
 * ignore their other arguments. Constant cases return a sequence captured at construction, and the
 * stateless cases expose one shared Instance each.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax;
using StatementSpan = System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;
using StatementSpans = System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>;

namespace Vallavan.Services.WorkspaceQuery
{
  public static partial class CodeColoring
  {
    internal sealed partial class AppendIdentifierFolder : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<FSharpOption<Identifier>, StatementSpans>, Vallavan.Folder.Folded<FSharpList<FSharpOption<Identifier>>, StatementSpans>, StatementSpans>
    {
      /// <summary>
      /// Puts the spans of the single identifier before the spans folded from the rest of the list.
      /// SeqModule.Append is lazy, so neither input is enumerated until the caller walks the
      /// result.
      /// </summary>
      public override StatementSpans Invoke(NodePath ctx, Vallavan.Folder.Folded<FSharpOption<Identifier>, StatementSpans> idacc, Vallavan.Folder.Folded<FSharpList<FSharpOption<Identifier>>, StatementSpans> idsacc)
      {
        return SeqModule.Append<StatementSpan>(idacc.Result, idsacc.Result);
      }

      /// <summary>
      /// The class has no fields, so this one object can serve every call without shared-state
      /// concerns.
      /// </summary>
      internal static readonly AppendIdentifierFolder Instance = new AppendIdentifierFolder();
    }

    /// <summary>
    /// Handles a type definition that carries a dimensions list. The type, dimensions, path and
    /// positions add no spans of their own, so the result is exactly the inner type definition's
    /// accumulated sequence.
    /// </summary>
    [Serializable]
    internal sealed class KeepTypeDefinitionResult : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, FSharpList<int>, Vallavan.Folder.Folded<TypeDefinition, StatementSpans>, ImmutableArray<Position>, StatementSpans>
    {
      internal KeepTypeDefinitionResult()
      {
      }

      public override StatementSpans Invoke(NodePath ctx, TypeDefinition td, FSharpList<int> dimensions, Vallavan.Folder.Folded<TypeDefinition, StatementSpans> tdacc, ImmutableArray<Position> p)
      {
        return tdacc.Result;
      }

      internal static readonly KeepTypeDefinitionResult Instance = new KeepTypeDefinitionResult();
    }

    /// <summary>
    /// Joins the key and value type definitions with the key's spans first. For example, if the key
    /// folded to [a] and the value to [b, c], enumeration yields a, b, c.
    /// </summary>
    [Serializable]
    internal sealed class AppendKeyValueFolder : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Vallavan.Folder.Folded<TypeDefinition, StatementSpans>, Vallavan.Folder.Folded<TypeDefinition, StatementSpans>, ImmutableArray<Position>, StatementSpans>
    {
      internal AppendKeyValueFolder()
      {
      }

      public override StatementSpans Invoke(NodePath ctx, TypeDefinition td, Vallavan.Folder.Folded<TypeDefinition, StatementSpans> keyacc, Vallavan.Folder.Folded<TypeDefinition, StatementSpans> valueacc, ImmutableArray<Position> p)
      {
        return SeqModule.Append<StatementSpan>(keyacc.Result, valueacc.Result);
      }

      internal static readonly AppendKeyValueFolder Instance = new AppendKeyValueFolder();
    }

    /// <summary>
    /// Handles a type definition wrapping one element type. It returns only the element's
    /// accumulated spans, so this node contributes nothing extra.
    /// </summary>
    [Serializable]
    internal sealed class TypeDefinitionResultSelector2 : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, Vallavan.Folder.Folded<TypeDefinition, StatementSpans>, ImmutableArray<Position>, StatementSpans>
    {
      internal TypeDefinitionResultSelector2()
      {
      }

      public override StatementSpans Invoke(NodePath ctx, TypeDefinition td, Vallavan.Folder.Folded<TypeDefinition, StatementSpans> eacc, ImmutableArray<Position> p)
      {
        return eacc.Result;
      }

      internal static readonly TypeDefinitionResultSelector2 Instance = new TypeDefinitionResultSelector2();
    }

    /// <summary>
    /// Handles a type definition without folded children and returns the stored sequence unchanged
    /// for every node.
    /// </summary>
    [Serializable]
    internal sealed class ConstantTypeDefinitionFunction : OptimizedClosures.FSharpFunc<NodePath, TypeDefinition, StatementSpans>
    {
      /// <summary>
      /// The field is public and mutable. Assigning it changes what all later calls on this
      /// instance return.
      /// </summary>
      public StatementSpans initial;

      internal ConstantTypeDefinitionFunction(StatementSpans initial)
      {
        this.initial = initial;
      }

      public override StatementSpans Invoke(NodePath ctx, TypeDefinition td)
      {
        return initial;
      }
    }

    /// <summary>
    /// Only the expression's accumulated spans pass through. The identifier and the positions
    /// contribute nothing.
    /// </summary>
    [Serializable]
    internal sealed class IdentifierExpressionSelector : OptimizedClosures.FSharpFunc<NodePath, Identifier, Vallavan.Folder.Folded<Expression, StatementSpans>, ImmutableArray<Position>, StatementSpans>
    {
      internal IdentifierExpressionSelector()
      {
      }

      public override StatementSpans Invoke(NodePath ctx, Identifier id, Vallavan.Folder.Folded<Expression, StatementSpans> eacc, ImmutableArray<Position> p)
      {
        return eacc.Result;
      }

      internal static readonly IdentifierExpressionSelector Instance = new IdentifierExpressionSelector();
    }

    /// <summary>
    /// Handles one annotation followed by the remaining list. The head's spans are enumerated
    /// before the spans of the tail.
    /// </summary>
    [Serializable]
    internal sealed class AppendAnnotationFolder : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Annotation, StatementSpans>, Vallavan.Folder.Folded<FSharpList<Annotation>, StatementSpans>, StatementSpans>
    {
      internal AppendAnnotationFolder()
      {
      }

      public override StatementSpans Invoke(NodePath ctx, Vallavan.Folder.Folded<Annotation, StatementSpans> aacc, Vallavan.Folder.Folded<FSharpList<Annotation>, StatementSpans> asacc)
      {
        return SeqModule.Append<StatementSpan>(aacc.Result, asacc.Result);
      }

      internal static readonly AppendAnnotationFolder Instance = new AppendAnnotationFolder();
    }

    /// <summary>
    /// Takes only the node path and ignores it, returning the captured sequence. A single-argument
    /// case derives from plain FSharpFunc rather than the optimized multi-argument base.
    /// </summary>
    [Serializable]
    internal sealed class ConstantSequenceFunction3 : FSharpFunc<NodePath, StatementSpans>
    {
      public StatementSpans initial;

      internal ConstantSequenceFunction3(StatementSpans initial)
      {
        this.initial = initial;
      }

      public override StatementSpans Invoke(NodePath ctx)
      {
        return initial;
      }
    }

    /// <summary>
    /// Joins the results of two permission operands, enumerating the first operand's spans before
    /// the second's. The positions of the combining node are not added.
    /// </summary>
    [Serializable]
    internal sealed class AppendPermissionFolder : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Permission, StatementSpans>, Vallavan.Folder.Folded<Permission, StatementSpans>, ImmutableArray<Position>, StatementSpans>
    {
      internal AppendPermissionFolder()
      {
      }

      public override StatementSpans Invoke(NodePath ctx, Vallavan.Folder.Folded<Permission, StatementSpans> p1acc, Vallavan.Folder.Folded<Permission, StatementSpans> p2acc, ImmutableArray<Position> p)
      {
        return SeqModule.Append<StatementSpan>(p1acc.Result, p2acc.Result);
      }

      internal static readonly AppendPermissionFolder Instance = new AppendPermissionFolder();
    }

    /// <summary>
    /// Handles a property leaf by returning the sequence stored at construction. The property, its
    /// permission info and its positions are not inspected.
    /// </summary>
    [Serializable]
    internal sealed class ConstantPropertyFunction : OptimizedClosures.FSharpFunc<NodePath, Property, PermissionInfo, ImmutableArray<Position>, StatementSpans>
    {
      public StatementSpans initial;

      internal ConstantPropertyFunction(StatementSpans initial)
      {
        this.initial = initial;
      }

      public override StatementSpans Invoke(NodePath ctx, Property node, PermissionInfo pi, ImmutableArray<Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Behaves like ConstantSequenceFunction3: whatever node path arrives, the stored sequence
    /// comes back unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ConstantNodeSequenceFunction : FSharpFunc<NodePath, StatementSpans>
    {
      public StatementSpans initial;

      internal ConstantNodeSequenceFunction(StatementSpans initial)
      {
        this.initial = initial;
      }

      public override StatementSpans Invoke(NodePath ctx)
      {
        return initial;
      }
    }

    /// <summary>
    /// Joins two property results with the first property's spans ahead of the second's. Both
    /// inputs stay lazy until enumerated.
    /// </summary>
    [Serializable]
    internal sealed class AppendPropertyFolder : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Property, StatementSpans>, Vallavan.Folder.Folded<Property, StatementSpans>, ImmutableArray<Position>, StatementSpans>
    {
      internal AppendPropertyFolder()
      {
      }

      public override StatementSpans Invoke(NodePath ctx, Vallavan.Folder.Folded<Property, StatementSpans> p1acc, Vallavan.Folder.Folded<Property, StatementSpans> p2acc, ImmutableArray<Position> p)
      {
        return SeqModule.Append<StatementSpan>(p1acc.Result, p2acc.Result);
      }

      internal static readonly AppendPropertyFolder Instance = new AppendPropertyFolder();
    }
  }
}
