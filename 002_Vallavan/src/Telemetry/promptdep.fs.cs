/*
 * Holds the folder names to skip during a scan and two sets of JSON document options, all filled
 * once by the static constructor. The fifteen names are kept both as an ordered list and as a set
 * for membership checks. The lenient options skip comments and allow trailing commas.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Telemetry
{
  internal static class IgnoredFolders
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpSet<string> IgnoredFolderSet;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpList<string> IgnoredFolderNames;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly JsonDocumentOptions JsonOptions;
    /// <summary>
    /// This field is a mutable struct that is not readonly. Its options are set in place below, and
    /// any later write changes them for every reader.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static JsonDocumentOptions LenientJsonOptions;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int MaxScanDepth;

    static IgnoredFolders()
    {
      IgnoredFolders.IgnoredFolderNames = ListModule.OfArray<string>(new string[15]
      {
        ".git", ".hg", ".svn", ".vs", ".idea", ".vscode-test", "bin", "obj", "out", "dist",
        "build", "node_modules", "packages", "TestResults", "_testresults"
      });
      // Skip checks use this set of the fifteen names above. An FSharpSet compares strings
      // ordinally, so "Bin" does not match "bin".
      IgnoredFolders.IgnoredFolderSet = SetModule.OfSeq<string>((IEnumerable<string>) IgnoredFolders.IgnoredFolderNames);
      // Starts from the default options, which reject comments and trailing commas.
      JsonDocumentOptions documentOptions = default;
      IgnoredFolders.LenientJsonOptions = documentOptions;
      IgnoredFolders.LenientJsonOptions.CommentHandling = JsonCommentHandling.Skip;
      IgnoredFolders.LenientJsonOptions.AllowTrailingCommas = true;
      // Copies the struct value once at type initialisation, so later changes to the source are
      // not seen here.
      IgnoredFolders.JsonOptions = Vallavan.Services.Dump.Canonical.Provenance.ProvenanceCollector.ParseOptionsOverride;
    }
  }
}
