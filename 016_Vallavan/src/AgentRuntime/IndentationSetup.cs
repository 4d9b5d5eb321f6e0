/*
 * Seeds the shared indentation cache with an empty map, then sets the initialized flag with a
 * volatile write, so any thread that sees the flag also sees the map.
 */
using Microsoft.FSharp.Collections;

namespace AgentRuntime;


internal static class IndentationSetup {
	[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
	internal static int Marker;
	static IndentationSetup() {
		global::Vallavan.Basis.Indentation.indentations = global::Microsoft.FSharp.Collections.MapModule.Empty<int, string>();
		System.Threading.Volatile.Write(ref global::Vallavan.Basis.Indentation.initialized, 1);
	}
}
