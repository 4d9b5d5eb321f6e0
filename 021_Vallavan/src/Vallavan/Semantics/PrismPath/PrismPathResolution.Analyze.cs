/*
 * Runs one fold over a parsed program, starting from an empty node path and a shared contextual
 * parser state, with a callback for each kind of node. Most callbacks yield null, and the rest
 * return their child accumulator's result unchanged.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

public static class PrismPathResolution
{
  /// <summary>
  /// Built once from the base section and reused as the starting state for every call to Analyze,
  /// so each analysis begins in the same context.
  /// </summary>
  public static ParserState ContextualState { get; } = NodePath.contextualState(new ParserState(Section.Base));

  /// <summary>
  /// Callers get either the folded program or the validation exceptions collected during the fold.
  /// Callbacks such as typeDef, tSetType and et return their inner accumulator's Result. procedureD
  /// reads its header result but returns null whether or not pbacc is null.
  /// </summary>
  public static Result<Folded<Program, Unit>, IEnumerable<ValidationException>> Analyze(Program program) =>
    Programs.fold(program, new NodePath(), ContextualState, Logics.Propagation.Analysis(
      varDs: (ctx, vacc, sacc, p) => null,
      typeDef: (ctx, idOpt, tdacc) => tdacc.Result,
      procedures: (ctx, annoacc, ps, id, pdacc, rtoacc, p) => null,
      externalProcedures: ctx => null,
      procedureDs: (ctx, pd1acc, pd2acc) => null,
      procedureD: (ctx, node, phacc, pbacc, p) => { var h = phacc.Result; if (pbacc == null) { } else { return null; } return null; },
      processD: (ctx, annosacc, id, pdacc, p) => null,
      externalProcess: ctx => null,
      eventD: (ctx, ed1acc, ed2acc) => null,
      ehD: (ctx, ehacc) => ehacc.Result,
      Block: (ctx, vdsacc, pdacc, edacc, p) => null,
      tLiteralType: (ctx, td, qnacc, p) => qnacc.Result,
      tOptionType: (ctx, td, valuesacc, p) => valuesacc.Result,
      tOption: (ctx, ov) => null,
      tOptionList: (ctx, idacc, idsacc) => null,
      tSetType: (ctx, td, dimensions, tdacc, p) => tdacc.Result,
      tMapType: (ctx, td, keyacc, valueacc, p) => null,
      tKeyType: (ctx, td, eacc, p) => eacc.Result,
      tKeyEnum: (ctx, td) => null,
      et: (ctx, id, eAcc, p) => eAcc.Result,
      annos: (ctx, aacc, asacc) => null,
      anno: ctx => null,
      permissionD: (ctx, p1acc, p2acc, p) => null,
      permissionType: (ctx, node, pi, p) => null,
      permissionsInfo: ctx => null,
      properties: (ctx, p1acc, p2acc, p) => null
    ));
}
