/*
 * Holds a set of namespace names and two maps, named usings and usages, that link each namespace
 * to a set of other namespaces.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Vallavan.Index;

[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class NamespaceDependencyGraphBuilder
{
    internal HashSet<NamespaceName> namespaces;
    internal Dictionary<NamespaceName, HashSet<NamespaceName>> usings;
    internal Dictionary<NamespaceName, HashSet<NamespaceName>> usages;
}
