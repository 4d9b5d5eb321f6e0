/*
 * Builds the namespace part of a symbol index: which namespaces exist, how they nest, which
 * objects and modules sit in each namespace, and which sit in the global namespace. AddObject
 * files an object either under a non-empty namespace or in the global sets. ToImmutable freezes
 * every collection through the shared key and value selectors. It takes the declared namespaces
 * from the caller rather than from this builder.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using App.NameResolution;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public sealed partial class NamespaceSymbolIndexBuilder
{
    public NamespaceSymbolIndexBuilder()
    {
        all = new HashSet<NamespaceName>();
        roots = new HashSet<NamespaceName>();
        children = new Dictionary<NamespaceName, HashSet<NamespaceName>>();
        unqualifiedChildren = new Dictionary<NamespaceName, HashSet<NamespaceNameSegment>>();
        objects = new HashSet<int>();
        modules = new Dictionary<NamespaceName, HashSet<Guid>>();
        localObjects = new Dictionary<NamespaceName, HashSet<int>>();
        globalObjects = new HashSet<int>();
        globalModules = new HashSet<Guid>();
    }

    /// <summary>
    /// Files an object of a module under its namespace, registering the namespace and its parents;
    /// an object without a namespace goes to the global namespace.
    /// </summary>
    public void AddObject(FSharpOption<NamespaceName> namespaceName, Guid moduleId, int @object)
    {
        // Every object goes here whatever its namespace, so this set is the union of the local and
        // global object sets. Being sets, they make repeated adds harmless.
        objects.Add(@object);
        // An absent option (null in F#) and a namespace of length zero both fall through to the
        // global sets. For example, AddObject(Some ns, m, 50000) puts 50000 in objects and
        // localObjects[ns] and puts m in modules[ns]. AddObject(None, m, 50000) puts them in
        // globalObjects and globalModules instead.
        if (namespaceName is { Value: var ns } && ns.Length > 0)
        {
            AddNamespace(ns);
            if (!localObjects.TryGetValue(ns, out HashSet<int> local))
                localObjects[ns] = local = new HashSet<int>();
            local.Add(@object);
            if (!modules.TryGetValue(ns, out HashSet<Guid> declaring))
                modules[ns] = declaring = new HashSet<Guid>();
            declaring.Add(moduleId);
            return;
        }

        globalObjects.Add(@object);
        globalModules.Add(moduleId);
    }

    /// <summary>The read-only index; <paramref name="declared"/> are the namespaces the modules declare.</summary>
    public NamespaceSymbolIndex ToImmutable(IEnumerable<NamespaceName> declared) => new NamespaceSymbolIndex
    {
        all = all.ToFrozenSet(),
        declared = declared.ToFrozenSet(),
        roots = roots.ToFrozenSet(),
        children = children.ToFrozenDictionary(SymbolIndexBuilderHelpers.ChildKeySelector.Invoke, SymbolIndexBuilderHelpers.FrozenChildSetSelector.Invoke),
        unqualifiedChildren = unqualifiedChildren.ToFrozenDictionary(SymbolIndexBuilderHelpers.SegmentKeySelector.Invoke, SymbolIndexBuilderHelpers.FrozenSegmentSetSelector.Invoke),
        modules = modules.ToFrozenDictionary(SymbolIndexBuilderHelpers.GuidKeySelector.Invoke, SymbolIndexBuilderHelpers.FrozenGuidSetSelector.Invoke),
        objects = objects.ToFrozenSet(),
        localObjects = localObjects.ToFrozenDictionary(SymbolIndexBuilderHelpers.IntKeySelector.Invoke, SymbolIndexBuilderHelpers.FrozenIntSetSelector.Invoke),
        globalObjects = globalObjects.ToFrozenSet(),
        globalModules = globalModules.ToFrozenSet(),
    };
}
