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
/// Also accepts every type derived from Exception, so a single converter instance serves all
/// exception types.
/// </summary>
public override bool CanConvert(Type typeToConvert) { return typeof(Exception).IsAssignableFrom(typeToConvert); }
}}
