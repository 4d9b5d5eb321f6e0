/*
 * Converts parsed permission, property, report data item, column and dataset-change trees into
 * flat F# lists of OutlineTree nodes, and assigns overload ordinals to procedure outlines. Each
 * tree is binary: its Sequence case holds a left and a right subtree, and its leaves carry the
 * entries. The stack-based walkers pop the right subtree first and prepend each leaf to the
 * accumulator, so results come out in left-to-right order without a reverse step, while the data
 * item walkers recurse and append instead. The src value is passed unchanged into every node
 * built, and walkPermissionsFromBody and walkDataSetChanges delegate to the other walkers.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text.Json;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class OutlineQuery
{
    /// <summary>
    /// Flattens a permission tree into Permission nodes in source order. Example: Seq(A, B) pushes
    /// A then B, pops B so acc is [B], then pops A so acc is [A; B].
    /// </summary>
    internal static FSharpList<OutlineTree> walkPermTree(Permission root, FSharpOption<int> src)
    {
        Stack<Permission> stack = new Stack<Permission>();
        stack.Push(root);
        FSharpList<OutlineTree> acc = FSharpList<OutlineTree>.Empty;
        while (stack.Count > 0)
        {
            Permission perms = stack.Pop();
            if (perms is Permission.PermissionSequence permissionSequence)
            {
                var value = permissionSequence.Item;
                Permission item = value.Item2;
                Permission item2 = value.Item1;
                // Item1 is pushed under Item2 so that Item2 is popped first; together with
                // prepending each leaf to acc, this keeps the left subtree's entries ahead of the
                // right's.
                stack.Push(item2);
                stack.Push(item);
            }
            else if (perms is Permission._Permission permission)
            {
                Permission._Permission perm = permission;
                PermissionInfo permissionInfo = perm.Item.Item1;
                string text;
                // An F# None option is represented as null, so the type pattern fails and the
                // permission is labelled "*"; otherwise the name comes from refName.
                if (permissionInfo.Reference is not FSharpOption<Reference> option)
                {
                    text = "*";
                }
                else
                {
                    Reference value2 = option.Value;
                    text = refName(value2);
                }
                string referenceName = text;
                acc = FSharpList<OutlineTree>.Cons(OutlineTree.NewPermission(new OutlinePermissionInfo(permissionInfo.Identifier.Name, referenceName, permissionInfo.Permissions, src)), acc);
            }
        }
        return acc;
    }
    /// <summary>
    /// Collects Permission nodes from every PermissionProperty in a property tree, using the same
    /// right-first stack walk; all other property kinds are skipped.
    /// </summary>
    internal static FSharpList<OutlineTree> walkPermissionsFromBody(Property root, FSharpOption<int> src)
    {
        Stack<Property> stack = new Stack<Property>();
        stack.Push(root);
        FSharpList<OutlineTree> acc = FSharpList<OutlineTree>.Empty;
        while (stack.Count > 0)
        {
            Property s = stack.Pop();
            switch (s.Tag)
            {
                case Property.Tags.PropertySequence:
                    var propertySequence = (Property.PropertySequence)s;
                    var value = propertySequence.Item;
                    Property item = value.Item2;
                    Property item2 = value.Item1;
                    stack.Push(item2);
                    stack.Push(item);
                    break;
                case Property.Tags.PermissionProperty:
                    var permProp = (Property.PermissionProperty)s;
                    var value2 = permProp.Item;
                    Permission item3 = value2.Item2;
                    // Each property's whole permission list is prepended, and since properties are
                    // visited right to left, the final list still follows source order.
                    acc = Operators.op_Append<OutlineTree>(walkPermTree(item3, src), acc);
                    break;
                default:
                    break;
            }
        }
        return acc;
    }
    /// <summary>
    /// Recursively flattens data items, appending the left result before the right. A leaf yields
    /// one DataItem node named after its identifier, carrying the table reference's name, with its
    /// triggers followed by its nested elements as children. Any other case yields an empty list.
    /// </summary>
    internal static FSharpList<OutlineTree> walkReportDataItems(ReportDataItems items, FSharpOption<int> src)
    {
        if (items is ReportDataItems.ReportDataItemsSequence reportDataItemsSequence)
        {
            var value = reportDataItemsSequence.Item;
            ReportDataItems item = value.Item1;
            ReportDataItems item2 = value.Item2;
            return Operators.op_Append<OutlineTree>(walkReportDataItems(item, src), walkReportDataItems(item2, src));
        }
        else if (items is ReportDataItems.ReportDataItem reportDataItem)
        {
            var value = reportDataItem.Item;
            FSharpList<OutlineTree> triggers = walkTriggers(value.Properties, src);
            FSharpList<OutlineTree> branch = walkReportDataItemElements(value.Elements, src);
            string name = value.Identifier.Name;
            ObjectReference table = value.Table;
            return FSharpList<OutlineTree>.Cons(OutlineTree.NewDataItem(name, FSharpOption<string>.Some(refName(table.Reference)), Operators.op_Append<OutlineTree>(triggers, branch), src), FSharpList<OutlineTree>.Empty);
        }
        return FSharpList<OutlineTree>.Empty;
    }
    /// <summary>
    /// Handles the elements inside a data item the same way walkReportDataItems handles data items.
    /// Columns become ReportColumn nodes with their source expression formatted as text, nested
    /// data items recurse through walkTriggers and this method again, and other element kinds
    /// produce nothing.
    /// </summary>
    internal static FSharpList<OutlineTree> walkReportDataItemElements(ReportDataItemElement elements, FSharpOption<int> src)
    {
        if (elements is ReportDataItemElement.ReportDataItemElementSequence reportDataItemElementSequence)
        {
            var (f, s) = reportDataItemElementSequence.Item;
            FSharpList<OutlineTree> first = walkReportDataItemElements(f, src), second = walkReportDataItemElements(s, src);
            return Operators.op_Append<OutlineTree>(first, second);
        }
        else if (elements is ReportDataItemElement.ReportElementCase single)
        {
            if (single.Item is ReportElement.Column col)
            {
                var column = col.Item;
                return FSharpList<OutlineTree>.Cons(OutlineTree.NewReportColumn(new OutlineReportColumnInfo(column.Identifier.Name, AlCode.formatExpression(column.SourceExpression), src)), FSharpList<OutlineTree>.Empty);
            }
            else if (single.Item is ReportElement.DataItem dataItem)
            {
                var value = dataItem.Item;
                FSharpList<OutlineTree> triggers = walkTriggers(value.Properties, src);
                FSharpList<OutlineTree> branch = walkReportDataItemElements(value.Elements, src);
                string name = value.Identifier.Name;
                ObjectReference table = value.Table;
                return FSharpList<OutlineTree>.Cons(OutlineTree.NewDataItem(name, FSharpOption<string>.Some(refName(table.Reference)), Operators.op_Append<OutlineTree>(triggers, branch), src), FSharpList<OutlineTree>.Empty);
            }
        }
        return FSharpList<OutlineTree>.Empty;
    }
    /// <summary>
    /// Same stack walk as walkPermTree, producing one ReportColumn node per column in source order;
    /// the AddColumns branch of walkDataSetChanges calls it.
    /// </summary>
    internal static FSharpList<OutlineTree> walkReportColumns(ReportColumns root, FSharpOption<int> src)
    {
        Stack<ReportColumns> stack = new Stack<ReportColumns>();
        stack.Push(root);
        FSharpList<OutlineTree> acc = FSharpList<OutlineTree>.Empty;
        while (stack.Count > 0)
        {
            ReportColumns x = stack.Pop();
            if (x is ReportColumns.ReportColumnsSequence reportColumnsSequence)
            {
                var value = reportColumnsSequence.Item;
                ReportColumns item = value.Item2;
                ReportColumns item2 = value.Item1;
                stack.Push(item2);
                stack.Push(item);
            }
            else if (x is ReportColumns.ReportColumn reportColumn)
            {
                ReportColumns.ReportColumn column = reportColumn;
                ReportColumn rc = column.Item;
                acc = FSharpList<OutlineTree>.Cons(OutlineTree.NewReportColumn(new OutlineReportColumnInfo(rc.Identifier.Name, AlCode.formatExpression(rc.SourceExpression), src)), acc);
            }
        }
        return acc;
    }
    /// <summary>
    /// Walks dataset changes in source order, turning each into zero or more ChangeSection nodes;
    /// change kinds other than AddColumns, Modify and AddDataItems are skipped.
    /// </summary>
    internal static FSharpList<OutlineTree> walkDataSetChanges(DataSetChange root, FSharpOption<int> src)
    {
        Stack<DataSetChange> stack = new Stack<DataSetChange>();
        stack.Push(root);
        FSharpList<OutlineTree> acc = FSharpList<OutlineTree>.Empty;
        while (stack.Count > 0)
        {
            DataSetChange change = stack.Pop();
            if (change is DataSetChange.DataSetChangeSequence dataSetChangeSequence)
            {
                var seq = dataSetChangeSequence;
                var value = seq.Item;
                DataSetChange item = value.Item2;
                DataSetChange item2 = value.Item1;
                stack.Push(item2);
                stack.Push(item);
            }
            else if (change is DataSetChange._DataSetChange datasetChange)
            {
                var fsharpOptionConc = datasetChange.Item;
                ConcreteDataSetChange ch = fsharpOptionConc.Item1;
                if(ch is ConcreteDataSetChange.AddColumns addClm)
                {
                    Identifier target = addClm.Item.Item1;
                    FSharpList<OutlineTree> columns = walkReportColumns(addClm.Item.Item2, src);
                    // An F# list is empty exactly when its TailOrNull is null, so the section is
                    // emitted only when at least one column was found and no empty section is left
                    // behind.
                    if (columns.TailOrNull != null)
                    {
                        acc = FSharpList<OutlineTree>.Cons(OutlineTree.NewChangeSection(ChangeVerb.Add, FSharpOption<string>.Some(target.Name), columns, src), acc);
                    }
                }
                else if (ch is ConcreteDataSetChange.Modify m)
                {
                    // modifySection returns a list, which is prepended whole so that right-to-left
                    // visiting still yields source order.
                    acc = Operators.op_Append<OutlineTree>(modifySection(m.Item.Item1, m.Item.Item2, src), acc);
                }
                else if(ch is ConcreteDataSetChange.AddDataItems ad)
                {
                    ChangeVerb verb;
                    // Maps the positioning case to a verb; every tag other than Before, First and
                    // Last falls to AddAfter.
                    switch (ad.Item.Item1.Tag)
                    {
                        case Positioning.Tags.Before:
                            verb = ChangeVerb.AddBefore;
                            break;
                        case Positioning.Tags.First:
                            verb = ChangeVerb.AddFirst;
                            break;
                        case Positioning.Tags.Last:
                            verb = ChangeVerb.AddLast;
                            break;
                        default:
                            verb = ChangeVerb.AddAfter;
                            break;
                    }
                    ReportDataItems item3 = ad.Item.Item3;
                    // Item2 is the identifier whose name becomes the section's target.
                    Identifier item4 = ad.Item.Item2;
                    FSharpList<OutlineTree> items = walkReportDataItems(item3, src);
                    // Same emptiness test as for added columns: a data item addition that yields
                    // no nodes is dropped.
                    if (items.TailOrNull != null)
                    {
                        acc = (FSharpList<OutlineTree>.Cons(OutlineTree.NewChangeSection(verb, FSharpOption<string>.Some(item4.Name), items, src), acc));
                    }
                }
            }
        }
        return acc;
    }
    /// <summary>
    /// Counts how many procedures share each name, ignoring case, then maps the list through
    /// OverloadOrdinalMapper with those counts and a fresh, empty counter dictionary. Example:
    /// names Run, run and Init give counts {Run: 2, Init: 1}.
    /// </summary>
    internal static FSharpList<OutlineProcInfo> assignOverloadOrdinals(FSharpList<OutlineProcInfo> procs)
    {
        Dictionary<string, int> countByEmittedName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        // The loop stops at the empty list, whose TailOrNull is null, so each element is visited
        // once.
        for (FSharpList<OutlineProcInfo> xs = procs; xs.TailOrNull is not null; xs = xs.TailOrNull)
        {
            OutlineProcInfo k = xs.HeadOrDefault;
            // A name not yet seen reads as 0, so its first occurrence stores 1.
            countByEmittedName[k.ProcName] = ( countByEmittedName.TryGetValue(k.ProcName, out int value) ? value : 0 ) + 1;
        }
        Dictionary<string, int> counters = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        // Both dictionaries use the same case-insensitive comparer, and ListModule.Map calls the
        // mapper on each element in list order.
        return ListModule.Map<OutlineProcInfo, OutlineProcInfo>(new OverloadOrdinalMapper(countByEmittedName, counters), procs);
    }
}
