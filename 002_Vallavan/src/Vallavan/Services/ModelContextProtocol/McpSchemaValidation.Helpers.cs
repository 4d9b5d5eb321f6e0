/*
 * Helpers for checking an MCP tool call's arguments against the tool's input schema. cachedFor
 * takes each tool's compiled schemas from a per-tool cache, and isValid runs a pass/fail
 * evaluation. buildArgsElement turns the call's arguments into one JSON object to evaluate.
 * missingWrapperDetail builds a hint when the schema wraps its parameters in one property that the
 * arguments lack. It lists the inner names through wrappedPropertyNames, which uses
 * resolveLocalRef when the wrapper is a $ref.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Json.Schema;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Vallavan.Services.ModelContextProtocol
{

public static partial class McpSchemaValidation
{
    /// <summary>
    /// Uses the same tool-name lookup as McpExceptionFilter, so both report a tool under one name.
    /// </summary>
    internal static string toolNameOf(RequestContext<CallToolRequestParams> ctx) => McpExceptionFilter.toolNameOf(ctx);

    /// <summary>The compiled schemas of a tool, compiled on its first call.</summary>
    internal static CachedSchemas cachedFor(McpServerTool tool) => cache.GetValue(tool, SchemaCacheFactory.Invoke);

    /// <summary>The cheap pass/fail check.</summary>
    internal static bool isValid(JsonSchema schema, JsonElement instance) => schema.Evaluate(instance, flagOptions).IsValid;

    /// <summary>The call's arguments as one JSON object (an empty object when it has none).</summary>
    internal static JsonElement buildArgsElement(CallToolRequestParams parameters) =>
        JsonSerializer.SerializeToElement(parameters.Arguments ?? new Dictionary<string, JsonElement>());

    /// <summary>Follows a local <c>$ref</c> ("#/$defs/X") from the schema root.</summary>
    internal static JsonElement resolveLocalRef(JsonElement root, JsonElement schema)
    {
        // Only string pointers starting with "#/" are followed; any other $ref, or none, returns
        // the schema unchanged.
        if (schema.ValueKind == JsonValueKind.Object
            && schema.TryGetProperty("$ref", out JsonElement reference)
            && reference.ValueKind == JsonValueKind.String
            && reference.GetString() is string pointer && pointer.StartsWith("#/"))
        {
            JsonElement current = root;
            // "#/$defs/X" becomes the segments "$defs" and "X", walked from the root; each segment
            // is matched as literal property text.
            foreach (string segment in pointer.Substring(2).Split('/'))
            {
                // Any missing segment or non-object step gives back the original schema, not a
                // partial result.
                if (current.ValueKind != JsonValueKind.Object || !current.TryGetProperty(segment, out current))
                    return schema;
            }
            return current;
        }
        return schema;
    }

    /// <summary>The property names the wrapper object declares.</summary>
    internal static FSharpList<string> wrappedPropertyNames(JsonElement inputSchema, string wrapper)
    {
        if (inputSchema.TryGetProperty("properties", out JsonElement properties)
            && properties.ValueKind == JsonValueKind.Object
            && properties.TryGetProperty(wrapper, out JsonElement wrapperSchema))
        {
            // The wrapper schema may itself be a $ref, so it is resolved before its properties are
            // read.
            JsonElement target = resolveLocalRef(inputSchema, wrapperSchema);
            if (target.ValueKind == JsonValueKind.Object
                && target.TryGetProperty("properties", out JsonElement inner)
                && inner.ValueKind == JsonValueKind.Object)
            {
                return ListModule.OfSeq(inner.EnumerateObject().Select(p => p.Name));
            }
        }
        return FSharpList<string>.Empty;
    }

    /// <summary>
    /// A hint when the arguments lack the single wrapper property the schema declares, e.g. the
    /// parameters were sent flat instead of inside <c>{"request":{...}}</c>.
    /// </summary>
    internal static FSharpOption<string> missingWrapperDetail(JsonElement inputSchema, JsonElement args)
    {
        FSharpOption<string> wrapperName = wrapperNameOf(inputSchema);
        // A null return is F# None: there is no hint unless a wrapper name exists and the
        // arguments are an object.
        if (wrapperName == null || args.ValueKind != JsonValueKind.Object)
        {
            return null;
        }
        string wrapper = wrapperName.Value;
        // If the wrapper is present, there is no hint, whatever the wrapper contains.
        if (args.TryGetProperty(wrapper, out _))
        {
            return null;
        }
        FSharpList<string> declared = wrappedPropertyNames(inputSchema, wrapper);
        // Declared names "a" and "b" give " This tool's parameters are: 'a', 'b'."; with none, the
        // suffix is empty.
        string parameters = declared.IsEmpty
            ? ""
            : " This tool's parameters are: " + string.Join(", ", declared.Select(n => "'" + n + "'")) + ".";
        return FSharpOption<string>.Some(
            "Missing required property '" + wrapper + "'. Send the parameters inside one wrapper object, as {\""
            + wrapper + "\":{...}}." + parameters);
    }
}
}
