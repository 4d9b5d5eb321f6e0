using System.Text.Json;
using ModelContextProtocol;

namespace Vallavan.Services.ModelContextProtocol;

public static partial class McpHost {

  /// The options tools bind their parameters and write their results with: the SDK's defaults
  /// and the result envelope's converter, extended by the enum converters on the tool types.
  internal static JsonSerializerOptions buildToolSerializerOptions() {
    var options = new JsonSerializerOptions(McpJsonUtilities.DefaultOptions);
    // A tool's answer arrives as its runtime case (Result<T>.Success / Failure), which the
    // converter attribute on Result<T> does not reach; the factory serves both cases.
    options.Converters.Insert(0, new Data.McpData.ResultJsonConverterFactory());
    options.MakeReadOnly();
    return options;
    }
}
