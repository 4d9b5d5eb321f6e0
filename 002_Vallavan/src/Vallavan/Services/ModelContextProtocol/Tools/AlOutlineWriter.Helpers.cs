using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// The writer's line primitive and the lookups the renderers share: extension source names,
/// detail-group and expansion gates per member, parameter lists, graph metric keys, trigger hosts
/// and trigger paths.
/// </summary>
internal static partial class AlOutlineWriter
{
    /// <summary>One line at the writer's depth, four spaces per level.</summary>
    internal static void line(IndentedWriter w, string text) =>
        w.writerBuilder.Append(' ', 4 * w.indentDepth).AppendLine(text);

    /// <summary>The name of the extension object a member comes from; None for the object's own members.</summary>
    internal static FSharpOption<string> srcName(FSharpOption<int> source, WorkspaceSymbolIndex symbols) =>
        source is null ? null : FSharpOption<string>.Some(symbols.Name(source.Value));

    /// <summary>
    /// Whether the detail group is shown for this member: the groups its clause projection lists,
    /// or (without a projection) those the clauses allow for its kind.
    /// </summary>
    internal static bool has(McpDetailGroup group, MemberKey key, AlOutlineOptions opts)
    {
        var groups = opts.detailGroupLookup.Invoke(key);
        return groups != null
            ? ListModule.Contains(group, groups.Value)
            : opts.kindDetailGroupTest.Invoke(key.nodeKind).Invoke(group);
    }

    /// <summary>Whether the (opt-in) expansion was asked for this member or its kind.</summary>
    internal static bool hasOptIn(McpExpand expand, MemberKey key, AlOutlineOptions opts)
    {
        var expands = opts.expandLookup.Invoke(key);
        return ListModule.Contains(expand, expands) || opts.kindExpandTest.Invoke(key.nodeKind).Invoke(expand);
    }

    /// <summary>An AL parameter list: "var Name: Type; Other: Type".</summary>
    internal static string formatParams(ParameterDeclaration parameters) =>
        string.Join("; ", Vallavan.Syntax.Extensions.ParameterDeclarationMeta.OfParameters(parameters).Select(static p =>
            (p.ParameterEvaluation.IsByReference ? "var " : "") + AlQuoting.quotedWhenRequired(p.Identifier.Name) + ": " + Typex_TypeDefinition.TypeDefinitionToString(p.TypeDefinition)));

    /// <summary>The key a procedure's graph metrics are filed under: its declaration key.</summary>
    internal static FSharpOption<int> graphMetricsKey(OutlineProcInfo p) => p.LocalKeyValue;

    /// <summary>
    /// The names of the fields, controls and actions in the outline: trigger events hosted by one
    /// of them are written with it rather than at object level.
    /// </summary>
    internal static HashSet<string> triggerHosts(FSharpList<OutlineTree> trees)
    {
        var hosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var work = new Stack<OutlineTree>(trees);
        while (work.Count > 0)
        {
            var node = work.Pop();
            switch (node)
            {
                case OutlineTree.Field f: hosts.Add(f.item.fieldName); break;
                case OutlineTree.Control c: hosts.Add(c.item.controlName); break;
                case OutlineTree.FieldBlock fb: hosts.Add(fb._field.fieldName); break;
                case OutlineTree.ControlGroup g: hosts.Add(g._name); break;
                case OutlineTree.Action a: hosts.Add(a._name); break;
            }
            var children = node switch
            {
                OutlineTree.Section s => s._children,
                OutlineTree.ControlGroup g => g._children,
                OutlineTree.FieldBlock fb => fb._children,
                OutlineTree.DataItem d => d._children,
                OutlineTree.ChangeSection cs => cs._children,
                OutlineTree.Action a => a._children,
                _ => FSharpList<OutlineTree>.Empty,
            };
            foreach (var child in children)
                work.Push(child);
        }
        return hosts;
    }

    /// <summary>A field block: the field with its trigger procedures inside.</summary>
    internal static void renderFieldBlock(IndentedWriter w, OutlineFieldInfo field, FSharpList<OutlineTree> children, WorkspaceSymbolIndex symbols, TriggerBucket bucket, FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> basePath, AlOutlineOptions opts) =>
        RenderField(w, field, children, symbols, bucket, basePath, opts, null);

    /// <summary>
    /// The trigger paths of an object keyed by their identifier's start offset, computed once per object and
    /// kept in byObject.
    /// </summary>
    internal static Dictionary<int, string> getObjectSymbolNames(WorkspaceSymbolIndex symbols, Dictionary<int, Dictionary<int, string>> byObject, int objectId)
    {
        if (byObject.TryGetValue(objectId, out var names))
            return names;
        names = new Dictionary<int, string>();
        var search = new ObjectIndexSymbolSearch(anyName, ImmutableArray.Create(SymbolKind.Trigger), symbols);
        foreach (var (result, path) in SymbolSearch.searchObject(symbols.Object(objectId), search))
        {
            IDeclarationSymbolNode<SymbolContext> trigger = result switch
            {
                ObjectIndexSearchResult<SymbolContext>.TriggerIndex t => t.Item1,
                ObjectIndexSearchResult<SymbolContext>.NestedTriggerIndex n => n.Item1,
                _ => null,
            };
            if (trigger != null)
                names.TryAdd(trigger.Identifier.Position.StartIndex, path.ToUriString(false));
        }
        byObject[objectId] = names;
        return names;
    }
}
