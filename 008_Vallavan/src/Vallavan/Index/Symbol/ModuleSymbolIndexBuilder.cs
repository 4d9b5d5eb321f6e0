/*
 * Collects the dependencies, declared namespaces and in-scope namespaces of one module in mutable
 * sets, then freezes them into a ModuleSymbolIndex. The constructor fixes the module and its
 * optional type usage and starts every set empty. ToImmutable can be called at any point and
 * captures only what has been added so far.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public sealed partial class ModuleSymbolIndexBuilder
{
    public ModuleSymbolIndexBuilder(Module module, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage)
    {
        moduleDef = module;
        moduleId = module.Id;
        dependencies = new HashSet<Guid>();
        declaredNamespaces = new HashSet<NamespaceName>();
        inScopeNamespaces = new NamespaceSymbolIndexBuilder();
        this.compilationUnitTypeUsage = compilationUnitTypeUsage;
    }

    /// <summary>The read-only index of the module as gathered so far.</summary>
    public ModuleSymbolIndex ToImmutable()
    {
        // Each set is frozen once, and that same frozen instance goes into both the options and
        // the index fields, so the two views never disagree.
        FrozenSet<Guid> frozenDependencies = dependencies.ToFrozenSet();
        FrozenSet<NamespaceName> declared = declaredNamespaces.ToFrozenSet();
        NamespaceSymbolIndex inScope = inScopeNamespaces.ToImmutable(declared);
        return new ModuleSymbolIndex
        {
            options = new ModuleSymbolIndexOptions(moduleDef, frozenDependencies, declared, inScope, compilationUnitTypeUsage),
            moduleId = moduleId,
            dependencies = frozenDependencies,
            declaredNamespaces = declared,
            inScopeNamespaces = inScope,
            compilationUnitTypeUsage = compilationUnitTypeUsage,
        };
    }
}
