using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace App.NameResolution;

internal static partial class AsyncWorkspaceHelpers
{
    internal sealed partial class StartIndexHelperFunction
    {
        /// <summary>
        /// The compensation after the index computation: the startup context is completed (its
        /// load cancelled if still running), whatever the computation's outcome.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => indexHelper.CompleteAsync();
    }
}
