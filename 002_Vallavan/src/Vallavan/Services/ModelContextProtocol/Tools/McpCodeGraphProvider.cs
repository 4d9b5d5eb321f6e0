using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Collections;
using ModelContextProtocol.Server;
using Vallavan.Graph;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    [Sealed]
    [Serializable]
    public sealed class McpCodeGraphProvider : IMcpCodeGraphProvider
    {
        internal FSharpFunc<Unit, bool> isReloading;
        internal McpGraphServiceProvider graphProvider;
        internal FSharpValueOption<CodeGraphAvailability> explicitState;

        /// <summary>
        /// Only the graph service provider is exposed. Readiness checks should go through
        /// TryGetService, which reads its Availability.
        /// </summary>
        public McpGraphServiceProvider GraphProvider => graphProvider;
        public CodeGraphAvailability Availability 
        {
            // Writing any value stores it as ValueSome in explicitState. The Availability property
            // has no getter, so nothing here reads the stored value back.
            set => explicitState = FSharpValueOption<CodeGraphAvailability>.NewValueSome(value);
        }

        CodeGraphAvailability IMcpCodeGraphProvider.Availability
        {
            get => this.Availability;
        }

        /// <summary>
        /// This returns Some only while the provider reports Available, and returns null (None) in
        /// every other state. Callers must handle None and not assume a loaded graph.
        /// </summary>
        FSharpOption<ICodeGraphService> IMcpCodeGraphProvider.TryGetService()
        {
            GraphServiceAvailability graphServiceAvailability = graphProvider.Availability;
            if (graphServiceAvailability is GraphServiceAvailability.Available success) { return FSharpOption<ICodeGraphService>.Some(success.item); }
            return null;
        }
    }
}
