/*
 * Builds a two-app AL workspace on disk, loads it the way the program does, and checks that
 * find-usages locates a procedure's calls across apps and a local variable's uses. LoadAsync
 * produces the symbol index. FindAsync loads every object's body from that index and runs the
 * usage search over each one, gathering results from all apps into one list. Each declaration
 * reference must be globalized with its owning object's qualified name before the search. The
 * temporary folder is deleted whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.PrismCmd;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Tests.Semantics;

public class FindUsagesTests
{
    /// <summary>
    /// The workspace in <paramref name="root"/> loaded as the program loads it (report, the MCP server):
    /// through Report.loadSymbolsAsync, with the package cache in the workspace's own ".cache" folder.
    /// </summary>
    internal static async Task<WorkspaceSymbolIndex> LoadAsync(string root)
    {
        var loaded = await FSharpAsync.StartAsTask(Report.loadSymbolsAsync(WorkspaceSourceRef.FromFilePath(root).ResultValue,
            Serilog.Core.Logger.None, false, FSharpOption<FilePath>.Some(FilePath.Of(Path.Join(root, ".cache")))), null, null);
        // The loaded package cache's agent is stopped before returning, because callers keep only
        // the symbol index and not the cache.
        await FSharpAsync.StartAsTask(loaded.PackageCache.Agent.StopAsync(), null, null);
        return loaded.SymbolIndex;
    }

    /// <summary>
    /// Searches every object in the index, not only the target's, because calls can come from any
    /// app. Each object's body is loaded and wrapped with its symbol, module id and the index, then
    /// searched for uses of the single target declared in targetObject.
    /// </summary>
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
        // The workspace lives in a fresh temporary folder that is removed in finally, so each run
        // starts from an empty folder.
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
            // Ext lists Base as a dependency, which lets the Helper variable in Caller resolve to
            // the codeunit declared in Base.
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
            // The procedure header is turned into a declaration reference and globalized with
            // Helper's qualified name, so the search looks for DoWork of this codeunit rather than
            // any procedure with that name.
            var doWork = DeclarationReference.NewProcedureDeclarationReference(helper.GetProcedures("DoWork")[0].Header).Globalize(helper.QualifiedNameReference);

            List<Link> calls = await FindAsync(index, helper.Symbol, doWork);

            // One call in each app: Twice in the codeunit itself, Run in the other app's codeunit.
            Assert.Equal(new[] { "Caller.Run", "Helper.Twice" },
                calls.Select(l => index.Name(index.ContextFreeObjectSymbol(l.ObjectReference)) + "." + ((Link.ProcedureLink)l.Localize).Item1.Name).OrderBy(s => s));

            // The local variable is found where it is assigned and where it is read, not elsewhere.
            AlObject helperBody = (await FSharpAsync.StartAsTask(Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(index, helper.Symbol), null, null)).Item;
            var doubled = Extensions.GetVariableDeclarations(helperBody).Single(v => v.Identifier.Name == "Doubled");
            // The reference is built from the identifier and type definition found in the parsed
            // body. It uses VariableScope.Local because Doubled is declared in a procedure's var
            // section.
            var local = DeclarationReference.NewVariableDeclarationReference(new TypedIdentifier(doubled.Identifier, doubled.TypeDefinition), VariableScope.Local)
                .Globalize(helper.QualifiedNameReference);
            List<Link> uses = await FindAsync(index, helper.Symbol, local);
            Assert.Equal(2, uses.Count);
            Assert.All(uses, l => Assert.Equal("DoWork", ((Link.ProcedureLink)l.Localize).Item1.Name));
            // Exactly one of the two uses carries the AssignmentTarget flag, so the read inside
            // exit must carry a different flag.
            Assert.Single(uses, l => ((Link.ProcedureLink)l.Localize).Item3 == CodeUsageFlags.AssignmentTarget);
        }
        finally
        {
            // The recursive delete removes both app folders and everything else written under
            // root.
            Directory.Delete(root, true);
        }
    }
}
