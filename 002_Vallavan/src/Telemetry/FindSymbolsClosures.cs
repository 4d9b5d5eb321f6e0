using System;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Telemetry
{
    /// <summary>The small functions find_symbols maps over its filters when it describes them.</summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class FindSymbolsClosures
    {
        /// <summary>The JSON name of an enum value (its JsonStringEnumMemberName, else its name).</summary>
        static string WireName<T>(T value) where T : struct, Enum =>
            typeof(T).GetField(value.ToString())?.GetCustomAttributes(typeof(System.Text.Json.Serialization.JsonStringEnumMemberNameAttribute), false) is [System.Text.Json.Serialization.JsonStringEnumMemberNameAttribute named, ..]
                ? named.Name : value.ToString();

        /// <summary>Wraps a value in double quotes.</summary>
        [Serializable]
        internal sealed class StringQuoter : FSharpFunc<string, string>
        {
            internal static readonly StringQuoter Instance = new StringQuoter();
            public override string Invoke(string value) => "\"" + value + "\"";
        }

        /// <summary>The name of a symbol kind as the request spells it.</summary>
        [Serializable]
        internal sealed class SymbolKindNameMapper : FSharpFunc<McpSymbolKind, string>
        {
            internal static readonly SymbolKindNameMapper Instance = new SymbolKindNameMapper();
            public override string Invoke(McpSymbolKind kind) => WireName(kind);
        }

        /// <summary>The name of a module origin as the request spells it.</summary>
        [Serializable]
        internal sealed class ModuleOriginNameMapper : FSharpFunc<McpData.ModuleOrigin, string>
        {
            internal static readonly ModuleOriginNameMapper Instance = new ModuleOriginNameMapper();
            public override string Invoke(McpData.ModuleOrigin origin) => WireName(origin);
        }
    }
}
