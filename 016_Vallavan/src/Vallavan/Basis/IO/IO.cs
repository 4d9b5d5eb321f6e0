/*
 * Wraps a random path in the system temp folder for a scratch file or directory, and disposing
 * deletes whatever that path names. New only picks a name, so the caller must call Create first,
 * while NewFromTempFileName and NewCreated return paths that already exist on disk.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Vallavan.Basis.IO;

public sealed class TempFile : IDisposable
{
    internal string temp;

    private TempFile(string temp)
    {
        this.temp = temp;
    }

    public string FullName => temp;
    /// <summary>
    /// File.Create opens a stream; disposing it at once leaves an empty file with no handle held
    /// open.
    /// </summary>
    public void Create() => File.Create(temp).Dispose();
    public void Delete() => File.Delete(temp);
    public void WriteAllText(ReadOnlySpan<char> text) => File.WriteAllText(temp, text);
    public Task WriteAllTextAsync(string text) => File.WriteAllTextAsync(temp, text);
    public string ReadAllText() => File.ReadAllText(temp);
    public Task<string> ReadAllTextAsync() => File.ReadAllTextAsync(temp);

    public static TempFile New() => new TempFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
    public static TempFile NewFromTempFileName() => new TempFile(Path.GetTempFileName());

    void IDisposable.Dispose() => File.Delete(temp);
}

public sealed class TempDirectory : IDisposable
{
    internal string temp;

    private TempDirectory(string temp)
    {
        this.temp = temp;
    }

    public string FullName => temp;
    public void Create() => Directory.CreateDirectory(temp);

    public void Delete()
    {
        if (Directory.Exists(temp))
            Directory.Delete(temp, true);
    }

    /// <summary>
    /// Unlike Delete, this throws if the directory is absent; both remove its contents recursively.
    /// </summary>
    public void AssertDelete() => Directory.Delete(temp, true);

    public static TempDirectory New() => new TempDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

    public static TempDirectory NewCreated()
    {
        var td = New();
        td.Create();
        return td;
    }

    void IDisposable.Dispose() => Delete();
}
