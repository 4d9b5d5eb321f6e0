using System;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Structural validation of an MCP object reference. The reference must be present, the name must be
/// set, the kind must be a defined case and the moduleId must be a non-empty GUID. Any failure is
/// returned as a <see cref="McpError.MissingRequiredProperty"/> error. Whether the moduleId names a
/// known module is left to resolution.
/// </summary>
public static class McpObjectRef {
  /// <summary>
  /// The checks run in a fixed order and return the first failure only. A bad kind is still
  /// reported as MissingRequiredProperty, with the allowed names listed.
  /// </summary>
  public static FSharpResult<Data.McpObjectRef, Tuple<McpError, string>> validate(Data.McpObjectRef @ref) {
    if (@ref is null) {
      return FSharpResult<Data.McpObjectRef, Tuple<McpError, string>>.NewError(
        new Tuple<McpError, string>(McpError.MissingRequiredProperty, "'object' is required."));
    }
    // A name made only of whitespace counts as missing.
    if (string.IsNullOrWhiteSpace(@ref.alObjectName)) {
      return FSharpResult<Data.McpObjectRef, Tuple<McpError, string>>.NewError(
        new Tuple<McpError, string>(McpError.MissingRequiredProperty, "'object.objectName' is required."));
    }
    // This rejects numeric values that name no McpObjectKind case, for example an integer cast
    // straight to the enum.
    if (!Enum.IsDefined(@ref.alObjectKind)) {
      var valid = string.Join(", ", Enum.GetNames(typeof(McpObjectKind)));
      return FSharpResult<Data.McpObjectRef, Tuple<McpError, string>>.NewError(
        new Tuple<McpError, string>(
          McpError.MissingRequiredProperty,
          "'object.objectKind' is required and must be one of: " + valid + "."));
    }
    // An empty GUID counts as absent. Whether the module actually exists is checked only during
    // resolution.
    if (@ref.alModuleId == Guid.Empty) {
      return FSharpResult<Data.McpObjectRef, Tuple<McpError, string>>.NewError(
        new Tuple<McpError, string>(
          McpError.MissingRequiredProperty,
          "'object.moduleId' is required (a non-empty GUID). Use list_modules or find_symbols to obtain a moduleId."));
    }
    return FSharpResult<Data.McpObjectRef, Tuple<McpError, string>>.NewOk(@ref);
  }
}
