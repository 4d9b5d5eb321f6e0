using System.Diagnostics;

namespace Vallavan.Tests.Cli;

/// <summary>
/// Runs the built command-line program (core's Vallavan.dll) as a new user would: in a fresh home
/// folder, so the licence file, the package cache and the settings it finds are its own.
/// </summary>
public sealed class CliProgram : IDisposable
{
    public readonly string Home = Directory.CreateTempSubdirectory("cli-home-").FullName;

    public void Dispose() => Directory.Delete(Home, true);

    public sealed record Run(int Exit, string Out, string Err);

    static string ProgramDll()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !File.Exists(Path.Join(dir.FullName, "Vallavan.sln")))
            dir = dir.Parent;
        var config = AppContext.BaseDirectory.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";
        return Path.Join(dir!.FullName, "core", "bin", config, "net10.0", "Vallavan.dll");
    }

    /// <summary>
    /// The process exit code as the program returned it: on Linux and macOS a process exits with
    /// the low 8 bits, so -33 arrives as 223 and is turned back here.
    /// </summary>
    public Run Start(string input, IDictionary<string, string> environment, params string[] args)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Home,
        };
        info.ArgumentList.Add(ProgramDll());
        foreach (var arg in args)
            info.ArgumentList.Add(arg);
        info.Environment["HOME"] = Home;
        info.Environment["USERPROFILE"] = Home;
        info.Environment["XDG_DATA_HOME"] = Path.Join(Home, "local");
        info.Environment["XDG_CONFIG_HOME"] = Path.Join(Home, "config");
        info.Environment["NO_COLOR"] = "1";
        info.Environment.Remove("PRISM_MCP_ALLOW_REDIRECTED_IO");
        foreach (var (name, value) in environment)
            info.Environment[name] = value;
        using var process = Process.Start(info)!;
        process.StandardInput.Write(input);
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEndAsync();
        var error = process.StandardError.ReadToEndAsync();
        if (!process.WaitForExit(120_000))
        {
            process.Kill(true);
            throw new TimeoutException("The program did not end: " + string.Join(" ", args));
        }
        int exit = OperatingSystem.IsWindows() ? process.ExitCode : (sbyte)(byte)process.ExitCode;
        return new Run(exit, output.Result, error.Result);
    }

    public Run Start(params string[] args) => Start("", new Dictionary<string, string>(), args);

    /// <summary>A workspace folder with an app.json, as a user's AL project has.</summary>
    public string Workspace(string name = "ws")
    {
        var folder = Directory.CreateDirectory(Path.Join(Home, name)).FullName;
        File.WriteAllText(Path.Join(folder, "app.json"),
            """{ "id": "6f4e1c9e-3a55-4c43-9d9a-0d5b8f6e1a11", "name": "Demo", "publisher": "Contoso", "version": "1.0.0.0" }""");
        return folder;
    }
}
