/*
 * Builds a throwaway one-app AL workspace. The constructor creates a unique temp folder, LoadAsync
 * writes app.json, Hello.al and an optional Extra.al into it, then indexes the folder, and Dispose
 * deletes it with everything inside. Callers read Index and must dispose the instance.
 */
using Vallavan.Index.Symbol;

namespace Vallavan.Tests.WorkspaceQuery;

/// <summary>A one-app workspace written to a temp folder and loaded as the program loads it.</summary>
public sealed class TinyWorkspace : IDisposable
{
    public string Root { get; } = Directory.CreateTempSubdirectory("tiny-ws-").FullName;
    /// <summary>
    /// Private setter because the index can only be filled after the async load, once the files
    /// exist.
    /// </summary>
    public WorkspaceSymbolIndex Index { get; private set; }

    public void Dispose() => Directory.Delete(Root, true);

    /// <param name="extraAl">More AL source, written as Extra.al beside Hello.al.</param>
    public static async Task<TinyWorkspace> LoadAsync(string extraAl = null)
    {
        var ws = new TinyWorkspace();
        // Skipped when null, so the default workspace holds only app.json and Hello.al.
        if (extraAl != null) File.WriteAllText(Path.Combine(ws.Root, "Extra.al"), extraAl);
        File.WriteAllText(Path.Combine(ws.Root, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        // Greeting and Greeter share number 50100 as different object kinds; Run calls Greet
        // exactly once, which the usage tests rely on.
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
        // Indexing reuses the loader in FindUsagesTests and runs only after every file is written.
        ws.Index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(ws.Root);
        return ws;
    }
}
