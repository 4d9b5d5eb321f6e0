/*
 * Holds a namespace index in two forms: a mutable builder made of hash sets and dictionaries, and
 * a frozen, read-only index with matching fields plus a declared set. Queries on the frozen index
 * look up a namespace key and return false, an empty set or none when it is missing. The empty
 * namespace (length zero) is answered from separate global sets instead of the per-namespace
 * dictionaries. The builder passes namespace additions to a shared helper.
 */
using App.Comparison;
using App.NameResolution;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.Workspace;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;

namespace Vallavan.Index.Symbol;

[Serializable] [Sealed]
public sealed class NamespaceSymbolIndex
{
    internal FrozenSet<NamespaceName> all;

    /// <summary>Every namespace in the index, declared ones and their parents.</summary>
    public FrozenSet<NamespaceName> All => this.all;

    internal FrozenSet<NamespaceName> declared;

    internal FrozenSet<NamespaceName> roots;

    internal FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> children;

    internal FrozenDictionary<NamespaceName, FrozenSet<NamespaceNameSegment>> unqualifiedChildren;

    internal FrozenDictionary<NamespaceName, FrozenSet<Guid>> modules;

    internal FrozenSet<int>                 objects;
    internal FrozenDictionary<NamespaceName, FrozenSet<int>> localObjects;
    internal FrozenSet<int>                 globalObjects;

    internal FrozenSet<Guid> globalModules;

    public IEnumerable<NamespaceName> Children(NamespaceName parentNamespaceName)
    {
        // Returns a sequence object that is built over this index and enumerated on demand, not a
        // stored set; the 0 and the default name are its starting state.
        return new SymbolIndexBuilderHelpers.ChildNamespaceSequence(this, parentNamespaceName, 0, default(NamespaceName));
    }

    /// <summary>
    /// Returns false when the parent has no entry instead of throwing; this overload compares full
    /// names, while the one below compares single unqualified segments.
    /// </summary>
    public bool Contains(NamespaceName parentNamespaceName, NamespaceName childNamespaceName) =>
        this.children.TryGetValue(parentNamespaceName, out var children) && children.Contains(childNamespaceName);

    public bool Contains(NamespaceName parentNamespaceName, NamespaceNameSegment childNamespaceName) =>
        this.unqualifiedChildren.TryGetValue(parentNamespaceName, out var children) && children.Contains(childNamespaceName);

    public FSharpValueOption<FrozenSet<Guid>> TryGetModules(NamespaceName namespaceName)
    {
        // Length zero is answered from globalModules, so the result is ValueSome even when that
        // set is empty.
        if (namespaceName.Length == 0)
            return FSharpValueOption<FrozenSet<Guid>>.NewValueSome(this.globalModules);
        if (this.modules.TryGetValue(namespaceName, out var modules))
            return FSharpValueOption<FrozenSet<Guid>>.NewValueSome(modules);
        // A missing non-global name gives ValueNone, so callers can tell an unknown namespace from
        // one with no modules.
        return FSharpValueOption<FrozenSet<Guid>>.ValueNone;
    }

    public FrozenSet<int> Objects(NamespaceName namespaceName)
    {
        if (namespaceName.Length == 0)
            return this.globalObjects;
        if (this.localObjects.TryGetValue(namespaceName, out var objects))
            return objects;
        // Unlike TryGetModules, an unknown namespace yields an empty set, so callers cannot tell
        // it from a namespace without objects.
        return FrozenSet<int>.Empty;
    }

    public bool Contains(NamespaceName namespaceName, int @object)
    {
        // There is no length-zero case here, so a global object is found only if localObjects
        // holds an entry for the empty name; Objects reads globalObjects for that name instead.
        return this.localObjects.TryGetValue(namespaceName, out var objects) && objects.Contains(@object);
    }
}

[Serializable] [Sealed]
public sealed partial class NamespaceSymbolIndexBuilder
{
    internal static Trace<NamespaceSymbolIndexBuilder> trace;

    /// <summary>Ready flag set by SymbolIndexBuilderHelpers' static setup.</summary>
    internal static int Sequence;

    internal HashSet<NamespaceName> all;

    internal HashSet<NamespaceName> roots;

    internal Dictionary<NamespaceName, HashSet<NamespaceName>> children;

    internal Dictionary<NamespaceName, HashSet<NamespaceNameSegment>> unqualifiedChildren;

    internal HashSet<int> objects;

    internal Dictionary<NamespaceName, HashSet<Guid>>          modules;

    internal Dictionary<NamespaceName, HashSet<int>>            localObjects;
    internal HashSet<int>                                       globalObjects;

    internal HashSet<Guid> globalModules;

    public void AddNamespace(NamespaceName namespaceName) =>
        NamespaceSymbolIndexOptionsEquality.AddParentNamespaces(this, namespaceName);

    public bool Contains(int @object) =>
        objects.Contains(@object);
}
