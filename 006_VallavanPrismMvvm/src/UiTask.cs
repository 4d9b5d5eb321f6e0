using System.Threading.Tasks;

namespace Vallavan.Prism.Mvvm;

/// <summary>
/// Fire-and-forget completion for tasks started from the UI: an exception is passed to
/// <see cref="ReportException"/> when a handler is set; otherwise it escapes the
/// <c>async void</c> method as usual.
/// </summary>
public static class UiTask
{
	/// <summary>
	/// A process-wide handler; only the latest one set is used.
	/// </summary>
	public static Action<Exception> ReportException { get; set; }

	public static async void Forget(this Task task)
	{
		try
		{
			await task;
		}
		catch (Exception ex) when (ReportException is { } report)
		{
			report(ex);
		}
	}
}
