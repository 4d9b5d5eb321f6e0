/*
 * Helpers for opening files and resources, building temp, desktop and collision-free file paths,
 * copying files to the desktop, and running the systeminfo command. The async helpers wrap a local
 * Task method in an F# Async that is bound to the ambient cancellation token, so the work starts
 * only when the Async is run and the token reaches the file comparison and the command stream. The
 * copy-and-reveal helpers layer on the plain copy helpers, and the temporary-text helpers layer on
 * getTempTextFileName and openTextFileProcess.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using CliWrap;
using CliWrap.EventStream;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
namespace Vallavan.Basis;
public static partial class Shell
{
    /// <summary>
    /// An expression-bodied property, so the tracer is read from AgentRuntime.ShellTrace on every
    /// access rather than captured once.
    /// </summary>
    internal static ATrace trace => AgentRuntime.ShellTrace.Tracer;
    public static void openResource(string address)
    {
        // Only the Process handle is disposed here; disposing a Process object does not end the
        // process it started.
        var p = openResourceProcess(address); p.Dispose();
    }
    public static void openTextFile(string fileName, bool deleteOnExit)
    {
        var p = openTextFileProcess(fileName, deleteOnExit); p.Dispose();
    }
    public static string getTempTextFileName()
    {
        var tempFolder = Path.GetTempPath();
        var randomFileName = Ulid.NewUlid() + ".txt";
        // Plain concatenation works because Path.GetTempPath returns a path that ends with a
        // directory separator.
        return tempFolder + randomFileName;
    }
    public static string getDesktopPathTo(string fileName)
    {
        var desktopPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
        return desktopPath;
    }
    public static string getTempDesktopPathWithExtension(string ext)
    {
        var desktopFileName = Ulid.NewUlid() + ext;
        var desktopPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), desktopFileName);
        return desktopPath;
    }
    public static string generateUniqueFileName(string fileName)
    {
        var fullPath = fileName;
        var count = 0;
        // The loop stops at the first name that is neither a file nor a folder, so an existing
        // directory also forces a new suffix.
        while (File.Exists(fullPath) || Directory.Exists(fullPath))
        {
            count += 1;
            // Every attempt is rebuilt from the original name, so suffixes do not stack: if
            // "a.txt" exists the candidates are "a_1.txt", then "a_2.txt", never "a_1_2.txt".
            var fileDirectory = Path.GetDirectoryName(fileName);
            var fileNameOnly = Path.GetFileName(fileName);
            var fileNameWithoutEx = Path.GetFileNameWithoutExtension(fileNameOnly);
            var ext = Path.GetExtension(fileNameOnly);
            var newFileName = string.IsNullOrEmpty(ext)
                ? fileNameWithoutEx + @"_" + count.ToString(CultureInfo.InvariantCulture)
                : fileNameWithoutEx + @"_" + count.ToString(CultureInfo.InvariantCulture) + ext;
            fullPath = Path.Combine(fileDirectory, newFileName);
        }
        return fullPath;
    }
    public static FSharpAsync<System.Diagnostics.Process> openTemporaryTextFileProcessAsync(string text)
    {
        async Task<System.Diagnostics.Process> run()
        {
            using var span = trace.Info("OpenTemporaryTextFileProcessAsync");
            if (text != null)
            {
                // Short text is tagged in full; longer text is tagged under a separate key and cut
                // to at most 10001 characters.
                if (text.Length < 10000)
                {
                    Typex_OTel.SetTagSafe(span, "text", text);
                }
                else
                {
                    Typex_OTel.SetTagSafe(span, "text.cropped", text.Substring(0, Math.Min(text.Length, 10001)));
                }
            }
            var tempFileName = getTempTextFileName();
            await File.WriteAllTextAsync(tempFileName, text);
            // The temp file is opened with deleteOnExit set, and the returned Process is left for
            // the caller to dispose.
            var process = openTextFileProcess(tempFileName, true);
            return process;
        }
        // Delay defers run() until the Async is started, so each run writes a new temp file
        // instead of reusing one made at build time.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc(() => FSharpAsync.AwaitTask(run())));
    }
    public static FSharpAsync<Unit> openTemporaryTextFileAsync(string text)
    {
        async Task run(CancellationToken ct)
        {
            // The using disposes the Process handle as soon as the editor has been launched; the
            // result is not otherwise used.
            using var p = await FSharpAsync.StartImmediateAsTask(openTemporaryTextFileProcessAsync(text), FSharpOption<CancellationToken>.Some(ct));
        }
        // Binding FSharpAsync.CancellationToken hands the token of the running Async to the Task.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) => FSharpAsync.AwaitTask(run(ct))));
    }
    public static void openTemporaryTextFile(string text)
    {
        var computation = openTemporaryTextFileAsync(text);
        // Started fire-and-forget with no cancellation token, so the caller gets no result and
        // does not wait.
        FSharpAsync.Start(computation, null);
    }
    public static FSharpAsync<string> copyToDesktopWithNameAsync(string sourceFilePath, string desktopFileName)
    {
        async Task<string> run(CancellationToken ct)
        {
            var desktopPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), desktopFileName);
            // A same-named desktop file with identical content is reused as is; only a differing
            // file makes the copy take a new suffixed name.
            if (File.Exists(desktopPath))
            {
                var identical = await FSharpAsync.StartImmediateAsTask(Typex_IO_Types.FilesEqualAsync(sourceFilePath, desktopPath), FSharpOption<CancellationToken>.Some(ct));
                if (!identical)
                {
                    desktopPath = Shell.generateUniqueFileName(desktopPath);
                }
            }
            // After the steps above this is false only when an identical file already exists, in
            // which case no copy is made and that path is returned.
            if (!File.Exists(desktopPath))
            {
                File.Copy(sourceFilePath, desktopPath, overwrite: false);
            }
            return desktopPath;
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) => FSharpAsync.AwaitTask(run(ct))));
    }
    public static FSharpAsync<string> copyToDesktopAsync(string sourceFilePath)
    {
        return copyToDesktopWithNameAsync(sourceFilePath, Path.GetFileName(sourceFilePath));
    }
    public static FSharpAsync<Unit> copyToDesktopWithNameAndRevealAsync(string sourceFilePath, string desktopFileName)
    {
        async Task run(CancellationToken ct)
        {
            var desktopPath = await FSharpAsync.StartImmediateAsTask(copyToDesktopWithNameAsync(sourceFilePath, desktopFileName), FSharpOption<CancellationToken>.Some(ct));
            // Reveals the path the copy step returned, which may be an existing identical file or
            // a suffixed name.
            revealInFileExplorer(desktopPath);
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) => FSharpAsync.AwaitTask(run(ct))));
    }
    public static FSharpAsync<Unit> copyToDesktopAndRevealAsync(string sourceFilePath)
    {
        return copyToDesktopWithNameAndRevealAsync(sourceFilePath, Path.GetFileName(sourceFilePath));
    }
    /// <summary>
    /// The sysinfo to get OS version.
    /// </summary>
    public static FSharpAsync<ImmutableArray<ProcessDataLine>> getSystemInfoAsync(CancellationToken _cancellationToken)
    {
        async Task<ImmutableArray<ProcessDataLine>> run(CancellationToken ct)
        {
            using (trace.Info("GetSystemInfoAsync"))
            {
                // 200 is only the builder's starting capacity; more lines are added as the output
                // grows.
                ImmutableArray<ProcessDataLine>.Builder results = ImmutableArray.CreateBuilder<ProcessDataLine>(200);
                // Each event from the running command is converted and appended in arrival order,
                // and the loop stops when ct is cancelled.
                await foreach (var cmdEvent in Cli.Wrap("systeminfo").ListenAsync(ct))
                {
                    results.Add(CliWrapEx.ToProcessDataLine(cmdEvent));
                }
                return results.ToImmutable();
            }
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) => FSharpAsync.AwaitTask(run(ct))));
    }
    internal static FSharpValueOption<string> TryGetOsLine(ProcessDataLine x)
    {
        if (x is ProcessDataLine.StandardOutput s)
        {
            // Only standard-output lines are checked; StartsWith without a comparison argument
            // uses culture-sensitive matching against "OS".
            if (s.item.StartsWith("OS"))
            {
                return FSharpValueOption<string>.Some(s.item);
            }
        }
        return FSharpValueOption<string>.None;
    }
}
