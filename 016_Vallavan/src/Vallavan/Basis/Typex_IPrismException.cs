/*
 * Logs an IPrismException. When the object is also an Exception, it is written at the requested
 * level, Error by default, with its Message as the template.
 */
using System;
using Serilog;

namespace Vallavan.Basis;


[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class Typex_IPrismException {
	
	#nullable disable
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 2 })]
	public static void LogPrismException(IPrismException @this, ILogger logger, [global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<Serilog.Events.LogEventLevel> level) {
		var effectiveLevel = level == null ? Serilog.Events.LogEventLevel.Error : level.Value;
		var maybeException = @this as Exception;
		if (maybeException != null) {
			var ex = maybeException;
			logger.Write(effectiveLevel, ex, ex.Message);
		} else {
			// This branch always logs at Error, whatever level was passed, and supplies the object
			// as the {object} property.
			logger.Error("Non-exception object implementing IPrismException interface:\n{object}", @this);
		}
	}
}
