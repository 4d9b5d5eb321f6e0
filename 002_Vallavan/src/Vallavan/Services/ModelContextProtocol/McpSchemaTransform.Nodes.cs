namespace Vallavan.Services.ModelContextProtocol
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Reflection;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.Json.Nodes;
    using Vallavan.Services.ModelContextProtocol.Data;

    public static partial class McpSchemaTransform
    {
        /// <summary>
        /// Starts one transform call on this thread: the def names and bodies of an earlier call
        /// are dropped, so they cannot leak into this schema.
        /// </summary>
        internal static void beginDefScope()
        {
            neededDefs.Value.Clear();
            builtDefs.Value.Clear();
        }

        /// <summary>
        /// Removes "null" from the "type" of a schema (a one-element remainder becomes a plain
        /// string) and null from its "enum", for a value that is always present.
        /// </summary>
        internal static void stripNullFromType(JsonObject o)
        {
            if (getProp(o, "type") is JsonArray types && types.Any(e => isStringValue(e, "null")))
            {
                var rest = types.Where(e => !isStringValue(e, "null")).Select(e => e?.DeepClone()).ToArray();
                o.Remove("type");
                if (rest.Length == 1)
                    o["type"] = rest[0];
                else if (rest.Length > 1)
                    o["type"] = new JsonArray(rest);
            }
            if (getProp(o, "enum") is JsonArray values && values.Any(isNullValue))
            {
                var rest = values.Where(e => !isNullValue(e)).Select(e => e.DeepClone()).ToArray();
                o["enum"] = new JsonArray(rest);
            }
        }

        /// <summary>
        /// A copy of the node in which every local "$ref" ("#/...") is replaced by a copy of the
        /// schema it points at (other keys beside the "$ref", such as a description, are kept).
        /// A pointer met again while it is being inlined, and a pointer to a DU definition this
        /// call publishes under $defs, stay references.
        /// </summary>
        internal static JsonNode inlineLocalRefs(JsonNode node, FSharpSet<string> visited, JsonNode root)
        {
            switch (node)
            {
                case JsonObject obj:
                    if (getProp(obj, "$ref") is JsonValue refValue
                        && refValue.GetValueKind() == System.Text.Json.JsonValueKind.String
                        && refValue.GetValue<string>() is string pointer
                        && pointer.StartsWith("#", StringComparison.Ordinal)
                        && !visited.Contains(pointer)
                        && !isPublishedDef(pointer))
                    {
                        var target = pointer.Length <= 2 ? root : ResolveJsonPointer(root, pointer, pointer.Substring(2));
                        var inlined = inlineLocalRefs(target, visited.Add(pointer), root);
                        if (inlined is JsonObject inlinedObj)
                        {
                            foreach (var kv in obj)
                            {
                                if (kv.Key != "$ref" && getProp(inlinedObj, kv.Key) == null)
                                    inlinedObj[kv.Key] = kv.Value == null ? null : inlineLocalRefs(kv.Value, visited, root);
                            }
                        }
                        return inlined;
                    }
                    var copy = new JsonObject();
                    foreach (var kv in obj)
                        copy[kv.Key] = kv.Value == null ? null : inlineLocalRefs(kv.Value, visited, root);
                    return copy;
                case JsonArray arr:
                    var items = new JsonArray();
                    foreach (var item in arr)
                        items.Add(item == null ? null : inlineLocalRefs(item, visited, root));
                    return items;
                case null:
                    return null;
                default:
                    return node.DeepClone();
            }
        }

        internal static bool isPublishedDef(string pointer) =>
            pointer.StartsWith("#/$defs/", StringComparison.Ordinal)
            && neededDefs.Value.Contains(pointer.Substring("#/$defs/".Length));

        /// <summary>
        /// Rewrites one schema node in place. With the CLR type known: a representable DU becomes
        /// its oneOf envelope, a string-converted enum a string enum of its wire names, a record's
        /// properties (see isRecord) are rewritten with their field types (prism path pattern,
        /// minItems and description stamped where absent; every field that is not an option or
        /// Nullable is required), and a sequence's items with the element type. Without a type the
        /// node's subschemas are rewritten as they stand. An object with properties is closed
        /// (additionalProperties:false) unless it says otherwise.
        /// </summary>
        internal static void transformNode(FSharpValueOption<Type> clrType, JsonNode node)
        {
            if (node is not JsonObject obj)
                return;
            if (clrType.IsSome)
            {
                var t = clrType.Item;
                var u = unwrapNullable(t);
                if (McpDuSchema.tryGetSchemaBuilder(u) != null)
                {
                    var description = getProp(obj, "description")?.DeepClone();
                    var du = resolveSchemaForType(u);
                    obj.Clear();
                    if (du is JsonObject duObj)
                        foreach (var kv in duObj.ToArray())
                            obj[kv.Key] = kv.Value?.DeepClone();
                    if (description != null && getProp(obj, "description") == null && getProp(obj, "$ref") == null)
                        obj["description"] = description;
                    return;
                }
                if (u.IsEnum && hasStringEnumConverter(u))
                {
                    applyStringEnumSchema(u, obj);
                    return;
                }
                if (isRecord(u) && getProp(obj, "properties") is JsonObject props)
                {
                    transformRecordProperties(u, obj, props);
                }
                else
                {
                    transformSubschemas(obj, false);
                }
                if (getProp(obj, "items") is JsonObject items)
                {
                    var element = tryElementType(t);
                    transformNode(element, items);
                }
            }
            else
            {
                transformSubschemas(obj, true);
            }
            closeObject(obj);
            foreach (var key in new[] { "anyOf", "oneOf", "allOf" })
            {
                if (getProp(obj, key) is JsonArray arms)
                    foreach (var arm in arms)
                        transformNode(FSharpValueOption<Type>.ValueNone, arm);
            }
        }

        /// <summary>
        /// Whether a type is a record: an F# record, or a record written in C# (a record class, or
        /// a class with value equality of its own type, as the request and result types are).
        /// </summary>
        internal static bool isRecord(Type t) =>
            FSharpType.IsRecord(t, RecordBindingFlags)
            || t.IsClass && t.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEquatable<>) && i.GetGenericArguments()[0] == t);

        /// <summary>
        /// The fields of a record: an F# record's fields, or else the public instance properties
        /// of the record written in C#, by which the serializer reads and writes it.
        /// </summary>
        internal static System.Reflection.PropertyInfo[] recordFields(Type t) =>
            FSharpType.IsRecord(t, RecordBindingFlags)
                ? FSharpType.GetRecordFields(t, RecordBindingFlags)
                : t.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

        internal static void transformRecordProperties(Type recordType, JsonObject obj, JsonObject props)
        {
            var fields = recordFieldsCache.GetOrAdd(recordType, RecordFieldTypeMapBuilder);
            var infos = recordPropertyInfosCache.GetOrAdd(recordType, RecordPropertyMapBuilder);
            var prismPaths = prismPathPropsCache.GetOrAdd(recordType, RecordFieldNameSetBuilder);
            var minItems = minItemsPropsCache.GetOrAdd(recordType, MinItemsMapBuilder);
            var required = new List<string>();
            foreach (var kv in props.ToArray())
            {
                var fieldType = fields.TryFind(kv.Key);
                // A field's type alone decides where it is known; its schema only where it is not.
                var optional = fieldType != null
                    ? isOption(fieldType.Value) || isVOption(fieldType.Value) || Nullable.GetUnderlyingType(fieldType.Value) != null
                    : isOptionalBySchema(kv.Value);
                var admitsNull = optional && isOptionalBySchema(kv.Value);
                // A string-converted enum the exporter gives no schema ("true") gets an empty
                // object to rewrite into its string enum, as resolveSchemaForType gives it.
                if (kv.Value is not JsonObject && fieldType != null && unwrapNullable(fieldType.Value) is { IsEnum: true } e && hasStringEnumConverter(e))
                    props[kv.Key] = new JsonObject();
                if (props[kv.Key] is JsonObject fieldSchema)
                {
                    transformNode(fieldType != null ? FSharpValueOption<Type>.NewValueSome(fieldType.Value) : FSharpValueOption<Type>.ValueNone, fieldSchema);
                    // An optional field keeps the null its schema admitted, which the rewrite of a
                    // string enum drops.
                    if (admitsNull && getProp(fieldSchema, "enum") is JsonArray values && !enumAdmitsNull(values))
                    {
                        values.Add(null);
                        fieldSchema["type"] = new JsonArray(JsonValue.Create("string"), JsonValue.Create("null"));
                    }
                    if (prismPaths.Contains(kv.Key) && getProp(fieldSchema, "pattern") == null)
                        fieldSchema["pattern"] = JsonValue.Create("^prism:[A-Za-z][A-Za-z0-9]*/[^/\\s]+(?:/[A-Za-z][A-Za-z0-9]*/[^/\\s]+)*$");
                    var min = minItems.TryFind(kv.Key);
                    if (min != null && getProp(fieldSchema, "minItems") == null)
                        fieldSchema["minItems"] = JsonValue.Create(min.Value);
                    var info = infos.TryFind(kv.Key);
                    if (info != null && getProp(fieldSchema, "description") == null && getProp(fieldSchema, "$ref") == null)
                    {
                        var description = tryDescription(info.Value);
                        if (description != null)
                            fieldSchema["description"] = JsonValue.Create(description.Value);
                    }
                }
                if (!optional)
                    required.Add(kv.Key);
            }
            obj.Remove("required");
            if (required.Count > 0)
                obj["required"] = new JsonArray(required.Select(name => (JsonNode)JsonValue.Create(name)).ToArray());
        }

        /// <summary>
        /// Rewrites the properties and items of a node without type knowledge; the required list
        /// of the node is left as it is.
        /// </summary>
        internal static void transformSubschemas(JsonObject obj, bool includeItems)
        {
            if (getProp(obj, "properties") is JsonObject props)
                foreach (var kv in props.ToArray())
                    transformNode(FSharpValueOption<Type>.ValueNone, kv.Value);
            if (includeItems && getProp(obj, "items") is JsonObject items)
                transformNode(FSharpValueOption<Type>.ValueNone, items);
        }

        internal static void closeObject(JsonObject obj)
        {
            if (getProp(obj, "properties") is JsonObject && !obj.ContainsKey("additionalProperties"))
                obj["additionalProperties"] = JsonValue.Create(false);
        }
    }
}
