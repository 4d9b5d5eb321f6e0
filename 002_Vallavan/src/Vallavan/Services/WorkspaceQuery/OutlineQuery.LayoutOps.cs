/*
 * Wraps the outline-editing helpers of OutlineQuery as F# function values so they can be passed to
 * list functions and to rewriters that expect a curried function. Stateless wrappers keep one
 * shared static instance each, while the rewriters and lookups keep the values they need in fields
 * set by their constructors. Tree edits return an F# option: null stands for None, meaning "no
 * change here", so chained operations fall through to the next one. Section normalization routes
 * each section's children to the resolver for its kind. The trigger helpers turn recorded event
 * subscriptions into trigger nodes for the outline.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.OptimizedClosures;
using Vallavan.Index;
using Vallavan.Index.Symbol;
namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class OutlineQuery
    {
        /// <summary>
        /// Function value that forwards its four arguments unchanged to applySiblingMove and
        /// returns that option as is.
        /// </summary>
        [System.Serializable]
        internal sealed class SiblingMoveOp : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SiblingMoveOp() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs) { return OutlineQuery.applySiblingMove(verb, anchor, items, sibs); }
            /// <summary>
            /// Holds no state, so this single instance is reused wherever the function is needed
            /// instead of allocating a new one.
            /// </summary>
            internal static readonly SiblingMoveOp SharedSiblingMove = new SiblingMoveOp();
        }

        /// <summary>
        /// Function value that forwards verb, anchor, items and sibling list to applyContainerMove.
        /// </summary>
        [System.Serializable]
        internal sealed class ContainerMoveOp : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ContainerMoveOp() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs) { return OutlineQuery.applyContainerMove(verb, anchor, items, sibs); }
            internal static readonly ContainerMoveOp SharedContainerMove = new ContainerMoveOp();
        }

        /// <summary>
        /// Another forwarder to applyContainerMove with the same argument order; its result is
        /// returned without inspection.
        /// </summary>
        [System.Serializable]
        internal sealed class ContainerMoveFallback : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ContainerMoveFallback() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs) { return OutlineQuery.applyContainerMove(verb, anchor, items, sibs); }
            internal static readonly ContainerMoveFallback SharedContainerFallback = new ContainerMoveFallback();
        }

        /// <summary>
        /// Rewrites a single Action node by running the captured apply function over that node's
        /// children, leaving the name, shape and source untouched.
        /// </summary>
        [System.Serializable]
        internal sealed class ActionRewriter : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
        {
            /// <summary>
            /// The verb, anchor and items are fixed at construction and handed to apply for every
            /// node visited, so one instance applies the same change wherever it is invoked.
            /// </summary>
            public ChangeVerb verb;
            public string anchor;
            public FSharpList<OutlineTree> items;
            /// <summary>
            /// Curried four-argument function; it is called through InvokeFast, which applies all
            /// four arguments in one step when the object supports it.
            /// </summary>
            public FSharpFunc<ChangeVerb, FSharpFunc<string, FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>>>> apply;
            [System.Diagnostics.DebuggerNonUserCode]
            internal ActionRewriter(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpFunc<ChangeVerb, FSharpFunc<string, FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>>>> apply)
            {
                this.verb = verb;
                this.anchor = anchor;
                this.items = items;
                this.apply = apply;
            }
            /// <summary>
            /// Returns None for any node that is not an Action and for any Action whose children
            /// apply left unchanged, so a caller can tell a rewrite from a miss.
            /// </summary>
            public override FSharpOption<OutlineTree> Invoke(OutlineTree node)
            {
                // Tag 14 is the Action case, as the cast below requires; any other tag skips
                // straight to None.
                if (node.Tag == 14)
                {
                    OutlineTree.Action action = (OutlineTree.Action)node;
                    ActionShape shape = action._shape;
                    FSharpList<OutlineTree> children = action._children;
                    string name = action._name;
                    FSharpOption<int> source = action._source;
                    // The node's own children act as the sibling list, so the change is attempted
                    // one level inside this Action.
                    FSharpOption<FSharpList<OutlineTree>> rewritten = FSharpFunc<ChangeVerb, string>.InvokeFast(apply, verb, anchor, items, children);
                    // None from apply means the anchor was not handled among these children;
                    // passing it on keeps the original node in place.
                    if (rewritten == null)
                    {
                        return null;
                    }
                    FSharpList<OutlineTree> newChildren = rewritten.Value;
                    // A new Action is built rather than mutating the old one, with source copied
                    // so its position link survives the rewrite.
                    return FSharpOption<OutlineTree>.Some(OutlineTree.NewAction(name, shape, newChildren, source));
                }
                return null;
            }
        }

        /// <summary>
        /// Function value that forwards its arguments to applySiblingOp.
        /// </summary>
        [System.Serializable]
        internal sealed class SiblingOp : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SiblingOp() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs) { return OutlineQuery.applySiblingOp(verb, anchor, items, sibs); }
            internal static readonly SiblingOp SharedSiblingOp = new SiblingOp();
        }

        /// <summary>
        /// Function value that forwards its arguments to applyIntoContainer.
        /// </summary>
        [System.Serializable]
        internal sealed class IntoContainerOp : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal IntoContainerOp() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs) { return OutlineQuery.applyIntoContainer(verb, anchor, items, sibs); }
            internal static readonly IntoContainerOp SharedIntoContainer = new IntoContainerOp();
        }

        /// <summary>
        /// Function value that forwards its arguments to applySiblingMove, like SiblingMoveOp.
        /// </summary>
        [System.Serializable]
        internal sealed class SiblingMoveAlt : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SiblingMoveAlt() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs) { return OutlineQuery.applySiblingMove(verb, anchor, items, sibs); }
            internal static readonly SiblingMoveAlt SharedSiblingMoveAlt = new SiblingMoveAlt();
        }

        /// <summary>
        /// Function value that forwards its arguments to applyContainerMove.
        /// </summary>
        [System.Serializable]
        internal sealed class ContainerMoveRetry : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ContainerMoveRetry() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs) { return OutlineQuery.applyContainerMove(verb, anchor, items, sibs); }
            internal static readonly ContainerMoveRetry SharedContainerRetry = new ContainerMoveRetry();
        }

        /// <summary>
        /// Predicate that rejects nodes with tag 18 and accepts every other node.
        /// </summary>
        [System.Serializable]
        internal sealed class NonPlaceholderFilter : FSharpFunc<OutlineTree, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal NonPlaceholderFilter() { }
            /// <summary>
            /// Only the tag is read; the node's contents never affect the answer.
            /// </summary>
            public override bool Invoke(OutlineTree node) { if (node.Tag == 18) { return false; } else { return true; } }
            internal static readonly NonPlaceholderFilter SharedNonPlaceholder = new NonPlaceholderFilter();
        }

        /// <summary>
        /// Tries four placement strategies in a fixed order and returns the first one that yields
        /// Some.
        /// </summary>
        [System.Serializable]
        internal sealed class CombinedMoveOp : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal CombinedMoveOp() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs)
            {
                // Order matters: a sibling-level change is preferred, then insertion into a
                // container, then a sibling move, then a container move; a later strategy is
                // reached only when every earlier one returned None.
                FSharpOption<FSharpList<OutlineTree>> result = OutlineQuery.applySiblingOp(verb, anchor, items, sibs);
                if (result == null) { result = OutlineQuery.applyIntoContainer(verb, anchor, items, sibs); }
                if (result == null) { result = OutlineQuery.applySiblingMove(verb, anchor, items, sibs); }
                // The last strategy's result is returned directly, so None here means none of the
                // four matched the anchor.
                if (result == null) { return OutlineQuery.applyContainerMove(verb, anchor, items, sibs); }
                return result;
            }
            internal static readonly CombinedMoveOp SharedCombinedMove = new CombinedMoveOp();
        }

        /// <summary>
        /// Predicate with the same rule as NonPlaceholderFilter: false for tag 18, true otherwise.
        /// </summary>
        [System.Serializable]
        internal sealed class NonSpacerFilter : FSharpFunc<OutlineTree, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal NonSpacerFilter() { }
            public override bool Invoke(OutlineTree node) { if (node.Tag == 18) { return false; } else { return true; } }
            internal static readonly NonSpacerFilter SharedNonSpacer = new NonSpacerFilter();
        }

        /// <summary>
        /// Function value that forwards its arguments to applyToLayout.
        /// </summary>
        [System.Serializable]
        internal sealed class LayoutOp : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal LayoutOp() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs) { return OutlineQuery.applyToLayout(verb, anchor, items, sibs); }
            internal static readonly LayoutOp SharedLayout = new LayoutOp();
        }

        /// <summary>
        /// Predicate returning false only for nodes with tag 18.
        /// </summary>
        [System.Serializable]
        internal sealed class NonGapFilter : FSharpFunc<OutlineTree, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal NonGapFilter() { }
            public override bool Invoke(OutlineTree node) { if (node.Tag == 18) { return false; } else { return true; } }
            internal static readonly NonGapFilter SharedNonGap = new NonGapFilter();
        }

        /// <summary>
        /// Applies a change within the actions of an outline, appending a new area when the anchor
        /// names a standard area that is not present yet.
        /// </summary>
        [System.Serializable]
        internal sealed class ActionAreaOp : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal ActionAreaOp() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs)
            {
                // applyToActions gets the first chance; any Some it returns is final and the area
                // fallback is skipped.
                FSharpOption<FSharpList<OutlineTree>> result = OutlineQuery.applyToActions(verb, anchor, items, sibs);
                if (result != null) { return result; }
                // Only verb tags 2, 3 and 4 can create a missing area; every other verb ends in
                // None once applyToActions finds nothing.
                switch (verb.Tag)
                {
                    case 2:
                    case 3:
                    case 4:
                        // The anchor must be one of standardActionAreas; an arbitrary unmatched
                        // name is not invented as a new area.
                        if (OutlineQuery.standardActionAreas.Contains(anchor))
                        {
                            // The new area goes at the end of the siblings with items as its
                            // children and no source; for siblings [A; B] the result is [A; B;
                            // Area(anchor, items)].
                            return FSharpOption<FSharpList<OutlineTree>>.Some(Operators.op_Append(sibs, FSharpList<OutlineTree>.Cons(OutlineTree.NewAction(anchor, ActionShape.Area, items, null), FSharpList<OutlineTree>.Empty)));
                        }
                        break;
                }
                return null;
            }
            internal static readonly ActionAreaOp SharedActionArea = new ActionAreaOp();
        }

        /// <summary>
        /// Adds the captured columns to the data item named target, searching nested data items
        /// when the node itself is not the target.
        /// </summary>
        [System.Serializable]
        internal sealed class DataItemColumnRewriter : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
        {
            /// <summary>
            /// Name of the data item to extend; compared ignoring case, so "Customer" matches
            /// "customer".
            /// </summary>
            public string target;
            /// <summary>
            /// Column nodes appended after the target's existing children, in their given order.
            /// </summary>
            public FSharpList<OutlineTree> cols;
            [System.Diagnostics.DebuggerNonUserCode]
            internal DataItemColumnRewriter(string target, FSharpList<OutlineTree> cols)
            {
                this.target = target;
                this.cols = cols;
            }
            public override FSharpOption<OutlineTree> Invoke(OutlineTree node)
            {
                // Tag 17 is the DataItem case; every other node yields None.
                if (node.Tag == 17)
                {
                    OutlineTree.DataItem dataItem = (OutlineTree.DataItem)node;
                    string name = dataItem._name;
                    FSharpOption<string> tableName = dataItem._tableName;
                    FSharpOption<int> source = dataItem._source;
                    FSharpList<OutlineTree> children = dataItem._children;
                    // OrdinalIgnoreCase compares character codes without regard to culture, so
                    // only letter case differences are ignored.
                    if (System.StringComparer.OrdinalIgnoreCase.Equals(name, target))
                    {
                        // Appending keeps the existing children first; with children [c1] and cols
                        // [n1; n2] the result is [c1; n1; n2].
                        return FSharpOption<OutlineTree>.Some(OutlineTree.NewDataItem(name, tableName, Operators.op_Append(children, cols), source));
                    }
                    else
                    {
                        // When this item is not the target, addColumnsToDataItem searches its
                        // children, so a nested data item at any depth can be extended.
                        FSharpOption<FSharpList<OutlineTree>> rewritten = OutlineQuery.addColumnsToDataItem(target, cols, children);
                        // None means no descendant matched; this node is then reported as
                        // unchanged rather than rebuilt.
                        if (rewritten == null)
                        {
                            return null;
                        }
                        FSharpList<OutlineTree> newChildren = rewritten.Value;
                        return FSharpOption<OutlineTree>.Some(OutlineTree.NewDataItem(name, tableName, newChildren, source));
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Predicate returning false for nodes with tag 18 and true for any other node.
        /// </summary>
        [System.Serializable]
        internal sealed class NonHiddenFilter : FSharpFunc<OutlineTree, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal NonHiddenFilter() { }
            public override bool Invoke(OutlineTree node) { if (node.Tag == 18) { return false; } else { return true; } }
            internal static readonly NonHiddenFilter SharedNonHidden = new NonHiddenFilter();
        }

        /// <summary>
        /// Two-step fallback: applySiblingOp first, and applyIntoContainer only when that returns
        /// None.
        /// </summary>
        [System.Serializable]
        internal sealed class SiblingOrIntoOp : FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SiblingOrIntoOp() { }
            public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> s) { FSharpOption<FSharpList<OutlineTree>> result = OutlineQuery.applySiblingOp(verb, anchor, items, s); if (result == null) { return OutlineQuery.applyIntoContainer(verb, anchor, items, s); } return result; }
            internal static readonly SiblingOrIntoOp SharedSiblingOrInto = new SiblingOrIntoOp();
        }

        /// <summary>
        /// Rebuilds a section with its children resolved by the resolver for that section's kind,
        /// so later code sees normalized children.
        /// </summary>
        [System.Serializable]
        internal sealed class SectionNormalizer : FSharpFunc<OutlineTree, OutlineTree>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SectionNormalizer() { }
            public override OutlineTree Invoke(OutlineTree node)
            {
                // Tag 13 is the Section case; all other nodes pass through unchanged.
                if (node.Tag == 13)
                {
                    OutlineTree.Section section = (OutlineTree.Section)node;
                    FSharpList<OutlineTree> children = section._children;
                    // Each case rebuilds the section with the SectionKind listed in that branch,
                    // so only the children change.
                    switch (section._kind.Tag)
                    {
                        // Fields, Keys, FieldGroups, EnumValues, Views and AnalysisViews all use
                        // resolveFlat.
                        case 0:
                            return OutlineTree.NewSection(SectionKind.Fields, OutlineQuery.resolveFlat(children));
                        case 1:
                            return OutlineTree.NewSection(SectionKind.Keys, OutlineQuery.resolveFlat(children));
                        case 2:
                            return OutlineTree.NewSection(SectionKind.FieldGroups, OutlineQuery.resolveFlat(children));
                        case 15:
                            return OutlineTree.NewSection(SectionKind.EnumValues, OutlineQuery.resolveFlat(children));
                        // Layout, Actions and DataSet children each have their own resolver
                        // because their children nest differently from flat lists.
                        case 3:
                            return OutlineTree.NewSection(SectionKind.Layout, OutlineQuery.resolveLayoutChildren(children));
                        case 4:
                            return OutlineTree.NewSection(SectionKind.Actions, OutlineQuery.resolveActionChildren(children));
                        case 5:
                            return OutlineTree.NewSection(SectionKind.Views, OutlineQuery.resolveFlat(children));
                        case 6:
                            return OutlineTree.NewSection(SectionKind.AnalysisViews, OutlineQuery.resolveFlat(children));
                        case 7:
                            return OutlineTree.NewSection(SectionKind.DataSet, OutlineQuery.resolveDataSetChildren(children));
                        // Requestpage children are resolved as change sections rather than as a
                        // flat list.
                        case 10:
                            return OutlineTree.NewSection(SectionKind.Requestpage, OutlineQuery.resolveChangeSections(children));
                    }
                }
                // Kinds without a case above, and every node that is not a section, are returned
                // as the same object.
                return node;
            }
            internal static readonly SectionNormalizer SharedSectionNormalizer = new SectionNormalizer();
        }

        /// <summary>
        /// Predicate that keeps database trigger events other than field validate events; those are
        /// listed per field by SymbolLookup.
        /// </summary>
        [System.Serializable]
        internal sealed class DatabaseTriggerFilters : FSharpFunc<DatabaseTriggerEvent, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal DatabaseTriggerFilters() { }
            public override bool Invoke(DatabaseTriggerEvent ev) { return !(Typex_DatabaseTriggerEvent.IsFieldValidateEvent(ev)); }
            internal static readonly DatabaseTriggerFilters SharedNonDatabaseTrigger = new DatabaseTriggerFilters();
        }

        /// <summary>
        /// Turns a database trigger event into an outline trigger node, but only when something
        /// subscribes to it.
        /// </summary>
        [System.Serializable]
        internal sealed class DatabaseTriggerOutline : FSharpFunc<DatabaseTriggerEvent, FSharpOption<OutlineTree>>
        {
            /// <summary>
            /// baseSym and graph are fixed at construction, so one instance answers the subscriber
            /// check for a single object against a single dependency graph.
            /// </summary>
            public int baseSym;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public ObjectDependencyGraph graph;
            [System.Diagnostics.DebuggerNonUserCode]
            internal DatabaseTriggerOutline(int baseSym, ObjectDependencyGraph graph)
            {
                this.baseSym = baseSym;
                this.graph = graph;
            }
            /// <summary>
            /// The event is mapped to its dependency kind before the check; with no subscribers the
            /// result is None, and the node has no host field.
            /// </summary>
            public override FSharpOption<OutlineTree> Invoke(DatabaseTriggerEvent ev) { ObjectDependencyKind kind = ObjectDependencyUtils.databaseTriggerEventOptionToObjectDependencyType(FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(ev)); if (OutlineQuery.hasSubscribers(baseSym, graph, kind)) { return FSharpOption<OutlineTree>.Some(OutlineTree.NewTriggerEvent(new OutlineTriggerEventInfo(OutlineTriggerEventKind.NewDatabaseTrigger(ev), null, null))); } else { return null; } }
        }

        /// <summary>
        /// Collects the field names from a section whose kind tag is 0 and gives an empty list for
        /// every other node.
        /// </summary>
        [System.Serializable]
        internal sealed class SectionFieldNames : FSharpFunc<OutlineTree, FSharpList<string>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal SectionFieldNames() { }
            /// <summary>
            /// ListModule.Choose keeps only the children for which FieldNameSelector returns Some,
            /// preserving their order.
            /// </summary>
            public override FSharpList<string> Invoke(OutlineTree node) { if (node.Tag == 13) { OutlineTree.Section section = (OutlineTree.Section)node; if (section._kind.Tag == 0) { FSharpList<OutlineTree> children = section._children; return ListModule.Choose(FieldNameSelector.SharedFieldNameSelector, children); } } return FSharpList<string>.Empty; }
            internal static readonly SectionFieldNames SharedSectionFieldNames = new SectionFieldNames();
        }

        /// <summary>
        /// Reads the field name from Field nodes (tag 0) and FieldBlock nodes (tag 16); any other
        /// node yields None and is dropped by Choose.
        /// </summary>
        [System.Serializable]
        internal sealed class FieldNameSelector : FSharpFunc<OutlineTree, FSharpOption<string>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal FieldNameSelector() { }
            public override FSharpOption<string> Invoke(OutlineTree node)
            {
                switch (node.Tag)
                {
                    case 0:
                        return FSharpOption<string>.Some(((OutlineTree.Field)node).item.fieldName);
                    case 16:
                        return FSharpOption<string>.Some(((OutlineTree.FieldBlock)node)._field.fieldName);
                    default:
                        return null;
                }
            }
            internal static readonly FieldNameSelector SharedFieldNameSelector = new FieldNameSelector();
        }

        [System.Serializable]
        internal sealed partial class SymbolLookup : FSharpFunc<string, FSharpList<OutlineTree>>
        {
            /// <summary>
            /// Index queried for field-level trigger events; baseSym picks the table whose fields
            /// are looked up.
            /// </summary>
            public WorkspaceSymbolIndex symbols;
            public int baseSym;
            [System.Diagnostics.DebuggerNonUserCode]
            internal SymbolLookup(WorkspaceSymbolIndex symbols, int baseSym)
            {
                this.symbols = symbols;
                this.baseSym = baseSym;
            }
            /// <summary>
            /// The validate-event subscriptions recorded for field fn on the table, as trigger nodes
            /// hosted by that field.
            /// </summary>
            public override FSharpList<OutlineTree> Invoke(string fn)
            {
                var found = FSharpList<OutlineTree>.Empty;
                // The events are reversed before each match is consed onto the front, so the
                // result keeps the index order: for [Before, X, After] the reversed walk gives
                // [After, X, Before], and consing gives [Before; After], with X skipped.
                foreach (var dk in System.Linq.Enumerable.Reverse(System.Linq.Enumerable.ToList(symbols.DatabaseFieldTriggerEvents(baseSym, fn))))
                    if (dk == ObjectDependencyKind.OnBeforeValidateEventSubscription || dk == ObjectDependencyKind.OnAfterValidateEventSubscription)
                        found = FSharpList<OutlineTree>.Cons(OutlineTree.NewTriggerEvent(new OutlineTriggerEventInfo(OutlineTriggerEventKind.NewDatabaseTrigger(ObjectDependencyUtils.toDatabaseFieldTriggerEvent(dk)), FSharpOption<string>.Some(fn), null)), found);
                return found;
            }
        }

        /// <summary>
        /// Predicate that keeps only page trigger events that IsPageLevelEvent accepts.
        /// </summary>
        [System.Serializable]
        internal sealed class PageTriggerFilter : FSharpFunc<PageTriggerEvent, bool>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PageTriggerFilter() { }
            public override bool Invoke(PageTriggerEvent ev) { return Typex_PageTriggerEvent.IsPageLevelEvent(ev); }
            internal static readonly PageTriggerFilter SharedPageTriggerFilter = new PageTriggerFilter();
        }
    }
}
