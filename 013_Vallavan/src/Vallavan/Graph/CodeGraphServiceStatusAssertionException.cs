using System;
using global::Microsoft.FSharp.Core;

namespace Vallavan.Graph;

[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public class CodeGraphServiceStatusAssertionException : CodeGraphServiceException
{
	/// <summary>
	/// The status the operation required.
	/// </summary>
	internal CodeGraphStatus expected;

	internal CodeGraphStatus actual;

	public CodeGraphServiceStatusAssertionException(CodeGraphStatus expected, CodeGraphStatus actual)
		: base($"The code graph service is {actual}; the operation needs it {expected}", null)
	{
		this.expected = expected;
		this.actual = actual;
	}

	/// <summary>
	/// The failure a disposed service reports for the operations still waiting on it.
	/// </summary>
	public static FSharpOption<Exception> DisposeCalled =>
		FSharpOption<Exception>.Some(new ObjectDisposedException("The code graph service was disposed"));

	/// <summary>
	/// Throws unless the actual status is the expected one.
	/// </summary>
	public static void Assert(CodeGraphStatus expected, CodeGraphStatus actual)
	{
		if (!expected.Equals(actual))
			throw new CodeGraphServiceStatusAssertionException(expected, actual);
	}
}
