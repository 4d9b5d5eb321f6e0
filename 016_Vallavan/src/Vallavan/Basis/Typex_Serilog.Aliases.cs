using Serilog;

namespace Vallavan.Basis;

public static partial class Typex_Serilog {
	/// <summary><see cref="LogWith"/> under a second name.</summary>
	public static void LogWhenEnabled(this ILogger @this, Serilog.Events.LogEventLevel level, global::Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.ILogCommitter, global::Microsoft.FSharp.Core.Unit> handler) =>
		LogWith(@this, level, handler);
}
