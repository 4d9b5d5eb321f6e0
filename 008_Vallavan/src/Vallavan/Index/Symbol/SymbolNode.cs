/*
 * Declares the symbol-side counterparts of the snapshot index nodes, holding syntax pieces, nested
 * symbol nodes and, through ISymbolNode, an optional context of type c. Type definitions again
 * form trees through their parameters, and XmlPort nodes nest through lists typed by
 * IAbstractXmlPortSymbolNode. Classes derived from the abstract symbol bases get the identifier,
 * properties and triggers from those bases and add only their own data.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

[Serializable]
public sealed partial class TypeDefinitionSymbolNode<c> : ISymbolNode<c> {
  internal Vallavan.Syntax.TypeDefinition td;
  /// <summary>
  /// Nested type arguments; a generic type is a tree of these nodes, mirroring the index side.
  /// </summary>
  internal FSharpList<TypeDefinitionSymbolNode<c>> parameters;
  internal FSharpOption<c> context;
}

[Serializable]
public sealed partial class ReportExtensionRequestPageSymbolNode<c> : AbstractDeclarationSymbolNode<c> {
  /// <summary>
  /// This class derives only from the declaration layer, so it carries its own trigger list next to
  /// its variables and procedures.
  /// </summary>
  internal FSharpList<VariableSymbolNode<c>> variables;
  internal FSharpList<TriggerSymbolNode<c>> triggers;
  internal FSharpList<ProcedureSymbolNode<c>> procedures;
  internal Identifier keywordId;
}

[Serializable]
public sealed partial class ReportDataItemSymbolNode<c> : AbstractContainerSymbolNode<c> {
  internal ObjectReference oref;
}

[Serializable]
public sealed partial class ReportLabelSymbolNode<c> : AbstractContainerSymbolNode<c> {
  internal FSharpList<IdentifierEqualsString> translations;
  /// <summary>
  /// Translations are a list that may be empty, while the text and attributes are options.
  /// </summary>
  internal FSharpOption<string> text;
  internal FSharpOption<LabelAttributes> attrs;
}

[Serializable]
public partial class ReturnTypeSymbolNode<c> : ISymbolNode<c>
{
  /// <summary>
  /// This class is not sealed and sits outside the abstract hierarchy, so it keeps its own context
  /// field for ISymbolNode.
  /// </summary>
  internal TypeDefinitionSymbolNode<c> td;
  internal FSharpOption<Identifier> idOpt;
  internal FSharpOption<c> context;
}

[Serializable]
public sealed partial class VariableSymbolNode<c> : AbstractDeclarationSymbolNode<c> {
  internal VariableScope variableScope;
  internal TypeDefinitionSymbolNode<c> typ;
  internal FSharpList<AnnotationSymbolNode<c>> annos;
}

[Serializable]
public sealed partial class XmlPortFieldAttributeSymbolNode<c> : AbstractContainerSymbolNode<c>, IAbstractXmlPortSymbolNode<c> {
  internal Position sourceExpressionPosition;
  internal Expression sourceExpression;
  internal Identifier identifier;
}

[Serializable]
public sealed partial class XmlPortFieldElementSymbolNode<c> : AbstractContainerSymbolNode<c>, IAbstractXmlPortSymbolNode<c> {
  /// <summary>
  /// Children share IAbstractXmlPortSymbolNode, so elements and attributes of any kind can sit in
  /// one list.
  /// </summary>
  internal FSharpList<IAbstractXmlPortSymbolNode<c>> subitems;
  internal Position sourceExpressionPosition;
  internal Expression sourceExpression;
  internal Identifier identifier;
}

[Serializable]
public sealed partial class XmlPortTableElementSymbolNode<c> : AbstractContainerSymbolNode<c>, IAbstractXmlPortSymbolNode<c> {
  internal ObjectReference table;
  internal Identifier id;
  internal FSharpList<IAbstractXmlPortSymbolNode<c>> children;
}

[Serializable]
public sealed partial class XmlPortTextAttributeSymbolNode<c> : AbstractContainerSymbolNode<c>, IAbstractXmlPortSymbolNode<c> {
  internal Identifier identifier;
}

[Serializable]
public sealed partial class XmlPortTextElementSymbolNode<c> : AbstractContainerSymbolNode<c>, IAbstractXmlPortSymbolNode<c> {
  internal FSharpList<IAbstractXmlPortSymbolNode<c>> subitems;
  internal Identifier identifier;
}

[Serializable]
public sealed partial class SystemFieldSymbolNode<c> : AbstractContainerSymbolNode<c> {
  internal SystemField sf;
}
