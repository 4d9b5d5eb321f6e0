/*
 * Runs two IFileProvider implementations through the same calls. One is an in-memory tree built by
 * hand, holding app.json at the root and a.al under src; the other is a physical provider rooted
 * in a fresh temp folder. Each test lists at a chosen depth, reads a file back and checks how
 * existence, kind and access rules are answered.
 */
using System.Text;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Tests.FileSystem;

public class FileProviderTests
{
    /// <summary>
    /// Disposing the StreamReader also closes the stream it wraps, so every stream opened for
    /// reading is closed here.
    /// </summary>
    static string Text(Stream s) { using var r = new StreamReader(s); return r.ReadToEnd(); }

    [Fact]
    public void Memory_provider_lists_down_to_the_depth_and_reads_files()
    {
        var now = DateTimeOffset.Now;
        var root = new MemoryDirectory("", now, PathComparison.CaseSensitive);
        var sub = new MemoryDirectory("src", now, PathComparison.CaseSensitive);
        sub.Add(new MemoryFile("a.al", Encoding.UTF8.GetBytes("codeunit"), now), false);
        root.Add(new MemoryFile("app.json", Encoding.UTF8.GetBytes("{}"), now), false);
        root.Add(sub, false);
        IFileProvider provider = new MemoryFileProvider(root, PathComparison.CaseSensitive);

        // DownTo(0) lists only the root's own children, so src/a.al is left out.
        var top = provider.List(FilePath.Empty, PathRecursionDepth.NewDownTo(0u)).Select(n => n.ToString()).ToArray();
        Assert.Equal(new[] { "File app.json", "Directory src" }, top);
        // Bottom descends every level, and a nested name comes back with the platform's separator,
        // hence Path.Join in the expected value.
        var all = provider.List(FilePath.Empty, PathRecursionDepth.Bottom).Select(n => n.Name).ToArray();
        Assert.Equal(new[] { "app.json", "src", Path.Join("src", "a.al") }, all);

        Assert.Equal("codeunit", Text(provider.OpenRead(FileName.NewFile(FilePath.New("src/a.al")))));
        Assert.True(provider.Exists(FileName.NewDirectory(FilePath.New("src"))));
        // "src" exists but is a directory, so asking for it as a file gives null: the kind in the
        // FileName has to match.
        Assert.Null(provider.TryGet(FileName.NewFile(FilePath.New("src"))));
        Assert.NotNull(provider.TryAlias(FileName.NewDirectory(FilePath.New("src"))));
        Assert.Null(provider.TryAlias(FileName.NewDirectory(FilePath.New("missing"))));
        // This memory provider refuses Create with NotSupportedException.
        Assert.Throws<NotSupportedException>(() => provider.Create(FileName.NewFile(FilePath.New("b.al"))));
    }

    [Fact]
    public void Physical_provider_writes_reads_and_lists_under_its_root()
    {
        var dir = Directory.CreateTempSubdirectory("vallavan-test-");
        try
        {
            var root = FilePath.New(dir.FullName);
            var options = PhysicalFileProviderOptions.Create(root, Serilog.Core.Logger.None, AccessControl.All, null, null, null, null, null);
            IFileProvider provider = PhysicalFileProvider.New(options);
            var file = FileName.NewFile(FilePath.New("src/a.al"));
            // Writing src/a.al succeeds though src was never created. Disposing the writer flushes
            // the text before it is read back.
            using (var w = new StreamWriter(provider.OpenWrite(file))) w.Write("table");

            Assert.Equal("table", Text(provider.OpenRead(file)));
            var names = provider.List(FilePath.Empty, PathRecursionDepth.Bottom).Select(n => n.ToString()).ToArray();
            Assert.Equal(new[] { "Directory src", "File " + Path.Join("src", "a.al") }, names);
            // The same root with only Read access refuses OpenWrite with AccessControlException.
            Assert.Throws<AccessControlException>(() =>
                PhysicalFileProvider.New(PhysicalFileProviderOptions.Create(root, Serilog.Core.Logger.None, ListModule.OfArray(new[] { AccessControl.Read }), null, null, null, null, null))
                    .OpenWrite(FileName.NewFile(FilePath.New("b.al"))));
        }
        finally
        {
            dir.Delete(true);
        }
    }
}
