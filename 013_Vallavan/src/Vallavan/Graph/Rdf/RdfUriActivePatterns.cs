/*
 * Classifies URI strings by the namespace they start with and pulls out the local name left after
 * that namespace. MatchRdfUri tries the namespaces in a fixed order and returns the first match as
 * a six-way choice. The two parsers then turn the local name from one particular namespace into a
 * NodeLabel or an integer node index.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Vallavan.Basis;
using Microsoft.FSharp.Core;


namespace Vallavan.Graph.Rdf
{
    public static partial class RdfUriActivePatterns
    {
        /// <summary>
        /// Uses an ordinal prefix test and returns the rest of the string, e.g. namespace "p/" and
        /// uri "p/Foo" give "Foo". A URI equal to the namespace gives an empty local name.
        /// </summary>
        internal static FSharpValueOption<string> matchesNamespace(string uri, RdfNamespace ns)
        {
            if (uri.StartsWith(ns.uri, StringComparison.Ordinal))
            {
                return FSharpValueOption<string>.NewValueSome(uri.Substring(ns.uri.Length).ToString());
            }
            return FSharpValueOption<string>.ValueNone;
        }

        /// <summary>
        /// The first namespace whose URI prefixes the input wins, so the order of the checks
        /// decides the case when namespace URIs overlap. The mapping is alNode→5, al→4, rdf→1,
        /// xsd→3, rdfs→2, and anything else→6.
        /// </summary>
        public static FSharpChoice<string, string, string, string, string, Unit> MatchRdfUri(string uri)
        {
            var r_1 = RdfUriActivePatterns.matchesNamespace(uri, RdfNamespaces.alNode);
            if (r_1.Tag == 1)
            {
                return FSharpChoice<string, string, string, string, string, Unit>.NewChoice5Of6(r_1.Item);
            }
            var r_2 = RdfUriActivePatterns.matchesNamespace(uri, RdfNamespaces.al);
            if (r_2.Tag == 1)
            {
                return FSharpChoice<string, string, string, string, string, Unit>.NewChoice4Of6(r_2.Item);
            }
            var r_3 = RdfUriActivePatterns.matchesNamespace(uri, RdfNamespaces.rdf);
            if (r_3.Tag == 1)
            {
                return FSharpChoice<string, string, string, string, string, Unit>.NewChoice1Of6(r_3.Item);
            }
            var r_4 = RdfUriActivePatterns.matchesNamespace(uri, RdfNamespaces.xsd);
            if (r_4.Tag == 1)
            {
                return FSharpChoice<string, string, string, string, string, Unit>.NewChoice3Of6(r_4.Item);
            }
            var r_5 = RdfUriActivePatterns.matchesNamespace(uri, RdfNamespaces.rdfs);
            if (r_5.Tag == 1)
            {
                return FSharpChoice<string, string, string, string, string, Unit>.NewChoice2Of6(r_5.Item);
            }
            // null here is the F# unit value carried by the fallback case.
            return FSharpChoice<string, string, string, string, string, Unit>.NewChoice6Of6(null);
        }

        /// <summary>
        /// Enum.TryParse without an ignoreCase argument is case-sensitive, and it also accepts
        /// numeric text, even values that name no enum member.
        /// </summary>
        public static FSharpValueOption<NodeLabel> TryParseNodeLabel(string uri)
        {
            var r_1 = RdfUriActivePatterns.matchesNamespace(uri, RdfNamespaces.al);
            if (r_1.Tag != 1)
            {
                return FSharpValueOption<NodeLabel>.ValueNone;
            }
            var localName = r_1.Item;
            NodeLabel val;
            if (Enum.TryParse(localName, out val))
            {
                return FSharpValueOption<NodeLabel>.NewValueSome(val);
            }
            return FSharpValueOption<NodeLabel>.ValueNone;
        }

        /// <summary>
        /// int.TryParse accepts a sign and surrounding whitespace, e.g. "42" gives 42. Text that
        /// overflows Int32 or is not a number gives ValueNone.
        /// </summary>
        public static FSharpValueOption<int> TryParseNodeIndex(string uri)
        {
            var r_1 = RdfUriActivePatterns.matchesNamespace(uri, RdfNamespaces.alNode);
            if (r_1.Tag != 1)
            {
                return FSharpValueOption<int>.ValueNone;
            }
            var idText = r_1.Item;
            int id;
            if (int.TryParse(idText.AsSpan(), out id))
            {
                return FSharpValueOption<int>.NewValueSome(id);
            }
            return FSharpValueOption<int>.ValueNone;
        }
    }
}
