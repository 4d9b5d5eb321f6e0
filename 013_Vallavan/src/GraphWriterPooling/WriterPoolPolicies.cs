/*
 * Logs at Debug level the creation of a graph writer under the ProceduralGraphWriterPoolPolicy
 * name, as a function applied to a logger.
 */
namespace GraphWriterPooling {
    internal static class WriterPoolPolicies {
        [System.Serializable]
        internal sealed class WriterCreationLogger : Microsoft.FSharp.Core.FSharpFunc<Serilog.ILogger, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// The cell is read only when Invoke runs, so the writer logged is whatever it holds
            /// then.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpRef<Vallavan.Graph.ICodeGraphWriter> result;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal WriterCreationLogger(Microsoft.FSharp.Core.FSharpRef<Vallavan.Graph.ICodeGraphWriter> result) {
                this.result = result;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Serilog.ILogger logger) {
                // Skips building the message when Debug is off; null is F#'s unit value.
                if (logger.IsEnabled(global::Serilog.Events.LogEventLevel.Debug)) {
                    logger.Debug("{policy} create: {writerTypeNameStack}", "ProceduralGraphWriterPoolPolicy", Vallavan.Graph.Typex_ICodeGraphWriterStack.dsg(result.contents));
                    return null;
                }
                return null;
            }
        }
    }
}
