/*
 * Adds extensions that compose ILogWriter's primitive calls. The comparison helpers each write one
 * LogVar instruction, the WriteLine overloads add a Newline after their text or instructions, and
 * Indented places a callback between Indent and Unindent.
 */
namespace Vallavan.Basis;


using Microsoft.FSharp.Core;

[global::Microsoft.FSharp.Core.AutoOpen()]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class Typex_ILogWriter {
	#nullable disable
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
	public static void Indented(ILogWriter @this, global::Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> handler) {
		// Indent runs before EnsureNewline, and the handler runs before Unindent, so everything
		// the handler writes is bracketed by one extra level of indentation.
		@this.Indent();
		@this.EnsureNewline();
		// F# unit is represented as null, so null is passed as the unit argument.
		handler.Invoke(null);
		@this.Unindent();
	}
	
	#nullable disable
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 2 })]
	public static void WriteGreaterThan(ILogWriter @this, string id, object value) {
		// Wraps the comparison in a one-element instruction array, so the value goes out through
		// the writer's Write path like any other variable.
		@this.Write(new LogInstr[] { LogVar.Gt(id, value)
			});
	}
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 2 })]
	public static void WriteGreaterOrEqual(ILogWriter @this, string id, object value) {
		@this.Write(new LogInstr[] { LogVar.GtEq(id, value)
			});
	}
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 2 })]
	public static void WriteLessThan(ILogWriter @this, string id, object value) {
		@this.Write(new LogInstr[] { LogVar.Lt(id, value)
			});
	}
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 2 })]
	public static void WriteLessOrEqual(ILogWriter @this, string id, object value) {
		@this.Write(new LogInstr[] { LogVar.LtEq(id, value)
			});
	}
	
	#nullable disable
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
	public static void WriteLine(ILogWriter @this, string line) {
		@this.Text(line);
		@this.Newline();
	}
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
	public static void WriteLine(ILogWriter @this, params LogInstr[] instructions) {
		@this.Write(instructions);
		@this.Newline();
	}
}
