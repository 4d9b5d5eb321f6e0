/*
 * Serializes any exception into a nested JSON object for telemetry payloads and refuses to read
 * one back. Write emits the type, the message and, when present, the stack trace. It then calls
 * itself for the inner exception, so the JSON nesting depth equals the length of the
 * inner-exception chain.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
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
public sealed class ExceptionJsonConverter : System.Text.Json.Serialization.JsonConverter<System.Exception> {
/// <summary>
/// Accepts Exception and every derived type, so a property typed as a subclass also routes through
/// this converter.
/// </summary>
public override bool CanConvert(Type typeToConvert) { return typeof(Exception).IsAssignableFrom(typeToConvert); }

/// <summary>
/// Writes the exception's type, message and stack trace, and its inner exception the same way.
/// </summary>
public override void Write(Utf8JsonWriter writer, Exception value, JsonSerializerOptions options) {
    writer.WriteStartObject();
    writer.WriteString("type", value.GetType().FullName);
    writer.WriteString("message", value.Message);
    // An exception that was never thrown has a null StackTrace, and the property is then left out
    // rather than written as null.
    if (value.StackTrace != null) writer.WriteString("stackTrace", value.StackTrace);
    if (value.InnerException != null) {
        writer.WritePropertyName("innerException");
        Write(writer, value.InnerException, options);
    }
    writer.WriteEndObject();
}

/// <summary>Exceptions are only written (telemetry payloads), never read back.</summary>
public override Exception Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
    throw new NotSupportedException("Exceptions are only written.");
}}
