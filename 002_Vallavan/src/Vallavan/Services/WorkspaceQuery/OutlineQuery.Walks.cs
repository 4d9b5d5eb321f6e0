/*
 * Turns parsed declarations into outline tree nodes and supplies the function objects that F# list
 * operations such as Map and Exists call. Declaration, property and variable chains are nested
 * binary sequences, and each walker flattens one with an explicit stack, so the result is in
 * source order and deep chains do not deepen the call stack. Procedures and triggers become
 * OutlineProcInfo records with body metrics and span, and ordinals are numbered afterwards over
 * the whole list of procedures. Change sections and the factory closures let triggers and
 * extension changes be placed under an anchor node, after which the container is rebuilt around
 * its new children.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// The section builders, declaration walkers and node closures the outline query shares: sections
/// are only emitted when they have children, procedures and triggers become OutlineProcInfo with
/// their metrics and body span, and change sections carry the extension's changes.
/// </summary>
public static partial class OutlineQuery
{
    /// <summary>One section of the given kind, or nothing when it would be empty.</summary>
    internal static FSharpList<OutlineTree> sectionOrEmpty(SectionKind kind, FSharpList<OutlineTree> children) =>
        children.IsEmpty ? FSharpList<OutlineTree>.Empty : FSharpList<OutlineTree>.Cons(OutlineTree.NewSection(kind, children), FSharpList<OutlineTree>.Empty);

    /// <summary>
    /// Delegates unchanged to sectionOrEmpty, so an empty children list gives an empty list here as
    /// well.
    /// </summary>
    internal static FSharpList<OutlineTree> treeSection(SectionKind kind, FSharpList<OutlineTree> children) => sectionOrEmpty(kind, children);

    /// <summary>
    /// Same result as sectionOrEmpty: one Section node, or the empty list when children is empty.
    /// </summary>
    internal static FSharpList<OutlineTree> MakeSection(SectionKind kind, FSharpList<OutlineTree> children) => sectionOrEmpty(kind, children);

    /// <summary>A section whose children are the items mapped to nodes.</summary>
    internal static FSharpList<OutlineTree> sectionOfMapped<T>(SectionKind kind, FSharpList<T> items, FSharpFunc<T, OutlineTree> toNode) => sectionOrEmpty(kind, ListModule.Map(toNode, items));

    /// <summary>
    /// Delegates to sectionOfMapped, so when items is empty the mapped list is empty too and no
    /// section is produced.
    /// </summary>
    internal static FSharpList<OutlineTree> mappedSection<T>(SectionKind kind, FSharpList<T> items, FSharpFunc<T, OutlineTree> toNode) => sectionOfMapped(kind, items, toNode);

    /// <summary>
    /// Also delegates to sectionOfMapped, so an empty item list gives no section at all.
    /// </summary>
    internal static FSharpList<OutlineTree> MakeProcedureSection<T>(SectionKind kind, FSharpList<T> items, FSharpFunc<T, OutlineTree> toNode) => sectionOfMapped(kind, items, toNode);

    /// <summary>
    /// The object-level part: the object's global variables (name and type) as one node, or
    /// nothing when it declares none.
    /// </summary>
    internal static FSharpList<OutlineTree> globalVarsSection(AlObject obj, Unit unitVar)
    {
        // Only declarations whose scope is global are kept, and each type is rendered as display
        // text by TypeDefinitionToString.
        var globals = Vallavan.Syntax.Extensions.GetVariableDeclarations(obj)
            .Where(static v => v.Scope.IsGlobal)
            .Select(static v => new Tuple<string, string>(v.Identifier.Name, Typex_TypeDefinition.TypeDefinitionToString(v.TypeDefinition)))
            .ToList();
        // All globals go into a single GlobalVars node, in the order GetVariableDeclarations
        // yields them, rather than one node per variable.
        return globals.Count == 0
            ? FSharpList<OutlineTree>.Empty
            : FSharpList<OutlineTree>.Cons(OutlineTree.NewGlobalVars(ListModule.OfSeq(globals)), FSharpList<OutlineTree>.Empty);
    }

    /// <summary>
    /// Gives exactly the result of globalVarsSection for the same object.
    /// </summary>
    internal static FSharpList<OutlineTree> objectSection(AlObject obj, Unit unitVar) => globalVarsSection(obj, unitVar);

    /// <summary>A field with triggers becomes a block holding them; without, a plain field.</summary>
    internal static OutlineTree fieldNode(OutlineFieldInfo field, FSharpList<OutlineTree> triggers) =>
        triggers.IsEmpty ? OutlineTree.NewField(field) : OutlineTree.NewFieldBlock(field, triggers);

    /// <summary>
    /// Searches children for the anchor and hosts the triggers there; the factory rebuilds the
    /// container around the changed children. None when the anchor is not among them.
    /// </summary>
    internal static FSharpOption<T> tryHostTriggersIn<T>(string anchor, FSharpList<OutlineTree> triggers, FSharpList<OutlineTree> children, FSharpFunc<FSharpList<OutlineTree>, T> rebuild)
    {
        // The search starts with an empty accumulator; a null result is F#'s None and means the
        // anchor was not among the children.
        var found = FindAnchoredOutline(anchor, triggers, FSharpList<OutlineTree>.Empty, children);
        // rebuild runs only when the anchor was found, so a miss never builds a container.
        return found is null ? null : FSharpOption<T>.Some(rebuild.Invoke(found.Value));
    }

    /// <summary>Hosts the triggers under the node named anchor anywhere in nodes.</summary>
    internal static FSharpOption<FSharpList<OutlineTree>> tryHostTriggers(string anchor, FSharpList<OutlineTree> triggers, FSharpList<OutlineTree> nodes) =>
        FindAnchoredOutline(anchor, triggers, FSharpList<OutlineTree>.Empty, nodes);

    /// <summary>Replaces the first element for which f gives Some; None when none does.</summary>
    internal static FSharpOption<FSharpList<T>> tryMapFirstSome<T>(FSharpFunc<T, FSharpOption<T>> f, FSharpList<T> items)
    {
        // Keeps the heads already visited so that the untouched prefix can be put back in front of
        // the replaced element.
        var before = new List<T>();
        for (var rest = items; !rest.IsEmpty; rest = rest.Tail)
        {
            // f is called on each element in turn until it first returns Some; elements after that
            // one are never passed to f.
            var mapped = f.Invoke(rest.Head);
            if (mapped != null)
            {
                // The mapped value is consed onto the untouched tail, so the rest of the list is
                // reused rather than rebuilt.
                var result = FSharpList<T>.Cons(mapped.Value, rest.Tail);
                // The prefix is consed back in reverse so the original order holds; for [a; b; c]
                // with Some b' on b, the result is [a; b'; c].
                for (int i = before.Count - 1; i >= 0; i--)
                    result = FSharpList<T>.Cons(before[i], result);
                return FSharpOption<FSharpList<T>>.Some(result);
            }
            before.Add(rest.Head);
        }
        // No element gave Some, so the result is None, which F# represents as null.
        return null;
    }

    /// <summary>Applies the change sections to the structural nodes, as ApplyToRemaining.</summary>
    internal static FSharpList<OutlineTree> foldChanges(FSharpFunc<ChangeVerb, FSharpFunc<string, FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>>>> apply, FSharpList<OutlineTree> structural, FSharpList<OutlineTree> changes) =>
        ApplyToRemaining(apply, structural, changes);

    /// <summary>
    /// The action children of every merged object as one list: action areas of the same name
    /// are joined (first occurrence keeps its place), the change sections are then applied.
    /// </summary>
    internal static FSharpList<OutlineTree> mergeAllActionSections(FSharpList<FSharpList<OutlineTree>> sections)
    {
        var merged = new List<OutlineTree>();
        // Sections are flattened in the order given, so the first object's actions keep the
        // earliest places.
        foreach (var node in ListModule.Concat(sections))
        {
            // Only Action nodes shaped as Area are merged, and names are compared ignoring case;
            // every other node gets -1 and is appended as it is, even when it repeats.
            int at = node is OutlineTree.Action { _shape.IsArea: true } area
                ? merged.FindIndex(m => m is OutlineTree.Action { _shape.IsArea: true } other && string.Equals(other._name, area._name, StringComparison.OrdinalIgnoreCase))
                : -1;
            if (at < 0)
            {
                merged.Add(node);
                continue;
            }
            // The earlier area keeps its name, casing, shape and source, and the later area's
            // children are appended after its own; "Processing"[a] followed by "processing"[b]
            // becomes "Processing"[a; b].
            var first = (OutlineTree.Action)merged[at];
            merged[at] = OutlineTree.NewAction(first._name, first._shape, ListModule.Append(first._children, ((OutlineTree.Action)node)._children), first._source);
        }
        // Merging happens first so that resolveActionChildren sees each area only once, with all
        // of its children.
        return resolveActionChildren(ListModule.OfSeq(merged));
    }

    /// <summary>True when some object subscribes to this dependency kind of baseSym.</summary>
    internal static bool hasSubscribers(int baseSym, ObjectDependencyGraph graph, ObjectDependencyKind kind) =>
        graph.UsagesAsSymbols(ObjectGraphNode.NewSymbolic(baseSym), FSharpOption<ObjectDependencyKind>.Some(kind)).Any();

    /// <summary>A node moved by an extension is marked with the move (when the extension is known).</summary>
    internal static OutlineTree MoveOutNode(ChangeVerb verb, string anchor, FSharpOption<int> extSrcOpt, OutlineTree node) =>
        extSrcOpt is null ? node : annotateMovedBy(extSrcOpt.Value, verb, anchor, node);

    /// <summary>
    /// Gives the same result as MoveOutNode: when the extension source is None the node is returned
    /// untouched.
    /// </summary>
    internal static OutlineTree MoveInNode(ChangeVerb verb, string anchor, FSharpOption<int> extSrcOpt, OutlineTree node) =>
        MoveOutNode(verb, anchor, extSrcOpt, node);

    /// <summary>The layout areas of a page, one section per area.</summary>
    internal static FSharpList<OutlineTree> walkPageControlArea(PageControlArea area, FSharpOption<int> src) => CollectPageControlSections(src, area);

    /// <summary>A leaf action with its triggers.</summary>
    internal static FSharpList<OutlineTree> actionLeaf(FSharpOption<int> src, Identifier name, Property properties) =>
        FSharpList<OutlineTree>.Cons(OutlineTree.NewAction(name.Name, ActionShape.Leaf, walkTriggers(properties, src), src), FSharpList<OutlineTree>.Empty);

    /// <summary>A modify(name) change section holding the triggers the modification declares.</summary>
    internal static FSharpList<OutlineTree> modifySection(Identifier name, Property properties, FSharpOption<int> src) =>
        FSharpList<OutlineTree>.Cons(OutlineTree.NewChangeSection(ChangeVerb.Modify, FSharpOption<string>.Some(name.Name), walkTriggers(properties, src), src), FSharpList<OutlineTree>.Empty);

    /// <summary>The triggers declared among the properties, in source order, as procedure nodes.</summary>
    internal static FSharpList<OutlineTree> walkTriggers(Property properties, FSharpOption<int> src)
    {
        // Works on an explicit stack instead of recursing over the nested PropertySequence pairs.
        var work = new Stack<Property>();
        work.Push(properties);
        var found = new List<OutlineTree>();
        while (work.Count > 0)
        {
            switch (work.Pop())
            {
                // The right half is pushed before the left so the left pops first; Seq(Seq(T1, P),
                // T2) yields [T1; T2] in source order.
                case Property.PropertySequence sequence:
                    work.Push(sequence.Item.Item2);
                    work.Push(sequence.Item.Item1);
                    break;
                // Only trigger properties are collected; every other property kind is popped and
                // dropped.
                case Property.TriggerProperty trigger:
                    found.Add(OutlineTree.NewProcedure(triggerInfo(trigger.Item, src)));
                    break;
            }
        }
        return ListModule.OfSeq(found);
    }

    internal static OutlineProcInfo triggerInfo(Trigger t, FSharpOption<int> src)
    {
        // A qualified trigger is named qualifier, then "::", then identifier, so qualifier A with
        // identifier B becomes "A::B".
        var name = t.Qualifier is null ? t.Identifier.Name : t.Qualifier.Value.Name + "::" + t.Identifier.Name;
        // A trigger body is the triple (header, statement, positions): the header supplies local
        // variables, and all three feed bodyMetrics, whose first and second items fill Complexity
        // and LineCount.
        var (header, statement, positions) = t.Body;
        var metrics = bodyMetrics(header, statement, positions);
        // Arguments are positional and follow OutlineProcInfo's order: the scope is Global, the
        // publisher, integration and subscriber flags are false, TriggerFlag and BodyPresent are
        // true, LocalKeyValue is the identifier's start index, and the match list, filter report
        // and ordinal are None.
        return new OutlineProcInfo(name, ProcedureScope.Global, t.Parameters, t.ReturnType, false, false, false, null,
            annotationObsolete(t.Annotations), ListModule.Map(AnnotationTextFormatter.SharedInstance, t.Annotations), localVariables(header),
            true, true, FSharpOption<int>.Some(metrics.Item1), FSharpOption<int>.Some(metrics.Item2), src,
            FSharpOption<int>.Some(t.Identifier.Position.StartIndex), bodySpan(positions), null, null, null);
    }

    /// <summary>The procedures of a declaration chain in source order, after acc.</summary>
    internal static FSharpList<OutlineProcInfo> walkProcs(ProcedureDeclaration root, FSharpOption<int> src, FSharpList<OutlineProcInfo> acc)
    {
        // Uses the same stack technique as walkTriggers, with the right half of each sequence
        // pushed first so declarations come out in source order.
        var work = new Stack<ProcedureDeclaration>();
        work.Push(root);
        var found = new List<OutlineProcInfo>();
        while (work.Count > 0)
        {
            switch (work.Pop())
            {
                case ProcedureDeclaration.ProcedureDeclarationSequence sequence:
                    work.Push(sequence.Item.Item2);
                    work.Push(sequence.Item.Item1);
                    break;
                case ProcedureDeclaration._ProcedureDeclaration declaration:
                {
                    // head is a tuple of annotations, scope, identifier, parameters and return
                    // type, taken as Item1 to Item5 below.
                    var (head, body, _) = declaration.Item;
                    var annotations = head.Item1;
                    // These defaults stand for a declaration without a body: no metrics or span,
                    // no locals, and BodyPresent false.
                    FSharpOption<int> complexity = null, lines = null;
                    FSharpOption<Tuple<int, int>> span = null;
                    FSharpList<Tuple<string, string>> locals = FSharpList<Tuple<string, string>>.Empty;
                    if (body != null)
                    {
                        // The body triple is used exactly as in triggerInfo: header, statements
                        // and token positions.
                        var metrics = bodyMetrics(body.Value.Item1, body.Value.Item2, body.Value.Item3);
                        complexity = FSharpOption<int>.Some(metrics.Item1);
                        lines = FSharpOption<int>.Some(metrics.Item2);
                        span = bodySpan(body.Value.Item3);
                        locals = localVariables(body.Value.Item1);
                    }
                    // The annotations set IsPublisher, the integration and subscriber flags and
                    // the subscriber reference, and TriggerFlag is always false for procedures.
                    found.Add(new OutlineProcInfo(head.Item3.Name, head.Item2, head.Item4, head.Item5,
                        HasMatchingAnnotation(annotations), HasIntegrationEventAnnotation(annotations), HasEventSubscriberAnnotation(annotations),
                        FindEventSubscriberReference(annotations), annotationObsolete(annotations),
                        ListModule.Map(AnnotationTextFormatter.SharedInstance, annotations), locals, false, body != null, complexity, lines, src,
                        FSharpOption<int>.Some(head.Item3.Position.StartIndex), span, null, null, null));
                    break;
                }
            }
        }
        // The found procedures come after acc, so a caller that passes an earlier result keeps its
        // entries in front.
        return ListModule.Append(acc, ListModule.OfSeq(found));
    }

    /// <summary>The procedures (with overload ordinals) and the event nodes of a code block.</summary>
    internal static Tuple<FSharpList<OutlineProcInfo>, FSharpList<OutlineTree>> splitCode(FSharpList<VariableDeclarations> variables, ProcedureDeclaration procedures, EventDeclaration events, ImmutableArray<Position> positions, FSharpOption<int> src) =>
        new(assignOverloadOrdinals(walkProcs(procedures, src, FSharpList<OutlineProcInfo>.Empty)),
            ListModule.Map(EventNode.Instance, walkEvents(events, src, FSharpList<OutlineEventInfo>.Empty)));

    /// <summary>[Obsolete] on a declaration marks it pending obsolete.</summary>
    internal static FSharpOption<ObsoleteInfo> annotationObsolete(FSharpList<Annotation> annotations) =>
        ListModule.Exists(ObsoleteAnnotationFilter.SharedInstance, annotations)
            ? FSharpOption<ObsoleteInfo>.Some(new ObsoleteInfo(ObsoleteState.Pending, null))
            : null;

    /// <summary>The character span of a body, from its first to its last token.</summary>
    internal static FSharpOption<Tuple<int, int>> bodySpan(ImmutableArray<Position> positions) =>
        positions.IsDefaultOrEmpty ? null : FSharpOption<Tuple<int, int>>.Some(new Tuple<int, int>(positions[0].StartIndex, positions[positions.Length - 1].StopIndex));

    /// <summary>The local variables of a body header as (name, type).</summary>
    internal static FSharpList<Tuple<string, string>> localVariables(FSharpOption<VariableDeclarations> header)
    {
        // A missing header gives an empty list.
        var found = new List<Tuple<string, string>>();
        if (header != null)
        {
            var work = new Stack<VariableDeclaration>();
            // Only the declaration chain in Item2 is walked, with the same right-before-left push
            // order, so locals come out in source order.
            work.Push(header.Value.Item.Item2);
            while (work.Count > 0)
            {
                switch (work.Pop())
                {
                    case VariableDeclaration.VariableDeclarationSequence sequence:
                        work.Push(sequence.Item.Item2);
                        work.Push(sequence.Item.Item1);
                        break;
                    case VariableDeclaration._VariableDeclaration v:
                        // Item2 is the variable's identifier and Item3 its type, which is rendered
                        // as text the same way as for globals.
                        found.Add(new Tuple<string, string>(v.Item.Item2.Name, Typex_TypeDefinition.TypeDefinitionToString(v.Item.Item3)));
                        break;
                }
            }
        }
        return ListModule.OfSeq(found);
    }

    /// <summary>
    /// A stateless F# function object that wraps an OutlineProcInfo in a Procedure node, so one
    /// shared instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class ProcedureNode : FSharpFunc<OutlineProcInfo, OutlineTree>
    {
        public override OutlineTree Invoke(OutlineProcInfo p) => OutlineTree.NewProcedure(p);
        internal static readonly ProcedureNode Instance = new();
    }

    /// <summary>
    /// Every holder from here to OutlineChangeNodeMapper exposes the same ProcedureNode instance,
    /// so they all map a procedure identically and are reference-equal.
    /// </summary>
    internal static class ProcedureEntry { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class ProcedureBadge { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class ProcedureBlock { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class ProcedureCell { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class ProcedureChip { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class ProcedureItem { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class ProcedureSlot { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class ProcedureTag { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class ProcedureLeaf { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class ProcedurePageMapper { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class OutlineNodeMapper { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }
    internal static class OutlineChangeNodeMapper { internal static readonly ProcedureNode Instance = ProcedureNode.Instance; }

    /// <summary>
    /// A stateless function object that wraps key info in a Key node.
    /// </summary>
    [Serializable]
    internal sealed class KeyNodeMapper : FSharpFunc<OutlineKeyInfo, OutlineTree>
    {
        public override OutlineTree Invoke(OutlineKeyInfo k) => OutlineTree.NewKey(k);
        internal static readonly KeyNodeMapper Instance = new();
    }

    /// <summary>
    /// Both holders expose the same KeyNodeMapper instance.
    /// </summary>
    internal static class KeyLeaf { internal static readonly KeyNodeMapper Instance = KeyNodeMapper.Instance; }
    internal static class KeyNode { internal static readonly KeyNodeMapper Instance = KeyNodeMapper.Instance; }

    /// <summary>
    /// Maps a (field, triggers) pair through fieldNode, so a pair with an empty trigger list
    /// becomes a plain Field.
    /// </summary>
    [Serializable]
    internal sealed class FieldNodeMapper : FSharpFunc<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>, OutlineTree>
    {
        public override OutlineTree Invoke(Tuple<OutlineFieldInfo, FSharpList<OutlineTree>> f) => fieldNode(f.Item1, f.Item2);
        internal static readonly FieldNodeMapper Instance = new();
    }

    /// <summary>
    /// Both holders expose the same FieldNodeMapper instance.
    /// </summary>
    internal static class FieldTupleLeaf { internal static readonly FieldNodeMapper Instance = FieldNodeMapper.Instance; }
    internal static class FieldTreeMapper { internal static readonly FieldNodeMapper Instance = FieldNodeMapper.Instance; }

    /// <summary>
    /// A stateless function object that wraps enum value info in an EnumValue node.
    /// </summary>
    [Serializable]
    internal sealed class EnumValueNode : FSharpFunc<OutlineEnumValueInfo, OutlineTree>
    {
        public override OutlineTree Invoke(OutlineEnumValueInfo v) => OutlineTree.NewEnumValue(v);
        internal static readonly EnumValueNode Instance = new();
    }

    /// <summary>
    /// The function object splitCode maps over the walked events to turn each into an Event node.
    /// </summary>
    [Serializable]
    internal sealed class EventNode : FSharpFunc<OutlineEventInfo, OutlineTree>
    {
        public override OutlineTree Invoke(OutlineEventInfo e) => OutlineTree.NewEvent(e);
        internal static readonly EventNode Instance = new();
    }

    /// <summary>
    /// Projects an identifier to its name, for use where an F# string projection is expected.
    /// </summary>
    [Serializable]
    internal sealed class FieldGroupNameSelector : FSharpFunc<Identifier, string>
    {
        public override string Invoke(Identifier id) => id.Name;
        internal static readonly FieldGroupNameSelector Instance = new();
    }

    /// <summary>
    /// Numbers the overloads of a name 1, 2, … in list order; a name declared once gets no ordinal.
    /// </summary>
    [Serializable]
    internal sealed class OverloadOrdinalMapper : FSharpFunc<OutlineProcInfo, OutlineProcInfo>
    {
        /// <summary>
        /// Must hold the total number of declarations for each name before the first Invoke; it is
        /// only read.
        /// </summary>
        public Dictionary<string, int> countByEmittedName;
        /// <summary>
        /// Is updated on every call, so one instance numbers one pass in list order, and reusing it
        /// continues the numbering.
        /// </summary>
        public Dictionary<string, int> counters;

        internal OverloadOrdinalMapper(Dictionary<string, int> countByEmittedName, Dictionary<string, int> counters)
        {
            this.countByEmittedName = countByEmittedName;
            this.counters = counters;
        }

        public override OutlineProcInfo Invoke(OutlineProcInfo p)
        {
            // Names that are missing from the totals or declared fewer than twice come back
            // unchanged and get no ordinal.
            if (!countByEmittedName.TryGetValue(p.ProcName, out var total) || total < 2)
                return p;
            // Three procedures named Post receive ordinals 1, 2 and 3 in the order they reach this
            // mapper.
            int ordinal = (counters.TryGetValue(p.ProcName, out var seen) ? seen : 0) + 1;
            counters[p.ProcName] = ordinal;
            // Copies every field as it is and changes only the final ordinal argument.
            return new OutlineProcInfo(p.ProcName, p.ProcScope, p.ProcParameters, p.ProcReturnType, p.IsPublisher, p.IntegrationFlag, p.SubscriberFlag, p.SubscriberRef,
                p.ObsoleteData, p.AttributeNames, p.LocalVariables, p.TriggerFlag, p.BodyPresent, p.Complexity, p.LineCount, p.SourceLine, p.LocalKeyValue,
                p.BodySpan, p.BodyMatchList, p.FilterReport, FSharpOption<int>.Some(ordinal));
        }
    }

    /// <summary>Containers get their own modify sections attached below them.</summary>
    [Serializable]
    internal sealed class ModifySectionAttacher : FSharpFunc<OutlineTree, OutlineTree>
    {
        /// <summary>
        /// Rebuilds Section, ControlGroup, DataItem and ChangeSection nodes around their processed
        /// children; every other node, including Action, is returned as it is.
        /// </summary>
        public override OutlineTree Invoke(OutlineTree node) => node switch
        {
            OutlineTree.Section s => OutlineTree.NewSection(s._kind, attachModifySections(s._children)),
            OutlineTree.ControlGroup g => OutlineTree.NewControlGroup(g._name, g._groupKind, attachModifySections(g._children), g._source),
            OutlineTree.DataItem d => OutlineTree.NewDataItem(d._name, d._tableName, attachModifySections(d._children), d._source),
            OutlineTree.ChangeSection c => OutlineTree.NewChangeSection(c._verb, c._anchor, attachModifySections(c._children), c._source),
            _ => node,
        };
        /// <summary>
        /// Being stateless, this one shared instance is enough.
        /// </summary>
        internal static readonly ModifySectionAttacher Instance = new();
    }

    /// <summary>True for every node but an anchored modify section (those are placed under their anchor).</summary>
    [Serializable]
    internal sealed class AnchoredMoveFilter : FSharpFunc<OutlineTree, bool>
    {
        /// <summary>
        /// Drops only Modify change sections that have an anchor; unanchored Modify sections and
        /// change sections with any other verb are kept.
        /// </summary>
        public override bool Invoke(OutlineTree node) => !(node is OutlineTree.ChangeSection { _verb.IsModify: true } c && c._anchor != null);
        internal static readonly AnchoredMoveFilter Instance = new();
    }

    /// <summary>Marks each node (and what it contains) as moved by the extension.</summary>
    [Serializable]
    internal class MoveAnnotator : FSharpFunc<OutlineTree, OutlineTree>
    {
        /// <summary>
        /// Extension source, verb and anchor are captured once and applied to every node this
        /// closure is given.
        /// </summary>
        public int extSrc;
        public ChangeVerb verb;
        public string anchor;

        internal MoveAnnotator(int extSrc, ChangeVerb verb, string anchor)
        {
            this.extSrc = extSrc;
            this.verb = verb;
            this.anchor = anchor;
        }

        /// <summary>
        /// Each call annotates a single node through annotateMovedBy with the captured values.
        /// </summary>
        public override OutlineTree Invoke(OutlineTree node) => annotateMovedBy(extSrc, verb, anchor, node);
    }

    /// <summary>
    /// Adds nothing to MoveAnnotator and behaves exactly like it.
    /// </summary>
    [Serializable]
    internal sealed class ActionAnnotator : MoveAnnotator
    {
        internal ActionAnnotator(int extSrc, ChangeVerb verb, string anchor) : base(extSrc, verb, anchor) { }
    }

    /// <summary>
    /// Adds nothing to MoveAnnotator; only the type differs.
    /// </summary>
    [Serializable]
    internal sealed class AnnotateMovedByFirst : MoveAnnotator
    {
        internal AnnotateMovedByFirst(int extSrc, ChangeVerb verb, string anchor) : base(extSrc, verb, anchor) { }
    }

    /// <summary>
    /// Adds nothing to MoveAnnotator; only the type differs.
    /// </summary>
    [Serializable]
    internal sealed class AnnotateMovedByThird : MoveAnnotator
    {
        internal AnnotateMovedByThird(int extSrc, ChangeVerb verb, string anchor) : base(extSrc, verb, anchor) { }
    }

    /// <summary>A moved action, named only (its definition stays where it was declared).</summary>
    [Serializable]
    internal sealed class MoveTargetMapper : FSharpFunc<Identifier, OutlineTree>
    {
        public FSharpOption<int> src;
        internal MoveTargetMapper(FSharpOption<int> src) { this.src = src; }
        /// <summary>
        /// The action is built as a Leaf with no children, carrying only its name and the change's
        /// source.
        /// </summary>
        public override OutlineTree Invoke(Identifier name) => OutlineTree.NewAction(name.Name, ActionShape.Leaf, FSharpList<OutlineTree>.Empty, src);
    }

    /// <summary>A moved control, named only.</summary>
    [Serializable]
    internal sealed class ControlMoveSubjectMapper : FSharpFunc<Identifier, OutlineTree>
    {
        public FSharpOption<int> src;
        internal ControlMoveSubjectMapper(FSharpOption<int> src) { this.src = src; }
        /// <summary>
        /// The control's kind is the literal "Control", with all optional info None, a false flag,
        /// and empty patch and move lists.
        /// </summary>
        public override OutlineTree Invoke(Identifier name) =>
            OutlineTree.NewControl(new OutlineControlInfo(name.Name, "Control", null, null, null, null, null, false, null, FSharpList<OutlinePropertyPatch>.Empty, src, FSharpList<Tuple<int, ChangeVerb, string>>.Empty));
    }

    /// <summary>A moved view, named only.</summary>
    [Serializable]
    internal sealed class MoveSentinelMapper : FSharpFunc<Identifier, OutlineTree>
    {
        public FSharpOption<int> src;
        internal MoveSentinelMapper(FSharpOption<int> src) { this.src = src; }
        /// <summary>
        /// The view has neither caption nor shared-layout value, only its name and source.
        /// </summary>
        public override OutlineTree Invoke(Identifier name) =>
            OutlineTree.NewView(new OutlineViewInfo(name.Name, null, null, src, FSharpList<OutlinePropertyPatch>.Empty));
    }

    /// <summary>A page view with its caption and shared-layout flag.</summary>
    [Serializable]
    internal sealed class PageViewBuilder : FSharpFunc<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, OutlineTree>
    {
        public FSharpOption<int> src;
        internal PageViewBuilder(FSharpOption<int> src) { this.src = src; }
        /// <summary>
        /// Caption and SharedLayout are read from the view's properties; the layout and positions
        /// in the tuple are not used here.
        /// </summary>
        public override OutlineTree Invoke(Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>> view) =>
            OutlineTree.NewView(new OutlineViewInfo(view.Item1.Name, tryLabelText(view.Item2, "Caption"), tryLiteralBoolean(view.Item2, "SharedLayout"), src, FSharpList<OutlinePropertyPatch>.Empty));
    }

    [Serializable]
    internal sealed class AnalysisViewMapper : FSharpFunc<AnalysisView, OutlineTree>
    {
        public FSharpOption<int> src;
        internal AnalysisViewMapper(FSharpOption<int> src) { this.src = src; }
        /// <summary>
        /// Only the caption is read, so SharedLayout is always None for analysis views.
        /// </summary>
        public override OutlineTree Invoke(AnalysisView view) =>
            OutlineTree.NewView(new OutlineViewInfo(view.Name.Name, tryLabelText(view.Properties, "Caption"), null, src, FSharpList<OutlinePropertyPatch>.Empty));
    }

    /// <summary>
    /// An analysis view change as a change section: added views, moved views (named only); a
    /// modification carries only property patches, which walkAnalysisViewMods collects.
    /// </summary>
    [Serializable]
    internal sealed class AnalysisViewChangeCollector : FSharpFunc<AnalysisViewChange, FSharpList<OutlineTree>>
    {
        public FSharpOption<int> src;
        internal AnalysisViewChangeCollector(FSharpOption<int> src) { this.src = src; }

        public override FSharpList<OutlineTree> Invoke(AnalysisViewChange change)
        {
            FSharpList<OutlineTree> children;
            ChangeVerb verb;
            FSharpOption<Identifier> anchor;
            switch (change)
            {
                case AnalysisViewChange.Add add:
                    // Before, First and Last map to the matching Add verb; every other positioning
                    // tag falls through to AddAfter.
                    verb = add.positioning.Tag switch { Positioning.Tags.Before => ChangeVerb.AddBefore, Positioning.Tags.First => ChangeVerb.AddFirst, Positioning.Tags.Last => ChangeVerb.AddLast, _ => ChangeVerb.AddAfter };
                    anchor = add.anchor;
                    children = walkAnalysisViews(add.analysisViews, src);
                    break;
                case AnalysisViewChange.Move move:
                    // The same mapping for moves: every tag other than Before, First or Last
                    // becomes MoveAfter.
                    verb = move.positioning.Tag switch { Positioning.Tags.Before => ChangeVerb.MoveBefore, Positioning.Tags.First => ChangeVerb.MoveFirst, Positioning.Tags.Last => ChangeVerb.MoveLast, _ => ChangeVerb.MoveAfter };
                    anchor = move.anchor;
                    children = ListModule.Map(new MoveSentinelMapper(src), move.subjects);
                    break;
                // Every other change case yields an empty list here.
                default:
                    return FSharpList<OutlineTree>.Empty;
            }
            // An add or move that produces no children emits no section, just as sectionOrEmpty
            // leaves out empty sections.
            if (children.IsEmpty)
                return FSharpList<OutlineTree>.Empty;
            // A missing anchor stays None; otherwise only the anchor's name is kept.
            var anchorName = anchor is null ? null : FSharpOption<string>.Some(anchor.Value.Name);
            return FSharpList<OutlineTree>.Cons(OutlineTree.NewChangeSection(verb, anchorName, children, src), FSharpList<OutlineTree>.Empty);
        }
    }

    /// <summary>
    /// A rebuild function for tryHostTriggersIn that keeps the group's name, kind and source and
    /// takes the new children.
    /// </summary>
    [Serializable]
    internal sealed class ControlGroupFactory : FSharpFunc<FSharpList<OutlineTree>, OutlineTree>
    {
        public FSharpOption<int> source;
        public string name;
        public string groupKind;
        internal ControlGroupFactory(FSharpOption<int> source, string name, string groupKind) { this.source = source; this.name = name; this.groupKind = groupKind; }
        public override OutlineTree Invoke(FSharpList<OutlineTree> children) => OutlineTree.NewControlGroup(name, groupKind, children, source);
    }

    /// <summary>
    /// A rebuild function that keeps the action's name, shape and source around the new children.
    /// </summary>
    [Serializable]
    internal sealed class ActionFactory : FSharpFunc<FSharpList<OutlineTree>, OutlineTree>
    {
        public ActionShape shape;
        public FSharpOption<int> source;
        public string name;
        internal ActionFactory(ActionShape shape, FSharpOption<int> source, string name) { this.shape = shape; this.source = source; this.name = name; }
        public override OutlineTree Invoke(FSharpList<OutlineTree> children) => OutlineTree.NewAction(name, shape, children, source);
    }

    /// <summary>
    /// A rebuild function that keeps the data item's name, table name and source around the new
    /// children.
    /// </summary>
    [Serializable]
    internal sealed class DataItemFactory : FSharpFunc<FSharpList<OutlineTree>, OutlineTree>
    {
        public FSharpOption<string> tableName;
        public FSharpOption<int> source;
        public string name;
        internal DataItemFactory(FSharpOption<string> tableName, FSharpOption<int> source, string name) { this.tableName = tableName; this.source = source; this.name = name; }
        public override OutlineTree Invoke(FSharpList<OutlineTree> children) => OutlineTree.NewDataItem(name, tableName, children, source);
    }

    /// <summary>
    /// A rebuild function that wraps the new children in a Section of the captured kind, even when
    /// they are empty.
    /// </summary>
    [Serializable]
    internal sealed class SectionFactory : FSharpFunc<FSharpList<OutlineTree>, OutlineTree>
    {
        public SectionKind kind;
        internal SectionFactory(SectionKind kind) { this.kind = kind; }
        public override OutlineTree Invoke(FSharpList<OutlineTree> children) => OutlineTree.NewSection(kind, children);
    }

    /// <summary>
    /// A rebuild function that keeps the change section's verb, anchor and source around the new
    /// children.
    /// </summary>
    [Serializable]
    internal sealed class ChangeSectionFactory : FSharpFunc<FSharpList<OutlineTree>, OutlineTree>
    {
        public ChangeVerb verb;
        public FSharpOption<int> source;
        public FSharpOption<string> anchor;
        internal ChangeSectionFactory(ChangeVerb verb, FSharpOption<int> source, FSharpOption<string> anchor) { this.verb = verb; this.source = source; this.anchor = anchor; }
        public override OutlineTree Invoke(FSharpList<OutlineTree> children) => OutlineTree.NewChangeSection(verb, anchor, children, source);
    }
}
