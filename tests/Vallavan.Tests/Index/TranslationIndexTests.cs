/*
 * Tests the per-object translation index agents over a temporary workspace that holds one app with
 * one table and one de-DE XLIFF file. Each test writes app.json, the table source and the .xlf
 * under Translations. It then loads the workspace symbol index and takes the one language mapping
 * that a WorkspaceLanguageTranslationIndexAgent offers. The first test builds the table's index
 * through the workspace agent and reads the target text back from its printout. The second sends
 * extra Create and Destroy messages to a built index. The third deletes the file under a directly
 * made object agent to check that a failed build is reported and that a later Create recovers.
 * Each test stops the object agent before it disposes the workspace agent, and removes the folder
 * in its finally block.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Index.Xliff;
using Vallavan.Syntax;
using Vallavan.Syntax.Xliff;
using Vallavan.Workspace;

namespace Vallavan.Tests.Index;

public class TranslationIndexTests
{
    [Fact]
    public async Task TheObjectsTranslationIndexFindsTheTableCaptionsTranslation()
    {
        // A fresh folder with an "xlf-" prefix per run keeps the tests from sharing files; the
        // finally block deletes it with everything in it.
        string root = Directory.CreateTempSubdirectory("xlf-").FullName;
        try
        {
            const string appId = "11111111-2222-3333-4444-555555555555";
            // The app sits in a folder of the workspace, so its translation file is read through the module's provider.
            string app = Directory.CreateDirectory(Path.Combine(root, "Hello")).FullName;
            // The $$ raw string makes {{appId}} an interpolation while the single braces stay
            // literal JSON.
            File.WriteAllText(Path.Combine(app, "app.json"),
                $$"""{ "id": "{{appId}}", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
            // The unit id below hashes this table name and its Caption property, so renaming
            // either here must change unitId as well.
            File.WriteAllText(Path.Combine(app, "Note.al"), "table 50100 \"Customer Note\" { Caption = 'Customer Note'; fields { field(1; Code; Code[20]) { } } }");
            // The unit's id names the table and its Caption property by their name hashes, as the compiler writes them.
            string unitId = $"Table {TranslationNodeHash.ofSpan("Customer Note")} - Property {TranslationNodeHash.ofSpan("Caption")}";
            Directory.CreateDirectory(Path.Combine(app, "Translations"));
            // The target-language de-DE here is the name the mapping's Target is checked against;
            // the $ raw string puts unitId into the trans-unit's id.
            File.WriteAllText(Path.Combine(app, "Translations", "Hello.de-DE.xlf"), $"""
                <?xml version="1.0" encoding="utf-8"?>
                <xliff version="1.2" xmlns="urn:oasis:names:tc:xliff:document:1.2">
                  <file datatype="xml" source-language="en-US" target-language="de-DE" original="Hello">
                    <body><group id="body">
                      <trans-unit id="{unitId}" translate="yes"><source>Customer Note</source><target>Kundennotiz</target></trans-unit>
                    </group></body>
                  </file>
                </xliff>
                """);

            WorkspaceSymbolIndex index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(root);

            // The workspace's agent offers the language pair of its one translation file and builds the table's index.
            var workspaceAgent = new WorkspaceLanguageTranslationIndexAgent(index, Serilog.Core.Logger.None);
            // Assert.Single fails on zero or several mappings; one .xlf file gives one language
            // pair.
            var mapping = Assert.Single(workspaceAgent.LanguageMappings);
            Assert.Equal("de-DE", mapping.Target.Name);
            // The table is the only object symbol, and its int id keys the CreateAsync, TryFind
            // and readiness calls that follow.
            int table = Assert.Single(index.ObjectSymbols);
            // StartAsTask with null task options and a null cancellation token turns the F# async
            // into an awaitable Task; the false flag is passed alike here, to TryFind and to
            // HasObjectTranslationsReady.
            await FSharpAsync.StartAsTask(workspaceAgent.CreateAsync(table, mapping, false), null, null);
            var agent = Assert.Single(workspaceAgent.TryFind(table, mapping, false));

            Assert.True(workspaceAgent.HasObjectTranslationsReady(table, mapping, false));
            var text = new PrettyTextBuilder(null);
            // The printout is checked for both the target text and the unit id, which shows the
            // trans-unit was read and kept under its id.
            agent.Print(text, true);
            Assert.Contains("Kundennotiz", text.ToString());
            Assert.Contains(unitId, text.ToString());
            // The object agent is stopped before the workspace agent that made it is disposed.
            await agent.StopAsync();
            await workspaceAgent.DisposeAsync();
        }
        finally
        {
            // Runs even when an assertion fails, so no temporary folder is left behind.
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task AReadyObjectTranslationIndexAnswersAnotherCreateAndEveryDestroy()
    {
        string root = Directory.CreateTempSubdirectory("xlf-").FullName;
        try
        {
            string app = Directory.CreateDirectory(Path.Combine(root, "Hello")).FullName;
            File.WriteAllText(Path.Combine(app, "app.json"),
                """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Combine(app, "Note.al"), "table 50100 \"Customer Note\" { Caption = 'Customer Note'; fields { field(1; Code; Code[20]) { } } }");
            Directory.CreateDirectory(Path.Combine(app, "Translations"));
            // The group holds no trans-units, because this test checks only how messages are
            // answered, not the content of the index.
            File.WriteAllText(Path.Combine(app, "Translations", "Hello.de-DE.xlf"), """
                <?xml version="1.0" encoding="utf-8"?>
                <xliff version="1.2" xmlns="urn:oasis:names:tc:xliff:document:1.2">
                  <file datatype="xml" source-language="en-US" target-language="de-DE" original="Hello"><body><group id="body"></group></body></file>
                </xliff>
                """);

            WorkspaceSymbolIndex index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(root);
            var workspaceAgent = new WorkspaceLanguageTranslationIndexAgent(index, Serilog.Core.Logger.None);
            var mapping = Assert.Single(workspaceAgent.LanguageMappings);
            int table = Assert.Single(index.ObjectSymbols);
            await FSharpAsync.StartAsTask(workspaceAgent.CreateAsync(table, mapping, false), null, null);
            var agent = Assert.Single(workspaceAgent.TryFind(table, mapping, false));

            // A Create sent to an index that is already built is answered, not left to time out.
            await FSharpAsync.StartAsTask(agent.CreateAsync(FSharpOption<TimeSpan>.Some(TimeSpan.FromSeconds(10))), null, null);
            // The second Destroy finds nothing left to remove, and is answered all the same.
            await FSharpAsync.StartAsTask(agent.DestroyAsync(), null, null);
            // The second Destroy is raced against a ten-second delay, so an unanswered reply fails
            // Assert.Same instead of hanging the test.
            var second = FSharpAsync.StartAsTask(agent.DestroyAsync(), null, null);
            Assert.Same(second, await Task.WhenAny(second, Task.Delay(TimeSpan.FromSeconds(10))));
            // After Destroy the agent reports that it is no longer ready.
            Assert.False(agent.IsReady);
            await agent.StopAsync();
            await workspaceAgent.DisposeAsync();
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task AFailedLoadAnswersTheCreateWithItsError()
    {
        string root = Directory.CreateTempSubdirectory("xlf-").FullName;
        try
        {
            string app = Directory.CreateDirectory(Path.Combine(root, "Hello")).FullName;
            File.WriteAllText(Path.Combine(app, "app.json"),
                """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Combine(app, "Note.al"), "table 50100 \"Customer Note\" { Caption = 'Customer Note'; fields { field(1; Code; Code[20]) { } } }");
            string xlf = Path.Combine(Directory.CreateDirectory(Path.Combine(app, "Translations")).FullName, "Hello.de-DE.xlf");
            string unitId = $"Table {TranslationNodeHash.ofSpan("Customer Note")} - Property {TranslationNodeHash.ofSpan("Caption")}";
            string text = $"""
                <?xml version="1.0" encoding="utf-8"?>
                <xliff version="1.2" xmlns="urn:oasis:names:tc:xliff:document:1.2">
                  <file datatype="xml" source-language="en-US" target-language="de-DE" original="Hello"><body><group id="body">
                    <trans-unit id="{unitId}" translate="yes"><source>Customer Note</source><target>Kundennotiz</target></trans-unit>
                  </group></body></file>
                </xliff>
                """;
            File.WriteAllText(xlf, text);

            WorkspaceSymbolIndex index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(root);
            var workspaceAgent = new WorkspaceLanguageTranslationIndexAgent(index, Serilog.Core.Logger.None);
            var mapping = Assert.Single(workspaceAgent.LanguageMappings);
            // The key's TargetObject feeds an agent built outside the workspace agent, so this
            // test controls when its build starts.
            var key = Assert.Single(workspaceAgent.CreateObjectKeys(Assert.Single(index.ObjectSymbols), mapping, false));
            var agent = new ObjectLanguageTranslationIndexAgent(new ObjectLanguageTranslationIndexAgentOptions(mapping, key.TargetObject, index, Serilog.Core.Logger.None));
            // The file matched when the agent was made is gone when its index is built.
            File.Delete(xlf);

            // A null option is F# None, so no timeout is set and the race below is what bounds the
            // wait.
            var create = FSharpAsync.StartAsTask(agent.CreateAsync(null), null, null);
            Assert.Same(create, await Task.WhenAny(create, Task.Delay(TimeSpan.FromSeconds(10))));
            // The load error comes back as the task's fault rather than as a missing reply.
            Assert.True(create.IsFaulted);
            // The status has left Indexing: once the file is back, a new Create builds the index.
            File.WriteAllText(xlf, text);
            // The same agent accepts a new Create once the file exists again.
            await FSharpAsync.StartAsTask(agent.CreateAsync(FSharpOption<TimeSpan>.Some(TimeSpan.FromSeconds(10))), null, null);
            Assert.True(agent.IsReady);
            await agent.StopAsync();
            await workspaceAgent.DisposeAsync();
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
