/*
 * Logs, at Debug level, the chain of writers created by the Turtle writer pool policy; the writer
 * is read from a shared F# ref cell at the moment the logger is invoked.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Serilog;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace GraphServerAsync
{
	internal static class WriterPolicyStatics
	{
		[global::System.Serializable]
		internal sealed class WriterCreationLogger : FSharpFunc<ILogger, Unit>
		{
			public FSharpRef<ICodeGraphWriter> result;
			[DebuggerNonUserCode]
			internal WriterCreationLogger(FSharpRef<ICodeGraphWriter> result)
			{
				this.result = result;
			}
			public override Unit Invoke(ILogger logger)
			{
				// The level check skips building the writer-chain description when Debug output is
				// off.
				if (logger.IsEnabled(Serilog.Events.LogEventLevel.Debug))
				{
					logger.Debug<string, string>("{policy} create: {writerTypeNameStack}", "TurtleWriterPoolPolicy", Typex_ICodeGraphWriterStack.DescribeWriterChain(result.contents));
					return null;
				}
				return null;
			}
		}
	}
}
