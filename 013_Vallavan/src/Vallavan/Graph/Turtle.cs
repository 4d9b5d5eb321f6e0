/*
 * Holds the fixed text pieces used to write Turtle, the RDF text syntax: escape pairs for string
 * literals and the punctuation of statements and prefixed names. It also declares two option enums
 * and an interface that runs a SPARQL query asynchronously.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Channels;
using System.Threading.Tasks.Dataflow;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;

namespace Vallavan.Graph {
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Turtle
  {
    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string QuoteString = "\"";

    /// <summary>
    /// Each escaped constant is the Turtle escape for the raw constant above it. When chaining
    /// replacements, replace backslashes first; otherwise the backslashes inserted for quotes and
    /// line breaks would be doubled as well.
    /// </summary>
    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string EscapedQuoteString = "\\\"";

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string BackslashString = "\\";

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string EscapedBackslashString = "\\\\";

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string NewlineString = "\n";

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string EscapedNewlineString = "\\n";

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string CarriageReturnString = "\r";

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string EscapedCarriageReturnString = "\\r";

    /// <summary>
    /// In Turtle a period ends a statement, a space separates terms, and a colon splits a prefixed
    /// name into prefix and local part.
    /// </summary>
    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const char PeriodChar = '.';

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const char SpaceChar = ' ';

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string AlNodePrefix = "aln";

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string AlPrefix = "";

    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const char Colon = ':';
  }

  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::System.Serializable]
  public enum RimdInsightNodeSelector
  {
    Runtime = 0,
    RuntimeAndProcedural = 1
  }

  /// <summary>
  /// Each operation is one bit, and All is 31, which is 1 + 2 + 4 + 8 + 16, so every operation is
  /// set; Insert | Delete is 17.
  /// </summary>
  [global::System.Flags]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::System.Serializable]
  public enum RimdOperations
  {
    Insert = 1,
    Read = 2,
    Rename = 4,
    Modify = 8,
    Delete = 16,
    All = 31
  }
}

namespace Vallavan.Graph.Sparql {
  [Interface]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public interface ISparqlService
  {
    /// <summary>
    /// Returns an F# Async, which does nothing until it is started, so the query runs only when the
    /// result is run. accept is an F# set, so duplicates collapse and items stay sorted, which
    /// means it carries no order of preference.
    /// </summary>
    FSharpAsync<SparqlResultsStream> ExecuteSparqlAsync(string query, FSharpSet<SparqlResultsFormat> accept);
  }
}
