/*
 * Semantic actions for an FSharp.Text.Parsing parser: each nested class is an FSharpFunc that the
 * parser calls with an IParseState once a grammar rule is reduced. Each action reads the rule's
 * right-hand-side values by 1-based position through GetInput, casts them to the expected syntax
 * types, builds a node (procedure, trigger, variable member, annotation list or header tuple) and
 * returns it boxed as object. Several actions record source positions with the same two-scan
 * pattern over their symbols. Lists are built by consing one item onto the list from the rest of
 * the rule, starting from an empty-list action. Every class exposes one shared static instance.
 */
namespace Vallavan.Syntax {
  using System;
  using System.Diagnostics;
  using System.Collections.Immutable;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;


public static partial class Parser {
  [global::System.Serializable]
  internal sealed partial class PlaceholderParseAction : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    /// <summary>
    /// Builds a procedure member from a nine-symbol rule, using an empty annotation list and a
    /// protected scope instead of values read from the rule, and wraps it in a one-element Member
    /// list. Inputs 4 and 6 are never read.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var str = (string) parseState.GetInput(1);
      var str1 = (string) parseState.GetInput(2);
      var name = (Identifier) parseState.GetInput(3);
      var paraDecl = (ParameterDeclaration) parseState.GetInput(5);
      var retType = (FSharpOption<ReturnType>)parseState.GetInput(7);
      var unit = (Microsoft.FSharp.Core.Unit) parseState.GetInput(8);
      // The body is optional here: None when the rule matched no variable section or statement
      // block, otherwise the optional variables, the statement and the body's own positions.
      var varAndStmts = (FSharpOption<global::System.Tuple<FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Syntax.Position>>>) parseState.GetInput(9);
      var result =  FSharpList<Annotation>.Empty;
      // The scope carries no positions of its own, since the rule has no scope symbol to take them
      // from.
      var props = ProcedureScope.NewProtected(ImmutableArray<Position>.Empty);
      // Capacity is exactly 2 because the two scans below add one position each, and
      // MoveToImmutable later requires Count to equal Capacity.
      var tempList = ImmutableArray.CreateBuilder<Position>(2)
     ;
      // Forward scan over symbols 1 to 8: it stops at the first symbol whose span is not empty,
      // which gives the start position of the whole construct.
      var ____0 = 1;
      var ____1 = false;
      while (____0 <= 8 && ____1 == false)
      {
        var ____index = ____0;
        // A symbol whose start and end character offsets (pos_cnum) are equal spans no input, such
        // as an empty optional part, and is skipped. For example, with symbol 1 empty and symbol 2
        // not, the forward scan records symbol 2.
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          // Setting the flag ends the loop after the first position is recorded, so at most one
          // entry comes from this scan.
          ____1 = true
         ;
        }
        ____0 = ____0 + 1;
      };
      var ____2 = 8;
      var ____3 = false;
      // Backward scan from symbol 8 down to 1 finds the last non-empty symbol, giving the end
      // position. If only one symbol is non-empty, both scans record that same symbol, so the
      // array still has two entries.
      while (____2 >= 1 && ____3 == false)
      {
        var ____index = ____2;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____3 = true
         ;
        }
        ____2 = ____2 - 1;
      }
      ;
      // MoveToImmutable hands over the builder's storage without copying and throws if fewer than
      // two positions were added, which happens only when every symbol has an empty span.
      var finestList = tempList.MoveToImmutable();
      // Tuple order is annotations, scope, name, parameters, optional return type, positions;
      // Procedure's constructor and ProcedureFromTupleRule take this same six-part shape.
      var mq =  new global:: System.Tuple<FSharpList<Annotation>,
                   ProcedureScope,
                   Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>(result,
                                                                                                    props,
                                                                                                    name, paraDecl
                                                                                                    , retType,
                      finestList);
      var procedure =  new global::ParserHelper.Procedure(mq, varAndStmts);
      // The result is a list with exactly one element, the Member wrapping the new procedure.
      return global::Microsoft.FSharp.Collections.FSharpList<global::ParserHelper.Member>.Cons(global::ParserHelper.Member.NewProcedure(procedure),  Microsoft.FSharp.Collections.FSharpList<global::ParserHelper.Member>.Empty);
    }
    /// <summary>
    /// The classes have no instance fields, so this one instance can be shared by every reduction
    /// of the rule.
    /// </summary>
    internal static readonly global::Vallavan.Syntax.Parser.PlaceholderParseAction ProtectedProcedureMemberRuleInstance = new global::Vallavan.Syntax.Parser.PlaceholderParseAction();
  }

  [global::System.Serializable]
  internal sealed class EmptySingleMemberListRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal EmptySingleMemberListRule() { }
    /// <summary>
    /// Base case for SingleMember lists: returns the empty list whatever the parse state holds, and
    /// SingleMemberConsRule then prepends items to it.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      return global::Microsoft.FSharp.Collections.FSharpList<global::ParserHelper.SingleMember>.Empty;
    }
    internal static readonly global::Vallavan.Syntax.Parser.EmptySingleMemberListRule EmptySingleMemberListRuleInstance = new global::Vallavan.Syntax.Parser.EmptySingleMemberListRule();
  }

  [global::System.Serializable]
  internal sealed class SingleMemberConsRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal SingleMemberConsRule() { }
    /// <summary>
    /// Prepends the member at input 1 to the list at input 2. Because the rule recurses on the
    /// right, source order is kept: members A then B yield Cons(A, Cons(B, Empty)).
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var exm = (global::ParserHelper.SingleMember) parseState.GetInput(1);
      var result = (FSharpList<global::ParserHelper.SingleMember>) parseState.GetInput(2);
      return global::Microsoft.FSharp.Collections.FSharpList<global::ParserHelper.SingleMember>.Cons(exm, result);
    }
    internal static readonly global::Vallavan.Syntax.Parser.SingleMemberConsRule SingleMemberConsRuleInstance = new global::Vallavan.Syntax.Parser.SingleMemberConsRule();
  }

  [global::System.Serializable]
  internal sealed class ProcedureSingleMemberRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal ProcedureSingleMemberRule() { }
    /// <summary>
    /// Builds a procedure SingleMember from a ten-symbol rule. Unlike PlaceholderParseAction, the
    /// annotations and scope come from inputs 1 and 2, and every input index is one higher.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var procAnns = (FSharpList<Annotation>) parseState.GetInput(1);
      var procMod = (ProcedureScope) parseState.GetInput(2);
      var procName = (string) parseState.GetInput(3);
      var name = (Identifier) parseState.GetInput(4);
      var paraDecl = (ParameterDeclaration) parseState.GetInput(6);
      var retType = (FSharpOption<ReturnType>)parseState.GetInput(8);
      var unit = (Microsoft.FSharp.Core.Unit) parseState.GetInput(9);
      // Input 10 is the optional body; None passes through unchanged into the Procedure.
      var varAndStmts = (FSharpOption<global::System.Tuple<FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Syntax.Position>>>) parseState.GetInput(10);
      var tempList = ImmutableArray.CreateBuilder<Position>(2)
     ;
      var ____0 = 1;
      var ____1 = false;
      // Same first-non-empty scan as above, now bounded by the ten symbols of this rule; the bound
      // must match the rule length or positions past its end would be queried.
      while (____0 <= 10 && ____1 == false)
      {
        var ____index = ____0;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____1 = true
         ;
        }
        ____0 = ____0 + 1;
      };
      var ____2 = 10;
      var ____3 = false;
      // The backward scan starts at symbol 10 so the end position comes from the last symbol that
      // spans input.
      while (____2 >= 1 && ____3 == false)
      {
        var ____index = ____2;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____3 = true
         ;
        }
        ____2 = ____2 - 1;
      }
      ;
      // Throws if no symbol among the ten spans any input, since the builder must hold exactly two
      // positions.
      var finestList = tempList.MoveToImmutable();
      var mq =  new global:: System.Tuple<FSharpList<Annotation>,
                   ProcedureScope,
                   Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>(procAnns,
                                                                                                    procMod,
                                                                                                    name, paraDecl
                                                                                                    , retType,
                      finestList);
      // Header tuple and body are combined into one Procedure node, which is wrapped as a
      // SingleMember, not a list.
      var procedure =  new global::ParserHelper.Procedure(mq, varAndStmts);
      return global::ParserHelper.SingleMember.NewProcedure(procedure);
    }
    internal static readonly global::Vallavan.Syntax.Parser.ProcedureSingleMemberRule ProcedureSingleMemberRuleInstance = new global::Vallavan.Syntax.Parser.ProcedureSingleMemberRule();
  }

  [global::System.Serializable]
  internal sealed class TriggerWithoutNameRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal TriggerWithoutNameRule() { }
    /// <summary>
    /// Builds a trigger whose table name is absent; trigger kind at input 2 is read as a string and
    /// the identifier at input 3 names the trigger.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var anns = (FSharpList<Annotation>) parseState.GetInput(1);
      var trgKind = (string) parseState.GetInput(2);
      var id = (Identifier) parseState.GetInput(3);
      var args = (ParameterDeclaration) parseState.GetInput(5);
      var retType = (FSharpOption<ReturnType>)parseState.GetInput(7);
      var unit = (Microsoft.FSharp.Core.Unit) parseState.GetInput(8);
      // Unlike procedures, the body here is a plain tuple rather than an option, so a trigger node
      // always carries variables, a statement and body positions.
      var varsAndStmts = (global::System.Tuple<FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Syntax.Position>>) parseState.GetInput(9);
      var tempList = ImmutableArray.CreateBuilder<Position>(2)
     ;
      var ____0 = 1;
      var ____1 = false;
      // Positions cover symbols 1 to 9 by the same forward and backward scans, yielding the first
      // and last non-empty symbols.
      while (____0 <= 9 && ____1 == false)
      {
        var ____index = ____0;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____1 = true
         ;
        }
        ____0 = ____0 + 1;
      };
      var ____2 = 9;
      var ____3 = false;
      while (____2 >= 1 && ____3 == false)
      {
        var ____index = ____2;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____3 = true
         ;
        }
        ____2 = ____2 - 1;
      }
      ;
      var finestList = tempList.MoveToImmutable();
      // None in the second slot marks the form written without a table name; TriggerWithNameRule
      // puts Some there.
      var tq =  new Trigger(anns, FSharpOption<Identifier>.None,
                id,
                args,
                retType, varsAndStmts, finestList);
      return global::ParserHelper.SingleMember.NewTrigger(tq);
    }
    internal static readonly global::Vallavan.Syntax.Parser.TriggerWithoutNameRule TriggerWithoutNameRuleInstance = new global::Vallavan.Syntax.Parser.TriggerWithoutNameRule();
  }

  [global::System.Serializable]
  internal sealed class TriggerWithNameRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal TriggerWithNameRule() { }
    /// <summary>
    /// Builds a trigger from an eleven-symbol rule that also names a table. The table identifier is
    /// input 3 and the trigger identifier input 5, so parameters, return type and body sit two
    /// positions later than in TriggerWithoutNameRule.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var trgAnn = (FSharpList<Annotation>) parseState.GetInput(1);
      var trgKind = (string) parseState.GetInput(2);
      var tblName = (Identifier) parseState.GetInput(3);
      var id = (Identifier) parseState.GetInput(5);
      var args = (ParameterDeclaration) parseState.GetInput(7);
      var retType = (FSharpOption<ReturnType>)parseState.GetInput(9);
      var unit = (Microsoft.FSharp.Core.Unit) parseState.GetInput(10);
      var varsAndStmts = (global::System.Tuple<FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Syntax.Position>>) parseState.GetInput(11);
      var tempList = ImmutableArray.CreateBuilder<Position>(2)
     ;
      var ____0 = 1;
      var ____1 = false;
      // The scan bound is 11, matching this rule's length.
      while (____0 <= 11 && ____1 == false)
      {
        var ____index = ____0;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____1 = true
         ;
        }
        ____0 = ____0 + 1;
      };
      // Backward scan from symbol 11; with the body as the last symbol spanning input, the end
      // position is the body's.
      var ____2 = 11;
      var ____3 = false;
      while (____2 >= 1 && ____3 == false)
      {
        var ____index = ____2;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____3 = true
         ;
        }
        ____2 = ____2 - 1;
      }
      ;
      var finestList = tempList.MoveToImmutable();
      // Some(tblName) records the table name; other arguments keep the same order as the nameless
      // form.
      var tq =  new Trigger(trgAnn,
                FSharpOption<Identifier>.Some(tblName),
                id,
                args,
                retType,
                varsAndStmts,
                finestList);
      return global::ParserHelper.SingleMember.NewTrigger(tq);
    }
    internal static readonly global::Vallavan.Syntax.Parser.TriggerWithNameRule TriggerWithNameRuleInstance = new global::Vallavan.Syntax.Parser.TriggerWithNameRule();
  }

  [global::System.Serializable]
  internal sealed class VariableSingleMemberRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal VariableSingleMemberRule() { }
    /// <summary>
    /// Builds a variable SingleMember from an annotation list, a list of declared identifiers and a
    /// type definition at input 4.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var anns = (FSharpList<Annotation>) parseState.GetInput(1);
      var ids = (FSharpList<Identifier>) parseState.GetInput(2);
      var typ = (TypeDefinition) parseState.GetInput(4);
      // Positions here come from three fixed symbols (1, 2 and 5, each given with its grammar
      // name) instead of the forward and backward scans.
      var finestList =  global::ParserHelper.TokenPositions.Of(1, "Annotations", 2, "DeclarationIdentifierCommaList", 5, "T_SEMICOLON"
                , parseState);
      // All identifiers in the list share the one type and annotation list passed to exj together
      // with the positions.
      return global::ParserHelper.SingleMember.NewVariable(global::ParserHelper.exj(ids, anns, typ, finestList));
    }
    internal static readonly global::Vallavan.Syntax.Parser.VariableSingleMemberRule VariableSingleMemberRuleInstance = new global::Vallavan.Syntax.Parser.VariableSingleMemberRule();
  }

  [global::System.Serializable]
  internal sealed class ProcedureFromTupleRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal ProcedureFromTupleRule() { }
    /// <summary>
    /// Second half of a two-step procedure rule: input 1 is the header tuple in the shape
    /// ProcedureTupleRule returns, input 3 the optional body.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var procParts = (global::System.Tuple<FSharpList<Annotation>,
                  ProcedureScope,
                  Identifier,
                  ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>) parseState.GetInput(1);
      var unit = (Microsoft.FSharp.Core.Unit) parseState.GetInput(2);
      var varsAndStmts = (FSharpOption<global::System.Tuple<FSharpOption<VariableDeclarations>, Statement, global::System.Collections.Immutable.ImmutableArray<Syntax.Position>>>) parseState.GetInput(3);
      // Returns the Procedure itself, not a SingleMember or Member wrapper, so the rule using this
      // result must expect a bare procedure.
      return new global::ParserHelper.Procedure(procParts, varsAndStmts);
    }
    internal static readonly global::Vallavan.Syntax.Parser.ProcedureFromTupleRule ProcedureFromTupleRuleInstance = new global::Vallavan.Syntax.Parser.ProcedureFromTupleRule();
  }
  [global::System.Serializable]
  internal sealed class NullValueRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal NullValueRule() { }
    /// <summary>
    /// Returns null whatever the parse state holds. F# represents the unit value as null, and the
    /// (Unit) casts in other actions accept a null input.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      object box;
      box = null;
      return box;
    }
    internal static readonly global::Vallavan.Syntax.Parser.NullValueRule NullValueRuleInstance = new global::Vallavan.Syntax.Parser.NullValueRule();
  }
  [global::System.Serializable]
  internal sealed class NullPlaceholderRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal NullPlaceholderRule() { }
    /// <summary>
    /// Same null result as NullValueRule, kept as a separate instance so each can be attached to a
    /// different grammar rule.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      object box;
      box = null;
      return box;
    }
    internal static readonly global::Vallavan.Syntax.Parser.NullPlaceholderRule NullPlaceholderRuleInstance = new global::Vallavan.Syntax.Parser.NullPlaceholderRule();
  }

  [global::System.Serializable]
  internal sealed class ProcedureTupleRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal ProcedureTupleRule() { }
    /// <summary>
    /// Builds only the procedure header, stopping before the body: eight symbols, with annotations,
    /// scope, name, parameters at input 6 and optional return type at input 8. The string at input
    /// 3 is read but not stored.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var procedureAnns = (FSharpList<Annotation>) parseState.GetInput(1);
      var procModifier = (ProcedureScope) parseState.GetInput(2);
      var procKind = (string) parseState.GetInput(3);
      var name = (Identifier) parseState.GetInput(4);
      var parameterDeclaration = (ParameterDeclaration) parseState.GetInput(6);
      var retType = (FSharpOption<ReturnType>)parseState.GetInput(8);
      var tempList = ImmutableArray.CreateBuilder<Position>(2)
     ;
      var ____0 = 1;
      var ____1 = false;
      // Positions span symbols 1 to 8 only, so they cover the header and never the body.
      while (____0 <= 8 && ____1 == false)
      {
        var ____index = ____0;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____1 = true
         ;
        }
        ____0 = ____0 + 1;
      };
      var ____2 = 8;
      var ____3 = false;
      while (____2 >= 1 && ____3 == false)
      {
        var ____index = ____2;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____3 = true
         ;
        }
        ____2 = ____2 - 1;
      }
      ;
      var finestList = tempList.MoveToImmutable();
      // The six-part tuple has the same order that ProcedureFromTupleRule and Procedure's
      // constructor expect.
      return new global:: System.Tuple<FSharpList<Annotation>, 
                   ProcedureScope,
                   Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>(procedureAnns,
                                                                                                    procModifier,
                                                                                                    name,
                                                                                                    parameterDeclaration,
                                                                                                    retType,
                                                                                                    finestList);
    }
    internal static readonly global::Vallavan.Syntax.Parser.ProcedureTupleRule ProcedureTupleRuleInstance = new global::Vallavan.Syntax.Parser.ProcedureTupleRule();
  }

  [global::System.Serializable]
  internal sealed class TupleUnwrapRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal TupleUnwrapRule() { }
    /// <summary>
    /// Passes input 1 through unchanged and drops input 2; the cast checks that input 1 is the
    /// four-part tuple ParameterTupleRule returns.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var procParts = (global::System.Tuple<FSharpList<Annotation>,
                  Identifier,
                  ParameterDeclaration, global::System.Collections.Immutable.ImmutableArray<Syntax.Position>>) parseState.GetInput(1);
      var unit = (Microsoft.FSharp.Core.Unit) parseState.GetInput(2);
      return procParts;
    }
    internal static readonly global::Vallavan.Syntax.Parser.TupleUnwrapRule TupleUnwrapRuleInstance = new global::Vallavan.Syntax.Parser.TupleUnwrapRule();
  }

  [global::System.Serializable]
  internal sealed class ParameterTupleRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal ParameterTupleRule() { }
    /// <summary>
    /// Builds a four-part header of annotations, a qualified identifier at input 3, parameters at
    /// input 5 and positions over six symbols; the string at input 2 is not kept.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var procAnns = (FSharpList<Annotation>) parseState.GetInput(1);
      var name = (string) parseState.GetInput(2);
      var qualifiedIdentifier = (Identifier) parseState.GetInput(3);
      var parameterDeclaration = (ParameterDeclaration) parseState.GetInput(5);
      var tempList = ImmutableArray.CreateBuilder<Position>(2)
     ;
      var ____0 = 1;
      var ____1 = false;
      // Scan bound 6 covers every symbol of this rule; for example, with all six spanning input,
      // positions are those of symbols 1 and 6.
      while (____0 <= 6 && ____1 == false)
      {
        var ____index = ____0;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____1 = true
         ;
        }
        ____0 = ____0 + 1;
      };
      var ____2 = 6;
      var ____3 = false;
      while (____2 >= 1 && ____3 == false)
      {
        var ____index = ____2;
        if (parseState.InputStartPosition(____index).pos_cnum == parseState.InputEndPosition(____index).pos_cnum)
          ;
        else
         
        {
          tempList.Add(global::ParserHelper.TokenPosition.Of(____index, "@", parseState))
         ;
          ____3 = true
         ;
        }
        ____2 = ____2 - 1;
      }
      ;
      var finestList = tempList.MoveToImmutable();
      // Tuple order is annotations, identifier, parameters, positions, matching TupleUnwrapRule's
      // cast.
      return new global:: System.Tuple<FSharpList<Annotation>, 
                   Identifier,
                   ParameterDeclaration, ImmutableArray<Position>>(procAnns, qualifiedIdentifier, parameterDeclaration,
                                                        finestList);
    }
    internal static readonly global::Vallavan.Syntax.Parser.ParameterTupleRule ParameterTupleRuleInstance = new global::Vallavan.Syntax.Parser.ParameterTupleRule();
  }

  [global::System.Serializable]
  internal sealed class EmptyAnnotationListRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal EmptyAnnotationListRule() { }
    /// <summary>
    /// Base case for annotation lists, used where a declaration carries no annotations.
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      return  FSharpList<Annotation>.Empty;
    }
    internal static readonly global::Vallavan.Syntax.Parser.EmptyAnnotationListRule EmptyAnnotationListRuleInstance = new global::Vallavan.Syntax.Parser.EmptyAnnotationListRule();
  }

  [global::System.Serializable]
  internal sealed class AnnotationConsRule : global::Microsoft.FSharp.Core.FSharpFunc<FSharp.Text.Parsing.IParseState, object> {
    [DebuggerNonUserCode]internal AnnotationConsRule() { }
    /// <summary>
    /// Prepends the annotation at input 1 to the rest at input 2, keeping source order: annotations
    /// A, B produce Cons(A, Cons(B, Empty)).
    /// </summary>
    public override object Invoke(FSharp.Text.Parsing.IParseState parseState) {
      var exm = (Annotation) parseState.GetInput(1);
      var result = (FSharpList<Annotation>) parseState.GetInput(2);
      return FSharpList<Annotation>.Cons(exm, result);
    }
    internal static readonly global::Vallavan.Syntax.Parser.AnnotationConsRule AnnotationConsRuleInstance = new global::Vallavan.Syntax.Parser.AnnotationConsRule();
  }
}

}
