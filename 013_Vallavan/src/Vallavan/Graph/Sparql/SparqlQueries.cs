/*
 * Holds the SPARQL texts for known code-graph queries as constants and wraps each text, with a
 * file name and an optional CodeGraphDetail, into a KnownQuery. `Known` and `KnownQueryList`
 * gather the KnownQuery objects for lookup. The two `get…Sparql` methods pick a query text, bind
 * its declared inputs to node ids through SparqlMetadata.replaceVariables, and return finished
 * SPARQL. Static initializers run in textual order, so the query properties must stay above
 * `Known`, and `Known` must stay above `KnownQueryList`; moving them would make those collections
 * read values that are not yet initialized.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Immutable;

namespace Vallavan.Graph.Sparql;

/// <summary>
/// A corpus of known SPARQL queries with metadata.
/// </summary>
[RequireQualifiedAccess]
public static class SparqlQueries
{
    #region QueryDefinitions

    /// <summary>
    /// The leading `#` lines are SPARQL comments that declare four inputs by name, kind and prefix.
    /// The query matches a node of type ?declType with the given :localKey that sits under a node
    /// of type ?objectType named ?objectName. Because `:contains*` allows zero steps, a node that
    /// itself matches both the declaration and the object patterns is also returned.
    /// </summary>
    internal const string DeclarationNode = """
        # { "input": "?declType", "type": "Uri", "prefix": "al" }
        # { "input": "?localKey", "type": "Literal", "dataType": "xs:integer" }
        # { "input": "?objectType", "type": "Uri", "prefix": "al" }
        # { "input": "?objectName", "type": "Literal", "dataType": "xs:string" }

        PREFIX xsd:  <http://www.w3.org/2001/XMLSchema#>
        PREFIX rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#>
        PREFIX rdfs: <http://www.w3.org/2000/01/rdf-schema#>
        PREFIX :     <https://codegraph.example/ontology/al/>
        PREFIX aln:  <https://codegraph.example/ontology/al/bnode/>

        SELECT ?decl
        WHERE
        {
        	?decl a ?declType ;
        		  :localKey ?localKey .
        	?syntaxTop :contains* ?decl ;
        				a ?objectType ;
        				:name ?objectName .
        }

        """;

    /// <summary>
    /// Passed as the first KnownQuery constructor argument, paired with DeclarationNode.
    /// </summary>
    internal const string DeclarationNodeFileName = "DeclarationNode.sparql";

    /// <summary>
    /// Declares no inputs. The UNION gives two kinds of rows. With ?isObjectScope false, a
    /// Procedure carries an annotation whose name matches 'Scope', and whose first actual parameter
    /// (seqNo 1, read from the triple's `{| |}` annotation) is a string literal matching 'OnPrem'.
    /// With ?isObjectScope true, the declaration is directly contained (one :contains step) in a
    /// node whose property is named like 'Scope' with a value like 'OnPrem'. The regexes are
    /// case-insensitive substring matches, so a value such as "OnPremise" also qualifies.
    /// </summary>
    internal const string OnPremUsages = """
        PREFIX xsd:  <http://www.w3.org/2001/XMLSchema#>
        PREFIX rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#>
        PREFIX rdfs: <http://www.w3.org/2000/01/rdf-schema#>
        PREFIX :     <https://codegraph.example/ontology/al/>
        PREFIX aln:  <https://codegraph.example/ontology/al/bnode/>

        SELECT ?usage ?declaration ?isObjectScope
        WHERE
        {
            {
                BIND(false AS ?isObjectScope)
                ?declaration a :Procedure ;
                             :annotation ?annotation .
                ?annotation a :Annotation ;
                            :name ?annotationName ;
                            :actualParameter ?annotationArg {| :seqNo ?seqNo |} .
                ?annotationArg a :StringLiteral ;
                               :svalue ?annotationArgValue.
                ?usage :declaration ?declaration
                FILTER regex(?annotationName, 'Scope', 'i')
                FILTER regex(?annotationArgValue, 'OnPrem', 'i')
                FILTER (?seqNo = 1)
            }
            UNION
            {
                BIND(true AS ?isObjectScope)
                ?usage :declaration ?declaration .
                ?onPremObject :property ?scopeProp ;
                              :contains ?declaration .
                ?scopeProp a :Property ;
                           :name ?scopePropName ;
                           :svalue ?scopePropValue .
                FILTER regex(?scopePropName, 'Scope', 'i')
                FILTER regex(?scopePropValue, 'OnPrem', 'i')
            }
        }
        """;

    /// <summary>
    /// Paired with OnPremUsages.
    /// </summary>
    internal const string OnPremUsagesFileName = "OnPremUsages.sparql";

    /// <summary>
    /// Returns every node from which ?origin is reached by one or more :flow edges, as JSON
    /// objects. `+` needs at least one step, so the origin itself appears only if it lies on a
    /// cycle. The OPTIONAL blocks keep nodes that lack a name or local key, leaving those fields
    /// unbound.
    /// </summary>
    internal const string FlowsIn = """
        # { "input": "origin", "type": "Uri", "prefix": "aln" }

        PREFIX xsd:  <http://www.w3.org/2001/XMLSchema#>
        PREFIX rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#>
        PREFIX rdfs: <http://www.w3.org/2000/01/rdf-schema#>
        PREFIX :     <https://codegraph.example/ontology/al/>
        PREFIX aln:  <https://codegraph.example/ontology/al/bnode/>

        JSON
        {
        	"flowResult": ?flowResult,
        	"type": ?type,
        	"name": ?name,
        	"localKey": ?localKey
        }
        WHERE
        {
        	?flowResult :flow+ ?origin ;
        				a ?type .

        	OPTIONAL { ?flowResult :name ?name }
        	OPTIONAL { ?flowResult :localKey ?localKey }
        }

        """;

    /// <summary>
    /// Paired with FlowsIn.
    /// </summary>
    internal const string FlowsInFileName = "FlowsIn.sparql";

    /// <summary>
    /// Mirrors FlowsIn with the path reversed: the nodes reached from ?origin by one or more :flow
    /// edges, with the same JSON shape.
    /// </summary>
    internal const string FlowsOut = """
        # { "input": "origin", "type": "Uri", "prefix": "aln" }

        PREFIX xsd:  <http://www.w3.org/2001/XMLSchema#>
        PREFIX rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#>
        PREFIX rdfs: <http://www.w3.org/2000/01/rdf-schema#>
        PREFIX :     <https://codegraph.example/ontology/al/>
        PREFIX aln:  <https://codegraph.example/ontology/al/bnode/>

        JSON
        {
        	"flowResult": ?flowResult,
        	"type": ?type,
        	"name": ?name,
        	"localKey": ?localKey
        }
        WHERE
        {
        	?origin :flow+ ?flowResult .
        	?flowResult a ?type .

        	OPTIONAL { ?flowResult :name ?name }
        	OPTIONAL { ?flowResult :localKey ?localKey }
        }

        """;

    /// <summary>
    /// Paired with FlowsOut.
    /// </summary>
    internal const string FlowsOutFileName = "FlowsOut.sparql";

    /// <summary>
    /// Like FlowsIn, but it follows only the two procedural flow predicates, in any mix along one
    /// path. For example, A nonCommitting→ B possiblyCommitting→ origin returns both A and B.
    /// </summary>
    internal const string InboundProceduralFlow = """
        # { "input": "origin", "type": "Uri", "prefix": "aln" }

        PREFIX xsd:  <http://www.w3.org/2001/XMLSchema#>
        PREFIX rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#>
        PREFIX rdfs: <http://www.w3.org/2000/01/rdf-schema#>
        PREFIX :     <https://codegraph.example/ontology/al/>
        PREFIX aln:  <https://codegraph.example/ontology/al/bnode/>

        JSON
        {
        	"flowResult": ?flowResult,
        	"type": ?type,
        	"name": ?name,
        	"localKey": ?localKey
        }
        WHERE
        {
        	?flowResult (:nonCommittingProceduralFlow|:possiblyCommittingProceduralFlow)+ ?origin ;
        				a ?type .

        	OPTIONAL { ?flowResult :name ?name }
        	OPTIONAL { ?flowResult :localKey ?localKey }
        }

        """;

    /// <summary>
    /// The file name is paired with InboundProceduralFlow.
    /// </summary>
    internal const string InboundProceduralFlowFileName = "ProceduralFlowsIn.sparql";

    /// <summary>
    /// Outbound counterpart of InboundProceduralFlow: nodes reached from ?origin through one or
    /// more procedural flow edges.
    /// </summary>
    internal const string OutboundProceduralFlow = """
        # { "input": "origin", "type": "Uri", "prefix": "aln" }

        PREFIX xsd:  <http://www.w3.org/2001/XMLSchema#>
        PREFIX rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#>
        PREFIX rdfs: <http://www.w3.org/2000/01/rdf-schema#>
        PREFIX :     <https://codegraph.example/ontology/al/>
        PREFIX aln:  <https://codegraph.example/ontology/al/bnode/>

        JSON
        {
        	"flowResult": ?flowResult,
        	"type": ?type,
        	"name": ?name,
        	"localKey": ?localKey
        }
        WHERE
        {
        	?origin (:nonCommittingProceduralFlow|:possiblyCommittingProceduralFlow)+ ?flowResult .
        	?flowResult a ?type .

        	OPTIONAL { ?flowResult :name ?name }
        	OPTIONAL { ?flowResult :localKey ?localKey }
        }

        """;

    /// <summary>
    /// The file name is paired with OutboundProceduralFlow.
    /// </summary>
    internal const string OutboundProceduralFlowFileName = "ProceduralFlowsOut.sparql";

    /// <summary>
    /// For the object bound as baseObjectId, or any object one :extends step from it (`{0,1}`), the
    /// query finds each contained Procedure or Trigger that procedurally reaches a dispatch of one
    /// of the listed types on a Table. The inner SELECT DISTINCT collapses rows produced by several
    /// flow paths. For example, a procedure that reaches the same ModifyTrueDispatch through two
    /// routes yields one row.
    /// </summary>
    internal const string ProceduralRimd = """
        # ProceduralRimd.sparql
        # { "input": "baseObjectId", "type": "Uri", "prefix": "aln" }

        PREFIX xsd:  <http://www.w3.org/2001/XMLSchema#>
        PREFIX rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#>
        PREFIX rdfs: <http://www.w3.org/2000/01/rdf-schema#>
        PREFIX :     <https://codegraph.example/ontology/al/>
        PREFIX aln:  <https://codegraph.example/ontology/al/bnode/>

        JSON
        {
            "declLocalKey": ?declLocalKey,
            "declOwner": ?extentionOrBase,
            "table": ?table,
            "dispatchType": ?dispatchType
        }
        WHERE
        {
          {
            SELECT DISTINCT ?declLocalKey ?extentionOrBase ?table ?dispatchType
            WHERE
            {
                ?extentionOrBase :extends{0,1} ?baseObjectId ;
                                 :contains+ ?decl .
                ?decl a ?procedureOrTrigger ;
                      :localKey ?declLocalKey .
                FILTER(?procedureOrTrigger in (:Procedure, :Trigger))
                ?decl (:nonCommittingProceduralFlow|:possiblyCommittingProceduralFlow)+ ?dispatch .
                ?dispatch a ?dispatchType .
                FILTER(?dispatchType in (
                    :InsertTrueDispatch, :InsertFalseDispatch, :InsertMaybeDispatch,
                    :ModifyTrueDispatch, :ModifyFalseDispatch, :ModifyMaybeDispatch,
                    :DeleteTrueDispatch, :DeleteFalseDispatch, :DeleteMaybeDispatch,
                    :RenameDispatch, :ReadDispatch
                ))
                ?table :tableAccess ?dispatch;
                        a :Table .
            }
          }
        }

        """;

    /// <summary>
    /// Paired with ProceduralRimd.
    /// </summary>
    internal const string ProceduralRimdFileName = "ProceduralRimd.sparql";

    /// <summary>
    /// Takes two inputs, origin and table. `:proceduralFlow*` allows zero steps, so the origin
    /// itself is a candidate ?rimdingNode. A node is returned only when a single direct
    /// :proceduralFlow edge leads from it to a dispatch that the given table accesses. The dispatch
    /// type is reported without filtering.
    /// </summary>
    internal const string ProceduralRimding = """
        # { "input": "origin", "type": "Uri", "prefix": "aln" }
        # { "input": "table", "type": "Uri", "prefix": "aln" }

        PREFIX xsd:  <http://www.w3.org/2001/XMLSchema#>
        PREFIX rdf:  <http://www.w3.org/1999/02/22-rdf-syntax-ns#>
        PREFIX rdfs: <http://www.w3.org/2000/01/rdf-schema#>
        PREFIX :     <https://codegraph.example/ontology/al/>
        PREFIX aln:  <https://codegraph.example/ontology/al/bnode/>

        JSON
        {
            "rimdingNode": ?rimdingNode,
            "dispatchType": ?dispatchType
        }
        WHERE
        {
            ?origin :proceduralFlow* ?rimdingNode .
            ?rimdingNode :proceduralFlow ?dispatch .
            ?table :tableAccess ?dispatch;
                    a :Table .
            ?dispatch a ?dispatchType . 
        }

        """;

    /// <summary>
    /// Paired with ProceduralRimding.
    /// </summary>
    internal const string ProceduralRimdingFileName = "ProceduralRimding.sparql";

    #endregion

    /// <summary>
    /// Finds all syntactic nodes that declare the queried construct,
    /// e.g. method declaration, field declaration, etc.
    /// </summary>
    public static KnownQuery declarationNodeQuery { get; } =
        new KnownQuery(DeclarationNodeFileName, DeclarationNode, FSharpValueOption<CodeGraphDetail>.None);

    /// <summary>
    /// A query that identifies AL objects that declare the supplied Procedure to be OnPrem triggers or behavior.
    /// </summary>
    public static KnownQuery onPremUsagesQuery { get; } =
        new KnownQuery(OnPremUsagesFileName, OnPremUsages, FSharpValueOption<CodeGraphDetail>.None);

    /// <summary>
    /// Supplies sparql to retrieve call graph flows into or out of a node.
    /// </summary>
    public static KnownQuery flowsInQuery { get; } =
        new KnownQuery(FlowsInFileName, FlowsIn, FSharpValueOption<CodeGraphDetail>.NewValueSome(CodeGraphDetail.Full));

    /// <summary>
    /// Supplies sparql to retrieve call graph flows into or out of a node.
    /// </summary>
    public static KnownQuery flowsOutQuery { get; } =
        new KnownQuery(FlowsOutFileName, FlowsOut, FSharpValueOption<CodeGraphDetail>.NewValueSome(CodeGraphDetail.Full));

    /// <summary>
    /// This and the next three properties carry CodeGraphDetail.Procedural, while the two flows
    /// queries above carry Full and the first two queries carry None.
    /// </summary>
    public static KnownQuery inboundProceduralFlowQuery { get; } =
        new KnownQuery(InboundProceduralFlowFileName, InboundProceduralFlow, FSharpValueOption<CodeGraphDetail>.NewValueSome(CodeGraphDetail.Procedural));

    public static KnownQuery outboundProceduralFlowQuery { get; } =
        new KnownQuery(OutboundProceduralFlowFileName, OutboundProceduralFlow, FSharpValueOption<CodeGraphDetail>.NewValueSome(CodeGraphDetail.Procedural));

    public static KnownQuery proceduralRimdQuery { get; } =
        new KnownQuery(ProceduralRimdFileName, ProceduralRimd, FSharpValueOption<CodeGraphDetail>.NewValueSome(CodeGraphDetail.Procedural));

    public static KnownQuery proceduralRimdingQuery { get; } =
        new KnownQuery(ProceduralRimdingFileName, ProceduralRimding, FSharpValueOption<CodeGraphDetail>.NewValueSome(CodeGraphDetail.Procedural));

    /// <summary>
    /// A collection of all of the known queries, to provide discoverability.
    /// </summary>
    public static ImmutableArray<KnownQuery> Known { get; } = [
        declarationNodeQuery,
        onPremUsagesQuery,
        flowsInQuery,
        flowsOutQuery,
        inboundProceduralFlowQuery,
        outboundProceduralFlowQuery,
        proceduralRimdQuery,
        proceduralRimdingQuery
    ];

    /// <summary>
    /// Gets the FSharp list of known queries.
    /// </summary>
    internal static FSharpList<KnownQuery> KnownQueryList { get; } =
        ListModule.OfSeq(Known);

    /// <summary>
    /// Retrieve a ready-to-use FlowsInQuery or FlowsOutQuery with
    /// correct variable replacements and an optional limit.
    /// </summary>
    /// <param name="nodeId">
    /// The db-unique integer NodeUri of the AST node around
    /// which the flowIn or flowOut graph will be built.
    /// </param>
    /// <param name="direction">
    /// The direction of the flow, in or out.
    /// </param>
    /// <param name="limit">
    /// If supplied, used to limit the query output.
    /// </param>
    /// <returns>
    /// A flow in or flow out query with the origin id replaced
    /// with the provided value and a limit applied.
    /// </returns>
    public static string getFlowsSparql(int nodeId, Vallavan.License.FlowDirection direction, FSharpOption<int> limit, CodeGraphDetail detail)
    {
        // Holds one binding that maps the header input "origin" to the node id. It is built as a
        // one-element F# list and shared by all four branches below.
        var bindings =
            FSharpList<TypedVariableBinding>.Cons(
                new TypedVariableBinding("origin", new LiteralizableNodeId(nodeId)),
                FSharpList<TypedVariableBinding>.Empty);

        // Every branch that does not throw assigns this.
        string sparql;

        // The method selects a query by both direction and detail. For example, Out with
        // Procedural detail uses outboundProceduralFlowQuery. Full with In or Out uses the plain
        // :flow queries.
        if (direction == Vallavan.License.FlowDirection.In && detail.IsFull)
        {
            // The binding is applied to the stored text, so the shared KnownQuery is left
            // unchanged.
            sparql = SparqlMetadata.replaceVariables(bindings, flowsInQuery.sparql);
        }
        else if (direction == Vallavan.License.FlowDirection.Out && detail.IsFull)
        {
            // Full detail with outbound direction.
            sparql = SparqlMetadata.replaceVariables(bindings, flowsOutQuery.sparql);
        }
        else if (direction == Vallavan.License.FlowDirection.In && detail.IsProcedural)
        {
            // Procedural detail with inbound direction.
            sparql = SparqlMetadata.replaceVariables(bindings, inboundProceduralFlowQuery.sparql);
        }
        else if (direction == Vallavan.License.FlowDirection.Out && detail.IsProcedural)
        {
            // Procedural detail with outbound direction.
            sparql = SparqlMetadata.replaceVariables(bindings, outboundProceduralFlowQuery.sparql);
        }
        else
        {
            // Reached for any other pair, such as a detail that is neither Full nor Procedural.
            throw new Exception($"Invalid flow direction {direction} or detail {detail}");
        }

        // An F# None option is represented as null, and the property pattern fails on null, so
        // None and a missing value both take this branch.
        if (limit is not { Value: var limitValue })
        {
            // Without a limit, the bound query is returned exactly as replaceVariables produced
            // it.
            return sparql;
        }

        // The limit is appended on its own line after the query and formatted with the invariant
        // culture, so digits never pick up locale grouping. For example, a limit of 50 adds "LIMIT
        // 50".
        return
            $"{sparql}{Environment.NewLine}LIMIT {limitValue.ToString(System.Globalization.CultureInfo.InvariantCulture)}";
    }

    /// <summary>
    /// The ProceduralRimding query with the origin and table nodes bound: the nodes procedurally
    /// reached from the origin (itself included) that flow straight into a dispatch of the table,
    /// with the dispatch's type.
    /// </summary>
    public static string getProceduralRimdingSparql(int originNode, int tableNode) =>
        SparqlMetadata.replaceVariables(
            ListModule.OfArray(new[]
            {
                new TypedVariableBinding("origin", new LiteralizableNodeId(originNode)),
                new TypedVariableBinding("table", new LiteralizableNodeId(tableNode)),
            }),
            proceduralRimdingQuery.sparql);
}
