/*
 * Adapts McpGraphServiceProvider to IMcpCodeGraphProvider. Availability maps the provider's state
 * onto CodeGraphAvailability unless a state has been set explicitly. The isReloading callback runs
 * on each read and decides whether a missing graph reads as waiting or as not started.
 * TryGetService hands out the service only while the provider reports Available.
 */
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
        /// <summary>
        /// Stays ValueNone until the setter first runs; no shown code clears it, so once set it
        /// hides all later changes in the provider.
        /// </summary>
        internal FSharpValueOption<CodeGraphAvailability> explicitState;

        /// <summary>
        /// Uses a callback that always returns false, so a provider with no graph reads as
        /// NotStarted rather than waiting.
        /// </summary>
        public McpCodeGraphProvider(McpGraphServiceProvider graphProvider) : this(graphProvider, FuncConvert.FromFunc(() => false)) { }

        public McpCodeGraphProvider(McpGraphServiceProvider graphProvider, FSharpFunc<Unit, bool> isReloading)
        {
            this.graphProvider = graphProvider;
            this.isReloading = isReloading;
        }

        public McpGraphServiceProvider GraphProvider => graphProvider;
        public CodeGraphAvailability Availability 
        {
            // A state written through the setter (or McpStartupReadiness) wins; otherwise the state
            // follows the graph service provider, and a reload without a graph reads as waiting.
            get
            {
                if (explicitState.IsSome)
                    return explicitState.Value;
                GraphServiceAvailability graph = graphProvider.Availability;
                if (graph.IsAvailable)
                    return CodeGraphAvailability.Active;
                if (graph.IsLoading)
                    return CodeGraphAvailability.NewLoading(McpStartupReadiness.GraphBuildingHint, null);
                if (graph.IsFailed)
                    return CodeGraphAvailability.NewFailed("The code graph service failed.");
                // Reached only when the provider is neither available, loading nor failed.
                return isReloading.Invoke(null) ? CodeGraphAvailability.NewLoading(McpStartupReadiness.GraphWaitingHint, null) : CodeGraphAvailability.NotStarted;
            }
            set => explicitState = FSharpValueOption<CodeGraphAvailability>.NewValueSome(value);
        }

        CodeGraphAvailability IMcpCodeGraphProvider.Availability
        {
            get => this.Availability;
        }

        FSharpOption<ICodeGraphService> IMcpCodeGraphProvider.TryGetService()
        {
            GraphServiceAvailability graphServiceAvailability = graphProvider.Availability;
            // Reads the provider directly rather than Availability, so an explicitly set state
            // does not change whether a service comes back; null here is F# None.
            if (graphServiceAvailability is GraphServiceAvailability.Available success) { return FSharpOption<ICodeGraphService>.Some(success.item); }
            return null;
        }
    }
}
