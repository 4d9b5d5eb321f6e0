/*
 * Builds an edge's URI by appending the literal text of the edge label straight onto the al
 * namespace URI, with no separator.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Vallavan.Basis;
using Microsoft.FSharp.Core;


namespace Vallavan.Graph.Rdf
{
    [RequireQualifiedAccess]
    public static class AlNamespace
    {
        public static System.Uri ofEdge(EdgeLabel label)
        {
            return new System.Uri($@"{RdfNamespaces.al.uri}{SemanticMeta.edgeLabels.Literal(label)}");
        }
    }
}
