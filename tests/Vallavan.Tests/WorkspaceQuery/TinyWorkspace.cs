using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Tests.WorkspaceQuery;

/// <summary>A one-app workspace written to a temp folder and loaded through the workspace loader.</summary>
public sealed class TinyWorkspace : IDisposable
{
    public string Root { get; } = Directory.CreateTempSubdirectory("tiny-ws-").FullName;
    public WorkspaceSymbolIndex Index { get; private set; }
    public WorkspaceSourceRef Source { get; private set; }

    public void Dispose() => Directory.Delete(Root, true);

    /// <param name="extraAl">More AL source, written as Extra.al beside Hello.al.</param>
    public static async Task<TinyWorkspace> LoadAsync(string extraAl = null)
    {
        var ws = new TinyWorkspace();
        if (extraAl != null) File.WriteAllText(Path.Combine(ws.Root, "Extra.al"), extraAl);
        File.WriteAllText(Path.Combine(ws.Root, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Combine(ws.Root, "Hello.al"), """
            table 50100 Greeting
            {
                fields
                {
                    field(1; Code; Code[20]) { }
                }
            }

            codeunit 50100 Greeter
            {
                procedure Greet(Name: Text): Text
                begin
                    exit('Hello ' + Name);
                end;

                procedure Run()
                begin
                    Greet('World');
                end;
            }
            """);
        ws.Source = WorkspaceSourceRef.FromFilePath(ws.Root).ResultValue;
        IFileProvider provider = await FSharpAsync.StartAsTask(ws.Source.CreateFileProviderAsync(Serilog.Core.Logger.None, null, null, null), null, null);
        var discovery = new WorkspaceDiscoveryOptions(
            FSharpOption<WorkspaceSourceRef>.Some(ws.Source), provider, null, PackageResolutionDepth.WorkspaceOnly, false,
            FuncConvert.FromFunc<FilePath, FSharpList<PackageCachePathResolution>>(_ => FSharpList<PackageCachePathResolution>.Empty),
            Serilog.Core.Logger.None, null, ModuleFormats.All);
        var parser = FuncConvert.FromFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile>(
            input => CompilationUnitParsers.defaultParser(Serilog.Core.Logger.None, input.Item1, input.Item2, input.Item3));
        var options = new WorkspaceLoadOptions(discovery, null, parser, null, null, null, null, Serilog.Core.Logger.None, null, null);
        WorkspaceLoadResult result = await FSharpAsync.StartAsTask(WorkspaceLoader.loadAsync(options, new Progress<LoadProgress>(), default), null, null);
        ws.Index = result.Index;
        return ws;
    }
}
