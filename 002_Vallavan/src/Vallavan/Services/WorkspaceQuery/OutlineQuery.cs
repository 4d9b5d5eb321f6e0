/*
 * Builds outline details from parsed syntax: how references are shown, literal property values,
 * annotation text, body metrics and per-field or per-control property overrides. The small lookups
 * tryLabelText, tryLiteralBoolean and tryObsolete feed walkFieldMods and walkControlMods. Those
 * two walkers flatten sequence trees with explicit stacks and put (name, patches) pairs in front
 * of the caller's accumulator. Every patch is tagged with the same source index. bodyMetrics
 * builds on countDecisions, and that count is shared with CollectCaseStatements through a ref
 * cell.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class OutlineQuery
{
    /// <summary>
    /// Name references give the last identifier of the qualified name, so a qualified name ending
    /// in `My Table` yields `"My Table"` with quotes. The identifier list is indexed at Length - 1,
    /// so an empty list would throw.
    /// </summary>
    internal static string refName(Reference r)
    {
        switch (r)
        {
            case Reference qualified when qualified.IsNameReference:
                ImmutableArray<Identifier> identifiers = qualified.qname.Identifiers;
                string last = identifiers[identifiers.Length - 1].Name;

                // Only a space triggers quoting. Names without one come back bare.
                if (last.Contains(' '))
                {
                    return "\"" + last + "\"";
                }

                return last;
            default:
                // Every other reference is an id reference.
                return r.id.ToString(null, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Returns Some only for a boolean property or for an expression property that is literally
    /// true or false. A property that is missing, of another kind, or holds any other expression
    /// gives None.
    /// </summary>
    internal static FSharpOption<bool> tryLiteralBoolean(Property props, string name)
    {
        FSharpOption<Property> found = props.TryFind(name);

        // F# None shows up in C# as null, which is why these option checks compare with null.
        if (found == null)
        {
            return null;
        }

        switch (found.Value)
        {
            case Property.BooleanProperty boolean:
                return FSharpOption<bool>.Some(boolean.Item.Item2);
            case Property.ExpressionProperty expressionProperty:
                Expression expression = expressionProperty.Item.Item2;

                if (expression.IsFalseExpression)
                {
                    return FSharpOption<bool>.Some(false);
                }

                if (expression.IsTrueExpression)
                {
                    return FSharpOption<bool>.Some(true);
                }

                return null;
            default:
                return null;
        }
    }

    /// <summary>
    /// Accepts both label and string properties as text. Every other kind of property, or a missing
    /// one, gives None.
    /// </summary>
    internal static FSharpOption<string> tryLabelText(Property props, string name)
    {
        FSharpOption<Property> found = props.TryFind(name);

        if (found == null)
        {
            return null;
        }

        switch (found.Value)
        {
            case Property.LabelProperty label:
                return FSharpOption<string>.Some(label.Item.Item2);
            case Property.StringProperty text:
                return FSharpOption<string>.Some(text.Item.Item2);
            default:
                return null;
        }
    }

    /// <summary>
    /// A missing state and `ObsoleteState.No` are treated alike as not obsolete. Otherwise the
    /// state is paired with the optional ObsoleteReason string.
    /// </summary>
    internal static FSharpOption<ObsoleteInfo> tryObsolete(Property props)
    {
        FSharpValueOption<ObsoleteState> state = props.ObsoleteState;

        if (state.IsSome && !state.Item.Equals(ObsoleteState.No))
        {
            return FSharpOption<ObsoleteInfo>.Some(new ObsoleteInfo(state.Item, props.TryStringValue("ObsoleteReason")));
        }

        return null;
    }

    /// The AL convention for a [NonDebuggable][Debugger(DebuggingExecutionMode::Both)]
    /// style annotation line: `[Identifier(args)]`.
    internal static string formatAnnotation(Annotation a)
    {
        string args = a.Arguments.FormatArguments();

        // An empty argument string selects the bare bracket form without parentheses.
        if (args is "")
        {
            return "[" + a.Identifier.Name + "]";
        }

        return "[" + a.Identifier.Name + "(" + args + ")]";
    }

    /// Cyclomatic-complexity decision count (if/case/loop constructs); `and`/`or`
    /// and implicit nav guards are not modelled. Uses an explicit stack so deeply
    /// nested generated code cannot overflow.
    internal static int countDecisions(Statement stmt)
    {
        // The count sits in a ref cell so that CollectCaseStatements can add the decisions from
        // case arms while it pushes their bodies onto the same stack.
        FSharpRef<int> count = new FSharpRef<int>(0);
        Stack<Statement> stack = new Stack<Statement>();
        stack.Push(stmt);

        while (stack.Count > 0)
        {
            switch (stack.Pop())
            {
                case Statement.StmtSequence sequence:
                    // Item2 is pushed before Item1 so that Item1 is popped first. The visit order
                    // does not change the total.
                    stack.Push(sequence.Item.Item2);
                    stack.Push(sequence.Item.Item1);
                    break;
                case Statement.StmtBlock block:
                    stack.Push(block.Item.Item1);
                    break;
                // An if without else adds 1, and only its then-branch is walked.
                case Statement.StmtIfThen ifThen:
                    count.contents = count.contents + 1;
                    stack.Push(ifThen.Item.Item2);
                    break;
                // An if with else also adds exactly 1, not 2, and then both branches are walked.
                case Statement.StmtIfThenElse ifThenElse:
                    count.contents = count.contents + 1;
                    stack.Push(ifThenElse.Item.Item3);
                    stack.Push(ifThenElse.Item.Item2);
                    break;
                case Statement.StmtCase caseStatement:
                    // The case statement adds nothing itself. Its else body is walked, and any
                    // count comes from CollectCaseStatements.
                    if (caseStatement.Item.Item3 is CaseElse.Else elseBranch)
                    {
                        stack.Push(elseBranch.Item.Item1);
                    }

                    CollectCaseStatements(stack, count, caseStatement.Item.Item2);
                    break;
                case Statement.StmtWhile whileStatement:
                    count.contents = count.contents + 1;
                    stack.Push(whileStatement.Item.Item2);
                    break;
                case Statement.StmtRepeat repeatStatement:
                    count.contents = count.contents + 1;
                    stack.Push(repeatStatement.Item.Item1);
                    break;
                case Statement.StmtFor forStatement:
                    count.contents = count.contents + 1;
                    stack.Push(forStatement.Item.Item5);
                    break;
                case Statement.StmtForEach forEachStatement:
                    count.contents = count.contents + 1;
                    stack.Push(forEachStatement.Item.Item3);
                    break;
                // With and asserterror bodies are walked without adding to the count. Statement
                // kinds not matched here are dropped and their children are never visited.
                case Statement.StmtWith withStatement:
                    stack.Push(withStatement.Item.Item2);
                    break;
                case Statement.StmtAssertError assertError:
                    stack.Push(assertError.Item.Item1);
                    break;
            }
        }

        return count.contents;
    }

    /// (decisionCount, lines) — lines = span, 0 for <2 positions.
    internal static Tuple<int, int> bodyMetrics(FSharpOption<VariableDeclarations> header, Statement body, ImmutableArray<Position> positions)
    {
        // The base of 1 means a straight-line body scores 1. A body with one while that contains
        // one if scores 3.
        int decisions = 1 + countDecisions(body);

        int lines;

        if (positions.Length >= 2)
        {
            lines = Math.Max(0, positions[positions.Length - 1].Line - positions[0].Line + 1);
        }
        else
        {
            lines = 0;
        }

        return new Tuple<int, int>(decisions, lines);
    }

    internal static FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> walkFieldMods(Field root, FSharpOption<int> srcOpt, FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> acc)
    {
        // Sequence(A, B) pushes B and then A, so A is handled and put in front first, and B then
        // ends up ahead of it. The result lists later fields before earlier ones, followed by the
        // incoming accumulator.
        Stack<Field> stack = new Stack<Field>();
        stack.Push(root);
        FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> result = acc;

        while (stack.Count > 0)
        {
            switch (stack.Pop())
            {
                case Field.FieldSequence sequence:
                    stack.Push(sequence.Item.Item2);
                    stack.Push(sequence.Item.Item1);
                    break;
                case Field.FieldModification modification:
                    // With no source index, modifications are skipped entirely, and the
                    // accumulator comes back unchanged.
                    if (srcOpt == null)
                    {
                        break;
                    }

                    Property props = modification.Item.Item2;
                    Identifier fieldIdentifier = modification.Item.Item1;
                    int src = srcOpt.Value;
                    // The default ListCollector starts empty. Close returns the patches in the
                    // order they were added: Caption, Obsolete, Editable, OptionMembers,
                    // TableRelation, CalcFormula, FieldClass.
                    ListCollector<OutlinePropertyPatch> patches = default;

                    FSharpOption<string> caption = tryLabelText(props, "Caption");

                    if (caption != null)
                    {
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewCaption(caption.Value), src));
                    }

                    FSharpOption<ObsoleteInfo> obsolete = tryObsolete(props);

                    if (obsolete != null)
                    {
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewObsolete(obsolete.Value), src));
                    }

                    FSharpOption<bool> editable = tryLiteralBoolean(props, "Editable");

                    if (editable != null)
                    {
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewEditable(editable.Value), src));
                    }

                    FSharpOption<FSharpList<FSharpOption<Identifier>>> members = props.TryIdentifierList("OptionMembers");

                    if (members != null)
                    {
                        // Member slots without an identifier are dropped. If every slot is empty,
                        // no OptionMembers patch is added.
                        FSharpList<string> names =
                            ListModule.Choose(
                                FSharpFunc<FSharpOption<Identifier>, FSharpOption<string>>.FromConverter(member1 =>
                                    member1 == null ? null : FSharpOption<string>.Some(member1.Value.Name)),
                                members.Value);

                        if (!names.IsEmpty)
                        {
                            patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewOptionMembers(names), src));
                        }
                    }

                    FSharpList<TableRelation> tableRelations = props.TableRelations;

                    if (!tableRelations.IsEmpty)
                    {
                        // Table relations are stored as formatted text, not as syntax.
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewTableRelation(AlCode.formatTableRelations(tableRelations)), src));
                    }

                    FSharpOption<CalcFormula> formula = props.CalcFormula;

                    if (formula != null)
                    {
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewCalcFormula(formula.Value), src));
                    }

                    FSharpOption<string> fieldClassText = props.TryEnumValue("FieldClass");

                    if (fieldClassText != null)
                    {
                        // FieldClass text that does not parse is silently ignored rather than
                        // stored.
                        FSharpValueOption<FieldClass> kind = FieldClass.TryParse(fieldClassText.Value);

                        if (kind.IsSome)
                        {
                            patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewFieldClass(kind.Item), src));
                        }
                    }

                    FSharpList<OutlinePropertyPatch> props1 = patches.Close();

                    // A field whose properties produce no patches is not recorded at all. Every
                    // recorded entry therefore has at least one patch.
                    if (!props1.IsEmpty)
                    {
                        result = FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>.Cons(
                            new Tuple<string, FSharpList<OutlinePropertyPatch>>(fieldIdentifier.Name, props1), result);
                    }

                    break;
            }
        }

        return result;
    }

    /// Caption, Importance and visibility changes of each modified control.
    internal static FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> walkControlMods(ControlChange root, FSharpOption<int> srcOpt, FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> acc)
    {
        // Here Item1 is pushed before Item2, the reverse of walkFieldMods. Sequence(A, B) pops B
        // first, so A ends up in front, and control entries keep source order ahead of the
        // accumulator.
        Stack<ControlChange> stack = new Stack<ControlChange>();
        stack.Push(root);
        FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> result = acc;

        while (stack.Count > 0)
        {
            switch (stack.Pop())
            {
                case ControlChange.ControlChangeSequence sequence:
                    stack.Push(sequence.Item.Item1);
                    stack.Push(sequence.Item.Item2);
                    break;
                case ControlChange._ControlChange change:
                    // Only Modify changes yield patches. Every other concrete control change is
                    // passed over.
                    if (!(change.Item.Item1 is ConcreteControlChange.Modify modify))
                    {
                        break;
                    }

                    if (srcOpt == null)
                    {
                        break;
                    }

                    Property props = modify.Item.Item2;
                    Identifier controlIdentifier = modify.Item.Item1;
                    int src = srcOpt.Value;
                    // Patch order is Caption, Obsolete, Importance, Editable, Visible.
                    ListCollector<OutlinePropertyPatch> patches = default;

                    FSharpOption<string> caption = tryLabelText(props, "Caption");

                    if (caption != null)
                    {
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewCaption(caption.Value), src));
                    }

                    FSharpOption<ObsoleteInfo> obsolete = tryObsolete(props);

                    if (obsolete != null)
                    {
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewObsolete(obsolete.Value), src));
                    }

                    // Importance is kept as the raw enum text without any parsing, unlike
                    // FieldClass in walkFieldMods.
                    FSharpOption<string> importance = props.TryEnumValue("Importance");

                    if (importance != null)
                    {
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewImportance(importance.Value), src));
                    }

                    FSharpOption<bool> editable = tryLiteralBoolean(props, "Editable");

                    if (editable != null)
                    {
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewEditable(editable.Value), src));
                    }

                    FSharpOption<bool> visible = tryLiteralBoolean(props, "Visible");

                    if (visible != null)
                    {
                        patches.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewVisible(visible.Value), src));
                    }

                    FSharpList<OutlinePropertyPatch> props1 = patches.Close();

                    // As with fields, a control with no recognised overrides adds no entry to the
                    // result.
                    if (!props1.IsEmpty)
                    {
                        result = FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>.Cons(
                            new Tuple<string, FSharpList<OutlinePropertyPatch>>(controlIdentifier.Name, props1), result);
                    }

                    break;
            }
        }

        return result;
    }
}
