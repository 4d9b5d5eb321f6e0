/*
 * Merges the already-folded results of a syntax node's children into one optional NodePath by
 * taking the first child result that holds a value, in a fixed order. Combiners that take separate
 * child folds check them left to right. Splat variants that take one folded tuple return its
 * result unchanged. Some variants return a function over positions, and the local-key variants
 * first try localPrismPathOf on the identifier.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
  /// <summary>
  /// The property result is preferred over the procedure result, and the procedure result over the
  /// event result. For example, with the property at ValueNone and the procedure at Some(x), x is
  /// returned even if the event also has a value.
  /// </summary>
  public static FSharpValueOption<NodePath> procEv(NodePath ctx,
      Folded<Property, FSharpValueOption<NodePath>> pacc,
      Folded<ProcedureDeclaration, FSharpValueOption<NodePath>> pdacc,
      Folded<EventDeclaration, FSharpValueOption<NodePath>> edacc)
  {
    var propResult = pacc.Result;
    var procResult = pdacc.Result;
    var found = propResult.IsSome ? propResult : procResult;
    var eventResult = edacc.Result;
    return found.IsSome ? found : eventResult;
  }

  /// <summary>
  /// The tuple fold has already merged the three children, so its result passes through, and ctx,
  /// name and p go unused.
  /// </summary>
  public static FSharpValueOption<NodePath> procEvSplat(NodePath ctx, string name,
      Folded<Tuple<Property, ProcedureDeclaration, EventDeclaration>, FSharpValueOption<NodePath>> bacc,
      ImmutableArray<Position> p)
  {
    return bacc.Result;
  }

  /// <summary>
  /// The property result comes first, and the enum value result is used only when it is ValueNone.
  /// </summary>
  public static FSharpValueOption<NodePath> enummz(NodePath ctx,
      Folded<Property, FSharpValueOption<NodePath>> pacc,
      Folded<EnumValue, FSharpValueOption<NodePath>> vacc)
  {
    var propResult = pacc.Result;
    var valueResult = vacc.Result;
    return propResult.IsSome ? propResult : valueResult;
  }

  /// <summary>
  /// A closure is returned instead of a value. It reads bacc.Result when called and ignores the
  /// positions, and id, name and interfaces are unused.
  /// </summary>
  public static Func<ImmutableArray<Position>, FSharpValueOption<NodePath>> dotNetMeta(
      NodePath ctx, int id, string name, FSharpList<ObjectReference> interfaces,
      Folded<Tuple<Property, EnumValue>, FSharpValueOption<NodePath>> bacc)
  {
    return p => bacc.Result;
  }

  /// <summary>
  /// Same shape as dotNetMeta, taking a single object reference in place of the interface list.
  /// </summary>
  public static Func<ImmutableArray<Position>, FSharpValueOption<NodePath>> dotNetMeta2Splat(
      NodePath ctx, int id, string name, ObjectReference oref,
      Folded<Tuple<Property, EnumValue>, FSharpValueOption<NodePath>> bacc)
  {
    return p => bacc.Result;
  }

  /// <summary>
  /// The folded property result passes through, and name and positions are ignored.
  /// </summary>
  public static FSharpValueOption<NodePath> propSplat2(NodePath ctx, string name,
      Folded<Property, FSharpValueOption<NodePath>> pracc,
      ImmutableArray<Position> p)
  {
    return pracc.Result;
  }

  public static FSharpValueOption<NodePath> propSplat3(NodePath ctx, string name,
      ObjectReference oref,
      Folded<Property, FSharpValueOption<NodePath>> pracc,
      ImmutableArray<Position> p)
  {
    return pracc.Result;
  }

  public static FSharpValueOption<NodePath> propSplat4(NodePath ctx, int id, string name,
      Folded<Property, FSharpValueOption<NodePath>> pracc,
      ImmutableArray<Position> p)
  {
    return pracc.Result;
  }

  /// <summary>
  /// The closure ignores the positions passed to it and returns the property result.
  /// </summary>
  public static Func<ImmutableArray<Position>, FSharpValueOption<NodePath>> propSplat5(
      NodePath ctx, int id, string name, ObjectReference oref,
      Folded<Property, FSharpValueOption<NodePath>> pracc)
  {
    return p => pracc.Result;
  }

  public static FSharpValueOption<NodePath> propSplat6(NodePath ctx, string name,
      Folded<Property, FSharpValueOption<NodePath>> pracc,
      ImmutableArray<Position> p)
  {
    return pracc.Result;
  }

  /// <summary>
  /// The property result comes first, and the assembly result is used only when it is ValueNone.
  /// </summary>
  public static FSharpValueOption<NodePath> dnamz(NodePath ctx,
      Folded<Property, FSharpValueOption<NodePath>> pacc,
      Folded<DotNetAssembly, FSharpValueOption<NodePath>> dnaacc)
  {
    var propResult = pacc.Result;
    var assemblyResult = dnaacc.Result;
    return propResult.IsSome ? propResult : assemblyResult;
  }

  public static FSharpValueOption<NodePath> dnamzSplat(NodePath ctx, string name,
      Folded<Tuple<Property, DotNetAssembly>, FSharpValueOption<NodePath>> bacc,
      ImmutableArray<Position> p)
  {
    return bacc.Result;
  }

  /// <summary>
  /// A two-stage curried function: the first stage takes the context, node, annotations, identifier
  /// and parameters, and the second stage takes the return type, the body tuple and the positions.
  /// The preference order is the local-key match on the identifier, then annotations, then
  /// parameters, then the body. retOpt is never read, so a path found only in the return type is
  /// not reported.
  /// </summary>
  public static Func<NodePath, Property, Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>>, Identifier,
      Folded<ParameterDeclaration, FSharpValueOption<NodePath>>,
      Func<Folded<FSharpOption<ReturnType>, FSharpValueOption<NodePath>>,
        Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, FSharpValueOption<NodePath>>,
        ImmutableArray<Position>, FSharpValueOption<NodePath>>>
    procedureDeclarationSplat(int localKey)
  {
    return (ctx, node, annosacc, id, paramacc) =>
      (retOpt, pbacc, p) =>
      {
        var localKeyR = localPrismPathOf(localKey, id, ctx);
        var annosResult = annosacc.Result;
        var annos = localKeyR.IsSome ? localKeyR : annosResult;
        var paramResult = paramacc.Result;
        var parms = annos.IsSome ? annos : paramResult;
        var bodyResult = pbacc.Result;
        // If all four are ValueNone, the body's ValueNone is returned.
        var db = parms.IsSome ? parms : bodyResult;
        return db;
      };
  }

  public static Func<NodePath, Property, Identifier, string, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    prop2Splat(int localKey)
  {
    // The result depends only on matching localKey against the identifier, and node, v and p are
    // unused.
    return (ctx, node, id, v, p) => localPrismPathOf(localKey, id, ctx);
  }

  public static Func<NodePath, Property, Identifier, string, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    prop3Splat(int localKey)
  {
    return (ctx, node, id, v, p) => localPrismPathOf(localKey, id, ctx);
  }
}
