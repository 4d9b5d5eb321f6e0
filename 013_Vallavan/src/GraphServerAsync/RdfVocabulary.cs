using System.Collections.Immutable;
using System.Text;

namespace GraphServerAsync;
using Microsoft.FSharp.Collections;

/// <summary>
/// Fixed RDF namespaces. NamespaceByPrefix maps each prefix to one of the namespaces listed here.
/// </summary>
internal static class RdfVocabulary
{
    internal static readonly Vallavan.Graph.Rdf.RdfNamespace CoreNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace SchemaNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace OntologyNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace TypeNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace ValueNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace LinkNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace ExtraNamespace;

    internal static readonly ImmutableArray<Vallavan.Graph.Rdf.RdfNamespace> AllNamespaces;

    internal static readonly FSharpList<Vallavan.Graph.Rdf.RdfNamespace> NamespaceList;

    internal static readonly FSharpMap<string, Vallavan.Graph.Rdf.RdfNamespace> NamespaceByPrefix;

    internal static readonly string CurrentPrefix;

    /// <summary>
    /// This is a shared mutable builder in a static field, so concurrent callers would share its
    /// contents.
    /// </summary>
    internal static readonly StringBuilder PrefixBuilder;

    /// <summary>
    /// Unlike the other fields, this one is not readonly.
    /// </summary>
    internal static int NamespaceCount;
}
