using System;
using CliWrap.EventStream;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Helpers over CliWrap's command events.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class CliWrapEx
{
    /// <summary>The command event as a process line.</summary>
    public static ProcessDataLine ToProcessDataLine(CommandEvent commandEvent) => commandEvent switch
    {
        StartedCommandEvent started => ProcessDataLine.NewStarted(started.ProcessId),
        StandardOutputCommandEvent output => ProcessDataLine.NewStandardOutput(output.Text),
        StandardErrorCommandEvent error => ProcessDataLine.NewStandardError(error.Text),
        ExitedCommandEvent exited => ProcessDataLine.NewExit(exited.ExitCode),
        _ => throw new ArgumentException("Unknown command event " + commandEvent, nameof(commandEvent)),
    };

    /// <summary>The context whose name the process start-up spans carry.</summary>
    public sealed class ProcessStartupDetector
    {
        private ProcessStartupDetector() { }
    }
}
