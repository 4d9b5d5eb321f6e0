/*
 * Stores the cancellation token source that this disposable wraps, given at construction.
 */
using System.Threading;

namespace Vallavan.Basis
{
   public static partial class Typex_Async
   {
      internal sealed partial class CancellationDisposable
      {
         internal CancellationDisposable(CancellationTokenSource tokenSource) => this.tokenSource = tokenSource;
      }
   }
}
