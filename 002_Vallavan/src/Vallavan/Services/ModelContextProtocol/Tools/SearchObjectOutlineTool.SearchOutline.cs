/*
 * Exposes an outline search as a read-only tool: the call's arguments are packed into one search
 * request, posted to the registry's tools actor, and the reply is reshaped into a paged result
 * with messages. Optional arguments are turned into F# options on the way in, and each returned
 * tree node is mapped to its output form by OutlineTreeData. While the search is pending,
 * cancelling the constructor's token posts a cancel request to the same actor. Skipped extensions
 * come back as plain messages next to the data.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IcedTasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.Base;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;
using Vallavan.Workspace.Data;
using Vallavan.Services.ModelContextProtocol.Data;
using static IcedTasks.CancellableTasks;
using System.Diagnostics;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// The constructor-supplied token is separate from the per-call token given to the lambda; the two
/// are used for different cancellation paths in SearchOutline.
/// </summary>
[McpServerToolType()]
[method: global::System.Text.Json.Serialization.JsonConstructor()]
public class SearchObjectOutlineTool(
    Registry registry,
    CancellationToken cancellationToken) {
    /// <summary>
    /// The same constant serves as the tool's registered name, the single key handed to
    /// GroupMultiCancellableValueTask and the prefix on every message.
    /// </summary>
    private const string Name = "SearchObjectOutline";

    /// <summary>
    /// Returns the compiled clauses that belong to the outline of every public object
    /// with the given name. You must pass the object kind, such as
    /// "Table" or "Codeunit", and the name. Pass isSummary to return only code unit paths
    /// without their values.
    /// </summary>
    /// <param name="objectKind">The kind of object, such as "Codeunit" or "Table".</param>
    /// <param name="objectName">The name of the object.</param>
    /// <param name="explanationString">An optional explanation string to help the user understand the result.</param>
    /// <param name="jsonPointerExpression">An optional JSON Pointer expression to filter the outline paths, such as "/0/0/1" to select the 1 element of the first element of the first element.</param>
    /// <param name="isSummary">Whether to return a summary of the paths and result messages only, without values.</param>
    /// <param name="paging">Optional pagination, starting from zero. For example, 0:1 returns the first page with 1 element.</param>
    /// <returns>The compiled clauses, or a message in JSON format indicating the result.</returns>
    [McpServerTool(Name = Name, Title = "Search GalviLor object outline", ReadOnly = true, Destructive = false, Idempotent = true, OpenWorld = false)]
    [global::System.ComponentModel.Description("Returns the compiled clauses that belong to the outline of every public object with the given name (GalviLor object). You must pass the kind and the name. The result mirrors the value formats implemented by the Node.js skeleton steps. Pass isSummary to return only code unit paths without their values.")]
    public ValueTask<McpData.Result<OutlineMcpData.AlOutlineResult>> SearchOutline(
        [global::System.ComponentModel.Description("The kind of object, such as \"Codeunit\" or \"Table\".")]
        McpObjectKind objectKind,
        [global::System.ComponentModel.Description("The name of the object.")]
        string objectName,
        [global::System.ComponentModel.Description("An optional explanation string to help the user understand the result.")]
        string? explanationString,
        [global::System.ComponentModel.Description("An optional JSON Pointer expression to filter the outline paths, such as \"/0/0/1\" to select the 1 element of the first element of the first element.")]
        string? jsonPointerExpression = null,
        [global::System.ComponentModel.Description("Whether to return a summary of the paths and result messages only, without values.")]
        bool isSummary = false,
        [global::System.ComponentModel.Description("Optional pagination, starting from zero. For example, 0:1 returns the first page with 1 element.")]
        Paging? paging = null) {

        // Each message is prefixed with the tool name, e.g. "SearchObjectOutline| Skipped
        // extension …", and the lambda receives the shared message list plus the per-call token.
        return this.GroupMultiCancellableValueTask<McpData.Result<OutlineMcpData.AlOutlineResult>>(
            [Name],
            message => $"{Name}| {message}", async (messages, token) => {
                // Null optional arguments become FSharpOption None; paging is unwrapped to its
                // inner (index, size) tuple before being wrapped in Some.
                var outline = registry
                    .ToolsActor()
                    .PostAndReply(_ => WorkspaceMsg.NewToolsRequest(
                        ToolsRequest.NewSearchOutline(
                            objectKind,
                            objectName,
                            jsonPointerExpression is null ? FSharpOption<string>.None : FSharpOption<string>.Some(jsonPointerExpression),
                            isSummary,
                            paging is null ? FSharpOption<(int, int)>.None : FSharpOption<(int, int)>.Some(paging.Value.Value)
                        )
                    ))
                    .ToTaskAndRetryWithSemanticModel(cancellationToken: token);

                // When the constructor token fires, a CancelRequest is posted to the same actor
                // and the callback blocks until the actor replies, using CancellationToken.None so
                // that wait itself cannot be cancelled. The registration is made after the search
                // has been posted and is disposed once the method leaves this scope, so a cancel
                // after the result has arrived sends nothing.
                using var registration = cancellationToken.Register(() =>
                    registry
                        .ToolsActor()
                        .PostAndReply(_ => WorkspaceMsg.NewToolsRequest(ToolsRequest.CancelRequest))
                        .ToTask(cancellationToken: CancellationToken.None)
                        .Wait());

                // An already-cancelled call throws here instead of waiting for the actor's reply,
                // even though the search request has already been posted.
                token.ThrowIfCancellationRequested();
                var outlineResult = await outline;

                // Skipped extensions are reported only as messages and add no trees to the result.
                foreach (var skippedExtension in outlineResult.skippedList)
                {
                    messages.Add($"Skipped extension {skippedExtension.ExtensionName} because {skippedExtension.Reason}.");
                }

                // The paging tuple is (false, 0) when no paging was given or the requested page
                // starts at or past the total. Otherwise MaxPage is Total / size by integer
                // division: for 2:10 with Total 45, 20 < 45 gives (true, 4); for 5:10, 50 is not
                // below 45, so (false, 0). The page index defaults to 0.
                return [McpData.result(
                    [.. messages],
                    new OutlineMcpData.AlOutlineResult(
                        [.. outlineResult.treeList
                            .Select(tree => OutlineTreeData(tree))
                        ],
                        paging?.Value switch {
                            var p when p is null => (false, MaxPage: 0),
                            (var index, var size) when index * size < outlineResult.Total
                                => (
                                    true,
                                    MaxPage: outlineResult.Total / size
                                ),
                            _ => (false, MaxPage: 0)
                        },
                        paging?.Value.Page ?? 0,
                        outlineResult.Total
                    ))];
            }
        );
    }
    /// <summary>
    /// The first number is 0 only for a compiled clause whose kind is an object and 1 for
    /// everything else. The second value is the clause's l when it is non-negative and null
    /// otherwise, so a negative l such as -1 comes out as null. Every node that is not a clause
    /// gets 1 and null.
    /// </summary>
    internal static OutlineMcpData.OutlineTree OutlineTreeData(WorkspaceQuery.OutlineTree tree)
    {
        // The checks run in order and the first matching variant wins; a tree of any other variant
        // maps to null. CallExpression and StatementCall read elements [0] and [1] of their lists,
        // so those lists need at least two entries. A call expression is rendered as text like
        // "Codeunit Target.Method" from the first element's kind and target and the second
        // element's target.
        return
            tree is OutlineTree.CompiledClause clause
            ? new OutlineMcpData.OutlineTree(
                clause.kind.IsObject ? 0 : 1,
                clause.l < 0 ? null : clause.l,
                OutlineMcpData.OutlineValue.NewStructuredClause(clause).AsCompiledClause()
            )
            : tree is OutlineTree.Switch switchTree
            ? new OutlineMcpData.OutlineTree(1, null, OutlineMcpData.OutlineValue.NewSwitch(switchTree.Item1.path.ToArray()))
            : tree is OutlineTree.CallExpression callExpression
                ? new OutlineMcpData.OutlineTree(
                    1,
                    null,
                    OutlineMcpData.OutlineValue.NewRaw(
                        $"{callExpression.Item0[0].objectKind} {callExpression.Item0[0].target}.{callExpression.Item0[1].target}"
                    )
                )
                : tree is OutlineTree.StatementCall statementCall
                    ? new OutlineMcpData.OutlineTree(
                        1,
                        null,
                        OutlineMcpData.OutlineValue.NewStatementCall(
                            statementCall.Item0.objectKind,
                            statementCall.Item0.target,
                            statementCall.Item1[0].objectKind,
                            statementCall.Item1[0].target,
                            statementCall.Item1[1].target
                        ))
                    : tree is OutlineTree.ProcedureDefinition procedureDefinition
                        ? new OutlineMcpData.OutlineTree(
                            1,
                            null,
                            OutlineMcpData.OutlineValue.NewProcedureDefinition(new OutlineMcpData.OutlineChunk([.. procedureDefinition.lk])
                        ))
                        : null;
    }
}
