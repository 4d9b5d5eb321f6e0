/*
 * Combines per-node fold results into one optional NodePath for declaration-like syntax nodes.
 * Each helper first asks coi for a path from the node's own identifier within ctx under localKey.
 * When that is none, it falls back to the Result of its child folds in a fixed order and returns
 * the first value that is Some. Some helpers return an FSharpFunc, so the choice is made only when
 * the fold applies that function; the rest compute at once. No state is shared between calls, so
 * each result depends only on the arguments and on coi.
 */
using Vallavan.Semantics;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
   /// <summary>
   /// The order of priority is the identifier, then the expression fold, then the property fold.
   /// For example, if coi gives none and eacc.Result is Some, that expression path is returned even
   /// when pacc.Result is also Some.
   /// </summary>
   public static FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> prism_cond(
      int              localKey,
      NodePath         ctx,
      Identifier       id,
      Folded<Expression, FSharpValueOption<NodePath>> eacc,
      Folded<Property, FSharpValueOption<NodePath>> pacc,
      Position         epos)
   {
      // FromConverter defers the lookup and fallback until the returned function is applied, and
      // they run again on each application rather than once when prism_cond is called.
      return FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>.FromConverter(p =>
      {
         var id_p = coi(localKey, id, ctx);

         var e_p = eacc.Result;

         var e_p2 = id_p.IsSome ? id_p : e_p;

         var pr_p = pacc.Result;

         return e_p2.IsSome ? e_p2 : pr_p;
      });
   }

   /// <summary>
   /// Only the identifier can supply a path here, with no child fold to fall back to, so a none
   /// from coi is returned as it is.
   /// </summary>
   public static FSharpValueOption<NodePath> ExprFold(int localKey,NodePath ctx,Identifier id,string str,FSharpOption<LabelAttributes> attrs, ImmutableArray<Position> p)
   {
      return coi(localKey, id, ctx);
   }

   public static FSharpValueOption<NodePath> ExprXlbls(int localKey,NodePath ctx,Identifier id,FSharpList<IdentifierEqualsString> idss, ImmutableArray<Position> p)
   {
      return coi(localKey, id, ctx);
   }


   /// <summary>
   /// The label identifier comes from idacc.Source, the folded node itself, not from idacc.Result.
   /// Only the columns fold contributes its Result as the fallback.
   /// </summary>
   public static FSharpValueOption<NodePath> RCTos(int localKey,
         NodePath ctx,
         Folded<Identifier, FSharpValueOption<NodePath>> idacc,
         Folded<ReportColumns, FSharpValueOption<NodePath>> rcacc)
   {
      var lbl_p = coi(localKey, idacc.Source, ctx);

      var clmn_p = rcacc.Result; ;

      return lbl_p.IsSome ? lbl_p : clmn_p;
   }

   /// <summary>
   /// Uses the same pattern as RCTos: the label path from idacc.Source wins, otherwise the
   /// data-items result is used.
   /// </summary>
   public static FSharpValueOption<NodePath> RDIJust(int localKey,
      NodePath ctx,
      Positioning pos,
      Folded<Identifier, FSharpValueOption<NodePath>> idacc,
      Folded<ReportDataItems, FSharpValueOption<NodePath>> rdiacc)
   {
      var lbl_p = coi(localKey, idacc.Source, ctx);

      var idi_p = rdiacc.Result; ;

      return lbl_p.IsSome ? lbl_p : idi_p;
   }

   /// <summary>
   /// Gives the identifier priority over properties, with the identifier again read from
   /// idacc.Source.
   /// </summary>
   public static FSharpValueOption<NodePath> PrprtTRef(int localKey,
      NodePath ctx,
      Folded<Identifier, FSharpValueOption<NodePath>> idacc,
      Folded<Property, FSharpValueOption<NodePath>> pacc)
   {
      var id_p = coi(localKey, idacc.Source, ctx);

      var pr_p = pacc.Result; ;

      return id_p.IsSome ? id_p : pr_p;
   }

   /// <summary>
   /// Uses the same deferred chain as prism_cond, but with a query-element fold in place of the
   /// expression fold: identifier, then query elements, then properties.
   /// </summary>
   public static FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> XmlPathFold(
         int localKey,
         NodePath ctx,
         Identifier id,
         ObjectReference tref,
         Folded<QueryElement, FSharpValueOption<NodePath>> qeacc,
         Folded<Property, FSharpValueOption<NodePath>> pracc)
   {
      return FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>.FromConverter(_ =>
      {
         var id_p = coi(localKey, id, ctx);

         var qe_p = qeacc.Result;

         var qe_p2 = id_p.IsSome ? id_p : qe_p;

         var pr_p = pracc.Result;

         return qe_p2.IsSome ? qe_p2 : pr_p;
      });
   }
   
   /// <summary>
   /// Resolves through three steps: the declared identifier, then the optional-field fold, then
   /// properties. If all three are none, the property result, itself none, is what comes back.
   /// </summary>
   public static FSharpValueOption<NodePath> VarDecl(int localKey, NodePath ctx, Identifier id,Folded<FSharpOption<Identifier>, FSharpValueOption<NodePath>> fieldacc,Folded<Property, FSharpValueOption<NodePath>> pracc, ImmutableArray<Position> _arg2)
   {
      var cmp = coi(localKey, id, ctx);

      var field_p = fieldacc.Result;

      var cmp_p = cmp.IsSome ? cmp : field_p;

      var pr_p = pracc.Result;

      return cmp_p.IsSome ? cmp_p : pr_p;
   }

   /// <summary>
   /// Follows the same chain as VarDecl, except that the field fold here is over a plain Identifier
   /// rather than an optional one.
   /// </summary>
   public static FSharpValueOption<NodePath> VarDecl2(int localKey, NodePath ctx, Identifier id, Folded<Identifier, FSharpValueOption<NodePath>> fieldacc, Folded<Property, FSharpValueOption<NodePath>> pracc, ImmutableArray<Position> _arg3)
   {
      var cmp = coi(localKey, id, ctx);

      var field_p = fieldacc.Result;

      var cmp_p = cmp.IsSome ? cmp : field_p;

      var pr_p = pracc.Result;

      return cmp_p.IsSome ? cmp_p : pr_p;
   }


   /// <summary>
   /// Tries the name first, then the XmlPortNode child fold, then the property fold.
   /// </summary>
   public static FSharpValueOption<NodePath> XftTRef(int localKey,
         NodePath         ctx,
         Identifier       name,
         ObjectReference  table,
         Folded<XmlPortNode, FSharpValueOption<NodePath>> nacc,
         Folded<Property, FSharpValueOption<NodePath>> pacc)
   {
      var name_p = coi(localKey, name, ctx);

      var n_p = nacc.Result ;

      var n_p2 = name_p.IsSome ? name_p : n_p;

      var pr_p = pacc.Result;

      return n_p2.IsSome ? n_p2 : pr_p;
   }

   /// <summary>
   /// Uses the same name, node, property order as XftTRef.
   /// </summary>
   public static FSharpValueOption<NodePath> XftCol(int localKey,
      NodePath ctx,
      Identifier name,
      Folded<XmlPortNode, FSharpValueOption<NodePath>> nacc,
      Folded<Property, FSharpValueOption<NodePath>> pacc)
   {
      var name_p = coi(localKey, name, ctx);

      var n_p = nacc.Result;

      var n_p2 = name_p.IsSome ? name_p : n_p;

      var pr_p = pacc.Result;

      return n_p2.IsSome ? n_p2 : pr_p;
   }

   /// <summary>
   /// Unlike the other closures, this one is a function of a single Position. It resolves through
   /// four steps: name, expression, XmlPortNode children, then properties.
   /// </summary>
   public static FSharpFunc<Position, FSharpValueOption<NodePath>> XfMk(
      int localKey,
      NodePath ctx,
      Identifier name,
      Folded<Expression, FSharpValueOption<NodePath>> eacc,
      Folded<XmlPortNode, FSharpValueOption<NodePath>> nacc,
      Folded<Property, FSharpValueOption<NodePath>> pacc)
   {
      return FSharpFunc<Position, FSharpValueOption<NodePath>>.FromConverter(epos =>
      {
         var name_p = coi(localKey, name, ctx);

         var e_p = eacc.Result;

         var e_p2 = name_p.IsSome ? name_p : e_p;

         var n_p = nacc.Result;

         var n_p2 = e_p2.IsSome ? e_p2 : n_p;

         var pr_p = pacc.Result;

         return n_p2.IsSome ? n_p2 : pr_p;
      });

   }
   /// <summary>
   /// The simplest chain: the name path if coi finds one, otherwise the property result.
   /// </summary>
   public static FSharpValueOption<NodePath> ViewDecl(int localKey, NodePath ctx, Identifier name, Folded<Property, FSharpValueOption<NodePath>> pacc)
   {
      var name_p = coi(localKey, name, ctx);

      var pr_p = pacc.Result;

      return name_p.IsSome ? name_p : pr_p;
   }

   /// <summary>
   /// Computes eagerly what prism_cond defers: name, then expression, then properties.
   /// </summary>
   public static FSharpValueOption<NodePath> ViewDecl2(
      int localKey, 
      NodePath ctx,Identifier name,
      Folded<Expression, FSharpValueOption<NodePath>> eacc, 
      Folded<Property, FSharpValueOption<NodePath>> pacc, 
      Position epos)
   {
      var name_p = coi(localKey, name, ctx);

      var e_p = eacc.Result;

      var e_p2 = name_p.IsSome ? name_p : e_p;

      var pr_p = pacc.Result;

      return e_p2.IsSome ? e_p2 : pr_p;
   }

   public static FSharpValueOption<NodePath> PrTyDcl(int localKey, NodePath ctx, int value, Identifier name, Folded<Property, FSharpValueOption<NodePath>> pacc, ImmutableArray<Position> p)
   {
      var id_p = coi(localKey, name, ctx);

      var pr_p = pacc.Result;

      return id_p.IsSome ? id_p : pr_p;
   }

   /// <summary>
   /// The type-declaration fold is tried before properties, and both rank below the identifier. For
   /// example, if coi gives none and tacc.Result is Some, tacc's path is returned even when
   /// pacc.Result is Some.
   /// </summary>
   public static FSharpValueOption<NodePath> TypeDcl(int localKey, NodePath ctx, Identifier name, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>> tacc, ImmutableArray<Position> p)
   {
      var id_p = coi(localKey, name, ctx);

      var t_p = tacc.Result;

      var pr_p = t_p.IsSome ? t_p : pacc.Result;

      return id_p.IsSome ? id_p : pr_p;
   }
}
