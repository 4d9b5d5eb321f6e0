/*
 * Constructors for the object_to_source closures and for the resumption record of its cancellable
 * task. Every closure keeps the ObjectToSourceTool and the request. SourceFileContinuation also
 * keeps a CompilationUnitInfo, and ConvertSourceStep keeps that plus a SourceFileInfo, so the
 * captured fields grow by one value at each later step.
 */
using Microsoft.FSharp.Core.CompilerServices;
using IcedTasks;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Workspace;
using Res = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>;

namespace Telemetry
{
  /// <summary>The constructors of the object_to_source closures: each captures what its step reads.</summary>
  internal static partial class ObjectToSourceStateMachines
  {
    internal sealed partial class CancellableTaskResumption
    {
      public CancellableTaskResumption(ResumptionFunc<CancellableTaskBase.CancellableTaskBaseStateMachineData<Res, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Res>>> initialResumptionFunc)
        : base(initialResumptionFunc)
      {
        // The starting resumption function goes to the base constructor and is also stored in this
        // class's own field.
        this.initialResumptionFunc = initialResumptionFunc;
      }
    }

    internal sealed partial class ObjectToSourceBody
    {
      internal ObjectToSourceBody(ObjectToSourceTool @this, ObjectToSourceMcpData.Request request)
      {
        // The fields are assigned without checks, so a null tool or request only surfaces when a
        // step reads it.
        this.@this = @this;
        this.request = request;
      }
    }

    internal sealed partial class ResolveSymbolStep
    {
      internal ResolveSymbolStep(ObjectToSourceTool @this, ObjectToSourceMcpData.Request request)
      {
        this.@this = @this;
        this.request = request;
      }
    }

    internal sealed partial class SourceFileContinuation
    {
      internal SourceFileContinuation(ObjectToSourceTool @this, ObjectToSourceMcpData.Request request, CompilationUnitInfo compilationUnit)
      {
        // Same capture as ResolveSymbolStep, plus the compilation unit this continuation works on.
        this.@this = @this;
        this.request = request;
        this.compilationUnit = compilationUnit;
      }
    }

    internal sealed partial class ConvertSourceStep
    {
      internal ConvertSourceStep(ObjectToSourceTool @this, ObjectToSourceMcpData.Request request, CompilationUnitInfo compilationUnit, SourceFileInfo sourceInfo)
      {
        // The widest capture of the chain: tool, request, compilation unit and source file info
        // together.
        this.@this = @this;
        this.request = request;
        this.compilationUnit = compilationUnit;
        this.sourceInfo = sourceInfo;
      }
    }
  }
}
