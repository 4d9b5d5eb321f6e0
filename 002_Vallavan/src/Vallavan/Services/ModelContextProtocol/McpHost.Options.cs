using System.Text.Json;
using ModelContextProtocol;

namespace Vallavan.Services.ModelContextProtocol;

public static partial class McpHost {

  /// The options tools bind their parameters and write their results with: the SDK's defaults,
  /// whose converters and resolver the result and enum converters on the tool types extend.
  internal static JsonSerializerOptions buildToolSerializerOptions() {
    var options = new JsonSerializerOptions(McpJsonUtilities.DefaultOptions);
    options.MakeReadOnly();
    return options;
    }
}
