/*
 * Answers find_object_dependencies by starting a resumable task over a FindDependenciesBody that
 * holds this tool and the request, with the cancellation token reaching the body only through the
 * state machine's data. Two helpers turn an object-graph node into a Dependency row: toDependency
 * builds the row from the node and its edge kinds and always leaves the prism path empty, and
 * withPrismPath returns a copy with that path filled in for symbolic nodes whose prism lookup
 * succeeds. Both take the symbol index as an argument rather than reading the field.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using ModelContextProtocol.Server;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;
using Microsoft.FSharp.Core;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;
using static Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    [McpServerToolType]
    public sealed class FindObjectDependenciesTool
    {
        /// <summary>
        /// Set by the constructor; the object lookup and both edge walks read from it.
        /// </summary>
        internal WorkspaceSymbolIndex symbols;

        /// <summary>
        /// The index is supplied by the caller of the constructor.
        /// </summary>
        public FindObjectDependenciesTool(WorkspaceSymbolIndex symbols) => this.symbols = symbols;

        /// <summary>
        /// One Dependency row per related object, holding every matching edge kind, ordered by
        /// name and paged; the body runs as the resumable task in FindObjectDependenciesTasks.
        /// </summary>
        [McpServerTool(Name = "find_object_dependencies", UseStructuredContent = true, ReadOnly = true, Destructive = false, Idempotent = true, OpenWorld = false, IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMS45OTk5MiAzLjVDMS45OTk5MiAyLjY3MTU3IDIuNjcxNSAyIDMuNDk5OTIgMkg1LjQ5OTkyQzYuMzI4MzUgMiA2Ljk5OTkyIDIuNjcxNTcgNi45OTk5MiAzLjVWNS41QzYuOTk5OTIgNi4zMjg0MyA2LjMyODM1IDcgNS40OTk5MiA3SDQuOTk5OTJWOC44ODMwMkM1LjA3NDQxIDguOTI1OTMgNS4xNDQ1NSA4Ljk3OTIzIDUuMjA4MjQgOS4wNDI5Mkw2Ljk1OTM3IDEwLjc5NDFDNy4wMjIzOCAxMC44NTcxIDcuMDc1MjMgMTAuOTI2NCA3LjExNzkxIDExSDguOTk5OTJWMTAuNUM4Ljk5OTkyIDkuNjcxNTcgOS42NzE1IDkgMTAuNDk5OSA5SDEyLjQ5OTlDMTMuMzI4NCA5IDEzLjk5OTkgOS42NzE1NyAxMy45OTk5IDEwLjVWMTIuNUMxMy45OTk5IDEzLjMyODQgMTMuMzI4NCAxNCAxMi40OTk5IDE0SDEwLjQ5OTlDOS42NzE1IDE0IDguOTk5OTIgMTMuMzI4NCA4Ljk5OTkyIDEyLjVWMTJINy4xMTkyNUM3LjA3NjM0IDEyLjA3NDUgNy4wMjMwNSAxMi4xNDQ2IDYuOTU5MzcgMTIuMjA4M0w1LjIwODI0IDEzLjk1OTRDNC44MTc3MSAxNC4zNDk5IDQuMTg0NTUgMTQuMzQ5OSAzLjc5NDAzIDEzLjk1OTRMMi4wNDI4OSAxMi4yMDgzQzEuNjUyMzcgMTEuODE3NyAxLjY1MjM3IDExLjE4NDYgMi4wNDI4OSAxMC43OTQxTDMuNzk0MDMgOS4wNDI5MkMzLjg1NzAyIDguOTc5OTIgMy45MjYzNCA4LjkyNzA5IDMuOTk5OTIgOC44ODQ0MVY3SDMuNDk5OTJDMi42NzE1IDcgMS45OTk5MiA2LjMyODQzIDEuOTk5OTIgNS41VjMuNVpNMy40OTk5MiAzQzMuMjIzNzggMyAyLjk5OTkyIDMuMjIzODYgMi45OTk5MiAzLjVWNS41QzIuOTk5OTIgNS43NzYxNCAzLjIyMzc4IDYgMy40OTk5MiA2SDUuNDk5OTJDNS43NzYwNyA2IDUuOTk5OTIgNS43NzYxNCA1Ljk5OTkyIDUuNVYzLjVDNS45OTk5MiAzLjIyMzg2IDUuNzc2MDcgMyA1LjQ5OTkyIDNIMy40OTk5MlpNMTAuNDk5OSAxMEMxMC4yMjM4IDEwIDkuOTk5OTIgMTAuMjIzOSA5Ljk5OTkyIDEwLjVWMTIuNUM5Ljk5OTkyIDEyLjc3NjEgMTAuMjIzOCAxMyAxMC40OTk5IDEzSDEyLjQ5OTlDMTIuNzc2MSAxMyAxMi45OTk5IDEyLjc3NjEgMTIuOTk5OSAxMi41VjEwLjVDMTIuOTk5OSAxMC4yMjM5IDEyLjc3NjEgMTAgMTIuNDk5OSAxMEgxMC40OTk5Wk0yLjc1IDExLjUwMTJMNC41MDExMyAxMy4yNTIzTDYuMjUyMjcgMTEuNTAxMkw0LjUwMTEzIDkuNzUwMDNMMi43NSAxMS41MDEyWiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg==")]
        [System.ComponentModel.Description(
"GIVEN an AL object, RETURNS the related objects connected by typed dependency edges (property references, variables, parameters, event subscriptions, extensions, ...). Direction 'out' = objects this one depends on (the default); 'in' = objects that depend on this one. Filter the edge set with 'dependencyTypes'.")]
        public Task<Result<FindObjectDependenciesResult>> FindObjectDependenciesAsync(Request request, CancellationToken ct)
        {
            // A token canceled before the call returns a canceled task without building the body
            // or the machine.
            if (ct.IsCancellationRequested)
                return Task.FromCanceled<Result<FindObjectDependenciesResult>>(ct);
            // Unlike the request, ct is not stored in the body; the body gets it from
            // machine.Data.CancellationToken, set below.
            var code = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Result<FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Result<FindObjectDependenciesResult>>>, Result<FindObjectDependenciesResult>>(
                new global::Telemetry.FindObjectDependenciesTasks.GeneratorRunner(new global::Telemetry.FindObjectDependenciesTasks.FindDependenciesBody { @this = this, request = request }).Invoke);
            var machine = default(global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Result<FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Result<FindObjectDependenciesResult>>>>);
            machine.Data.CancellationToken = ct;
            // DynamicResumption wraps a delegate over code.Invoke, so each MoveNext runs or
            // resumes FindDependenciesBody.
            machine.ResumptionDynamicInfo = new global::Telemetry.FindObjectDependenciesTasks.DynamicResumption(new(code.Invoke));
            machine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Result<FindObjectDependenciesResult>>.Create();
            // Start runs the body synchronously until its first incomplete await; the returned
            // task then completes, faults or cancels with the body.
            machine.Data.MethodBuilder.Start(ref machine);
            return machine.Data.MethodBuilder.Task;
        }

        /// <summary>
        /// A syntactic node, or a symbolic one whose prism lookup fails, gives back the row
        /// unchanged. On success the row is rebuilt with every field copied and only the prism-path
        /// slot, which toDependency leaves null, set to the short path as a URI string.
        /// </summary>
        internal Dependency withPrismPath(WorkspaceSymbolIndex symbols, ObjectGraphNode node, Dependency row) =>
          node is ObjectGraphNode.Syntactic
            ? row
            : ((ObjectGraphNode.Symbolic)node).Item is var symbolicKey &&
              PrismToolServiceHelper.getObjectPrismPath<object>(symbolicKey, symbols) is { IsOk: true } prism
            ? new Dependency(row.objectType, row.resolved, row.objectName, row.objectId, row.moduleId, row.namespaceName,
                Microsoft.FSharp.Core.FSharpOption<string>.Some(prism.ResultValue.Short.ToUriString(false)),
                row.dependencyTypes)
            : row;

        /// <summary>
        /// A symbolic node is a declared object and yields a resolved row from its index entry; a
        /// syntactic node is a reference the workspace does not declare and yields an unresolved
        /// row with only its kind and its name or id.
        /// </summary>
        internal Dependency toDependency(WorkspaceSymbolIndex symbols, ObjectGraphNode node, Vallavan.Basis.Flags64<ObjectDependencyKind> kinds)
        {
            // Each flag in kinds becomes one McpObjectDependencyKind by casting through int, so
            // the two enums must share numeric values. For example, two set flags give a
            // two-element F# list in the order Items yields them.
            var types = Microsoft.FSharp.Collections.ListModule.OfSeq(kinds.Items.Select(k => (McpObjectDependencyKind)(int)k));
            // A syntactic node gives an unresolved row; resolved is false and module id, namespace
            // and prism path are all null.
            if (node is ObjectGraphNode.Syntactic syntactic)
            {
                // Exactly one of name and id is filled from the reference: a name reference yields
                // the qualified name as AL text, an id reference yields the number, and the other
                // stays null.
                var reference = syntactic.Item.Reference;
                return new Dependency((McpObjectKind)(int)syntactic.Item.Type, false,
                    reference.IsNameReference ? FSharpOption<string>.Some(reference.qname.ToAlString(null)) : null,
                    reference.IsIdReference ? FSharpOption<int>.Some(reference.id) : null,
                    null, null, null, types);
            }
            // Every node that is not Syntactic is cast to Symbolic, and its key is looked up in
            // the index for the declared object.
            var o = symbols.Object(((ObjectGraphNode.Symbolic)node).Item);
            // A symbolic row is resolved and always carries the name and module id; the id and
            // namespace appear only when the object has them, and the prism path stays null for
            // withPrismPath to fill.
            return new Dependency((McpObjectKind)(int)o.ObjectType, true, FSharpOption<string>.Some(o.Name),
                o.Id.IsSome ? FSharpOption<int>.Some(o.Id.Item) : null,
                FSharpOption<Guid>.Some(o.ModuleId),
                o.Namespace != null ? FSharpOption<string>.Some(o.Namespace.Value.ToAlString(null)) : null,
                null, types);
        }
    }
}
