/*
 * Holds the snapshot side of the index as serializable generic nodes, each pairing pieces of
 * parsed syntax with an optional value of the type parameter c. Type definitions form trees
 * through their parameters list, and return types, variables and system fields point into such
 * trees. The XmlPort element and attribute nodes share IAbstractXmlPortIndexNode, so a parent can
 * keep a mixed list of children. Classes with primary constructors copy each argument into an
 * internal field, but the container-derived ones pass the context to their base instead of storing
 * it here.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Index.Snapshot;

[Serializable]
public sealed partial class TypeDefinitionIndexNode<c> : IIndexNode<c> {
  internal Vallavan.Syntax.TypeDefinition td;
  /// <summary>
  /// Type arguments of this definition as nested nodes, so a generic type becomes a tree; an empty
  /// list means no type arguments.
  /// </summary>
  internal FSharpList<TypeDefinitionIndexNode<c>> parameters;
  internal FSharpOption<c> context;
}

[Serializable]
public partial class ReturnTypeIndexNode<c>(
  TypeDefinitionIndexNode<c> td,
  FSharpOption<Vallavan.Syntax.Identifier> id,
  FSharpOption<c> context) : IIndexNode<c> {
  /// <summary>
  /// Unlike the container-derived nodes, this class has no base that takes a context, so it keeps
  /// the context in its own field.
  /// </summary>
  internal TypeDefinitionIndexNode<c> td = td;
  /// <summary>
  /// None when the return value carries no identifier.
  /// </summary>
  internal FSharpOption<Vallavan.Syntax.Identifier> idOpt = id;
  internal FSharpOption<c> context = context;
}

[Serializable]
public sealed partial class VariableIndexNode<c> : AbstractDeclarationIndexNode<c> {
  internal Vallavan.Syntax.VariableScope variableScope;
  internal TypeDefinitionIndexNode<c> typ;
  internal FSharpList<AnnotationIndexNode<c>> annos;
}

[Serializable]
public sealed partial class XmlPortFieldAttributeIndexNode<c>(
  Vallavan.Syntax.Position sourceExpressionPosition,
  Vallavan.Syntax.Expression sourceExpression,
  FSharpOption<c> context) : AbstractContainerIndexNode<c>(context), IAbstractXmlPortIndexNode<c> {
  internal Vallavan.Syntax.Position sourceExpressionPosition = sourceExpressionPosition;
  internal Vallavan.Syntax.Expression sourceExpression = sourceExpression;
}

[Serializable]
public sealed partial class XmlPortFieldElementIndexNode<c>(
  FSharpList<IAbstractXmlPortIndexNode<c>> subitems,
  Vallavan.Syntax.Position sourceExpressionPosition,
  Vallavan.Syntax.Expression sourceExpression,
  FSharpOption<c> context) : AbstractContainerIndexNode<c>(context), IAbstractXmlPortIndexNode<c> {
  /// <summary>
  /// Children are typed by the shared XmlPort interface, so elements and attributes of any of these
  /// kinds can sit in one list.
  /// </summary>
  internal FSharpList<IAbstractXmlPortIndexNode<c>> subitems = subitems;
  internal Vallavan.Syntax.Position sourceExpressionPosition = sourceExpressionPosition;
  internal Vallavan.Syntax.Expression sourceExpression = sourceExpression;
}

[Serializable]
public sealed partial class XmlPortTableElementIndexNode<c>(
  Vallavan.Syntax.ObjectReference table,
  FSharpList<IAbstractXmlPortIndexNode<c>> children,
  FSharpOption<c> context) : AbstractContainerIndexNode<c>(context), IAbstractXmlPortIndexNode<c> {
  internal Vallavan.Syntax.ObjectReference table = table;
  internal FSharpList<IAbstractXmlPortIndexNode<c>> children = children;
}

[Serializable]
public sealed partial class XmlPortTextElementIndexNode<c>(
  FSharpList<IAbstractXmlPortIndexNode<c>> subitems,
  FSharpOption<c> context) : AbstractContainerIndexNode<c>(context), IAbstractXmlPortIndexNode<c> {
  internal FSharpList<IAbstractXmlPortIndexNode<c>> subitems = subitems;
}

[Serializable]
public sealed partial class SystemFieldIndexNode<c>(
  TypeDefinitionIndexNode<c> td,
  Vallavan.Syntax.SystemField sf,
  FSharpOption<c> context) : AbstractContainerIndexNode<c>(context) {
  /// <summary>
  /// Pairs the system field's syntax with its type, which is held as an index node rather than as
  /// raw syntax.
  /// </summary>
  internal TypeDefinitionIndexNode<c> td = td;
  internal Vallavan.Syntax.SystemField sf = sf;
}

[Serializable]
public sealed partial class SystemActionIndexNode<c>(
  int bin,
  FSharpOption<c> context) : AbstractPageActionContainerIndexNode<c>(context) {
  internal int bin = bin;
}

[Serializable]
public sealed partial class SystemPartControlIndexNode<c>(
  Vallavan.Syntax.Identifier systemPartType,
  FSharpOption<c> context) : AbstractPageControlIndexNode<c>(context) {
  internal Vallavan.Syntax.Identifier systemPartType = systemPartType;
}
