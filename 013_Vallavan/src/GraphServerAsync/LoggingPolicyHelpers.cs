/*
 * Logs at Debug level that the ProceduralGraphWriterPoolPolicy created a writer, describing the
 * writer chain held in a shared reference cell.
 */
namespace GraphServerAsync
{
    internal static class LoggingPolicyHelpers
    {
        /// <summary>
        /// Log creation of a pooled code graph writer
        /// </summary>
        [global::System.Serializable]
        internal sealed class PoolPolicyCreateLogger : global::Microsoft.FSharp.Core.FSharpFunc<global::Serilog.ILogger, global::Microsoft.FSharp.Core.Unit>
        {
            public global::Microsoft.FSharp.Core.FSharpRef<global::Vallavan.Graph.ICodeGraphWriter> result;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal PoolPolicyCreateLogger(global::Microsoft.FSharp.Core.FSharpRef<global::Vallavan.Graph.ICodeGraphWriter> result)
            {
                this.result = result;
            }

            /// <summary>
            /// Log creation of a pooled code graph writer
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Serilog.ILogger logger)
            {
                // Returns before DescribeWriterChain runs when Debug is off, so the chain
                // description is built only if it will be written.
                if (!logger.IsEnabled(global::Serilog.Events.LogEventLevel.Debug))
                {
                    return null;
                }
                // result.contents is read at call time, so the log shows whatever writer the cell
                // holds when the logger runs, not when this object was made.
                logger.Debug<string, string>("{policy} create: {writerTypeNameStack}", "ProceduralGraphWriterPoolPolicy", global::Vallavan.Graph.Typex_ICodeGraphWriterStack.DescribeWriterChain(this.result.contents));
                return null;
            }
        }
    }
}
