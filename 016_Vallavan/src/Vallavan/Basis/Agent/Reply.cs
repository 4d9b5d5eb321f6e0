using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Agent;

[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class Reply<Result> : IReply {
	/// <summary>
	/// Every completion goes through a Try method, so the first of Ok, Fail or Cancel decides the
	/// task and later calls are silently ignored.
	/// </summary>
	internal TaskCompletionSource<Result> completion;

	internal Reply(TaskCompletionSource<Result> completion) => this.completion = completion;

	/// <summary>
	/// The underlying completion
	/// </summary>
	public Task<Result> Completion => this.completion.Task;
	/// <summary>
	/// Complete the task, settting the associating task to RanToCompletion with the given result
	/// </summary>
	public void Ok(Result result) =>
		_ = this.completion.TrySetResult(result);

	/// <summary>
	/// Complete the task, settting the associating task to Faulted with the given exception
	/// </summary>
	public void Fail(System.Exception error) =>
		_ = this.completion.TrySetException(error);

	/// <summary>
	/// Complete the task, settting the associating task to Cancelled
	/// </summary>
	public void Cancel() =>
		_ = this.completion.TrySetCanceled();

	/// <summary>
	/// Same behaviour as the public Fail, reached when the caller holds only the IReply view.
	/// </summary>
	void IReply.Fail(System.Exception ex) =>
		_ = this.completion.TrySetException(ex);
	/// <summary>
	/// Same as the public Cancel; a reply already completed stays as it was.
	/// </summary>
	void IReply.Cancel() =>
		_ = this.completion.TrySetCanceled();
}
