/*
 * Builds JSON-LD output for one code graph node by wrapping a CodeGraphJsonLdBuilder in a query
 * record. Run passes the record to Execute, which creates the builder from the record's fields and
 * decides whether to add context paths and reference frontier entries. Execute then calls Build
 * and wraps the result, the context flag and the semantic context data in an Ok result. References
 * are added before context paths, and the builder holds all state across these steps.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Text.Json;
using System.Collections.Immutable;
using System.Threading.Tasks;
using System.Threading.Tasks.Sources;
using Vallavan.Graph;
using IcedTasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Collections.ListModule;
using static Microsoft.FSharp.Core.Operators.Checked;
using static Microsoft.FSharp.Core.Operators;
namespace Vallavan.Services.ModelContextProtocol.Data;
using PortfolioShared.Runtime;

public static partial class McpData
{
    public sealed record GetCodeGraphJsonLdQuery(
        GraphNode node,
        PortfolioIndex index,
        PortfolioDocument[] documents,
        GraphSourceRecord records,
        IReadOnlyDictionary<int, string> embeddeds,
        int? startLine,
        int? endLine,
        int? fromChar,
        int? toChar,
        bool includeReferences = false,
        string? embeddedSourceCode = null)
    {
        private static async Task<Result<RdfOutput>> Execute(GetCodeGraphJsonLdQuery query)
        {
            var node = query.node;
            var index = query.index;
            var documents = query.documents;
            var records = query.records;
            var embeddeds = query.embeddeds;
            var startLine = query.startLine;
            var endLine = query.endLine;
            var fromChar = query.fromChar;
            var toChar = query.toChar;
            var includeReferences = query.includeReferences;
            var embeddedSourceCode = query.embeddedSourceCode;
            var builder = new CodeGraphJsonLdBuilder(node, index, documents, records, embeddeds, startLine, endLine, fromChar, toChar, embeddedSourceCode);

            // Context is included when the builder reports either a complete statement or semantic
            // context, and this same flag goes into RdfOutput.
            var includeContext = builder.IsStatementComplete || builder.HasSemanticContext;
            var contextNodePaths = includeContext
                ? builder.ContextNodePaths
                : ImmutableArray<GraphNodePath>.Empty;

            // The frontier is read only when includeReferences is true, and that parameter
            // defaults to false.
            var frontierNodes = includeReferences
                ? builder.ReferenceFrontier
                : ImmutableArray<Tuple<int, int>>.Empty;

            if (frontierNodes.Length > 0)
            {
                // Each tuple deconstructs into a document id and a node id, passed in that order.
                foreach (var (documentId, nodeId) in frontierNodes)
                {
                    builder.AddReferenceByDocument(documentId, nodeId);
                }
            }

            if (contextNodePaths.Length > 0)
            {
                for (var i = 0; i < contextNodePaths.Length; i++)
                {
                    var path = contextNodePaths[i];
                    builder.AddContextNodePath(path);
                }
            }

            var output = builder.Build();

            // Kinds and strength are read after Build. Every shown path returns Ok, and an
            // exception from the builder faults the task instead.
            return Result<RdfOutput>.Ok(new RdfOutput(output, includeContext, builder.SemanticContextKinds, builder.SemanticContextStrength));
        }

        public async ValueTask<Result<RdfOutput>> Run()
        {
            // Execute contains no await, so its work runs synchronously before the already
            // finished task is awaited.
            var outputTask = Execute(this);
            return await outputTask;
        }
    }
}
