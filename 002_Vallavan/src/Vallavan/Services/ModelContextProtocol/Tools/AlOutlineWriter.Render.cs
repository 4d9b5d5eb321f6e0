/*
 * Renders one outline of an AL object as AL-shaped text: optional legend and notice lines, the
 * base path, an object declaration line with its id and base object, a few key properties, the
 * sorted outline sections, and then the trigger events. All output goes into one StringBuilder
 * through two IndentedWriter views, one at depth 0 for the header and braces and one at depth 1
 * for the body. IndexTriggerEvents splits trigger events into field, action and object-level
 * buckets. CollectTriggerHosts gathers the names that can host such triggers. RenderInsightMetrics
 * and RenderBodyMatchLines emit "//\\" annotation lines for procedure metrics and matched body
 * lines.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Services.ModelContextProtocol.Tools;

internal static partial class AlOutlineWriter
{
    internal static string render(
        McpObjectKind objectKind,
        string objectName,
        FSharpOption<int> objectId,
        FSharpOption<string> baseObjectName,
        FSharpOption<PrismPath> basePrismPath,
        int objectSymbol,
        FSharpList<OutlineTree> trees,
        WorkspaceSymbolIndex symbols,
        AlOutlineOptions opts)
    {
        // Both writers append to this same builder, so the order of the calls below is the order
        // of the output text; w writes at depth 0 and body at depth 1.
        var sb = new StringBuilder();
        var w = new IndentedWriter(sb, 0);
        var triggerBuckets = collectTriggers(trees);
        // kindDetailGroupTest is a curried F# function called here with two arguments; the metrics
        // legend is printed only when the Procedure kind is shown with the Metrics detail group.
        if (FSharpFunc<OutlineMcpData.OutlineNodeKind, McpDetailGroup>.InvokeFast(
                opts.kindDetailGroupTest,
                OutlineMcpData.OutlineNodeKind.Procedure,
                McpDetailGroup.Metrics))
        {
            line(w, "//\\ metrics: loc = lines of code  cc = cyclomatic complexity (decision-point count)");
        }

        if (opts.graphUnavailableFlag)
        {
            line(w, "//\\ graph: unavailable — graph insights not shown; re-run with an active graph session for procedure-level metrics.");
        }

        // A null FSharpOption is None in C#, so the path line is written only when a base path was
        // given.
        if (basePrismPath != null)
        {
            emitPath(w, basePrismPath.Value);
        }

        string objKw = objectKw(objectKind);
        // The id token carries its own trailing space, so a missing id still leaves one space
        // between the keyword and the quoted name.
        var idTok = objectId != null
            ? objectId.Value.ToString(CultureInfo.InvariantCulture) + " "
            : "";
        // Only PageCustomization uses "customizes" and only the six extension kinds listed use
        // "extends"; any other kind gets no suffix even when a base name is supplied.
        var baseStr = objectKind switch
        {
            McpObjectKind.PageCustomization =>
                baseObjectName != null
                    ? " customizes " + QuoteIdentifier(baseObjectName.Value)
                    : "",
            McpObjectKind.TableExtension
            or McpObjectKind.PageExtension
            or McpObjectKind.ReportExtension
            or McpObjectKind.EnumExtension
            or McpObjectKind.PermissionSetExtension
            or McpObjectKind.ProfileExtension =>
                baseObjectName != null
                    ? " extends " + QuoteIdentifier(baseObjectName.Value)
                    : "",
            _ => "",
        };
        line(
            w,
            objKw + " " + idTok + QuoteIdentifier(objectName) + baseStr);
        line(w, "{");
        var body = new IndentedWriter(sb, 1);
        var ao = symbols.Object(objectSymbol);
        // These property lines are written before any section so they appear at the top of the
        // body.
        switch (objectKind)
        {
            case McpObjectKind.Table:
            case McpObjectKind.TableExtension:
                {
                    if (ao.IsTableTypeTemporary)
                    { line(body, "TableType = Temporary;"); }
                    break;
                }
            case McpObjectKind.Codeunit:
                {
                    // Only the four listed subtype tags print a line; any other tag, or no subtype
                    // at all, prints nothing.
                    if (ao.TryCodeunitSubtype() is FSharpOption<CodeunitSubtype> subtype)
                    {
                        switch (subtype.Value.Tag)
                        {
                            case CodeunitSubtype.Tags.Test:
                                { line(body, "Subtype = Test;"); break; }
                            case CodeunitSubtype.Tags.TestRunner:
                                { line(body, "Subtype = TestRunner;"); break; }
                            case CodeunitSubtype.Tags.Upgrade:
                                { line(body, "Subtype = Upgrade;"); break; }
                            case CodeunitSubtype.Tags.Install:
                                { line(body, "Subtype = Install;"); break; }
                            default:
                                break;
                        }
                    }
                    break;
                }
            case McpObjectKind.Page:
            case McpObjectKind.PageExtension:
            case McpObjectKind.Report:
            case McpObjectKind.ReportExtension:
            case McpObjectKind.PageCustomization:
                {
                    // The five page and report kinds all try both SourceTable and PageType, and
                    // each line is written only when that property exists on the object.
                    if (ao.TryGetObjectReferenceProperty(
                            "SourceTable") is FSharpOption<ObjectReference> sourceTable)
                    {
                        line(
                            body,
                            "SourceTable = " + ObjectReferenceName(sourceTable.Value) + ";");
                    }
                    if (ao.TryEnumLiteralProperty(
                            "PageType") is FSharpOption<string> pageType)
                    {
                        line(body, "PageType = " + pageType.Value + ";");
                    }
                    break;
                }
            default:
                break;
        }

        // Sections are ordered by the integer key from SectionRenderOrderSelector; F# List.sortBy
        // is stable, so trees with equal keys keep their input order.
        foreach (var tree in ListModule.SortBy<OutlineTree, int>(SectionRenderOrderSelector.SharedSectionRenderOrderSelector, trees))
        {
            renderNode(body, tree, symbols, triggerBuckets, basePrismPath, false, opts);
        }
        // An F# empty list has a null TailOrNull, so this block runs only when at least one
        // object-level trigger exists, and a blank line separates it from the sections.
        if (triggerBuckets.objectTriggers.TailOrNull is not null)
        { sb.AppendLine(); emitTriggerEvents(body, basePrismPath, triggerBuckets.objectTriggers); }
        var triggerHostNames = triggerHosts(trees);
        // Field trigger groups are emitted before action trigger groups, each preceded by a blank
        // line.
        foreach (var (step, evts) in ListModule.Append(
                     BuildTriggerSteps(triggerHostNames, PrismPathStepKind.Field, triggerBuckets.fieldTriggers),
                     BuildTriggerSteps(triggerHostNames, PrismPathStepKind.Action, triggerBuckets.actionTriggers)))
        {
            sb.AppendLine();
            // Each group's path is the base path plus that one field or action step; without a
            // base path the events are rendered with no path.
            var stepPath = basePrismPath != null
                ? FSharpOption<PrismPath>.Some(new PrismPath(ListModule.Append(
                    basePrismPath.Value.Steps,
                    FSharpList<PrismPathStep>.Cons(step, FSharpList<PrismPathStep>.Empty))))
                : null;
            emitTriggerEvents(body, stepPath, evts);
        }

        line(w, "}");
        return sb.ToString();
    }

    /// <summary>
    /// Linear membership test over the list; an empty list returns false.
    /// </summary>
    internal static bool ContainsDetailGroup<T>(McpDetailGroup group, T state, FSharpList<McpDetailGroup> groups)
    {
        foreach (var candidate in groups)
        {
            if (group == candidate)
            { return true; }
        }
        return false;
    }

    internal static bool ContainsExpand<T>(McpExpand expand, T state, FSharpList<McpExpand> expands)
    {
        foreach (var candidate in expands)
        {
            if (expand == candidate)
            { return true; }
        }
        return false;
    }

    /// <summary>
    /// Flattens a parameter tree into "name: Type" strings appended to acc in source order; a
    /// by-reference parameter named Qty gives "var Qty: " followed by its type text.
    /// </summary>
    internal static FSharpList<string> CollectParameterDeclarations(ParameterDeclaration p, FSharpList<string> acc)
    {
        while (true)
        {
            switch (p)
            {
                case ParameterDeclaration.ParameterDeclarationSequence sequence:
                    {
                        // The left part is handled by recursion and the right part by looping, so
                        // a long right-leaning sequence does not deepen the call stack.
                        var (first, rest, _) = sequence.Item;
                        acc = CollectParameterDeclarations(first, acc);
                        p = rest;
                        continue;
                    }
                case ParameterDeclaration._ParameterDeclaration declaration:
                    {
                        var (evaluation, name, typeDefinition, _) = declaration.Item;
                        var prefix = ((evaluation.Tag != ParameterEvaluation.Tags.ByReference) ? "" : "var ");
                        return ListModule.Append(
                            acc,
                            FSharpList<string>.Cons(
                                prefix + name.Name + ": " + Typex_TypeDefinition.TypeDefinitionToString(typeDefinition),
                                FSharpList<string>.Empty));
                    }
                // Any other parameter shape adds nothing and returns acc unchanged.
                default:
                    return acc;
            }
        }
    }

    /// <summary>
    /// Returns the list stored under key, creating and storing an empty one first if needed, so
    /// callers can Add to the result and the change is kept in the dictionary.
    /// </summary>
    internal static List<TValue> GetOrAddBucket<TKey, TValue>(
        Dictionary<TKey, List<TValue>> d, TKey key) where TKey : notnull
    {
        if (d.TryGetValue(key, out var l))
        { return l; }
        else
        {
            var list = new List<TValue>();
            d[key] = list;
            return list;
        }
    }

    /// <summary>
    /// Walks container nodes and sorts every trigger event found under a TriggerEvents section into
    /// one of the three collections passed in, which the caller owns.
    /// </summary>
    internal static void IndexTriggerEvents(
        Dictionary<string, List<OutlineTriggerEventInfo>> byField,
        Dictionary<string, List<OutlineTriggerEventInfo>> byAction,
        List<OutlineTriggerEventInfo> objLevel,
        OutlineTree tree)
    {
        switch (tree.Tag)
        {
            case OutlineTree.Tags.Section:
                {
                    var section = (OutlineTree.Section)tree;
                    if (section._kind.IsTriggerEvents)
                    {
                        // Only the direct TriggerEvent children of a TriggerEvents section are
                        // read; nodes nested deeper inside it are not visited.
                        foreach (var child in section._children)
                        {
                            if (child.Tag == OutlineTree.Tags.TriggerEvent)
                            {
                                var info = ((OutlineTree.TriggerEvent)child).item;
                                if (info.fieldNameOption != null)
                                {
                                    var host = info.fieldNameOption.Value;
                                    // Database triggers on a field go to byField; page triggers go
                                    // to byAction only for OnBeforeActionEvent and
                                    // OnAfterActionEvent, and every other page trigger goes to
                                    // byField.
                                    if (info.eventKind is OutlineTriggerEventKind.DatabaseTrigger)
                                    { GetOrAddBucket(byField, host).Add(info); }
                                    else
                                    {
                                        // Every event kind other than DatabaseTrigger is cast to
                                        // PageTrigger, and the cast throws InvalidCastException
                                        // for any other kind.
                                        var pageTrigger = (OutlineTriggerEventKind.PageTrigger)info.eventKind;
                                        switch (pageTrigger.item)
                                        {
                                            case PageTriggerEvent.OnBeforeActionEvent:
                                            case PageTriggerEvent.OnAfterActionEvent:
                                                { GetOrAddBucket(byAction, host).Add(info); break; }
                                            default:
                                                { GetOrAddBucket(byField, host).Add(info); break; }
                                        }
                                    }
                                }
                                else
                                { objLevel.Add(info); }
                            }
                        }
                    }
                    else
                    {
                        foreach (var child in section._children)
                            IndexTriggerEvents(byField, byAction, objLevel, child);
                    }
                    break;
                }
            case OutlineTree.Tags.Action:
                {
                    foreach (var child in ((OutlineTree.Action)tree)._children)
                        IndexTriggerEvents(byField, byAction, objLevel, child);
                    break;
                }
            case OutlineTree.Tags.ControlGroup:
                {
                    foreach (var child in ((OutlineTree.ControlGroup)tree)._children)
                        IndexTriggerEvents(byField, byAction, objLevel, child);
                    break;
                }
            case OutlineTree.Tags.FieldBlock:
                {
                    foreach (var child in ((OutlineTree.FieldBlock)tree)._children)
                        IndexTriggerEvents(byField, byAction, objLevel, child);
                    break;
                }
            case OutlineTree.Tags.DataItem:
                {
                    foreach (var child in ((OutlineTree.DataItem)tree)._children)
                        IndexTriggerEvents(byField, byAction, objLevel, child);
                    break;
                }
            case OutlineTree.Tags.ChangeSection:
                {
                    foreach (var child in ((OutlineTree.ChangeSection)tree)._children)
                        IndexTriggerEvents(byField, byAction, objLevel, child);
                    break;
                }
            // Leaf nodes such as Field and Control are not walked, because trigger events are
            // found only inside sections.
            default:
                break;
        }
    }

    /// <summary>
    /// Adds to hosts the names that can own field or action triggers, walking the same container
    /// kinds as IndexTriggerEvents.
    /// </summary>
    internal static void CollectTriggerHosts(HashSet<string> hosts, OutlineTree tree)
    {
        switch (tree.Tag)
        {
            case OutlineTree.Tags.Field:
                {
                    hosts.Add(((OutlineTree.Field)tree).item.fieldName);
                    break;
                }
            case OutlineTree.Tags.Control:
                {
                    var control = (OutlineTree.Control)tree;
                    // The comparison is ordinal and case-sensitive, so only controls whose kind
                    // text is exactly "Field" count as hosts.
                    if (string.Equals(control.item.controlKindText, "Field"))
                    {
                        hosts.Add(control.item.controlName);
                    }
                    break;
                }
            case OutlineTree.Tags.Section:
                {
                    foreach (var child in ((OutlineTree.Section)tree)._children)
                        CollectTriggerHosts(hosts, child);
                    break;
                }
            case OutlineTree.Tags.Action:
                {
                    var action = (OutlineTree.Action)tree;
                    // An action whose shape tag is 0 adds its own name and stops there; for any
                    // other shape only its children are searched.
                    if (action._shape.Tag == 0)
                    {
                        hosts.Add(action._name);
                    }
                    else
                    {
                        foreach (var child in action._children)
                            CollectTriggerHosts(hosts, child);
                    }
                    break;
                }
            case OutlineTree.Tags.ControlGroup:
                {
                    foreach (var child in ((OutlineTree.ControlGroup)tree)._children)
                        CollectTriggerHosts(hosts, child);
                    break;
                }
            case OutlineTree.Tags.FieldBlock:
                {
                    foreach (var child in ((OutlineTree.FieldBlock)tree)._children)
                        CollectTriggerHosts(hosts, child);
                    break;
                }
            case OutlineTree.Tags.DataItem:
                {
                    foreach (var child in ((OutlineTree.DataItem)tree)._children)
                        CollectTriggerHosts(hosts, child);
                    break;
                }
            case OutlineTree.Tags.ChangeSection:
                {
                    var change = (OutlineTree.ChangeSection)tree;
                    // A change section whose verb isMoveVerb accepts is skipped with all its
                    // children, so the nodes it moves add no host names.
                    if (isMoveVerb(change._verb))
                    { break; }
                    foreach (var child in change._children)
                        CollectTriggerHosts(hosts, child);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Writes one "//\\ graph:" line for procedure lk, or nothing when lk has no metrics entry;
    /// insights must be Some, because .Value on None throws.
    /// </summary>
    internal static void RenderInsightMetrics(
        IndentedWriter w,
        int lk,
        FSharpOption<FrozenDictionary<int, ProcedureInsightMetrics>> insights,
        Unit unit)
    {
        var metricsByProcedure = insights.Value;
        if (metricsByProcedure.TryGetValue(lk, out var metrics))
        {
            var parts = new List<string>();
            // Only positive totals are listed, for example commitTotal 2 with zero user actions
            // and zero publishers gives "Commit[2]".
            if (metrics.commitTotal > 0)
            {
                parts.Add("Commit[" + metrics.commitTotal.ToString(CultureInfo.InvariantCulture) + "]");
            }
            if (metrics.userActionTotal > 0)
            {
                parts.Add("UserAction[" + metrics.userActionTotal.ToString(CultureInfo.InvariantCulture) + "]");
            }
            if (metrics.eventPublisherTotal > 0)
            {
                parts.Add("EventPublisher[" + metrics.eventPublisherTotal.ToString(CultureInfo.InvariantCulture) + "]");
            }
            // Occurrences are grouped by label, the Choose step turns each group into a (kind,
            // count) pair or drops it, and the pairs are then ordered by rank.
            var ranked = ListModule.SortBy(
                RimdPlusRankMapper.SharedRimdPlusRankMapper,
                ListModule.Choose(
                    ClassifiedNodeCountPairer.SharedClassifiedNodeCountPairer,
                    ListModule.GroupBy(
                        NodeLabelClassifier.SharedNodeLabelClassifier,
                        metrics.rimdOccurrenceList)));
            foreach (var (rimd, count) in ranked)
            {
                parts.Add(rimd.ToString() + "[" + count.ToString(CultureInfo.InvariantCulture) + "]");
            }
            // If no total is positive and no pairs remain, no line is written at all.
            if (parts.Count > 0)
            {
                line(w, "//\\ graph: " + string.Join(" | ", parts));
            }
        }
    }

    internal static void RenderBodyMatchLine(IndentedWriter wi, int displacement, BodyMatchLine bml)
    {
        // Skipped takes precedence over context, and a line that is neither is marked as a match.
        var marker = bml.isSkipped ? "⊘" : bml.isContext ? "○" : "●";
        // Shifts the stored line number by displacement, so lineNo 5 with displacement 100 is
        // shown as "L105".
        var lineNumber = bml.lineNo + displacement;
        line(wi, "//\\ " + marker + " L" + lineNumber.ToString(CultureInfo.InvariantCulture) + ": " + bml.text);
    }

    internal static void RenderBodyMatchLines(
        IndentedWriter wi,
        int displacement,
        FSharpOption<int> prev,
        FSharpList<BodyMatchLine> rest)
    {
        // Writes each line and an elision marker before any gap; a null prev means the first line
        // gets no marker.
        foreach (var bml in rest)
        {
            // Consecutive lines print no marker, and lines that are out of order or repeated also
            // print none, because their difference is at most 1.
            if (prev != null && bml.lineNo - prev.Value > 1)
            {
                // For example, prev 10 and lineNo 14 give 3 elided lines, shown as "… 3 lines
                // elided …".
                var elided = bml.lineNo - prev.Value - 1;
                var elidedText = elided == 1
                    ? "1 line elided"
                    : elided.ToString(CultureInfo.InvariantCulture) + " lines elided";
                line(wi, "//\\ … " + elidedText + " …");
            }
            RenderBodyMatchLine(wi, displacement, bml);
            // prev is updated after every line so each gap is measured from the line printed just
            // before it.
            prev = FSharpOption<int>.Some(bml.lineNo);
        }
    }
}
