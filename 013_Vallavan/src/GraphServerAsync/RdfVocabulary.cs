/*
 * Builds seven fixed RDF namespaces from the shared prefix constants, once, on first use of the
 * class. It exposes them as an array, an F# list and a prefix-keyed map. The static constructor
 * assigns the fields in dependency order, runs PrefixLineAppender over every namespace, and then
 * captures PrefixBuilder as CurrentPrefix.
 */
using System;
using System.Collections.Immutable;
using System.Text;

namespace GraphServerAsync;
using Microsoft.FSharp.Collections;

internal static class RdfVocabulary
{
    internal static readonly Vallavan.Graph.Rdf.RdfNamespace CoreNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace SchemaNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace OntologyNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace TypeNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace ValueNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace LinkNamespace;

    internal static readonly Vallavan.Graph.Rdf.RdfNamespace ExtraNamespace;

    /// <summary>
    /// The order here sets the order of NamespaceList and of the PrefixLineAppender loop.
    /// </summary>
    internal static readonly ImmutableArray<Vallavan.Graph.Rdf.RdfNamespace> AllNamespaces;

    internal static readonly FSharpList<Vallavan.Graph.Rdf.RdfNamespace> NamespaceList;

    /// <summary>
    /// Built with Map.ofList over the (prefix, namespace) pairs that PrefixPairFunction produces.
    /// If two pairs share a prefix, the later one in list order wins.
    /// </summary>
    internal static readonly FSharpMap<string, Vallavan.Graph.Rdf.RdfNamespace> NamespaceByPrefix;

    internal static readonly string CurrentPrefix;

    internal static readonly StringBuilder PrefixBuilder;

    internal static int NamespaceCount;

    /// <summary>
    /// Static fields here have no initializers, so order matters: the seven namespaces come first,
    /// then AllNamespaces, then the list and map built from it. Moving AllNamespaces earlier would
    /// fill it with unassigned defaults.
    /// </summary>
    static RdfVocabulary()
    {
        CoreNamespace = new Vallavan.Graph.Rdf.RdfNamespace(Vallavan.Graph.Rdf.RdfNamespaces.Prefixes.rdf, "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
        SchemaNamespace = new Vallavan.Graph.Rdf.RdfNamespace(Vallavan.Graph.Rdf.RdfNamespaces.Prefixes.rdfs, "http://www.w3.org/2000/01/rdf-schema#");
        OntologyNamespace = new Vallavan.Graph.Rdf.RdfNamespace(Vallavan.Graph.Rdf.RdfNamespaces.Prefixes.xsd, "http://www.w3.org/2001/XMLSchema#");
        TypeNamespace = new Vallavan.Graph.Rdf.RdfNamespace(Vallavan.Graph.Rdf.RdfNamespaces.Prefixes.al, "https://codegraph.example/ontology/al/");
        ValueNamespace = new Vallavan.Graph.Rdf.RdfNamespace(Vallavan.Graph.Rdf.RdfNamespaces.Prefixes.aln, "https://codegraph.example/ontology/al/bnode/");
        LinkNamespace = new Vallavan.Graph.Rdf.RdfNamespace(Vallavan.Graph.Rdf.RdfNamespaces.Prefixes.moduleNode, "https://codegraph.example/ontology/al/module/");
        ExtraNamespace = new Vallavan.Graph.Rdf.RdfNamespace(Vallavan.Graph.Rdf.RdfNamespaces.Prefixes.tool, "https://codegraph.example/ontology/tool/");
        AllNamespaces = ImmutableArray.Create(CoreNamespace, SchemaNamespace, OntologyNamespace, TypeNamespace, ValueNamespace, LinkNamespace, ExtraNamespace);
        NamespaceList = ListModule.OfSeq(AllNamespaces);
        NamespaceByPrefix = MapModule.OfList(ListModule.Map(Vallavan.Graph.Rdf.RdfNamespaces.PrefixPairFunction.Instance, NamespaceList));
        PrefixBuilder = new StringBuilder();
        foreach (var ns in AllNamespaces)
            Vallavan.Graph.Rdf.RdfNamespaces.PrefixLineAppender.Instance.Invoke(ns);
        // Taken after the loop, and ToString yields a new string, so later appends to
        // PrefixBuilder leave CurrentPrefix unchanged.
        CurrentPrefix = PrefixBuilder.ToString();
    }
}
