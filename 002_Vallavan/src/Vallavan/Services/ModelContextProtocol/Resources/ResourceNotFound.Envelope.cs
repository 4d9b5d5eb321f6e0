using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Resources;

public static partial class ResourceNotFound{
  /// <summary>
  /// The <c>not_found</c> envelope a resource answers with when its argument names nothing:
  /// <c>{"status":"not_found","message":…}</c>, with <c>validValues</c> when the caller can be
  /// told which values exist.
  /// </summary>
  public static string json(string message, FSharpOption<FSharpList<string>> validValues) {
    var envelope = new JsonObject { ["status"] = StatusValue, ["message"] = message };
    if(validValues != null) {
      envelope["validValues"] = new JsonArray(validValues.Value.Select(v => (JsonNode)JsonValue.Create(v)).ToArray());
    }
    return envelope.ToJsonString();
  }

  /// <summary>
  /// The message of a JSON object whose <c>status</c> is <c>not_found</c>; <c>null</c> (None) for
  /// any other object and for text that does not parse as JSON.
  /// </summary>
  internal static FSharpOption<string> tryReadMessage(string content, Unit _) {
    try {
      if(JsonNode.Parse(content) is JsonObject envelope
         && envelope["status"] is JsonValue status && status.TryGetValue<string>(out var statusText) && statusText == StatusValue
         && envelope["message"] is JsonValue message && message.TryGetValue<string>(out var messageText)) {
        return FSharpOption<string>.Some(messageText);
      }
      return null;
    }
    catch(JsonException) {
      return null;
    }
  }
}
