using System.IO;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

public sealed partial class CompositeFileProvider
{
    /// <summary>Written through the first provider that has the name, else the first one.</summary>
    Stream IFileProvider.OpenWrite(FileName fileName)
    {
        usage.Guard(FSharpOption<string>.Some(descriptor));
        if (!accepts(fileName)) throw new IOException($"Cannot write {fileName.Name} through this provider.");
        return WriteTarget(fileName).OpenWrite(fileName);
    }

    /// <summary>Made through the first provider that has the name, else the first one.</summary>
    void IFileProvider.Create(FileName fileName)
    {
        usage.Guard(FSharpOption<string>.Some(descriptor));
        if (accepts(fileName)) WriteTarget(fileName).Create(fileName);
    }

    private IFileProvider WriteTarget(FileName fileName) =>
        providers.FirstOrDefault(p => p.Exists(fileName)) ?? (providers.IsEmpty ? throw new IOException("No provider to write to.") : providers.Head);
}
