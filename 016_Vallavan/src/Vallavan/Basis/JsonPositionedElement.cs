using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Where a piece of JSON text lies: the character indexes of its first and last character.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct JsonPosition
{
    public JsonPosition(int startIndex, int stopIndex)
    {
        StartIndex = startIndex;
        StopIndex = stopIndex;
    }

    public int StartIndex { get; }

    public int StopIndex { get; }
}

/// <summary>A JSON value with the position of its text (for a string, the text between the quotes).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class JsonPositionedValue<T>
{
    public JsonPositionedValue(T value, JsonPosition position)
    {
        Value = value;
        Position = position;
    }

    public T Value { get; }

    public JsonPosition Position { get; }
}

/// <summary>A property name with the position of its text between the quotes.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class JsonPositionedName
{
    public JsonPositionedName(string name, JsonPosition position)
    {
        Name = name;
        Position = position;
    }

    public string Name { get; }

    public JsonPosition Position { get; }
}

/// <summary>One property of a JSON object: its positioned name and its value.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class JsonPositionedProperty
{
    public JsonPositionedProperty(JsonPositionedName positionedName, JsonPositionedElement value)
    {
        PositionedName = positionedName;
        Value = value;
    }

    public JsonPositionedName PositionedName { get; }

    public string Name => PositionedName.Name;

    public JsonPositionedElement Value { get; }
}

/// <summary>
/// A JSON document that keeps where each of its parts lies in the text: an integer (tag 0), a
/// boolean (1), a string (2), an object (3), an array (4), any other number (5, kept as its text)
/// or null (6). Extent spans the whole element's text.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class JsonPositionedElement
{
    internal JsonPositionedElement() { }

    public abstract int Tag { get; }

    public abstract JsonPosition Extent { get; }

    [Serializable]
    public sealed class Int : JsonPositionedElement
    {
        internal Int(JsonPositionedValue<int> item) => Item = item;
        public JsonPositionedValue<int> Item { get; }
        public override int Tag => 0;
        public override JsonPosition Extent => Item.Position;
    }

    [Serializable]
    public sealed class Bool : JsonPositionedElement
    {
        internal Bool(JsonPositionedValue<bool> item) => Item = item;
        public JsonPositionedValue<bool> Item { get; }
        public override int Tag => 1;
        public override JsonPosition Extent => Item.Position;
    }

    [Serializable]
    public sealed class String : JsonPositionedElement
    {
        internal String(JsonPositionedValue<string> item) => Item = item;
        public JsonPositionedValue<string> Item { get; }
        public override int Tag => 2;
        public override JsonPosition Extent => Item.Position;
    }

    [Serializable]
    public sealed class Object : JsonPositionedElement
    {
        private readonly JsonPosition extent;
        internal Object(ImmutableArray<JsonPositionedProperty> item, JsonPosition extent)
        {
            Item = item;
            this.extent = extent;
        }
        public ImmutableArray<JsonPositionedProperty> Item { get; }
        public override int Tag => 3;
        public override JsonPosition Extent => extent;
    }

    [Serializable]
    public sealed class Array : JsonPositionedElement
    {
        private readonly JsonPosition extent;
        internal Array(ImmutableArray<JsonPositionedElement> item, JsonPosition extent)
        {
            Item = item;
            this.extent = extent;
        }
        public ImmutableArray<JsonPositionedElement> Item { get; }
        public override int Tag => 4;
        public override JsonPosition Extent => extent;
    }

    [Serializable]
    public sealed class Number : JsonPositionedElement
    {
        internal Number(JsonPositionedValue<string> item) => Item = item;
        public JsonPositionedValue<string> Item { get; }
        public override int Tag => 5;
        public override JsonPosition Extent => Item.Position;
    }

    [Serializable]
    public sealed class Null : JsonPositionedElement
    {
        internal Null(JsonPosition extent) => this.extent = extent;
        private readonly JsonPosition extent;
        public override int Tag => 6;
        public override JsonPosition Extent => extent;
    }

    /// <summary>The properties of an object, in document order.</summary>
    public ImmutableArray<JsonPositionedProperty> EnumerateObject() =>
        this is Object o ? o.Item : throw new InvalidOperationException($"The JSON element at {Extent.StartIndex} is not an object.");

    /// <summary>The items of an array, in document order.</summary>
    public ImmutableArray<JsonPositionedElement> EnumerateArray() =>
        this is Array a ? a.Item : throw new InvalidOperationException($"The JSON element at {Extent.StartIndex} is not an array.");

    /// <summary>The value of the object's first property with this name (ordinal, case-sensitive).</summary>
    public JsonPositionedElement GetProperty(string name)
    {
        var property = SeqModule.TryFind(new AgentRuntime.RecyclableManagerHolder.PropertyNameMatcher(name), EnumerateObject());
        return property is null ? throw new KeyNotFoundException($"The JSON object at {Extent.StartIndex} has no property {name}.") : property.Value.Value;
    }

    /// <summary>
    /// The text of a scalar with its position: a string as it is, a number, boolean or null as
    /// written in the document (null for null).
    /// </summary>
    public JsonPositionedValue<string> GetPositionedString() => this switch
    {
        String s => s.Item,
        Int i => new JsonPositionedValue<string>(i.Item.Value.ToString(CultureInfo.InvariantCulture), i.Item.Position),
        Bool b => new JsonPositionedValue<string>(b.Item.Value ? "true" : "false", b.Item.Position),
        Number n => n.Item,
        Null => new JsonPositionedValue<string>(null, Extent),
        _ => throw new InvalidOperationException($"The JSON element at {Extent.StartIndex} has no text value."),
    };

    public string GetString() => GetPositionedString().Value;

    public int GetInt32() =>
        this is Int i ? i.Item.Value : throw new InvalidOperationException($"The JSON element at {Extent.StartIndex} is not an integer.");

    public bool GetBoolean() =>
        this is Bool b ? b.Item.Value : throw new InvalidOperationException($"The JSON element at {Extent.StartIndex} is not a boolean.");

    /// <summary>Reads the document (UTF-8; comments and trailing commas allowed) with the position of every part.</summary>
    public static JsonPositionedElement Parse(ReadOnlySpan<byte> utf8Json)
    {
        var reader = new Utf8JsonReader(utf8Json, new JsonReaderOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        var positions = new PositionedJson.CharIndexer(utf8Json);
        if (!reader.Read())
        {
            throw new JsonException("The JSON document is empty.");
        }
        return PositionedJson.readElement(ref reader, ref positions);
    }

    /// <summary>Reads the whole stream as a UTF-8 JSON document (<see cref="Parse(ReadOnlySpan{byte})"/>).</summary>
    public static JsonPositionedElement Parse(Stream utf8Json)
    {
        using var buffer = PositionedJson.RecyclableMemoryManager.Value.GetStream("JsonPositionedElement.Parse");
        utf8Json.CopyTo(buffer);
        return Parse(buffer.GetBuffer().AsSpan(0, (int)buffer.Length));
    }
}
