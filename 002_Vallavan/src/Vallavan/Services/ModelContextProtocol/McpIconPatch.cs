/*
 * Builds, once, a lookup from tool name to a pair of icon values, using the triples in
 * McpToolIcons.All. TripleToNestedTupleMapper reshapes each triple (name, first, second) into
 * (name, (first, second)). The resulting list is folded into an immutable F# map held by
 * IconPairCache, and iconPairByTool returns that cached map on every read. If two triples share a
 * tool name, Map.ofList keeps the later one.
 */
using System;
using System.Reflection;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using Microsoft.FSharp.Reflection;
using ModelContextProtocol;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol.Apps;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol
{
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class McpIconPatch
    {


        /// <summary>
        /// The first read triggers IconPairCache's static constructor. Later reads return the same
        /// map without rebuilding it.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static global::Microsoft.FSharp.Collections.FSharpMap<string, global::System.Tuple<string, string>> iconPairByTool
        {
            get
            {
                return global::Telemetry.IconPairCache.IconPairs;
            }
        }

        [global::System.Serializable]
        internal sealed class TripleToNestedTupleMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string, string>, global::System.Tuple<string, global::System.Tuple<string, string>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal TripleToNestedTupleMapper()
            {
            }
            /// <summary>
            /// For example, ("a", "x", "y") becomes ("a", ("x", "y")), the key/value shape that
            /// Map.ofList expects.
            /// </summary>
            public override global::System.Tuple<string, global::System.Tuple<string, string>> Invoke(global::System.Tuple<string, string, string> tupledArg)
            {
                string toolName;
                string firstIcon;
                string secondIcon;
                toolName = tupledArg.Item1;
                firstIcon = tupledArg.Item2;
                secondIcon = tupledArg.Item3;
                return global::System.Tuple.Create(toolName, global::System.Tuple.Create(firstIcon, secondIcon));
            }

            /// <summary>
            /// The mapper holds no state, so one shared instance serves every use.
            /// </summary>
            internal static readonly global::Vallavan.Services.ModelContextProtocol.McpIconPatch.TripleToNestedTupleMapper Instance = new global::Vallavan.Services.ModelContextProtocol.McpIconPatch.TripleToNestedTupleMapper();
        }
    }
}
namespace Telemetry
{
    internal static class IconPairCache
    {
        internal static readonly global::Microsoft.FSharp.Collections.FSharpMap<string, global::System.Tuple<string, string>> IconPairs;
        static IconPairCache()
        {
            IconPairs = ((global::System.Func<global::Microsoft.FSharp.Collections.FSharpMap<string, global::System.Tuple<string, string>>>)(() =>
            {
                global::Microsoft.FSharp.Collections.FSharpMap<string, global::System.Tuple<string, string>> fSharpMap;
                // List.map reshapes every triple first, then Map.ofList builds the map. A failure
                // in either step leaves IconPairs unset, and the type initializer then fails on
                // each access.
                fSharpMap
                = global::Microsoft.FSharp.Collections.MapModule.OfList<string, global::System.Tuple<string, string>>
              (global::Microsoft.FSharp.Collections.ListModule.Map<global::System.Tuple<string, string, string>, global::System.Tuple<string, global::System.Tuple<string, string>>>
              (global::Vallavan.Services.ModelContextProtocol.McpIconPatch.TripleToNestedTupleMapper.Instance, global::Vallavan.Services.ModelContextProtocol.Tools.McpToolIcons.All));
                return fSharpMap;
            }))();
        }
    }
}
