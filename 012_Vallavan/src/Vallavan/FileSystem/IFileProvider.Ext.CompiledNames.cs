using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem
{
    // Members other parts call.
    public static partial class Typex_IFileProvider
    {
        /// <summary>The provider seen under the given path (its root becomes that directory).</summary>
        public static IFileProvider PlacedUnder(this IFileProvider provider, FilePath path) => UpFileProvider.New(provider, path);

        /// <summary>The provider with the other laid over it: a name the other has is served by the other.</summary>
        public static IFileProvider OverlaidWith(this IFileProvider provider, IFileProvider overlay)
        {
            var composite = new CompositeFileProvider(FileNameFilter.Accept, provider.Address);
            composite.AddProvider(overlay);
            composite.AddProvider(provider);
            return composite;
        }

        /// <summary>The text of the file (<see cref="ReadTextAsync(IFileProvider, FilePath)"/>).</summary>
        public static FSharpAsync<string> LoadTextAsync(IFileProvider provider, FilePath path) => ReadTextAsync(provider, path);

        /// <summary>Makes sure the directory named relative to the path ("." for the path itself) exists.</summary>
        public static void EnsureDirectory(IFileProvider provider, FilePath path, string relative)
        {
            var directory = FileName.NewDirectory(relative == "." ? path : path.Combine(relative));
            if (!provider.Exists(directory))
            {
                provider.Create(directory);
            }
        }

        /// <summary>The name's absolute (physical) form, when the provider has one (<see cref="ResolveName"/>).</summary>
        public static FSharpOption<FileName> TryResolveName(IFileProvider provider, FileName fileName) => ResolveName(provider, fileName);

        /// <summary>A stream writing the file from its start, any earlier content dropped (<see cref="OpenWriteTruncated"/>).</summary>
        public static Stream OpenOverwrite(IFileProvider provider, FileName fileName) => OpenWriteTruncated(provider, fileName);

        /// <summary>Writes the bytes as the whole content of the file.</summary>
        public static void WriteAllBytes(IFileProvider provider, FilePath path, byte[] bytes)
        {
            using var stream = OpenWriteTruncated(provider, FileName.NewFile(path));
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>All the bytes of the file (<see cref="ReadBytes"/>).</summary>
        public static byte[] ReadAllBytes(IFileProvider provider, FilePath path) => ReadBytes(provider, path);
    }
}
