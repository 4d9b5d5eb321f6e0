using System;
using System.Diagnostics;
using System.IO;

namespace Vallavan.Basis;

public static partial class Shell
{
    /// <summary>Opens the address (a web address, a file or a folder) with the program the system associates with it.</summary>
    internal static System.Diagnostics.Process openResourceProcess(string address)
    {
        using var span = trace.Info("OpenResource");
        return System.Diagnostics.Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
    }

    /// <summary>
    /// Opens the text file with the system's program for it; with deleteOnExit the file is deleted
    /// once that program exits.
    /// </summary>
    internal static System.Diagnostics.Process openTextFileProcess(string fileName, bool deleteOnExit)
    {
        var process = openResourceProcess(fileName);
        if (deleteOnExit && process is not null)
        {
            process.EnableRaisingEvents = true;
            process.Exited += (_, _) =>
            {
                try { File.Delete(fileName); }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            };
        }
        return process;
    }

    /// <summary>Shows the file or folder in the system's file browser (on Windows selected in its folder; elsewhere its folder is opened).</summary>
    public static void revealInFileExplorer(string path)
    {
        if (OperatingSystem.IsWindows())
        {
            using var explorer = System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + path + "\"");
        }
        else
        {
            openResource(Directory.Exists(path) ? path : Path.GetDirectoryName(Path.GetFullPath(path)));
        }
    }
}
