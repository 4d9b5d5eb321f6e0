using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Serilog;
using Vallavan.Basis;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol;

/// <summary>
/// MCP request filter for tool calls.
///
///   * Successful results whose structured content is a JSON object are
///     reshaped to <c>{"result": ...}</c>; a single text block is rewritten
///     to the same envelope. Results carrying an <c>McpResult.Failure</c>
///     envelope are marked with <c>IsError = true</c>.
///
///   * Calls to tool names the server doesn't expose come back as an
///     <c>InvalidRequest</c> failure result, logged at Warning.
///
///   * Every other exception (except cancellation requested by the caller)
///     is logged at Error and turned into a failure result: malformed JSON
///     and missing required parameters produce an <c>InvalidRequest</c>
///     result pointing at the tool's schema, everything else an
///     <c>UnknownError</c> result.
/// </summary>
public static partial class McpExceptionFilter {
    internal static JsonSerializerOptions serializerOptions => Telemetry.ToolJsonOptionsHolder.ToolOptions;

    // Resolve the logger registered in the request's service provider when one is
    // available, falling back to the ambient Serilog static logger.
    internal static ILogger loggerOf(RequestContext<CallToolRequestParams> ctx) {
        var services = ctx.Services;
        if (services == null) {
            return Log.Logger;
        }
        // A logger registered in the request's service provider takes precedence. When none is
        // registered, or there is no provider at all, the static logger is used.
        if (services.GetService(typeof(ILogger)) is ILogger logger) {
            return logger;
        }
        return Log.Logger;
    }

    /// <summary>
    /// Walk the tool's InputSchema looking for an <c>enum</c> declared at the
    /// given dotted path (leading <c>$.</c> stripped). Returns the list of
    /// enum string values when found.
    /// </summary>
    internal static FSharpOption<FSharpList<string>> tryFindEnumValues(JsonElement inputSchema, string path) {
        string navigationPath;
        // "$.a.b" becomes "a.b" and "$" becomes "". A path with no segments makes
        // NavigateSchemaPath return the root schema, so the root's own enum is tried.
        if (path.StartsWith("$.")) {
            navigationPath = path.Substring(2);
        } else if (path.StartsWith("$")) {
            navigationPath = path.Substring(1);
        } else {
            navigationPath = path;
        }
        // Drop any array index suffix — `result[0]` becomes `result`.
        FSharpList<string> segs = ListModule.OfSeq(
            navigationPath.Split('.')
                .Select(s => {
                    // Each segment is cut at its first '['. For example, "$.items[0].kind" yields
                    // ["items", "kind"]. A bare "[0]" segment becomes empty and is dropped by the
                    // filter below.
                    var i = s.IndexOf('[');
                    return i >= 0 ? s.Substring(0, i) : s;
                })
                .Where(s => s.Length > 0));

        // Fast path: the exact path lands on a property of the schema.
        var schema = NavigateSchemaPath(inputSchema, segs);
        var direct = schema != null ? ExtractEnumValues(schema.Value) : null;
        if (direct != null) {
            return direct;
        }

        // The schema may wrap everything in a single top-level property;
        // try the path beneath it.
        FSharpOption<FSharpList<string>> singleProperty = null;
        // Only the first property is kept, but counting continues through the whole object so that
        // the "exactly one" condition can be checked.
        if (inputSchema.TryGetProperty("properties", out var properties) && properties.ValueKind == JsonValueKind.Object) {
            JsonProperty first = default;
            var found = false;
            var count = 0;
            foreach (var property in properties.EnumerateObject()) {
                if (!found) {
                    first = property;
                    found = true;
                }
                count = count + 1;
            }
            // The nested lookup is tried only when the schema has exactly one top-level property.
            // With zero or several properties this step is skipped.
            if (found && count == 1) {
                var nested = NavigateSchemaPath(first.Value, segs);
                if (nested != null) {
                    singleProperty = ExtractEnumValues(nested.Value);
                }
            }
        }
        if (singleProperty != null) {
            return singleProperty;
        }

        // Fall back to looking up the trailing segment anywhere in the schema.
        var last = ListModule.TryLast(segs);
        // With no segments there is no name to search for, so the lookup gives up here.
        if (last == null) {
            return null;
        }
        return FindPropertyEnumValues(last.Value, inputSchema);
    }

    /// <summary>
    /// True when the structured content is an object whose <c>result</c> is an
    /// object with <c>kind</c> equal to <c>"failure"</c>.
    /// </summary>
    internal static bool isFailureEnvelope(JsonElement sc) {
        if (sc.ValueKind != JsonValueKind.Object) {
            return false;
        }
        if (!sc.TryGetProperty("result", out var result) || result.ValueKind != JsonValueKind.Object) {
            return false;
        }
        if (result.TryGetProperty("kind", out var kind) && kind.ValueKind == JsonValueKind.String) {
            return string.Equals(kind.GetString(), "failure");
        }
        return false;
    }

    /// <summary>The input schema of the matched tool, when it is a JSON object.</summary>
    internal static FSharpOption<JsonElement> inputSchemaForTool(RequestContext<CallToolRequestParams> ctx) {
        // This returns None when no tool was matched or when its schema is not a JSON object. In
        // that case the enum hint is skipped.
        if (ctx.MatchedPrimitive is McpServerTool tool) {
            var schema = tool.ProtocolTool.InputSchema;
            if (schema.ValueKind == JsonValueKind.Object) {
                return FSharpOption<JsonElement>.Some(schema);
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// MCP returns <c>McpProtocolException</c> both for a genuine exception
    /// thrown inside the tool and for a call to a tool name the server
    /// doesn't expose. The latter is recognised by the request having no
    /// matched tool.
    /// </summary>
    internal static bool isUnknownTool(RequestContext<CallToolRequestParams> ctx, Exception ex) {
        if (ex is McpProtocolException) {
            // The request is treated as an unknown-tool call only when the protocol exception
            // comes with no matched tool. A protocol exception thrown by a real tool goes to the
            // general handler instead.
            return !(ctx.MatchedPrimitive is McpServerTool);
        }
        return false;
    }

    /// <summary>Failure result for a call to a tool the server doesn't expose.</summary>
    internal static CallToolResult unknownToolResult(string toolName) {
        var errMsg =
            "There is no tool named '" + toolName
            + "' on this server. Call tools/list for the registered tool names.";
        return McpFailureEnvelope.build(McpError.InvalidRequest, errMsg);
    }

    // ---- Error result building ----

    internal static CallToolResult buildErrorResult(RequestContext<CallToolRequestParams> ctx, string toolName, Exception ex) {
        // Outside end-user environments the concrete exception type is stamped
        // into the message.
        string exTypeOpener;
        // The type name is included only outside end-user environments. The same gate controls the
        // trace added further down.
        if (PrismEnv.IsPotentialEndUserEnvironment) {
            exTypeOpener = "";
        } else {
            exTypeOpener = " [" + ex.GetType().FullName + "]";
        }
        McpError errorCode;
        string errMsg;
        if (ex is JsonException jx) {
            var pathSuffix = string.IsNullOrEmpty(jx.Path) ? "" : " (path: " + jx.Path + ")";
            // If the path names a property that declares an enum, surface its
            // values so a casing mismatch tells the model the exact allowed strings.
            var jsonPath = jx.Path;
            var schema = inputSchemaForTool(ctx);
            FSharpOption<FSharpList<string>> values = null;
            // An empty or null path cannot be navigated, so no allowed values are looked up.
            if (!string.IsNullOrEmpty(jsonPath) && schema != null) {
                values = tryFindEnumValues(schema.Value, jsonPath);
            }
            string enumSuffix;
            // When no values are found, the message is built without the allowed-values sentence.
            if (values != null && !values.Value.IsEmpty) {
                enumSuffix =
                    " Allowed values for this property: "
                    + string.Join(", ", values.Value.Select(v => "'" + v + "'"))
                    + ".";
            } else {
                enumSuffix = "";
            }
            errorCode = McpError.InvalidRequest;
            errMsg =
                "Invalid request to tool '" + toolName + "'" + pathSuffix + ". The request body did not "
                + "match the tool's input schema." + enumSuffix
                + " Consult the tool's JSON Schema (e.g. via tools/list) "
                + "for required properties, allowed enum values and types.";
        } else if (ex is ArgumentException argEx
                   && argEx.Message != null
                   && argEx.Message.Contains("missing a value for the required parameter")) {
            // Extract the parameter name so the message names the missing key.
            var m = Regex.Match(argEx.Message, @"required parameter '([^']+)'");
            var missing = m.Success ? m.Groups[1].Value : "request";
            errorCode = McpError.InvalidRequest;
            errMsg =
                "Invalid request to tool '" + toolName + "'. Missing required property '" + missing
                + "'. " +
                "Every tool on this server takes a single top-level '" + missing + "' object — wrap the " +
                "tool's parameters in it, as {\"" + missing + "\":{...}}.";
        } else {
            // Outside end-user environments, inline a truncated exception
            // rendering so unknown errors can be acted on without the server logs.
            string messageSuffix;
            if (PrismEnv.IsPotentialEndUserEnvironment) {
                messageSuffix = "";
            } else {
                var full = ex.ToString();
                // The rendering is capped at 4000 characters. For example, a 5000-character
                // rendering becomes its first 4000 characters plus "...", 4003 in total.
                var trace =
                    full.Length > 4000 ? full.Substring(0, 4000) + "..." : full;
                messageSuffix = " Trace:\n" + trace;
            }
            errorCode = McpError.UnknownError;
            errMsg =
                "Unhandled exception in tool '" + toolName + "'." + exTypeOpener + " See server logs for " +
                "details." + messageSuffix;
        }
        return McpFailureEnvelope.build(errorCode, errMsg);
    }

    // ---- Filter factory ----

    internal static McpRequestFilter<CallToolRequestParams, CallToolResult> callToolFilter { get; } =
        next => (ctx, ct) => new ValueTask<CallToolResult>(RunCallToolFilterAsync(next, ctx, ct));

    internal static async Task<CallToolResult> RunCallToolFilterAsync(
        McpRequestHandler<CallToolRequestParams, CallToolResult> next,
        RequestContext<CallToolRequestParams> ctx,
        CancellationToken ct) {
        try {
            var result = await next(ctx, ct);
            if (result != null && result.StructuredContent.HasValue) {
                var value = result.StructuredContent.Value;
                // Rewrite the tool's structured content so it carries
                // `{"result": ...}` instead of the bare body.
                if (value.ValueKind == JsonValueKind.Object && !value.TryGetProperty("result", out _)) {
                    // The element is re-parsed into a new JsonNode so that it can be attached as a
                    // child of the wrapper object.
                    var inner = JsonNode.Parse(value.GetRawText());
                    var wrapper = new JsonObject();
                    wrapper["result"] = inner;
                    // Serializing back to an element with the shared tool options keeps the
                    // structured content in the same form as other tool output.
                    var reshaped = JsonSerializer.SerializeToElement<JsonNode>(wrapper, serializerOptions);
                    result.StructuredContent = reshaped;
                    // Mirror the reshaped envelope into the single-text fallback
                    // when the tool wrote one. Multi-block tools keep their content.
                    if (result.Content != null && result.Content.Count == 1
                        && result.Content[0] is TextContentBlock textBlock) {
                        textBlock.Text = wrapper.ToJsonString(serializerOptions);
                    }
                }
                // Mark failure envelopes as tool errors so clients surface them
                // on the tool-result path.
                if (isFailureEnvelope(result.StructuredContent.Value)) {
                    result.IsError = true;
                }
            }
            return result;
        } catch (OperationCanceledException) when (ct.IsCancellationRequested) {
            throw;
        } catch (Exception ex) when (isUnknownTool(ctx, ex)) {
            var toolName = toolNameOf(ctx);
            loggerOf(ctx).Warning("MCP client called unknown tool {Tool}", toolName);
            return unknownToolResult(toolName);
        } catch (Exception ex) {
            var toolName = toolNameOf(ctx);
            loggerOf(ctx).Error(ex, "Unhandled exception in MCP tool {Tool}", toolName);
            return buildErrorResult(ctx, toolName, ex);
        }
    }

    /// <summary>Registers <see cref="callToolFilter"/> on the request filter builder.</summary>
    internal static void Install(IMcpRequestFilterBuilder filters) {
        filters.AddCallToolFilter(callToolFilter);
    }

    // ---- Schema helpers ----

    internal static FSharpOption<FSharpList<string>> TryFindEnumInArray(
        Func<JsonElement, FSharpOption<FSharpList<string>>> extractEnum,
        JsonElement el,
        string key) {
        if (el.TryGetProperty(key, out var alternatives) && alternatives.ValueKind == JsonValueKind.Array) {
            foreach (var alternative in alternatives.EnumerateArray()) {
                var values = extractEnum(alternative);
                if (values != null) {
                    return values;
                }
            }
        }
        return null;
    }

    internal static FSharpOption<FSharpList<string>> ExtractEnumValues(JsonElement el) {
        if (el.ValueKind != JsonValueKind.Object) {
            return null;
        }
        if (el.TryGetProperty("enum", out var enumValues) && enumValues.ValueKind == JsonValueKind.Array) {
            var values = ListModule.OfSeq(
                enumValues.EnumerateArray()
                    .Where(v => v.ValueKind == JsonValueKind.String)
                    .Select(v => v.GetString()));
            // An enum with no string members counts as absent, so the callers keep searching other
            // locations.
            if (values.IsEmpty) {
                return null;
            }
            return FSharpOption<FSharpList<string>>.Some(values);
        }
        // "oneOf" is tried before "anyOf", and within each the first alternative that yields
        // values wins.
        var alternativeValues =
            TryFindEnumInArray(ExtractEnumValues, el, "oneOf")
            ?? TryFindEnumInArray(ExtractEnumValues, el, "anyOf");
        if (alternativeValues != null) {
            return alternativeValues;
        }
        // Array properties are unwrapped, so an array of enum strings still reports its allowed
        // values.
        if (el.TryGetProperty("items", out var items)) {
            return ExtractEnumValues(items);
        }
        return null;
    }

    internal static FSharpOption<JsonElement> NavigateSchemaPath(JsonElement el, FSharpList<string> segs) {
        if (segs.IsEmpty) {
            return FSharpOption<JsonElement>.Some(el);
        }
        if (el.ValueKind != JsonValueKind.Object) {
            return null;
        }
        if (!el.TryGetProperty("properties", out var properties) || properties.ValueKind != JsonValueKind.Object) {
            return null;
        }
        // A missing property at any depth ends navigation with None rather than matching part of
        // the path.
        if (!properties.TryGetProperty(segs.Head, out var child)) {
            return null;
        }
        return NavigateSchemaPath(child, segs.Tail);
    }

    internal static FSharpOption<FSharpList<string>> FindPropertyEnumValues(string name, JsonElement el) {
        if (el.ValueKind != JsonValueKind.Object) {
            return null;
        }
        FSharpOption<FSharpList<string>> direct = null;
        if (el.TryGetProperty("properties", out var properties) && properties.ValueKind == JsonValueKind.Object
            && properties.TryGetProperty(name, out var property)) {
            direct = ExtractEnumValues(property);
        }
        if (direct != null) {
            return direct;
        }
        // This is a depth-first search over every member value, in document order, and the first
        // match wins. It can therefore return the enum of an unrelated property that happens to
        // share the name.
        foreach (var child in el.EnumerateObject()) {
            var found = FindPropertyEnumValues(name, child.Value);
            if (found != null) {
                return found;
            }
        }
        return null;
    }
}
