namespace Vallavan.Services.ModelContextProtocol
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Reflection;
    using Vallavan.Services.ModelContextProtocol.Data;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Text.Json;
    using System.Text.Json.Nodes;
    using System.Text.Json.Schema;
    using System.Text.Json.Serialization;
    using System.Threading;

    /// <summary>
    /// Functions to transform JSON schema of C# MCP tools to be compatible with Claude and other service schema expectations
    /// </summary>
    [RequireQualifiedAccess]
    public static partial class McpSchemaTransform
    {
        /// <summary>
        /// Master switch for schema transformation.
        /// </summary>
        public static bool Enabled { get; set; } = true;

        /// <summary>
        /// Non-public fields are included so private and internal F# records are reflected as well.
        /// </summary>
        private static readonly FSharpOption<BindingFlags> RecordBindingFlags =
            FSharpOption<BindingFlags>.Some(BindingFlags.Public | BindingFlags.NonPublic);

        internal static JsonNode? getProp(JsonObject o, string name) =>
            o.TryGetPropertyValue(name, out var v) ? v : null;

        internal static bool isNullValue(JsonNode? n) =>
            n switch
            {
                null => true,
                JsonValue v => v.GetValueKind() == JsonValueKind.Null,
                _ => false
            };

        internal static bool isStringValue(JsonNode? n, string expected)
        {
            if (n is JsonValue v)
            {
                if (v.GetValueKind() == JsonValueKind.String)
                    return string.Equals(v.GetValue<string>(), expected);
                return false;
            }
            return false;
        }

        internal static bool typeAdmitsNull(JsonNode? typeNode)
        {
            if (typeNode == null) return false;
            // JSON Schema allows "type" to be an array, for example ["string","null"]. Any null
            // entry makes the property optional.
            if (typeNode is JsonArray arr)
                return arr.Any(e => isStringValue(e, "null"));
            return isStringValue(typeNode, "null");
        }

        internal static bool enumAdmitsNull(JsonNode? enumNode)
        {
            // A null among the enum values also marks the property as nullable.
            if (enumNode is JsonArray arr)
                return arr.Any(isNullValue);
            return false;
        }

        internal static bool isOptionalBySchema(JsonNode? propSchema)
        {
            if (propSchema is JsonObject o)
                return typeAdmitsNull(getProp(o, "type"))
                    || enumAdmitsNull(getProp(o, "enum"));
            return false;
        }

        /// <summary>
        /// True for FSharpOption`1, so a record field of type string option is treated as optional.
        /// </summary>
        internal static bool isOption(Type t) =>
            t.IsGenericType
            && t.GetGenericTypeDefinition() == typeof(FSharpOption<>);

        internal static bool isVOption(Type t) =>
            t.IsGenericType
            && t.GetGenericTypeDefinition() == typeof(FSharpValueOption<>);

        internal static Type unwrapNullable(Type t)
        {
            // Only one wrapper layer is removed, so option<Nullable<int>> yields Nullable<int>.
            if (isOption(t) || isVOption(t)) return t.GetGenericArguments()[0];
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
                return t.GetGenericArguments()[0];
            return t;
        }

        internal static FSharpValueOption<Type> tryElementType(Type t)
        {
            var inner = unwrapNullable(t);
            if (inner.IsArray) return FSharpValueOption<Type>.NewValueSome(inner.GetElementType());
            if (inner.IsGenericType)
            {
                var g = inner.GetGenericTypeDefinition();
                // Only these generic shapes count as sequences. Any other generic type, even if
                // enumerable, gives ValueNone.
                if (g == typeof(FSharpList<>)
                    || g == typeof(IEnumerable<>)
                    || g == typeof(FSharpSet<>)
                    || g == typeof(ImmutableArray<>))
                    return FSharpValueOption<Type>.NewValueSome(inner.GetGenericArguments()[0]);
                return FSharpValueOption<Type>.ValueNone;
            }
            return FSharpValueOption<Type>.ValueNone;
        }

        // Per-record caches: a record type's field/property metadata is invariant,
        // so it is reflected once per type instead of on every transform.
        internal static ConcurrentDictionary<Type, FSharpMap<string, Type>> recordFieldsCache { get; } =
            new ConcurrentDictionary<Type, FSharpMap<string, Type>>();

        internal static ConcurrentDictionary<Type, FSharpMap<string, PropertyInfo>> recordPropertyInfosCache { get; } =
            new ConcurrentDictionary<Type, FSharpMap<string, PropertyInfo>>();

        internal static ConcurrentDictionary<Type, FSharpSet<string>> prismPathPropsCache { get; } =
            new ConcurrentDictionary<Type, FSharpSet<string>>();

        internal static ConcurrentDictionary<Type, FSharpMap<string, int>> minItemsPropsCache { get; } =
            new ConcurrentDictionary<Type, FSharpMap<string, int>>();

        /// <summary>Wire name to field type for each field of a record type.</summary>
        internal static FSharpMap<string, Type> RecordFieldTypeMapBuilder(Type t)
        {
            // Non-record types give an empty map rather than throwing, and the other builders do
            // the same.
            if (!isRecord(t)) return MapModule.Empty<string, Type>();
            var pairs = recordFields(t)
                .Select(p =>
                {
                    var jpn = p.GetCustomAttribute<JsonPropertyNameAttribute>();
                    // Keys use the wire name, so lookups must use the serialized property name,
                    // not the CLR name.
                    var wireName = jpn == null ? p.Name : jpn.Name;
                    return Tuple.Create(wireName, p.PropertyType);
                })
                .ToArray();
            return MapModule.OfArray(pairs);
        }

        /// <summary>Wire name to property for each field of a record type.</summary>
        internal static FSharpMap<string, PropertyInfo> RecordPropertyMapBuilder(Type t)
        {
            if (!isRecord(t)) return MapModule.Empty<string, PropertyInfo>();
            var pairs = recordFields(t)
                .Select(p =>
                {
                    var jpn = p.GetCustomAttribute<JsonPropertyNameAttribute>();
                    var wireName = jpn == null ? p.Name : jpn.Name;
                    return Tuple.Create(wireName, p);
                })
                .ToArray();
            return MapModule.OfArray(pairs);
        }

        /// <summary>Wire names of a record's fields that carry a prism path URI attribute.</summary>
        internal static FSharpSet<string> RecordFieldNameSetBuilder(Type t)
        {
            if (!isRecord(t)) return SetModule.Empty<string>();
            var names = recordFields(t)
                .Where(p => p.GetCustomAttribute<McpData.PrismPathUriAttribute>() != null)
                .Select(p =>
                {
                    var jpn = p.GetCustomAttribute<JsonPropertyNameAttribute>();
                    return jpn == null ? p.Name : jpn.Name;
                })
                .ToArray();
            return SetModule.OfArray(names);
        }

        /// <summary>Wire name to minimum item count for a record's fields that carry a min-items attribute.</summary>
        internal static FSharpMap<string, int> MinItemsMapBuilder(Type t)
        {
            if (!isRecord(t)) return MapModule.Empty<string, int>();
            var pairs = recordFields(t)
                .Select(p =>
                {
                    var m = p.GetCustomAttribute<McpData.MinItemsAttribute>();
                    // Fields without the attribute give null and are filtered out before the map
                    // is built.
                    if (m == null) return null;
                    var jpn = p.GetCustomAttribute<JsonPropertyNameAttribute>();
                    var wireName = jpn == null ? p.Name : jpn.Name;
                    return Tuple.Create(wireName, m.count);
                })
                .Where(pair => pair != null)
                .ToArray();
            return MapModule.OfArray(pairs);
        }

        // A [DescriptionAttribute] on a DU field is surfaced as the schema "description"
        // so it isn't lost to the bare oneOf arms the builder emits.
        // Returns the first description attribute's text, trimmed, when it is not blank.
        internal static FSharpOption<string> tryDescription(ICustomAttributeProvider provider)
        {
            // Inherited attributes count. Only the first one is examined, so a blank first
            // description hides any later ones.
            var attrs = provider.GetCustomAttributes(typeof(DescriptionAttribute), true);
            if (attrs == null || attrs.Length == 0) return null;
            var d = (DescriptionAttribute)attrs[0];
            if (d == null) return null;
            var description = d.Description;
            if (string.IsNullOrWhiteSpace(description)) return null;
            return FSharpOption<string>.Some(description.Trim());
        }

        internal static bool hasStringEnumConverter(Type enumType)
        {
            if (!enumType.IsEnum) return false;
            return enumType.GetCustomAttributes(typeof(JsonConverterAttribute), true)
                .Cast<JsonConverterAttribute>()
                .Any(attr =>
                {
                    var converterType = attr.ConverterType;
                    if (converterType == null) return false;
                    var name = converterType.Name;
                    // Converters are matched by simple type name, with a backtick prefix for
                    // generic forms. A converter with another name does not cause the enum to be
                    // treated as strings.
                    return string.Equals(name, "JsonStringEnumConverter")
                        || name.StartsWith("JsonStringEnumConverter`")
                        || string.Equals(name, "McpJsonStringEnumConverter")
                        || name.StartsWith("McpJsonStringEnumConverter`")
                        || string.Equals(name, "ValidatingJsonStringEnumConverterFactory");
                });
        }

        internal static FSharpList<string> stringEnumMemberNames(Type enumType)
        {
            var names = Enum.GetNames(enumType)
                .Select(name =>
                {
                    var field = enumType.GetField(name, BindingFlags.Public | BindingFlags.Static);
                    if (field == null) return name;
                    var memberName = field.GetCustomAttributes(typeof(JsonStringEnumMemberNameAttribute), false)
                        .Cast<JsonStringEnumMemberNameAttribute>()
                        .FirstOrDefault();
                    // An empty member-name attribute falls back to the CLR enum name.
                    if (memberName != null && !string.IsNullOrEmpty(memberName.Name)) return memberName.Name;
                    return name;
                })
                .ToArray();
            return ArrayModule.ToList(names);
        }

        internal static void applyStringEnumSchema(Type enumType, JsonObject obj)
        {
            var names = stringEnumMemberNames(enumType);
            // Existing type and enum values, including any null entry, are discarded, so the
            // result lists only the wire names.
            obj.Remove("type");
            obj.Remove("enum");
            obj["type"] = JsonValue.Create("string");
            var values = new JsonArray();
            foreach (var name in names)
                values.Add(JsonValue.Create(name));
            obj["enum"] = values;
        }

        /// <summary>
        /// DU types whose schema is being built on the current thread; a type met again
        /// while still in flight is a cycle and is emitted as a <c>$ref</c>.
        /// </summary>
        internal static ThreadLocal<HashSet<Type>> inFlightDus { get; } =
            new ThreadLocal<HashSet<Type>>(() => new HashSet<Type>(HashIdentity.Reference<Type>()));

        /// <summary>
        /// Names of DU types the resolver has actually been handed as `$ref` pointers during
        /// the current <see cref="transform"/> / <see cref="transformWithType"/> call.
        /// </summary>
        internal static ThreadLocal<HashSet<string>> neededDefs { get; } =
            new ThreadLocal<HashSet<string>>(() => new HashSet<string>());

        /// <summary>
        /// Definitions materialised during the current call, keyed by def name
        /// (== the $ref pointer suffix).
        /// </summary>
        internal static ThreadLocal<Dictionary<string, JsonNode>> builtDefs { get; } =
            new ThreadLocal<Dictionary<string, JsonNode>>(() => new Dictionary<string, JsonNode>());

        /// <summary>
        /// Attaches the def bodies collected for this call (see <see cref="builtDefs"/>) under a
        /// single top-level <c>$defs</c> of an object root, creating it when absent.
        /// Defs already present on the root are left as they are.
        /// </summary>
        internal static void attachDefs(JsonNode root)
        {
            // When nothing was built, the root is left untouched and no empty $defs is added.
            if (builtDefs.Value.Count > 0)
            {
                // Defs can only be attached to an object root. For any other root they are
                // dropped.
                if (root is JsonObject docRoot)
                {
                    var defsNode = getProp(docRoot, "$defs") as JsonObject;
                    if (defsNode == null)
                    {
                        defsNode = new JsonObject();
                        docRoot["$defs"] = defsNode;
                    }
                    foreach (var kv in builtDefs.Value)
                    {
                        // A definition already on the root is never overwritten by one built
                        // during this call.
                        if (getProp(defsNode, kv.Key) == null)
                            defsNode[kv.Key] = kv.Value;
                    }
                }
            }
        }

        /// <summary>
        /// The definition key is the bare Type.Name, so the pointer suffix always equals the key
        /// used in builtDefs and $defs. For example, a type named Shape gives "#/$defs/Shape".
        /// </summary>
        internal static string defPointer(Type t) => "#/$defs/" + t.Name;

        internal static JsonNode refNode(Type t)
        {
            var node = new JsonObject();
            node["$ref"] = JsonValue.Create(defPointer(t));
            return node;
        }

        /// Trimmed, non-blank description carried by any of a case's attributes.
        internal static FSharpOption<string> tryDescriptionFromCase(UnionCaseInfo @case)
        {
            var attrs = @case.GetCustomAttributes(typeof(DescriptionAttribute));
            return FirstDescriptionFrom(attrs, 0);
        }

        internal static FSharpOption<string> FirstDescriptionFrom(object[] attrs, int i)
        {
            for (; i < attrs.Length; i++)
            {
                if (attrs[i] is DescriptionAttribute d && !string.IsNullOrWhiteSpace(d.Description))
                    return FSharpOption<string>.Some(d.Description.Trim());
            }
            return null;
        }

        /// <summary>
        /// Adds case and field descriptions to the oneOf arms of a DU, and a prism URI
        /// pattern to fields marked as prism paths (on the field or on the DU type).
        /// Existing descriptions and patterns are kept.
        /// </summary>
        internal static void stampDuFieldAttributes(Type duType, JsonArray arms)
        {
            var cases = McpDuConverter.cachedCases.Invoke(duType);
            // These (case wire name, field wire name) pairs let a DU mark prism-path fields from
            // the type itself, for fields that carry no attribute of their own.
            var prismPathFields = SetModule.OfArray(
                duType.GetCustomAttributes(typeof(McpData.DuPrismPathFieldAttribute), false)
                    .OfType<McpData.DuPrismPathFieldAttribute>()
                    .Select(d => Tuple.Create(d.caseWireName, d.fieldWireName))
                    .ToArray());
            // Cases and arms are paired by index, which assumes the builder emits one arm per case
            // in declaration order. Any surplus on either side is left unstamped. For example, 3
            // cases and 2 arms stamp only indexes 0 and 1.
            var last = Math.Min(cases.Length - 1, arms.Count - 1);
            for (var i = 0; i <= last; i++)
            {
                // The case name is camel-cased so it matches the case wire names given in
                // DuPrismPathFieldAttribute. For example, case "FilePath" is looked up as
                // "filePath".
                var caseWireName = McpDuConverter.camelCase(cases[i].Name);
                if (arms[i] is JsonObject arm)
                {
                    if (getProp(arm, "description") == null)
                    {
                        var caseDescription = tryDescriptionFromCase(cases[i]);
                        if (caseDescription != null)
                            arm["description"] = JsonValue.Create(caseDescription.Value);
                    }
                    if (getProp(arm, "properties") is JsonObject props)
                    {
                        foreach (var field in cases[i].GetFields())
                        {
                            var wireName = McpDuConverter.fieldWireName(field);
                            if (getProp(props, wireName) is JsonObject fieldSchema)
                            {
                                var isPrismPath =
                                    field.GetCustomAttribute<McpData.PrismPathUriAttribute>() != null
                                    || prismPathFields.Contains(Tuple.Create(caseWireName, wireName));
                                // The pattern is added only when absent, so an explicit pattern on
                                // the field schema wins.
                                if (isPrismPath && getProp(fieldSchema, "pattern") == null)
                                    fieldSchema["pattern"] = JsonValue.Create("^prism:[A-Za-z][A-Za-z0-9]*/[^/\\s]+(?:/[A-Za-z][A-Za-z0-9]*/[^/\\s]+)*$");
                                if (getProp(fieldSchema, "description") == null)
                                {
                                    var fieldDescription = tryDescription(field);
                                    if (fieldDescription != null)
                                        fieldSchema["description"] = JsonValue.Create(fieldDescription.Value);
                                }
                            }
                        }
                    }
                }
            }
        }

        internal static JsonNode resolveSchemaForType(Type t)
        {
            var unwrapped = unwrapNullable(t);
            var builder = McpDuSchema.tryGetSchemaBuilder(unwrapped);
            if (builder != null)
            {
                // Representable DU: thread the resolver recursively. Each recursive
                // payload type either inlines if representable or falls back to the
                // native resolver below.
                if (!inFlightDus.Value.Add(unwrapped))
                {
                    // Cycle: `$ref` resolves only if the root definition has registered
                    // its body in `builtDefs`, which happens after the build completes.
                    neededDefs.Value.Add(unwrapped.Name);
                    // Returning a pointer here stops the recursion. The name is recorded so the
                    // outer build of the same type, once it finishes, knows it must publish its
                    // body under $defs.
                    return refNode(unwrapped);
                }
                JsonObject built;
                try
                {
                    // The resolver is passed back in so each payload type goes through this same
                    // method. Nested DUs are then inlined, or turned into pointers when they
                    // recur.
                    var arms = builder.Value.Invoke(FuncConvert.FromFunc<Type, JsonNode>(resolveSchemaForType));
                    stampDuFieldAttributes(unwrapped, arms);
                    var envelope = new JsonObject();
                    envelope["type"] = JsonValue.Create("object");
                    envelope["oneOf"] = arms;
                    built = envelope;
                }
                finally
                {
                    // Removal sits in finally so a builder that throws cannot leave the type
                    // marked in flight. A stale mark would turn the next use of the type on this
                    // thread into a dangling $ref.
                    inFlightDus.Value.Remove(unwrapped);
                }
                // Register under the wire type name so a recursive ref nested in an
                // arm body resolves (and attachDefs exposes it).
                var name = unwrapped.Name;
                // Only DU types that were met again while still in flight become shared
                // definitions. Every other DU stays inline, so a non-recursive union never adds a
                // $defs entry.
                if (neededDefs.Value.Contains(name))
                {
                    // The first body registered under a name is kept. A later rebuild of the same
                    // type in the same call does not replace it.
                    if (!builtDefs.Value.ContainsKey(name))
                        builtDefs.Value[name] = built;
                    // The root occurrence of a recursive DU is also emitted as a pointer, so it
                    // and its nested references resolve to the same body.
                    return refNode(unwrapped);
                }
                return built;
            }

            JsonNode nativeRaw;
            try
            {
                // The default serializer options are used, so custom converters registered
                // elsewhere do not shape this fallback schema.
                nativeRaw = JsonSchemaExporter.GetJsonSchemaAsNode(JsonSerializerOptions.Default, unwrapped);
            }
            catch (Exception)
            {
                // If export fails, the schema becomes an empty object, which places no constraint
                // on values of that type.
                nativeRaw = new JsonObject();
            }
            // A schema that is neither an object nor an array for a string-backed enum
            // with a JsonStringEnumConverter is replaced with an empty object schema so
            // downstream rewrites have a real node to operate on. Other schemas pass
            // through untouched.
            JsonNode native;
            if (nativeRaw is JsonObject || nativeRaw is JsonArray)
            {
                native = nativeRaw;
            }
            else
            {
                var u = unwrapNullable(unwrapped);
                // This applies only to string-converted enums, which transformNode can then
                // rewrite into a string enum. Any other scalar schema is passed on unchanged.
                if (u.IsEnum && hasStringEnumConverter(u))
                    native = new JsonObject();
                else
                    native = nativeRaw;
            }
            // Anthropic alignment on the resolved subschema, so nested shapes get the
            // same treatment as the root.
            transformNode(FSharpValueOption<Type>.NewValueSome(unwrapped), native);
            // The subschema serves as its own root here, so its local pointers resolve against
            // itself rather than the document.
            return inlineLocalRefs(native, SetModule.Empty<string>(), native);
        }

        /// <summary>
        /// Builds the oneOf arm list for a representable DU type, or ValueNone if the
        /// type is not a DU McpDuSchema can represent.
        /// </summary>
        internal static FSharpValueOption<FSharpFunc<Unit, JsonArray>> tryDuOneOf(Type t)
        {
            var unwrapped = unwrapNullable(t);
            var builder = McpDuSchema.tryGetSchemaBuilder(unwrapped);
            if (builder == null) return FSharpValueOption<FSharpFunc<Unit, JsonArray>>.ValueNone;
            var build = builder.Value;
            return FSharpValueOption<FSharpFunc<Unit, JsonArray>>.NewValueSome(FuncConvert.FromFunc<JsonArray>(() =>
            {
                // The root DU is marked in flight before its arms are built. A payload that refers
                // back to the root therefore becomes a $ref rather than recursing without end.
                inFlightDus.Value.Add(unwrapped);
                try
                {
                    var arms = build.Invoke(FuncConvert.FromFunc<Type, JsonNode>(resolveSchemaForType));
                    stampDuFieldAttributes(unwrapped, arms);
                    // A payload that pointed back to the root needs the root body under $defs.
                    if (neededDefs.Value.Contains(unwrapped.Name) && !builtDefs.Value.ContainsKey(unwrapped.Name))
                    {
                        var envelope = new JsonObject();
                        envelope["type"] = JsonValue.Create("object");
                        envelope["oneOf"] = arms.DeepClone();
                        builtDefs.Value[unwrapped.Name] = envelope;
                    }
                    return arms;
                }
                finally
                {
                    inFlightDus.Value.Remove(unwrapped);
                }
            }));
        }

        /// <summary>
        /// Transforms a JSON schema to Claude/Anthropic compatible format.
        /// This creates a completely new schema rather than modifying the existing one.
        /// </summary>
        /// <param name="schema">The original JSON schema.</param>
        /// <returns>A new JSON element with transformed schema.</returns>
        public static JsonElement transform(JsonElement schema)
        {
            if (schema.ValueKind != JsonValueKind.Object) return schema;
            // The per-thread def state is reset before any building starts. Without this,
            // definitions or pending names from an earlier call on the same thread would leak into
            // this schema.
            beginDefScope();
            var parsed = JsonNode.Parse(schema.GetRawText());
            // Local references are inlined before transformNode runs, so the rewrites see full
            // bodies rather than bare $ref nodes.
            var root = inlineLocalRefs(parsed, SetModule.Empty<string>(), parsed);
            transformNode(FSharpValueOption<Type>.ValueNone, root);
            // Defs are attached after the transform, so the collected bodies are not rewritten a
            // second time as part of the root.
            attachDefs(root);
            return JsonSerializer.SerializeToElement(root);
        }

        /// <summary>
        /// Transforms a synthesised JSON schema with full knowledge of the source CLR type,
        /// so DU parameter positions can be emitted as a oneOf discriminated union.
        /// Falls back to the schema-only constraints for non-DU types.
        /// </summary>
        public static JsonElement transformWithType(Type clrType, JsonElement schema)
        {
            beginDefScope();
            var duOneOf = tryDuOneOf(clrType);
            if (duOneOf.IsSome)
            {
                // The declared root must be type:"object"; the oneOf arms are
                // subschemas inside the wrapper.
                var wrapper = new JsonObject();
                wrapper["type"] = JsonValue.Create("object");
                // The argument is null because F# represents unit as null.
                wrapper["oneOf"] = duOneOf.Value.Invoke(null);
                attachDefs(wrapper);
                return JsonSerializer.SerializeToElement<JsonNode>(wrapper);
            }
            // The DU branch above ignores the incoming schema. Only non-DU types read it, and only
            // when it is an object.
            if (schema.ValueKind != JsonValueKind.Object) return schema;
            var parsed = JsonNode.Parse(schema.GetRawText());
            var root = inlineLocalRefs(parsed, SetModule.Empty<string>(), parsed);
            transformNode(FSharpValueOption<Type>.NewValueSome(clrType), root);
            attachDefs(root);
            return JsonSerializer.SerializeToElement(root);
        }

        /// Wraps the transformed schema as the required property "result" of an object root,
        /// hoisting its $defs to the root.
        public static JsonElement transformOutputWithType(Type clrType, JsonElement schema)
        {
            var original = transformWithType(clrType, schema);
            JsonNode parsed;
            // A non-object result, such as a bare scalar schema, is replaced with an empty object
            // so "result" still holds a schema node.
            if (original.ValueKind == JsonValueKind.Object)
                parsed = JsonNode.Parse(original.GetRawText());
            else
                parsed = new JsonObject();
            var innerNode = inlineLocalRefs(parsed, SetModule.Empty<string>(), parsed);
            var output = new JsonObject();
            output["type"] = JsonValue.Create("object");
            if (innerNode is JsonObject outObj)
            {
                // The defs are moved up to the new root because the pointers are root-relative
                // ("#/$defs/X"). Left under "result", they would no longer resolve.
                var defs = getProp(outObj, "$defs");
                if (defs != null)
                {
                    outObj.Remove("$defs");
                    // The output gets its own copy of the defs node, separate from the inner tree.
                    output["$defs"] = defs.DeepClone();
                }
            }
            var props = new JsonObject();
            props["result"] = innerNode;
            output["properties"] = props;
            var req = new JsonArray();
            req.Add(JsonValue.Create("result"));
            output["required"] = req;
            output["additionalProperties"] = JsonValue.Create(false);
            return JsonSerializer.SerializeToElement<JsonNode>(output);
        }

        public static JsonElement transformInputWithType(Type clrType, JsonElement schema)
        {
            if (schema.ValueKind != JsonValueKind.Object) return schema;
            beginDefScope();
            var parsed = JsonNode.Parse(schema.GetRawText());
            var root = inlineLocalRefs(parsed, SetModule.Empty<string>(), parsed);
            if (root is JsonObject rootObj)
            {
                // A root with exactly one property is treated as a wrapper around a single
                // payload. The CLR type describes that payload, not the root. With two or more
                // properties, the root itself is transformed.
                if (getProp(rootObj, "properties") is JsonObject props && props.Count == 1)
                {
                    var payloadKv = props.First();
                    // A non-object payload schema, such as true or null, is swapped for an empty
                    // object so transformNode has a node to rewrite.
                    if (!(payloadKv.Value is JsonObject))
                        props[payloadKv.Key] = new JsonObject();
                    transformNode(FSharpValueOption<Type>.NewValueSome(clrType), props[payloadKv.Key]);
                    if (props[payloadKv.Key] is JsonObject payloadObj)
                    {
                        // The single payload is required, so null is removed from its type.
                        stripNullFromType(payloadObj);
                        // getProp returns null for both a missing key and a JSON null. Together
                        // with ContainsKey, this removes only an explicit "default": null.
                        if (getProp(payloadObj, "default") == null && payloadObj.ContainsKey("default"))
                            payloadObj.Remove("default");
                    }
                    // An existing additionalProperties setting on the root is kept. It is added as
                    // false only when absent.
                    if (getProp(rootObj, "additionalProperties") == null)
                        rootObj["additionalProperties"] = JsonValue.Create(false);
                }
                else
                {
                    transformNode(FSharpValueOption<Type>.NewValueSome(clrType), root);
                }
            }
            attachDefs(root);
            return JsonSerializer.SerializeToElement(root);
        }

        /// <summary>
        /// Builds the input schema for MCP tools that take no parameters: an object whose
        /// single "request" property is an empty object with additionalProperties:false.
        /// A schema that declares properties is passed to <see cref="transform"/> instead.
        /// </summary>
        public static JsonElement transformInputNoArgs(JsonElement schema)
        {
            // An absent, non-object or empty "properties" member all count as no parameters.
            var hasProperties =
                schema.ValueKind == JsonValueKind.Object
                && schema.TryGetProperty("properties", out var properties)
                && properties.ValueKind == JsonValueKind.Object
                && properties.EnumerateObject().Any();
            if (hasProperties) return transform(schema);

            var root = new JsonObject();
            root["type"] = JsonValue.Create("object");
            root["properties"] = new JsonObject();
            root["description"] = JsonValue.Create("This tool takes no parameters. Omit it, or pass an empty object ({}).");
            root["additionalProperties"] = JsonValue.Create(false);
            var serializerInput = new JsonObject();
            // The empty object sits under the single property "request", and both levels are
            // closed with additionalProperties:false.
            serializerInput["request"] = root;
            var wrapper = new JsonObject();
            wrapper["type"] = JsonValue.Create("object");
            wrapper["properties"] = serializerInput;
            wrapper["additionalProperties"] = JsonValue.Create(false);
            return JsonSerializer.SerializeToElement<JsonNode>(wrapper);
        }

        /// <summary>
        /// Follows a JSON pointer path (segments separated by '/', with ~1 and ~0 escapes)
        /// from the root; throws when a segment cannot be resolved.
        /// </summary>
        internal static JsonNode ResolveJsonPointer(JsonNode root, string pointer, string path)
        {
            // The path is split before unescaping, so an escaped "/" stays inside its segment.
            // "~1" is replaced before "~0", so "~01" becomes "~1" rather than "/". For example,
            // "$defs/a~1b" gives the segments "$defs" and "a/b".
            var segments = path.Split('/')
                .Select(segment => segment.Replace("~1", "/").Replace("~0", "~"))
                .ToArray();
            var current = root;
            foreach (var segment in segments)
            {
                switch (current)
                {
                    case JsonObject obj:
                        // A property present with a JSON null value counts as missing.
                        if (obj.TryGetPropertyValue(segment, out var child) && child != null)
                        {
                            current = child;
                            break;
                        }
                        throw new Exception("Cannot resolve reference '" + pointer + "': missing property '" + segment + "'.");
                    case JsonArray arr:
                        // Array segments must be non-negative in-range integers. For example, "2"
                        // on a 2-item array fails.
                        if (int.TryParse(segment, out var index) && index >= 0 && index < arr.Count)
                        {
                            current = arr[index];
                            break;
                        }
                        throw new Exception("Cannot resolve reference '" + pointer + "': invalid array index '" + segment + "'.");
                    default:
                        throw new Exception("Cannot resolve reference '" + pointer + "': '" + segment + "' is not an object/array.");
                }
            }
            return current;
        }
    }
}
