/*
 * Bundles the inputs a workspace symbol index works from into one read-only F# record: a file
 * provider, a parsing function, an optional source reference, index data and a logger. The
 * constructor stores each argument as given. Each property returns its field unchanged, and
 * ToString renders the whole record through F# structured formatting.
 */
namespace Vallavan.Index.Symbol
{
  using System;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Vallavan.FileSystem;
  using Vallavan.Workspace;
  using Vallavan.Syntax;
  using Serilog;

  [Resource(ResourceOptions.Record)]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class WorkspaceSymbolIndexOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IFileProvider fileProvider;

    /// <summary>
    /// Maps a source file, together with its set of preprocessor symbols and list of compiler
    /// directives, to a parsed compilation unit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpFunc<
          Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>,
          ParsedCompilationUnitFile
      > parser;

    /// <summary>
    /// F# represents None as null, so code reading this from C# must test it before dereferencing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<WorkspaceSourceRef> sourceRef;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal WorkspaceSymbolIndexData indexData;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal global::Serilog.ILogger logger;

    /// <summary>
    /// The number in each mapping attribute is the field's position, and it matches the
    /// constructor's parameter order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public IFileProvider FileProvider
    {
      [DebuggerNonUserCode]
      get
      {
        return fileProvider;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpFunc<
          Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>,
          ParsedCompilationUnitFile
      > Parser
    {
      [DebuggerNonUserCode]
      get
      {
        return parser;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<WorkspaceSourceRef> SourceRef
    {
      [DebuggerNonUserCode]
      get
      {
        return sourceRef;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public WorkspaceSymbolIndexData Data
    {
      [DebuggerNonUserCode]
      get
      {
        return indexData;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public global::Serilog.ILogger Logger
    {
      [DebuggerNonUserCode]
      get
      {
        return logger;
      }
    }

    /// <summary>
    /// Keeps every field and property from being trimmed away, since the "%+A" formatting in
    /// ToString reads them by reflection.
    /// </summary>
    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields
          | DynamicallyAccessedMemberTypes.NonPublicFields
          | DynamicallyAccessedMemberTypes.PublicProperties
          | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(WorkspaceSymbolIndexOptions)
    )]
    public WorkspaceSymbolIndexOptions(IFileProvider fileProvider,
      FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>,
      ParsedCompilationUnitFile> parser, FSharpOption<WorkspaceSourceRef> sourceRef,
      WorkspaceSymbolIndexData data, ILogger logger)
    {
      // No argument is checked for null, so a null stored here surfaces only when a caller uses
      // the property.
      this.fileProvider = fileProvider;
      this.parser = parser;
      this.sourceRef = sourceRef;
      indexData = data;
      this.logger = logger;
    }

    public override string ToString()
    {
      // "%+A" walks the record by reflection and lists each field by name with its value.
      return ExtraTopLevelOperators.PrintFormatToString((PrintfFormat<FSharpFunc<WorkspaceSymbolIndexOptions, string>, Unit, string, string>)(new PrintfFormat<FSharpFunc<WorkspaceSymbolIndexOptions, string>, Unit, string, string, WorkspaceSymbolIndexOptions>("%+A"))).Invoke(this);
    }
  }
}
