/*
 * Checks tool-call arguments against a tool's input JSON Schema before the tool runs, and checks
 * its structured result against the output schema afterwards. apply registers a call-tool filter
 * only when a direction is enabled. RunCallToolValidation finds the matched tool and its compiled
 * schemas, and answers bad input with an invalid-request envelope. Otherwise it calls the next
 * handler and hands the result to validateOutput. On failure, collectFailures reduces the
 * hierarchical evaluation results, and formatFailures renders them, walking the raw schema through
 * TryResolvePath and TryExtractEnumValues to list allowed enum values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Json.Schema;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol
{

/// <summary>
/// Validates tool-call requests and responses against the JSON Schemas declared
/// on <see cref="Tool"/>. Uses <c>JsonSchema.Net</c> as the validator.
/// </summary>
public static partial class McpSchemaValidation
{
    /// <summary>Holder for the two compiled schemas of a tool.</summary>
    internal sealed record CachedSchemas(FSharpOption<JsonSchema> Input, FSharpOption<JsonSchema> Output);

    /// <summary>Compiles the input and output schemas of a tool.</summary>
    internal static class SchemaCacheFactory
    {
        /// <summary>
        /// The input schema is always passed to tryCompile, and the output schema only when the
        /// tool declares one. A None in either slot means RunCallToolValidation skips that
        /// direction, whether the schema was absent, not an object or failed to parse.
        /// </summary>
        internal static CachedSchemas Invoke(McpServerTool t)
        {
            var p = t.ProtocolTool;
            FSharpOption<JsonSchema> input = tryCompile(p.InputSchema);
            FSharpOption<JsonSchema> output = p.OutputSchema.HasValue ? tryCompile(p.OutputSchema.Value) : null;
            return new CachedSchemas(input, output);
        }
    }

    /// <summary>
    /// ConditionalWeakTable keys on the tool instance by reference and does not keep the key alive,
    /// so a tool's compiled schemas can be collected together with the tool.
    /// </summary>
    internal static ConditionalWeakTable<McpServerTool, CachedSchemas> cache { get; } = new ConditionalWeakTable<McpServerTool, CachedSchemas>();

    /// Compile a schema from JSON. Returns <c>None</c> on failure.
    internal static FSharpOption<JsonSchema> tryCompile(JsonElement json)
    {
        // Boolean schemas such as true or false, and any other non-object value, yield None, so
        // that direction is not validated.
        if (json.ValueKind != JsonValueKind.Object)
        {
            return null;
        }
        // Parse errors are swallowed into None, so a malformed schema turns validation off for
        // that direction instead of failing every call.
        try
        {
            return FSharpOption<JsonSchema>.Some(JsonSchema.FromText(json.GetRawText()));
        }
        catch (Exception)
        {
            return null;
        }
    }

    internal static EvaluationOptions flagOptions { get; } = new EvaluationOptions { OutputFormat = OutputFormat.Flag };

    internal static EvaluationOptions StoredEvaluationOptions { get; set; } = flagOptions;

    /// Error detail; failing assertion produces an error object keyed by
    /// assertion name with a message value.
    internal static EvaluationOptions evalOptions { get; } = new EvaluationOptions { OutputFormat = OutputFormat.Hierarchical };

    internal static EvaluationOptions SecondaryEvaluationOptions { get; set; } = evalOptions;

    internal static FSharpOption<McpServerTool> matchedTool(RequestContext<CallToolRequestParams> ctx)
    {
        if (ctx.MatchedPrimitive is McpServerTool t)
        {
            return FSharpOption<McpServerTool>.Some(t);
        }
        return null;
    }

    /// <summary>
    /// Failures on these keywords only aggregate their children's failures; isReportable drops them
    /// so the message names the leaf keyword (for example the failing "type" rather than the
    /// enclosing "properties").
    /// </summary>
    internal static HashSet<string> wrapperKeywords { get; } = new HashSet<string>(StringComparer.Ordinal)
    {
        "allOf", "anyOf", "oneOf", "properties", "items", "$ref",
    };

    /// <summary>
    /// Only the keyword decides; a blank keyword is also unreportable, and collectFailures falls
    /// back to the unfiltered list when nothing passes.
    /// </summary>
    internal static bool isReportable(string instanceLocation, string keyword, string message)
    {
        if (string.IsNullOrWhiteSpace(keyword))
        {
            return false;
        }
        return !wrapperKeywords.Contains(keyword);
    }

    internal static HashSet<string> branchKeywords { get; } = new HashSet<string>(StringComparer.Ordinal)
    {
        "anyOf", "oneOf",
    };

    /// True when the failure sits inside a branch keyword whose owner was satisfied.
    internal static bool underSatisfiedBranch(HashSet<string> validPaths, string evaluationPath)
    {
        // Split leaves an empty first segment for a leading slash, so joining the first i segments
        // rebuilds the owner path with that slash. Example: "/properties/mode/anyOf/1/enum"
        // reaches "anyOf" at i = 3, and the owner is "/properties/mode"; if that path was valid,
        // the failure came from a rejected branch of a satisfied anyOf.
        string[] segments = evaluationPath.Split('/');
        for (int i = 0; i < segments.Length; i++)
        {
            if (branchKeywords.Contains(segments[i]) && validPaths.Contains(string.Join("/", segments, 0, i)))
            {
                return true;
            }
        }
        return false;
    }

    /// Collect validation results, drop non-reportable error codes, and return
    /// the remaining failures as (instance location, keyword, message).
    internal static FSharpList<Tuple<string, string, string>> collectFailures(EvaluationResults root)
    {
        // The scan covers the root node and the entries of its Details collection.
        root.ToList();
        var nodes = new List<EvaluationResults> { root };
        if (root.Details != null)
        {
            nodes.AddRange(root.Details);
        }

        // Evaluation paths of every valid node are recorded so underSatisfiedBranch can tell which
        // anyOf/oneOf owners passed overall.
        var validPaths = new HashSet<string>(StringComparer.Ordinal);
        foreach (var node in nodes)
        {
            if (node.IsValid)
            {
                validPaths.Add(node.EvaluationPath?.ToString() ?? "");
            }
        }

        // Each failure triple is paired with its evaluation path, which is needed only for branch
        // filtering and is dropped at the selection step below.
        var failures = new List<Tuple<Tuple<string, string, string>, string>>();
        foreach (var node in nodes)
        {
            if (node.IsValid || node.Errors == null)
            {
                continue;
            }
            string instanceLocation = node.InstanceLocation?.ToString() ?? "";
            string evaluationPath = node.EvaluationPath?.ToString() ?? "";
            // Errors is keyed by keyword name with the message as value, so one node can
            // contribute several failures at the same instance location.
            foreach (var error in node.Errors)
            {
                failures.Add(Tuple.Create(Tuple.Create(instanceLocation, error.Key, error.Value), evaluationPath));
            }
        }

        // Both filters fall back to their input when they would remove everything, so a non-empty
        // failure list is never emptied by filtering.
        var outsideBranches = failures.Where(f => !underSatisfiedBranch(validPaths, f.Item2)).ToList();
        var chosen = outsideBranches.Count == 0 ? failures : outsideBranches;
        var selected = chosen.Select(f => f.Item1).ToList();
        var reportable = selected.Where(f => isReportable(f.Item1, f.Item2, f.Item3)).ToList();
        return ListModule.OfSeq(reportable.Count == 0 ? selected : reportable);
    }

    /// <summary>
    /// Maps an instance location to the schema node that governs it. Example: "/config/mode"
    /// becomes ["config", "mode"] (empty segments dropped) and resolves through properties. An
    /// empty or root location yields None.
    /// </summary>
    internal static FSharpOption<FSharpList<string>> tryAllowedValues(JsonElement schema, string instanceLoc)
    {
        if (string.IsNullOrEmpty(instanceLoc))
        {
            return null;
        }
        FSharpList<string> segments = ListModule.OfSeq(instanceLoc.Split('/').Where(s => s.Length > 0));
        FSharpOption<JsonElement> node = TryResolvePath(schema, segments);
        if (node == null)
        {
            return null;
        }
        return TryExtractEnumValues(node.Value);
    }

    internal static string formatFailures(JsonElement schema, FSharpList<Tuple<string, string, string>> failures)
    {
        // At most six failures are rendered. Example: with 8 failures, six entries are joined by
        // "; " and followed by "; (+2 more violations)".
        int shown = Math.Min(failures.Length, 6);
        var sb = new StringBuilder();
        int index = 0;
        foreach (var failure in ListModule.Truncate(shown, failures))
        {
            string instanceLoc = failure.Item1;
            string keyword = failure.Item2;
            string message = failure.Item3;
            if (index > 0)
            {
                sb.Append("; ");
            }
            string path = string.IsNullOrEmpty(instanceLoc) ? "" : " (path: " + instanceLoc + ")";
            string allowed = "";
            // Allowed values are looked up only for enum failures, and only when the schema path
            // resolves to a node carrying string enum values.
            if (string.Equals(keyword, "enum"))
            {
                FSharpOption<FSharpList<string>> values = tryAllowedValues(schema, instanceLoc);
                if (values != null)
                {
                    allowed = " Allowed values: " + string.Join(", ", values.Value.Select(v => "'" + v + "'")) + ".";
                }
            }
            // Trailing periods are trimmed before a single "." is appended, so library messages
            // that already end in a period do not produce "..".
            string text = message == null ? "" : message.TrimEnd('.');
            sb.Append("Constraint '" + keyword + "' failed" + path + ": " + text + "." + allowed);
            index++;
        }
        if (failures.Length > shown)
        {
            sb.Append("; (+" + (failures.Length - shown).ToString(CultureInfo.InvariantCulture) + " more violations)");
        }
        return sb.ToString();
    }

    /// The name of the single top-level property, when the schema declares exactly one.
    internal static FSharpOption<string> wrapperNameOf(JsonElement inputSchema)
    {
        if (inputSchema.ValueKind != JsonValueKind.Object)
        {
            return null;
        }
        if (inputSchema.TryGetProperty("properties", out JsonElement properties) && properties.ValueKind == JsonValueKind.Object)
        {
            // Taking two names is enough to tell "exactly one" from "more than one" without
            // enumerating every property.
            List<string> names = properties.EnumerateObject().Select(p => p.Name).Take(2).ToList();
            if (names.Count == 1)
            {
                return FSharpOption<string>.Some(names[0]);
            }
        }
        return null;
    }

    /// <summary>
    /// Detects arguments such as {"req":{"req":{...}}} when the schema's only top-level property is
    /// "req". It returns None when there is no single wrapper, when the nesting is absent, or when
    /// the declared list itself contains the wrapper name, since the inner object is then a
    /// legitimate parameter.
    /// </summary>
    internal static FSharpOption<string> doubledWrapperDetail(JsonElement inputSchema, JsonElement args)
    {
        FSharpOption<string> wrapperName = wrapperNameOf(inputSchema);
        if (wrapperName == null)
        {
            return null;
        }
        string wrapper = wrapperName.Value;
        FSharpList<string> declared = wrappedPropertyNames(inputSchema, wrapper);
        bool doubled =
            args.TryGetProperty(wrapper, out JsonElement outer)
            && outer.ValueKind == JsonValueKind.Object
            && outer.TryGetProperty(wrapper, out _);
        if (!doubled || declared.Contains(wrapper))
        {
            return null;
        }
        string parameters = declared.IsEmpty
            ? ""
            : " This tool's parameters are: " + string.Join(", ", declared.Select(n => "'" + n + "'")) + ".";
        return FSharpOption<string>.Some(
            "The parameters are wrapped twice: '" + wrapper + "' contains another '" + wrapper + "' object, "
            + "so nothing inside it matches a declared property and every value would fall back to its default. "
            + "Send exactly one wrapper, as {\"" + wrapper + "\":{...}}." + parameters);
    }

    /// <summary>
    /// The failure is returned as a CallToolResult built by McpFailureEnvelope with the
    /// InvalidRequest code, and the text appends a pointer to tools/list.
    /// </summary>
    internal static CallToolResult buildInvalidRequest(string toolName, string details)
    {
        return McpFailureEnvelope.build(
            McpError.InvalidRequest,
            "Invalid request to tool '" + toolName + "'. " + details
            + " Consult the tool's JSON Schema (e.g. via tools/list) for required properties and allowed values.");
    }

    /// <summary>
    /// A None result lets the call proceed. Null Params skips validation entirely. The isValid
    /// check runs first, and the costlier hierarchical Evaluate runs only for input that fails it.
    /// </summary>
    internal static FSharpOption<CallToolResult> validateInput(McpServerTool tool, JsonSchema schema, RequestContext<CallToolRequestParams> ctx)
    {
        CallToolRequestParams parameters = ctx.Params;
        if (parameters == null)
        {
            return null;
        }
        JsonElement args = buildArgsElement(parameters);
        if (isValid(schema, args))
        {
            return null;
        }
        JsonElement inputSchema = tool.ProtocolTool.InputSchema;
        // Wrapper hints take precedence over per-keyword failures because they explain the root
        // cause; the doubled-wrapper check is consulted before the missing-wrapper one.
        FSharpOption<string> hint = doubledWrapperDetail(inputSchema, args) ?? missingWrapperDetail(inputSchema, args);
        string validationDetail;
        if (hint != null)
        {
            validationDetail = hint.Value;
        }
        else
        {
            FSharpList<Tuple<string, string, string>> collected = collectFailures(schema.Evaluate(args, evalOptions));
            validationDetail = collected.IsEmpty
                ? "The request body did not match the tool's input schema."
                : formatFailures(inputSchema, collected);
        }
        return FSharpOption<CallToolResult>.Some(buildInvalidRequest(toolNameOf(ctx), validationDetail));
    }

    // Enforce the output schema. A mismatch indicates a server bug, which is
    // surfaced as an error result or logged as a warning, per config.
    internal static CallToolResult validateOutput(McpSchemaValidationConfig config, McpServerTool tool, JsonSchema schema, RequestContext<CallToolRequestParams> ctx, CallToolResult result)
    {
        // Results are passed through unchanged when null, flagged as errors, lacking structured
        // content, or when that content is not a JSON object, so only successful object results
        // are held to the output schema.
        if (result == null)
        {
            return result;
        }
        if (result.IsError.GetValueOrDefault(false))
        {
            return result;
        }
        if (!result.StructuredContent.HasValue)
        {
            return result;
        }
        JsonElement root = result.StructuredContent.Value;
        if (root.ValueKind != JsonValueKind.Object)
        {
            return result;
        }
        if (isValid(schema, root))
        {
            return result;
        }
        FSharpList<Tuple<string, string, string>> collected = collectFailures(schema.Evaluate(root, evalOptions));
        string details = collected.IsEmpty
            ? "Server response did not match the tool's outputSchema."
            : formatFailures(tool.ProtocolTool.OutputSchema.Value, collected);
        // With OutputThrows the tool's result is replaced by an UnknownError envelope. Otherwise
        // the violation is logged as a warning and the original result still reaches the client.
        if (config.OutputThrows)
        {
            return McpFailureEnvelope.build(
                McpError.UnknownError,
                "Server bug: tool '" + toolNameOf(ctx) + "' produced a response that violated its outputSchema. " + details);
        }
        McpExceptionFilter.loggerOf(ctx).Warning("MCP tool {Tool} produced a response that violated its outputSchema. {Details}", toolNameOf(ctx), details);
        return result;
    }

    internal static McpRequestFilter<CallToolRequestParams, CallToolResult> buildCallToolFilter(McpSchemaValidationConfig config)
    {
        // The async validation returns a Task, which is wrapped in a ValueTask to fit the filter
        // signature; next is the remaining handler chain.
        return next => (ctx, ct) => new ValueTask<CallToolResult>(RunCallToolValidation(config, next, ctx, ct));
    }

    internal static async Task<CallToolResult> RunCallToolValidation(
        McpSchemaValidationConfig config,
        McpRequestHandler<CallToolRequestParams, CallToolResult> next,
        RequestContext<CallToolRequestParams> ctx,
        CancellationToken ct)
    {
        // Requests whose matched primitive is not a McpServerTool go straight to the next handler
        // without any validation.
        FSharpOption<McpServerTool> matched = matchedTool(ctx);
        if (matched == null)
        {
            return await next(ctx, ct);
        }
        McpServerTool tool = matched.Value;
        CachedSchemas cached = cachedFor(tool);

        // input
        FSharpOption<CallToolResult> rejected =
            config.InputEnabled && cached.Input != null
                ? validateInput(tool, cached.Input.Value, ctx)
                : null;
        if (rejected != null)
        {
            return rejected.Value;
        }

        // output
        CallToolResult result = await next(ctx, ct);
        if (config.OutputEnabled && cached.Output != null)
        {
            return validateOutput(config, tool, cached.Output.Value, ctx, result);
        }
        return result;
    }

    /// Attach the request filter that enforces input/output validation when
    /// either direction is enabled. No-op when both are off.
    public static IMcpServerBuilder apply(McpSchemaValidationConfig config, IMcpServerBuilder b)
    {
        // When both directions are off, the builder is returned untouched and no filter is added.
        if (config.InputEnabled || config.OutputEnabled)
        {
            return b.WithRequestFilters(f => f.AddCallToolFilter(buildCallToolFilter(config)));
        }
        return b;
    }

    /// <summary>
    /// Numeric segments are treated as array indices when the schema is walked.
    /// </summary>
    internal static bool IsNumericSegment(string s)
    {
        return s.Length > 0 && s.All(char.IsDigit);
    }

    internal static FSharpOption<JsonElement> TrySelectFromArrayProperty(JsonElement el, string seg, string key)
    {
        if (el.TryGetProperty(key, out JsonElement branches) && branches.ValueKind == JsonValueKind.Array)
        {
            foreach (JsonElement branch in branches.EnumerateArray())
            {
                FSharpOption<JsonElement> resolved = TryResolveSegment(branch, seg);
                if (resolved != null)
                {
                    return resolved;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A numeric segment maps to the "items" schema whatever the index; a name maps to its entry
    /// under "properties". When neither matches, the first oneOf branch and then the first anyOf
    /// branch that resolves the segment is used. Example: "/tags/2" goes properties.tags, then
    /// items.
    /// </summary>
    internal static FSharpOption<JsonElement> TryResolveSegment(JsonElement el, string seg)
    {
        if (el.ValueKind != JsonValueKind.Object)
        {
            return null;
        }
        FSharpOption<JsonElement> direct = null;
        if (IsNumericSegment(seg))
        {
            if (el.TryGetProperty("items", out JsonElement items))
            {
                direct = FSharpOption<JsonElement>.Some(items);
            }
        }
        else if (el.TryGetProperty("properties", out JsonElement properties)
                 && properties.ValueKind == JsonValueKind.Object
                 && properties.TryGetProperty(seg, out JsonElement property))
        {
            direct = FSharpOption<JsonElement>.Some(property);
        }
        if (direct != null)
        {
            return direct;
        }
        // Only the element's own keywords are inspected here; a "$ref" is not followed, so
        // locations behind references resolve to None.
        return TrySelectFromArrayProperty(el, seg, "oneOf") ?? TrySelectFromArrayProperty(el, seg, "anyOf");
    }

    /// <summary>
    /// An empty segment list returns the starting element itself, and any unresolved segment aborts
    /// the whole walk with None.
    /// </summary>
    internal static FSharpOption<JsonElement> TryResolvePath(JsonElement el, FSharpList<string> segs)
    {
        foreach (string seg in segs)
        {
            FSharpOption<JsonElement> resolved = TryResolveSegment(el, seg);
            if (resolved == null)
            {
                return null;
            }
            el = resolved.Value;
        }
        return FSharpOption<JsonElement>.Some(el);
    }

    /// <summary>
    /// Returns the first branch, in array order, that yields string enum values.
    /// </summary>
    internal static FSharpOption<FSharpList<string>> TryExtractEnumFromArray(JsonElement el, string key)
    {
        if (el.TryGetProperty(key, out JsonElement branches) && branches.ValueKind == JsonValueKind.Array)
        {
            foreach (JsonElement branch in branches.EnumerateArray())
            {
                FSharpOption<FSharpList<string>> values = TryExtractEnumValues(branch);
                if (values != null)
                {
                    return values;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Lookup order is enum, then oneOf, then anyOf, and then a descent into items, repeated. This
    /// lets an enum declared on an array's item schema be reported against the array's own
    /// location. Non-string enum members are dropped, and an enum with no strings yields None
    /// without trying the other keywords.
    /// </summary>
    internal static FSharpOption<FSharpList<string>> TryExtractEnumValues(JsonElement el)
    {
        while (true)
        {
            if (el.ValueKind != JsonValueKind.Object)
            {
                return null;
            }
            if (el.TryGetProperty("enum", out JsonElement values) && values.ValueKind == JsonValueKind.Array)
            {
                FSharpList<string> strings = ListModule.OfSeq(
                    values.EnumerateArray()
                        .Where(v => v.ValueKind == JsonValueKind.String)
                        .Select(v => v.GetString()));
                return strings.IsEmpty ? null : FSharpOption<FSharpList<string>>.Some(strings);
            }
            FSharpOption<FSharpList<string>> fromBranch =
                TryExtractEnumFromArray(el, "oneOf") ?? TryExtractEnumFromArray(el, "anyOf");
            if (fromBranch != null)
            {
                return fromBranch;
            }
            if (!el.TryGetProperty("items", out JsonElement items))
            {
                return null;
            }
            el = items;
        }
    }
}
}
