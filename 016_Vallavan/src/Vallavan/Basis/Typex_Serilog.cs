using System;
using Serilog;

namespace Vallavan.Basis;


[global::Microsoft.FSharp.Core.AutoOpen()]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class Typex_Serilog {
	
	#nullable disable
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 2 })]
	public static Vallavan.Basis.ILogCommitter CreateLogWriter(ILogger @this, Serilog.Events.LogEventLevel level, [global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<Exception> error) {
		// The optional error is passed through unchanged; null means no exception is attached.
		return new Vallavan.Basis.LogWriter(@this, level, error);
	}

	/// <summary>
	/// Lets the handler write one message, which is logged when the writer is disposed; nothing is
	/// built when the level is off.
	/// </summary>
	public static void LogWith(ILogger @this, Serilog.Events.LogEventLevel level, global::Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.ILogCommitter, global::Microsoft.FSharp.Core.Unit> handler) {
		if (@this.IsEnabled(level)) {
			using var writer = CreateLogWriter(@this, level, null);
			handler.Invoke(writer);
		}
	}
}
