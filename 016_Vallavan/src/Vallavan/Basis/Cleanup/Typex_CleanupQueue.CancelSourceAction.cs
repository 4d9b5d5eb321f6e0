using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Cleanup;

public static partial class Typex_CleanupQueue
{
	internal sealed partial class CancelSourceAction
	{
		/// <summary>Cancels the source first when asked to, then disposes it.</summary>
		public override Unit Invoke(Unit unitVar)
		{
			if (this.cancel)
			{
				this.cts.Cancel();
			}
			this.cts.Dispose();
			return null;
		}
	}
}
