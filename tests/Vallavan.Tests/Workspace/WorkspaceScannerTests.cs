/*
 * Builds a throwaway workspace on disk with an app.json manifest, one AL codeunit and one XLIFF
 * translation file, runs workspace discovery over it, and checks two consumers of that discovery.
 * The first test feeds the discovery to the module scanner together with a parser and a channel,
 * then checks both the returned scan and the per-file objects written to the channel. The second
 * test reads trans-units straight from the file provider. Each test deletes its temporary
 * directory in a finally block, so a failed assertion still removes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Syntax.Xliff;
using Vallavan.Workspace;

namespace Vallavan.Tests.Workspace;

public class WorkspaceScannerTests
{
    /// <summary>
    /// Written into app.json as the manifest id; the scan test parses it back with new Guid and
    /// compares it with the module id that discovery assigned.
    /// </summary>
    const string AppId = "11111111-2222-3333-4444-555555555555";

    /// <summary>
    /// Holds a single trans-unit with a de-DE target. The scan test checks the file's target
    /// language, and the translation scanner test checks the unit id and the target text.
    /// </summary>
    const string Xliff = """
        <?xml version="1.0" encoding="utf-8"?>
        <xliff version="1.2" xmlns="urn:oasis:names:tc:xliff:document:1.2">
          <file datatype="xml" source-language="en-US" target-language="de-DE" original="Hello">
            <body>
              <group id="body">
                <trans-unit id="Codeunit 1234567890 - NamedType 987654321" translate="yes" xml:space="preserve">
                  <source>Hello world</source>
                  <target>Hallo Welt</target>
                </trans-unit>
              </group>
            </body>
          </file>
        </xliff>
        """;

    /// <summary>
    /// Creates a fresh directory on each call, so the tests share no files, and the caller must
    /// delete the returned root. Discovery runs at WorkspaceOnly depth with a package-cache
    /// resolver that returns an empty list, so only the local module is involved.
    /// </summary>
    static async Task<(string root, IFileProvider provider, DiscoveryResult discovery)> DiscoverAsync()
    {
        string root = Directory.CreateTempSubdirectory("scan-").FullName;
        File.WriteAllText(Path.Combine(root, "app.json"),
            $$"""{ "id": "{{AppId}}", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Combine(root, "Hello.al"), "codeunit 50100 Hello { }");
        Directory.CreateDirectory(Path.Combine(root, "Translations"));
        File.WriteAllText(Path.Combine(root, "Translations", "Hello.de-DE.xlf"), Xliff);

        // ResultValue throws if the path could not be turned into a source, so a bad root fails
        // here before discovery.
        var source = WorkspaceSourceRef.FromFilePath(root).ResultValue;
        IFileProvider provider = await FSharpAsync.StartAsTask(source.CreateFileProviderAsync(Serilog.Core.Logger.None, null, null, null), null, null);
        var options = new WorkspaceDiscoveryOptions(
            FSharpOption<WorkspaceSourceRef>.Some(source), provider, null, PackageResolutionDepth.WorkspaceOnly, false,
            FuncConvert.FromFunc<FilePath, FSharpList<PackageCachePathResolution>>(_ => FSharpList<PackageCachePathResolution>.Empty),
            Serilog.Core.Logger.None, null, ModuleFormats.All);
        var discovery = await FSharpAsync.StartAsTask(WorkspaceDiscoverer.discoverAsync(options, null, new Progress<LoadProgress>()), null, null);
        return (root, provider, discovery);
    }

    [Fact]
    public async Task ScanParsesTheModulesAlFileAndLoadsItsTranslationMetadata()
    {
        var (root, provider, discovery) = await DiscoverAsync();
        try
        {
            var parser = FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile>
                .FromConverter(t => CompilationUnitParsers.defaultParser(Serilog.Core.Logger.None, t.Item1, t.Item2, t.Item3));
            // Unbounded so the scanner's writes never wait on a reader; the channel is only
            // drained after the scan has finished.
            var channel = Channel.CreateUnbounded<Tuple<WorkspaceFile, FSharpList<AlObject>>>();
            var composite = new CompositeFileProvider(FileNameFilter.Accept, provider.Address);

            ScanResult scan = await FSharpAsync.StartAsTask(
                WorkspaceModuleScanner.scanAllModulesAsync(discovery, null, parser, composite, channel.Writer, new Progress<LoadProgress>(), Serilog.Core.Logger.None), null, null);
            // Completing the writer lets ReadAllAsync below end once the buffered items are read,
            // instead of waiting for more.
            channel.Writer.Complete();

            var module = Assert.Single(scan.ModuleScans);
            Assert.Equal(new Guid(AppId), module.ModuleId);
            // Exactly one of the module's files may be a compilation unit file (Hello.al);
            // app.json and the .xlf must not satisfy the predicate.
            Assert.Single(module.Files, f => f.IsCompilationUnitFile);
            var written = await channel.Reader.ReadAllAsync().ToListAsync();
            var objects = Assert.Single(written, w => w.Item1.IsCompilationUnitFile).Item2;
            Assert.Equal("Hello", Assert.Single(objects).Name);

            var translation = Assert.Single(module.TranslationMetadata);
            Assert.Equal("Hello.de-DE.xlf", translation.File.LastName.ToString());
            // DocumentMetadata is a result, so ResultValue throws if the XLIFF failed to parse.
            var file = Assert.Single(translation.DocumentMetadata.ResultValue.Files);
            Assert.Equal("de-DE", file.TargetLanguage.Value.Name);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task TranslationScannerReadsTheTransUnitsOfTheWorkspacesXliffFile()
    {
        var (root, provider, _) = await DiscoverAsync();
        try
        {
            // The path is relative to the provider's root and is given as segments, not as one
            // joined string.
            var xlf = FilePath.New(new[] { "Translations", "Hello.de-DE.xlf" });
            var options = new TranslationSearchOptions(AcceptedOriginals.All, AcceptedOriginals.All, AcceptedLanguages.All, AcceptedLanguages.All);
            var units = await WorkspaceTranslationScanner.loadTranslationUnitsAsync(provider, xlf, options).ToListAsync();

            var unit = Assert.Single(units).TranslationUnit;
            Assert.Equal("Codeunit 1234567890 - NamedType 987654321", unit.Id);
            Assert.Equal("Hallo Welt", unit.Target.Value.Text);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
