using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>The metadata of one AL property, as the properties JSON lists it.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AlPropertyMetadata
{
    /// <summary>The property's name.</summary>
    [JsonPropertyName("name")]
    public string agj { get; init; }
}

/// <summary>The properties allowed in one context (an object or element kind).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AlPropertyMetadataContext
{
    /// <summary>The context's name.</summary>
    [JsonPropertyName("name")]
    public string agm { get; init; }

    /// <summary>The context's properties.</summary>
    [JsonPropertyName("properties")]
    public ImmutableArray<AlPropertyMetadata> agn { get; init; }
}

/// <summary>One context's properties keyed by name (without case).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AlPropertyMetadataContextIndex
{
    public AlPropertyMetadataContextIndex(string name, FrozenDictionary<string, AlPropertyMetadata> properties)
    {
        Name = name;
        Properties = properties;
    }

    public string Name { get; }
    public FrozenDictionary<string, AlPropertyMetadata> Properties { get; }
}

/// <summary>The contexts keyed by name (without case).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class AlPropertyMetadataNdx
{
    public AlPropertyMetadataNdx(FrozenDictionary<string, AlPropertyMetadataContextIndex> contexts)
    {
        Contexts = contexts;
    }

    public FrozenDictionary<string, AlPropertyMetadataContextIndex> Contexts { get; }
}
