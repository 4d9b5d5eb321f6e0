/*
 * Holds shared JSON options with web defaults and a mutable counter starting at zero.
 */
using System.Text.Json;

namespace Vallavan.Graph.CodeGraphServiceStatics
{
    internal static class ICodeGraphService
    {
        internal static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

        internal static int Counter = 0;
    }
}
