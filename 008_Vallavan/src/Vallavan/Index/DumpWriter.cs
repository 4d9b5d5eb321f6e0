/*
 * Writes a plain-text dump of workspace symbol-index data, such as object references, modules,
 * dependency triples, directives and translation metadata, through one IndentedTextWriter. Each
 * Dump overload writes a line, mostly by calling the Format overload for the same type. Integer
 * symbols are first turned into index nodes by the resolveSymbol function. op and scope raise the
 * indent by one and return a disposable object for the nested block, so the dump's shape follows
 * the nesting of those calls.
 */
namespace Vallavan.Index;

using System;
using System.IO;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.CodeDom.Compiler;
using System.Globalization;
using Vallavan.Basis.Graph;
using Vallavan.Syntax;
using Vallavan.Syntax.Xliff;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Vallavan.Index.Symbol;
using App.NameResolution;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed partial class DumpWriter : IDisposable {

  internal StreamWriter sourceWriter;
  /// <summary>
  /// Maps an integer symbol to its index node; both Dump(int) and Format(int) depend on it, so it
  /// must be set before either runs.
  /// </summary>
  internal FSharpFunc<int, ObjectSymbolIndexNode> resolveSymbol;
  /// <summary>
  /// Every Dump line goes through this writer, and its Indent level is the only nesting state the
  /// dump keeps.
  /// </summary>
  internal IndentedTextWriter writer;
  internal TripleDumpComparer<QualifiableObjectReference, ObjectDependencyKind> qualifiableDependencyComparer;
  internal TripleDumpComparer<ObjectGraphNode, ObjectDependencyKind> graphNodeDependencyComparer;
  internal TripleDumpComparer<Guid, string> moduleIdStringComparer;


  public void Dump(WorkspaceSymbolIndexDumpInfo info) =>
    writer.WriteLine($"Path = {info.PathText}");

  internal void Dump(NamespaceName namespaceName) =>
    writer.WriteLine(namespaceName.AlString);

  internal void Dump(QualifiedObjectReference qoref) =>
    writer.WriteLine(Format(qoref));

  /// <summary>
  /// Resolves the symbol, then hands off to Dump(ObjectSymbolIndexNode), which writes the node's
  /// quoted qualifiable name.
  /// </summary>
  internal void Dump(int symbol) =>
    Dump(resolveSymbol.Invoke(symbol));

  internal void Dump(ObjectReference oref) =>
    writer.WriteLine(Format(oref));

  internal void Dump(ObjectGraphNode node) {
    // Any node that is not Symbolic is cast to Syntactic, so a third node case would throw
    // InvalidCastException here.
    if (node is ObjectGraphNode.Symbolic symbolic)
      Dump(symbolic.item);
    else
      Dump(((ObjectGraphNode.Syntactic)node).item);
  }

  internal void Dump(Module m) =>
    writer.WriteLine(Format(m));

  internal void Dump(ObjectSymbolIndexNode n) =>
    writer.WriteLine(Format(n));

  internal void Dump(Triple<QualifiableObjectReference, ObjectDependencyKind> triple) =>
    writer.WriteLine(Format(triple));

  internal void Dump(Triple<ObjectGraphNode, ObjectDependencyKind> triple) =>
    writer.WriteLine(Format(triple));

  internal void Dump(Triple<Guid, string> triple) =>
    writer.WriteLine(Format(triple));

  internal void Dump(FieldDependency fieldDependency) =>
    writer.WriteLine(fieldDependency.bar + " | " + fieldDependency.DependencyKind);

  internal void Dump(DotNetTypeSymbolNode<SymbolContext> dotNetType) {
    // Builds a single line out of three Write calls, e.g. "Module 5; Alias = X; Identifier = Y".
    // Only the final WriteLine ends the line.
    writer.Write($"Module {dotNetType.context.Value.QualifiedObjectRef.Module.ToString(null, CultureInfo.InvariantCulture)}; ");
    FSharpOption<Identifier> aliasOption = dotNetType.alias;
    // F# represents None as null, so the alias part is left out when no alias exists.
    if (aliasOption != null)
      writer.Write($"Alias = {aliasOption.Value.Name}; ");
    writer.WriteLine($"Identifier = {dotNetType.identifier.Name}");
  }

  internal void Dump(CompilerDirective directive) {
    // Offsets use the invariant culture so the text stays the same on every machine locale.
    writer.WriteLine(
      $"{nameof(directive.CompilationUnitPosition)} = [{directive.CompilationUnitPosition.StartOffset.ToString(null, CultureInfo.InvariantCulture)} .. {directive.CompilationUnitPosition.EndOffset.ToString(null, CultureInfo.InvariantCulture)}]"
    );
    writer.WriteLine(
      $"{nameof(directive.HasPreprocessorSymbol)} = {directive.HasPreprocessorSymbol.ToString()}"
    );
    writer.WriteLine(
      $"{nameof(directive.RelatesToConditionalCompilation)} = {directive.RelatesToConditionalCompilation.ToString()}"
    );
  }

  internal void Dump(SkippedCode skippedCode) {
    CompilationUnitPosition pos = skippedCode.Item;
    writer.WriteLine($"{nameof(pos.StartOffset)} = {pos.StartOffset.ToString(null, CultureInfo.InvariantCulture)}");
    writer.WriteLine($"{nameof(pos.EndOffset)} = {pos.EndOffset.ToString(null, CultureInfo.InvariantCulture)}");
  }

  internal void Dump(AlObjectInfo alObj) {
    // Writes the NameReference line, an IdReference line only when one exists, then the span from
    // the start position's StartIndex to the stop position's StopIndex, then the file name.
    // DumpAlObjectInfo writes the same four lines.
    writer.WriteLine($"{nameof(alObj.NameReference)} = {Format(alObj.NameReference)}");
    FSharpOption<ObjectReference> id = alObj.IdReference;
    if (id != null)
      writer.WriteLine($"{nameof(alObj.IdReference)} = {Format(id.Value)}");
    writer.WriteLine($"Position = [{alObj.StartPosition.StartIndex.ToString(null, CultureInfo.InvariantCulture)} .. {alObj.StopPosition.StopIndex.ToString(null, CultureInfo.InvariantCulture)}]");
    writer.WriteLine($"Path = {alObj.Filestamp.Path.Name}");
  }

  internal void Dump(Exception error) =>
    writer.WriteLine(error.ToString());


  internal void DumpAlObjectInfo(AlObjectInfo alObj) {
    writer.WriteLine($"{nameof(alObj.NameReference)} = {Format(alObj.NameReference)}");
    FSharpOption<ObjectReference> id = alObj.IdReference;
    if (id != null)
      writer.WriteLine($"{nameof(alObj.IdReference)} = {Format(id.Value)}");
    writer.WriteLine($"Position = [{alObj.StartPosition.StartIndex.ToString(null, CultureInfo.InvariantCulture)} .. {alObj.StopPosition.StopIndex.ToString(null, CultureInfo.InvariantCulture)}]");
    writer.WriteLine($"Path = {alObj.Filestamp.Path.Name}");
  }

  internal void DumpTranslationFileMetadata(TranslationFileMetadata meta) {
    writer.WriteLine("File = " + meta.File.Name);
    writer.WriteLine("ModuleId = " + meta.ModuleId.ToString(null, CultureInfo.InvariantCulture));
    FSharpResult<XliffDocument, Exception> documentMetadata = meta.DocumentMetadata;
    // A parsed XLIFF document yields its version, encoding and file count. A failed parse writes
    // only the exception message, not its stack trace.
    if (!documentMetadata.IsError) {
      XliffDocument document = documentMetadata.ResultValue;
      this.writer.WriteLine($"Document = Ok: Version={document.Version}, Encoding={document.Encoding}, Files={document.Files.Length.ToString(null, CultureInfo.InvariantCulture)}");
    } else {
      this.writer.WriteLine($"Document = Error: {documentMetadata.ErrorValue.Message}");
    }
  }

  /// <summary>
  /// ToLower with no culture argument uses the current culture, unlike the invariant formatting
  /// used elsewhere here.
  /// </summary>
  internal string Format(string s) =>
    s.ToLower() + " (lowercased)";

  internal string Format(int symbol) =>
    Format(resolveSymbol.Invoke(symbol));

  internal string Format(ObjectReference oref) =>
    $"{oref.Type} {Typex_Reference.GetIdOrName(oref.Reference)}";

  internal string Format(ObjectGraphNode node) {
    // Symbolic nodes go through the node-formatting overload. Syntactic ones are formatted inline
    // in the same way as Format(ObjectReference).
    if (node is ObjectGraphNode.Symbolic symbolic)
      return Format(symbolic.item);
    ObjectReference oref = ((ObjectGraphNode.Syntactic)node).item;
    return $"{oref.Type} {Typex_Reference.GetIdOrName(oref.Reference)}";
  }

  internal string Format(QualifiableObjectReference qoref) =>
    qoref.FormatQuoted;

  internal string Format(QualifiedObjectReference qoref) =>
    qoref.FormatQuoted;

  internal string Format(Guid moduleId) =>
    moduleId.ToString();

  internal string Format(Module moduleDef) =>
    moduleDef.Id.ToString();

  internal string Format(ObjectSymbolIndexNode node) =>
    node.QualifiableNameReference.FormatQuoted;

  internal string Format(Triple<QualifiableObjectReference, ObjectDependencyKind> triple) =>
    triple.Subject.FormatQuoted + " |== " + triple.Property.ToString() + " ==> " + triple.Object.FormatQuoted;

  internal string Format(Triple<ObjectGraphNode, ObjectDependencyKind> triple) =>
    Format(triple.Subject) + " |== " + triple.Property.ToString() + " ==> " + Format(triple.Object);

  /// <summary>
  /// A null format string gives the Guid's default hyphenated form. The string property goes in
  /// unchanged.
  /// </summary>
  internal string Format(Triple<Guid, string> triple) =>
    triple.Subject.ToString(null, CultureInfo.InvariantCulture) + " |== " + triple.Property + " ==> " + triple.Object.ToString(null, CultureInfo.InvariantCulture);

  internal string Format(FilePath filePath) =>
    filePath.Name;

  /// <summary>
  /// Cases are checked in order, and any source matching none of the flags is also reported as
  /// "Workspace".
  /// </summary>
  internal string FormatModuleSource(ModuleSource source) =>
    source switch {
      { IsWorkspace: true } => "Workspace",
      { IsPackageModule: true } => "PackageModule",
      { IsPackageCacheModule: true } => "PackageCacheModule",
      _ => "Workspace",
    };

  /// <summary>
  /// There is no fallback arm, so a ModuleRef that is neither Application nor ModuleId throws
  /// SwitchExpressionException.
  /// </summary>
  internal string FormatModuleRef(ModuleRef moduleRef) =>
    moduleRef switch {
      { IsApplication: true } => "Application",
      ModuleRef.ModuleId modId => "ModuleId " + modId.Item.ToString(null, CultureInfo.InvariantCulture),
    };

  /// <summary>
  /// delta may be negative. IndentedTextWriter clamps a negative Indent to zero.
  /// </summary>
  internal void indent(int delta) =>
    writer.Indent += delta;

  internal IDisposable scope() {
    // The indent goes up before the scope object is created, so lines written inside the block
    // come out one level deeper.
    indent(1);
    return new DumpComparerRegistry.DisposableIndentScope(this);
  }

  internal IDisposable op(string opName) {
    // The operation name is written at the current indent, and only the lines after it are nested.
    writer.WriteLine(opName);
    return scope();
  }
}
