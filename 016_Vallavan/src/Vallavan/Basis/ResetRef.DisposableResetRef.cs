using System;

namespace Vallavan.Basis;

public static partial class ResetRef {
	internal sealed partial class DisposableResetRef<T> {
		internal DisposableResetRef(global::Vallavan.Basis.ResetRef<T> resetRef) => this.resetRef = resetRef;

		/// <summary>Disposes what the reference holds at this moment, if anything, and empties it.</summary>
		void IDisposable.Dispose() {
			var content = resetRef.Content;
			resetRef.Reset();
			content?.Dispose();
		}
	}
}
