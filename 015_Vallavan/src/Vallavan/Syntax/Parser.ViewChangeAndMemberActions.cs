/*
 * Semantic actions for parser rules about view changes, analysis-view changes, identifier lists
 * and member lists. Each class handles one reduction: its Invoke reads the values of the rule's
 * right-hand-side symbols through IParseState.GetInput, which counts from 1, unboxes them to the
 * types the grammar produced, and returns a new syntax value boxed as object. Lists are built
 * across reductions: an empty-list action starts a list, and a cons action prepends one element to
 * the rest. No class has instance fields, and each exposes one shared Instance that any number of
 * reductions can reuse.
 */
namespace Vallavan.Syntax;
using System;
using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Quotations;
using FSharp.Text.Parsing;
public static partial class Parser
{
  internal sealed partial class ConcreteMoveBeforeAction : FSharpFunc<IParseState, object>
  {
    /// <summary>
    /// Reads the keyword from symbol 1, the reference identifier from symbol 3 and the list of
    /// names to move from symbol 5. It skips symbols 2 and 4.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      Identifier reference = Operators.Unbox<Identifier>(parseState.GetInput(3));
      FSharpList<Identifier> names = Operators.Unbox<FSharpList<Identifier>>(parseState.GetInput(5));
      // The keyword text becomes an Identifier carrying symbol 1's token position, so later stages
      // can point at the keyword itself. Positioning.Before needs a reference, so it is wrapped in
      // Some.
      return ConcreteViewChange.NewMove(Positioning.Before, FSharpOption<Identifier>.Some(reference), names, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    /// <summary>
    /// There is one shared instance per action because Invoke keeps nothing between calls.
    /// </summary>
    internal static readonly ConcreteMoveBeforeAction Instance = new ConcreteMoveBeforeAction();
  }
  [Serializable]
  internal sealed class ConcreteMoveFirstAction : FSharpFunc<IParseState, object>
  {
    /// <summary>
    /// The constructor is internal, so code outside the assembly cannot create new instances;
    /// callers use the static Instance.
    /// </summary>
    internal ConcreteMoveFirstAction()
    {
    }
    /// <summary>
    /// This rule is shorter than the Before and After forms: there is no reference, so the name
    /// list sits at symbol 3 instead of 5.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      FSharpList<Identifier> names = Operators.Unbox<FSharpList<Identifier>>(parseState.GetInput(3));
      // A null FSharpOption is how F# represents None. First needs no reference identifier.
      return ConcreteViewChange.NewMove(Positioning.First, (FSharpOption<Identifier>)null, names, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly ConcreteMoveFirstAction Instance = new ConcreteMoveFirstAction();
  }
  [Serializable]
  internal sealed class ConcreteMoveLastAction : FSharpFunc<IParseState, object>
  {
    internal ConcreteMoveLastAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      FSharpList<Identifier> names = Operators.Unbox<FSharpList<Identifier>>(parseState.GetInput(3));
      // This is the same as the First action except for Positioning.Last. Both leave the reference
      // as None.
      return ConcreteViewChange.NewMove(Positioning.Last, (FSharpOption<Identifier>)null, names, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly ConcreteMoveLastAction Instance = new ConcreteMoveLastAction();
  }
  [Serializable]
  internal sealed class NullResultAction : FSharpFunc<IParseState, object>
  {
    internal NullResultAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // Gives the reduced symbol a null value, for rules whose result carries no data.
      return null;
    }
    internal static readonly NullResultAction Instance = new NullResultAction();
  }
  [Serializable]
  internal sealed class SomePageExtensionAnalysisViewsAction : FSharpFunc<IParseState, object>
  {
    internal SomePageExtensionAnalysisViewsAction()
    {
    }
    /// <summary>
    /// Wraps the analysis-view change list from symbol 3 in a PageExtensionAnalysisViews and
    /// returns it as Some. The surrounding rule therefore yields an option, which is None when this
    /// production is not used.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      FSharpList<AnalysisViewChange> views = Operators.Unbox<FSharpList<AnalysisViewChange>>(parseState.GetInput(3));
      PageExtensionAnalysisViews pageExtensionAnalysisViews = PageExtensionAnalysisViews.NewPageExtensionAnalysisViews(views);
      return FSharpOption<PageExtensionAnalysisViews>.Some(pageExtensionAnalysisViews);
    }
    internal static readonly SomePageExtensionAnalysisViewsAction Instance = new SomePageExtensionAnalysisViewsAction();
  }
  [Serializable]
  internal sealed class EmptyAnalysisViewChangeListAction : FSharpFunc<IParseState, object>
  {
    internal EmptyAnalysisViewChangeListAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // This is the base case of the analysis-view change list. Together with
      // ConsAnalysisViewChangeAction it builds the list right to left. For changes a then b, the
      // empty list is reduced first, then b is prepended to give [b], then a to give [a; b], so
      // source order is kept.
      return ListModule.Empty<AnalysisViewChange>();
    }
    internal static readonly EmptyAnalysisViewChangeListAction Instance = new EmptyAnalysisViewChangeListAction();
  }
  [Serializable]
  internal sealed class ConsAnalysisViewChangeAction : FSharpFunc<IParseState, object>
  {
    internal ConsAnalysisViewChangeAction()
    {
    }
    /// <summary>
    /// Symbol 1 is one change and symbol 2 is the list already built from the changes after it.
    /// Cons puts the head in front without copying the tail.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      AnalysisViewChange h = Operators.Unbox<AnalysisViewChange>(parseState.GetInput(1));
      FSharpList<AnalysisViewChange> t = Operators.Unbox<FSharpList<AnalysisViewChange>>(parseState.GetInput(2));
      return FSharpList<AnalysisViewChange>.Cons(h, t);
    }
    internal static readonly ConsAnalysisViewChangeAction Instance = new ConsAnalysisViewChangeAction();
  }
  [Serializable]
  internal sealed class AnalysisViewAddAfterAction : FSharpFunc<IParseState, object>
  {
    internal AnalysisViewAddAfterAction()
    {
    }
    /// <summary>
    /// The reference identifier is at symbol 3 and the analysis views to add are at symbol 6.
    /// Symbols 2, 4 and 5 carry no value used here.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      Identifier reference = Operators.Unbox<Identifier>(parseState.GetInput(3));
      FSharpList<AnalysisView> data = Operators.Unbox<FSharpList<AnalysisView>>(parseState.GetInput(6));
      // After and Before take the reference as Some. First and Last pass None, so whatever reads
      // an Add change must check the positioning before using the reference.
      return AnalysisViewChange.NewAdd(Positioning.After, FSharpOption<Identifier>.Some(reference), data, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly AnalysisViewAddAfterAction Instance = new AnalysisViewAddAfterAction();
  }
  [Serializable]
  internal sealed class AnalysisViewAddBeforeAction : FSharpFunc<IParseState, object>
  {
    internal AnalysisViewAddBeforeAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      Identifier reference = Operators.Unbox<Identifier>(parseState.GetInput(3));
      FSharpList<AnalysisView> data = Operators.Unbox<FSharpList<AnalysisView>>(parseState.GetInput(6));
      return AnalysisViewChange.NewAdd(Positioning.Before, FSharpOption<Identifier>.Some(reference), data, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly AnalysisViewAddBeforeAction Instance = new AnalysisViewAddBeforeAction();
  }
  [Serializable]
  internal sealed class AnalysisViewAddLastAction : FSharpFunc<IParseState, object>
  {
    internal AnalysisViewAddLastAction()
    {
    }
    /// <summary>
    /// Without a reference, the data list moves up to symbol 3.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      FSharpList<AnalysisView> data = Operators.Unbox<FSharpList<AnalysisView>>(parseState.GetInput(3));
      return AnalysisViewChange.NewAdd(Positioning.Last, (FSharpOption<Identifier>)null, data, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly AnalysisViewAddLastAction Instance = new AnalysisViewAddLastAction();
  }
  [Serializable]
  internal sealed class AnalysisViewAddFirstAction : FSharpFunc<IParseState, object>
  {
    internal AnalysisViewAddFirstAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      FSharpList<AnalysisView> data = Operators.Unbox<FSharpList<AnalysisView>>(parseState.GetInput(3));
      return AnalysisViewChange.NewAdd(Positioning.First, (FSharpOption<Identifier>)null, data, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly AnalysisViewAddFirstAction Instance = new AnalysisViewAddFirstAction();
  }
  [Serializable]
  internal sealed class AnalysisViewModifyAction : FSharpFunc<IParseState, object>
  {
    internal AnalysisViewModifyAction()
    {
    }
    /// <summary>
    /// Builds a Modify change from the name at symbol 3 and the property at symbol 6. It also
    /// records token positions for the rule's first and last non-empty symbols, out of seven.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      Identifier name = Operators.Unbox<Identifier>(parseState.GetInput(3));
      Property property = Operators.Unbox<Property>(parseState.GetInput(6));
      Identifier name2 = name;
      Property property2 = property;
      // The capacity is exactly 2, one slot for the first non-empty symbol and one for the last.
      // MoveToImmutable requires the count to equal this capacity.
      ImmutableArray<Position>.Builder builder = ImmutableArray.CreateBuilder<Position>(2);
      int index = 1;
      bool foundFirst = false;
      // Scans symbols 1 to 7 forward and stops at the first one whose span is not empty. Only that
      // one position is added.
      while ((index <= 7) && !foundFirst)
      {
        int current = index;
        global::FSharp.Text.Lexing.Position position = parseState.InputStartPosition(current);
        int num = position.pos_cnum;
        global::FSharp.Text.Lexing.Position position2 = parseState.InputEndPosition(current);
        bool flag;
        // Equal start and end character offsets mean the symbol spans no text, as an empty
        // production does. Such a symbol is skipped so that it does not become the recorded
        // boundary.
        if (num == position2.pos_cnum)
        {
          flag = false;
        }
        else
        {
          builder.Add(ParserHelper.TokenPosition.Of(current, "", parseState));
          flag = true;
        }
        foundFirst = flag;
        index = current + 1;
      }
      int index2 = 7;
      bool foundLast = false;
      // Scans symbols 7 down to 1 and records the last non-empty symbol. For example, if only
      // symbols 1 and 7 span text, the array becomes [position of 1, position of 7]. If only one
      // symbol spans text, both loops find it and its position appears twice, which still fills
      // both slots.
      while ((index2 >= 1) && !foundLast)
      {
        int current2 = index2;
        global::FSharp.Text.Lexing.Position position3 = parseState.InputStartPosition(current2);
        int num2 = position3.pos_cnum;
        global::FSharp.Text.Lexing.Position position4 = parseState.InputEndPosition(current2);
        bool flag2;
        if (num2 == position4.pos_cnum)
        {
          flag2 = false;
        }
        else
        {
          builder.Add(ParserHelper.TokenPosition.Of(current2, "", parseState));
          flag2 = true;
        }
        foundLast = flag2;
        index2 = current2 - 1;
      }
      // MoveToImmutable hands over the builder's storage without copying. It only succeeds because
      // the two loops together added exactly two entries.
      ImmutableArray<Position> tokenPositions = builder.MoveToImmutable();
      return AnalysisViewChange.NewModify(name2, property2, tokenPositions);
    }
    internal static readonly AnalysisViewModifyAction Instance = new AnalysisViewModifyAction();
  }
  [Serializable]
  internal sealed class AnalysisViewMoveAfterAction : FSharpFunc<IParseState, object>
  {
    internal AnalysisViewMoveAfterAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      // The reference that the names move relative to is at symbol 3, and the moved names are at
      // symbol 5.
      Identifier other = Operators.Unbox<Identifier>(parseState.GetInput(3));
      FSharpList<Identifier> names = Operators.Unbox<FSharpList<Identifier>>(parseState.GetInput(5));
      // Unlike AnalysisViewModifyAction, a Move change stores the keyword as a positioned
      // Identifier instead of an array of boundary positions.
      return AnalysisViewChange.NewMove(Positioning.After, FSharpOption<Identifier>.Some(other), names, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly AnalysisViewMoveAfterAction Instance = new AnalysisViewMoveAfterAction();
  }
  [Serializable]
  internal sealed class AnalysisViewMoveBeforeAction : FSharpFunc<IParseState, object>
  {
    internal AnalysisViewMoveBeforeAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      Identifier other = Operators.Unbox<Identifier>(parseState.GetInput(3));
      FSharpList<Identifier> names = Operators.Unbox<FSharpList<Identifier>>(parseState.GetInput(5));
      return AnalysisViewChange.NewMove(Positioning.Before, FSharpOption<Identifier>.Some(other), names, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly AnalysisViewMoveBeforeAction Instance = new AnalysisViewMoveBeforeAction();
  }
  [Serializable]
  internal sealed class AnalysisViewMoveFirstAction : FSharpFunc<IParseState, object>
  {
    internal AnalysisViewMoveFirstAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      FSharpList<Identifier> names = Operators.Unbox<FSharpList<Identifier>>(parseState.GetInput(3));
      return AnalysisViewChange.NewMove(Positioning.First, (FSharpOption<Identifier>)null, names, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly AnalysisViewMoveFirstAction Instance = new AnalysisViewMoveFirstAction();
  }
  [Serializable]
  internal sealed class AnalysisViewMoveLastAction : FSharpFunc<IParseState, object>
  {
    internal AnalysisViewMoveLastAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      FSharpList<Identifier> names = Operators.Unbox<FSharpList<Identifier>>(parseState.GetInput(3));
      return AnalysisViewChange.NewMove(Positioning.Last, (FSharpOption<Identifier>)null, names, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
    }
    internal static readonly AnalysisViewMoveLastAction Instance = new AnalysisViewMoveLastAction();
  }
  [Serializable]
  internal sealed class MemberDeclarationsSplitAction : FSharpFunc<IParseState, object>
  {
    internal MemberDeclarationsSplitAction()
    {
    }
    /// <summary>
    /// Splits one mixed member list from symbol 1 into variable declarations, procedure
    /// declarations, event declarations and triggers, using the ParserHelper.Member helpers.
    /// </summary>
    public override object Invoke(IParseState parseState)
    {
      FSharpList<ParserHelper.Member> list = Operators.Unbox<FSharpList<ParserHelper.Member>>(parseState.GetInput(1));
      FSharpList<VariableDeclarations> item = ParserHelper.Member.VariableDeclarations(list);
      ProcedureDeclaration item2 = ParserHelper.Member.ProcedureDeclarations(list);
      EventDeclaration item3 = ParserHelper.Member.EventDeclarations(list);
      // The fourth tuple slot is always an empty position array here, so this result carries no
      // token positions for the declarations.
      ImmutableArray<Position> item4 = global::System.Collections.Immutable.ImmutableArray<Position>.Empty;
      // Whatever unboxes this result must expect exactly this nested shape: a four-tuple paired
      // with the trigger list. Unbox fails on any other tuple type.
      Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> item5 = Tuple.Create(item, item2, item3, item4);
      FSharpList<Trigger> item6 = ParserHelper.Member.Triggers(list);
      return Tuple.Create(item5, item6);
    }
    internal static readonly MemberDeclarationsSplitAction Instance = new MemberDeclarationsSplitAction();
  }
  [Serializable]
  internal sealed class EmptyMemberListAction : FSharpFunc<IParseState, object>
  {
    internal EmptyMemberListAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // This is the empty base case of the member list. AppendMemberListsAction then joins lists
      // produced by later reductions.
      return ListModule.Empty<ParserHelper.Member>();
    }
    internal static readonly EmptyMemberListAction Instance = new EmptyMemberListAction();
  }
  [Serializable]
  internal sealed class AppendMemberListsAction : FSharpFunc<IParseState, object>
  {
    internal AppendMemberListsAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      FSharpList<ParserHelper.Member> list = Operators.Unbox<FSharpList<ParserHelper.Member>>(parseState.GetInput(1));
      FSharpList<ParserHelper.Member> list2 = Operators.Unbox<FSharpList<ParserHelper.Member>>(parseState.GetInput(2));
      // Keeps source order by putting symbol 1's members before symbol 2's. Appending F# lists
      // copies the first list, so cost grows with the length of symbol 1's list.
      return Operators.op_Append<ParserHelper.Member>(list, list2);
    }
    internal static readonly AppendMemberListsAction Instance = new AppendMemberListsAction();
  }
  [Serializable]
  internal sealed class MemberListIdentityAction : FSharpFunc<IParseState, object>
  {
    internal MemberListIdentityAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // Passes the member list from symbol 1 through unchanged, for rules that only wrap another
      // member-list rule.
      return Operators.Unbox<FSharpList<ParserHelper.Member>>(parseState.GetInput(1));
    }
    internal static readonly MemberListIdentityAction Instance = new MemberListIdentityAction();
  }
  [Serializable]
  internal sealed class SingleProcedureMemberAction : FSharpFunc<IParseState, object>
  {
    internal SingleProcedureMemberAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      ParserHelper.Procedure item = Operators.Unbox<ParserHelper.Procedure>(parseState.GetInput(1));
      // Lifts one parsed procedure into a one-element member list, so it can be appended like any
      // other member group.
      return FSharpList<ParserHelper.Member>.Cons(ParserHelper.Member.NewProcedure(item), FSharpList<ParserHelper.Member>.Empty);
    }
    internal static readonly SingleProcedureMemberAction Instance = new SingleProcedureMemberAction();
  }
  [Serializable]
  internal sealed class SingleEventMemberAction : FSharpFunc<IParseState, object>
  {
    internal SingleEventMemberAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // An event arrives as a tuple of annotations, name, parameter declaration and token
      // positions. It is stored unchanged inside the Event member.
      Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>> item = Operators.Unbox<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>>(parseState.GetInput(1));
      return FSharpList<ParserHelper.Member>.Cons(ParserHelper.Member.NewEvent(item), FSharpList<ParserHelper.Member>.Empty);
    }
    internal static readonly SingleEventMemberAction Instance = new SingleEventMemberAction();
  }
  [Serializable]
  internal sealed class SingleTriggerMemberAction : FSharpFunc<IParseState, object>
  {
    internal SingleTriggerMemberAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // Lifts one trigger into a one-element member list. MemberDeclarationsSplitAction later
      // pulls it back out through ParserHelper.Member.Triggers.
      Trigger item = Operators.Unbox<Trigger>(parseState.GetInput(1));
      return FSharpList<ParserHelper.Member>.Cons(ParserHelper.Member.NewTrigger(item), FSharpList<ParserHelper.Member>.Empty);
    }
    internal static readonly SingleTriggerMemberAction Instance = new SingleTriggerMemberAction();
  }
  [Serializable]
  internal sealed class SingleIdentifierListAction : FSharpFunc<IParseState, object>
  {
    internal SingleIdentifierListAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // This is the base case of a non-empty identifier list, so an identifier list built by these
      // actions always has at least one element.
      Identifier item = Operators.Unbox<Identifier>(parseState.GetInput(1));
      return FSharpList<Identifier>.Cons(item, FSharpList<Identifier>.Empty);
    }
    internal static readonly SingleIdentifierListAction Instance = new SingleIdentifierListAction();
  }
  [Serializable]
  internal sealed class ConsIdentifierListAction : FSharpFunc<IParseState, object>
  {
    internal ConsIdentifierListAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      // Symbol 1 is the first identifier and symbol 3 is the rest of the list. Symbol 2 is
      // skipped. The list is right-recursive, so the identifiers keep their written order.
      Identifier h = Operators.Unbox<Identifier>(parseState.GetInput(1));
      FSharpList<Identifier> t = Operators.Unbox<FSharpList<Identifier>>(parseState.GetInput(3));
      return FSharpList<Identifier>.Cons(h, t);
    }
    internal static readonly ConsIdentifierListAction Instance = new ConsIdentifierListAction();
  }
  [Serializable]
  internal sealed class ToDefaultMemberListAction : FSharpFunc<IParseState, object>
  {
    internal ToDefaultMemberListAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string keyword = (string)parseState.GetInput(1);
      FSharpList<ParserHelper.SingleMember> list = Operators.Unbox<FSharpList<ParserHelper.SingleMember>>(parseState.GetInput(2));
      // With no access modifier written, null (None) is passed, so the members get no explicit
      // modifier.
      return ParserHelper.SingleMember.ToMemberList(list, null);
    }
    internal static readonly ToDefaultMemberListAction Instance = new ToDefaultMemberListAction();
  }
  [Serializable]
  internal sealed class ToProtectedMemberListAction : FSharpFunc<IParseState, object>
  {
    internal ToProtectedMemberListAction()
    {
    }
    public override object Invoke(IParseState parseState)
    {
      string accessModifier = (string)parseState.GetInput(1);
      string keyword = (string)parseState.GetInput(2);
      FSharpList<ParserHelper.SingleMember> list = Operators.Unbox<FSharpList<ParserHelper.SingleMember>>(parseState.GetInput(3));
      // Symbol 1 holds the modifier text, but the value passed is always Protected, whatever that
      // text is. Symbol 2 is the keyword and the member list is at symbol 3.
      return ParserHelper.SingleMember.ToMemberList(list, FSharpOption<VariableAccessModifier>.Some(VariableAccessModifier.Protected));
    }
    internal static readonly ToProtectedMemberListAction Instance = new ToProtectedMemberListAction();
  }
  internal sealed partial class PlaceholderParseAction : FSharpFunc<IParseState, object>
  {
    internal PlaceholderParseAction()
    {
    }
  }
}
