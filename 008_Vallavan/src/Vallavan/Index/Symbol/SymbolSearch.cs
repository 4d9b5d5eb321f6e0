/*
 * Walks the symbol tables of one indexed object and yields every member whose kind passes the
 * search's kind filter and whose name matches its query pattern, each paired with a PrismPath that
 * locates it. searchObject builds the object's own path step first, and a local iterator then
 * yields member results with paths relative to the object, one kind at a time in a fixed order.
 * PrependObjectStep adds the object step in front of each relative path. Triggers are found both
 * on the object itself and inside every container member, through ContainerSearch. All work is
 * lazy, so nothing is searched until the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Index.Symbol;

public static partial class SymbolSearch
{
    /// <summary>
    /// Returns a deferred sequence in which every path starts with this object's step. Results come
    /// grouped by kind in the order of the checks below, so a search for several kinds gets
    /// procedures first and request page triggers last.
    /// </summary>
    public static IEnumerable<ValueTuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>> searchObject(ObjectSymbolIndexNode objectNode, ObjectIndexSymbolSearch search)
    {
        // The per-kind symbol tables that the local iterator reads; it captures them when it runs,
        // not when searchObject returns.
        ObjectSymbolIndexNodeData data = objectNode.data;
        string nav;
        // A null option is F#'s None, so null here means the object has no namespace and takes the
        // unqualified branch.
        FSharpOption<QualifiedName> qualifiedName = objectNode.options.Namespace;
        if (qualifiedName != null)
        {
            QualifiedName namespaceName = qualifiedName.Value;
            // The object name is wrapped as an identifier with an all-zero position so it can join
            // the namespace identifiers as one qualified name.
            Identifier objectIdentifier = new Identifier(objectNode.options.Name, new Vallavan.Syntax.Position(0, 0, 0, 0));
            ImmutableArray<Identifier> identifiers = namespaceName.Identifiers;
            // ImmutableArray.Add returns a new array, so the namespace's own identifiers are left
            // unchanged. For namespace A.B and object name X, three identifiers are quoted
            // together.
            nav = PrismPathNameParser.DotQuoteQualifiedName(new QualifiedName(identifiers.Add(objectIdentifier)));
        }
        else
        {
            // With no namespace, only the bare object name is dot-quoted.
            nav = PrismPathNameParser.DotQuoteUnqualifiedName(objectNode.options.Name);
        }
        // The object type is cast to a step kind through its integer value, so this depends on
        // each ObjectType value having the same number as the matching PrismPathStepKind member.
        PrismPathStep objectStep = new PrismPathStep((PrismPathStepKind)(int)objectNode.options.NameRef.Type, PrismPathStepValue.NewName(nav));
        // Local iterator that yields paths relative to the object. Its body runs only when
        // PrependObjectStep enumerates it, and each kind block is gated by SymbolKindMatches so
        // unwanted kinds cost no lookup.
        IEnumerable<Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>> matchObjectChildren()
        {
            // An empty kind filter lets every block below run, so a search with no filter returns
            // every kind that matches the pattern.
            if (SymbolKindMatches(search, SymbolKind.Procedure))
            {
                // The procedure table maps a name to an array of overloads, so one pattern hit can
                // yield several results, one for each overload.
                foreach (ImmutableArray<ProcedureSymbolNode<SymbolContext>> overloads in QueryTools.search<ImmutableArray<ProcedureSymbolNode<SymbolContext>>>(data.procedureSymbols, search.QueryPattern))
                {
                    foreach (ProcedureSymbolNode<SymbolContext> procedure in overloads)
                    {
                        // Every overload starts with the same Procedure step, and the overload
                        // step added below is what sets them apart.
                        PrismPath path = SingleStepPath(PrismPathStepKind.Procedure, procedure.identifier.Name);
                        // The overload is looked up by name and by the start index of its
                        // identifier, so two overloads with the same name resolve to different
                        // indexes. When the lookup finds none, the path keeps only the Procedure
                        // step.
                        FSharpValueOption<int> overloadIndex = objectNode.TryProcedureOverloadIndex(procedure.identifier.Name, procedure.identifier.Position.StartIndex);
                        if (overloadIndex.IsSome)
                        {
                            PrismPathStep overloadStep = new PrismPathStep(PrismPathStepKind.Overload, PrismPathStepValue.NewIndex(overloadIndex.Value));
                            // op_Append copies the one-step list and adds the overload step at its
                            // end, giving [Procedure name, Overload n].
                            path = new PrismPath(Operators.op_Append(path.Steps, FSharpList<PrismPathStep>.Cons(overloadStep, FSharpList<PrismPathStep>.Empty)));
                        }
                        // The declaration range comes from the object node, which falls back to a
                        // default when it has no range for this procedure.
                        yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(ObjectIndexSearchResult<SymbolContext>.NewProcedureIndex(procedure, objectNode.TryDeclarationRangeOrDefault(procedure)), path);
                    }
                }
            }
            if (SymbolKindMatches(search, SymbolKind.Event))
            {
                foreach (EventSymbolNode<SymbolContext> eventNode in QueryTools.search<EventSymbolNode<SymbolContext>>(data.eventSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewEventIndex(eventNode, objectNode.TryDeclarationRangeOrDefault(eventNode));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.Event, eventNode.identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.Field))
            {
                foreach (FieldSymbolNode<SymbolContext> field in QueryTools.search<FieldSymbolNode<SymbolContext>>(data.fieldSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewFieldIndex(field, objectNode.TryDeclarationRangeOrDefault(field));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.Field, field.identifier.Name));
                }
            }
            // System fields are searched only on tables, and even a filter that names SystemField
            // yields nothing for any other object type.
            if (SymbolKindMatches(search, SymbolKind.SystemField) && objectNode.options.NameRef.Type == ObjectType.Table)
            {
                // The system fields come from the symbol index for the object's module and are
                // filtered lazily by name through SystemFieldNameFilter, not through
                // QueryTools.search.
                IEnumerable<Vallavan.Syntax.SystemField> systemFields = SeqModule.Filter<Vallavan.Syntax.SystemField>(new SystemFieldNameFilter(search), search.SymbolIndex.SystemFields(objectNode.options.ModuleId));
                foreach (Vallavan.Syntax.SystemField systemField in systemFields)
                {
                    // System fields have no declaration in the object, so each one gets a fresh
                    // context that names the owning object, and its result carries no declaration
                    // range.
                    SymbolContext context = SymbolContext.NewObject(objectNode.options.QualifiedNameRef);
                    SystemFieldSymbolNode<SymbolContext> systemFieldNode = new SystemFieldSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(context), systemField);
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(ObjectIndexSearchResult<SymbolContext>.NewSystemFieldIndex(systemFieldNode), SingleStepPath(PrismPathStepKind.SystemField, systemField.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.Key))
            {
                foreach (KeySymbolNode<SymbolContext> key in QueryTools.search<KeySymbolNode<SymbolContext>>(data.keySymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewKeyIndex(key, objectNode.TryDeclarationRangeOrDefault(key));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.Key, key.identifier.Name));
                }
            }
            // Field group matches use the object's table path, as the comment below says, because
            // their relative path is empty.
            if (SymbolKindMatches(search, SymbolKind.FieldGroup))
            {
                foreach (FieldGroupSymbolNode<SymbolContext> fieldGroup in QueryTools.search<FieldGroupSymbolNode<SymbolContext>>(data.fieldGroupSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewFieldGroupIndex(fieldGroup, objectNode.TryDeclarationRangeOrDefault(fieldGroup));
                    // No lookup answers a field group (no declaration of one is kept), so its path is the table's.
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, new PrismPath(FSharpList<PrismPathStep>.Empty));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.Control))
            {
                foreach (IPageControlSymbolNode<SymbolContext> control in QueryTools.search<IPageControlSymbolNode<SymbolContext>>(data.pageControlSymbols, search.QueryPattern))
                {
                    // Controls whose identifier starts at or beyond this fixed index are left out
                    // of the results altogether.
                    if (control.Identifier.Position.StartIndex < 8388608)
                    {
                        ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewPageControlIndex(control, objectNode.TryDeclarationRangeOrDefault(control));
                        // Area controls are placed under the request page when the object has one;
                        // other controls get a single Control step.
                        PrismPath path = (control is PageControlAreaSymbolNode<SymbolContext>) ? RequestPageScopedPath(data, control.Identifier.Name) : SingleStepPath(PrismPathStepKind.Control, control.Identifier.Name);
                        yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, path);
                    }
                }
            }
            if (SymbolKindMatches(search, SymbolKind.Action))
            {
                foreach (IPageActionSymbolNode<SymbolContext> action in QueryTools.search<IPageActionSymbolNode<SymbolContext>>(data.pageActionSymbols, search.QueryPattern))
                {
                    // Actions use the same start-index cutoff as controls.
                    if (action.Identifier.Position.StartIndex < 8388608)
                    {
                        ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewPageActionIndex(action, objectNode.TryDeclarationRangeOrDefault(action));
                        // Action areas share the request-page placement used for control areas.
                        PrismPath path = (action is PageActionAreaSymbolNode<SymbolContext>) ? RequestPageScopedPath(data, action.Identifier.Name) : SingleStepPath(PrismPathStepKind.Action, action.Identifier.Name);
                        yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, path);
                    }
                }
            }
            if (SymbolKindMatches(search, SymbolKind.View))
            {
                foreach (PageViewSymbolNode<SymbolContext> view in QueryTools.search<PageViewSymbolNode<SymbolContext>>(data.pageViewSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewPageViewIndex(view, objectNode.TryDeclarationRangeOrDefault(view));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.View, view.identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.AnalysisView))
            {
                foreach (AnalysisViewSymbolNode<SymbolContext> analysisView in QueryTools.search<AnalysisViewSymbolNode<SymbolContext>>(data.analysisViewSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewAnalysisViewIndex(analysisView, objectNode.TryDeclarationRangeOrDefault(analysisView));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.AnalysisView, analysisView.identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.ReportDataItem))
            {
                foreach (ReportDataItemSymbolNode<SymbolContext> dataItem in QueryTools.search<ReportDataItemSymbolNode<SymbolContext>>(data.reportDataItemSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewReportDataItemIndex(dataItem, objectNode.TryDeclarationRangeOrDefault(dataItem));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.DataItem, dataItem.identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.ReportColumn))
            {
                foreach (ReportColumnSymbolNode<SymbolContext> column in QueryTools.search<ReportColumnSymbolNode<SymbolContext>>(data.reportColumnSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewReportColumnIndex(column, objectNode.TryDeclarationRangeOrDefault(column));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.Column, column.identifier.Name));
                }
            }
            // Query data items, columns and filters are built without a declaration range, unlike
            // the other kinds.
            if (SymbolKindMatches(search, SymbolKind.QueryDataItem))
            {
                foreach (QueryDataItemSymbolNode<SymbolContext> dataItem in QueryTools.search<QueryDataItemSymbolNode<SymbolContext>>(data.queryDataItemSymbols, search.QueryPattern))
                {
                    // Query data items use the same DataItem step kind as report data items, and
                    // the object step before it tells them apart.
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewQueryDataItemIndex(dataItem);
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.DataItem, dataItem.identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.QueryColumn))
            {
                foreach (QueryColumnSymbolNode<SymbolContext> column in QueryTools.search<QueryColumnSymbolNode<SymbolContext>>(data.queryColumnSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewQueryColumnIndex(column);
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.Column, column.identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.QueryFilter))
            {
                foreach (QueryFilterSymbolNode<SymbolContext> filter in QueryTools.search<QueryFilterSymbolNode<SymbolContext>>(data.queryFilterSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewQueryFilterIndex(filter);
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.Filter, filter.identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.EnumValue))
            {
                foreach (EnumValueSymbolNode<SymbolContext> enumValue in QueryTools.search<EnumValueSymbolNode<SymbolContext>>(data.enumValueSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewEnumValueIndex(enumValue, objectNode.TryDeclarationRangeOrDefault(enumValue));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.EnumValue, enumValue.identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.XmlPortTableElement))
            {
                foreach (XmlPortTableElementSymbolNode<SymbolContext> element in QueryTools.search<XmlPortTableElementSymbolNode<SymbolContext>>(data.xmlPortTableElementSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewXmlPortTableElementIndex(element, objectNode.TryDeclarationRangeOrDefault(element));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.TableElement, element.identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.XmlPortTextElement))
            {
                foreach (XmlPortTextElementSymbolNode<SymbolContext> element in QueryTools.search<XmlPortTextElementSymbolNode<SymbolContext>>(data.xmlPortTextElementSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewXmlPortTextElementIndex(element, objectNode.TryDeclarationRangeOrDefault(element));
                    // The XmlPort element and attribute nodes are cast to their declaration base
                    // type to reach the identifier name, here and in the blocks that follow.
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.TextElement, ((AbstractDeclarationSymbolNode<SymbolContext>)element).identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.XmlPortFieldElement))
            {
                foreach (XmlPortFieldElementSymbolNode<SymbolContext> element in QueryTools.search<XmlPortFieldElementSymbolNode<SymbolContext>>(data.xmlPortFieldElementSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewXmlPortFieldElementIndex(element, objectNode.TryDeclarationRangeOrDefault(element));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.FieldElement, ((AbstractDeclarationSymbolNode<SymbolContext>)element).identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.XmlPortTextAttribute))
            {
                foreach (XmlPortTextAttributeSymbolNode<SymbolContext> attribute in QueryTools.search<XmlPortTextAttributeSymbolNode<SymbolContext>>(data.xmlPortTextAttributeSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewXmlPortTextAttributeIndex(attribute, objectNode.TryDeclarationRangeOrDefault(attribute));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.TextAttribute, ((AbstractDeclarationSymbolNode<SymbolContext>)attribute).identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.XmlPortFieldAttribute))
            {
                foreach (XmlPortFieldAttributeSymbolNode<SymbolContext> attribute in QueryTools.search<XmlPortFieldAttributeSymbolNode<SymbolContext>>(data.xmlPortFieldAttributeSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewXmlPortFieldAttributeIndex(attribute, objectNode.TryDeclarationRangeOrDefault(attribute));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.FieldAttribute, ((AbstractDeclarationSymbolNode<SymbolContext>)attribute).identifier.Name));
                }
            }
            if (SymbolKindMatches(search, SymbolKind.DotNetType))
            {
                foreach (DotNetTypeSymbolNode<SymbolContext> dotNetType in QueryTools.search<DotNetTypeSymbolNode<SymbolContext>>(data.dotNetTypeSymbols, search.QueryPattern))
                {
                    // The path name for a .NET type comes from the reference identifier worked out
                    // from its identifier, alias and type expression, not from the declared
                    // identifier itself.
                    FSharpOption<Vallavan.Syntax.Identifier> referenceId = DotNetTypeSymbolNode<SymbolContext>.TryReferenceId(dotNetType.identifier, dotNetType.alias, dotNetType.typeExpression);
                    // A None result means no reference name could be found, so the type is
                    // skipped. A matching .NET type that has no reference identifier yields no
                    // result.
                    if (referenceId == null)
                    {
                        continue;
                    }
                    Vallavan.Syntax.Identifier reference = referenceId.Value;
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewDotNetTypeIndex(dotNetType, objectNode.TryDeclarationRangeOrDefault(dotNetType));
                    // The path uses the reference name while the result keeps the whole node.
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.DotNetType, reference.Name));
                }
            }
            // Trigger search has two parts. Triggers declared on the object itself are matched
            // first, and then every container kind below is walked in turn and its triggers are
            // matched by ContainerSearch.
            if (SymbolKindMatches(search, SymbolKind.Trigger))
            {
                foreach (TriggerSymbolNode<SymbolContext> trigger in QueryTools.search<TriggerSymbolNode<SymbolContext>>(data.triggerSymbols, search.QueryPattern))
                {
                    ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewTriggerIndex(trigger, objectNode.TryDeclarationRangeOrDefault(trigger));
                    yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, SingleStepPath(PrismPathStepKind.Trigger, trigger.identifier.Name));
                }
                // All fields are walked whatever their names, because the pattern is applied to
                // trigger names inside ContainerSearch and not to the container. A field named
                // Amount that has a matching trigger still yields that trigger.
                foreach (FieldSymbolNode<SymbolContext> field in (IEnumerable<FieldSymbolNode<SymbolContext>>)data.fieldSymbols.Values)
                {
                    string name = field.identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.Field, PrismPathStepValue.NewName(name)), field))
                    {
                        yield return match;
                    }
                }
                // Modify containers use the Modify step kind, so a trigger on a modified field is
                // reached through the Modify name and not through a Field step.
                foreach (ModifyFieldSymbolNode<SymbolContext> modifyField in (IEnumerable<ModifyFieldSymbolNode<SymbolContext>>)data.modifyFieldSymbols.Values)
                {
                    string name = modifyField.identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.Modify, PrismPathStepValue.NewName(name)), modifyField))
                    {
                        yield return match;
                    }
                }
                // Every page control is treated as a container here, with no start-index cutoff,
                // unlike the Control kind search above.
                foreach (IPageControlSymbolNode<SymbolContext> control in (IEnumerable<IPageControlSymbolNode<SymbolContext>>)data.pageControlSymbols.Values)
                {
                    string name = control.Identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.Control, PrismPathStepValue.NewName(name)), control))
                    {
                        yield return match;
                    }
                }
                foreach (IPageActionSymbolNode<SymbolContext> action in (IEnumerable<IPageActionSymbolNode<SymbolContext>>)data.pageActionSymbols.Values)
                {
                    // Only actions that are containers can hold triggers, so any other action is
                    // skipped.
                    if (action is not IContainerSymbolNode<SymbolContext> container) continue;
                    string name = action.Identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.Action, PrismPathStepValue.NewName(name)), container))
                    {
                        yield return match;
                    }
                }
                // Modified controls and modified actions also take a Modify step, the same step
                // kind used for modified fields.
                foreach (ModifyControlSymbolNode<SymbolContext> modifyControl in (IEnumerable<ModifyControlSymbolNode<SymbolContext>>)data.modifyControlSymbols.Values)
                {
                    string name = modifyControl.identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.Modify, PrismPathStepValue.NewName(name)), modifyControl))
                    {
                        yield return match;
                    }
                }
                foreach (ModifyActionSymbolNode<SymbolContext> modifyAction in (IEnumerable<ModifyActionSymbolNode<SymbolContext>>)data.modifyActionSymbols.Values)
                {
                    string name = modifyAction.identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.Modify, PrismPathStepValue.NewName(name)), modifyAction))
                    {
                        yield return match;
                    }
                }
                // Report data items are walked as containers, so their triggers sit below a
                // DataItem step.
                foreach (ReportDataItemSymbolNode<SymbolContext> dataItem in (IEnumerable<ReportDataItemSymbolNode<SymbolContext>>)data.reportDataItemSymbols.Values)
                {
                    string name = dataItem.identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.DataItem, PrismPathStepValue.NewName(name)), dataItem))
                    {
                        yield return match;
                    }
                }
                foreach (ModifyReportDataItemSymbolNode<SymbolContext> modifyDataItem in (IEnumerable<ModifyReportDataItemSymbolNode<SymbolContext>>)data.modifyReportDataItemSymbols.Values)
                {
                    string name = modifyDataItem.identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.Modify, PrismPathStepValue.NewName(name)), modifyDataItem))
                    {
                        yield return match;
                    }
                }
                // XmlPort table elements, text elements, text attributes, field elements and field
                // attributes are walked in that order, each under its own step kind.
                foreach (XmlPortTableElementSymbolNode<SymbolContext> element in (IEnumerable<XmlPortTableElementSymbolNode<SymbolContext>>)data.xmlPortTableElementSymbols.Values)
                {
                    string name = element.identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.TableElement, PrismPathStepValue.NewName(name)), element))
                    {
                        yield return match;
                    }
                }
                foreach (XmlPortTextElementSymbolNode<SymbolContext> element in (IEnumerable<XmlPortTextElementSymbolNode<SymbolContext>>)data.xmlPortTextElementSymbols.Values)
                {
                    string name = ((AbstractDeclarationSymbolNode<SymbolContext>)element).identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.TextElement, PrismPathStepValue.NewName(name)), element))
                    {
                        yield return match;
                    }
                }
                foreach (XmlPortTextAttributeSymbolNode<SymbolContext> attribute in (IEnumerable<XmlPortTextAttributeSymbolNode<SymbolContext>>)data.xmlPortTextAttributeSymbols.Values)
                {
                    string name = ((AbstractDeclarationSymbolNode<SymbolContext>)attribute).identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.TextAttribute, PrismPathStepValue.NewName(name)), attribute))
                    {
                        yield return match;
                    }
                }
                foreach (XmlPortFieldElementSymbolNode<SymbolContext> element in (IEnumerable<XmlPortFieldElementSymbolNode<SymbolContext>>)data.xmlPortFieldElementSymbols.Values)
                {
                    string name = ((AbstractDeclarationSymbolNode<SymbolContext>)element).identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.FieldElement, PrismPathStepValue.NewName(name)), element))
                    {
                        yield return match;
                    }
                }
                foreach (XmlPortFieldAttributeSymbolNode<SymbolContext> attribute in (IEnumerable<XmlPortFieldAttributeSymbolNode<SymbolContext>>)data.xmlPortFieldAttributeSymbols.Values)
                {
                    string name = ((AbstractDeclarationSymbolNode<SymbolContext>)attribute).identifier.Name;
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.FieldAttribute, PrismPathStepValue.NewName(name)), attribute))
                    {
                        yield return match;
                    }
                }
                // The request page is searched last and only when the object has one. Its triggers
                // sit below a RequestPage step named by the request page keyword.
                FSharpOption<Tuple<RequestPageSymbolNode<SymbolContext>, ValueTuple<int, int>>> request = data.requestPageInfo;
                if (request != null)
                {
                    RequestPageSymbolNode<SymbolContext> requestPage = request.Value.Item1;
                    // The request page step uses the name of the keyword identifier, because the
                    // request page has no name of its own, and RequestPageScopedPath uses the same
                    // name for areas.
                    foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> match in ContainerSearch(search, objectNode, new PrismPathStep(PrismPathStepKind.RequestPage, PrismPathStepValue.NewName(requestPage.keywordId.Name)), requestPage))
                    {
                        yield return match;
                    }
                }
            }
        }
        // The local iterator is handed over without being enumerated, so the object step is added
        // lazily, one result at a time.
        return PrependObjectStep(matchObjectChildren(), objectStep);
    }

    /// <summary>Prepends the object's own step onto the path of each result.</summary>
    private static IEnumerable<ValueTuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>> PrependObjectStep(IEnumerable<Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>> results, PrismPathStep objectStep)
    {
        // Runs one pass over the relative results and keeps their order, changing only the tuple
        // type and the path.
        foreach (Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath> result in results)
        {
            // For a field trigger the relative path [Field Name, Trigger OnValidate] becomes
            // [object step, Field Name, Trigger OnValidate].
            yield return new ValueTuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result.Item1, PrependStep(objectStep).Invoke(result.Item2));
        }
    }

    /// <summary>Prepends a step onto the accumulated path.</summary>
    internal static FSharpFunc<PrismPath, PrismPath> PrependStep(PrismPathStep step)
    {
        // A new function object is made on each call. It holds the step and adds it in front when
        // invoked.
        return new PrependStepFunction(step);
    }

    /// <summary>Yields the triggers of a container whose names match the search pattern, below the container's step.</summary>
    internal static IEnumerable<Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>> ContainerSearch(ObjectIndexSymbolSearch search, ObjectSymbolIndexNode objectNode, PrismPathStep parentStep, IContainerSymbolNode<SymbolContext> node)
    {
        // Only triggers directly on this node are checked, with no recursion into nested
        // containers. A node with no triggers yields nothing.
        foreach (TriggerSymbolNode<SymbolContext> trigger in node.Triggers)
        {
            // The query pattern is applied to the trigger's name only, never to the container's
            // name.
            if (search.QueryPattern.IsMatch(trigger.identifier.Name))
            {
                ObjectIndexSearchResult<SymbolContext> result = ObjectIndexSearchResult<SymbolContext>.NewTriggerIndex(trigger, objectNode.TryDeclarationRangeOrDefault(trigger));
                PrismPath path = SingleStepPath(PrismPathStepKind.Trigger, trigger.identifier.Name);
                // The container step goes before the Trigger step here. When this is called from
                // searchObject, the object step is added later by PrependObjectStep.
                yield return new Tuple<ObjectIndexSearchResult<SymbolContext>, PrismPath>(result, PrependStep(parentStep).Invoke(path));
            }
        }
    }

    /// <summary>An empty kind filter, or one holding the kind or Any, accepts the kind.</summary>
    internal static bool SymbolKindMatches(ObjectIndexSymbolSearch search, SymbolKind x)
    {
        // The filter is read from the search each time, so every kind block in searchObject
        // consults the same array.
        ImmutableArray<SymbolKind> kinds = search.KindFilter;
        // An empty filter means no restriction, so every kind is accepted.
        if (kinds.Length == 0)
        {
            return true;
        }
        // Example: with a filter of [Field], a check for Field is true here, while a check for
        // Procedure falls through and is false unless Any is also in the filter.
        if (kinds.Contains(x))
        {
            return true;
        }
        // Any in the filter accepts every kind, even when the kind asked for is not listed.
        return kinds.Contains(SymbolKind.Any);
    }

    /// <summary>Builds the path of an area, placed below the request page when the object has one.</summary>
    internal static PrismPath RequestPageScopedPath(ObjectSymbolIndexNodeData data, string name)
    {
        // The area path depends on whether the object has a request page, and controls and actions
        // share this one rule.
        FSharpOption<Tuple<RequestPageSymbolNode<SymbolContext>, ValueTuple<int, int>>> request = data.requestPageInfo;
        if (request == null)
        {
            // With no request page the area path is the single step [Area name].
            return SingleStepPath(PrismPathStepKind.Area, name);
        }
        RequestPageSymbolNode<SymbolContext> requestPage = request.Value.Item1;
        PrismPath areaPath = SingleStepPath(PrismPathStepKind.Area, name);
        string requestPageName = requestPage.keywordId.Name;
        // With a request page the path becomes [RequestPage keyword name, Area name], and the
        // object step is added in front later.
        return PrependStep(new PrismPathStep(PrismPathStepKind.RequestPage, PrismPathStepValue.NewName(requestPageName))).Invoke(areaPath);
    }

    /// <summary>Prepends a step onto the accumulated path.</summary>
    [global::System.Serializable]
    internal sealed class PrependStepFunction : FSharpFunc<PrismPath, PrismPath>
    {
        /// <summary>
        /// The step that Invoke puts in front. It is set once when the function object is made.
        /// </summary>
        public PrismPathStep step;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PrependStepFunction(PrismPathStep step) { this.step = step; }

        /// <summary>
        /// Returns a new path and leaves the accumulated one untouched.
        /// </summary>
        public override PrismPath Invoke(PrismPath accumulated)
        {
            // F# lists are immutable, so Cons adds the step in front without copying the rest of
            // the list, and the new path shares the accumulated steps.
            return new PrismPath(FSharpList<PrismPathStep>.Cons(step, accumulated.Steps));
        }
    }

    /// <summary>Accepts system fields whose names match the search pattern.</summary>
    [global::System.Serializable]
    internal sealed class SystemFieldNameFilter : FSharpFunc<Vallavan.Syntax.SystemField, bool>
    {
        /// <summary>
        /// The search whose query pattern decides which system fields pass.
        /// </summary>
        public ObjectIndexSymbolSearch search;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SystemFieldNameFilter(ObjectIndexSymbolSearch search) { this.search = search; }

        /// <summary>
        /// Used as the predicate for SeqModule.Filter, so it is called once for each system field
        /// as the filtered sequence is enumerated.
        /// </summary>
        public override bool Invoke(Vallavan.Syntax.SystemField field)
        {
            // Matches on the system field's name alone, with the same pattern the other kinds use.
            return search.QueryPattern.IsMatch(field.Name);
        }
    }
}
