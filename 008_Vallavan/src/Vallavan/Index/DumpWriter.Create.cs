namespace Vallavan.Index;

using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

public sealed partial class DumpWriter
{
  /// <summary>
  /// Writes indented text to the stream writer; symbols are turned into their nodes through
  /// resolveSymbol, and triples sort by subject, kind and object in dump order.
  /// </summary>
  public DumpWriter(StreamWriter sourceWriter, FSharpFunc<int, ObjectSymbolIndexNode> resolveSymbol)
  {
    this.sourceWriter = sourceWriter;
    this.resolveSymbol = resolveSymbol;
    writer = new IndentedTextWriter(sourceWriter, "  ");
    qualifiableDependencyComparer = new TripleDumpComparer<QualifiableObjectReference, ObjectDependencyKind>
    {
      nodeComparer = QualifiableObjectReferenceDumpComparer.Instance,
      propertyComparer = new ObjectDependencyKindDumpComparer(),
    };
    graphNodeDependencyComparer = new TripleDumpComparer<ObjectGraphNode, ObjectDependencyKind>
    {
      nodeComparer = new ObjectGraphNodeDumpComparer { resolveSymbol = resolveSymbol },
      propertyComparer = new ObjectDependencyKindDumpComparer(),
    };
    moduleIdStringComparer = new TripleDumpComparer<Guid, string>
    {
      nodeComparer = System.Collections.Generic.Comparer<Guid>.Default,
      propertyComparer = StringComparer.Ordinal,
    };
  }

  /// <summary>Flushes and closes the indented writer and the stream writer under it.</summary>
  public void Dispose()
  {
    writer.Dispose();
    sourceWriter.Dispose();
  }
}
