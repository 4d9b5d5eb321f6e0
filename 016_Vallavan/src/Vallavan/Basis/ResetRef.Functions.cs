/*
 * Provides module helpers for ResetRef. Dead builds one with no content, and toDisposable wraps
 * one in a DisposableResetRef so it can be handed out as a plain IDisposable.
 */
using System;
using System.Runtime.InteropServices;

namespace Vallavan.Basis;


[global::Microsoft.FSharp.Core.RequireQualifiedAccess(), global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class ResetRef {
	[global::Microsoft.FSharp.Core.GeneralizableValue(), global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
	public static ResetRef<T> Dead<T>()
		where T: class {
		// default! is null here because T is a reference type, so the ResetRef is constructed from
		// null.
		T a = default!;
		var resetRef = new ResetRef<T>(a);
		return resetRef;
	}
	
	/// <summary>
	/// T must itself be IDisposable. The wrapper keeps the given ResetRef in its resetRef field.
	/// </summary>
	public static IDisposable toDisposable<T>(ResetRef<T> resetRef)
		where T: class, IDisposable {
		return new DisposableResetRef<T>(resetRef);
	}
	
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[global::System.Runtime.CompilerServices.CompilerGenerated()]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed partial class DisposableResetRef<T> : IDisposable
		where T: class, IDisposable {
		public global::Vallavan.Basis.ResetRef<T> resetRef;
	}
}
