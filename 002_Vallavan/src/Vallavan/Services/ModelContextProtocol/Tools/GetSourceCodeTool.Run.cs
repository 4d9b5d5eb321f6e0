namespace Vallavan.Services.ModelContextProtocol.Tools;

using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using IcedTasks;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Res = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<GetSourceCodeMcpData.Response>;
using Data = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<GetSourceCodeMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<GetSourceCodeMcpData.Response>>>;

public sealed partial class GetSourceCodeTool
{
    public GetSourceCodeTool(WorkspaceSymbolIndex symbols) => this.symbols = symbols;

    /// <summary>
    /// Runs one get_source_code call as a cancellable task: parse the path, look the declaration up
    /// and build the answer, with any failure turned into an error result. A token cancelled before
    /// the start gives a cancelled task and reads nothing.
    /// </summary>
    public static Task<Res> getSourceCode(WorkspaceSymbolIndex symbols, GetSourceCodeMcpData.Request request, CancellationToken ct)
    {
        if (ct.IsCancellationRequested)
            return Task.FromCanceled<Res>(ct);
        var body = new global::Telemetry.SourceCodeTaskHelpers.GetSourceCodeComputation(new GetSourceCodeTool(symbols), request);
        var code = new ResumableCode<Data, Res>(new global::Telemetry.SourceCodeTaskHelpers.GeneratorInvoker(body).Invoke);
        var machine = default(ResumableStateMachine<Data>);
        machine.Data.CancellationToken = ct;
        machine.ResumptionDynamicInfo = new global::Telemetry.SourceCodeTaskHelpers.ResumableMoveNext(new ResumptionFunc<Data>(code.Invoke));
        machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Res>.Create();
        machine.Data.MethodBuilder.Start(ref machine);
        return machine.Data.MethodBuilder.Task;
    }
}
