using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Cleanup;

public static partial class Cleanup
{
  internal sealed partial class ExceptionHandler2<T>
  {
    /// <summary>A failing step becomes Error with its tag; the run goes on with the next step.</summary>
    public override FSharpOption<FSharpAsync<FSharpResult<Unit, Tuple<T, Exception>>>> Invoke(Exception ex)
    {
      FSharpResult<Unit, Tuple<T, Exception>> error = FSharpResult<Unit, Tuple<T, Exception>>.NewError(Tuple.Create(this.step.tag, ex));
      return FSharpOption<FSharpAsync<FSharpResult<Unit, Tuple<T, Exception>>>>.Some(AsyncPrimitives.MakeAsync(new ResultReturn<T>(error)));
    }
  }
}
