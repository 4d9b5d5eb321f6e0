/*
 * Immutable value for one span of source text: its line and column, its start index and length,
 * its kind, and an optional reference to a declaration. Being a record struct, its equality
 * compares all six fields.
 */
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
namespace Vallavan.Services.WorkspaceQuery;
public readonly record struct CodeSpan {
  internal readonly int line;
  internal readonly int column;
  internal readonly int startIndex;
  internal readonly int length;
  internal readonly CodeKind kind;
  /// <summary>
  /// ValueNone when the span is linked to no declaration.
  /// </summary>
  internal readonly FSharpValueOption<DeclarationReference> reference;

  public CodeSpan(
    int line,
    int column,
    int startIndex,
    int length,
    CodeKind kind,
    FSharpValueOption<DeclarationReference> reference) {
    this.line = line;
    this.column = column;
    this.startIndex = startIndex;
    this.length = length;
    this.kind = kind;
    this.reference = reference;
  }

  public int Line => line;
  public int Column => column;
  public int StartIndex => startIndex;
  public int Length => length;
  public CodeKind Kind => kind;
  public FSharpValueOption<DeclarationReference> Reference => reference;
}
