using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// A supervised service's status as its status changes tag it (CodeGraphStatus.Tag).
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class CodeGraphServiceStatus
{
    public static class Tags
    {
        /// <summary>
        /// The service has shut down (CodeGraphStatus.Exit, the status its disposal ends in): its
        /// server has stopped and its data goes.
        /// </summary>
        public const int ShuttingDown = 6;
    }
}
