using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Vallavan.Basis;
using Microsoft.FSharp.Core;


namespace Vallavan.Graph.Rdf
{
    [AutoOpen]
    public static class Typex_CodeGraphDetail
    {
        public static System.Uri ToEdgeUri(CodeGraphDetail a)
        {
            // Tag 1 (Full) selects the :flow edge label; every other tag falls back to the
            // :proceduralFlow label.
            var label = a.Tag == 1 ? EdgeLabel.Flow : EdgeLabel.ProceduralFlow;
            // The address is the al namespace URI with the edge label's literal appended, the same
            // form AlNamespace.ofEdge builds.
            return new System.Uri($@"{RdfNamespaces.al.uri}{SemanticMeta.edgeLabels.Literal(label)}");
        }
    }
}
