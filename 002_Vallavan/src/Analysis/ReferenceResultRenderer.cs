using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using Telemetry;
using Key = Vallavan.Services.WorkspaceQuery.UsageForest.Key;
using Node = Vallavan.Services.WorkspaceQuery.UsageForest.Node;

namespace Analysis;

/// <summary>Orders, summarises and collects the find_references result from the usage forest.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class ReferenceResultRenderer
{
    /// <summary>
    /// Orders the links of resolved objects by module name, object kind, object name, then the
    /// place of the usage in the object (the line, then the position on it).
    /// </summary>
    internal static Tuple<int, int, string, FSharpList<int>> objectOrderKey(WorkspaceSymbolIndex syms, Link link, FSharpValueOption<int> objectSymbol, Unit _)
    {
        int sym = objectSymbol.Item;
        var o = syms.Object(sym);
        var local = UsageForest.split(link).Item1;
        var usage = UsageForest.usageOf(local);
        var place = usage.IsSome
            ? ListModule.OfArray(new[] { usage.Item.Position.Line, usage.Item.Position.StartIndex })
            : ListModule.OfArray(new[] { -1, local.LocalKey.IsSome ? local.LocalKey.Item : -1 });
        return Tuple.Create(syms.ModuleId(sym).GetHashCode() & int.MaxValue, (int)o.ObjectType,
            syms.Module(sym).Name.ToUpperInvariant() + "\u0001" + o.Name.ToUpperInvariant() + "\u0001" + o.Name, place);
    }

    /// <summary>The module nodes of the forest's roots that render, in root order.</summary>
    internal static FSharpList<FindReferencesMcpData.ModuleNode> collectModuleNodes(WorkspaceSymbolIndex syms, Forest<Key, Node> forest,
        FSharpFunc<Key, FSharpOption<FindReferencesMcpData.ModuleNode>> moduleNode, Unit _) =>
        ListModule.OfSeq(forest.forestTopology.roots.Select(moduleNode.Invoke).Where(m => m != null).Select(m => m.Value));

    /// <summary>
    /// Whole-set counts per module and object: an object counts its code lines plus one for each
    /// declaration or whole-object relation that is itself a result.
    /// </summary>
    internal static FSharpList<FindReferencesMcpData.ModuleSummary> summarizeModules(bool includeLineText, FSharpOption<Regex> lineRegex,
        IReadOnlyDictionary<(int, int), int> fileLines, WorkspaceSymbolIndex syms, Forest<Key, Node> forest, FSharpFunc<DeclarationReference, bool> inScope, Unit _)
    {
        var objectNode = new ReferenceClosures.ObjectNodeSelector(includeLineText, lineRegex, SetModule.Empty<int>(), fileLines, syms, forest, inScope);
        var modules = new List<FindReferencesMcpData.ModuleSummary>();
        foreach (Key moduleKey in forest.forestTopology.roots)
        {
            var objects = new List<FindReferencesMcpData.ObjectSummary>();
            foreach (Key objectKey in ReferenceClosures.children(forest, moduleKey))
            {
                var rendered = objectNode.Invoke(objectKey);
                if (rendered == null)
                    continue;
                var o = rendered.Value;
                int count = (o.IsResult ? 1 : 0) + o.Declarations.Sum(d => d.Results.Length + (d.IsResult ? 1 : 0));
                objects.Add(new FindReferencesMcpData.ObjectSummary(o.ObjectKind, o.ObjectName, o.ObjectId, o.PrismPathUri,
                    o.Declarations.Length, count, ListModule.OfSeq(o.Declarations.Select(d => d.Name)), false));
            }
            if (objects.Count == 0)
                continue;
            var module = syms.TryGetModule(moduleKey.ModuleId);
            modules.Add(new FindReferencesMcpData.ModuleSummary(moduleKey.ModuleId, module?.Value.Name ?? "", module?.Value.Publisher ?? "",
                ListModule.OfSeq(objects), objects.Sum(x => x.Count)));
        }
        return ListModule.OfSeq(modules);
    }

    /// <summary>
    /// Pages the declaration names across all summaries in order; counts stay whole-set. An object
    /// keeps the names that fall in the window and is marked truncated when it has names outside
    /// it; objects and modules left without names drop out, except name-less objects on the first
    /// page. Returns the page and the total number of names.
    /// </summary>
    internal static Tuple<FSharpList<FindReferencesMcpData.ModuleSummary>, int> pageSummaries(int limit, int offset, FSharpList<FindReferencesMcpData.ModuleSummary> summaries)
    {
        int position = 0;
        var modules = new List<FindReferencesMcpData.ModuleSummary>();
        foreach (var module in summaries)
        {
            var objects = new List<FindReferencesMcpData.ObjectSummary>();
            foreach (var o in module.Objects)
            {
                var names = o.Declarations.ToList();
                int first = position;
                position += names.Count;
                var inWindow = names.Where((_, i) => first + i >= offset && first + i < offset + limit).ToList();
                if (inWindow.Count == 0 && !(names.Count == 0 && offset == 0))
                    continue;
                objects.Add(new FindReferencesMcpData.ObjectSummary(o.ObjectKind, o.ObjectName, o.ObjectId, o.PrismPathUri,
                    o.DeclarationCount, o.Count, ListModule.OfSeq(inWindow), inWindow.Count < names.Count));
            }
            if (objects.Count > 0)
                modules.Add(new FindReferencesMcpData.ModuleSummary(module.ModuleId, module.ModuleName, module.ModulePublisher, ListModule.OfSeq(objects), module.Count));
        }
        return Tuple.Create(ListModule.OfSeq(modules), position);
    }
}
