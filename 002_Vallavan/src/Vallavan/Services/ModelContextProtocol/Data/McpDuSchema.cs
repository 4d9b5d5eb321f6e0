using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Data;

public static class McpDuSchema
{
    /// <summary>
    /// The <c>oneOf</c> array for one MCP union <paramref name="t"/>: one
    /// closed, <c>additionalProperties:false</c> object per case, its
    /// discriminator (<paramref name="discriminator"/>, pinned
    /// <c>const</c>) plus each non-option payload property required.
    /// <paramref name="resolveFieldSchema"/> renders a payload property's
    /// own schema so nested unions recurse.
    /// </summary>
    public static JsonArray oneOfArmsWith(string discriminator, Type t, FSharpFunc<Type, JsonNode> resolveFieldSchema)
    {
        var arms = new JsonArray();

        // Arms come out in the order of the union cases, which keeps the generated schema the same
        // from run to run.
        foreach (var c in McpDuConverter.cachedCases.Invoke(t))
        {
            var bod = new JsonObject();
            bod["type"] = JsonValue.Create("object");

            var props = new JsonObject();

            var kindProp = new JsonObject();
            kindProp["type"] = JsonValue.Create("string");
            // The const is the camelCased case name, so a case named Outline must be sent as
            // {"kind":"outline"}.
            kindProp["const"] = JsonValue.Create(McpDuConverter.camelCase(c.Name));
            props[discriminator] = kindProp;

            var required = new JsonArray();
            // The discriminator is always the first required entry, even for a case that has no
            // fields.
            required.Add(JsonValue.Create(discriminator));

            foreach (var f in c.GetFields())
            {
                var name = McpDuConverter.fieldWireName(f);
                var isOpt = McpDuConverter.isOption(f.PropertyType);

                Type inner;
                // An optional field is described by its payload type, not by the Option wrapper,
                // and its key is simply left out of required.
                if (isOpt) inner = McpDuConverter.optionInner(f.PropertyType);
                else inner = f.PropertyType;

                // Two fields with the same wire name collide, and the later one overwrites the
                // earlier one in properties.
                props[name] = resolveFieldSchema.Invoke(inner);

                if (!isOpt) required.Add(JsonValue.Create(name));
            }

            bod["properties"] = props;
            bod["required"] = required;
            // Each arm is closed, so a request that mixes fields from two cases matches no arm.
            bod["additionalProperties"] = JsonValue.Create(false);
            arms.Add(bod);
        }

        return arms;
    }

    /// <summary>
    /// Whether the concrete converter type <paramref name="cT"/> is (a
    /// subclass of) <c>McpDuConverter`1</c>, the marker of an MCP-native
    /// wire shape.
    /// </summary>
    internal static bool inheritsFromMcpDuConverter(Type cT)
    {
        var tdef = typeof(McpDuConverter<object>);
        // Any closed instance gives the same open generic definition; the object argument only
        // makes typeof compile.
        var openBase = tdef.IsGenericType ? tdef.GetGenericTypeDefinition() : tdef;

        return InheritsFromGenericBase(openBase, cT);
    }

    internal static bool InheritsFromGenericBase(Type openBase, Type cur)
    {
        while (cur is not null)
        {
            // Generic interfaces are not checked, only the chain of base classes.
            if (cur.IsGenericType && cur.GetGenericTypeDefinition() == openBase)
                return true;

            cur = cur.BaseType;
        }

        return false;
    }

    /// <summary>
    /// <c>Some (resolve =&gt; oneOfArmsWith "kind" t resolve)</c> when
    /// <c>t</c> carries a <c>[JsonConverter(ConverterType)]</c> that resolves to
    /// an MCP-native converter; <c>None</c> for any other converter.
    /// </summary>
    internal static FSharpOption<FSharpFunc<FSharpFunc<Type, JsonNode>, JsonArray>> TryGetConverterSchema(Type t, Unit unitVar)
    {
        var attrs = t.GetCustomAttributes(typeof(JsonConverterAttribute), false);

        // Only a converter attribute declared directly on t counts, because inherited attributes
        // are not looked up.
        if (attrs.Length == 0) return null;

        var converterType = ((JsonConverterAttribute)attrs[0]).ConverterType;

        if (converterType is null) return null;

        if (inheritsFromMcpDuConverter(converterType))
            return FSharpOption<FSharpFunc<FSharpFunc<Type, JsonNode>, JsonArray>>.Some(new UnionSchemaFactory(t));

        if (typeof(JsonConverterFactory).IsAssignableFrom(converterType))
        {
            // A JsonConverterFactory is inert until CreateConverter is
            // called, so constructing it is safe; the MCP schema applies only
            // when the factory resolves an MCP-native converter for this
            // concrete type t.
            try
            {
                var factory = (JsonConverterFactory)Activator.CreateInstance(converterType);

                // The factory is asked about this concrete t, so one factory can give an MCP
                // schema to some types and not to others.
                if (!factory.CanConvert(t)) return null;

                // Default options are used here, so a factory that depends on configured options
                // may choose a different converter at serialization time.
                var opts = new JsonSerializerOptions();
                var converter = factory.CreateConverter(t, opts);

                if (converter is null) return null;

                if (inheritsFromMcpDuConverter(converter.GetType()))
                    return FSharpOption<FSharpFunc<FSharpFunc<Type, JsonNode>, JsonArray>>.Some(new ConverterUnionSchemaFactory(t));

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        return null;
    }

    /// <summary>
    /// The oneOf-arms builder for <paramref name="t"/> when its converter is MCP-native (see
    /// TryGetConverterSchema); <c>None</c> otherwise.
    /// </summary>
    internal static FSharpOption<FSharpFunc<FSharpFunc<Type, JsonNode>, JsonArray>> tryGetSchemaBuilder(Type t) => TryGetConverterSchema(t, null);

    /// <summary>
    /// This wraps a closure over t so that F# callers can apply it to their own resolver.
    /// </summary>
    internal sealed class UnionSchemaFactory : FSharpFunc<FSharpFunc<Type, JsonNode>, JsonArray>
    {
        public Type t;

        internal UnionSchemaFactory(Type t)
        {
            this.t = t;
        }

        public override JsonArray Invoke(FSharpFunc<Type, JsonNode> resolve)
        {
            return oneOfArmsWith(McpDuConverter.DefaultDiscriminator, t, resolve);
        }
    }

    /// <summary>
    /// The output is the same as UnionSchemaFactory, but this type marks a schema that was reached
    /// through a converter factory.
    /// </summary>
    internal sealed class ConverterUnionSchemaFactory : FSharpFunc<FSharpFunc<Type, JsonNode>, JsonArray>
    {
        public Type t;

        internal ConverterUnionSchemaFactory(Type t)
        {
            this.t = t;
        }

        public override JsonArray Invoke(FSharpFunc<Type, JsonNode> resolve)
        {
            return oneOfArmsWith(McpDuConverter.DefaultDiscriminator, t, resolve);
        }
    }
}
