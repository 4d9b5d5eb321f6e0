/*
 * Runs the diff and verify commands end to end on small dump directories. WriteDump writes one
 * canonical stream and a manifest that records the stream's record count and global hash. Run
 * parses the arguments through a root command that holds both commands, and it always appends
 * --output so the report can be read back from a file. The tests expect exit code 0 for equal or
 * verified dumps and -1 for a difference or a failed check. All dumps and the single report file
 * sit under one temporary folder, which Dispose deletes recursively.
 */
using System.CommandLine;
using Vallavan.Services.Dump.Canonical;
using StreamWriter = Vallavan.Services.Dump.Canonical.StreamWriter;

namespace Vallavan.Tests.Dump;

/// <summary>
/// `diff` and `verify` as the program registers them, run on small dump directories written with the
/// dump's own stream writer and manifest.
/// </summary>
public sealed class DumpDiffVerifyTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder and no dumps are
    /// shared between tests.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("dump-cmd-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    string WriteDump(string name, params (string Key, string Name, int Id)[] objects)
    {
        var root = Path.Join(folder, name);
        // Each record's key array holds the same objectKey value that is named as the key field in
        // the writeAll call below.
        var rows = objects.Select(o => Tuple.Create(new { objectKey = o.Key, name = o.Name, id = o.Id }, new[] { o.Key }));
        // writeAll returns the stream's global hash, and the manifest entry must carry that hash
        // for verify to pass. Because the stream is declared with Set ordering, the "again" dump
        // below, with the same records in another order, compares equal.
        var hash = StreamWriter.writeAll(Path.Join(root, "symbolIndex", "objects.ndjson"), "symbolIndex/objects", 1,
            ["objectKey"], RecordContracts.OrderingSemantics.Set, rows);
        // The manifest keys a stream by its section and stream name without the .ndjson extension.
        // The count given here is simply the number of records passed in.
        var streams = new Dictionary<string, (int Count, string GlobalHash)> { ["symbolIndex/objects"] = (objects.Length, hash) };
        // The manifest is written last, after the stream exists, because it records the hash that
        // writeAll returned.
        Manifest.write(root, [Manifest.buildSection("symbolIndex", streams)]);
        return root;
    }

    async Task<(int Exit, string Report)> Run(params string[] args)
    {
        var report = Path.Join(folder, "report.txt");
        var root = new RootCommand { Vallavan.PrismCmd.Diff.command, Vallavan.PrismCmd.Verify.command };
        // Every run writes to the same report.txt, so the report is read straight after
        // invocation, before the next run overwrites it.
        int exit = await root.Parse([.. args, "--output", report]).InvokeAsync();
        return (exit, File.ReadAllText(report));
    }

    [Fact]
    public async Task Diff_reports_the_added_and_the_changed_record_field_by_field()
    {
        var before = WriteDump("before", ("a1", "Sales", 1), ("b2", "Purchase", 2));
        var after = WriteDump("after", ("a1", "Sales Post", 1), ("b2", "Purchase", 2), ("c3", "Item", 3));

        var run = await Run("diff", before, after, "--verify", "both");

        // Compared with before, a1's name changed, c3 was added and b2 is unchanged, which gives
        // the "+1 -0 ~1" summary and the "2 -> 3" record count.
        Assert.Equal(-1, run.Exit);
        Assert.Contains("RESULT: differs", run.Report);
        Assert.Contains("~ symbolIndex/objects (records 2 -> 3)", run.Report);
        Assert.Contains("## symbolIndex/objects.ndjson\n  records: +1 -0 ~1\n    ~ [a1]\n    + [c3]\n", run.Report);
        Assert.Contains("~ name : \"Sales\" -> \"Sales Post\"", run.Report);

        // These are the same two records in reverse order, so the diff reports equal and exits
        // with 0.
        var same = await Run("diff", before, WriteDump("again", ("b2", "Purchase", 2), ("a1", "Sales", 1)));
        Assert.Equal(0, same.Exit);
        Assert.Contains("RESULT: equal", same.Report);

        // A change only in ignored fields still shows, but no longer fails the exit code.
        var renamed = WriteDump("renamed", ("a1", "Sales Post", 1), ("b2", "Purchase", 2));
        Assert.Equal(-1, (await Run("diff", before, renamed)).Exit);
        // The pattern has the form stream:field-glob, so "na*" matches the name field of
        // symbolIndex/objects.
        var ignored = await Run("diff", before, renamed, "--ignore-field", "symbolIndex/objects:na*");
        Assert.Equal(0, ignored.Exit);
        Assert.Contains("RESULT: differs", ignored.Report);
    }

    /// A full dump just written verifies clean (numeric keys in their numbers' order), and a dump of
    /// the same workspace in another folder compares equal (files keyed relative to the workspace).
    [Fact]
    public async Task A_fresh_dump_verifies_and_equals_the_dump_of_a_copy_in_another_folder()
    {
        string[] dumps = new string[2];
        // Two identical workspaces are dumped from different folders, copy0/App and copy1/App, so
        // any absolute path that leaked into a dump would make the later diff fail.
        for (int i = 0; i < 2; i++)
        {
            var app = Directory.CreateDirectory(Path.Join(folder, "copy" + i, "App")).FullName;
            File.WriteAllText(Path.Join(app, "app.json"), """{ "id": "11111111-1111-1111-1111-111111111111", "name": "App", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Join(app, "Greeter.al"), "codeunit 50100 Greeter\n{\n    procedure A() begin end;\n    procedure B() begin end;\n    procedure LongerName(X: Integer): Text begin end;\n    procedure C() begin end;\n}\n");
            dumps[i] = Path.Join(folder, "dump" + i);
            // The dump command is run through its own root command, apart from Run, because it
            // writes no report file.
            Assert.Equal(0, await new RootCommand { Vallavan.PrismCmd.Dump.command }.Parse(["dump", app, dumps[i]]).InvokeAsync());
        }

        var verify = await Run("verify", dumps[0]);
        // The report is passed as the assertion message, so a failure shows which check failed.
        Assert.True(verify.Exit == 0, verify.Report);
        var diff = await Run("diff", dumps[0], dumps[1]);
        Assert.True(diff.Exit == 0, diff.Report);
    }

    [Fact]
    public async Task Verify_fails_on_a_stream_changed_after_the_manifest_was_written()
    {
        var root = WriteDump("dump", ("a1", "Sales", 1));
        Assert.Equal(0, (await Run("verify", root)).Exit);

        var stream = Path.Join(root, "symbolIndex", "objects.ndjson");
        // The stream is changed after the manifest was written, so the stream's hash no longer
        // matches the hash the manifest recorded.
        File.WriteAllText(stream, File.ReadAllText(stream).Replace("Sales", "Sabotaged"));
        var run = await Run("verify", root);

        Assert.Equal(-1, run.Exit);
        Assert.Contains("FAIL  symbolIndex/objects: sha256 mismatch", run.Report);
        // One dump with a single stream yields four checks, and only the hash check fails.
        Assert.Contains("RESULT: FAILED (1 of 4 checks failed)", run.Report);
    }
}
