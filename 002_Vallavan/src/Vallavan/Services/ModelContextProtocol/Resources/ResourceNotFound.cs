using System;
using System.Diagnostics;
using System.Text.Json.Nodes;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Resources;

/// <summary>
/// Detector for the structured <c>not_found</c> JSON envelope returned for a
/// resource that cannot be resolved.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class ResourceNotFound{
  /// <summary>Wire-format discriminator for a not-found resource envelope.</summary>
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string StatusValue = "not_found";

  /// <summary>
  /// Returns the contained <c>message</c> when <paramref name="content"/> is a
  /// structured <c>not_found</c> JSON envelope; otherwise <c>null</c>.
  /// </summary>
  public static FSharpOption<string> tryMessage(string content) {
    // Null, empty or whitespace-only content cannot be an envelope.
    if(string.IsNullOrWhiteSpace(content)) {
      return null;
    }

    // A quick check for a JSON object before any parsing, so plain-text content skips the parse.
    // Leading whitespace is allowed.
    if(content.TrimStart().StartsWith("{", StringComparison.Ordinal)) {
    }
    else {
      return null;
    }

    return tryReadMessage(content, null);
  }
}
