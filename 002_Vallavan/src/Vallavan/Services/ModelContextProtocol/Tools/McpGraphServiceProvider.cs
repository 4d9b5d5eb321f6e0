using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    public sealed partial class McpGraphServiceProvider
    {
        /// <summary>A provider with no service, no resolver and no status hint: Unavailable.</summary>
        public McpGraphServiceProvider()
        {
            generations = new ConditionalWeakTable<WorkspaceSymbolIndex, ICodeGraphService>();
        }

        /// <summary>
        /// The shared service: the one injected directly, else what the resolver yields; None when
        /// neither gives one.
        /// </summary>
        public FSharpOption<ICodeGraphService> Service
        {
            get
            {
                FSharpOption<ICodeGraphService> direct = directService;
                if (direct != null)
                    return direct;
                FSharpOption<FSharpFunc<Unit, FSharpOption<ICodeGraphService>>> resolve = resolver;
                return resolve == null ? null : resolve.Value.Invoke(null);
            }
        }

        /// <summary>
        /// The service paired with <paramref name="symbols"/>'s generation, else the shared one.
        /// </summary>
        public FSharpOption<ICodeGraphService> ServiceFor(WorkspaceSymbolIndex symbols)
        {
            return tryPairedGraph(symbols) ?? Service;
        }
    }
}
