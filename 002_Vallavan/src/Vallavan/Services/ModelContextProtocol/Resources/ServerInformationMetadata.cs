/*
 * Holds fixed metadata for server information, namely an icon data URI with its MIME type and a
 * schema version number, and reads the build's git SHA from the assembly that defines
 * ServerInformation.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Services.ModelContextProtocol.Resources;

[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class ServerInformationMetadata{
  /// <summary>
  /// The URI's prefix repeats the MIME type held in IconMimeType, so a change to one must be
  /// mirrored in the other.
  /// </summary>
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string IconDataUri = "data:image/svg+xml;base64,PHN2ZyB4bWxucz0iaHR0cDovL3d3dy53My5vcmcvMjAwMC9zdmciIHdpZHRoPSI2NCIgaGVpZ2h0PSI2NCIgdmlld0JveD0iMCAwIDY0IDY0Ij48Y2lyY2xlIGN4PSIzMiIgY3k9IjMyIiByPSIzMCIgZmlsbD0iIzAwNzhENCIvPjxyZWN0IHg9IjMwIiB5PSIyOCIgd2lkdGg9IjQiIGhlaWdodD0iMTgiIGZpbGw9IiNmZmZmZmYiLz48Y2lyY2xlIGN4PSIzMiIgY3k9IjIwIiByPSIzIiBmaWxsPSIjZmZmZmZmIi8+PC9zdmc+";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string IconMimeType = "image/svg+xml";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const int SchemaVersion = 9;
  /// <summary>
  /// Returns an empty string, not null or an exception, when no SHA is found or the lookup throws.
  /// </summary>
  public static string getGitSha() {
    string str;
    try {
      var option = PrismEnv.GetAssemblySha(typeof(ServerInformation).Assembly);
      if(option == null){
        str = "";
      }
      else {
        var gitSHA = option.Value;
        str = gitSHA;
      }
    }
    catch (global::System.Exception) {
      str = "";
    }
    return str;
  }
}
