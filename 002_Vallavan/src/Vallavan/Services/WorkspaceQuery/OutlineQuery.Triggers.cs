/*
 * Supplies the function objects that OutlineQuery uses to put trigger-event nodes into an outline
 * tree. Name collectors walk an outline tree and gather field or action names. Section collectors
 * take such a collector as a parameter and apply it only to sections of one kind. Lookup classes
 * take a single name, ask the workspace symbol index for that name's trigger events on the base
 * symbol, keep those of the matching subscription kinds and turn each into a trigger node. A null
 * return stands for F# None throughout.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using System;
using System.Diagnostics;
using static Vallavan.Basis.Cs.Prelude;
namespace Vallavan.Services.WorkspaceQuery;

public static partial class OutlineQuery
{
    /// <summary>
    /// Turns a page trigger event into a trigger node, but only when the dependency graph shows
    /// subscribers of the matching dependency kind on the base symbol.
    /// </summary>
    [Serializable]
    internal sealed class PageTriggerFilter2 : FSharpFunc<PageTriggerEvent, FSharpOption<OutlineTree>>
    {
        public int baseSym;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectDependencyGraph graph;

        [DebuggerNonUserCode]
        internal PageTriggerFilter2(int baseSym, ObjectDependencyGraph graph)
        {
            this.baseSym = baseSym;
            this.graph = graph;
        }

        public override FSharpOption<OutlineTree> Invoke(PageTriggerEvent ev)
        {
            // The event is wrapped in a value option because the conversion helper takes an
            // optional event.
            ObjectDependencyKind dk = ObjectDependencyUtils.pageTriggerEventOptionToObjectDependencyType(FSharpValueOption<PageTriggerEvent>.NewValueSome(ev));
            if (OutlineQuery.hasSubscribers(baseSym, graph, dk))
            {
                // The second argument, which the field and action mappers fill with a name, is
                // None here, so this node carries no field or action name.
                return Some(OutlineTree.NewTriggerEvent(new OutlineTriggerEventInfo(OutlineTriggerEventKind.NewPageTrigger(ev), null, null)));
            }
            return null;
        }
    }

    [Serializable]
    internal sealed class FieldNameCollector : FSharpFunc<OutlineTree, FSharpList<string>>
    {
        [DebuggerNonUserCode]
        internal FieldNameCollector()
        {
        }

        /// <summary>
        /// Walks the tree depth first and returns names in the order the children appear.
        /// </summary>
        public override FSharpList<string> Invoke(OutlineTree t)
        {
            switch (t)
            {
                case OutlineTree.Control control:
                    OutlineControlInfo controlInfo = control.item;
                    // string.Equals is ordinal and case-sensitive, so only the exact kind text
                    // "Field" counts. A matching control yields a one-element list, and the
                    // collector does not look below a Control node.
                    if (!string.Equals(controlInfo.controlKindText, "Field"))
                    {
                        return Empty<string>();
                    }
                    return FSharpList<string>.Cons(controlInfo.controlName, Empty<string>());

                case OutlineTree.ControlGroup controlGroup:
                    // Passing this makes Collect recurse with the same collector and concatenate
                    // the children's lists in order.
                    return ListModule.Collect<OutlineTree, string>(this, controlGroup._children);

                case OutlineTree.Section section:
                    return ListModule.Collect<OutlineTree, string>(this, section._children);

                case OutlineTree.ChangeSection changeSection:
                    return ListModule.Collect<OutlineTree, string>(this, changeSection._children);

                // Nodes of any other kind, including Action nodes, contribute nothing.
                default:
                    return Empty<string>();
            }
        }

        /// <summary>
        /// The collector holds no state, so one shared object serves all calls.
        /// </summary>
        internal static readonly FieldNameCollector Instance = new FieldNameCollector();
    }

    [Serializable]
    internal sealed class FieldSectionCollector2 : FSharpFunc<OutlineTree, FSharpList<string>>
    {
        public FSharpFunc<OutlineTree, FSharpList<string>> collectFieldNames;

        [DebuggerNonUserCode]
        internal FieldSectionCollector2(FSharpFunc<OutlineTree, FSharpList<string>> collectFieldNames)
        {
            this.collectFieldNames = collectFieldNames;
        }

        /// <summary>
        /// Only a Section whose kind has tag 3 is searched, by applying the supplied collector to
        /// each of its children. Any other node, or a section of another kind, gives an empty list
        /// without looking deeper.
        /// </summary>
        public override FSharpList<string> Invoke(OutlineTree node)
        {
            if (node is OutlineTree.Section _section)
            {
                if (_section._kind.Tag == 3)
                {
                    var _children = _section._children;
                    return ListModule.Collect<OutlineTree, string>(collectFieldNames, _children);
                }
            }
            return Empty<string>();
        }
    }

    [Serializable]
    internal sealed class FieldTriggerLookup : FSharpFunc<string, FSharpList<OutlineTree>>
    {
        public WorkspaceSymbolIndex symbols;

        public int baseSym;

        [DebuggerNonUserCode]
        internal FieldTriggerLookup(WorkspaceSymbolIndex symbols, int baseSym)
        {
            this.symbols = symbols;
            this.baseSym = baseSym;
        }

        public override FSharpList<OutlineTree> Invoke(string fn)
        {
            // Each dependency kind recorded for this name on the base symbol goes through
            // FieldTriggerMapper. Choose drops the None results, and ToList forces the lazy
            // sequence into a list.
            return SeqModule.ToList(SeqModule.Choose(new FieldTriggerMapper(fn), symbols.PageFieldTriggerEvents(baseSym, fn)));
        }
    }

    [Serializable]
    internal sealed class FieldTriggerMapper : FSharpFunc<ObjectDependencyKind, FSharpOption<OutlineTree>>
    {
        public string FieldName;

        [DebuggerNonUserCode]
        internal FieldTriggerMapper(string fn)
        {
            this.FieldName = fn;
        }

        public override FSharpOption<OutlineTree> Invoke(ObjectDependencyKind dk)
        {
            // Only before- and after-validate subscriptions become trigger nodes tagged with the
            // field name; every other kind maps to None and is dropped by the lookup's Choose.
            switch (dk)
            {
                case ObjectDependencyKind.OnBeforeValidateEventSubscription:
                case ObjectDependencyKind.OnAfterValidateEventSubscription:
                    PageTriggerEvent trigEv = ObjectDependencyUtils.toPageFieldTriggerEvent(dk);
                    return Some(OutlineTree.NewTriggerEvent(new OutlineTriggerEventInfo(OutlineTriggerEventKind.NewPageTrigger(trigEv), Some(FieldName), null)));

                default:
                    return null;
            }
        }
    }

    [Serializable]
    internal sealed class ActionNameCollector : FSharpFunc<OutlineTree, FSharpList<string>>
    {
        [DebuggerNonUserCode]
        internal ActionNameCollector()
        {
        }

        public override FSharpList<string> Invoke(OutlineTree t)
        {
            switch (t)
            {
                // An Action contributes its own name followed by the names of actions nested under
                // it, so a parent comes before its children: action A containing B gives [A; B].
                case OutlineTree.Action _actions:
                    string _actionName = _actions._name;
                    FSharpList<OutlineTree> _actions2 = _actions._children;
                    return FSharpList<string>.Cons(_actionName, ListModule.Collect<OutlineTree, string>(this, _actions2));

                // Sections and change sections are searched through, while control groups fall to
                // the default case, unlike in the field collector.
                case OutlineTree.Section section:
                    return ListModule.Collect<OutlineTree, string>(this, section._children);

                case OutlineTree.ChangeSection changeSection:
                    return ListModule.Collect<OutlineTree, string>(this, changeSection._children);

                default:
                    return Empty<string>();
            }
        }

        internal static readonly ActionNameCollector Instance = new ActionNameCollector();
    }

    [Serializable]
    internal sealed class ActionSectionCollector : FSharpFunc<OutlineTree, FSharpList<string>>
    {
        public FSharpFunc<OutlineTree, FSharpList<string>> collectActionNames;

        [DebuggerNonUserCode]
        internal ActionSectionCollector(FSharpFunc<OutlineTree, FSharpList<string>> collectActionNames)
        {
            this.collectActionNames = collectActionNames;
        }

        public override FSharpList<string> Invoke(OutlineTree node)
        {
            if (node is OutlineTree.Section _section)
            {
                // Works like the field section collector, but matches sections whose kind has tag
                // 4.
                if (_section._kind.Tag == 4)
                {
                    var _children = _section._children;
                    return ListModule.Collect<OutlineTree, string>(collectActionNames, _children);
                }
            }
            return Empty<string>();
        }
    }

    [Serializable]
    internal sealed class ActionTriggerLookup : FSharpFunc<string, FSharpList<OutlineTree>>
    {
        public WorkspaceSymbolIndex symbols;

        public int baseSym;

        [DebuggerNonUserCode]
        internal ActionTriggerLookup(WorkspaceSymbolIndex symbols, int baseSym)
        {
            this.symbols = symbols;
            this.baseSym = baseSym;
        }

        public override FSharpList<OutlineTree> Invoke(string an)
        {
            // Uses the same PageFieldTriggerEvents query as the field lookup, passing the action
            // name in the place where that lookup passes a field name; ActionTriggerMapper then
            // keeps only action subscriptions.
            return SeqModule.ToList(SeqModule.Choose(new ActionTriggerMapper(an), symbols.PageFieldTriggerEvents(baseSym, an)));
        }
    }

    [Serializable]
    internal sealed class ActionTriggerMapper : FSharpFunc<ObjectDependencyKind, FSharpOption<OutlineTree>>
    {
        public string ActionName;

        [DebuggerNonUserCode]
        internal ActionTriggerMapper(string an)
        {
            this.ActionName = an;
        }

        public override FSharpOption<OutlineTree> Invoke(ObjectDependencyKind dk)
        {
            switch (dk)
            {
                case ObjectDependencyKind.OnBeforeActionEventSubscription:
                case ObjectDependencyKind.OnAfterActionEventSubscription:
                    // The same conversion used for validate events is applied here to the before-
                    // and after-action subscription kinds.
                    PageTriggerEvent trigEv = ObjectDependencyUtils.toPageFieldTriggerEvent(dk);
                    return Some(OutlineTree.NewTriggerEvent(new OutlineTriggerEventInfo(OutlineTriggerEventKind.NewPageTrigger(trigEv), Some(ActionName), null)));

                default:
                    return null;
            }
        }
    }

    [Serializable]
    internal sealed class SymbolOrderMapper : FSharpFunc<int, Tuple<int, int>>
    {
        public WorkspaceSymbolIndex symbols;

        [DebuggerNonUserCode]
        internal SymbolOrderMapper(WorkspaceSymbolIndex symbols)
        {
            this.symbols = symbols;
        }

        /// <summary>
        /// Maps a symbol to its topological sort order paired with its id from the index.
        /// </summary>
        public override Tuple<int, int> Invoke(int s)
        {
            int srcOrder = symbols.TopologicalSortOrder(s);
            FSharpValueOption<int> id = symbols.Id(s);
            // A missing id becomes 0, so a symbol at order 7 with no id maps to (7, 0).
            return new Tuple<int, int>(srcOrder, id.IsSome ? id.Item : 0);
        }
    }

    [Serializable]
    internal sealed class SymbolPairMapper : FSharpFunc<int, Tuple<FSharpOption<int>, int>>
    {
        [DebuggerNonUserCode]
        internal SymbolPairMapper()
        {
        }

        public override Tuple<FSharpOption<int>, int> Invoke(int s)
        {
            // Pairs the symbol wrapped in Some with the bare symbol, so s = 5 gives (Some 5, 5).
            return new Tuple<FSharpOption<int>, int>(Some(s), s);
        }

        internal static readonly SymbolPairMapper Instance = new SymbolPairMapper();
    }
}
