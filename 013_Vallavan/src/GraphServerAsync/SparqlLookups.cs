/*
 * The static constructor precomputes frozen lookups over XsType.All: the set of types, two name
 * sets from a standard and a qualified name projection, and two name-to-type dictionaries. Frozen
 * collections are read-only and fast to query once built.
 */
using System.Collections.Immutable;

namespace GraphServerAsync;
using System.Collections.Frozen;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

internal static class SparqlLookups
{
    internal static readonly FrozenSet<Vallavan.Graph.Sparql.XsType> XsTypeSetOne;

    internal static readonly FrozenSet<string> NameSetOne;

    internal static readonly FSharpFunc<Vallavan.Graph.Sparql.XsType, string> TypeToNameOne;

    internal static readonly FrozenSet<Vallavan.Graph.Sparql.XsType> XsTypeSetTwo;

    internal static readonly FrozenSet<string> NameSetTwo;

    internal static readonly FSharpFunc<Vallavan.Graph.Sparql.XsType, string> TypeToNameTwo;

    internal static readonly FrozenSet<Vallavan.Graph.Sparql.XsType> XsTypeSetThree;

    internal static readonly FrozenDictionary<string, Vallavan.Graph.Sparql.XsType> NameToXsTypeOne;

    internal static readonly FrozenDictionary<string, Vallavan.Graph.Sparql.XsType> NameToXsTypeTwo;

    internal static readonly Vallavan.Graph.Sparql.KnownQuery QueryFirst;

    internal static readonly Vallavan.Graph.Sparql.KnownQuery QuerySecond;

    internal static readonly Vallavan.Graph.Sparql.KnownQuery QueryThird;

    internal static readonly Vallavan.Graph.Sparql.KnownQuery QueryFourth;

    internal static readonly Vallavan.Graph.Sparql.KnownQuery QueryFifth;

    internal static readonly Vallavan.Graph.Sparql.KnownQuery QuerySixth;

    internal static readonly Vallavan.Graph.Sparql.KnownQuery QuerySeventh;

    internal static readonly Vallavan.Graph.Sparql.KnownQuery QueryEighth;

    internal static readonly ImmutableArray<Vallavan.Graph.Sparql.KnownQuery> AllQueries;

    internal static readonly FSharpList<Vallavan.Graph.Sparql.KnownQuery> QueryList;

    internal static int QueryCount;

    static SparqlLookups()
    {
        var all = Vallavan.Graph.Sparql.XsType.All;
        XsTypeSetOne = all.ToFrozenSet();
        TypeToNameOne = Vallavan.Graph.Sparql.XmlSchemaMetadata.StandardNameProjection.Instance;
        // ToFrozenSet drops duplicates, so if two types project to the same name the set has fewer
        // entries than XsType.All.
        NameSetOne = all.Select(TypeToNameOne.Invoke).ToFrozenSet();
        // XsTypeSetTwo and XsTypeSetThree refer to the same FrozenSet instance as XsTypeSetOne.
        XsTypeSetTwo = XsTypeSetOne;
        TypeToNameTwo = Vallavan.Graph.Sparql.XmlSchemaMetadata.QualifiedNameProjection.Instance;
        NameSetTwo = all.Select(TypeToNameTwo.Invoke).ToFrozenSet();
        XsTypeSetThree = XsTypeSetOne;
        // Keys are the qualified names. ToFrozenDictionary throws on a duplicate key, which would
        // fail the static constructor and surface as a TypeInitializationException on first use of
        // the class.
        NameToXsTypeOne = all.ToFrozenDictionary(TypeToNameTwo.Invoke);
        // Keys are the XML Schema namespace string followed by the standard name. The lambda reads
        // TypeToNameOne as it runs, so that field has to be assigned first.
        NameToXsTypeTwo = all.ToFrozenDictionary(t => "http://www.w3.org/2001/XMLSchema#" + TypeToNameOne.Invoke(t));
    }
}
