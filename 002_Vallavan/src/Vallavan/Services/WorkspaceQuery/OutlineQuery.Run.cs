/*
 * Builds and adjusts outline trees for AL objects in the workspace query service. The table and
 * page builders unpack the parsed object's syntax tuple, walk each part into outline nodes and
 * concatenate the resulting sections in a fixed order. addVirtualTriggerEvents may then append a
 * trigger-events section, gathered with the help of the symbol index's object graph.
 * FindAnchoredOutline replaces the first node whose name matches an anchor with a copy that also
 * carries a given list of trigger nodes. The annotation scanners test attribute lists by name, and
 * run starts the asynchronous state machine that produces the query result.
 */
namespace Vallavan.Services.WorkspaceQuery {
  using Vallavan;
  using Vallavan.Index.Symbol;
  using Vallavan.Syntax;
  using System;
  using System.Collections;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Collections.Immutable;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Threading.Tasks;
  using FSharp = Microsoft.FSharp.Core;

  public static partial class OutlineQuery {
    /// <summary>
    /// Chooses a trigger collector from the object type of baseSym: tables and table extensions use
    /// the database-trigger collector, and pages and page extensions use the page-trigger
    /// collector. Every other object type yields no trigger children, so trees comes back as the
    /// same list it was given.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, 1 })]
    internal static global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> addVirtualTriggerEvents(WorkspaceSymbolIndex symbols, int baseSym, global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> trees) {
      // The object graph is read once here and handed to whichever collector runs, so both
      // collectors work against the same graph instance.
      Vallavan.Index.ObjectDependencyGraph objectGraph = symbols.ObjectGraph;
      ObjectType objectType = symbols.Object(baseSym).ObjectType;
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> val;
      switch (objectType) {
        case ObjectType.Table:
        case ObjectType.TableExtension:
          val = CollectDatabaseTriggerOutlines(symbols, baseSym, trees, objectGraph, null);
          break;
        case ObjectType.Page:
        case ObjectType.PageExtension:
          val = CollectPageTriggerOutlines(symbols, baseSym, trees, objectGraph, null);
          break;
        default:
          val = global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
          break;
      }
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> triggerChildren = val;
      // An F# list is non-empty exactly when its tail is not null, so this test adds the section
      // only when the collector found at least one trigger; no empty TriggerEvents section is ever
      // produced.
      if (triggerChildren.TailOrNull != null) {
        global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> t = global::Microsoft.FSharp.Collections.ListModule.OfArray(new OutlineTree[1] {
          OutlineTree.NewSection(SectionKind.TriggerEvents, triggerChildren)
        });
        // The new section is appended after all existing top-level sections. For example, trees
        // [Fields; Keys] with two collected triggers becomes [Fields; Keys; TriggerEvents(2
        // children)].
        return global::Microsoft.FSharp.Core.Operators.op_Append(trees, t);
      }
      return trees;
    }

    /// <summary>
    /// Starts the asynchronous outline query and returns its task.
    /// </summary>
    public static Task<OutlineQueryResult> run(OutlineQueryOptions opts) {
      OutlineQueryStateMachine stateMachine = default(OutlineQueryStateMachine);
      // opts must be stored before Start, because Start runs the state machine synchronously up to
      // its first await that does not complete, and that first step reads opts.
      stateMachine.opts = opts;
      stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<OutlineQueryResult>.Create();
      stateMachine.Data.MethodBuilder.Start(ref stateMachine);
      // If no await suspends, the returned task is already completed when run returns.
      return stateMachine.Data.MethodBuilder.Task;
    }

    /// <summary>
    /// Flattens a case tree onto the work stack and counts each case body in acc. Any node that is
    /// neither a sequence nor a single case adds nothing.
    /// </summary>
    internal static void CollectCaseStatements(global::System.Collections.Generic.Stack<Statement> work, global::Microsoft.FSharp.Core.FSharpRef<int> acc, Case _arg1) {
      while (true) {
        Case fSharpValue = _arg1;
        // A single case pushes its statement and increments the shared counter. For example,
        // Sequence(A, Sequence(B, C)) pushes A, then B, then C and raises acc by 3, so C is popped
        // first.
        if (!(fSharpValue is Case.CaseSequence)) {
          if (fSharpValue is Case._Case _case) {
            Statement s = _case.Item.Item2;
            int val = acc.contents + 1;
            acc.contents = val;
            work.Push(s);
          }
          break;
        }
        // For a sequence, the left branch is handled by recursion and the right branch by the
        // loop, so a chain of right-nested sequences does not deepen the call stack.
        global::System.ValueTuple<Case, Case, global::System.Collections.Immutable.ImmutableArray<Position>> item = ((Case.CaseSequence)_arg1).Item;
        Case a = item.Item2;
        Case item2 = item.Item1;
        CollectCaseStatements(work, acc, item2);
        _arg1 = a;
      }
    }

    /// <summary>
    /// Returns true as soon as any annotation passes the event-publishing test. An empty list gives
    /// false.
    /// </summary>
    internal static bool HasMatchingAnnotation(global::Microsoft.FSharp.Collections.FSharpList<Annotation> list) {
      while (list.TailOrNull != null) {
        global::Microsoft.FSharp.Collections.FSharpList<Annotation> tailOrNull = list.TailOrNull;
        Annotation headOrDefault = list.HeadOrDefault;
        if (!Vallavan.Syntax.Extensions.PublishesEvent(headOrDefault)) {
          list = tailOrNull;
          continue;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Scans for an annotation whose identifier equals IntegrationEvent under ordinal
    /// case-insensitive comparison and stops at the first hit. An empty list gives false.
    /// </summary>
    internal static bool HasIntegrationEventAnnotation(global::Microsoft.FSharp.Collections.FSharpList<Annotation> list) {
      while (list.TailOrNull != null) {
        global::Microsoft.FSharp.Collections.FSharpList<Annotation> tailOrNull = list.TailOrNull;
        string name = list.HeadOrDefault.Identifier.Name;
        if (!string.Equals(name, "IntegrationEvent", StringComparison.OrdinalIgnoreCase)) {
          list = tailOrNull;
          continue;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Same scan as the integration-event check, but for the name EventSubscriber. Any
    /// capitalisation matches.
    /// </summary>
    internal static bool HasEventSubscriberAnnotation(global::Microsoft.FSharp.Collections.FSharpList<Annotation> list) {
      while (list.TailOrNull != null) {
        global::Microsoft.FSharp.Collections.FSharpList<Annotation> tailOrNull = list.TailOrNull;
        string name = list.HeadOrDefault.Identifier.Name;
        if (!string.Equals(name, "EventSubscriber", StringComparison.OrdinalIgnoreCase)) {
          list = tailOrNull;
          continue;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns the subscribed-event reference from the first EventSubscriber annotation that yields
    /// one. An EventSubscriber annotation whose reference cannot be read does not stop the scan, so
    /// a later one can still supply the result.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Extensions.EventSubscriberReference> FindEventSubscriberReference(global::Microsoft.FSharp.Collections.FSharpList<Annotation> list) {
      while (list.TailOrNull != null) {
        global::Microsoft.FSharp.Collections.FSharpList<Annotation> tailOrNull = list.TailOrNull;
        Annotation headOrDefault = list.HeadOrDefault;
        string name = headOrDefault.Identifier.Name;
        global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Extensions.EventSubscriberReference> val = (string.Equals(name, "EventSubscriber", StringComparison.OrdinalIgnoreCase) ? Vallavan.Syntax.Extensions.TrySubscribedEvent(headOrDefault) : global::Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Extensions.EventSubscriberReference>.None);
        // F# None is represented as null, so a non-null value here is a found reference.
        if (val != null) {
          return val;
        }
        list = tailOrNull;
      }
      // Returning null is the F# None result when no annotation supplies a reference, including
      // for an empty list.
      return null;
    }

    /// <summary>
    /// Reports whether any annotation is named IntegrationEvent under ordinal case-insensitive
    /// comparison. An empty list gives false.
    /// </summary>
    internal static bool HasIntegrationEventMarker(global::Microsoft.FSharp.Collections.FSharpList<Annotation> list) {
      while (list.TailOrNull != null) {
        global::Microsoft.FSharp.Collections.FSharpList<Annotation> tailOrNull = list.TailOrNull;
        string name = list.HeadOrDefault.Identifier.Name;
        if (!string.Equals(name, "IntegrationEvent", StringComparison.OrdinalIgnoreCase)) {
          list = tailOrNull;
          continue;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Walks the sibling list _arg1, keeping the nodes already passed in acc in reverse order. At
    /// the first node that either matches anchor by name or holds a matching descendant, it
    /// substitutes a rebuilt node carrying triggers. Only that first hit is changed. If nothing
    /// matches, the result is None.
    /// </summary>
    internal static Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>> FindAnchoredOutline(string anchor, global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> triggers, global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> acc, global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> _arg1) {
      while (_arg1.TailOrNull != null) {
        global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> tailOrNull = _arg1.TailOrNull;
        OutlineTree headOrDefault = _arg1.HeadOrDefault;
        global::Microsoft.FSharp.Core.FSharpOption<OutlineTree> fSharpOption;
        switch (headOrDefault) {
          case OutlineTree.Field field: {
            OutlineFieldInfo item = field.item;
            // All name tests use ordinal case-insensitive comparison, so an anchor of "No."
            // matches a field named "NO.".
            if (global::System.StringComparer.OrdinalIgnoreCase.Equals(item.fieldName, anchor)) {
              // A plain field has no child list of its own, so fieldNode builds the node that
              // holds the triggers.
              fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(fieldNode(item, triggers));
            } else {
              fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.None;
            }
            break;
          }
          case OutlineTree.FieldBlock fieldBlock: {
            OutlineFieldInfo item = fieldBlock._field;
            if (global::System.StringComparer.OrdinalIgnoreCase.Equals(item.fieldName, anchor)) {
              global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item3 = fieldBlock._children;
              fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(OutlineTree.NewFieldBlock(item, global::Microsoft.FSharp.Core.Operators.op_Append(item3, triggers)));
            } else {
              fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.None;
            }
            break;
          }
          // A matching control is turned into a control group named after it. The control itself
          // comes first, followed by the triggers, and the group keeps the control's kind text and
          // source index.
          case OutlineTree.Control control: {
            OutlineControlInfo item4 = control.item;
            if (global::System.StringComparer.OrdinalIgnoreCase.Equals(item4.controlName, anchor)) {
              fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(OutlineTree.NewControlGroup(item4.controlName, item4.controlKindText, global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Cons(OutlineTree.NewControl(item4), triggers), item4.sourceIndexOption));
            } else {
              fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.None;
            }
            break;
          }
          case OutlineTree.ControlGroup controlGroup: {
            string item5 = controlGroup._name;
            global::Microsoft.FSharp.Core.FSharpOption<int> item6 = controlGroup._source;
            string item7 = controlGroup._groupKind;
            // A group whose own name does not match is searched through its children, and the
            // factory rebuilds a group with the same name, kind and source around the changed
            // children.
            if (!global::System.StringComparer.OrdinalIgnoreCase.Equals(item5, anchor)) {
              fSharpOption = tryHostTriggersIn<OutlineTree>(anchor, triggers, controlGroup._children, new ControlGroupFactory(item6, item5, item7));
              break;
            }
            fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(OutlineTree.NewControlGroup(item5, item7, global::Microsoft.FSharp.Core.Operators.op_Append(controlGroup._children, triggers), item6));
            break;
          }
          case OutlineTree.Action action: {
            ActionShape item8 = action._shape;
            global::Microsoft.FSharp.Core.FSharpOption<int> item6 = action._source;
            string item2 = action._name;
            global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item12 = action._children;
            // Only a leaf action can host triggers directly. A non-leaf action whose name matches
            // is still searched through its children instead.
            if (item8.IsLeaf && global::System.StringComparer.OrdinalIgnoreCase.Equals(item2, anchor)) {
              fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(OutlineTree.NewAction(item2, ActionShape.Leaf, global::Microsoft.FSharp.Core.Operators.op_Append(item12, triggers), item6));
            } else {
              fSharpOption = tryHostTriggersIn<OutlineTree>(anchor, triggers, item12, new ActionFactory(item8, item6, item2));
            }
            break;
          }
          case OutlineTree.DataItem dataItem: {
            string item5 = dataItem._name;
            global::Microsoft.FSharp.Core.FSharpOption<string> item13 = dataItem._tableName;
            global::Microsoft.FSharp.Core.FSharpOption<int> item6 = dataItem._source;
            if (!global::System.StringComparer.OrdinalIgnoreCase.Equals(item5, anchor)) {
              fSharpOption = tryHostTriggersIn<OutlineTree>(anchor, triggers, dataItem._children, new DataItemFactory(item13, item6, item5));
              break;
            }
            fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(OutlineTree.NewDataItem(item5, item13, global::Microsoft.FSharp.Core.Operators.op_Append(dataItem._children, triggers), item6));
            break;
          }
          // Sections and change sections never match by themselves; the anchor is looked for only
          // among their children.
          case OutlineTree.Section section:
            fSharpOption = tryHostTriggersIn<OutlineTree>(anchor, triggers, section._children, new SectionFactory(section._kind));
            break;
          case OutlineTree.ChangeSection changeSection:
            fSharpOption = tryHostTriggersIn<OutlineTree>(anchor, triggers, changeSection._children, new ChangeSectionFactory(changeSection._verb, changeSection._source, changeSection._anchor));
            break;
          default:
            fSharpOption = global::Microsoft.FSharp.Core.FSharpOption<OutlineTree>.None;
            break;
        }
        Microsoft.FSharp.Core.FSharpOption<OutlineTree> fSharpOption2 = fSharpOption;
        if (fSharpOption2 != null) {
          OutlineTree value = fSharpOption2.Value;
          // Rebuilds the list in its original order: the reversed prefix, then the replacement,
          // then the untouched tail. For example, with [A; B; C] and B matching, acc is [A] and
          // the result is [A; B'; C].
          return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>>.Some(global::Microsoft.FSharp.Core.Operators.op_Append(global::Microsoft.FSharp.Collections.ListModule.Reverse(acc), global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Cons(value, tailOrNull)));
        }
        // A node with no match is kept unchanged and the walk moves on to the next sibling.
        acc = global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Cons(headOrDefault, acc);
        _arg1 = tailOrNull;
      }
      return null;
    }

    /// <summary>
    /// Turns a tree of page control areas into one Section per area, left branch before right, so
    /// the areas keep their source order.
    /// </summary>
    internal static global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> CollectPageControlSections(Microsoft.FSharp.Core.FSharpOption<int> src, PageControlArea a) {
      PageControlArea pageControlArea = a;
      if (!(pageControlArea is PageControlArea.PageControlAreaSequence)) {
        if (!(pageControlArea is PageControlArea._PageControlArea)) {
          return global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
        }
        PageControlArea._PageControlArea pageControlArea2 = (PageControlArea._PageControlArea)a;
        PageControl item = pageControlArea2.Item.Item2;
        Identifier item2 = pageControlArea2.Item.Item1;
        global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> fSharpList = walkPageControls(item, src);
        // An area whose controls walk to nothing contributes no section at all.
        if (fSharpList.TailOrNull == null) {
          return global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
        }
        // The section kind is named after the area's identifier, so each area becomes its own Area
        // section.
        global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item3 = global::Microsoft.FSharp.Collections.ListModule.OfArray(new OutlineTree[1] {
          OutlineTree.NewSection(SectionKind.NewArea(item2.Name), fSharpList)
        });
        return item3;
      }
      global::System.ValueTuple<PageControlArea, PageControlArea> item4 = ((PageControlArea.PageControlAreaSequence)pageControlArea).Item;
      PageControlArea pageControlArea3 = item4.Item2;
      PageControlArea item5 = item4.Item1;
      // Both branches recurse, so stack depth grows with the nesting depth of the sequence tree.
      return global::Microsoft.FSharp.Core.Operators.op_Append(CollectPageControlSections(src, item5), CollectPageControlSections(src, pageControlArea3));
    }

    /// <summary>
    /// Builds the table outline in a fixed order: fields, keys, triggers, field groups, the
    /// object-level part from globalVarsSection, procedures and events. The input mods are returned unchanged.
    /// This throws an invalid cast exception if obj is not a table.
    /// </summary>
    internal static global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>, ObjectMods> BuildTableObjectOutline(AlObject obj, Microsoft.FSharp.Core.FSharpOption<int> src, ObjectMods noMods, global::Microsoft.FSharp.Core.Unit unitVar) {
      // The object's third item holds properties, fields, keys, optional field groups and a code
      // tuple of variables, procedures, events and positions.
      AlObject.Table item = (AlObject.Table)obj;
      global::System.Tuple<Property, Fields, Keys, Microsoft.FSharp.Core.FSharpOption<FieldGroups>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item2 = item.Item3;
      Keys item3 = item2.Item3;
      Fields item4 = item2.Item2;
      Property item5 = item2.Item1;
      // The walkers receive the first key and the first field of their blocks, each starting with
      // an empty accumulator.
      Key item6 = item3.Item.Item1;
      Field item7 = item4.Item.Item1;
      Microsoft.FSharp.Core.FSharpOption<FieldGroups> item8 = item2.Item4;
      global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> item9 = item2.Item5;
      // splitCode divides the code part into procedure infos and event trees. These fill the
      // Procedures and Events sections placed at the end.
      global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<OutlineProcInfo>, global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>> tuple = splitCode(item9.Item1, item9.Item2, item9.Item3, item9.Item4, src);
      global::Microsoft.FSharp.Collections.FSharpList<OutlineProcInfo> item10 = tuple.Item1;
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item11 = tuple.Item2;
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item12;
      // With no field-groups block, an empty list is used so that nothing is added between the
      // triggers and the object-level part.
      if (item8 != null) {
        FieldGroups value = item8.Value;
        FieldGroup item13 = value.Item.Item1;
        item12 = sectionOrEmpty(SectionKind.FieldGroups, walkFieldGroups(item13, src));
      } else {
        item12 = global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
      }
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item14 = item12;
      // Field walk results are pairs of field info and child nodes, and FieldTreeMapper turns each
      // pair into one tree before the Fields section is made.
      return new global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>, ObjectMods>(global::Microsoft.FSharp.Core.Operators.op_Append(sectionOrEmpty(SectionKind.Fields, global::Microsoft.FSharp.Collections.ListModule.Map<global::System.Tuple<OutlineFieldInfo, global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>>, OutlineTree>(FieldTreeMapper.Instance, walkFields(item7, src, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<OutlineFieldInfo, global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>>>.Empty))), global::Microsoft.FSharp.Core.Operators.op_Append(sectionOfMapped<OutlineKeyInfo>(SectionKind.Keys, walkKeys(item6, src, global::Microsoft.FSharp.Collections.FSharpList<OutlineKeyInfo>.Empty), KeyNode.Instance), global::Microsoft.FSharp.Core.Operators.op_Append(sectionOrEmpty(SectionKind.Triggers, walkTriggers(item5, src)), global::Microsoft.FSharp.Core.Operators.op_Append(item14, global::Microsoft.FSharp.Core.Operators.op_Append(globalVarsSection(obj, null), global::Microsoft.FSharp.Core.Operators.op_Append(sectionOfMapped<OutlineProcInfo>(SectionKind.Procedures, item10, ProcedureLeaf.Instance), sectionOrEmpty(SectionKind.Events, item11))))))), noMods);
    }

    /// <summary>
    /// Builds the page outline in a fixed order: layout, actions, views, analysis views, triggers,
    /// the object-level part from globalVarsSection, procedures and events. Each optional block that is absent
    /// adds no section. This throws an invalid cast exception if obj is not a page.
    /// </summary>
    internal static global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>, ObjectMods> BuildPageObjectOutline(AlObject obj, Microsoft.FSharp.Core.FSharpOption<int> src, ObjectMods noMods, global::Microsoft.FSharp.Core.Unit unitVar) {
      // The page tuple holds properties, then optional layout, actions, views and analysis views,
      // and finally the same code tuple shape as tables; the local names below do not follow that
      // order.
      AlObject.Page item = (AlObject.Page)obj;
      global::System.Tuple<Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageViews>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.AnalysisViews>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> item2 = item.Item3;
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageViews> item3 = item2.Item4;
      Property item4 = item2.Item1;
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout> item5 = item2.Item2;
      global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> item6 = item2.Item6;
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.AnalysisViews> item7 = item2.Item5;
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions> item8 = item2.Item3;
      // Code is split into procedures and events here, just as for tables.
      global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<OutlineProcInfo>, global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>> tuple = splitCode(item6.Item1, item6.Item2, item6.Item3, item6.Item4, src);
      global::Microsoft.FSharp.Collections.FSharpList<OutlineProcInfo> item9 = tuple.Item1;
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item10 = tuple.Item2;
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item11;
      // Each optional block is walked only when present. Absent blocks contribute an empty list to
      // the concatenation below.
      if (item5 != null) {
        Vallavan.Syntax.PageLayout value = item5.Value;
        PageControlArea item12 = value.Item.Item1;
        item11 = sectionOrEmpty(SectionKind.Layout, walkPageControlArea(item12, src));
      } else {
        item11 = global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
      }
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item13 = item11;
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item14;
      if (item8 != null) {
        Vallavan.Syntax.PageActions value2 = item8.Value;
        PageActionArea item15 = value2.Item.Item1;
        item14 = sectionOrEmpty(SectionKind.Actions, walkPageActionAreas(item15, src));
      } else {
        item14 = global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
      }
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item16 = item14;
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item17;
      if (item3 != null) {
        Vallavan.Syntax.PageViews value3 = item3.Value;
        // Views are stored directly as a list of identifier, property, optional layout and
        // positions, unlike the other blocks, which are walked from their first element.
        global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<Identifier, Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, ImmutableArray<Position>>> item18 = value3.Item;
        item17 = sectionOrEmpty(SectionKind.Views, walkPageViews(item18, src));
      } else {
        item17 = global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
      }
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item19 = item17;
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item20;
      if (item7 != null) {
        Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.AnalysisViews> value4 = item7;
        Vallavan.Syntax.AnalysisViews value5 = value4.Value;
        global::Microsoft.FSharp.Collections.FSharpList<AnalysisView> item21 = value5.Item;
        item20 = sectionOrEmpty(SectionKind.AnalysisViews, walkAnalysisViews(item21, src));
      } else {
        item20 = global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
      }
      global::Microsoft.FSharp.Collections.FSharpList<OutlineTree> item22 = item20;
      // Page procedures are mapped with ProcedurePageMapper, whereas the table builder uses
      // ProcedureLeaf for the same section.
      return new global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<OutlineTree>, ObjectMods>(global::Microsoft.FSharp.Core.Operators.op_Append(item13, global::Microsoft.FSharp.Core.Operators.op_Append(item16, global::Microsoft.FSharp.Core.Operators.op_Append(item19, global::Microsoft.FSharp.Core.Operators.op_Append(item22, global::Microsoft.FSharp.Core.Operators.op_Append(sectionOrEmpty(SectionKind.Triggers, walkTriggers(item4, src)), global::Microsoft.FSharp.Core.Operators.op_Append(globalVarsSection(obj, null), global::Microsoft.FSharp.Core.Operators.op_Append(sectionOfMapped<OutlineProcInfo>(SectionKind.Procedures, item9, ProcedurePageMapper.Instance), sectionOrEmpty(SectionKind.Events, item10)))))))), noMods);
    }
  }
}
