using System;

using System.Diagnostics;

using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace Vallavan.Basis
{
	public static partial class Process
	{
		/// Wait for the process with the specified PID to exit.
		/// If an account does not have permissions on the specified process, this operation will return early throwing exception.
		/// If the process with the specified PID does not exist, this operation completes immediately.
		/// When this operation exits, the underlying PID may be already reused.
		public static FSharpAsync<Microsoft.FSharp.Core.Unit> waitForExitAsync(int pid)
			=> ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc(() => FSharpAsync.AwaitTask(WaitForExitTaskAsync(pid))));

		private static async Task WaitForExitTaskAsync(int pid)
		{
			try
			{
				var proc = System.Diagnostics.Process.GetProcessById(pid);

				using (proc)
				{
					proc.EnableRaisingEvents = true;

					TaskCompletionSource tcs = new ();

					// TrySetResult tolerates both this handler and the HasExited check completing
					// the same task.
					Observable.FromEventPattern<EventHandler, EventArgs>(ev => proc.Exited += ev, ev => proc.Exited -= ev).Subscribe(x => tcs.TrySetResult());

					// Checked after subscribing so an exit that happened before the handler was
					// attached still completes the wait.
					if (proc.HasExited)
						tcs.TrySetResult();

					await tcs.Task;
				}
			}
			catch (ArgumentException)
			{
			}
		}
	}
}
