/*
 * Converts an optional feature event kind to and from a JSON string holding its wire name, with
 * JSON null standing for ValueNone.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using Nito.AsyncEx;
using IcedTasks;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
namespace Vallavan.Services.FeatureTelemetry
{
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
[Microsoft.FSharp.Core.SealedAttribute]
[Serializable]
public sealed class TelemetryFeatureEventKindJsonConverter : System.Text.Json.Serialization.JsonConverter<Microsoft.FSharp.Core.FSharpValueOption<FeatureEventKind>> {
/// <summary>
/// A null token gives ValueNone; any other token is read as a string and resolved by
/// FeatureEventKindMetadata.tryFindFeatureKind, whose result is returned as is.
/// </summary>
public override FSharpValueOption<FeatureEventKind> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions _options) => reader.TokenType == JsonTokenType.Null ? FSharpValueOption<FeatureEventKind>.ValueNone : FeatureEventKindMetadata.tryFindFeatureKind(reader.GetString());
/// <summary>
/// Tag 1 is ValueSome; any other tag writes null, so a record without a feature serializes as null.
/// </summary>
public override void Write(Utf8JsonWriter writer, FSharpValueOption<FeatureEventKind> valueToConvert, JsonSerializerOptions _options) { if (valueToConvert.Tag != 1) {
 writer.WriteNullValue(); return; }
 var feature = valueToConvert.Value; writer.WriteStringValue(FeatureEventKindMetadata.find(feature).WireName); }}
}
