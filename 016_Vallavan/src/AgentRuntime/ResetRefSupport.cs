/*
 * Provides a disposable that clears a ResetRef. Disposing it sets the held ResetRef's Content to
 * default, which is null because T is constrained to reference types.
 */
using System;
using System.Runtime.InteropServices;

namespace AgentRuntime;


internal static class ResetRefSupport {
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[global::System.Runtime.CompilerServices.CompilerGenerated()]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class ResetOnDispose<T> : IDisposable
		where T: class {
		public global::Vallavan.Basis.ResetRef<T> @this;
		internal ResetOnDispose(global::Vallavan.Basis.ResetRef<T> @this) => this.@this = @this;
		/// <summary>
		/// This is an explicit interface implementation, so Dispose can be reached only through
		/// IDisposable, for example by a using block.
		/// </summary>
		void global::System.IDisposable.Dispose() {
			var @this = this.@this; {
				T a; a = default!;
				@this.Content = a;
			}
		}
	}
}
