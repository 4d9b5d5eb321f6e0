/*
 * Defines the symbol-side node model: SymbolKind classifies what a symbol stands for, and generic
 * interfaces and abstract classes stack capabilities on top of an optional context of type c. A
 * declaration adds an Identifier, a property container adds a property list, and a container adds
 * triggers on top of both, with each abstract class holding the fields for one layer. Concrete
 * nodes pick the deepest layer they need and add their own fields. The XmlPort and query element
 * interfaces expose optional typed views, so a caller can reach a specific node kind through an
 * option.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

/// <summary>
/// Values are explicit: object kinds take 1 to 20 and member and declaration kinds start at 100, so
/// a new entry in one group does not shift the other. Stored or serialized values keep the integer,
/// so existing numbers must not be reassigned.
/// </summary>
[Serializable]
public enum SymbolKind {
  /// <summary>
  /// Zero is also the enum's default, so an unset SymbolKind field reads as Any.
  /// </summary>
  Any = 0,

  Table = 1,
  TableExtension = 2,
  Page = 3,
  PageExtension = 4,
  Report = 5,
  ReportExtension = 6,
  Codeunit = 7,
  XmlPort = 8,
  Query = 9,
  ControlAddIn = 10,
  Enum = 11,
  EnumExtension = 12,
  PageCustomization = 13,
  Profile = 14,
  ProfileExtension = 15,
  DotNet = 16,
  Interface = 17,
  PermissionSet = 18,
  PermissionSetExtension = 19,
  Entitlement = 20,

  Procedure = 100,
  Event = 101,
  Trigger = 102,
  Field = 103,
  FieldModify = 104,
  FieldGroup = 105,
  Key = 106,
  Control = 107,
  ControlModify = 108,
  Action = 109,
  ActionModify = 110,
  View = 111,
  AnalysisView = 112,
  ReportDataItem = 113,
  ReportDataItemModify = 114,
  ReportColumn = 115,
  QueryDataItem = 116,
  QueryColumn = 117,
  QueryFilter = 118,
  XmlPortTableElement = 119,
  XmlPortTextElement = 120,
  XmlPortFieldElement = 121,
  XmlPortTextAttribute = 122,
  XmlPortFieldAttribute = 123,
  EnumValue = 124,
  DotNetType = 125,
  DotNetAssembly = 126,
  SystemField = 127,
  TriggerEvent = 128,

  /// <summary>Kinds of declarations that name resolution reports (see DeclarationReference.GetSymbolKind).</summary>
  Constant = 129,
  NativeConstant = 130,
  XmlPortAttribute = 131,
  ModifyField = 132,
  PageControl = 133,
  PageControlChange = 134,
  PageAction = 135,
  PageActionChange = 136,
  ModifyElement = 137,
  PageView = 138,
  PageViewChange = 139,
  AnalysisViewChange = 140,
  Variable = 141,
  Parameter = 142,
  Return = 143,
  RequestPage = 144,
  Error = 145,
  RootTypeContext = 146,
  TypeContext = 147,
  PageData = 148,
  InterfaceType = 149,
  ReportType = 150
}

public interface ISymbolNode<c> {
  FSharpOption<c> Context { get; }
}

public interface IDeclarationSymbolNode<c> : ISymbolNode<c> {
  Identifier Identifier { get; }
}

/// <summary>
/// This interface does not extend ISymbolNode, so a type can offer properties without carrying a
/// context.
/// </summary>
public interface IPropertyContainerSymbolNode<c> {
  FSharpList<PropertySymbolNode<c>> Properties { get; }
}

public interface IContainerSymbolNode<c> : IPropertyContainerSymbolNode<c>, ISymbolNode<c> {
  FSharpList<TriggerSymbolNode<c>> Triggers { get; }
}

public interface IPageControlSymbolNode<c> : IDeclarationSymbolNode<c>, IContainerSymbolNode<c> {
  FSharpOption<ObjectReference> TryGetContentObject { get; }
}

/// <summary>
/// Five optional accessors let code holding a mixed list of XmlPort nodes branch on which one is
/// Some instead of testing types; each implementing class decides which accessors return Some.
/// </summary>
public interface IAbstractXmlPortSymbolNode<c> {
  FSharpOption<XmlPortTableElementSymbolNode<c>> TableElement { get; }
  FSharpOption<XmlPortTextElementSymbolNode<c>> TextElement { get; }
  FSharpOption<XmlPortFieldElementSymbolNode<c>> FieldElement { get; }
  FSharpOption<XmlPortTextAttributeSymbolNode<c>> TextAttribute { get; }
  FSharpOption<XmlPortFieldAttributeSymbolNode<c>> FieldAttribute { get; }
  Identifier Identifier { get; }
}

public interface IAbstractQueryElementSymbolNode<c> {
  FSharpOption<QueryDataItemSymbolNode<c>> DataItem { get; }
  FSharpOption<QueryColumnSymbolNode<c>> Column { get; }
  FSharpOption<QueryFilterSymbolNode<c>> Filter { get; }
}

[Serializable]
public sealed partial class PropertySymbolNode<c> : AbstractDeclarationSymbolNode<c> {
  internal Property node;
}

[Serializable]
[AbstractClass]
[DebuggerDisplay("{Identifier}")]
public abstract partial class AbstractDeclarationSymbolNode<c> : IDeclarationSymbolNode<c>, ISymbolNode<c> {
  /// <summary>
  /// Backing field for Identifier, which the DebuggerDisplay attribute above shows in debugger
  /// views.
  /// </summary>
  internal Vallavan.Syntax.Identifier identifier;
  internal FSharpOption<c> context;
}

[Serializable]
[AbstractClass]
public abstract partial class AbstractPropertyContainerSymbolNode<c> : AbstractDeclarationSymbolNode<c>, IPropertyContainerSymbolNode<c> {
  internal FSharpList<PropertySymbolNode<c>> properties;
}

[Serializable]
[AbstractClass]
public abstract partial class AbstractContainerSymbolNode<c> : AbstractPropertyContainerSymbolNode<c>, IContainerSymbolNode<c> {
  /// <summary>
  /// Triggers are the layer this class adds; properties and the identifier come from the base
  /// classes.
  /// </summary>
  internal FSharpList<TriggerSymbolNode<c>> triggers;
}

[Serializable]
[AbstractClass]
public abstract partial class AbstractPageControlSymbolNode<c> : AbstractContainerSymbolNode<c>, IPageControlSymbolNode<c> {
  /// <summary>
  /// Left abstract so that each concrete page control supplies its own content object or None.
  /// </summary>
  public abstract FSharpOption<ObjectReference> TryGetContentObject { get; }
}

[Serializable]
public sealed partial class QueryFilterSymbolNode<c> : AbstractContainerSymbolNode<c>, IAbstractQueryElementSymbolNode<c> {
  /// <summary>
  /// A default ImmutableArray throws on most operations, so this field must be assigned before the
  /// positions are read.
  /// </summary>
  internal ImmutableArray<Position> pos;
  internal Identifier field;
}

[Serializable]
public sealed partial class PagePartControlSymbolNode<c> : AbstractPageControlSymbolNode<c> {
  internal ObjectReference poref;
}

[Serializable]
public sealed partial class PageViewSymbolNode<c> : AbstractPropertyContainerSymbolNode<c> {
  internal FSharpList<ModifyControlSymbolNode<c>> controlModifications;
}

[Serializable]
public sealed partial class ParameterSymbolNode<c> : AbstractDeclarationSymbolNode<c> {
  internal TypeDefinitionSymbolNode<c> typ;
  internal ParameterEvaluation eval;
}

[Serializable]
public sealed partial class EnumValueSymbolNode<c> : AbstractContainerSymbolNode<c> {
  internal int num;
}

[Serializable]
public sealed partial class KeySymbolNode<c> : AbstractContainerSymbolNode<c> {
  internal FSharpList<Identifier> fields;
  internal bool enabled;
}

[Serializable]
internal sealed partial class PipelineParserStub : IAsyncDisposable, ICompilationUnitParserAgent {

  /// <summary>
  /// The parser is an F# function that takes one tuple of source file, preprocessor symbols and
  /// compiler directives, so calling it means building that tuple and using Invoke.
  /// </summary>
  internal FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;

}

[Serializable]
public sealed partial class AnnotationSymbolNode<c> : ISymbolNode<c> {
  internal FSharpOption<c> context;
  internal Annotation annotation;
}
