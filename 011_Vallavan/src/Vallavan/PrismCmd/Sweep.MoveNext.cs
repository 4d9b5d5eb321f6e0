using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Services;

namespace Vallavan.PrismCmd;

public static partial class Sweep
{
  internal partial struct RunAsyncStateMachine
  {
    /// <summary>
    /// Builds the sweep request for the workspace and the output file, connects to the desktop program
    /// (starting it when it is not running), turns on fail-fast for each WPF trace source named
    /// in --wpf-fail-fast (comma-separated), and then asks for the sweep. GenericError for an
    /// unparsable workspace, no connection, or an answer other than Ok.
    /// </summary>
    /// <summary>
    /// False, with the result set, when the desktop program did not accept a fail-fast request.
    /// </summary>
    bool failFastAccepted() {
      PrismForALStatus status = awaiter0.GetResult();
      awaiter0 = default;
      if (status == PrismForALStatus.Ok) {
        return true;
      }
      resource.Dispose();
      Console.Error.WriteLine(status == PrismForALStatus.Busy ? "Prism is busy" : "Unknown Prism response");
      Data.MethodBuilder.SetResult((int)PrismCmdExit.GenericError);
      return false;
    }

    public void MoveNext() {
      try {
        if (ResumptionPoint == 0) {
          FSharpOption<Uri> parsed = Common.tryParseWorkspace(workspace);
          if (parsed is null) {
            Data.MethodBuilder.SetResult((int)PrismCmdExit.GenericError);
            return;
          }
          fileInfo = Common.outputFilePath(outputFile, "object-sweep.txt");
          sweep = new ObjectSweepRequest(parsed.Value, new Uri(fileInfo.FullName));
          request.Invoke(sweep);
          awaiter1 = Common.tryConnectPrismAsync(prismExe).GetAwaiter();
          if (!awaiter1.IsCompleted) {
            ResumptionPoint = 1;
            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter1, ref this);
            return;
          }
          ResumptionPoint = 1;
        }
        if (ResumptionPoint == 1) {
          FSharpOption<RemoteServer> connected = awaiter1.GetResult();
          awaiter1 = default;
          if (connected is null) {
            Data.MethodBuilder.SetResult((int)PrismCmdExit.GenericError);
            return;
          }
          prism = connected.Value;
          resource = ((IEnumerable<string>)(wpfFailFast ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)).GetEnumerator();
          ResumptionPoint = 2;
        }
        if (ResumptionPoint == 4) {
          // Resumes after a fail-fast request; the next source is sent only once it is answered.
          if (!failFastAccepted()) {
            return;
          }
          ResumptionPoint = 2;
        }
        if (ResumptionPoint == 2) {
          while (resource.MoveNext()) {
            awaiter0 = prism.TracingFailFastAsync(new TracingFailFastRequest(resource.Current), cancellationToken).GetAwaiter();
            if (!awaiter0.IsCompleted) {
              ResumptionPoint = 4;
              Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter0, ref this);
              return;
            }
            if (!failFastAccepted()) {
              return;
            }
          }
          resource.Dispose();
          awaiter = prism.ObjectSweepAsync(sweep, cancellationToken).GetAwaiter();
          if (!awaiter.IsCompleted) {
            ResumptionPoint = 3;
            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
            return;
          }
          ResumptionPoint = 3;
        }
        PrismForALStatus sweepStatus = awaiter.GetResult();
        awaiter = default;
        if (sweepStatus == PrismForALStatus.Ok) {
          Console.Out.WriteLine($"Results saved to: {fileInfo.FullName}");
          Data.MethodBuilder.SetResult((int)PrismCmdExit.Ok);
        } else {
          Console.Error.WriteLine(sweepStatus == PrismForALStatus.Busy ? "Prism is busy" : "Unknown Prism response");
          Data.MethodBuilder.SetResult((int)PrismCmdExit.GenericError);
        }
      } catch (Exception error) {
        Data.MethodBuilder.SetException(error);
      }
    }
  }
}
