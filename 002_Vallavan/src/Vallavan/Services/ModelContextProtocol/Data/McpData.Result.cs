using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Data
{
    public static partial class McpData
    {
        [CompilationMapping(SourceConstructFlags.Module)]
        public static class Result
        {
            /// <summary>
            /// Runs a tool body and turns an exception it throws into the failure envelope
            /// (UnknownError with the exception's messages); cancellation still propagates.
            /// </summary>
            public static async Task<Result<T>> wrap<T>(Task<Result<T>> body)
            {
                try
                {
                    return await body.ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    return McpErrorModule.ofException<T>(ex);
                }
            }
        }
    }
}
