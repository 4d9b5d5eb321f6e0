using System.Threading;
using Microsoft.FSharp.Core;
using Vallavan.Index;

namespace App.NameResolution
{
    /// <summary>
    /// File-level static setup of ObjectGraphNode: touching SetupCount publishes the shared
    /// ObjectGraphNodeEqualityComparer.Instance and marks its initialization done.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class ObjectGraphNodeSetup
    {
        internal static int SetupCount;

        static ObjectGraphNodeSetup()
        {
            ObjectGraphNodeEqualityComparer.instance = ObjectGraphNodeEqualityComparer.New(null);
            Volatile.Write(ref ObjectGraphNodeEqualityComparer.InitState, 2);
        }
    }
}
