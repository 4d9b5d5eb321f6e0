using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

/// <summary>
/// The parser agent of a workspace opened for a script: it has no queue of its own, so every
/// request is parsed at once on the caller's thread with the wrapped parser, and its queues are
/// always empty.
/// </summary>
internal sealed partial class PipelineParserStub
{
    internal PipelineParserStub(FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser)
    {
        this.parser = parser;
    }

    public FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> Parser => parser;

    public QueueInfo Throughput => new QueueInfo(0, 0);

    public int BufferCount => 0;

    public QueueInfo LoadQueue => new QueueInfo(0, 0);

    public QueueInfo ParseQueue => new QueueInfo(0, 0);

    public int UpdateCount => 0;

    /// <summary>Reads the file, parses it with the request's preprocessor symbols and no compiler directives, and hands the result to the request's handler.</summary>
    public void Parse(CompilationUnitParseRequest request)
    {
        SourceFileInfo source = Typex_IFileProvider.CreateSourceFileInfo(request.FileProvider, request.FilePath, request.ModuleId, null);
        ParsedCompilationUnitFile parsed = parser.Invoke(Tuple.Create(source, request.PreprocessorSymbols, FSharpList<CompilerDirective>.Empty));
        request.Handler.Invoke(parsed);
    }

    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
}
