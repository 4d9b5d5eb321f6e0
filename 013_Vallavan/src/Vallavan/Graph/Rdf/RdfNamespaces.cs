/*
 * Gathers the RDF namespaces the graph uses behind short names, each read from RdfVocabulary on
 * every access. It also derives the prefix map and prefix text from that vocabulary.
 * writeAllTurtlePrefixes feeds every namespace in the order of all to a per-call
 * TurtlePrefixWriter. The stateless function classes build prefix pairs and SPARQL PREFIX lines,
 * which go into a shared StringBuilder. Prefixes holds the prefix strings as compile-time
 * constants.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Text;
using System.Collections.Immutable;
using Vallavan.Basis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using GraphServerAsync;


namespace Vallavan.Graph.Rdf
{
    [RequireQualifiedAccess]
    public static class RdfNamespaces
    {
        /// <summary>
        /// The short names do not match the vocabulary member names, e.g. xsd reads
        /// OntologyNamespace and al reads TypeNamespace, so check here before renaming either side.
        /// </summary>
        public static RdfNamespace rdf => RdfVocabulary.CoreNamespace;
        
        public static RdfNamespace rdfs => RdfVocabulary.SchemaNamespace;
        
        public static RdfNamespace xsd => RdfVocabulary.OntologyNamespace;

        public static RdfNamespace al => RdfVocabulary.TypeNamespace;
        
        public static RdfNamespace alNode => RdfVocabulary.ValueNamespace;
        
        public static RdfNamespace moduleNode => RdfVocabulary.LinkNamespace;
        
        public static RdfNamespace tool => RdfVocabulary.ExtraNamespace;

        /// <summary>
        /// The order of this array sets the order in which writeAllTurtlePrefixes emits its lines.
        /// </summary>
        public static ImmutableArray<RdfNamespace> all => RdfVocabulary.AllNamespaces;

        internal static FSharpList<RdfNamespace> RdfNamespaceList => RdfVocabulary.NamespaceList;

        /// <summary>
        /// Keyed by the prefix string of each namespace.
        /// </summary>
        public static FSharpMap<string, RdfNamespace> prefixNamespaceMap => RdfVocabulary.NamespaceByPrefix;

        public static string sparqlPrefixes => RdfVocabulary.CurrentPrefix;

        /// <summary>
        /// PrefixLineAppender appends into this builder, so every appended PREFIX line lands in the
        /// same shared buffer.
        /// </summary>
        internal static StringBuilder PrefixBuffer => RdfVocabulary.PrefixBuilder;

        public static void writeAllTurtlePrefixes(System.IO.TextWriter writer)
        {
            Block.iter<RdfNamespace>(new TurtlePrefixWriter(writer), all);
        }

        /// <summary>
        /// Pairs each namespace's prefix with the namespace itself, the key and value shape of a
        /// prefix map. It holds no state, so the single Instance is reused.
        /// </summary>
        [Serializable]
        internal sealed class PrefixPairFunction : FSharpFunc<RdfNamespace, Tuple<string, RdfNamespace>>
        {
            [DebuggerNonUserCode]
            internal PrefixPairFunction()
                : base()
            {
            }

            public override Tuple<string, RdfNamespace> Invoke(RdfNamespace ns)
            {
                return new Tuple<string, RdfNamespace>(ns.prefix, ns);
            }

            internal static readonly PrefixPairFunction Instance = new PrefixPairFunction();
        }

        /// <summary>
        /// Emits the SPARQL form "PREFIX p: &lt;uri&gt;", which has no final period, unlike the
        /// Turtle writer. Returning null stands for F# unit.
        /// </summary>
        [Serializable]
        internal sealed class PrefixLineAppender : FSharpFunc<RdfNamespace, Unit>
        {
            [DebuggerNonUserCode]
            internal PrefixLineAppender()
                : base()
            {
            }

            public override Unit Invoke(RdfNamespace ns)
            {
                PrefixBuffer.AppendLine($@"PREFIX {ns.prefix}: <{ns.uri}>");
                return null;
            }

            internal static readonly PrefixLineAppender Instance = new PrefixLineAppender();
        }

        /// <summary>
        /// Unlike the other two function classes, this one captures a writer, so a new instance is
        /// made for each call.
        /// </summary>
        [Serializable]
        internal sealed class TurtlePrefixWriter : FSharpFunc<RdfNamespace, Unit>
        {
            public System.IO.TextWriter writer;

            [DebuggerNonUserCode]
            internal TurtlePrefixWriter(System.IO.TextWriter writer)
                : base()
            {
                this.writer = writer;
            }

            public override Unit Invoke(RdfNamespace ns)
            {
                writer.WriteLine($@"@prefix {ns.prefix}: <{ns.uri}>.");
                return null;
            }
        }

        public static class Prefixes
        {
            [Literal]
            public const string rdf = "rdf";
        
            [Literal]
            public const string rdfs = "rdfs";
        
            [Literal]
            public const string xsd = "xsd";
        
            [Literal]
            public const string al = "";
        
            [Literal]
            public const string aln = "aln";
        
            [Literal]
            public const string moduleNode = "mod";
        
            [Literal]
            public const string tool = "tool";
        }
    }
}
