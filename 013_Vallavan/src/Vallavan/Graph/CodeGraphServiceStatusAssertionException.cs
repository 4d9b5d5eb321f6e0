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
}
