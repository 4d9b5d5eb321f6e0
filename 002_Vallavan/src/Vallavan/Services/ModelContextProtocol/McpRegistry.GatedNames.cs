using System;
using System.Linq;
using System.Reflection;
using Microsoft.FSharp.Collections;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol
{
    public static partial class McpRegistry
    {
        /// <summary>The tool names that the [McpServerTool] methods of these types declare.</summary>
        internal static FSharpList<string> toolNamesOf(FSharpList<Type> types) =>
            ListModule.OfSeq(types.SelectMany(t => t.GetMethods())
                .Select(m => m.GetCustomAttribute<global::ModelContextProtocol.Server.McpServerToolAttribute>())
                .Where(a => a != null)
                .Select(a => a.Name));

        /// <summary>The resource names that the [McpServerResource] methods of these types declare.</summary>
        internal static FSharpList<string> resourceNamesOf(FSharpList<Type> types) =>
            ListModule.OfSeq(types.SelectMany(t => t.GetMethods())
                .Select(m => m.GetCustomAttribute<global::ModelContextProtocol.Server.McpServerResourceAttribute>())
                .Where(a => a != null)
                .Select(a => a.Name));

        internal sealed partial class ToolFeatureMapper
        {
            public override Tuple<string, PrismFeature> Invoke(string toolName) => Tuple.Create(toolName, Group.Feature);
        }

        internal sealed partial class GatingEntryMapper
        {
            /// <summary>The group's feature, whether the licence enables it, and what it unlocks.</summary>
            public override McpLicenseGatingEntry Invoke(GatedGroup g) =>
                new McpLicenseGatingEntry(g.Feature.ToString(), LicenseProvider.IsEnabled(g.Feature), toolNamesOf(g.ToolTypes), resourceNamesOf(g.ResourceTypes));
        }
    }
}
