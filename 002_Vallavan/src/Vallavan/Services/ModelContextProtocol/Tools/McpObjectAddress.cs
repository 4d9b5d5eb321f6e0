/*
 * Turns an MCP object address into the integer key that the workspace symbol index uses for that
 * object. resolveSymbol branches on the address case. A PrismPath address goes to
 * ResolvePrismPathAddress, which parses the URI and looks up its single step. A Ref address first
 * passes McpObjectRef.validate, and then a qualified reference is built from its module id, kind
 * and name. Each failure ends as an Error pairing an McpError with an optional message.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Resolution of an MCP object address to its <see cref="WorkspaceSymbolIndex"/> key. A <c>Ref</c>
/// address is validated and then resolved by module, kind and name. A <c>PrismPath</c> address must be
/// a single object-level segment. Every fault comes back as a result that names the offender, and
/// nothing is raised.
/// </summary>
public static class McpObjectAddress {
  /// <summary>
  /// Resolves an address to its index key, or returns a not-found error that lists the offender.
  /// </summary>
  public static FSharpResult<int, Tuple<McpError, FSharpOption<string>>> resolveSymbol(
    Data.McpObjectAddress address, WorkspaceSymbolIndex symbols) {
    if (address is Data.McpObjectAddress.PrismPath) {
      return ResolvePrismPathAddress(symbols, address, null);
    }
    var r = ((Data.McpObjectAddress.Ref)address)._objectRef;
    var src = McpObjectRef.validate(r);
    // Tag 0 is the Ok case of an F# Result, so only a validated reference reaches the lookup.
    if (src.Tag == 0) {
      var rv = src.ResultValue;
      // The kind is converted through its byte value, so each McpObjectKind case must have the
      // same number as the matching ObjectType case. The name is interned and given an all-zero
      // position.
      var q = new QualifiedObjectReference(rv.alModuleId, Typex_ObjectReference.FromTypeAndReference(
        (ObjectType)(byte)rv.alObjectKind,
        Reference.NewNameReference(new QualifiedName(
          System.Collections.Immutable.ImmutableArray.Create(
            new Identifier(Typex_String.Intern(rv.alObjectName), new Position(0, 0, 0, 0)))))));
      var r0 = symbols.TryContextFreeObjectSymbol(q);
      // Only tag 1 counts as found. Any other lookup tag, including tag 2 (ambiguous in the
      // prism-path branch), becomes AlObjectNotFound with no message.
      return r0.Tag == 1
        ? FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewOk(r0.Item)
        : FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
            new Tuple<McpError, FSharpOption<string>>(McpError.AlObjectNotFound, null));
    }
    // The validation message, always a string, is wrapped in Some to fit the shared error shape.
    return FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
      new Tuple<McpError, FSharpOption<string>>(src.ErrorValue.Item1, FSharpOption<string>.Some(src.ErrorValue.Item2)));
  }

  /// <summary>
  /// Accepts only a one-step path and turns parse failures, validation failures and lookup outcomes
  /// into results instead of exceptions.
  /// </summary>
  internal static FSharpResult<int, Tuple<McpError, FSharpOption<string>>> ResolvePrismPathAddress(
    WorkspaceSymbolIndex symbols, Data.McpObjectAddress address, Unit unitVar) {
    var u = ((Data.McpObjectAddress.PrismPath)address)._prismPathUri;
    try {
      if (u is null) {
        return FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
          new Tuple<McpError, FSharpOption<string>>(
            McpError.MissingRequiredProperty,
            FSharpOption<string>.Some("'object.prismPathUri' is required.")));
      }
      // Parsing can throw; the catch below maps those exceptions to errors.
      var pp = PrismPathModule.parseUriString(u, true);
      var steps = pp.Steps;
      // This matches a list of exactly one step. A zero-step list has a null tail and falls
      // through to the multi-segment error at the end.
      if (steps.TailOrNull is { TailOrNull: null }) {
        // A null here means the single step is declaration-level, not an object.
        var objectRef = steps.HeadOrDefault.TryObjectReference;
        if (objectRef is null) {
          return FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
            new Tuple<McpError, FSharpOption<string>>(
              McpError.InvalidPath,
              FSharpOption<string>.Some("The prismPathUri must be an object-level path (e.g. prism:table/Sales%20Order), not a declaration-level path.")));
        }
        var r = symbols.TryContextFreeObjectSymbol(objectRef.Value);
        // Tag 1 is a unique match and tag 2 a name and kind found in several modules; anything
        // else is not found.
        return r.Tag switch {
          1 => FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewOk(r.Item),
          2 => FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
              new Tuple<McpError, FSharpOption<string>>(
                McpError.InvalidPath,
                FSharpOption<string>.Some("The prismPathUri is ambiguous — the same object name and kind exist in more than one module. Use the 'ref' address form with an explicit moduleId to disambiguate."))),
          _ => FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
              new Tuple<McpError, FSharpOption<string>>(McpError.AlObjectNotFound, null)),
        };
      }
      return FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
        new Tuple<McpError, FSharpOption<string>>(
          McpError.InvalidPath,
          FSharpOption<string>.Some("The prismPathUri must be an object-level path (one segment such as prism:table/Sales%20Order), not a multi-segment declaration-level path.")));
    } catch (System.Exception ex) {
      switch (ex) {
        case PrismPathParseException pe:
          return FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
            new Tuple<McpError, FSharpOption<string>>(McpError.InvalidPath, FSharpOption<string>.Some(pe.Message)));
        case PrismPathValidationException ve:
          // Every validation error is rendered with ToString and joined with ", " into one
          // message.
          var m = string.Join(", ", Microsoft.FSharp.Collections.SeqModule.Map(
            PrismPathErrorFormatter.Instance, ve.Errors));
          return FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
            new Tuple<McpError, FSharpOption<string>>(McpError.InvalidPath, FSharpOption<string>.Some(m)));
        // Any other exception becomes UnknownError carrying its message.
        default:
          return FSharpResult<int, Tuple<McpError, FSharpOption<string>>>.NewError(
            new Tuple<McpError, FSharpOption<string>>(McpError.UnknownError, FSharpOption<string>.Some(ex.Message)));
      }
    }
  }

  /// <summary>
  /// Wraps ToString as an F# function so SeqModule.Map can take it. The single shared instance is
  /// reused for every call.
  /// </summary>
  internal sealed class PrismPathErrorFormatter : FSharpFunc<PrismPathValidationError, string> {
    internal static readonly PrismPathErrorFormatter Instance = new();
    public override string Invoke(PrismPathValidationError error) => error.ToString();
  }
}
