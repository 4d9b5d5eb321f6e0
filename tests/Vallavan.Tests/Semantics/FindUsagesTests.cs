using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Tests.Semantics;

public class FindUsagesTests
{
    internal static async Task<WorkspaceSymbolIndex> LoadAsync(string root)
    {
        var source = WorkspaceSourceRef.FromFilePath(root).ResultValue;
        IFileProvider provider = await FSharpAsync.StartAsTask(source.CreateFileProviderAsync(Serilog.Core.Logger.None, null, null, null), null, null);
        var discovery = new WorkspaceDiscoveryOptions(
            FSharpOption<WorkspaceSourceRef>.Some(source), provider, null, PackageResolutionDepth.WorkspaceOnly, false,
            FuncConvert.FromFunc<FilePath, FSharpList<PackageCachePathResolution>>(_ => FSharpList<PackageCachePathResolution>.Empty),
            Serilog.Core.Logger.None, null, ModuleFormats.All);
        var parser = FuncConvert.FromFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile>(
            input => CompilationUnitParsers.defaultParser(Serilog.Core.Logger.None, input.Item1, input.Item2, input.Item3));
        var options = new WorkspaceLoadOptions(discovery, null, parser, null, null, null, null, Serilog.Core.Logger.None, null, null);
        return (await FSharpAsync.StartAsTask(WorkspaceLoader.loadAsync(options, new Progress<LoadProgress>(), default), null, null)).Index;
    }

    static async Task<List<Link>> FindAsync(WorkspaceSymbolIndex index, int targetObject, DeclarationReference target)
    {
        var links = new List<Link>();
        foreach (int symbol in index.ObjectSymbols)
        {
            AlObject body = (await FSharpAsync.StartAsTask(Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(index, symbol), null, null)).Item;
            var options = new FindUsages.FindUsageOptions(FSharpValueOption<int>.NewValueSome(targetObject), DeclarationTarget.NewSingle(target), body, symbol, index.ModuleId(symbol), index);
            links.AddRange(FindUsages.findUsages(options));
        }
        return links;
    }

    [Fact]
    public async Task CallsOfAProcedureAreFoundInBothAppsAndALocalVariableAtItsUses()
    {
        string root = Directory.CreateTempSubdirectory("usages-").FullName;
        try
        {
            string app = Directory.CreateDirectory(Path.Combine(root, "Base")).FullName;
            File.WriteAllText(Path.Combine(app, "app.json"),
                """{ "id": "11111111-0000-0000-0000-000000000001", "name": "Base", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Combine(app, "Helper.al"), """
                codeunit 50100 Helper
                {
                    procedure DoWork(Amount: Integer): Integer
                    var
                        Doubled: Integer;
                    begin
                        Doubled := Amount * 2;
                        exit(Doubled);
                    end;

                    procedure Twice(): Integer
                    begin
                        exit(DoWork(2));
                    end;
                }
                """);
            string ext = Directory.CreateDirectory(Path.Combine(root, "Ext")).FullName;
            File.WriteAllText(Path.Combine(ext, "app.json"), """
                { "id": "11111111-0000-0000-0000-000000000002", "name": "Ext", "publisher": "Me", "version": "1.0.0.0",
                  "dependencies": [ { "id": "11111111-0000-0000-0000-000000000001", "name": "Base", "publisher": "Me", "version": "1.0.0.0" } ] }
                """);
            File.WriteAllText(Path.Combine(ext, "Caller.al"), """
                codeunit 50200 Caller
                {
                    var
                        Helper: Codeunit Helper;

                    procedure Run()
                    begin
                        Helper.DoWork(5);
                    end;
                }
                """);

            WorkspaceSymbolIndex index = await LoadAsync(root);
            ObjectSymbolIndexNode helper = index.ObjectSymbols.Select(index.Object).Single(o => o.Name == "Helper");
            var doWork = DeclarationReference.NewProcedureDeclarationReference(helper.GetProcedures("DoWork")[0].Header).Globalize(helper.QualifiedNameReference);

            List<Link> calls = await FindAsync(index, helper.Symbol, doWork);

            // One call in each app: Twice in the codeunit itself, Run in the other app's codeunit.
            Assert.Equal(new[] { "Caller.Run", "Helper.Twice" },
                calls.Select(l => index.Name(index.ContextFreeObjectSymbol(l.ObjectReference)) + "." + ((Link.ProcedureLink)l.Localize).Item1.Name).OrderBy(s => s));

            // The local variable is found where it is assigned and where it is read, not elsewhere.
            AlObject helperBody = (await FSharpAsync.StartAsTask(Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(index, helper.Symbol), null, null)).Item;
            var doubled = Extensions.GetVariableDeclarations(helperBody).Single(v => v.Identifier.Name == "Doubled");
            var local = DeclarationReference.NewVariableDeclarationReference(new TypedIdentifier(doubled.Identifier, doubled.TypeDefinition), VariableScope.Local)
                .Globalize(helper.QualifiedNameReference);
            List<Link> uses = await FindAsync(index, helper.Symbol, local);
            Assert.Equal(2, uses.Count);
            Assert.All(uses, l => Assert.Equal("DoWork", ((Link.ProcedureLink)l.Localize).Item1.Name));
            Assert.Single(uses, l => ((Link.ProcedureLink)l.Localize).Item3 == CodeUsageFlags.AssignmentTarget);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
