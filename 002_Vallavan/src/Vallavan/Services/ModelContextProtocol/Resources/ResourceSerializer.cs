/*
 * Serializes MCP resource values to JSON with one shared JsonSerializerOptions held in
 * JsonOptionsHolder, whose static constructor builds it indented and omitting null members.
 * WriteOptions reads or swaps that active instance, while jsonSerializerOptions keeps returning
 * the instance captured at startup.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
  /// <summary>
  /// Canonical resource serializer module for the in-process MCP server.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class ResourceSerializer{
    internal static JsonSerializerOptions jsonSerializerOptions {
      get {
        return global::Telemetry.JsonOptionsHolder.DefaultOptions;
      }
    }

    /// <summary>
    /// Setting this replaces the options toJson uses from then on; the startup instance in
    /// DefaultOptions is not changed by it.
    /// </summary>
    internal static JsonSerializerOptions WriteOptions {
      get {
        return global::Telemetry.JsonOptionsHolder.ActiveOptions;
      }
      set {
        global::Telemetry.JsonOptionsHolder.ActiveOptions = value;
      }
    }

    /// <summary>A resource's JSON text: indented, null members left out.</summary>
    public static string toJson<T>(T value) => JsonSerializer.Serialize(value, WriteOptions);
  }
}

namespace Telemetry
{
  internal static class JsonOptionsHolder{
    internal static readonly JsonSerializerOptions DefaultOptions;
    internal static JsonSerializerOptions ActiveOptions;
    static JsonOptionsHolder() {
      // Must be assigned first: the next two lines reach this instance through WriteOptions and
      // would dereference null otherwise.
      ActiveOptions = new JsonSerializerOptions();
      global::Vallavan.Services.ModelContextProtocol.Resources.ResourceSerializer.WriteOptions.WriteIndented = true;
      global::Vallavan.Services.ModelContextProtocol.Resources.ResourceSerializer.WriteOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
      DefaultOptions = global::Vallavan.Services.ModelContextProtocol.Resources.ResourceSerializer.WriteOptions;
    }
  }
}
